using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Utils.Sessions;
using Xunit;

namespace Enterprise.Tests.DigitalGate
{
    /// <summary>
    /// The DigitalGate portal (078) as the README starts it (bash sites.sh DigitalGate), with PDGS (059)
    /// and the core services' BPService (152) it calls.
    /// </summary>
    public class PortalSite : IDisposable
    {
        private static readonly string RepoRoot = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
        private readonly Process m_oPdgs;
        private readonly string m_szLock = "/tmp/pdgs-portal-" + Guid.NewGuid().ToString("N") + ".lock";

        public PortalSite()
        {
            if (!Listens(8059))
            {
                ProcessStartInfo oStart = new ProcessStartInfo("mono-service", "--no-daemon -l:" + m_szLock + " -d:" + Path.Combine(RepoRoot, "059_JALREVIKBPMSuiteServicesTalraNor/bin/Debug/net48")
                    + " JALREVIK.BPMSuite.Services.TalraNor.exe") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                oStart.EnvironmentVariables["MONO_MESSAGING_PROVIDER"] = "rabbitmq";
                m_oPdgs = Process.Start(oStart);
            }
            using (Process oSites = Process.Start(new ProcessStartInfo("bash", "sites.sh DigitalGate CoreServices") { WorkingDirectory = RepoRoot, UseShellExecute = false }))
                oSites.WaitForExit();
            for (int i = 0; i < 60 && !Listens(8059); i++)
                Thread.Sleep(250);
        }

        private static bool Listens(int piPort)
        {
            try { using (new TcpClient("127.0.0.1", piPort)) return true; } catch (SocketException) { return false; }
        }

        public void Dispose()
        {
            foreach (string szSite in new[] { "DigitalGate", "CoreServices" })
                try { Process.GetProcessById(int.Parse(File.ReadAllText("/tmp/jalrevik-site-" + szSite + ".pid").Trim())).Kill(); } catch { }
            if (m_oPdgs != null) { try { m_oPdgs.Kill(); } catch { } File.Delete(m_szLock); }
        }

        /// <summary>
        /// What the login appends to the portal's address (049 Login.LoginUser): the parameter block
        /// encrypted with a new session token of 073 for the loopback host (the pages check it there), the token and the tool.
        /// </summary>
        public static string Entry(string pszUser, string pszPassword, string pszOrg, string pszUo, string pszProf, string pszLanguage = "English")
        {
            SessionManager oSession = new SessionManager(Socket.OSSupportsIPv6 ? IPAddress.IPv6Loopback.ToString() : IPAddress.Loopback.ToString());
            Assert.True(oSession.CreateNewToken(pszUser), oSession.LastError);
            string szGuid = oSession.Token;
            return QueryStringHelperTests.InRequest(() =>
            {
                QueryStringHelper oQs = new QueryStringHelper(new NameValueCollection(), szGuid);
                oQs.AddParam("UId", pszUser);
                oQs.AddParam("UPwd", pszPassword);
                oQs.AddParam("OId", pszOrg);
                oQs.AddParam("UoId", pszUo);
                oQs.AddParam("PId", pszProf);
                oQs.AddParam("ODesc", pszOrg);
                oQs.AddParam("PDesc", pszProf);
                oQs.AddParam("OUoDesc", pszOrg + " - " + pszUo);
                oQs.AddParam("Lng", pszLanguage);
                oQs.AddParam("ToolId", "DG");
                return oQs.GetEncryptedQueryString() + "&GUID=" + szGuid + "&ToolId=DG";
            });
        }
    }

    [CollectionDefinition("PortalSite")]
    public class PortalSiteCollection : ICollectionFixture<PortalSite> { }

    [Collection("PortalSite")]
    public class PortalSiteTests
    {
        private const string Portal = "/DigitalGate60/";

        private static readonly string[] Pages =
        {
            "default.aspx", "analyzeDefault.aspx", "sensorsDefault.aspx", "jobsDefault.aspx", "bamDefault.aspx", "Tracer.aspx",
            "Containers/cntAccessDenied.aspx", "Containers/cntAccessDeniedPart.aspx", "Containers/cntActivityDocumentation.aspx",
            "Containers/cntActivityProfilesUsers.aspx", "Containers/cntContrasena.aspx", "Containers/cntCubeDocumentation.aspx",
            "Containers/cntCubeInbox.aspx", "Containers/cntCubeShowPart.aspx", "Containers/cntFunctionShow.aspx", "Containers/cntGraphicTrace.aspx",
            "Containers/cntGraphicTraceWrapper.aspx", "Containers/cntInbox.aspx", "Containers/cntInboxJalrevikForToday.aspx",
            "Containers/cntInformation.aspx", "Containers/cntJobDocumentation.aspx", "Containers/cntJobInbox.aspx", "Containers/cntJobShowPart.aspx",
            "Containers/cntLanguage.aspx", "Containers/cntLaunch.aspx", "Containers/cntLaunchWrapper.aspx", "Containers/cntMultijobDocumentation.aspx",
            "Containers/cntNews.aspx", "Containers/cntOrganization.aspx", "Containers/cntSensorDocumentation.aspx", "Containers/cntSensorInbox.aspx",
            "Containers/cntSensorShow.aspx", "Containers/cntSensorShowPeriodView.aspx", "Containers/cntSensorShowReportView.aspx",
            "Containers/cntServicesPanel.aspx", "Containers/cntTextTrace.aspx", "Containers/cntTextTraceWrapper.aspx",
        };

        /// <summary>Status line and body of a GET of the portal (plain HTTP/1.0, no redirect followed).</summary>
        internal static string Raw(string pszPath)
        {
            using (TcpClient oClient = new TcpClient("127.0.0.1", 80))
            using (NetworkStream oStream = oClient.GetStream())
            {
                byte[] btRequest = Encoding.ASCII.GetBytes("GET " + pszPath + " HTTP/1.0\r\nHost: 127.0.0.1\r\n\r\n");
                oStream.Write(btRequest, 0, btRequest.Length);
                using (StreamReader oReader = new StreamReader(oStream, Encoding.UTF8))
                    return oReader.ReadToEnd();
            }
        }

        [Fact]
        public void EveryPageIsParsedAndCompiledAndWithoutATokenSendsToTheLogin()
        {
            LoginRows.Write();
            foreach (string szPage in Pages)
            {
                // The wrappers are entries from outside: they make their own token for the user named.
                string szAnswer = Raw(Portal + szPage + (szPage.Contains("Wrapper") ? "?UserID=tstlogin_ok"
                    : PortalSite.Entry("tstlogin_ok", LoginRows.Password, "TSTLOGIN", "TSTLOGIN", "TSTLOGIN_PRF")));
                Assert.True(Regex.IsMatch(szAnswer, "^HTTP/1.1 (200|302|500) ") && !Regex.IsMatch(szAnswer, "ParseException|Parser Error|Compilation|Could not load|TypeLoad|MissingManifestResource")
                    && !szAnswer.Contains("Location: http://127.0.0.1/Login/"), szPage + ": " + szAnswer);
            }
            Assert.Contains("Location: http://127.0.0.1/Login/?ToolId=DG\r\n", Raw(Portal + "default.aspx?GUID=" + Guid.NewGuid()));
        }
    }
}
