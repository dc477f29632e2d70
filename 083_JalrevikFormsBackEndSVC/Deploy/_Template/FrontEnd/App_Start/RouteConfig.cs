/*
 * Registers one conventional route and keeps .axd handler requests out of MVC routing.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace [NAMESPACE]
{
    /// <summary>The forms' MVC routes.</summary>
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // The controller has no default, so a URL must name one, while the action defaults to
            // Index.
            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
