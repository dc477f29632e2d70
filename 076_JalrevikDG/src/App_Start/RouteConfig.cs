using System.Web.Mvc;
using System.Web.Routing;

namespace Jalrevik.DG
{
    public class RouteConfig
    {
        /// <summary>
        /// Route "Default" (BaseController sends a request without the user's organizations, units
        /// and profiles to its defaults): the home dashboard.
        /// </summary>
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "Dashboard", id = UrlParameter.Optional });
        }
    }
}
