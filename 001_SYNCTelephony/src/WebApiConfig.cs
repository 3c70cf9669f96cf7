/*
 * Registers Web API routing: attribute routes such as api/main1/ first, then a conventional
 * api/{controller}/{id} route whose id may be left out.
 */
using System.Web;
using System.Web.Http;

namespace SYNC_Telephony
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API-Routen
            config.MapHttpAttributeRoutes();

            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
