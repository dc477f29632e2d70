/*
 * Registers two filters for every action: MVC's error handler and one that adds a configured
 * X-Frame-Options header.
 */
using System.Web.Mvc;

namespace [NAMESPACE]
{
    /// <summary>The filters every form's action runs under.</summary>
    public class GlobalFiltersConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
            // Adds its header only when the XFrameOptionsAllowFrom setting is non-empty.
            filters.Add(new XFrameOptionsAllowFromConfigFilter());
        }
    }
}
