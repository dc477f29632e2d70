/*
 * Tests the login site end to end on the rows LoginRows writes. A collection fixture writes those
 * rows and starts the site once for every test in the "LoginSite" collection, then kills it
 * through its pid file on dispose. LoginBrowser speaks raw HTTP/1.0 over a socket to port 80 and
 * keeps cookies across calls. Each call returns the redirect target or the decoded body, so a test
 * chains LogIn, a Get of Location and a Post of the page's own form. Some tests drive Chromium
 * instead, to check cookie behaviour that lives in a real browser. Tests that add rows remove them
 * in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Enterprise.Tests.DigitalGate
{
    /// <summary>
    /// The login site (048) as the README starts it (bash sites.sh Login), on the rows of LoginRows.
    /// </summary>
    public class LoginSite : IDisposable
    {
        /// <summary>
        /// Five directories above the test output; sites.sh is run from here.
        /// </summary>
        private static readonly string RepoRoot = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));

        public LoginSite()
        {
            // The rows are written before the site starts, so its first request already sees them.
            LoginRows.Write();
            // WaitForExit waits only for the script; the site's own process is found later through
            // /tmp/jalrevik-site-Login.pid.
            using (Process oSites = Process.Start(new ProcessStartInfo("bash", "sites.sh Login") { WorkingDirectory = RepoRoot, UseShellExecute = false }))
                oSites.WaitForExit();
        }

        public void Dispose()
        {
            // A missing pid file, a bad pid or an already ended process is ignored, so disposal
            // never fails the collection.
            try { Process.GetProcessById(int.Parse(File.ReadAllText("/tmp/jalrevik-site-Login.pid").Trim())).Kill(); } catch { }
        }
    }

    /// <summary>
    /// Every class marked [Collection("LoginSite")] shares the one site this fixture starts, and
    /// xUnit runs the tests of one collection one at a time.
    /// </summary>
    [CollectionDefinition("LoginSite")]
    public class LoginSiteCollection : ICollectionFixture<LoginSite> { }

    /// <summary>
    /// A browser of the login site: its cookies, no redirect followed by itself. Plain HTTP/1.0 on a
    /// socket (the test process's settings may no longer be readable after a test's fake request).
    /// </summary>
    public class LoginBrowser
    {
        /// <summary>
        /// Name to value; sent on every request and updated from each response's Set-Cookie
        /// headers.
        /// </summary>
        public Dictionary<string, string> Cookies = new Dictionary<string, string>();
        /// <summary>
        /// Redirect target of the last response, or null when it had none.
        /// </summary>
        public string Location;
        /// <summary>
        /// Body of the last response, HTML-decoded.
        /// </summary>
        public string Body;

        public string Get(string pszUrl)
        {
            return Send(pszUrl, null);
        }

        /// <summary>Posts the page's form back (its hidden fields and the given values).</summary>
        public string Post(string pszUrl, params string[] pszNamesValues)
        {
            StringBuilder sbForm = new StringBuilder();
            // Only hidden inputs written with type, name, id and value in that order are matched.
            // Their values come from the decoded Body and are URL-encoded again here.
            foreach (Match oHidden in Regex.Matches(Body, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                sbForm.Append(oHidden.Groups[1].Value + "=" + WebUtility.UrlEncode(oHidden.Groups[2].Value) + "&");
            // Arguments go in name, value pairs; an odd count reads past the end and throws. The
            // trailing '&' is left in the form.
            for (int i = 0; i < pszNamesValues.Length; i += 2)
                sbForm.Append(pszNamesValues[i] + "=" + WebUtility.UrlEncode(pszNamesValues[i + 1]) + "&");
            return Send(pszUrl, sbForm.ToString());
        }

        /// <summary>The value of a live cookie the site set, null when none is.</summary>
        public string Cookie(string pszName)
        {
            string szValue;
            return Cookies.TryGetValue(pszName, out szValue) ? szValue : null;
        }

        private string Send(string pszUrl, string pszForm)
        {
            string szPath = pszUrl.StartsWith("http://127.0.0.1") ? pszUrl.Substring("http://127.0.0.1".Length)
                : pszUrl.StartsWith("/") ? pszUrl : "/Login/" + pszUrl;
            // HTTP/1.0 makes the server close the connection after answering, which is what lets
            // ReadToEnd below finish. Spanish is asked for because the tests assert Spanish
            // messages.
            StringBuilder sbRequest = new StringBuilder((pszForm == null ? "GET " : "POST ") + szPath + " HTTP/1.0\r\nHost: 127.0.0.1\r\nAccept-Language: es\r\n");
            if (Cookies.Count > 0)
                sbRequest.Append("Cookie: " + string.Join("; ", Cookies.Select(c => c.Key + "=" + c.Value)) + "\r\n");
            if (pszForm != null)
                sbRequest.Append("Content-Type: application/x-www-form-urlencoded\r\nContent-Length: " + Encoding.UTF8.GetByteCount(pszForm) + "\r\n");
            // The blank line ends the headers; for a GET, pszForm is null and adds nothing.
            sbRequest.Append("\r\n" + pszForm);

            string szResponse;
            using (TcpClient oClient = new TcpClient("127.0.0.1", 80))
            using (NetworkStream oStream = oClient.GetStream())
            {
                byte[] btRequest = Encoding.UTF8.GetBytes(sbRequest.ToString());
                oStream.Write(btRequest, 0, btRequest.Length);
                using (StreamReader oReader = new StreamReader(oStream, Encoding.UTF8))
                    szResponse = oReader.ReadToEnd();
            }
            // Headers and body are split at the first empty line.
            int iBody = szResponse.IndexOf("\r\n\r\n");
            string[] aHeaders = szResponse.Substring(0, iBody).Split(new[] { "\r\n" }, StringSplitOptions.None);
            // Any status other than 200 or 302 fails the test, with the whole response as the
            // message.
            Assert.True(Regex.IsMatch(aHeaders[0], "^HTTP/1.1 (200|302) "), szResponse);
            // Reset so that a 200 after a redirect does not keep the old target.
            Location = null;
            foreach (string szHeader in aHeaders)
            {
                if (szHeader.StartsWith("Location: "))
                    Location = szHeader.Substring("Location: ".Length);
                if (szHeader.StartsWith("Set-Cookie: "))
                {
                    // Only the text before the first ';' is kept, split at its first '=' only, so
                    // a value that itself holds '=' stays whole.
                    string[] aCookie = szHeader.Substring("Set-Cookie: ".Length).Split(';')[0].Split(new[] { '=' }, 2);
                    // A cookie expired to a 1980 date is the site deleting it, so it leaves the
                    // jar.
                    if (szHeader.Contains("expires=") && szHeader.Contains("1980"))
                        Cookies.Remove(aCookie[0]);
                    else
                        Cookies[aCookie[0]] = aCookie[1];
                }
            }
            // Decoded so that assertions on accented text and Post's hidden values see plain
            // characters.
            Body = WebUtility.HtmlDecode(szResponse.Substring(iBody + 4));
            return Location ?? Body;
        }

        /// <summary>Logs in from the login page; gives where the site sends the user.</summary>
        public string LogIn(string pszUser, string pszPassword, bool pbRemember = false, string pszToolId = "DG")
        {
            // The GET loads the page's hidden fields into Body; the Post below sends them back.
            Get("Default.aspx?ToolId=" + pszToolId);
            // btnLogin is posted as an image button, with click coordinates.
            List<string> lstForm = new List<string> { "txtUsername", pszUser, "txtPassword", pszPassword, "btnLogin.x", "1", "btnLogin.y", "1" };
            if (pbRemember)
                lstForm.AddRange(new[] { "chkRemember", "on" });
            return Post("Default.aspx?ToolId=" + pszToolId, lstForm.ToArray());
        }
    }

    [Collection("LoginSite")]
    public class LoginSiteTests
    {
        /// <summary>
        /// Even the right password of tstlogin_ok ends on the error page, with the message about
        /// its relation to the installed verticals.
        /// </summary>
        [Theory]
        [InlineData("tstlogin_ok", "wrong", "Usuario o contraseña no válidos en JALREVIK.")]
        [InlineData("tstlogin_locked", LoginRows.Password, "La cuenta del usuario está bloqueada.")]
        [InlineData("tstlogin_noright", LoginRows.Password, "El usuario no puede usar la herramienta indicada.")]
        [InlineData("tstlogin_ok", LoginRows.Password, "La relacion del usuario logeado con los verticales instalados ha sido modificada")]
        public void ALoginLandsOnTheErrorPageWithItsMessage(string pszUser, string pszPassword, string pszMessage)
        {
            LoginBrowser oBrowser = new LoginBrowser();

            // Each login redirects to the same error page; the message is only seen by following
            // it.
            Assert.Equal("/Login/loginerror.aspx?ToolId=DG", oBrowser.LogIn(pszUser, pszPassword));
            Assert.Contains(pszMessage, oBrowser.Get(oBrowser.Location));
        }

        [Fact]
        public void ARememberedUserLogsInFromTheCookie()
        {
            LoginBrowser oBrowser = new LoginBrowser();
            oBrowser.LogIn("tstlogin_ok", LoginRows.Password, true);
            string szCookie = oBrowser.Cookie("LoginData");
            Assert.NotNull(szCookie);

            // Next visit: a new session holding only the cookie.
            LoginBrowser oNext = new LoginBrowser();
            // The new browser holds nothing but the cookie, so reaching the same message as a
            // typed login shows the cookie alone logged in.
            oNext.Cookies["LoginData"] = szCookie;
            Assert.Equal("/Login/loginerror.aspx?ToolId=DG", oNext.Get("Default.aspx?ToolId=DG"));
            Assert.Contains("La relacion del usuario logeado con los verticales", oNext.Get(oNext.Location));
        }

        /// <summary>
        /// A cookie remembered with a wrong password (by a login in another tab) while the page is open: the
        /// credentials typed on the page are the ones checked.
        /// </summary>
        [Fact]
        public void TheTypedCredentialsAreCheckedNotARememberedCookie()
        {
            using (Chromium oBrowser = new Chromium())
            {
                oBrowser.Go("http://127.0.0.1/Login/Default.aspx?ToolId=DG");
                LoginBrowser oOtherTab = new LoginBrowser();
                oOtherTab.LogIn("tstlogin_ok", "wrong", true);
                // Through the DevTools protocol, the page already open gets the cookie that
                // remembers a wrong password.
                oBrowser.Send("Network.setCookie", new Dictionary<string, object> { { "name", "LoginData" }, { "value", oOtherTab.Cookie("LoginData") },
                    { "url", "http://127.0.0.1/" }, { "path", "/" } });

                oBrowser.Click("document.getElementById('txtUsername')");
                oBrowser.Type("tstlogin_ok");
                oBrowser.Click("document.getElementById('txtPassword')");
                oBrowser.Type(LoginRows.Password);
                oBrowser.Loading(() => oBrowser.Click("document.getElementById('btnLogin')"));

                // The wrong password would give the "no válidos" message. This message is the one
                // the right, typed password gets.
                Assert.Contains("La relacion del usuario logeado con los verticales", (string)oBrowser.Eval("document.getElementById('txtDescription').value"));
            }
        }

        [Fact]
        public void TheRememberedCookieIsKeptFromThePagesScripts()
        {
            using (Chromium oBrowser = new Chromium())
            {
                oBrowser.Go("http://127.0.0.1/Login/Default.aspx?ToolId=DG");
                oBrowser.Click("document.getElementById('txtUsername')");
                oBrowser.Type("tstlogin_ok");
                oBrowser.Click("document.getElementById('txtPassword')");
                oBrowser.Type(LoginRows.Password);
                oBrowser.Click("document.getElementById('chkRemember')");
                oBrowser.Loading(() => oBrowser.Click("document.getElementById('btnLogin')"));

                // Single requires exactly one LoginData cookie in the browser.
                object oCookie = ((object[])oBrowser.Send("Network.getCookies")["cookies"]).Single(c => (string)((Dictionary<string, object>)c)["name"] == "LoginData");
                // httpOnly keeps the cookie out of reach of the page's scripts.
                Assert.True((bool)((Dictionary<string, object>)oCookie)["httpOnly"]);
            }
        }

        [Fact]
        public void BackFromTheErrorPageDropsTheCookie()
        {
            LoginBrowser oBrowser = new LoginBrowser();
            oBrowser.LogIn("tstlogin_locked", LoginRows.Password, true);
            Assert.NotNull(oBrowser.Cookie("LoginData"));
            oBrowser.Get(oBrowser.Location);

            // "Volver" redirects with DeleteCookie=true, and that response expires the cookie, so
            // the jar drops it.
            Assert.Equal("/Login/default.aspx?DeleteCookie=true&ToolId=DG", oBrowser.Post("loginerror.aspx?ToolId=DG", "btnBack", "Volver"));
            Assert.Null(oBrowser.Cookie("LoginData"));
        }

        [Fact]
        public void AnExpiredPasswordIsChangedAndContinueGoesToTheTool()
        {
            LoginBrowser oBrowser = new LoginBrowser();
            // tstlogin_chpwd has an expired password: the error page's address carries the ToolUrl
            // to go on to.
            string szError = oBrowser.LogIn("tstlogin_chpwd", LoginRows.Password);
            Assert.Contains("loginerror.aspx?ToolId=DG&ToolUrl=", szError);
            oBrowser.Get(szError);
            Assert.Contains("La contraseña del usuario venció", oBrowser.Body);

            // On this error page the back button reads "Siguiente" and leads to the
            // change-password page.
            string szPage = oBrowser.Post(szError, "btnBack", "Siguiente");
            Assert.Contains("ChangePwd.aspx?XMLQueryString=", szPage);
            oBrowser.Get(szPage);
            Assert.Contains("value=\"tstlogin_chpwd\"", oBrowser.Body);

            // The new password equal to the current one is rejected first; the second post then
            // changes it.
            oBrowser.Post(szPage, "txtCurrentPassword", LoginRows.Password, "txtNewPassword", LoginRows.Password,
                "txtConfirmNewPassword", LoginRows.Password, "btnAcept", "Aceptar");
            Assert.Contains("La nueva contraseña no puede ser igual a la actual.", oBrowser.Body);

            oBrowser.Post(szPage, "txtCurrentPassword", LoginRows.Password, "txtNewPassword", "pwd2new",
                "txtConfirmNewPassword", "pwd2new", "btnAcept", "Aceptar");
            Assert.Contains("La clave del usuario fue cambiada con éxito.", oBrowser.Body);
            // The change is checked in the stored row, not only on the page.
            Assert.Equal("pwd2new", LoginRows.StoredPassword("tstlogin_chpwd"));

            string szTool = oBrowser.Post(szPage, "btnContinuar", "Continuar");
            // The tool address must end with the session's GUID and ToolId; the GUID is then
            // looked up in the session table.
            Match oGuid = Regex.Match(szTool, "^/DigitalGate60/default.aspx\\?XMLQueryString=.+&GUID=([0-9a-fA-F-]+)&ToolId=DG$");
            Assert.True(oGuid.Success, szTool);
            Assert.Equal(0, LoginRows.SessionStatus(oGuid.Groups[1].Value));
        }

        /// <summary>
        /// A user who passes, logging in to the user manager (ToolId=USR), lands on its users list with the block
        /// (JalrevikTools.xml). The user has no vertical rows to check, its profile the tool's Login right.
        /// </summary>
        [Fact]
        public void AUserManagerLoginLandsOnTheUsersList()
        {
            // The user and profile are copied from tstlogin_ok and TSTLOGIN_PRF, so the same
            // password works. The copy adds the USR tool's Login right and a login default that
            // points at the new profile.
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrDefinition (UsrId, UsrPwd, UsrFirstName, UsrLastName, UsrDefinition) SELECT 'tstlogin_usr', UsrPwd, UsrFirstName, UsrLastName, UsrDefinition FROM UsrDefinition WHERE UsrId = 'tstlogin_ok';"
                + " INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition) SELECT 'TSTLOGIN_USR', ProfDescription, ProfDefinition FROM UsrProfDefinition WHERE ProfId = 'TSTLOGIN_PRF';"
                + " INSERT INTO UsrPrfRgtItems (PrfId, GrpId, ItemId, ItemDefValue) VALUES ('TSTLOGIN_USR', 'USR', 'Login', '1');"
                + " INSERT INTO UsrLoginDefault (UsrId, OrgId, UoId, ProfId) VALUES ('tstlogin_usr', 'TSTLOGIN', 'TSTLOGIN', 'TSTLOGIN_USR')");
            try
            {
                string szTool = new LoginBrowser().LogIn("tstlogin_usr", LoginRows.Password, false, "USR");
                // The login sends the user to the user manager's own site on port 8106, with an
                // encrypted query string and the session GUID.
                Assert.Matches("^http://127.0.0.1:8106/Users/Users.aspx\\?XMLQueryString=%23CRY%23.+&GUID=[0-9a-fA-F-]+&ToolId=USR$", szTool);
                using (new Enterprise.Tests.UserManager.UserManagerSiteFixture())
                {
                    // The user manager site's prefix is cut off, and the page is fetched through
                    // that site's own fixture.
                    Tuple<int, string, string> oAnswer = Enterprise.Tests.UserManager.UserManagerSiteTests.Get(szTool.Substring(Enterprise.Tests.UserManager.UserManagerSiteFixture.Site.Length));
                    Assert.True(oAnswer.Item1 == 200 && oAnswer.Item3.Contains("name=\"txtUsrId\""), oAnswer.Item1 + " " + oAnswer.Item2 + " " + oAnswer.Item3);
                }
            }
            finally
            {
                // In finally, so a failed assertion still removes the rows added above.
                Services.PdgsService.Exec("Jalrevik", "DELETE FROM UsrLoginDefault WHERE UsrId = 'tstlogin_usr'; DELETE FROM UsrPrfRgtItems WHERE PrfId = 'TSTLOGIN_USR';"
                    + " DELETE FROM UsrProfDefinition WHERE ProfId = 'TSTLOGIN_USR'; DELETE FROM UsrDefinition WHERE UsrId = 'tstlogin_usr'");
            }
        }
    }
}
