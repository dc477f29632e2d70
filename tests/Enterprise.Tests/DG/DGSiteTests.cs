using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Elrevio.LorneZa.Helpers.Data;
using Enterprise.Tests.CoreServices;
using Xunit;

namespace Enterprise.Tests.DG
{
    /// <summary>The DG site's jobs over HTTP, on a user made for each test (GDServiceTests.NewUser: organization
    /// "Org", unit "Unit", profile "Prof", password "pwd1").</summary>
    [Collection("DGSite")]
    public class DGSiteTests
    {
        public DGSiteTests(DGSite poSite) { }

        private static int OpenSessions(string pszUsr)
        {
            return Convert.ToInt32(CoreServicesSite.Scalar(EService.Jalrevik, "SELECT count(*) FROM UsrSessions WHERE UsrId = @p0 AND Status = 0", pszUsr));
        }

        [Fact]
        public void Login_opens_a_session_and_sets_the_cookie_LogOff_drops_it()
        {
            string szUsr = GDServiceTests.NewUser();
            var oBrowser = new DGSite.Browser();
            using (var oRes = oBrowser.Send("Account/Login", new Dictionary<string, string> { ["UsrId"] = szUsr, ["Password"] = "bad" }))
                Assert.Equal(HttpStatusCode.OK, oRes.StatusCode);
            Assert.Equal(0, oBrowser.Cookies.GetCookies(new Uri(DGSite.Url)).Cast<Cookie>().Count(c => c.Name == ".AspNet.ApplicationCookie"));

            oBrowser.SignIn(szUsr, "pwd1");
            Assert.Equal(1, OpenSessions(szUsr));
            Assert.Single(oBrowser.Cookies.GetCookies(new Uri(DGSite.Url)).Cast<Cookie>(), c => c.Name == ".AspNet.ApplicationCookie");

            using (var oRes = oBrowser.Send("Account/LogOff", new Dictionary<string, string>()))
                Assert.EndsWith("/DG/Account/Login", oRes.Headers["Location"]);
            Assert.Empty(oBrowser.Cookies.GetCookies(new Uri(DGSite.Url)).Cast<Cookie>().Where(c => c.Name == ".AspNet.ApplicationCookie" && c.Value != ""));
        }
    
        [Fact]
        public void Dashboard_shows_the_users_organization_unit_and_profile()
        {
            string szUsr = GDServiceTests.NewUser();
            var oBrowser = new DGSite.Browser();
            oBrowser.SignIn(szUsr, "pwd1");

            string szPage = oBrowser.Text("Home/Dashboard");
            Assert.Contains("Ana", szPage);
            Assert.Contains("<option value=\"0,0,0\">Org / Unit / Prof</option>", szPage);
            Assert.Contains("\"Id\":\"P" + szUsr + "\"", szPage);
        }
    }
}
