using System;
using System.Collections.Specialized;
using System.Data.SqlClient;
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

        /// <summary>Posts the page back with the values given in place of the page's own (hidden fields, event target, a button).</summary>
        internal static string Submit(LoginBrowser poBrowser, string pszUrl, params string[] pszNamesValues)
        {
            for (int i = 0; i < pszNamesValues.Length; i += 2)
                poBrowser.Body = poBrowser.Body.Replace("name=\"" + pszNamesValues[i] + "\"", "name=\"\"");
            return poBrowser.Post(pszUrl, pszNamesValues);
        }

        private static string Scalar(string pszSql, params object[] poValues)
        {
            using (SqlConnection oCnn = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=Jalrevik;User ID=sa;Password=sa;"))
            using (SqlCommand oCmd = new SqlCommand(pszSql, oCnn))
            {
                for (int i = 0; i < poValues.Length; i++)
                    oCmd.Parameters.AddWithValue("@p" + i, poValues[i]);
                oCnn.Open();
                object oValue = oCmd.ExecuteScalar();
                return oValue is byte[] ? Encoding.Unicode.GetString((byte[])oValue) : Convert.ToString(oValue);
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

        private static byte[] Utf16(string pszText) { return Encoding.Unicode.GetBytes(pszText); }

        /// <summary>
        /// A process (Compras, shown "Purchases") whose menu for the profile holds activity 4 (the node "Pending",
        /// its '=' filter Region=North, connector 77), three instances on it (two in the North), an Analyze
        /// catalog of the profile, and the profile's service windows BPR and ANL (the others not held).
        /// </summary>
        internal static int ProcessRows(string pszPrf)
        {
            int iPngId = new Random().Next(100000000, 900000000);
            Func<string, string> fnLanguages = t => "<Languages><Language><LanguageId>English</LanguageId><Description>" + t + "</Description></Language></Languages>";
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrOrgUoProfUsers (OrgId, UoId, ProfId, UsrId, OrgDefault, Activo) VALUES ('TSTLOGIN', 'TSTLOGIN', @p0, 'tstlogin_ok', 0, 1)", pszPrf);
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO BprBusinessProcess (PngId, VersionId, PngDescription, PngDefinition, PngAttributes, PngExtendedDescription, VersionActive) VALUES (@p0, 1, 'Compras', @p1, @p2, @p3, 1)",
                iPngId, Utf16("<BPDefinition />"), Utf16("<Attributes><Attribute><AtrId>Region</AtrId><AtrInitialValue /><AtrInitialExtendedValue><ContentType /><Data /></AtrInitialExtendedValue></Attribute></Attributes>"),
                Utf16("<Description>" + fnLanguages("Purchases") + "</Description>"));
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO BprActivity (PngId, ProId, ActId, VersionId, ActDescription, ActDefinition) VALUES (@p0, 1, 4, 1, 'Aprobar', @p1)",
                iPngId, Utf16("<Activity><SubProId>1</SubProId><ActId>4</ActId><Type>N</Type><ExecutionType>M</ExecutionType><Description>" + fnLanguages("Approve")
                    + "</Description><InsAttributes /><InsDescription>" + fnLanguages("Order from DataRiver(\"Region\")") + "</InsDescription><Attributes /><InBoxConfig><Items><Item><From>true</From><Started>true</Started><Instance>true</Instance></Item></Items></InBoxConfig></Activity>"));
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO BprProfiles (OrgId, UoId, PngId, PrfId, VersionId, PrfDefinition) VALUES ('TSTLOGIN', 'TSTLOGIN', @p0, @p1, 1, @p2)", iPngId, pszPrf,
                Utf16("<Profile><PrfId>" + pszPrf + "</PrfId><MenuItems><MenuItem><MenuItemId>1</MenuItemId><Key>N1</Key><Type>Activity</Type><Description>Pending</Description>"
                + "<BusinessProcessProperties><ActId>4</ActId><SubProId>1</SubProId><Filters><Filter><FilterId>1</FilterId><AtrId>Region</AtrId><AtrValue>North</AtrValue><EvalType>=</EvalType></Filter></Filters>"
                + "<Functions><Function><Properties><Id>" + iPngId + "</Id><Description>Aprobar</Description><TypeId>Asp</TypeId><Version>1</Version><Category>C</Category><Default>1</Default></Properties></Function></Functions></BusinessProcessProperties>"
                + "<MenuItems /></MenuItem></MenuItems></Profile>"));
            string[] aRegions = { "North", "South", "North" };
            for (int k = 1; k <= 3; k++)
            {
                Services.PdgsService.Exec("Jalrevik", "INSERT INTO BprInstances (InsId, PngInsId, PngId, ProId, VersionId, InsDate) VALUES (@p0, @p0, @p1, 1, 1, @p2)", iPngId + k, iPngId, DateTime.Now);
                Services.PdgsService.Exec("Jalrevik", "INSERT INTO BprInstSubProActivity (InsId, PngId, ProId, ActId, VersionId, ISPAState, UsrId, ISPADate, ISPALock) VALUES (@p0, @p1, 1, 4, 1, 1, 'tstlogin_ok', @p2, 0)", iPngId + k, iPngId, DateTime.Now);
                Services.PdgsService.Exec("Jalrevik", "INSERT INTO BprInstAttributes (PngInsId, AtrId, AtrValue, PngId) VALUES (@p0, 'Region', @p1, @p2)", iPngId + k, aRegions[k - 1], iPngId);
            }
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO CatCatalogs (CatId, CatType, CatExtendedDescription) VALUES (@p0, 'ANALYZE', @p1)",
                iPngId % 1000000, Utf16("<Languages><Language><LanguageId>English</LanguageId><Description>Sales cubes</Description></Language></Languages>"));
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO CatCatalogProfiles (CatId, OrgId, UoId, PrfId, PrfDefinition) VALUES (@p0, 'TSTLOGIN', 'TSTLOGIN', @p1, @p2)", iPngId % 1000000, pszPrf,
                Utf16("<Profile><MenuItems><MenuItem><Type>MenuJob</Type><Key>K1</Key><Description><Languages><Language><LanguageId>English</LanguageId><Description>Monthly</Description></Language></Languages></Description>"
                + "<JobsCatalog /></MenuItem></MenuItems></Profile>"));
            foreach (string szType in new[] { "BPR", "ANL" })
            {
                Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrSvcWndDefinition (SvcWndId, SvcWndDescription, SvcWndType) VALUES (@p0, @p1, @p1) ON CONFLICT DO NOTHING", szType == "BPR" ? 9101 : 9102, szType);
                Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrSvcWnds (OrgId, UoId, ProfId, SvcWndId, SvcWndOrder, Activo) VALUES ('TSTLOGIN', 'TSTLOGIN', @p0, @p1, 1, true)", pszPrf, szType == "BPR" ? 9101 : 9102);
            }
            foreach (string szItem in new[] { "Lock", "UnLock", "TraceText", "EjecFnc" })
                Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrPrfRgtItems (PrfId, GrpId, ItemId, ItemDefValue) VALUES (@p0, 'BPW', @p1, '1')", pszPrf, szItem);
            return iPngId;
        }

        // Job 1: the portal opens on the profile's process tree, the node's instance count and the service
        // windows the profile holds; the Analyze link switches to the catalog tree.
        [Fact]
        public void ThePortalOpensOnTheProcessTreeWithCountsAndSwitchesToTheCatalogTree()
        {
            LoginRows.Write();
            string szPrf = "TSTPORTAL" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            ProcessRows(szPrf);
            LoginBrowser oBrowser = new LoginBrowser();
            string szEntry = PortalSite.Entry("tstlogin_ok", LoginRows.Password, "TSTLOGIN", "TSTLOGIN", szPrf);

            oBrowser.Get(Portal + "default.aspx" + szEntry);
            Assert.Contains(">Purchases<", oBrowser.Body);
            Assert.Contains("Pending<span style=\"color:#0000FF\"> (2)</span>", oBrowser.Body);
            Assert.Contains("id=\"ctl00_lnkBmp\"", oBrowser.Body);
            Assert.Contains("id=\"ctl00_lnkAnl\"", oBrowser.Body);
            Assert.DoesNotContain("id=\"ctl00_lnkSns\"", oBrowser.Body);

            string szAnalyze = Submit(oBrowser, Portal + "default.aspx" + szEntry, "__EVENTTARGET", "ctl00$lnkAnl");
            Assert.StartsWith(Portal + "analyzeDefault.aspx?", szAnalyze);
            oBrowser.Get(szAnalyze);
            Assert.Contains(">Sales cubes<", oBrowser.Body);
            Assert.Contains(">Monthly<", oBrowser.Body);
            Assert.DoesNotContain(">Purchases<", oBrowser.Body);
        }

        // Job 2: the node opens its inbox (BPService GetInbox: the instances its filter selects), a row opens the
        // preview, and lock / unlock write the instance's lock state and lock log.
        [Fact]
        public void TheNodeOpensItsInboxAndThePreviewLocksAndUnlocksTheInstance()
        {
            LoginRows.Write();
            string szPrf = "TSTPORTAL" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            int iPngId = ProcessRows(szPrf);
            LoginBrowser oBrowser = new LoginBrowser();
            string szEntry = PortalSite.Entry("tstlogin_ok", LoginRows.Password, "TSTLOGIN", "TSTLOGIN", szPrf);
            oBrowser.Get(Portal + "default.aspx" + szEntry);

            string szInbox = Submit(oBrowser, Portal + "default.aspx" + szEntry, "__EVENTTARGET", "ctl00$treeView", "__EVENTARGUMENT", "sel|0_0");
            Assert.StartsWith(Portal + "Containers/cntInbox.aspx?", szInbox);
            oBrowser.Get(szInbox);
            Assert.Contains(">" + (iPngId + 1) + "<", oBrowser.Body);
            Assert.Contains(">" + (iPngId + 3) + "<", oBrowser.Body);
            Assert.DoesNotContain(">" + (iPngId + 2) + "<", oBrowser.Body);
            Assert.Contains(">Order from North<", oBrowser.Body);

            const string Inbox = "ctl00$cphMainView$InboxPart$", Preview = "ctl00$cphMainView$PreviewPart$";
            Submit(oBrowser, szInbox, Inbox + "hidInstanceID", (iPngId + 1).ToString(), Inbox + "hidRowIndex", "0", Inbox + "hidSubProID", "1", Inbox + "btnExecutePreviewHidden", "x");
            Assert.Contains(">Aprobar<", oBrowser.Body);

            Submit(oBrowser, szInbox, Preview + "btnLockPreview", "x");
            Assert.Contains("La instancia fue bloqueada.", oBrowser.Body);
            const string Row = " FROM BprInstSubProActivity WHERE PngId = @p0 AND InsId = @p1";
            Assert.Equal("1|tstlogin_ok", Scalar("SELECT CAST(ISPALock AS varchar) || '|' || ISPAUsrIdLock" + Row, iPngId, iPngId + 1));
            Assert.Contains("<LockLog><Lock><OrgId><![CDATA[TSTLOGIN]]></OrgId>", Scalar("SELECT LockLog" + Row, iPngId, iPngId + 1));

            Submit(oBrowser, szInbox, Preview + "btnUnlockPreview", "x");
            Assert.Contains("La instancia fue desbloqueada.", oBrowser.Body);
            Assert.Equal("0", Scalar("SELECT ISPALock" + Row, iPngId, iPngId + 1));
        }
    }
}
