/*
 * Starts the site and the core services it calls once per test collection by running the
 * repository's start script, and gives tests a cookie-keeping HTTP client for it. The constructor
 * climbs from the test binaries' folder to the script, runs it and requires a zero exit code.
 * Dispose kills the two server processes whose ids the script's pid files hold. Browser sends GETs
 * and form POSTs without following redirects, so tests can check where a redirect points, and its
 * helpers turn unexpected statuses into assertion failures.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Xunit;

namespace Enterprise.Tests.DG
{
    /// <summary>
    /// The DG site (076) as `bash sites.sh CoreServices DG` serves it on 127.0.0.1/DG/, with the core services
    /// it calls; both fastcgi servers are stopped when the tests end.
    /// </summary>
    public class DGSite : IDisposable
    {
        public const string Url = "http://127.0.0.1/DG/";

        public DGSite()
        {
            string szRoot = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs one parent at a time until a folder holds sites.sh. The TrimEnd is needed
            // because BaseDirectory ends in a slash, and GetDirectoryName of "a/b/" gives "a/b",
            // the same folder, so without it the first step would not climb.
            while (!File.Exists(Path.Combine(szRoot, "sites.sh")))
                szRoot = Path.GetDirectoryName(szRoot.TrimEnd('/'));
            var oStart = Process.Start(new ProcessStartInfo("bash", "sites.sh CoreServices DG") { WorkingDirectory = szRoot, UseShellExecute = false });
            // Waits for the script itself to finish; a non-zero exit fails the fixture and with it
            // every test in the collection.
            oStart.WaitForExit();
            Assert.Equal(0, oStart.ExitCode);
        }

        /// <summary>A browser of the site: its cookies, no redirect followed.</summary>
        public class Browser
        {
            public readonly CookieContainer Cookies = new CookieContainer();

            /// <summary>GET (no form) or POST of the form's fields; AJAX with X-Requested-With.</summary>
            public HttpWebResponse Send(string pszPath, Dictionary<string, string> poForm = null, bool pbAjax = false)
            {
                var oReq = (HttpWebRequest)WebRequest.Create(Url + pszPath);
                oReq.CookieContainer = Cookies;
                // Redirects are left unfollowed so SignIn and LogOff can read the 302 and its
                // Location header.
                oReq.AllowAutoRedirect = false;
                // Three minutes, in milliseconds.
                oReq.Timeout = 180000;
                if (pbAjax)
                    oReq.Headers["X-Requested-With"] = "XMLHttpRequest";
                if (poForm != null)
                {
                    // Only values are percent-encoded, and a null value is sent as empty; keys go
                    // as written. Example: UsrId "a b" becomes "UsrId=a%20b".
                    byte[] abBody = Encoding.UTF8.GetBytes(string.Join("&", poForm.Select(f => f.Key + "=" + Uri.EscapeDataString(f.Value ?? ""))));
                    oReq.Method = "POST";
                    oReq.ContentType = "application/x-www-form-urlencoded";
                    using (var oBody = oReq.GetRequestStream())
                        oBody.Write(abBody, 0, abBody.Length);
                }
                // A 4xx or 5xx status arrives as a WebException that carries the response;
                // returning that response lets callers assert the status themselves. With no
                // response, as on a timeout, the exception propagates.
                try { return (HttpWebResponse)oReq.GetResponse(); }
                catch (WebException ex) when (ex.Response != null) { return (HttpWebResponse)ex.Response; }
            }

            public string Text(string pszPath, Dictionary<string, string> poForm = null, bool pbAjax = false)
            {
                using (var oRes = Send(pszPath, poForm, pbAjax))
                using (var oReader = new StreamReader(oRes.GetResponseStream()))
                {
                    string szText = oReader.ReadToEnd();
                    // The body is read before the check so a wrong status is reported together
                    // with the page that came with it.
                    Assert.True(oRes.StatusCode == HttpStatusCode.OK, oRes.StatusCode + ": " + szText);
                    return szText;
                }
            }

            /// <summary>Signs in through Account/Login with the user's password; the address it sends the user to.</summary>
            public string SignIn(string pszUsr, string pszPwd)
            {
                using (var oRes = Send("Account/Login", new Dictionary<string, string> { ["UsrId"] = pszUsr, ["Password"] = pszPwd }))
                {
                    // Anything but 302 fails here, with the returned page as the message.
                    Assert.True(oRes.StatusCode == HttpStatusCode.Found, new StreamReader(oRes.GetResponseStream()).ReadToEnd());
                    return oRes.Headers["Location"];
                }
            }
        }

        public void Dispose()
        {
            foreach (string szName in new[] { "DG", "CoreServices" })
            {
                string szPid = "/tmp/jalrevik-site-" + szName + ".pid";
                if (File.Exists(szPid))
                    try { Process.GetProcessById(int.Parse(File.ReadAllText(szPid).Trim())).Kill(); } catch (Exception) { }
            }
        }
    }

    /// <summary>
    /// xunit creates one DGSite for all classes in the "DGSite" collection and disposes it after
    /// the last of them.
    /// </summary>
    [CollectionDefinition("DGSite")]
    public class DGSiteCollection : ICollectionFixture<DGSite> { }
}
