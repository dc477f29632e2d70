/*
 * Tests the user manager site over HTTP on the loopback. The collection fixture runs sites.sh to
 * start the site and stops the process recorded in its PID file when the collection ends, and the
 * tests send GET requests that do not follow redirects. Session tokens come from SessionManager
 * for the loopback host, and profiles holding a single right are inserted straight into the
 * database, so a test can pair a token and a profile in the GUID and PId query parameters. The
 * checks cover that every listed page compiles and loads, that session pages without a valid token
 * redirect, that the profile's right decides between a page and AccessDenied, and that tab hosts
 * render their tabs.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using JALREVIK.BPMSuite.Utils.Sessions;
using Xunit;

namespace Enterprise.Tests.UserManager
{
    /// <summary>The user manager site (106) served by `bash sites.sh UserManager` at the root of port 8106.</summary>
    public class UserManagerSiteFixture : IDisposable
    {
        /// <summary>
        /// The address ends in a slash, so page paths are appended without a leading one.
        /// </summary>
        public const string Site = "http://127.0.0.1:8106/";
        /// <summary>
        /// Dispose reads this file to find the site process to stop.
        /// </summary>
        private const string PidFile = "/tmp/jalrevik-site-UserManager.pid";

        public UserManagerSiteFixture()
        {
            // Climbs from the test binaries' directory to the first ancestor that holds sites.sh,
            // and the script runs from there.
            string szRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(szRoot, "sites.sh"))) szRoot = Path.GetDirectoryName(szRoot.TrimEnd('/'));
            // WaitForExit blocks, so the constructor returns only after the script has ended.
            using (Process oSites = Process.Start(new ProcessStartInfo("bash", "sites.sh UserManager") { WorkingDirectory = szRoot, UseShellExecute = false }))
                oSites.WaitForExit();
        }

        public void Dispose()
        {
            // With no PID file nothing is stopped; a PID whose process is gone makes
            // GetProcessById throw ArgumentException, which is ignored.
            if (File.Exists(PidFile))
                try { Process.GetProcessById(int.Parse(File.ReadAllText(PidFile).Trim())).Kill(); } catch (ArgumentException) { }
        }
    }

    [CollectionDefinition("UserManagerSite")]
    public class UserManagerSiteCollection : ICollectionFixture<UserManagerSiteFixture> { }

    [Collection("UserManagerSite")]
    public class UserManagerSiteTests
    {
        /// <summary>Answer to a GET: status, Location and body (redirects are not followed).</summary>
        internal static Tuple<int, string, string> Get(string pszPath)
        {
            HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(UserManagerSiteFixture.Site + pszPath);
            // Redirects stay visible as 302 with their Location header, which several tests
            // assert.
            oRequest.AllowAutoRedirect = false;
            oRequest.Timeout = 120000;
            HttpWebResponse oResponse;
            // Error statuses such as 404 or 500 arrive as a WebException; the response it carries
            // is used like any other, while failures that bring no response still throw.
            try { oResponse = (HttpWebResponse)oRequest.GetResponse(); }
            catch (WebException e) when (e.Response != null) { oResponse = (HttpWebResponse)e.Response; }
            using (oResponse)
            using (StreamReader oReader = new StreamReader(oResponse.GetResponseStream()))
                return Tuple.Create((int)oResponse.StatusCode, oResponse.Headers["Location"], oReader.ReadToEnd());
        }

        /// <summary>A session token of 073 for the host the pages check it for (075 ObneDex: the loopback).</summary>
        internal static string NewToken()
        {
            SessionManager oSession = new SessionManager(Socket.OSSupportsIPv6 ? IPAddress.IPv6Loopback.ToString() : IPAddress.Loopback.ToString());
            // The user name carries ten random hex characters; a false result fails the test with
            // the manager's LastError as its message.
            Assert.True(oSession.CreateNewToken("usm" + Guid.NewGuid().ToString("N").Substring(0, 10)), oSession.LastError);
            return oSession.Token;
        }

        /// <summary>A profile of the test holding one right with the value given.</summary>
        private static string NewProfileWithRight(string pszGroup, string pszItem, string pszValue)
        {
            // USM plus ten random upper-cased hex characters gives an id no other run shares.
            string szProfId = "USM" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper();
            // Inserts a single UsrPrfRgtItems row with the group, item and value given, so the
            // profile holds exactly that one right.
            using (SqlConnection oCnn = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=Jalrevik;User ID=sa;Password=sa;Enlist=false"))
            using (SqlCommand oCmd = new SqlCommand("INSERT INTO UsrPrfRgtItems (PrfId, GrpId, ItemId, ItemDefValue) VALUES (@PrfId, @GrpId, @ItemId, @Value)", oCnn))
            {
                oCmd.Parameters.AddWithValue("@PrfId", szProfId);
                oCmd.Parameters.AddWithValue("@GrpId", pszGroup);
                oCmd.Parameters.AddWithValue("@ItemId", pszItem);
                oCmd.Parameters.AddWithValue("@Value", pszValue);
                oCnn.Open();
                oCmd.ExecuteNonQuery();
            }
            return szProfId;
        }

        /// <summary>
        /// Pages fetched without a token; they need only to compile and load, whatever status they
        /// return other than 404.
        /// </summary>
        private static readonly string[] PlainPages =
        {
            "OperationalUnits/OperationalUnit/AssignedOrgs/ValidateUsersAssigned.aspx", "OperationalUnits/OperationalUnit/UoAssignedUsers/ValidateIsAssignedToProfile.aspx",
            "OperationalUnits/ValidateIsAssigned.aspx", "Organizations/ValidateIsAssigned.aspx", "Profiles/Profile/AssignedProfUsers/ValidateDataBaseIsCorrect.aspx",
            "Profiles/Profile/AssignedProfUsers/ValidateUserIsInDefaultProfile.aspx", "Profiles/Profile/AssignedUos/ValidateOrgUoIsInDefaultProfile.aspx",
            "Profiles/Profile/AssignedUos/ValidateProcessAssigned.aspx", "Profiles/Profile/AssignedUos/ValidateUsersAssigned.aspx",
            "Profiles/Profile/ProfOrgChartImage.aspx", "Profiles/ValidateIsAssigned.aspx", "Users/User/Image/Show.aspx",
        };

        /// <summary>
        /// Pages that need a session and redirect without one; the browser tests also open each of
        /// these.
        /// </summary>
        internal static readonly string[] SessionPages =
        {
            "AccessDenied/AccessDenied.aspx", "Languages/Languages.aspx", "OperationalUnits/OperationalUnit/AddUo.aspx", "OperationalUnits/OperationalUnit/EditUo.aspx",
            "OperationalUnits/OperationalUnit/Organizations/AssignedOrgs.aspx", "OperationalUnits/OperationalUnit/UoAssignedUsers/UoAssignedUsers.aspx",
            "OperationalUnits/OperationalUnit/UoDefinition/UoDefinition.aspx", "OperationalUnits/OperationalUnits.aspx", "Organizations/Organization/AddOrg.aspx",
            "Organizations/Organization/EditOrg.aspx", "Organizations/Organization/OrgDefinition/OrgDefinition.aspx", "Organizations/Organizations.aspx",
            "Profiles/Profile/AddProf.aspx", "Profiles/Profile/AssignedProfUsers/AssignedProfUsers.aspx", "Profiles/Profile/AssignedProfUsers/VerticalAssignedProfUsers.aspx",
            "Profiles/Profile/AssignedUos/AssignedUos.aspx", "Profiles/Profile/EditProf.aspx", "Profiles/Profile/ProfAddProps/ProfAddProps.aspx",
            "Profiles/Profile/ProfDefinition/ProfDefinition.aspx", "Profiles/Profile/ProfLanguages/ProfLanguages.aspx", "Profiles/Profile/ProfRights/ProfRights.aspx",
            "Profiles/Profile/ProfSvcWnds/CheckServices.aspx", "Profiles/Profile/ProfSvcWnds/ProfSvcWnds.aspx", "Profiles/Profiles.aspx", "RSS/AddRss/RssAddNew.aspx",
            "RSS/EditRss/RssEdit.aspx", "RSS/RssManager.aspx", "ServicesWindows/ServiceWindow/Definition/SvcWndDefinition.aspx",
            "ServicesWindows/ServiceWindow/EditSvcWnd.aspx", "ServicesWindows/ServiceWindow/ExtendedProperties/SvcExtendedProperties.aspx",
            "ServicesWindows/ServiceWindow/WebSite/ServiceWindowWebSite.aspx", "ServicesWindows/ServicesWindows.aspx", "Tools/ADSIImpUsers/ToolsImpAD.aspx",
            "Tools/AddProps/Export/Export.aspx", "Tools/AddProps/Groups/NewGroup.aspx", "Tools/AddProps/Import/Import.aspx", "Tools/AddProps/Items/NewItem.aspx",
            "Tools/AddProps/StartProps.aspx", "Tools/FirstLoguin/StartFirstLogin.aspx", "Tools/Languages/AddNew/NewLanguajes.aspx", "Tools/Languages/StartLanguages.aspx",
            "Tools/Logs/ToolsLogs.aspx", "Tools/MassiveCreation/AddUsrPlus.aspx", "Tools/RightsMng/Export/ExportRgt.aspx", "Tools/RightsMng/Group/GroupRgt.aspx",
            "Tools/RightsMng/Import/ImportRgt.aspx", "Tools/RightsMng/Item/ItemRgt.aspx", "Tools/RightsMng/StartRgt.aspx", "Tools/Tools.aspx", "Tools/WebSite/ToolsWebSite.aspx",
            "Users/User/Account/Account.aspx", "Users/User/AddProps/Start.aspx", "Users/User/AddUsr.aspx", "Users/User/Definition/UsrDefinition.aspx",
            "Users/User/Delegates/Start.aspx", "Users/User/EditUsr.aspx", "Users/User/Image/Change.aspx", "Users/User/Languages/Start.aspx",
            "Users/User/LoginDefault/Start.aspx", "Users/User/Logs/StartUsrLogs.aspx", "Users/User/Password/ChangePwd.aspx", "Users/Users.aspx",
        };

        [Fact]
        public void Every_page_is_parsed_and_loaded_and_a_session_page_without_a_token_is_sent_away()
        {
            // Fixes the two lists at 74 pages in all, so a page dropped from either list fails
            // here.
            Assert.Equal(74, PlainPages.Length + SessionPages.Length);
            foreach (string szPage in PlainPages)
            {
                Tuple<int, string, string> oAnswer = Get(szPage);
                // A page counts as loaded when the status is not 404 and the body holds none of
                // the parser, compilation or type-loading error texts; any other status, including
                // 500, passes.
                Assert.True(oAnswer.Item1 != 404 && !oAnswer.Item3.Contains("Parser Error") && !oAnswer.Item3.Contains("Compilation Error")
                    && !oAnswer.Item3.Contains("TypeLoadException") && !oAnswer.Item3.Contains("Could not load"), szPage + ": " + oAnswer.Item3);
            }
            foreach (string szPage in SessionPages)
            {
                // Right checks made in Page_Init send to AccessDenied first, the others to the login.
                Tuple<int, string, string> oAnswer = Get(szPage);
                // Without a token every session page must answer 302, whichever page it redirects
                // to.
                Assert.True(oAnswer.Item1 == 302, szPage + ": " + oAnswer.Item1 + " " + oAnswer.Item3);
            }
        }

        [Fact]
        public void A_page_without_a_live_token_goes_to_the_portal_login_with_its_tool()
        {
            // A random GUID is not a live token, so the page must send the request away.
            Tuple<int, string, string> oAnswer = Get("Users/Users.aspx?ToolId=USR&GUID=" + Guid.NewGuid());

            Assert.Equal(302, oAnswer.Item1);
            // The redirect goes to the portal login at the loopback's root and keeps only ToolId
            // from the query.
            Assert.Equal("http://127.0.0.1/Login/?ToolId=USR", oAnswer.Item2);
        }

        [Fact]
        public void The_right_the_profile_holds_opens_the_page_or_access_denied()
        {
            string szToken = NewToken();
            // The profile holds the USR Tools right with the value 0, which must be refused.
            string szDenied = NewProfileWithRight("USR", "Tools", "0");

            Tuple<int, string, string> oAnswer = Get("Tools/Tools.aspx?GUID=" + szToken + "&PId=" + szDenied);
            Assert.Equal(302, oAnswer.Item1);
            Assert.StartsWith("/AccessDenied/AccessDenied.aspx?", oAnswer.Item2);
            // The AccessDenied target, with its leading slash stripped for Get, must itself load
            // with 200.
            Assert.Equal(200, Get(oAnswer.Item2.Substring(1)).Item1);

            // A profile with no row for the right is refused the same way.
            Assert.Equal(302, Get("Tools/Tools.aspx?GUID=" + szToken + "&PId=NOROWS" + szDenied).Item1);

            // With the value 1 the same token opens the page, recognized by its ContentArea
            // element.
            oAnswer = Get("Tools/Tools.aspx?GUID=" + szToken + "&PId=" + NewProfileWithRight("USR", "Tools", "1"));
            Assert.Equal(200, oAnswer.Item1);
            Assert.Contains("id=\"ContentArea\"", oAnswer.Item3);
        }

        [Theory]
        [InlineData("Users/User/EditUsr.aspx", "Definition/UsrDefinition.aspx", "Logs/StartUsrLogs.aspx", "Delegates")]
        [InlineData("Organizations/Organization/EditOrg.aspx", "OrgDefinition/OrgDefinition.aspx", "OrgDefinition/OrgDefinition.aspx", "Definition")]
        [InlineData("Tools/Tools.aspx", "ADSIImpUsers/ToolsImpAD.aspx", "../RSS/RssManager.aspx", "Massive user creation")]
        public void A_tab_host_lists_the_tabs_of_the_settings_and_opens_the_first(string pszHost, string pszFirst, string pszLast, string pszCaption)
        {
            // One token and a profile allowed Tools serve every host of the theory.
            string szQuery = "?GUID=" + NewToken() + "&PId=" + NewProfileWithRight("USR", "Tools", "1");

            Tuple<int, string, string> oAnswer = Get(pszHost + szQuery);

            Assert.Equal(200, oAnswer.Item1);
            // The query appears HTML-encoded inside attributes, so the expected text encodes it
            // the same way, e.g. ?GUID=t&PId=p becomes ?GUID=t&amp;PId=p.
            Assert.Contains("<iframe id=\"ContentArea\" src=\"" + pszFirst + szQuery.Replace("&", "&amp;") + "\"", oAnswer.Item3);
            // Tab links are relative to the host page, which is why the last tab of Tools climbs
            // to ../RSS.
            Assert.Contains("href=\"" + pszLast + szQuery.Replace("&", "&amp;") + "\"", oAnswer.Item3);
            // The caption must appear as the full text of a div.
            Assert.Contains(">" + pszCaption + "</div>", oAnswer.Item3);
        }
    }
}
