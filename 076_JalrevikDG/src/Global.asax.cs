using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace Jalrevik.DG
{
    /// <summary>The DG site's application (Global.asax): global filters and routes at start.</summary>
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            // Shown by ThemeHelper.GetProductVersion.
            Application["ProductVersion"] = typeof(MvcApplication).Assembly.GetName().Version.ToString();
        }
    }
}
