/*
 * At startup registers areas, then the global filters, then the routes in RouteTable.Routes.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace [NAMESPACE]
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            GlobalFiltersConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }
    }
}
