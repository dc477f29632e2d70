using System.Configuration;
using System.Web.Mvc;

namespace [NAMESPACE]
{
    /// <summary>Lets the site named in the appSetting XFrameOptionsAllowFrom show the forms in a frame.</summary>
    public class XFrameOptionsAllowFromConfigFilter : ActionFilterAttribute
    {
        public override void OnResultExecuting(ResultExecutingContext filterContext)
        {
            string szAllowFrom = ConfigurationManager.AppSettings["XFrameOptionsAllowFrom"];
            if (!string.IsNullOrEmpty(szAllowFrom))
                filterContext.HttpContext.Response.AddHeader("X-Frame-Options", "ALLOW-FROM " + szAllowFrom);
            base.OnResultExecuting(filterContext);
        }
    }
}
