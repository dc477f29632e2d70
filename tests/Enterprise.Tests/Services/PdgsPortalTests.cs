/*
 * Starts the TalraNor service once for a test collection through mono-service and waits until port
 * 8059 accepts connections. Each test seeds rows directly into the SQL databases with the static
 * Exec helper, keying them by one random number per test. It then calls the service over a WCF
 * basic HTTP channel, sending a ParamList as text and reading back only the response body. The
 * replies are checked as XML, plain text or DataSet XML, and in places through the site helper's
 * tree fillers. xUnit creates one PdgsService for the "PDGS service" collection, injects it into
 * PdgsPortalTests and disposes it afterwards, which kills the process whose pid is in the lock
 * file.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading;
using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using ParamList = JALREVIK.BPMSuite.DigitalGate.SiteHelper.ParamList;
using JALREVIK.BPMSuite.Services.TalraNor;
using JALREVIK.BPMSuite.Services.TalraNor.Interfaces;
using Xunit;

namespace Enterprise.Tests.Services
{
    /// <summary>
    /// 059 PDGS started as its README line does (mono-service, basicHttpBinding on 127.0.0.1:8059), called
    /// through its IPDGS contract with the ParamList (141) the portal's (078) parts send.
    /// </summary>
    public sealed class PdgsService : IDisposable
    {
        /// <summary>
        /// Five folders above the test binaries. Run uses this as its working directory, so the
        /// relative service folder given to mono-service resolves from here.
        /// </summary>
        private static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
        /// <summary>
        /// mono-service writes the service's pid into this file, and Dispose reads it back to kill
        /// that process.
        /// </summary>
        private const string Lock = "/tmp/jalrevik-pdgs-tests.lock";

        /// <summary>
        /// Starts the service, then tries port 8059 up to 100 times, 200 ms apart (about 20 s plus
        /// connect time), and returns at the first connection that succeeds. If none succeeds, the
        /// constructor still returns and the first Invoke is the call that fails.
        /// </summary>
        public PdgsService()
        {
            // Without --no-daemon, mono-service goes to the background, so Run's wait ends while
            // the service keeps running.
            Run("mono-service -l:" + Lock + " -d:059_JALREVIKBPMSuiteServicesTalraNor/bin/Debug/net48 JALREVIK.BPMSuite.Services.TalraNor.exe");
            for (int i = 0; i < 100; i++)
            {
                // A connection only shows that something is listening. A SocketException means
                // nothing is listening yet, so the loop sleeps and tries again.
                try { using (new TcpClient("127.0.0.1", 8059)) return; }
                catch (SocketException) { Thread.Sleep(200); }
            }
        }

        /// <summary>
        /// Does nothing when the lock file is absent, so a service that never wrote its pid is not
        /// killed here.
        /// </summary>
        public void Dispose()
        {
            if (File.Exists(Lock))
            {
                // The pid is trimmed because the file may end with a newline. Signal 9 ends the
                // process at once, without any shutdown of its own.
                Run("kill -9 " + File.ReadAllText(Lock).Trim());
                File.Delete(Lock);
            }
        }

        /// <summary>
        /// Runs the command with bash -c from Root, with stdout and stderr discarded and stdin
        /// empty. It waits at most 30 s and reads neither the exit code nor the output.
        /// </summary>
        private static void Run(string command)
        {
            using (Process p = Process.Start(new ProcessStartInfo("bash", "-c \"" + command + " > /dev/null 2>&1 < /dev/null\"") { UseShellExecute = false, WorkingDirectory = Root }))
                p.WaitForExit(30000);
        }

        /// <summary>
        /// Creates a new channel factory for each call to the /PDGS endpoint. It sends the method
        /// name with the ParamList's string form and returns only Body; the cast throws if the
        /// reply is not an InvokeResponse. The factory is closed whether or not the call throws.
        /// </summary>
        public string Invoke(string pszMethod, ParamList poParams)
        {
            var oFactory = new ChannelFactory<IPDGS>(new BasicHttpBinding(), "http://127.0.0.1:8059/PDGS");
            try
            {
                return ((InvokeResponse)oFactory.CreateChannel().Invoke(new InvokeSimpleRequest { MethodName = pszMethod, ParamList = poParams.ToString() })).Body;
            }
            finally
            {
                oFactory.Close();
            }
        }

        public static void Exec(string pszDatabase, string pszSql, params object[] poValues)
        {
            using (var oCnn = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=" + pszDatabase + ";User ID=sa;Password=sa;"))
            using (var oCmd = new SqlCommand(pszSql, oCnn))
            {
                for (int i = 0; i < poValues.Length; i++)
                    oCmd.Parameters.AddWithValue("@p" + i, poValues[i]);
                oCnn.Open();
                oCmd.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// Every class tagged with this collection name shares the single PdgsService instance, and
    /// xUnit does not run tests of one collection in parallel.
    /// </summary>
    [CollectionDefinition("PDGS service")]
    public class PdgsServiceCollection : ICollectionFixture<PdgsService> { }

    [Collection("PDGS service")]
    public class PdgsPortalTests
    {
        private readonly PdgsService m_oPdgs;
        /// <summary>
        /// xUnit passes in the collection's shared fixture. The tests only use its Invoke; they
        /// reach the databases through the static Exec.
        /// </summary>
        public PdgsPortalTests(PdgsService poPdgs) { m_oPdgs = poPdgs; }

        /// <summary>
        /// Every XML definition stored below is written as UTF-16 little-endian bytes
        /// (Encoding.Unicode), not as text.
        /// </summary>
        private static byte[] Utf16(string pszText) { return Encoding.Unicode.GetBytes(pszText); }

        // Group 1, the master page: the process tree of the profile (141 Helper.FillBPTree reads it) and the
        // instance count of an inbox node (its filters select the instances).
        [Fact]
        public void The_master_page_gets_the_profile_s_process_tree_and_the_node_s_instance_count()
        {
            // One random draw gives the process id; the three instances are PngId + 1 to PngId +
            // 3, and the profile id is built from the same number. This keeps one run's rows apart
            // from rows that earlier runs left behind.
            int iPngId = new Random().Next(100000000, 900000000);
            string szPrf = "tv" + iPngId;
            // The English entry of PngExtendedDescription, "Purchases", is the text the tree's
            // root node must show, not PngDescription.
            PdgsService.Exec("Jalrevik", "INSERT INTO BprBusinessProcess (PngId, VersionId, PngDescription, PngDefinition, PngExtendedDescription, VersionActive) VALUES (@p0, 1, 'Compras', @p1, @p2, 1)",
                iPngId, Utf16("<BPDefinition />"), Utf16("<Description><Languages><Language><LanguageId>English</LanguageId><Description>Purchases</Description></Language></Languages></Description>"));
            // The profile's single Activity menu item has key N1 and points at activity 4 of
            // subprocess 1. It filters on Region = North and holds one function, 77 "Aprobar". The
            // tree node, the instance count and both function lookups below all come from this
            // item.
            PdgsService.Exec("Jalrevik", "INSERT INTO BprProfiles (OrgId, UoId, PngId, PrfId, VersionId, PrfDefinition) VALUES ('ORG', 'UO', @p0, @p1, 1, @p2)", iPngId, szPrf,
                Utf16("<Profile><PrfId>" + szPrf + "</PrfId><MenuItems><MenuItem><MenuItemId>1</MenuItemId><Key>N1</Key><Type>Activity</Type><Description>Pending</Description>"
                + "<BusinessProcessProperties><ActId>4</ActId><SubProId>1</SubProId><Filters><Filter><FilterId>1</FilterId><AtrId>Region</AtrId><AtrValue>North</AtrValue><EvalType>=</EvalType></Filter></Filters>"
                + "<Functions><Function><Properties><Id>77</Id><Description>Aprobar</Description><TypeId>Asp</TypeId><Version>1</Version><Category>C</Category><Default>1</Default></Properties></Function></Functions></BusinessProcessProperties>"
                + "<MenuItems /></MenuItem></MenuItems></Profile>"));
            // The three instances at activity 4 get the regions North, South and North. The Region
            // = North filter should therefore match k = 1 and k = 3, a count of 2.
            string[] aRegions = { "North", "South", "North" };
            for (int k = 1; k <= 3; k++)
            {
                // InsId and PngInsId both take @p0, so each instance is its own process instance.
                // BprInstAttributes links through PngInsId.
                PdgsService.Exec("Jalrevik", "INSERT INTO BprInstances (InsId, PngInsId, PngId, ProId, VersionId, InsDate) VALUES (@p0, @p0, @p1, 1, 1, @p2)", iPngId + k, iPngId, DateTime.Now);
                PdgsService.Exec("Jalrevik", "INSERT INTO BprInstSubProActivity (InsId, PngId, ProId, ActId, VersionId, ISPAState, UsrId, ISPADate, ISPALock) VALUES (@p0, @p1, 1, 4, 1, 1, 'u', @p2, 0)", iPngId + k, iPngId, DateTime.Now);
                PdgsService.Exec("Jalrevik", "INSERT INTO BprInstAttributes (PngInsId, AtrId, AtrValue, PngId) VALUES (@p0, 'Region', @p1, @p2)", iPngId + k, aRegions[k - 1], iPngId);
            }

            var oTree = new ParamList();
            // The master-page calls spell their keys with ID (OrgID, ProfID). TVMode is sent as
            // the number 1.
            oTree.Add("OrgID", "ORG"); oTree.Add("UoID", "UO"); oTree.Add("ProfID", szPrf); oTree.Add("UserID", "u"); oTree.Add("LanguageID", "English"); oTree.Add("TVMode", 1);
            var oView = new System.Web.UI.WebControls.TreeView();
            // FillBPTree builds the TreeView from the reply XML and is given the org, unit and
            // profile again.
            Helper.FillBPTree(oView, m_oPdgs.Invoke("BusinessProcessGetTreeView", oTree), "ORG", "UO", szPrf);
            Assert.Equal(1, oView.Nodes.Count);
            var oBP = oView.Nodes[0];
            Assert.Equal("Purchases", oBP.Text);
            Assert.Equal(1, oBP.ChildNodes.Count);
            Assert.Equal("Pending", oBP.ChildNodes[0].Text);
            // The child node's Value carries its parameters. GetParam reads ActId out of it, which
            // must be the menu item's 4.
            Assert.Equal("4", Helper.GetParam("ActId", oBP.ChildNodes[0].Value));

            var oCount = new ParamList();
            // The ids are added as longs. Description and Key name the menu item whose filters
            // select the instances, and the count comes back as text.
            oCount.Add("OrgID", "ORG"); oCount.Add("UoID", "UO"); oCount.Add("ProfID", szPrf); oCount.Add("UserID", "u"); oCount.Add("PngID", (long)iPngId);
            oCount.Add("VersionID", 1L); oCount.Add("SubProID", 1L); oCount.Add("ActivityID", 4L); oCount.Add("LanguageID", "English"); oCount.Add("Description", "Pending"); oCount.Add("Key", "N1");
            Assert.Equal("2", m_oPdgs.Invoke("BusinessProcessInboxGetInstancesCount", oCount));

            // Group 2, the node's connectors (functionShowPart, inboxPart): by its key, and by its activity.
            var oByKey = new ParamList();
            // The pipe-separated names go to the mapped route. These lists spell their keys with
            // Id (OrgId, PrfId, UsrId) rather than ID.
            oByKey.Add("OrgId", "ORG"); oByKey.Add("UoId", "UO"); oByKey.Add("PrfId", szPrf); oByKey.Add("UsrId", "u"); oByKey.Add("PngId", (long)iPngId); oByKey.Add("VersionId", 1L);
            oByKey.Add("NodeKey", "N1"); oByKey.Add("LanguageId", "English");
            var oByAct = new ParamList();
            oByAct.Add("OrgId", "ORG"); oByAct.Add("UoId", "UO"); oByAct.Add("PrfId", szPrf); oByAct.Add("UsrId", "u"); oByAct.Add("PngId", (long)iPngId); oByAct.Add("VersionId", 1L);
            oByAct.Add("SubProId", 1L); oByAct.Add("ActId", 4L); oByAct.Add("LanguageId", "English");
            // Both lookups, one by node key N1 and one by activity 4, must reach the same function
            // 77 "Aprobar" of the profile's menu item.
            foreach (string szFunctions in new[] { m_oPdgs.Invoke("BusinessProcess|GetAllByKey", oByKey), m_oPdgs.Invoke("BusinessProcess|GetAllByAct", oByAct) })
            {
                var oFunctions = new System.Xml.XmlDocument();
                oFunctions.LoadXml(szFunctions);
                Assert.Equal("77|Aprobar", oFunctions.SelectSingleNode("Functions/Function/Properties/Id").InnerText + "|" + oFunctions.SelectSingleNode("Functions/Function/Properties/Description").InnerText);
            }
        }

        // Group 3, the launch part: the function's definition (its launch page) and the package it creates, whose
        // transaction id the part reads back.
        [Fact]
        public void The_launch_part_gets_the_function_s_definition_and_the_new_package_s_TrxId()
        {
            // One random number serves as the package id, the function id and the process id, and
            // as the suffix of the profile and user ids, so these rows point at each other.
            int iId = new Random().Next(100000000, 900000000);
            string szPrf = "pdl" + iId, szUsr = "pdlusr" + iId;
            // The user belongs to profile pdl<id> of ORG/UO. The package created below must be
            // recorded under this user.
            PdgsService.Exec("Jalrevik", "INSERT INTO UsrOrgUoProfUsers (OrgId, UoId, ProfId, UsrId, OrgDefault, Activo) VALUES ('ORG', 'UO', @p0, @p1, 1, 1)", szPrf, szUsr);
            PdgsService.Exec("Jalrevik", "INSERT INTO BprPackages (PkgId, PkgDescription, PkgDefinition) VALUES (@p0, 'Alta', @p1)",
                iId, Utf16("<Package><Properties><GetExtendedValues>0</GetExtendedValues></Properties></Package>"));
            // The function lives in the BpRepository database. Its definition names the package by
            // the same id and gives the launch page Alta.aspx.
            PdgsService.Exec("BpRepository", "INSERT INTO BprFunctions (FncId, FncDescription, FncDefinition) VALUES (@p0, 'Alta de compra', @p1)",
                iId, Utf16("<Function><Package>" + iId + "</Package><WebSite><LaunchPage>Alta.aspx</LaunchPage></WebSite></Function>"));
            // The process defines one attribute, Amount, with the initial value 10.
            PdgsService.Exec("Jalrevik", "INSERT INTO BprBusinessProcess (PngId, VersionId, PngDescription, PngDefinition, PngAttributes, VersionActive) VALUES (@p0, 1, 'Compras', @p1, @p2, 1)",
                iId, Utf16("<BPDefinition />"), Utf16("<Attributes><Attribute><AtrId>Amount</AtrId><AtrInitialValue>10</AtrInitialValue></Attribute></Attributes>"));

            var oFunction = new ParamList();
            oFunction.Add("FncId", (long)iId);
            var oDom = new System.Xml.XmlDocument();
            // GetOneNode returns the function's definition XML, from which the launch page is
            // read.
            oDom.LoadXml(m_oPdgs.Invoke("Common|GetOneNode", oFunction));
            Assert.Equal("Alta.aspx", oDom.SelectSingleNode("Function/WebSite/LaunchPage").InnerText);

            var oPackage = new ParamList();
            oPackage.Add("OrgId", "ORG"); oPackage.Add("UoId", "UO"); oPackage.Add("PrfId", szPrf); oPackage.Add("UsrId", szUsr);
            // Subprocess, activity, instance and package are sent as 0, and the query string is
            // empty.
            oPackage.Add("PngId", (long)iId); oPackage.Add("VersionId", 1L); oPackage.Add("SubProId", 0L); oPackage.Add("ActId", 0L); oPackage.Add("InsId", 0L);
            oPackage.Add("FncId", (long)iId); oPackage.Add("PkgId", 0L); oPackage.Add("LanguageId", "English"); oPackage.Add("QueryString", "");
            var oKey = new ParamList();
            oKey.Add("Key", "DGBPInstancesView");
            // Both setting lookups must answer 50 for the key DGBPInstancesView. The test inserts
            // nothing for that key.
            Assert.Equal("50|50", m_oPdgs.Invoke("Common|UsrTabsGetWebSiteValue", oKey) + "|" + m_oPdgs.Invoke("UsrSettings|GetSettingValue", oKey));
            // The reply is the new transaction id as text. long.Parse throws if it is not a whole
            // number.
            long lTrxId = long.Parse(m_oPdgs.Invoke("Common|PkgCreateOne", oPackage));
            Assert.True(lTrxId > 0);
            // Reads the repository row for that TrxId directly to confirm that it was stored under
            // the calling user.
            using (var oCnn = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=Jalrevik;User ID=sa;Password=sa;"))
            using (var oCmd = new SqlCommand("SELECT UsrId FROM BprPackageRepository WHERE TrxId = @p0", oCnn))
            {
                oCmd.Parameters.AddWithValue("@p0", lTrxId);
                oCnn.Open();
                Assert.Equal(szUsr, oCmd.ExecuteScalar());
            }
        }

        // Group 6, the user context: the user's languages (none of their own: the profile's, as the language part
        // asks next) and the current password the password part checks (empty answer: valid).
        [Fact]
        public void The_user_context_gives_the_user_s_or_the_profile_s_languages_and_checks_the_current_password()
        {
            // The profile id is the user id in upper case, so both are unique to the run.
            string szUsr = "pdgsusr" + new Random().Next(100000000, 900000000), szPrf = szUsr.ToUpper();
            // The profile lists one language, Spanish, marked as the default.
            PdgsService.Exec("Jalrevik", "INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition) VALUES (@p0, @p0, @p1)", szPrf,
                Utf16("<ProfDefinition><Properties><ProfId>" + szPrf + "</ProfId></Properties><Languages><Language><Description>Spanish</Description><Default>1</Default></Language></Languages></ProfDefinition>"));
            // The password column holds ShieldData("pwd1"); validating "pwd1" later must match it.
            // The user's own Languages element is empty.
            PdgsService.Exec("Jalrevik", "INSERT INTO UsrDefinition (UsrId, UsrPwd, UsrFirstName, UsrLastName, UsrDefinition) VALUES (@p0, @p1, @p0, @p0, @p2)",
                szUsr, JALREVIK.BPMSuite.Common.DorteRen.Engine.ShieldData("pwd1"), Utf16("<UsrDefinition><Account><ChangeNextLogon>0</ChangeNextLogon><DaysToExpire>0</DaysToExpire>"
                + "<InvalidsAttemps>0</InvalidsAttemps><InvalidsAttempsCount>0</InvalidsAttempsCount><PwdLength>12</PwdLength><PwdLengthMin>4</PwdLengthMin><Locked>0</Locked><ExpireDate></ExpireDate></Account>"
                + "<Languages /><UsrPwds /></UsrDefinition>"));

            var oUser = new ParamList();
            oUser.Add("UsrId", szUsr);
            var oDom = new System.Xml.XmlDocument();
            oDom.LoadXml(m_oPdgs.Invoke("DigitalGate|LngGetAllByUsrId", oUser));
            // With no languages of their own, the reply's root element has no children. The next
            // call asks by profile instead.
            Assert.False(oDom.FirstChild.HasChildNodes);
            var oProfile = new ParamList();
            oProfile.Add("PrfId", szPrf);
            oDom.LoadXml(m_oPdgs.Invoke("DigitalGate|LngGetAllByProfId", oProfile));
            Assert.Equal("Spanish|1", oDom.SelectSingleNode("//Language/Description").InnerText + "|" + oDom.SelectSingleNode("//Language/Default").InnerText);

            int iSvc = new Random().Next(100000000, 900000000);
            // Two windows of type BPW are inserted: iSvc, active and in order 1, and iSvc + 1,
            // inactive and in order 2. Exactly one BPW entry must come back, and it must be iSvc.
            PdgsService.Exec("Jalrevik", "INSERT INTO UsrSvcWndDefinition (SvcWndId, SvcWndDescription, SvcWndType) VALUES (@p0, 'Inbox', 'BPW'), (@p1, 'Old', 'BPW')", iSvc, iSvc + 1);
            PdgsService.Exec("Jalrevik", "INSERT INTO UsrSvcWnds (OrgId, UoId, ProfId, SvcWndId, SvcWndOrder, Activo) VALUES ('ORG', 'UO', @p0, @p1, 1, true), ('ORG', 'UO', @p0, @p2, 2, false)", szPrf, iSvc, iSvc + 1);
            var oWindows = new ParamList();
            oWindows.Add("OrgId", "ORG"); oWindows.Add("UoId", "UO"); oWindows.Add("ProfId", szPrf); oWindows.Add("UsrId", szUsr);
            oDom.LoadXml(m_oPdgs.Invoke("DigitalGate|UsrGetSvcWndsNode", oWindows));
            Assert.Equal(iSvc.ToString(), Assert.Single(oDom.SelectNodes("//Properties[SvcWndType='BPW']").Cast<System.Xml.XmlNode>()).SelectSingleNode("SvcWndId").InnerText);

            // An empty reply means the current password is valid; any other text means it was
            // rejected.
            Func<string, string> fnValidate = pszPassword =>
            {
                var oPassword = new ParamList();
                oPassword.Add("UserID", szUsr);
                oPassword.Add("CurrentPassword", pszPassword);
                return m_oPdgs.Invoke("Common|ValidateCurrentPassword", oPassword);
            };
            Assert.Equal(string.Empty, fnValidate("pwd1"));
            Assert.NotEqual(string.Empty, fnValidate("wrong"));
        }

        // Group 2, the preview and launch parts: the process's attribute definitions with the instance's values,
        // the activity instance as DataSet XML (ISPALock) before and after the preview locks it.
        [Fact]
        public void The_preview_gets_the_attributes_and_values_and_locks_the_instance_the_launch_reads_back()
        {
            int iPngId = new Random().Next(100000000, 900000000);
            // The process defines one attribute, Region, with an empty initial value. Its instance
            // PngId + 1 sits at activity 4, unlocked (ISPALock 0), and holds Region = North.
            PdgsService.Exec("Jalrevik", "INSERT INTO BprBusinessProcess (PngId, VersionId, PngDescription, PngDefinition, PngAttributes, VersionActive) VALUES (@p0, 1, 'Compras', @p1, @p2, 1)",
                iPngId, Utf16("<BPDefinition />"), Utf16("<Attributes><Attribute><AtrId>Region</AtrId><AtrInitialValue /></Attribute></Attributes>"));
            PdgsService.Exec("Jalrevik", "INSERT INTO BprInstances (InsId, PngInsId, PngId, ProId, VersionId, InsDate) VALUES (@p0, @p0, @p1, 1, 1, @p2)", iPngId + 1, iPngId, DateTime.Now);
            PdgsService.Exec("Jalrevik", "INSERT INTO BprInstSubProActivity (InsId, PngId, ProId, ActId, VersionId, ISPAState, UsrId, ISPADate, ISPALock) VALUES (@p0, @p1, 1, 4, 1, 1, 'u', @p2, 0)", iPngId + 1, iPngId, DateTime.Now);
            PdgsService.Exec("Jalrevik", "INSERT INTO BprInstAttributes (PngInsId, AtrId, AtrValue, PngId) VALUES (@p0, 'Region', 'North', @p1)", iPngId + 1, iPngId);

            var oProcess = new ParamList();
            oProcess.Add("PngId", (long)iPngId); oProcess.Add("VersionId", 1L);
            var oDom = new System.Xml.XmlDocument();
            oDom.LoadXml(m_oPdgs.Invoke("BusinessProcess|BusinessProcessAttributesNodeGet", oProcess));
            Assert.Equal("Region", oDom.SelectSingleNode("Attributes/Attribute/AtrId").InnerText);
            var oFilter = new ParamList();
            // This list sends the ids as ints and uses the profile PRF, which the test does not
            // insert anywhere.
            oFilter.Add("OrgId", "ORG"); oFilter.Add("UoId", "UO"); oFilter.Add("PrfId", "PRF"); oFilter.Add("UsrId", "u"); oFilter.Add("PngId", iPngId); oFilter.Add("VersionId", 1);
            // A name without a pipe runs a component method of that name when one exists;
            // otherwise it takes the mapped route.
            oDom.LoadXml(m_oPdgs.Invoke("BusinessProcessBusinessProcessFilterAttributesGet", oFilter));
            Assert.Equal("Region", oDom.SelectSingleNode("Attributes/Attribute/AtrId").InnerText);
            var oInstance = new ParamList();
            // The instance id is sent as a double here.
            oInstance.Add("InsId", (double)(iPngId + 1));
            oDom.LoadXml(m_oPdgs.Invoke("BusinessProcess|InstanceGetAttributesDomNode", oInstance));
            // In this reply an attribute is found by its Id element, with its value in Value.
            Assert.Equal("North", oDom.SelectSingleNode("Attributes/Attribute[Id='Region']/Value").InnerText);

            // Reads the activity instance back as DataSet XML and returns ISPALock of the first
            // row of the first table. It throws if the reply holds no table or no row.
            Func<string> fnLock = () =>
            {
                var oGet = new ParamList();
                oGet.Add("PngId", (long)iPngId); oGet.Add("VersionId", 1L); oGet.Add("SubProId", 1L); oGet.Add("ActId", 4L); oGet.Add("InsId", (long)(iPngId + 1));
                var oDataSet = new System.Data.DataSet();
                oDataSet.ReadXml(new StringReader(m_oPdgs.Invoke("BusinessProcess|InstanceGetOne", oGet)));
                return oDataSet.Tables[0].Rows[0]["ISPALock"].ToString();
            };
            Assert.Equal("0", fnLock());
            var oLock = new ParamList();
            oLock.Add("Lock", true); oLock.Add("UsrLock", "u"); oLock.Add("OrgId", "ORG"); oLock.Add("UoId", "UO"); oLock.Add("PrfId", "PRF"); oLock.Add("UsrId", "u");
            oLock.Add("PngId", (long)iPngId); oLock.Add("VersionId", 1L); oLock.Add("SubProId", 1L); oLock.Add("ActId", 4L); oLock.Add("InsId", (long)(iPngId + 1));
            // Sends Lock = true for user u. The reply is ignored; only the reread ISPALock is
            // checked, and it must go from 0 to 1.
            m_oPdgs.Invoke("BusinessProcess|InstanceLockUnLock", oLock);
            Assert.Equal("1", fnLock());
        }

        // Group 4, the trace parts: the activity's due node and the profiles whose menu holds the activity.
        [Fact]
        public void The_trace_parts_get_the_activity_s_due_time_and_its_profiles()
        {
            // One random number is the process id and the instance id, and forms the profile id.
            // The profile id also serves as a user id further down.
            int iPngId = new Random().Next(100000000, 900000000);
            string szPrf = "TRC" + iPngId;
            PdgsService.Exec("Jalrevik", "INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition) VALUES (@p0, 'Approvers', @p1)", szPrf,
                Utf16("<ProfDefinition><Properties><ProfId>" + szPrf + "</ProfId></Properties><Languages /></ProfDefinition>"));
            // The profile's menu in the process definition holds activity 4. The assigned-profiles
            // call at the end finds the profile this way.
            PdgsService.Exec("Jalrevik", "INSERT INTO BprBusinessProcess (PngId, VersionId, PngDescription, PngDefinition, VersionActive) VALUES (@p0, 1, 'Compras', @p1, 1)", iPngId,
                Utf16("<BPDefinition><JalrevikBPEngine><BusinessProcess><Profiles><Profile><PrfId>" + szPrf + "</PrfId><MenuItems><MenuItem><Type>Activity</Type>"
                    + "<BusinessProcessProperties><ActId>4</ActId></BusinessProcessProperties></MenuItem></MenuItems></Profile></Profiles></BusinessProcess></JalrevikBPEngine></BPDefinition>"));
            // Activity 4 has DueTime 48, the English description "Approve" and the English
            // documentation "Approve the purchase".
            PdgsService.Exec("Jalrevik", "INSERT INTO BprActivity (PngId, ProId, ActId, VersionId, ActDescription, ActDefinition) VALUES (@p0, 1, 4, 1, 'Aprobar', @p1)", iPngId,
                Utf16("<Activity><SubProId>1</SubProId><ActId>4</ActId><Type>N</Type><ExecutionType>M</ExecutionType><Due><DueTime>48</DueTime></Due>"
                    + "<Description><Languages><Language><LanguageId>English</LanguageId><Description>Approve</Description></Language></Languages></Description>"
                    + "<Documentation><Languages><Language><LanguageId>English</LanguageId><Description>Approve the purchase</Description></Language></Languages></Documentation></Activity>"));

            var oDue = new ParamList();
            // NodeBPDef is the literal text "null", not a null value.
            oDue.Add("PngId", (long)iPngId); oDue.Add("VersionId", 1L); oDue.Add("ActId", 4L); oDue.Add("NodeBPDef", "null");
            var oDom = new System.Xml.XmlDocument();
            oDom.LoadXml(m_oPdgs.Invoke("BusinessProcess|ActivityDueGetOneNode", oDue));
            Assert.Equal("48", oDom.SelectSingleNode("Due/DueTime").InnerText);

            var oDocumentation = new ParamList();
            oDocumentation.Add("PngId", iPngId); oDocumentation.Add("VersionId", 1); oDocumentation.Add("ActId", 4); oDocumentation.Add("LanguageId", "English");
            oDom.LoadXml(m_oPdgs.Invoke("BusinessProcessActivityDocumentationGetRtf", oDocumentation));
            // The documentation comes back wrapped in a string element.
            Assert.Equal("Approve the purchase", oDom.SelectSingleNode("string").InnerText);

            // The text trace of an instance whose activity 4 a user started, with the attributes logged.
            DateTime dStarted = new DateTime(2026, 3, 2, 18, 0, 0);
            // The user row reuses the profile id as its user id. The trace reads the user's last
            // name from this row.
            PdgsService.Exec("Jalrevik", "INSERT INTO UsrDefinition (UsrId, UsrFirstName, UsrLastName, UsrEMail) VALUES (@p0, 'Ana', 'Rey', 'ana@example.org')", szPrf);
            PdgsService.Exec("Jalrevik", "INSERT INTO BprInstances (InsId, PngInsId, PngId, ProId, VersionId, InsDate) VALUES (@p0, @p0, @p0, 1, 1, @p1)", iPngId, dStarted);
            // The activity instance is in state 1, started by that user at dStarted, unlocked and
            // not due.
            PdgsService.Exec("Jalrevik", "INSERT INTO BprInstSubProActivity (InsId, PngId, ProId, ActId, VersionId, ISPAState, UsrId, ISPADate, ISPALock, ISPADue) VALUES (@p0, @p0, 1, 4, 1, 1, @p1, @p2, 0, 0)", iPngId, szPrf, dStarted);
            // LogAction 1 is the action that the Instance[Action='1'] path selects. Its logged
            // attributes hold Amount = 120.
            PdgsService.Exec("Jalrevik", "INSERT INTO BprLogsActivity (UsrId, PngId, ProId, ActId, VersionId, InsId, PngInsId, LogAction, LogDate, AtrLogs) VALUES (@p0, @p1, 1, 4, 1, @p1, @p1, 1, @p2, @p3)",
                szPrf, iPngId, dStarted, Utf16("<Attributes><Attribute><AtrId>Amount</AtrId><AtrValue>120</AtrValue></Attribute></Attributes>"));
            var oTrace = new ParamList();
            oTrace.Add("OrgId", "ORG"); oTrace.Add("UoId", "UO"); oTrace.Add("PrfId", szPrf); oTrace.Add("UsrId", szPrf); oTrace.Add("InsId", (long)iPngId); oTrace.Add("PngId", (long)iPngId);
            oTrace.Add("VersionId", 1L); oTrace.Add("SubProId", 1L); oTrace.Add("ActId", 4L); oTrace.Add("NetId", 0L); oTrace.Add("EntId", 0L); oTrace.Add("EntType", "");
            // To is the current time as dd/MM/yyyy HH:mm:ss; LogId is 0 and ApplyOrder is false.
            oTrace.Add("To", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")); oTrace.Add("LogId", 0); oTrace.Add("LanguageId", "English"); oTrace.Add("ApplyOrder", false);
            oDom.LoadXml(m_oPdgs.Invoke("BusinessProcess|TraceTextGetByInsId", oTrace));
            // Exactly one Activity node may come back.
            System.Xml.XmlNode oActivity = Assert.Single(oDom.SelectNodes("//Activity").Cast<System.Xml.XmlNode>());
            System.Xml.XmlNode oStarted = oActivity.SelectSingleNode("Instances/Instance[Action='1']");
            Assert.Equal("4|Approve|Rey|120", oActivity.SelectSingleNode("Properties/ActId").InnerText + "|" + oActivity.SelectSingleNode("Properties/ActDescription").InnerText + "|"
                + oStarted.SelectSingleNode("UsrProperties/LastName").InnerText + "|" + oStarted.SelectSingleNode("Attributes/Attribute[AtrId='Amount']/AtrValue").InnerText);
            string szTime = oStarted.SelectSingleNode("DateEx/TimeValue").InnerText;
            // DateValue is the OLE date's whole days, and TimeValue is the digits after the
            // decimal point of the day fraction. Adding TimeValue / 10^length rebuilds the date.
            // For example, 6 pm is 0.75 of a day: TimeValue "750000000000000" has 15 digits, which
            // gives 0.75. Decimal keeps the division exact before the conversion to double.
            Assert.Equal(dStarted, DateTime.FromOADate((double)(decimal.Parse(oStarted.SelectSingleNode("DateEx/DateValue").InnerText) + decimal.Parse(szTime) / (decimal)Math.Pow(10, szTime.Length))));

            var oProfiles = new ParamList();
            // The ids are sent as ints. The profile is found through the menu of the process
            // definition, and its description comes from UsrProfDefinition.
            oProfiles.Add("PngId", iPngId); oProfiles.Add("VersionId", 1); oProfiles.Add("ActId", 4);
            oDom.LoadXml(m_oPdgs.Invoke("BusinessProcessActivityAssignedProfilesUsersGet", oProfiles));
            Assert.Equal(szPrf + "|Approvers", oDom.SelectSingleNode("Profiles/Profile/Properties/ProfId").InnerText + "|" + oDom.SelectSingleNode("Profiles/Profile/Properties/ProfDescription").InnerText);
        }

        // Group 5, the master page's catalog tree (141 Helper.FillSSRTree reads it) and the inbox parts' catalog description.
        [Fact]
        public void The_master_page_gets_the_profile_s_catalog_tree_and_the_parts_its_description()
        {
            // The catalog id. iCat + 1 is the job in the profile's menu, and iCat + 2 is the
            // sensor job added further down.
            int iCat = new Random().Next(100000, 900000);
            string szPrf = "pdc" + iCat;
            PdgsService.Exec("Jalrevik", "INSERT INTO CatCatalogs (CatId, CatType, CatExtendedDescription) VALUES (@p0, 'ANALYZE', @p1)",
                iCat, Utf16("<Languages><Language><LanguageId>English</LanguageId><Description>Sales cubes</Description></Language></Languages>"));
            // The catalog profile's single MenuJob item, key K1, lists job iCat + 1 with an
            // English description.
            PdgsService.Exec("Jalrevik", "INSERT INTO CatCatalogProfiles (CatId, OrgId, UoId, PrfId, PrfDefinition) VALUES (@p0, 'ORG', 'UO', @p1, @p2)", iCat, szPrf,
                Utf16("<Profile><MenuItems><MenuItem><Type>MenuJob</Type><Key>K1</Key><Description><Languages><Language><LanguageId>English</LanguageId><Description>Monthly</Description></Language></Languages></Description>"
                    + "<JobsCatalog><Job><JobId>" + (iCat + 1) + "</JobId><JobCatalogId>" + iCat + "</JobCatalogId><Description><Languages><Language><LanguageId>English</LanguageId><Description>Sales by month</Description></Language></Languages></Description></Job></JobsCatalog>"
                    + "</MenuItem></MenuItems></Profile>"));

            var oTree = new ParamList();
            oTree.Add("OrgId", "ORG"); oTree.Add("UoId", "UO"); oTree.Add("PrfId", szPrf); oTree.Add("UsrId", "u"); oTree.Add("CatType", "ANALYZE"); oTree.Add("LanguageId", "English");
            var oView = new System.Web.UI.WebControls.TreeView();
            // FillSSRTree makes the catalog's English description the root node and the menu item
            // its child. The child's Value must carry NodeKey K1.
            Helper.FillSSRTree(oView, m_oPdgs.Invoke("CatalogsTreeViewGetDomNode", oTree));
            Assert.Equal(1, oView.Nodes.Count);
            Assert.Equal("Sales cubes", oView.Nodes[0].Text);
            Assert.Equal("Monthly", oView.Nodes[0].ChildNodes[0].Text);
            Assert.Equal("K1", Helper.GetParam("NodeKey", oView.Nodes[0].ChildNodes[0].Value));

            var oDescription = new ParamList();
            // NodeCatDef is the literal text "null".
            oDescription.Add("CatId", (long)iCat); oDescription.Add("LanguageId", "English"); oDescription.Add("NodeCatDef", "null");
            Assert.Equal("Sales cubes", m_oPdgs.Invoke("CatalogsCatalogDescriptionGet", oDescription));

            // The jobs of the chosen node (the job inbox part reads each JobId and its description).
            var oJobs = new ParamList();
            oJobs.Add("OrgId", "ORG"); oJobs.Add("UoId", "UO"); oJobs.Add("PrfId", szPrf); oJobs.Add("UserId", "u"); oJobs.Add("CatId", iCat); oJobs.Add("NodeKey", "K1"); oJobs.Add("LanguageId", "English");
            var oDom = new System.Xml.XmlDocument();
            oDom.LoadXml(m_oPdgs.Invoke("CatalogsJobsGetAllByKey", oJobs));
            // FirstChild.FirstChild is the first job under the reply's root.
            Assert.Equal((iCat + 1).ToString(), oDom.FirstChild.FirstChild.SelectSingleNode("JobId").InnerText);
            Assert.Equal("Sales by month", oDom.FirstChild.FirstChild.SelectSingleNode("Description/Languages/Language[LanguageId='English']/Description").InnerText);

            // A sensor job's last value, its link for the profile (the sensor inbox part).
            PdgsService.Exec("Jalrevik", "INSERT INTO CatJobs (JobId, CatId, JobDescription) VALUES (@p0, @p1, 'Stock level')", iCat + 2, iCat);
            // SsrValueExt contains the [ORGID] and [PRFID] placeholders. The reply must hold them
            // replaced, as sensor/ORG/<profile id>, with state 2.
            PdgsService.Exec("Jalrevik", "INSERT INTO SsrValues (SsrId, SsrDate, SsrValue, SsrValueExt, SsrState) VALUES (@p0, @p1, 42.5, 'sensor/[ORGID]/[PRFID]', 2)", iCat + 2, DateTime.Now);
            var oSensor = new ParamList();
            // ValuesAdd is false and the language key here is LngId.
            oSensor.Add("OrgId", "ORG"); oSensor.Add("UoId", "UO"); oSensor.Add("PrfId", szPrf); oSensor.Add("SsrId", (long)(iCat + 2)); oSensor.Add("ValuesAdd", false); oSensor.Add("LngId", "English");
            oDom.LoadXml(m_oPdgs.Invoke("SensorsSensorValueGetOneNode", oSensor));
            Assert.Equal("Stock level|2|sensor/ORG/" + szPrf, oDom.SelectSingleNode("/Sensor/Properties/SsrDescription").InnerText + "|"
                + oDom.SelectSingleNode("/Sensor/Properties/SsrState").InnerText + "|" + oDom.SelectSingleNode("/Sensor/Properties/SsrValueExt").InnerText);
        }

        // Group 5, the job parts of a generic job catalog: each job's type, the cube's description, last build and
        // documentation, the deep view's active value, the catalog's documentation and the master page's sensor marquee.
        [Fact]
        public void The_job_parts_get_each_job_s_type_and_value_and_the_documentation()
        {
            // One random base gives every id: iCat is the generic-job catalog, iCat + 1 an
            // analysis job, iCat + 2 a deep view, iCat + 3 a sensor and iCat + 4 the sensor
            // catalog. For example, iCat = 500000 gives 500001 to 500004.
            int iCat = new Random().Next(100000, 900000), iCube = iCat + 1, iDpv = iCat + 2, iSsr = iCat + 3;
            string szPrf = "pdj" + iCat;
            Func<string, byte[]> fnLanguages = pszText => Utf16("<Languages><Language><LanguageId>English</LanguageId><Description>" + pszText + "</Description></Language></Languages>");
            // The sensor catalog iCat + 4 reuses the "Jobs" description and has no documentation.
            PdgsService.Exec("Jalrevik", "INSERT INTO CatCatalogs (CatId, CatType, CatExtendedDescription, CatDocumentation) VALUES (@p0, 'GENERICJOB', @p1, @p2), (@p3, 'SENSOR', @p1, NULL)",
                iCat, fnLanguages("Jobs"), fnLanguages("Monthly jobs of sales"), iCat + 4);
            // Only the sensor catalog is linked to the profile, and the marquee at the end reads
            // it through this link.
            PdgsService.Exec("Jalrevik", "INSERT INTO CatCatalogProfiles (CatId, OrgId, UoId, PrfId) VALUES (@p0, 'ORG', 'UO', @p1)", iCat + 4, szPrf);
            // The sensor job's JobType is NULL, yet the type call must answer SENSOR for it, the
            // type of its catalog iCat + 4.
            PdgsService.Exec("Jalrevik", "INSERT INTO CatJobs (JobId, CatId, JobDescription, JobType, JobDocumentation) VALUES (@p0, @p1, 'Sales cube', 'ANALYZE', @p2), (@p3, @p1, 'Stock view', 'DEEPVIEW', NULL), (@p4, @p5, 'Stock level', NULL, NULL)",
                iCube, iCat, fnLanguages("Sales by month and region"), iDpv, iSsr, iCat + 4);
            // Two deep-view rows: an older active GRID row in state 1 and a newer inactive CHART
            // row in state 2. The active-value call must return the older, active one.
            PdgsService.Exec("Jalrevik", "INSERT INTO DpvValues (DpvId, DpvDate, DpvState, DpvSubType, DpvActive) VALUES (@p0, @p1, 1, 'GRID', true), (@p0, @p2, 2, 'CHART', false)", iDpv, DateTime.Now.AddHours(-1), DateTime.Now);
            // The sensor's value row: average 35.5 and count 4, both of which the marquee must
            // report.
            PdgsService.Exec("Jalrevik", "INSERT INTO SsrValues (SsrId, SsrValue, SsrValueAverage, SsrValueMax, SsrCount, SsrValueExt, SsrState) VALUES (@p0, 40, 35.5, 50, 4, 'units', 1)", iSsr);
            // The cube file sits at /var/lib/jalrevik/AnalyzeCubes/<AnlId>/JalrevikExcelCube.xlsx.
            // AnlCubeLastUpdateGet must return the last write time set on it here.
            string szCubes = Path.Combine("/var/lib/jalrevik/AnalyzeCubes", iCube.ToString());
            Directory.CreateDirectory(szCubes);
            File.WriteAllText(Path.Combine(szCubes, "JalrevikExcelCube.xlsx"), "cube");
            File.SetLastWriteTime(Path.Combine(szCubes, "JalrevikExcelCube.xlsx"), new DateTime(2026, 3, 1, 10, 30, 0));

            Func<long, string> fnType = plJobId => { var oJob = new ParamList(); oJob.Add("JobId", plJobId); return m_oPdgs.Invoke("CatalogsJobGetOneType", oJob); };
            Assert.Equal("ANALYZE|DEEPVIEW|SENSOR", fnType(iCube) + "|" + fnType(iDpv) + "|" + fnType(iSsr));
            var oAnalyze = new ParamList();
            oAnalyze.Add("AnlId", (long)iCube); oAnalyze.Add("LanguageId", "English");
            Assert.Equal("Sales cube|Sales cube", m_oPdgs.Invoke("JobsAnlDescriptionGet", oAnalyze) + "|" + m_oPdgs.Invoke("Analyze|AnlDescriptionGet", oAnalyze));
            var oCube = new ParamList();
            // Org, unit, profile and user are empty; only AnlId picks the cube.
            oCube.Add("OrgId", ""); oCube.Add("UoId", ""); oCube.Add("PrfId", ""); oCube.Add("UsrId", ""); oCube.Add("AnlId", (long)iCube);
            Assert.Equal(new DateTime(2026, 3, 1, 10, 30, 0), DateTime.Parse(m_oPdgs.Invoke("Analyze|AnlCubeLastUpdateGet", oCube)));
            // The cube folder is removed once the last-update check has read it.
            Directory.Delete(szCubes, true);

            var oDom = new System.Xml.XmlDocument();
            var oDoc = new ParamList();
            // JobId is sent as a string here.
            oDoc.Add("OrgId", "ORG"); oDoc.Add("UoId", "UO"); oDoc.Add("PrfId", szPrf); oDoc.Add("UsrId", "u"); oDoc.Add("JobId", iCube.ToString()); oDoc.Add("LanguageId", "English");
            oDom.LoadXml(m_oPdgs.Invoke("Catalogs|JobDocumentationGetRtf", oDoc));
            Assert.Equal("Sales by month and region", oDom.SelectSingleNode("string").InnerText);
            var oCatDoc = new ParamList();
            oCatDoc.Add("OrgId", "ORG"); oCatDoc.Add("UoId", "UO"); oCatDoc.Add("PrfId", szPrf); oCatDoc.Add("UsrId", "u"); oCatDoc.Add("CatId", (long)iCat); oCatDoc.Add("LanguageId", "English");
            // The catalog documentation comes back as plain text, unlike the job documentation,
            // which is wrapped in a string element.
            Assert.Equal("Monthly jobs of sales", m_oPdgs.Invoke("Catalogs|CatalogDocumentationGetRtf", oCatDoc));

            var oDpv = new ParamList();
            oDpv.Add("DpvId", iDpv); oDpv.Add("LanguageId", "English");
            oDom.LoadXml(m_oPdgs.Invoke("DeepViewDpvActiveValueGet", oDpv));
            // The reply must describe the active GRID row in state 1 and, on the next line, carry
            // a positive DpvLogId.
            Assert.Equal("Stock view|1|GRID", oDom.SelectSingleNode("//Description").InnerText + "|" + oDom.SelectSingleNode("//State").InnerText + "|" + oDom.SelectSingleNode("//SubType").InnerText);
            Assert.True(long.Parse(oDom.SelectSingleNode("//DpvLogId").InnerText) > 0);

            var oMarquee = new ParamList();
            // GetFromAllProfiles false keeps the marquee to profile szPrf. Its only linked catalog
            // is the sensor catalog, so exactly one sensor must come back.
            oMarquee.Add("OrgId", "ORG"); oMarquee.Add("UoId", "UO"); oMarquee.Add("PrfId", szPrf); oMarquee.Add("UsrId", "u"); oMarquee.Add("ValuesAdd", true); oMarquee.Add("GetFromAllProfiles", false); oMarquee.Add("LanguageId", "English");
            oDom.LoadXml(m_oPdgs.Invoke("SensorsSensorOrgProfGetAllNode", oMarquee));
            System.Xml.XmlNode oSensor = Assert.Single(oDom.FirstChild.ChildNodes.Cast<System.Xml.XmlNode>());
            Assert.Equal(iSsr + "|Stock level|units|35.5|4", oSensor.SelectSingleNode("Properties/SsrId").InnerText + "|" + oSensor.SelectSingleNode("Properties/SsrDescription").InnerText + "|"
                + oSensor.SelectSingleNode("Properties/SsrValueExt").InnerText + "|" + oSensor.SelectSingleNode("Values/SsrValueAvg").InnerText + "|" + oSensor.SelectSingleNode("Values/SsrCount").InnerText);
        }
    }
}
