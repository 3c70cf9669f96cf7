using System;
using System.Web;
using System.Web.Http;
using System.Web.Management;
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

            // Handle specific exception. The request-size error can arrive wrapped in an
            // HttpUnhandledException (itself an HttpException), so the inner exception comes first.
            var httpException = exc.InnerException as HttpException ?? exc as HttpException;

            // Only HttpExceptions, as inner exception or directly, are handled; everything else
            // falls through to default error handling.
            if (httpException == null)
                return;

            switch (httpException.WebEventCode)
            {
                // 3004 is the web event code for posted content above the configured request size
                // limit.
                case WebEventCodes.RuntimeErrorPostTooLarge: // Raised when the posted content is too large.
                    Response.Write("Too big a file, dude");
                    Server.ClearError();
                    break;
            }
        }
    }
}
