/*
 * Starts the portal and core-service sites once for the whole "PortalSite" collection, then drives
 * the portal's pages over HTTP and checks both the HTML they return and the rows they write.
 * PortalSite runs sites.sh, keeps the server pids to kill on disposal, and builds with Entry the
 * parameter block a login would append to a page address. ProcessRows seeds a fresh user, profile,
 * process, instances, catalog, service windows and rights under random ids, and most tests start
 * by calling it. Tests then either send raw requests with Raw or use a LoginBrowser, posting forms
 * through Submit. Results are read back with Scalar, ScalarIn and BlockParams.
 */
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
        /// <summary>
        /// Five directory levels above the test assembly's base directory; sites.sh is run from
        /// there, so the script must sit at that level.
        /// </summary>
        private static readonly string RepoRoot = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
        /// <summary>
        /// Lives exactly as long as the fixture and is disposed only after the site processes have
        /// been killed.
        /// </summary>
        private readonly Enterprise.Tests.Services.PdgsService m_oPdgs = new Enterprise.Tests.Services.PdgsService();
        /// <summary>
        /// Pids of the DigitalGate and CoreServices servers, read from their /tmp pid files just
        /// after sites.sh has finished.
        /// </summary>
        private readonly System.Collections.Generic.List<int> m_lstSites = new System.Collections.Generic.List<int>();

        /// <summary>
        /// xUnit builds this fixture once for the collection, so the servers start before the first
        /// test of either test class and are shared by all of them.
        /// </summary>
        public PortalSite()
        {
            // The constructor blocks until the script exits, because the pid files it writes are
            // read right after; UseShellExecute false runs bash directly in RepoRoot.
            using (Process oSites = Process.Start(new ProcessStartInfo("bash", "sites.sh DigitalGate CoreServices") { WorkingDirectory = RepoRoot, UseShellExecute = false }))
                oSites.WaitForExit();
            // the servers this fixture started (another checkout's sites.sh may restart a site and rewrite its pid file)
            foreach (string szSite in new[] { "DigitalGate", "CoreServices" })
                m_lstSites.Add(int.Parse(File.ReadAllText("/tmp/jalrevik-site-" + szSite + ".pid").Trim()));
        }

        /// <summary>
        /// Runs once, after the last test of the collection.
        /// </summary>
        public void Dispose()
        {
            // A process that has already exited makes GetProcessById or Kill throw; the empty
            // catch lets the loop go on to the next pid and to the PDGS disposal.
            foreach (int iPid in m_lstSites)
                try { Process.GetProcessById(iPid).Kill(); } catch { }
            // Disposed last, after both servers are down.
            m_oPdgs.Dispose();
        }

        /// <summary>
        /// What the login appends to the portal's address (049 Login.LoginUser): the parameter block
        /// encrypted with a new session token of 073 for the loopback host (the pages check it there), the token and the tool.
        /// </summary>
        public static string Entry(string pszUser, string pszPassword, string pszOrg, string pszUo, string pszProf, params string[] pszMore)
        {
            SessionManager oSession = new SessionManager(Socket.OSSupportsIPv6 ? IPAddress.IPv6Loopback.ToString() : IPAddress.Loopback.ToString());
            // Fails the calling test at once, with the manager's LastError as the message, when no
            // token can be made for the user.
            Assert.True(oSession.CreateNewToken(pszUser), oSession.LastError);
            // Read only after CreateNewToken has succeeded; the same token is handed to the helper
            // and appended in clear as GUID.
            string szGuid = oSession.Token;
            // The block is built inside QueryStringHelperTests.InRequest, and the lambda's string
            // is what Entry returns.
            return QueryStringHelperTests.InRequest(() =>
            {
                // Starts from an empty collection, so the block carries only the parameters added
                // below, together with the new token.
                QueryStringHelper oQs = new QueryStringHelper(new NameValueCollection(), szGuid);
                oQs.AddParam("UId", pszUser);
                oQs.AddParam("UPwd", pszPassword);
                oQs.AddParam("OId", pszOrg);
                oQs.AddParam("UoId", pszUo);
                oQs.AddParam("PId", pszProf);
                oQs.AddParam("ODesc", pszOrg);
                oQs.AddParam("PDesc", pszProf);
                // The unit's description is the organization and unit joined by " - ", for example
                // "TSTPORTAL - TSTPORTAL".
                oQs.AddParam("OUoDesc", pszOrg + " - " + pszUo);
                oQs.AddParam("Lng", "English");
                // ToolId goes both inside the block and in clear after it.
                oQs.AddParam("ToolId", "DG");
                // Extra parameters come as name, value pairs. The Tracer test passes "FncId" and
                // its id, and the activity pages pass five pairs starting with PngId.
                for (int i = 0; i < pszMore.Length; i += 2)
                    oQs.AddParam(pszMore[i], pszMore[i + 1]);
                // Callers append this straight after a page path (Portal + "default.aspx" +
                // Entry(...)), so this text forms the page's whole query: the encrypted block,
                // then GUID and ToolId in clear.
                return oQs.GetEncryptedQueryString() + "&GUID=" + szGuid + "&ToolId=DG";
            });
        }
    }

    /// <summary>
    /// Ties PortalSite to the "PortalSite" collection; both test classes carry that collection
    /// attribute, so they share one fixture and xUnit does not run them in parallel.
    /// </summary>
    [CollectionDefinition("PortalSite")]
    public class PortalSiteCollection : ICollectionFixture<PortalSite> { }

    [Collection("PortalSite")]
    public class PortalSiteTests
    {
        /// <summary>
        /// Relative to the host, because Raw writes it as the request target and LoginBrowser is
        /// given the same form.
        /// </summary>
        private const string Portal = "/DigitalGate60/";

        /// <summary>
        /// Every page the first test requests with a token entry; names containing "Wrapper" are
        /// requested with only a UserID instead.
        /// </summary>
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

        /// <summary>
        /// The pages that stop, entered with a token only, for the user without rows: Tracer without its connector's
        /// parameters, Jalrevik for today without the toolbar's FilterMode, the language page at PDGS, whose 093 LngGetAllByProfId reads the profile's row (none here).
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, string> Stops = new System.Collections.Generic.Dictionary<string, string>
        {
            { "Tracer.aspx", "Value cannot be null." },
            { "Containers/cntInboxJalrevikForToday.aspx", "Value cannot be null." },
            { "Containers/cntLanguage.aspx", "The server was unable to process the request due to an internal error." },
        };

        /// <summary>Status line and body of a GET of the portal (plain HTTP/1.0, no redirect followed).</summary>
        internal static string Raw(string pszPath)
        {
            // A bare socket to port 80 lets the test see the raw answer: status line, headers such
            // as Location, and body, with no redirect followed.
            using (TcpClient oClient = new TcpClient("127.0.0.1", 80))
            using (NetworkStream oStream = oClient.GetStream())
            {
                // HTTP/1.0 keeps the server from chunking the body and has it close the connection
                // after the answer, which is what lets ReadToEnd below return.
                byte[] btRequest = Encoding.ASCII.GetBytes("GET " + pszPath + " HTTP/1.0\r\nHost: 127.0.0.1\r\n\r\n");
                // The whole request is written at once; the server's reply starts with its own
                // version, which is why callers match "HTTP/1.1 ".
                oStream.Write(btRequest, 0, btRequest.Length);
                // The full answer, headers included, is decoded as UTF-8, so texts such as
                // "d&#237;as" or "Español" come through as the page sent them.
                using (StreamReader oReader = new StreamReader(oStream, Encoding.UTF8))
                    return oReader.ReadToEnd();
            }
        }

        /// <summary>Posts the page back with the values given in place of the page's own (hidden fields, event target, a button).</summary>
        internal static string Submit(LoginBrowser poBrowser, string pszUrl, params string[] pszNamesValues)
        {
            // Renaming each given field to name="" in the held body means the page's own input of
            // that name no longer carries it, so only the value passed here is posted under that
            // name. Example: "__EVENTTARGET", "ctl00$lnkAnl" blanks the page's hidden
            // __EVENTTARGET.
            for (int i = 0; i < pszNamesValues.Length; i += 2)
                poBrowser.Body = poBrowser.Body.Replace("name=\"" + pszNamesValues[i] + "\"", "name=\"\"");
            // The tests treat the string Post returns as the address the postback sends to, and
            // read the new page from Body.
            return poBrowser.Post(pszUrl, pszNamesValues);
        }

        /// <summary>
        /// Reads from the default database; ScalarIn is used directly when the row lives in another
        /// database.
        /// </summary>
        private static string Scalar(string pszSql, params object[] poValues) { return ScalarIn("Jalrevik", pszSql, poValues); }

        private static string ScalarIn(string pszDatabase, string pszSql, params object[] poValues)
        {
            using (SqlConnection oCnn = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=" + pszDatabase + ";User ID=sa;Password=sa;"))
            using (SqlCommand oCmd = new SqlCommand(pszSql, oCnn))
            {
                // An SQL text that reuses @p0 twice, as in the instance inserts, needs the value
                // only once.
                for (int i = 0; i < poValues.Length; i++)
                    oCmd.Parameters.AddWithValue("@p" + i, poValues[i]);
                oCnn.Open();
                // ExecuteScalar takes the first column of the first row; with no row it gives
                // null, and Convert.ToString turns null or DBNull into "".
                object oValue = oCmd.ExecuteScalar();
                // Binary columns are read as UTF-16 because that is how Utf16 writes the XML
                // definitions; other values go through Convert.ToString, so a boolean comes back
                // as "True" or "False".
                return oValue is byte[] ? Encoding.Unicode.GetString((byte[])oValue) : Convert.ToString(oValue);
            }
        }

        /// <summary>
        /// The answers are checked page by page; the first failing page is named in the message
        /// together with its whole answer.
        /// </summary>
        [Fact]
        public void EveryPageIsParsedAndCompiledAndWithoutATokenSendsToTheLogin()
        {
            // Each page gets the fixed tstportal user rather than ProcessRows' rows, which is why
            // some pages are listed in Stops.
            foreach (string szPage in Pages)
            {
                // The wrappers are entries from outside: they make their own token for the user named.
                string szAnswer = Raw(Portal + szPage + (szPage.Contains("Wrapper") ? "?UserID=tstportal"
                    : PortalSite.Entry("tstportal", "pwd1", "TSTPORTAL", "TSTPORTAL", "TSTPORTAL")));
                // A page in Stops must fail with a 500 carrying its text; any other page must
                // answer 200 or 302. No page may show a parse, compile or load error, and none may
                // send to the login.
                string szStop;
                Assert.True((Stops.TryGetValue(szPage, out szStop) ? szAnswer.StartsWith("HTTP/1.1 500 ") && szAnswer.Contains(szStop) : Regex.IsMatch(szAnswer, "^HTTP/1.1 (200|302) ")) && !Regex.IsMatch(szAnswer, "ParseException|Parser Error|Compilation|Could not load|TypeLoad|MissingManifestResource")
                    && !szAnswer.Contains("Location: http://127.0.0.1/Login/"), szPage + ": " + szAnswer);
            }
            // A GUID with no session and no block sends to the login with ToolId=DG, so a missing
            // token shows up as a redirect rather than an error.
            Assert.Contains("Location: http://127.0.0.1/Login/?ToolId=DG\r\n", Raw(Portal + "default.aspx?GUID=" + Guid.NewGuid()));
        }

        /// <summary>
        /// The mirror of ScalarIn's byte[] decoding: every XML column here is written and read as
        /// UTF-16.
        /// </summary>
        private static byte[] Utf16(string pszText) { return Encoding.Unicode.GetBytes(pszText); }

        /// <summary>The named parameters of the block a portal address carries (XMLQueryString under its GUID), joined by "|".</summary>
        private static string BlockParams(string pszUrl, params string[] pszNames)
        {
            // Parses whatever follows the first '?'; with no '?', IndexOf gives -1, so the whole
            // string is parsed. The helper then reads the block's parameters from the parsed
            // collection.
            NameValueCollection oUrl = System.Web.HttpUtility.ParseQueryString(pszUrl.Substring(pszUrl.IndexOf('?') + 1));
            // One GetParam per name, joined by '|'. Example: names "UId", "InsId" give
            // "tp1a2b3c4d|412345679". An absent value leaves an empty slot, as the
            // password-wrapper test expects with a trailing "|".
            return QueryStringHelperTests.InRequest(() => string.Join("|", Array.ConvertAll(pszNames, new QueryStringHelper(oUrl).GetParam)));
        }

        /// <summary>
        /// A single English entry, the shape that process, activity and catalog descriptions use in
        /// the rows below.
        /// </summary>
        private static string Languages(string pszText) { return "<Languages><Language><LanguageId>English</LanguageId><Description>" + pszText + "</Description></Language></Languages>"; }

        /// <summary>
        /// A user of its own (the profile's name in lower case, password "pwd1") in organization and unit TSTPORTAL;
        /// a process (Compras, shown "Purchases") whose menu for the profile holds activity 4 (the node "Pending",
        /// its '=' filter Region=North, connector 77), three instances on it (two in the North), an Analyze
        /// catalog of the profile, and the profile's service windows BPR and ANL (the others not held).
        /// </summary>
        internal static int ProcessRows(string pszPrf)
        {
            // A nine-digit id from 100000000 to 899999999. Related ids derive from it: with
            // 412345678 the instances are 412345679 to 412345681, the BPR and ANL windows the same
            // +1 and +2, the catalog 345678, and the package and function 412345678.
            int iPngId = new Random().Next(100000000, 900000000);
            // The user's id is the profile's name in lower case, and Entry is always called with
            // that pair.
            string szUsr = pszPrf.ToLower();
            // The password is stored through ShieldData, and the password tests pass the stored
            // column through ShieldData again expecting the plain text back. English is the user's
            // default language and Spanish the second, which the language test selects as "sel|1".
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrDefinition (UsrId, UsrPwd, UsrFirstName, UsrLastName, UsrDefinition) VALUES (@p0, @p1, 'Ana', 'Rey', @p2)",
                szUsr, JALREVIK.BPMSuite.Common.DorteRen.Engine.ShieldData("pwd1"), Utf16("<UsrDefinition><Account><ChangeNextLogon>0</ChangeNextLogon><DaysToExpire>0</DaysToExpire>"
                + "<InvalidsAttemps>0</InvalidsAttemps><InvalidsAttempsCount>0</InvalidsAttempsCount><PwdLength>12</PwdLength><PwdLengthMin>4</PwdLengthMin><Locked>0</Locked><ExpireDate></ExpireDate></Account>"
                + "<Languages><Language><Description>English</Description><Default>1</Default></Language><Language><Description>Spanish</Description><Default>0</Default></Language></Languages><UsrPwds /></UsrDefinition>"));
            // Links the user to TSTPORTAL with this profile; OrgDefault 0 and Activo 1.
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrOrgUoProfUsers (OrgId, UoId, ProfId, UsrId, OrgDefault, Activo) VALUES ('TSTPORTAL', 'TSTPORTAL', @p0, @p1, 0, 1)", pszPrf, szUsr);
            // The process's English description "Purchases" is what the tree shows; its definition
            // puts activity 4 of subprocess 1 on the profile's menu, and Region is its one
            // attribute.
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO BprBusinessProcess (PngId, VersionId, PngDescription, PngDefinition, PngAttributes, PngExtendedDescription, VersionActive) VALUES (@p0, 1, 'Compras', @p1, @p2, @p3, 1)",
                iPngId, Utf16("<BPDefinition><JalrevikBPEngine><BusinessProcess><Profiles><Profile><PrfId>" + pszPrf + "</PrfId><MenuItems><MenuItem><Type>Activity</Type>"
                    + "<BusinessProcessProperties><ActId>4</ActId><SubProId>1</SubProId></BusinessProcessProperties></MenuItem></MenuItems></Profile></Profiles></BusinessProcess></JalrevikBPEngine></BPDefinition>"),
                Utf16("<Attributes><Attribute><AtrId>Region</AtrId><AtrInitialValue /><AtrInitialExtendedValue><ContentType /><Data /></AtrInitialExtendedValue></Attribute></Attributes>"),
                Utf16("<Description>" + Languages("Purchases") + "</Description>"));
            // Activity 4 is shown as "Approve". Its instance description template is filled with
            // the instance's Region, so the inbox shows "Order from North" for the first instance.
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO BprActivity (PngId, ProId, ActId, VersionId, ActDescription, ActDefinition) VALUES (@p0, 1, 4, 1, 'Aprobar', @p1)",
                iPngId, Utf16("<Activity><SubProId>1</SubProId><ActId>4</ActId><Type>N</Type><ExecutionType>M</ExecutionType><Description>" + Languages("Approve")
                    + "</Description><Documentation>" + Languages("Check the amount") + "</Documentation><InsAttributes /><InsDescription>" + Languages("Order from DataRiver(\"Region\")") + "</InsDescription><Attributes /><InBoxConfig><Items><Item><From>true</From><Started>true</Started><Instance>true</Instance></Item></Items></InBoxConfig></Activity>"));
            // The profile's single node "Pending" (key N1) selects the instances whose Region
            // equals North, and its one connector is the function numbered like the process,
            // marked default.
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO BprProfiles (OrgId, UoId, PngId, PrfId, VersionId, PrfDefinition) VALUES ('TSTPORTAL', 'TSTPORTAL', @p0, @p1, 1, @p2)", iPngId, pszPrf,
                Utf16("<Profile><PrfId>" + pszPrf + "</PrfId><MenuItems><MenuItem><MenuItemId>1</MenuItemId><Key>N1</Key><Type>Activity</Type><Description>Pending</Description>"
                + "<BusinessProcessProperties><ActId>4</ActId><SubProId>1</SubProId><Filters><Filter><FilterId>1</FilterId><AtrId>Region</AtrId><AtrValue>North</AtrValue><EvalType>=</EvalType></Filter></Filters>"
                + "<Functions><Function><Properties><Id>" + iPngId + "</Id><Description>Aprobar</Description><TypeId>Asp</TypeId><Version>1</Version><Category>C</Category><Default>1</Default></Properties></Function></Functions></BusinessProcessProperties>"
                + "<MenuItems /></MenuItem></MenuItems></Profile>"));
            // Instances +1 and +3 are in the North and pass the node's filter, while +2 is in the
            // South and does not; that gives the "(2)" count on the tree.
            string[] aRegions = { "North", "South", "North" };
            // k runs from 1 to 3, so the instance ids start at iPngId + 1 and iPngId itself is
            // never an instance.
            for (int k = 1; k <= 3; k++)
            {
                // InsId and PngInsId get the same value, since each instance is its own top-level
                // instance.
                Services.PdgsService.Exec("Jalrevik", "INSERT INTO BprInstances (InsId, PngInsId, PngId, ProId, VersionId, InsDate) VALUES (@p0, @p0, @p1, 1, 1, @p2)", iPngId + k, iPngId, DateTime.Now);
                // Each instance sits on activity 4 of subprocess 1, state 1, assigned to the user
                // and unlocked (ISPALock 0), which the lock test then changes.
                Services.PdgsService.Exec("Jalrevik", "INSERT INTO BprInstSubProActivity (InsId, PngId, ProId, ActId, VersionId, ISPAState, UsrId, ISPADate, ISPALock) VALUES (@p0, @p1, 1, 4, 1, 1, @p2, @p3, 0)", iPngId + k, iPngId, szUsr, DateTime.Now);
                // The Region value here is what the node's '=' filter and the description template
                // read.
                Services.PdgsService.Exec("Jalrevik", "INSERT INTO BprInstAttributes (PngInsId, AtrId, AtrValue, PngId) VALUES (@p0, 'Region', @p1, @p2)", iPngId + k, aRegions[k - 1], iPngId);
            }
            // The catalog id keeps the last six digits of the process id; other tests add 1 and 2
            // to it for their own catalogs and jobs, so their rows never collide with this one.
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO CatCatalogs (CatId, CatType, CatExtendedDescription) VALUES (@p0, 'ANALYZE', @p1)",
                iPngId % 1000000, Utf16("<Languages><Language><LanguageId>English</LanguageId><Description>Sales cubes</Description></Language></Languages>"));
            // Gives the profile a "Monthly" entry in the Analyze tree, with an empty job list.
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO CatCatalogProfiles (CatId, OrgId, UoId, PrfId, PrfDefinition) VALUES (@p0, 'TSTPORTAL', 'TSTPORTAL', @p1, @p2)", iPngId % 1000000, pszPrf,
                Utf16("<Profile><MenuItems><MenuItem><Type>MenuJob</Type><Key>K1</Key><Description><Languages><Language><LanguageId>English</LanguageId><Description>Monthly</Description></Language></Languages></Description>"
                + "<JobsCatalog /></MenuItem></MenuItems></Profile>"));
            // Only BPR and ANL windows are created, so the master shows the process and Analyze
            // links but not the sensors link.
            foreach (string szType in new[] { "BPR", "ANL" })
            {
                // BPR gets iPngId + 1 and ANL iPngId + 2; these share values with instance ids but
                // live in another table.
                int iSvcWndId = iPngId + (szType == "BPR" ? 1 : 2);
                // The same string fills both description and type.
                Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrSvcWndDefinition (SvcWndId, SvcWndDescription, SvcWndType) VALUES (@p0, @p1, @p1)", iSvcWndId, szType);
                // Both windows are active for the profile at order 1.
                Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrSvcWnds (OrgId, UoId, ProfId, SvcWndId, SvcWndOrder, Activo) VALUES ('TSTPORTAL', 'TSTPORTAL', @p0, @p1, 1, true)", pszPrf, iSvcWndId);
            }
            // the node's connector: function (its launch page, its package) and package
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO BprPackages (PkgId, PkgDescription, PkgDefinition) VALUES (@p0, 'Alta', @p1)",
                iPngId, Utf16("<Package><Properties><GetExtendedValues>0</GetExtendedValues></Properties></Package>"));
            // The function row lives in the BpRepository database under the id the profile's
            // connector names, and points at package iPngId and at launch page Aprobar.aspx.
            Services.PdgsService.Exec("BpRepository", "INSERT INTO BprFunctions (FncId, FncDescription, FncDefinition) VALUES (@p0, 'Aprobar', @p1)",
                iPngId, Utf16("<Function><Package>" + iPngId + "</Package><WebSite><LaunchPage>Aprobar.aspx</LaunchPage></WebSite></Function>"));
            // These profile rights, in group BPW, are the ones the preview's lock, unlock, trace,
            // execute and activity-page actions are tested against.
            foreach (string szItem in new[] { "Lock", "UnLock", "TraceText", "EjecFnc", "ActDoc", "ActAssigPrfUsr" })
                Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrPrfRgtItems (PrfId, GrpId, ItemId, ItemDefValue) VALUES (@p0, 'BPW', @p1, '1')", pszPrf, szItem);
            // This right in group USRSEC is held for the password page.
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrPrfRgtItems (PrfId, GrpId, ItemId, ItemDefValue) VALUES (@p0, 'USRSEC', 'UsrPwd', '1')", pszPrf);
            // Callers derive every other id from this one value.
            return iPngId;
        }

        // Job 1: the portal opens on the profile's process tree, the node's instance count and the service
        // windows the profile holds; the Analyze link switches to the catalog tree.
        [Fact]
        public void ThePortalOpensOnTheProcessTreeWithCountsAndSwitchesToTheCatalogTree()
        {
            // Eight hex characters upper-cased after "TP" give each test its own profile, and its
            // lower-case form as the user.
            string szPrf = "TP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            ProcessRows(szPrf);
            LoginBrowser oBrowser = new LoginBrowser();
            string szEntry = PortalSite.Entry(szPrf.ToLower(), "pwd1", "TSTPORTAL", "TSTPORTAL", szPrf);

            // The first GET enters with the token block, as the login would.
            oBrowser.Get(Portal + "default.aspx" + szEntry);
            // No redirect means the token and block were accepted.
            Assert.Null(oBrowser.Location);
            Assert.Contains(">Purchases<", oBrowser.Body);
            // The count beside the node is 2, the two North instances out of three.
            Assert.Contains("Pending<span style=\"color:#0000FF\"> (2)</span>", oBrowser.Body);
            Assert.Contains("id=\"ctl00_lnkBmp\"", oBrowser.Body);
            Assert.Contains("id=\"ctl00_lnkAnl\"", oBrowser.Body);
            // No sensors window was created, so its link must be absent.
            Assert.DoesNotContain("id=\"ctl00_lnkSns\"", oBrowser.Body);

            // Posts the Analyze link as the event target; the answer is the address of the Analyze
            // default page.
            string szAnalyze = Submit(oBrowser, Portal + "default.aspx" + szEntry, "__EVENTTARGET", "ctl00$lnkAnl");
            Assert.StartsWith(Portal + "analyzeDefault.aspx?", szAnalyze);
            oBrowser.Get(szAnalyze);
            Assert.Contains(">Sales cubes<", oBrowser.Body);
            Assert.Contains(">Monthly<", oBrowser.Body);
            // The catalog tree replaces the process tree.
            Assert.DoesNotContain(">Purchases<", oBrowser.Body);
        }

        // Job 1, the marquee: the master lists the sensors of the profile's catalogs (SensorsSensorOrgProfGetAllNode)
        // with their value, each opening its sensor page, and the chart link where the profile holds that right.
        [Fact]
        public void TheMarqueeListsTheProfilesSensorsWithTheirValues()
        {
            string szPrf = "TP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            // Two new ids above the catalog ProcessRows made. Example: process 412345678 gives
            // catalog 345678, so iCat is 345679 and the sensor iSsr is 345680.
            int iCat = ProcessRows(szPrf) % 1000000 + 1, iSsr = iCat + 1;
            // A SENSOR catalog named "Stock", held by the profile below.
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO CatCatalogs (CatId, CatType, CatExtendedDescription) VALUES (@p0, 'SENSOR', @p1)", iCat, Utf16(Languages("Stock")));
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO CatCatalogProfiles (CatId, OrgId, UoId, PrfId) VALUES (@p0, 'TSTPORTAL', 'TSTPORTAL', @p1)", iCat, szPrf);
            // The sensor is a job of that catalog, named "Stock level".
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO CatJobs (JobId, CatId, JobDescription) VALUES (@p0, @p1, 'Stock level')", iSsr, iCat);
            // The value 40 is what the marquee shows in brackets after the sensor's name.
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO SsrValues (SsrId, SsrValue, SsrValueAverage, SsrValueMax, SsrCount, SsrValueExt, SsrState) VALUES (@p0, 40, 35.5, 50, 4, '40', 1)", iSsr);
            // Both JOW rights are granted; the chart link checked below is the one tied to a
            // right.
            foreach (string szItem in new[] { "MarqueeShowQuickInfoChart", "MarqueeShowReportGraphic" })
                Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrPrfRgtItems (PrfId, GrpId, ItemId, ItemDefValue) VALUES (@p0, 'JOW', @p1, '1')", szPrf, szItem);
            LoginBrowser oBrowser = new LoginBrowser();
            oBrowser.Get(Portal + "default.aspx" + PortalSite.Entry(szPrf.ToLower(), "pwd1", "TSTPORTAL", "TSTPORTAL", szPrf));

            // Singleline lets the lazy group span lines, and it stops at the first closing marquee
            // tag.
            Match oMarquee = Regex.Match(oBrowser.Body, "<marquee id=\"ctl00_mqMain\">(.*?)</marquee>", RegexOptions.Singleline);
            Assert.True(oMarquee.Success, oBrowser.Body);
            Assert.Contains("anlWarning_16.gif", oMarquee.Groups[1].Value);
            // Captures the sensor page address from the onclick that leads to "Stock level (40)".
            Match oSensor = Regex.Match(oMarquee.Groups[1].Value, "onclick=\"window.location='Containers/(cntSensorShow.aspx\\?[^']+)'[^>]*>\\W*Stock level \\(40\\)</span>");
            Assert.True(oSensor.Success, oMarquee.Groups[1].Value);
            Assert.Contains("OpenWindowEx('http://127.0.0.1/DigitalGate/Sensors/Footer/PreviewShow.asp?XMLQueryString=", oMarquee.Groups[1].Value);
            // The captured address is HTML-decoded first, since the onclick attribute carries
            // "&amp;" between parameters; its block must name the new sensor.
            Assert.Equal(iSsr.ToString(), BlockParams(System.Web.HttpUtility.HtmlDecode(oSensor.Groups[1].Value), "SsrId"));
        }

        /// <summary>Enters the portal on new rows, opens the node's inbox and the preview of its first instance.</summary>
        private static LoginBrowser OpenPreview(out string pszInbox, out int piPngId, out string pszUsr)
        {
            // Each call seeds its own rows, so tests that use it never share instances.
            string szPrf = "TP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            piPngId = ProcessRows(szPrf);
            pszUsr = szPrf.ToLower();
            LoginBrowser oBrowser = new LoginBrowser();
            string szEntry = PortalSite.Entry(szPrf.ToLower(), "pwd1", "TSTPORTAL", "TSTPORTAL", szPrf);
            oBrowser.Get(Portal + "default.aspx" + szEntry);

            // "sel|0_0" selects the first child of the first tree node, the process's "Pending"
            // node; the postback answers with the inbox address.
            pszInbox = Submit(oBrowser, Portal + "default.aspx" + szEntry, "__EVENTTARGET", "ctl00$treeView", "__EVENTARGUMENT", "sel|0_0");
            Assert.StartsWith(Portal + "Containers/cntInbox.aspx?", pszInbox);
            oBrowser.Get(pszInbox);
            Assert.Null(oBrowser.Location);
            // The North instances +1 and +3 are listed and the South one +2 is not.
            Assert.Contains(">" + (piPngId + 1) + "<", oBrowser.Body);
            Assert.Contains(">" + (piPngId + 3) + "<", oBrowser.Body);
            Assert.DoesNotContain(">" + (piPngId + 2) + "<", oBrowser.Body);
            Assert.Contains(">Order from North<", oBrowser.Body);

            // Sets the hidden fields a row click would fill, for instance +1 at row 0 of
            // subprocess 1, then triggers the hidden preview button.
            Submit(oBrowser, pszInbox, Inbox + "hidInstanceID", (piPngId + 1).ToString(), Inbox + "hidRowIndex", "0", Inbox + "hidSubProID", "1", Inbox + "btnExecutePreviewHidden", "x");
            // The preview's connector list now holds the node's function "Aprobar".
            Assert.Contains(">Aprobar</option>", oBrowser.Body);
            return oBrowser;
        }

        /// <summary>
        /// Control-name prefixes of the inbox and preview parts, joined to field names in the
        /// postbacks.
        /// </summary>
        private const string Inbox = "ctl00$cphMainView$InboxPart$", Preview = "ctl00$cphMainView$PreviewPart$";

        // Job 2: the node opens its inbox (BPService GetInbox: the instances its filter selects), a row opens the
        // preview, and lock / unlock write the instance's lock state and lock log.
        [Fact]
        public void TheNodeOpensItsInboxAndThePreviewLocksAndUnlocksTheInstance()
        {
            string szInbox, szUsr;
            int iPngId;
            LoginBrowser oBrowser = OpenPreview(out szInbox, out iPngId, out szUsr);

            // Each Submit works on the page Body left by the previous one, so the preview stays
            // open between lock and unlock.
            Submit(oBrowser, szInbox, Preview + "btnLockPreview", "x");
            Assert.Contains("La instancia fue bloqueada.", oBrowser.Body);
            // Shared row filter: process iPngId, instance iPngId + 1.
            const string Row = " FROM BprInstSubProActivity WHERE PngId = @p0 AND InsId = @p1";
            // "1|user" means locked by this user; the column values are cast and joined with '|'.
            Assert.Equal("1|" + szUsr, Scalar("SELECT CAST(ISPALock AS varchar) || '|' || ISPAUsrIdLock" + Row, iPngId, iPngId + 1));
            // The lock also appends an entry naming the organization to LockLog.
            Assert.Contains("<LockLog><Lock><OrgId><![CDATA[TSTPORTAL]]></OrgId>", Scalar("SELECT LockLog" + Row, iPngId, iPngId + 1));

            Submit(oBrowser, szInbox, Preview + "btnUnlockPreview", "x");
            Assert.Contains("La instancia fue desbloqueada.", oBrowser.Body);
            // Unlock clears the flag back to 0.
            Assert.Equal("0", Scalar("SELECT ISPALock" + Row, iPngId, iPngId + 1));
        }

        // Job 2, the inbox's filter view: it lists the process's attributes shown for filtering
        // (BusinessProcessBusinessProcessFilterAttributesGet); the filter applied narrows the node's instances, and stays on the grid's refresh.
        [Fact]
        public void TheInboxFilterViewFiltersTheNodesInstancesOnAnAttribute()
        {
            string szInbox, szUsr;
            int iPngId;
            LoginBrowser oBrowser = OpenPreview(out szInbox, out iPngId, out szUsr);
            // Replaces the process's attributes with only Priority, marked visible for inbox
            // filtering; Region stays on the instances and in the node's filter.
            Services.PdgsService.Exec("Jalrevik", "UPDATE BprBusinessProcess SET PngAttributes = @p1 WHERE PngId = @p0", iPngId,
                Utf16("<Attributes><Attribute><AtrId>Priority</AtrId><AtrInitialValue /><AtrInitialExtendedValue><ContentType /><Data /></AtrInitialExtendedValue><Description>"
                + Languages("Priority of the order") + "</Description><VisibleFilterInbox>1</VisibleFilterInbox></Attribute></Attributes>"));
            // Priority is High for +1 and +2 and Low for +3.
            for (int k = 1; k <= 3; k++)
                Services.PdgsService.Exec("Jalrevik", "INSERT INTO BprInstAttributes (PngInsId, AtrId, AtrValue, PngId) VALUES (@p0, 'Priority', @p1, @p2)", iPngId + k, k == 3 ? "Low" : "High", iPngId);

            // A change of the filter-mode dropdown, posted as its own event target, switches to
            // the filter view.
            Submit(oBrowser, szInbox, "__EVENTTARGET", Inbox + "ddlFilterMode", Inbox + "ddlFilterMode", "Filter");
            Assert.Contains(">Priority of the order:</td>", oBrowser.Body);
            Assert.Contains("name=\"" + Inbox + "txtFilterAttributePriority\"", oBrowser.Body);

            // Filtering Priority = High: +1 passes, +2 is High but South and is dropped by the
            // node's Region filter, and +3 is Low.
            Submit(oBrowser, szInbox, Inbox + "ddlFilterMode", "Filter", Inbox + "ddlComparePriority", "=", Inbox + "txtFilterAttributePriority", "High", Inbox + "btnFilterView", "x");
            Assert.Contains(">" + (iPngId + 1) + "<", oBrowser.Body);
            Assert.DoesNotContain(">" + (iPngId + 2) + "<", oBrowser.Body);
            Assert.DoesNotContain(">" + (iPngId + 3) + "<", oBrowser.Body);

            // The filter stays on the grid's later postbacks (a refresh here).
            Submit(oBrowser, szInbox, Inbox + "ddlFilterMode", "Filter", Inbox + "ddlComparePriority", "=", Inbox + "txtFilterAttributePriority", "High", Inbox + "btnRefreshGrid", "x");
            // After the refresh the same filter still holds, because the filter fields are posted
            // again with it.
            Assert.Contains(">" + (iPngId + 1) + "<", oBrowser.Body);
            Assert.DoesNotContain(">" + (iPngId + 3) + "<", oBrowser.Body);
        }

        // Job 3: the toolbar's "Jalrevik for today" opens the inbox of every node of the profile's tree
        // (BPService GetInboxAll, JalrevikParaHoy): the node's instances its filter selects, under the process and activity.
        [Fact]
        public void JalrevikForTodayListsTheInstancesOfTheProfilesNodes()
        {
            string szPrf = "TP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            int iPngId = ProcessRows(szPrf);
            LoginBrowser oBrowser = new LoginBrowser();
            string szEntry = PortalSite.Entry(szPrf.ToLower(), "pwd1", "TSTPORTAL", "TSTPORTAL", szPrf);
            oBrowser.Get(Portal + "default.aspx" + szEntry);

            // Posts the toolbar button by name; the answer is the "for today" page's address.
            string szToday = Submit(oBrowser, Portal + "default.aspx" + szEntry, "ctl00$btn004", "x");
            Assert.StartsWith(Portal + "Containers/cntInboxJalrevikForToday.aspx?", szToday);
            oBrowser.Get(szToday);
            Assert.Null(oBrowser.Location);
            // Rows are grouped under "process - activity" descriptions.
            Assert.Contains("Purchases - Approve", oBrowser.Body);
            // Format "00000000" pads to at least eight digits; ProcessRows' ids have nine, so the
            // text is the plain number.
            Assert.Contains(">" + (iPngId + 1).ToString("00000000") + "<", oBrowser.Body);
            Assert.Contains(">" + (iPngId + 3).ToString("00000000") + "<", oBrowser.Body);
            // The South instance stays out, as in the node's own inbox.
            Assert.DoesNotContain(">" + (iPngId + 2).ToString("00000000") + "<", oBrowser.Body);
        }

        // Job 3, the extended view (toolbar 005: the inboxes of every profile of the user): entered with a second
        // profile of the user that holds no right, a row's execute takes the right of its inbox's profile and opens the launch page in the frame.
        [Fact]
        public void JalrevikForTodayExtendedLaunchesARowsConnector()
        {
            string szPrf = "TP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            int iPngId = ProcessRows(szPrf);
            // the second profile: the user's, with the process service window (BPR) and no right
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrOrgUoProfUsers (OrgId, UoId, ProfId, UsrId, OrgDefault, Activo) VALUES ('TSTPORTAL', 'TSTPORTAL', @p0, @p1, 0, 1)", szPrf + "B", szPrf.ToLower());
            // Profile B gets the BPR window that ProcessRows created (iPngId + 1) but none of the
            // rights granted to the first profile.
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrSvcWnds (OrgId, UoId, ProfId, SvcWndId, SvcWndOrder, Activo) VALUES ('TSTPORTAL', 'TSTPORTAL', @p0, @p1, 1, true)", szPrf + "B", iPngId + 1);
            LoginBrowser oBrowser = new LoginBrowser();
            // The portal is entered as profile B, so any right must come from the row's own inbox
            // profile.
            string szEntry = PortalSite.Entry(szPrf.ToLower(), "pwd1", "TSTPORTAL", "TSTPORTAL", szPrf + "B");
            oBrowser.Get(Portal + "default.aspx" + szEntry);
            // Button 005 opens the extended view across every profile of the user.
            string szToday = Submit(oBrowser, Portal + "default.aspx" + szEntry, "ctl00$btn005", "x");
            oBrowser.Get(szToday);

            // the row's double-click: its script sets the part's hidden fields, then the hidden execute button posts
            const string Part = "ctl00$cphMainView$InboxJalrevikForToday$";
            // Starts the form with the hidden execute button; the fields come from the row's
            // script below.
            System.Collections.Generic.List<string> lstForm = new System.Collections.Generic.List<string> { Part + "btnExecuteFunctionHidden", "x" };
            // Only the first ondblclick attribute is read. Each assignment such as
            // getElementById('ctl00_cphMainView_InboxJalrevikForToday_hidX').value = '5' yields
            // the pair Part + "hidX", "5"; the quote is optional and the value ends at a quote or
            // semicolon.
            foreach (Match oField in Regex.Matches(Regex.Match(oBrowser.Body, "ondblclick=\"([^\"]*)\"").Groups[1].Value, "getElementById\\('ctl00_cphMainView_InboxJalrevikForToday_(\\w+)'\\)\\.value = '?([^';]*)"))
                lstForm.AddRange(new[] { Part + oField.Groups[1].Value, oField.Groups[2].Value });
            // One postback carries every field the double-click would have set.
            Submit(oBrowser, szToday, lstForm.ToArray());
            // The function frame's src points at the launch page relative to Containers.
            Match oFrame = Regex.Match(oBrowser.Body, "iFrameShowFunction\"[^>]* src=\"(cntLaunch.aspx[^\"]+)\"");
            Assert.True(oFrame.Success, oBrowser.Body);
            // Following the launch page leads to the connector's Aprobar.aspx with a block.
            Assert.StartsWith("http://127.0.0.1/JalrevikConnectors/Aprobar.aspx?XMLQueryString=", oBrowser.Get(Portal + "Containers/" + oFrame.Groups[1].Value));
        }

        // Job 9: the services panel lists the services of 067 (eOperativosJW) with their state, a service's
        // methods, and a method's switch turns it off there.
        [Fact]
        public void TheServicesPanelListsAServicesMethodsAndSwitchesOneOff()
        {
            // A unique service name lets the rows be found and removed afterwards.
            string szSvc = "Tst " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The next id is one above the table's highest, taken in the same statement.
            Services.PdgsService.Exec("eOperativosJW", "INSERT INTO SvcServices (IDService, Name, Alias, URL) SELECT MAX(IDService) + 1, @p0, 'Tst', 'http://127.0.0.1/tst' FROM SvcServices", szSvc);
            // The service gets one method, Ping.
            Services.PdgsService.Exec("eOperativosJW", "INSERT INTO SvcMethods (IDService, Name) SELECT IDService, 'Ping' FROM SvcServices WHERE Name = @p0", szSvc);
            // This database is not reset per test, so the rows are deleted even when an assertion
            // fails.
            try
            {
                LoginBrowser oBrowser = new LoginBrowser();
                // The panel needs no seeded rows, so the fixed tstportal user enters it.
                string szPanel = Portal + "Containers/cntServicesPanel.aspx" + PortalSite.Entry("tstportal", "pwd1", "TSTPORTAL", "TSTPORTAL", "TSTPORTAL");
                oBrowser.Get(szPanel);
                // Captures the grid row's control prefix from the state image that follows the
                // service's name and address cell.
                Match oRow = Regex.Match(oBrowser.Body, "<td>" + szSvc + "</td>.*?href=\"http://127.0.0.1/tst\".*?name=\"(ctl00\\$cphMainView\\$ServicesPanelPart\\$gridServices\\$ctl\\d+\\$)imgState\"", RegexOptions.Singleline);
                Assert.True(oRow.Success, oBrowser.Body);

                // The row's show-methods button is posted with "..." as its value.
                Submit(oBrowser, szPanel, oRow.Groups[1].Value + "btnShowMethods", "...");
                Match oMethod = Regex.Match(oBrowser.Body, "<td>Ping</td>.*?name=\"(ctl00\\$cphMainView\\$ServicesPanelPart\\$gridMethods\\$ctl\\d+\\$imgMethodState)\"", RegexOptions.Singleline);
                Assert.True(oMethod.Success, oBrowser.Body);
                // An image button posts its click coordinates as name.x and name.y; sending both
                // stands for a click on the method's switch.
                Submit(oBrowser, szPanel, oMethod.Groups[1].Value + ".x", "1", oMethod.Groups[1].Value + ".y", "1");
                // IsActive is read back as a boolean string, so the comparison ignores case.
                Assert.Equal("False", ScalarIn("eOperativosJW", "SELECT m.IsActive FROM SvcMethods m JOIN SvcServices s ON s.IDService = m.IDService WHERE s.Name = @p0 AND m.Name = 'Ping'", szSvc), StringComparer.OrdinalIgnoreCase);
            }
            finally
            {
                // Methods go first, since they are found through the service's row.
                Services.PdgsService.Exec("eOperativosJW", "DELETE FROM SvcMethods WHERE IDService = (SELECT IDService FROM SvcServices WHERE Name = @p0)", szSvc);
                // Then the service itself.
                Services.PdgsService.Exec("eOperativosJW", "DELETE FROM SvcServices WHERE Name = @p0", szSvc);
            }
        }

        // Job 4: the preview's connector opens the launch page in the inbox's frame; it stores the package
        // and sends to the connector's launch page under DGBPConnectorsRoot with the transaction id.
        [Fact]
        public void TheConnectorIsLaunchedWithANewPackageAtItsLaunchPage()
        {
            string szInbox, szUsr;
            int iPngId;
            LoginBrowser oBrowser = OpenPreview(out szInbox, out iPngId, out szUsr);

            // Picks connector iPngId in the dropdown and posts its execute button.
            Submit(oBrowser, szInbox, Preview + "ddlConnectors", iPngId.ToString(), Preview + "btnExecutePreview", "x");
            // The launch page is framed in the inbox part's function frame.
            Match oFrame = Regex.Match(oBrowser.Body, "id=\"ctl00_cphMainView_InboxPart_iFrameShowFunction\"[^>]* src=\"(cntLaunch.aspx[^\"]+)\"");
            Assert.True(oFrame.Success, oBrowser.Body);
            // The tests read Get's return as the address the launch page sends to.
            string szConnector = oBrowser.Get(Portal + "Containers/" + oFrame.Groups[1].Value);
            Assert.StartsWith("http://127.0.0.1/JalrevikConnectors/Aprobar.aspx?XMLQueryString=", szConnector);

            // The transaction id travels inside the block; parsing it as an int fails the test if
            // it is missing.
            string szTrxId = BlockParams(szConnector, "TrxId");
            // The stored package belongs to the user who launched it.
            Assert.Equal(szUsr, Scalar("SELECT UsrId FROM BprPackageRepository WHERE TrxId = @p0", int.Parse(szTrxId)));
            string szPackage = Scalar("SELECT InstDefinition FROM BprPackageRepository WHERE TrxId = @p0", int.Parse(szTrxId));
            // The package carries the instance's attributes in CDATA, Region from its row and
            // InsId as the instance number.
            Assert.Contains("<AtrId>Region</AtrId><AtrValue><![CDATA[North]]></AtrValue>", szPackage);
            Assert.Contains("<AtrId>InsId</AtrId><AtrValue><![CDATA[" + (iPngId + 1) + "]]></AtrValue>", szPackage);
        }

        // Job 4, a new instance: the process's initial-activity node lists its connectors (BusinessProcess|GetAllByKey),
        // the default one in bold; a row opens the launch page in the frame, which sends to the connector's launch page.
        [Fact]
        public void TheInitialActivityNodeListsItsConnectorsAndARowLaunchesOne()
        {
            string szPrf = "TP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            int iPngId = ProcessRows(szPrf);
            string szFunctions = "";
            // Two connectors: iPngId + 1 "Consultar" and iPngId "Aprobar", the default; only the
            // latter has a function row.
            foreach (int iFnc in new[] { iPngId + 1, iPngId })
                szFunctions += "<Function><Properties><Id>" + iFnc + "</Id><Description>" + (iFnc == iPngId ? "Aprobar" : "Consultar") + "</Description><TypeId>Asp</TypeId><Version>1</Version><Category>C</Category><Default>"
                    + (iFnc == iPngId ? 1 : 0) + "</Default></Properties></Function>";
            // Replaces the profile's menu with one Initial_Activity node "New", holding both
            // connectors.
            Services.PdgsService.Exec("Jalrevik", "UPDATE BprProfiles SET PrfDefinition = @p2 WHERE PngId = @p0 AND PrfId = @p1", iPngId, szPrf,
                Utf16("<Profile><PrfId>" + szPrf + "</PrfId><MenuItems><MenuItem><MenuItemId>1</MenuItemId><Key>N0</Key><Type>Initial_Activity</Type><Description>New</Description>"
                + "<BusinessProcessProperties><ActId>4</ActId><SubProId>1</SubProId><Functions>" + szFunctions + "</Functions></BusinessProcessProperties></MenuItem></MenuItems></Profile>"));
            LoginBrowser oBrowser = new LoginBrowser();
            string szEntry = Portal + "default.aspx" + PortalSite.Entry(szPrf.ToLower(), "pwd1", "TSTPORTAL", "TSTPORTAL", szPrf);
            oBrowser.Get(szEntry);

            // The same tree position "sel|0_0" now leads to the connector list page instead of an
            // inbox.
            string szNode = Submit(oBrowser, szEntry, "__EVENTTARGET", "ctl00$treeView", "__EVENTARGUMENT", "sel|0_0");
            Assert.StartsWith(Portal + "Containers/cntFunctionShow.aspx?", szNode);
            oBrowser.Get(szNode);
            // Each row's script sets the connector id; only the default's row is bold.
            Assert.Matches("value = " + (iPngId + 1) + "; [^\"]*\">\\s*<td>Consultar</td>", oBrowser.Body);
            Assert.Matches("value = " + iPngId + "; [^\"]*\" style=\"font-weight:bold;\">\\s*<td>Aprobar</td>", oBrowser.Body);

            const string Part = "ctl00$cphMainView$FunctionShowPart$";
            // Sets the chosen connector in the hidden field and posts the hidden execute button as
            // the event target.
            Submit(oBrowser, szNode, Part + "hidConnectorID", iPngId.ToString(), "__EVENTTARGET", Part + "btnExecuteFunctionHidden");
            Match oFrame = Regex.Match(oBrowser.Body, "id=\"ctl00_cphMainView_FunctionShowPart_iFrameShowFunction\"[^>]* src=\"(cntLaunch.aspx[^\"]+)\"");
            Assert.True(oFrame.Success, oBrowser.Body);
            // Reaches Aprobar.aspx, because iPngId is the connector with a launch page.
            Assert.StartsWith("http://127.0.0.1/JalrevikConnectors/Aprobar.aspx?XMLQueryString=", oBrowser.Get(Portal + "Containers/" + oFrame.Groups[1].Value));
        }

        // Job 7: the password page changes the user's password (UserChangePassword through 105) and goes back to
        // the portal with the new password in the block.
        [Fact]
        public void ThePasswordPageChangesThePasswordAndReturnsWithIt()
        {
            string szPrf = "TP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper(), szUsr = szPrf.ToLower();
            ProcessRows(szPrf);
            LoginBrowser oBrowser = new LoginBrowser();
            string szPage = Portal + "Containers/cntContrasena.aspx" + PortalSite.Entry(szUsr, "pwd1", "TSTPORTAL", "TSTPORTAL", szPrf);
            oBrowser.Get(szPage);

            const string Part = "ctl00$cphMainView$ContrasenaPart$";
            // Current, new and confirmation are posted with the accept button; the answer is where
            // the page sends back.
            string szBack = Submit(oBrowser, szPage, Part + "txtCurrentPassword", "pwd1", Part + "txtNewPassword", "pwd2new", Part + "txtConfirmNewPassword", "pwd2new", Part + "btnAcept", "Aceptar");
            Assert.StartsWith(Portal + "default.aspx?XMLQueryString=", szBack);
            // The new block already carries the new password.
            Assert.Equal("pwd2new", BlockParams(szBack, "UPwd"));
            // ShieldData over the stored column gives the new password back.
            Assert.Equal("pwd2new", JALREVIK.BPMSuite.Common.DorteRen.Engine.ShieldData(Scalar("SELECT UsrPwd FROM UsrDefinition WHERE UsrId = @p0", szUsr)));
        }

        // A postback runs only under a live token: the password page's form, posted once the user's token has
        // expired, goes to the login and the password stays as it was.
        [Fact]
        public void APostbackOnceTheTokenHasExpiredGoesToTheLogin()
        {
            string szPrf = "TP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper(), szUsr = szPrf.ToLower();
            ProcessRows(szPrf);
            LoginBrowser oBrowser = new LoginBrowser();
            string szPage = Portal + "Containers/cntContrasena.aspx" + PortalSite.Entry(szUsr, "pwd1", "TSTPORTAL", "TSTPORTAL", szPrf);
            oBrowser.Get(szPage);
            // Expires the user's token; the form's fields are those of the page fetched while it
            // was still live.
            Assert.True(new SessionManager(IPAddress.Loopback.ToString()).MakeExpired(szUsr));

            const string Part = "ctl00$cphMainView$ContrasenaPart$";
            string szBack = Submit(oBrowser, szPage, Part + "txtCurrentPassword", "pwd1", Part + "txtNewPassword", "pwd2new", Part + "txtConfirmNewPassword", "pwd2new", Part + "btnAcept", "Aceptar");
            // The postback leads to the login, with ToolId=DG.
            Assert.Equal("http://127.0.0.1/Login/?ToolId=DG", szBack);
            // The password is still the old one.
            Assert.Equal("pwd1", JALREVIK.BPMSuite.Common.DorteRen.Engine.ShieldData(Scalar("SELECT UsrPwd FROM UsrDefinition WHERE UsrId = @p0", szUsr)));
        }

        // Job 5, the trace wrappers (entries from outside): each makes a token for the user named and sends the
        // instance on, the graphic trace to DGGraphicTrace's Start.asp, the text trace to cntTextTrace.aspx, which shows the instance's trace.
        [Theory]
        [InlineData("cntGraphicTraceWrapper.aspx", "http://127.0.0.1/DigitalGate/GraphicTrace/Start.asp?XMLQueryString=")]
        [InlineData("cntTextTraceWrapper.aspx", "/DigitalGate60/Containers/cntTextTrace.aspx?XMLQueryString=")]
        public void ATraceWrapperSendsTheInstanceOnWithANewToken(string pszWrapper, string pszTarget)
        {
            string szPrf = "TP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper(), szUsr = szPrf.ToLower();
            int iPngId = ProcessRows(szPrf);
            LoginBrowser oBrowser = new LoginBrowser();
            // Logs the activity first and returns where the wrapper sends.
            string szTrace = TraceWrapper(oBrowser, pszWrapper, szPrf, iPngId, "");

            Assert.StartsWith(pszTarget, szTrace);
            // The wrapper's GUID is a new session row for the named user, with status 0.
            Assert.Equal(szUsr + "|0", Scalar("SELECT UsrId || '|' || CAST(Status AS varchar) FROM UsrSessions WHERE GUID = @p0",
                System.Web.HttpUtility.ParseQueryString(szTrace.Substring(szTrace.IndexOf('?') + 1))["GUID"]));
            // The block names the user, the first instance, the process and activity 4.
            Assert.Equal(szUsr + "|" + (iPngId + 1) + "|" + iPngId + "|4", BlockParams(szTrace, "UId", "InsId", "PngId", "ActId"));
            // Only the text trace leads back into the portal; the graphic trace's target is
            // outside it and is not fetched.
            if (szTrace.StartsWith(Portal))
            {
                oBrowser.Get(szTrace);
                Assert.Null(oBrowser.Location);
                Assert.Contains(">Approve<", oBrowser.Body);
                // The user is shown as "last name, first name", from the seeded 'Rey' and 'Ana'.
                Assert.Contains(">Rey, Ana<", oBrowser.Body);
            }
        }

        /// <summary>Activity 4 of the profile's first instance started and finished by its user; where the trace wrapper sends, asked with the parameters more.</summary>
        private static string TraceWrapper(LoginBrowser poBrowser, string pszWrapper, string pszPrf, int piPngId, string pszMore)
        {
            // Start (1) logged at 17:00 and finish (0) at 18:00 on the same day, an hour apart,
            // with empty attributes.
            foreach (int iAction in new[] { 1, 0 })
                Services.PdgsService.Exec("Jalrevik", "INSERT INTO BprLogsActivity (UsrId, PngId, ProId, ActId, VersionId, InsId, PngInsId, LogAction, LogDate, AtrLogs) VALUES (@p0, @p1, 1, 4, 1, @p2, @p2, @p3, @p4, @p5)",
                    pszPrf.ToLower(), piPngId, piPngId + 1, iAction, new DateTime(2026, 3, 2, 18 - iAction, 0, 0), Utf16("<Attributes />"));
            // pszMore is appended as is, so it must start with '&'.
            return poBrowser.Get(Portal + "Containers/" + pszWrapper + "?UserID=" + pszPrf.ToLower() + "&OrganizationID=TSTPORTAL&OperationalUnitID=TSTPORTAL&ProfileID=" + pszPrf
                + "&InstanceID=" + (piPngId + 1) + "&BusinessProcessID=" + piPngId + "&VersionID=1&ActivityID=4&LanguageID=English" + pszMore);
        }

        // Job 5: a password given to the text trace's wrapper is not kept, so the activity's buttons send none on.
        [Fact]
        public void TheTextTraceWrapperKeepsNoPasswordFromTheAddress()
        {
            string szPrf = "TP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            int iPngId = ProcessRows(szPrf);
            LoginBrowser oBrowser = new LoginBrowser();
            // Passes UserPass=pwd1 to the wrapper and follows where it sends.
            oBrowser.Get(TraceWrapper(oBrowser, "cntTextTraceWrapper.aspx", szPrf, iPngId, "&UserPass=pwd1"));
            // The profiles button's window.open address is the one checked.
            Match oButton = Regex.Match(oBrowser.Body, "window.open\\('(cntActivityProfilesUsers.aspx[^']+)'");
            Assert.True(oButton.Success, oBrowser.Body);
            // UserID is kept while UserPass comes out empty, hence the trailing "|".
            Assert.Equal(szPrf.ToLower() + "|", BlockParams(oButton.Groups[1].Value, "UserID", "UserPass"));
        }

        // Job 5, the text trace: the activity's description in its information panel and the name of the user who started
        // and finished the activity are shown as text.
        [Fact]
        public void TheTextTraceShowsTheActivityDescriptionAndTheUsersNameAsText()
        {
            string szPrf = "TP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            int iPngId = ProcessRows(szPrf);
            // Reads the activity's definition as text and writes it back with "&amp;" inside the
            // XML, which the XML reads as a plain "&".
            string szDefinition = Scalar("SELECT ActDefinition FROM BprActivity WHERE PngId = @p0", iPngId);
            Services.PdgsService.Exec("Jalrevik", "UPDATE BprActivity SET ActDefinition = @p1 WHERE PngId = @p0", iPngId, Utf16(szDefinition.Replace(">Approve<", ">Approve &amp; sign<")));
            // A plain '&' in the user's last name.
            Services.PdgsService.Exec("Jalrevik", "UPDATE UsrDefinition SET UsrLastName = 'Rey & Co' WHERE UsrId = @p0", szPrf.ToLower());
            // Raw returns the page exactly as sent, entities included.
            string szTrace = Raw(TraceWrapper(new LoginBrowser(), "cntTextTraceWrapper.aspx", szPrf, iPngId, ""));
            // Both texts must arrive HTML-encoded, never as a bare '&'.
            Assert.Contains(">Approve &amp; sign<", szTrace);
            Assert.DoesNotContain("Approve & sign", szTrace);
            Assert.Contains(">Rey &amp; Co, Ana<", szTrace);
            Assert.DoesNotContain("Rey & Co", szTrace);
        }

        // Job 5, the text trace: an activity not finished yet, after one finished, shows no user who finished it nor
        // the finished one's attributes.
        [Fact]
        public void TheTextTraceShowsNoFinishingUserForAnActivityNotFinished()
        {
            string szPrf = "TP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper(), szUsr = szPrf.ToLower();
            int iPngId = ProcessRows(szPrf);
            // activity 4 of subprocess 2, started after the one TraceWrapper logs has finished
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO BprInstSubProActivity (InsId, PngId, ProId, ActId, VersionId, ISPAState, UsrId, ISPADate, ISPALock) VALUES (@p0, @p1, 2, 4, 1, 1, @p2, @p3, 0)", iPngId + 1, iPngId, szUsr, DateTime.Now);
            // Its start is logged at 19:00, after the 18:00 finish that TraceWrapper logs, with
            // Region South.
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO BprLogsActivity (UsrId, PngId, ProId, ActId, VersionId, InsId, PngInsId, LogAction, LogDate, AtrLogs) VALUES (@p0, @p1, 2, 4, 1, @p2, @p2, 1, @p3, @p4)",
                szUsr, iPngId, iPngId + 1, new DateTime(2026, 3, 2, 19, 0, 0), Utf16("<Attributes><Attribute><AtrId>Region</AtrId><AtrValue>South</AtrValue></Attribute></Attributes>"));
            // TraceWrapper then logs subprocess 1's start and finish.
            string szTrace = Raw(TraceWrapper(new LoginBrowser(), "cntTextTraceWrapper.aspx", szPrf, iPngId, ""));
            // The first alternating-style row is matched; it must be the unfinished activity.
            Match oRow = Regex.Match(szTrace, "<tr class=\"ListAlternatingStyle\">.*?</tr>", RegexOptions.Singleline);
            Assert.True(oRow.Success && oRow.Value.Contains(">Approve<"), szTrace);
            // That row names no finishing user.
            Assert.DoesNotContain("Rey, Ana", oRow.Value);
            // The South attributes from the start entry are not shown.
            Assert.DoesNotContain(">Region</td><td>South</td>", szTrace);
        }

        // Job 5, the text trace: a due activity whose definition has no due node (ActivityDueGetOneNode gives no body)
        // is shown without its due information; finished 2 days and 3 hours before its due time, it shows the whole difference.
        [Fact]
        public void TheTextTraceShowsADueActivityWithoutDueDefinition()
        {
            string szPrf = "TP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            int iPngId = ProcessRows(szPrf);
            // Marks the first instance's activity as due and gives it a due log holding only a due
            // time.
            Services.PdgsService.Exec("Jalrevik", "UPDATE BprInstSubProActivity SET ISPADue = 1, DueLog = @p1 WHERE InsId = @p0", iPngId + 1,
                Utf16("<DueLog><DueTime><DateValue>46085</DateValue><TimeValue>875</TimeValue></DueTime></DueLog>"));
            string szTrace = Raw(TraceWrapper(new LoginBrowser(), "cntTextTraceWrapper.aspx", szPrf, iPngId, ""));
            // The page still answers 200 without due data in the definition.
            Assert.StartsWith("HTTP/1.1 200 ", szTrace);
            Assert.Contains(">Approve<", szTrace);
            // The difference is shown with negative days and hours, entity-encoded as the page
            // writes it.
            Assert.Contains(">&#160;-2 d&#237;as -3 horas 0 minutos<", szTrace);
        }

        // Job 8, language: the language page lists the user's languages; choosing one switches the portal to it.
        [Fact]
        public void TheLanguagePageSwitchesThePortalToTheLanguageChosen()
        {
            string szPrf = "TP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            ProcessRows(szPrf);
            LoginBrowser oBrowser = new LoginBrowser();
            string szPage = Portal + "Containers/cntLanguage.aspx" + PortalSite.Entry(szPrf.ToLower(), "pwd1", "TSTPORTAL", "TSTPORTAL", szPrf);
            oBrowser.Get(szPage);
            // The page opens in English, the user's default.
            Assert.Contains(">Password<", oBrowser.Body);
            Assert.Contains("Español", oBrowser.Body);

            // "sel|1" picks the second language of the user's definition, Spanish.
            string szBack = Submit(oBrowser, szPage, "__EVENTTARGET", "ctl00$cphMainView$languagePart$tvwLanguages", "__EVENTARGUMENT", "sel|1");
            Assert.StartsWith(Portal + "default.aspx?", szBack);
            oBrowser.Get(szBack);
            // The portal now shows its labels in Spanish.
            Assert.Contains(">Contraseña<", oBrowser.Body);
        }

        // Job 8, organization: the page lists the user's organizations, units and profiles (UserGetAllOrgUoProf);
        // choosing another profile makes it the portal's.
        [Fact]
        public void TheOrganizationPageSwitchesTheProfile()
        {
            string szPrf = "TP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper(), szUsr = szPrf.ToLower();
            ProcessRows(szPrf);
            // Organization and unit rows are shared by all tests, so an existing row is left as it
            // is.
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES ('TSTPORTAL', 'Portal org') ON CONFLICT DO NOTHING");
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrUoDefinition (UoId, UoDescription) VALUES ('TSTPORTAL', 'Portal unit') ON CONFLICT DO NOTHING");
            // Two profiles, the entry's own as "Buyers" and B as "Approvers", each with English as
            // default.
            foreach (string szProfile in new[] { szPrf, szPrf + "B" })
                Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition) VALUES (@p0, @p1, @p2)", szProfile, szProfile == szPrf ? "Buyers" : "Approvers",
                    Utf16("<ProfDefinition><Properties><ProfId>" + szProfile + "</ProfId></Properties><Languages><Language><Description>English</Description><Default>1</Default></Language></Languages></ProfDefinition>"));
            // The user also holds profile B in the same organization and unit.
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrOrgUoProfUsers (OrgId, UoId, ProfId, UsrId, OrgDefault, Activo) VALUES ('TSTPORTAL', 'TSTPORTAL', @p0, @p1, 0, 1)", szPrf + "B", szUsr);
            // These two DG rights fill and expand the organization tree on load.
            foreach (string szItem in new[] { "SelOrgFillOnLoad", "SelOrgExpand" })
                Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrPrfRgtItems (PrfId, GrpId, ItemId, ItemDefValue) VALUES (@p0, 'DG', @p1, '1')", szPrf, szItem);
            LoginBrowser oBrowser = new LoginBrowser();
            string szPage = Portal + "Containers/cntOrganization.aspx" + PortalSite.Entry(szUsr, "pwd1", "TSTPORTAL", "TSTPORTAL", szPrf);
            oBrowser.Get(szPage);
            Assert.Null(oBrowser.Location);
            // "Approvers" is the second profile under the first unit of the first organization,
            // path 0_0_1.
            Assert.Matches("','sel\\|0_0_1'\\)\">\\s*Approvers</a>", oBrowser.Body);

            // Selecting that node answers with the portal address under profile B.
            string szBack = Submit(oBrowser, szPage, "__EVENTTARGET", "ctl00$cphMainView$OrganizationPart$tvwOrgUoProfiles", "__EVENTARGUMENT", "sel|0_0_1");
            oBrowser.Get(szBack);
            Assert.Contains("<span id=\"ctl00_lblProfileInfo\">Approvers</span>", oBrowser.Body);
        }

        // Job 11, the Tracer (131): the connector's attributes (077 through CnnFncInterface.Engine.GetOneNode) fill the
        // search list; applying a value points the inbox frame at ActivityInbox.asp filtered on the attribute.
        [Fact]
        public void TheTracerListsTheConnectorsAttributesAndFiltersTheInboxFrame()
        {
            // A random id of its own, since this test does not use ProcessRows.
            int iFncId = new Random().Next(100000000, 900000000);
            // The function's one attribute, Region, is a 20-character string described as "Region
            // of the order".
            Services.PdgsService.Exec("BpRepository", "INSERT INTO BprFunctions (FncId, FncDescription, FncDefinition) VALUES (@p0, 'Seguimiento', @p1)", iFncId,
                Utf16("<Function><Definition><Attributes><Attribute><AtrId>Region</AtrId><Description><Text>Region of the order</Text></Description>"
                + "<Properties><DataType>STR</DataType><MaxLenght>20</MaxLenght></Properties></Attribute></Attributes></Definition></Function>"));
            LoginBrowser oBrowser = new LoginBrowser();
            // The function's id is added to the block as an extra pair.
            string szPage = Portal + "Tracer.aspx" + PortalSite.Entry("tstportal", "pwd1", "TSTPORTAL", "TSTPORTAL", "TSTPORTAL", "FncId", iFncId.ToString());
            oBrowser.Get(szPage);
            // The search list offers the attribute by description, and the value box takes its
            // maximum length.
            Assert.Contains("<option selected=\"selected\" value=\"Region\">Region of the order</option>", oBrowser.Body);
            Assert.Contains("<input type=\"text\" maxlength=\"20\" name=\"ctlFilter\"", oBrowser.Body);

            // Posts a Region value of North with the apply button, using the page's plain field
            // names.
            Submit(oBrowser, szPage, "cbxSearch", "Region", "ctlFilter", "North", "btnAplicarFiltro", "Filter");
            Match oFrame = Regex.Match(oBrowser.Body, "<iframe id=\"ifInbox\" [^>]*src=\"([^\"]+)\"");
            Assert.True(oFrame.Success, oBrowser.Body);
            Assert.StartsWith("http://127.0.0.1/DigitalGate/BusinessProcess/ActivityInbox.asp?XMLQueryString=", oFrame.Groups[1].Value);
            string szInbox = oFrame.Groups[1].Value;
            // The filter travels in clear as InboxFilter, with filter id 0 and the '=' comparison.
            Assert.Equal("<Filters><Filter><FilterId>0</FilterId><AtrId>Region</AtrId><AtrValue>North</AtrValue><EvalType>=</EvalType><AtrConvert></AtrConvert></Filter></Filters>",
                System.Web.HttpUtility.ParseQueryString(szInbox.Substring(szInbox.IndexOf('?') + 1))["InboxFilter"]);
            // ActId and ShowFilter are read from the frame address's block.
            Assert.Equal("0|7", BlockParams(szInbox, "ActId", "ShowFilter"));
        }

        // Job 10, the viewers outside the suite: the news page sends to DGNews' ReadRss.asp, the sensor page frames
        // DGSensorsShow's GraphicShow.asp, the cube page DGCube's Cube.asp, the BAM page JalrevikKPI's BAM_Loading.aspx, each with the block.
        [Theory]
        [InlineData("Containers/cntCubeShowPart.aspx", "srcFrom=\"http://127.0.0.1/DigitalGate/Cube/Cube.asp?XMLQueryString=")]
        [InlineData("bamDefault.aspx", "src=\"http://127.0.0.1/JalrevikKPI/BAM_Loading.aspx?XMLQueryString=")]
        [InlineData("Containers/cntNews.aspx", "Location: http://127.0.0.1/DigitalGate/News/ReadRss.asp?XMLQueryString=")]
        [InlineData("Containers/cntSensorShow.aspx", "src=\"http://127.0.0.1/DigitalGate/Sensors/GraphicShow.asp?XMLQueryString=%23CRY%23")]
        public void AViewerPageSendsToItsAddressWithTheBlock(string pszPage, string pszAddress)
        {
            string szPrf = "TP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            ProcessRows(szPrf);
            // Raw keeps the Location header, so the news page's redirect is matched there while
            // the other pages are matched in the body.
            string szAnswer = Raw(Portal + pszPage + PortalSite.Entry(szPrf.ToLower(), "pwd1", "TSTPORTAL", "TSTPORTAL", szPrf));
            Assert.Contains(pszAddress, szAnswer);
        }

        // Job 10, the job lists: the service's catalog tree (Analyze, Sensors, Deep View) opens the node's jobs
        // (CatalogsJobsGetAllByKey, each job's description, value or active view); a row's button goes to the cube page,
        // or frames DGSensorsShow's GraphicShow.asp or DGDeepView's Start.asp, each with the job in the block.
        [Theory]
        [InlineData("analyzeDefault.aspx", "ANALYZE", "/DigitalGate60/Containers/cntCubeShowPart.aspx?XMLQueryString=", "AnlId", "{0}")]
        [InlineData("sensorsDefault.aspx", "SENSOR", "http://127.0.0.1/DigitalGate/Sensors/GraphicShow.asp?XMLQueryString=", "SsrId", "{0}")]
        [InlineData("jobsDefault.aspx", "GENERICJOB", "http://127.0.0.1/DigitalGate/DeepView/Start.asp?XMLQueryString=", "DpvId|DpvSubType", "{0}|GRID")]
        public void TheCatalogNodeListsItsJobsAndTheRowOpensTheJobsViewer(string pszService, string pszCatType, string pszViewer, string pszParams, string pszValues)
        {
            string szPrf = "TP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            // Catalog and job ids above the one ProcessRows made, as in the marquee test.
            int iCat = ProcessRows(szPrf) % 1000000 + 1, iJob = iCat + 1;
            // The catalog type comes from the case, so it opens under that service's tree.
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO CatCatalogs (CatId, CatType, CatExtendedDescription) VALUES (@p0, @p1, @p2)", iCat, pszCatType, Utf16(Languages("Stores")));
            // The profile's menu holds "Stock" with one job, "Stock by store".
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO CatCatalogProfiles (CatId, OrgId, UoId, PrfId, PrfDefinition) VALUES (@p0, 'TSTPORTAL', 'TSTPORTAL', @p1, @p2)", iCat, szPrf,
                Utf16("<Profile><MenuItems><MenuItem><Type>MenuJob</Type><Key>K1</Key><Description>" + Languages("Stock") + "</Description><JobsCatalog><Job><JobId>" + iJob
                + "</JobId><JobCatalogId>" + iCat + "</JobCatalogId><Description>" + Languages("Stock by store") + "</Description></Job></JobsCatalog></MenuItem></MenuItems></Profile>"));
            // A GENERICJOB catalog's job gets type DEEPVIEW; the other cases reuse the catalog
            // type.
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO CatJobs (JobId, CatId, JobDescription, JobType) VALUES (@p0, @p1, 'Stock view', @p2)", iJob, iCat, pszCatType == "GENERICJOB" ? "DEEPVIEW" : pszCatType);
            // Both a deep view row and a sensor value row are written in every case, so whichever
            // viewer the case reaches finds its job's row.
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO DpvValues (DpvId, DpvDate, DpvState, DpvSubType, DpvActive) VALUES (@p0, @p1, 1, 'GRID', true)", iJob, DateTime.Now);
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO SsrValues (SsrId, SsrValue, SsrValueExt, SsrState) VALUES (@p0, 40, '40', 1)", iJob);
            LoginBrowser oBrowser = new LoginBrowser();
            string szEntry = Portal + pszService + PortalSite.Entry(szPrf.ToLower(), "pwd1", "TSTPORTAL", "TSTPORTAL", szPrf);
            oBrowser.Get(szEntry);
            // Captures the tree event argument of the "Stock" node.
            Match oNode = Regex.Match(oBrowser.Body, "__doPostBack\\('ctl00\\$treeView','([^']+)'\\)\"[^>]*>Stock</a>");
            Assert.True(oNode.Success, oBrowser.Body);

            // The node's postback answers with the job list's address.
            string szJobs = Submit(oBrowser, szEntry, "__EVENTTARGET", "ctl00$treeView", "__EVENTARGUMENT", oNode.Groups[1].Value);
            oBrowser.Get(szJobs);
            // The tempered pattern keeps the match inside one row, the one holding the job's id.
            Match oRow = Regex.Match(oBrowser.Body, "<tr>(?:(?!</tr>).)*<td>" + iJob + "</td>(?:(?!</tr>).)*</tr>", RegexOptions.Singleline);
            Assert.True(oRow.Success, oBrowser.Body);

            // Posts that row's execute button, named by its full control name.
            Submit(oBrowser, szJobs, Regex.Match(oRow.Value, "name=\"([^\"]+btnExecute)\"").Groups[1].Value, "...");
            // Takes the redirect when there is one, otherwise the decoded src of the first show
            // frame.
            string szViewer = oBrowser.Location ?? System.Web.HttpUtility.HtmlDecode(Regex.Match(oBrowser.Body, "<iframe id=\"[^\"]*iFrameShow\\w+\"[^>]*src=\"([^\"]+)\"").Groups[1].Value);
            Assert.StartsWith(pszViewer, szViewer);
            // pszValues is filled with the job id and pszParams split on '|'. Example: job 345680
            // in the Deep View case expects "345680|GRID" for DpvId and DpvSubType.
            Assert.Equal(string.Format(pszValues, iJob), BlockParams(szViewer, pszParams.Split('|')));
        }

        // Job 5, the text trace: the preview opens the instance's trace (TraceTextGetByInsId), its activity with the
        // user who started it and the attributes logged.
        [Fact]
        public void ThePreviewOpensTheInstancesTextTrace()
        {
            string szInbox, szUsr;
            int iPngId;
            // The activity is logged after the preview opens; the trace reads the log when it is
            // asked for.
            LoginBrowser oBrowser = OpenPreview(out szInbox, out iPngId, out szUsr);
            // activity 4 started (action 1) and finished (action 0) by the user, with the attributes logged
            foreach (int iAction in new[] { 1, 0 })
                Services.PdgsService.Exec("Jalrevik", "INSERT INTO BprLogsActivity (UsrId, PngId, ProId, ActId, VersionId, InsId, PngInsId, LogAction, LogDate, AtrLogs) VALUES (@p0, @p1, 1, 4, 1, @p2, @p2, @p3, @p4, @p5)",
                    szUsr, iPngId, iPngId + 1, iAction, new DateTime(2026, 3, 2, 18 - iAction, 0, 0), Utf16("<Attributes><Attribute><AtrId>Region</AtrId><AtrValue>North</AtrValue></Attribute></Attributes>"));

            // The preview's trace button answers with a script that opens the trace in a modal
            // window.
            Submit(oBrowser, szInbox, Preview + "btnTextTracePreview", "x");
            Match oTrace = Regex.Match(oBrowser.Body, "OpenModalWindow\\('[^']*Containers/(cntTextTrace.aspx[^']+)'");
            Assert.True(oTrace.Success, oBrowser.Body);
            // The captured address sits in a script string, so its escapes are undone before it is
            // fetched.
            oBrowser.Get(Portal + "Containers/" + Regex.Unescape(oTrace.Groups[1].Value));
            Assert.Null(oBrowser.Location);
            Assert.Contains(">Approve<", oBrowser.Body);
            Assert.Contains(">Rey, Ana<", oBrowser.Body);
            // The 17:00 start and 18:00 finish give one hour.
            Assert.Contains(">1 horas 0 minutos<", oBrowser.Body);
            // Region is listed with North twice in its row.
            Assert.Contains(">Region</td><td>North</td><td>North</td>", oBrowser.Body);
        }

        // Job 6: the activity's documentation page shows its text (BusinessProcessActivityDocumentationGetRtf), the
        // profiles page the profiles whose menu holds the activity (BusinessProcessActivityAssignedProfilesUsersGet).
        [Fact]
        public void TheActivityPagesShowItsDocumentationAndTheProfilesHoldingIt()
        {
            string szPrf = "TP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper(), szUsr = szPrf.ToLower();
            int iPngId = ProcessRows(szPrf);
            // Name, value pairs added to each page's block, naming activity 4 of subprocess 1.
            string[] aActivity = { "PngId", iPngId.ToString(), "VersionId", "1", "SubProId", "1", "ActId", "4", "PngDesc", "Purchases" };

            LoginBrowser oBrowser = new LoginBrowser();
            // The documentation page shows the activity's documentation text.
            oBrowser.Get(Portal + "Containers/cntActivityDocumentation.aspx" + PortalSite.Entry(szUsr, "pwd1", "TSTPORTAL", "TSTPORTAL", szPrf, aActivity));
            Assert.Null(oBrowser.Location);
            Assert.Contains("Check the amount", oBrowser.Body);

            // The profile's description is added only now, before the profiles page.
            Services.PdgsService.Exec("Jalrevik", "INSERT INTO UsrProfDefinition (ProfId, ProfDescription) VALUES (@p0, 'Approvers')", szPrf);
            oBrowser.Get(Portal + "Containers/cntActivityProfilesUsers.aspx" + PortalSite.Entry(szUsr, "pwd1", "TSTPORTAL", "TSTPORTAL", szPrf, aActivity));
            Assert.Null(oBrowser.Location);
            // The profile holding the activity is listed with its description in brackets.
            Assert.Contains(">" + szPrf + " [Approvers]</a>", oBrowser.Body);
        }
    }
}
