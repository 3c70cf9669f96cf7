using System;
using System.Web;
using System.Web.Http;
using System.Web.Routing;

namespace SYNC_Telephony
{
    public class Global : HttpApplication
    {
        void Application_Start(object sender, EventArgs e)
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
        }
        void Application_Error(object sender, EventArgs e)
        {
            Exception exc = Server.GetLastError();

            // Handle specific exception.
            var httpException = exc as HttpException ?? exc.InnerException as HttpException;

            // Only HttpExceptions, directly or as inner exception, are handled; everything else
            // falls through to default error handling.
            if (httpException == null)
                return;

            switch (httpException.WebEventCode)
            {
                // 3004 is the web event code for posted content above the configured request size
                // limit.
                case 3004: // Raised when the posted content is too large.
                    Response.Write("Too big a file, dude");
                    break;
            }
        }
    }
}
