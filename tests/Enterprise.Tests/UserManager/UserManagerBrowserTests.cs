using System;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace Enterprise.Tests.UserManager
{
    /// <summary>
    /// The user manager's pages in headless Chromium, entered with the block the login makes: their client
    /// functions (Includes/CollapsablePanels.js) and RssManager's startup script (issue 47).
    /// </summary>
    [Collection("UserManagerSite")]
    public class UserManagerBrowserTests
    {
        private static string Entry(params string[] pszMore)
        {
            return Enterprise.Tests.DigitalGate.PortalSite.Entry("usmadmin", "pwd1", "NONE", "NONE", "SUPERADMIN", pszMore);
        }

        /// <summary>A profile of the test (its definition with the languages given); EditProf puts it in the browser's session.</summary>
        private static string OpenProfile(Chromium oBrowser, string pszPrefix, string pszLanguages = "")
        {
            string szProfId = pszPrefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            ProfilesPagesTests.Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition) VALUES (@p0, @p1, @p2)", szProfId, "Browser",
                Encoding.Unicode.GetBytes("<ProfDefinition><Properties><ProfId>" + szProfId + "</ProfId></Properties><Languages>" + pszLanguages
                    + "</Languages><Rights><Groups /></Rights></ProfDefinition>"));
            oBrowser.Go(UserManagerFixtureSite("Profiles/Profile/EditProf.aspx") + Entry("ProfId", szProfId));
            return szProfId;
        }

        private static string UserManagerFixtureSite(string pszPage)
        {
            return UserManagerSiteFixture.Site + pszPage;
        }

        /// <summary>Clicks the button (an OnClientClick answering false) and tells whether the page stayed.</summary>
        private static bool Stays(Chromium oBrowser, string pszButton)
        {
            oBrowser.Eval("window.bStayed = true");
            oBrowser.Click("document.getElementById('" + pszButton + "')");
            Thread.Sleep(1500);
            return oBrowser.Wait("window.bStayed === true", 2000);
        }

        private static string Ticked(Chromium oBrowser, string pszSelector)
        {
            return (string)oBrowser.Eval("Array.prototype.map.call(document.querySelectorAll(\"" + pszSelector + "\"), function(b){ return b.checked ? '1' : '0'; }).join('')");
        }

        [Fact]
        public void No_page_shows_a_script_error()
        {
            string szQuery = Entry();
            using (Chromium oBrowser = new Chromium())
                foreach (string szPage in UserManagerSiteTests.SessionPages)
                {
                    oBrowser.Go(UserManagerFixtureSite(szPage) + szQuery);
                    lock (oBrowser.Errors)
                        Assert.True(oBrowser.Errors.Count == 0, szPage + ": " + string.Join("\n", oBrowser.Errors));
                }
        }
    }
}
