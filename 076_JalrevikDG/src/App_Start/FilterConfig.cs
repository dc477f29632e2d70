using System.Web.Mvc;
using Jalrevik.DG.ActionFilters;

namespace Jalrevik.DG
{
    public class FilterConfig
    {
        /// <summary>Errors to the Error view; the signed-in user (SessionTokenAttribute) before every action.</summary>
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
            filters.Add(new SessionTokenAttribute());
        }
    }
}
