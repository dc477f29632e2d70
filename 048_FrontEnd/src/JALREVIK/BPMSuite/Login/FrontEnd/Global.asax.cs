/*
 * Sets application-wide state and response caching. At start it stores in application state how
 * many login attempts are allowed before a captcha is required. Before headers are sent, it marks
 * HTML and plain-text responses as not cacheable. The other event handlers are empty.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using JALREVIK.BPMSuite.Login.FrontEnd;
using JALREVIK.BPMSuite.Utils.Reflection;

namespace JALREVIK.BPMSuite.Login.FrontEnd
{
    public partial class Global : System.Web.HttpApplication
    {

        protected void Application_Start(object sender, EventArgs e)
        {
            // By default, attempts before captcha is 3
            Application["AttemptsBeforeCaptcha"] = 3;
            // Get attempts before Captcha value from configuration file
            if (ConfigurationManager.AppSettings["AttemptsBeforeCaptcha"] != null)
            {
                int attempts = 3;
                // A non-numeric setting keeps the default of 3; a failed parse sets attempts to 0,
                // but the guard stops that from being stored.
                if (int.TryParse(ConfigurationManager.AppSettings["AttemptsBeforeCaptcha"], out attempts))
                {
                    Application["AttemptsBeforeCaptcha"] = attempts;
                }
            }
        }

        protected void Application_PreSendRequestHeaders(object sender, EventArgs e)
        {
            if (Response.ContentType != null)
            {
                // StartsWith also matches types with parameters such as "text/html;
                // charset=utf-8"; other content types keep their default caching.
                if (Response.ContentType.StartsWith("text/html") || Response.ContentType.StartsWith("text/plain"))
                {
                    Response.Cache.SetCacheability(HttpCacheability.NoCache);
                    // The extension is added to the Cache-Control header alongside no-cache.
                    Response.Cache.AppendCacheExtension("no-store, must-revalidate, private");
                }
            }
        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        protected void Application_Error(object sender, EventArgs e)
        {
        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }
    }

}
