/*
 * Drives the user-manager site's profile, rights-catalogue, extended-property, RSS, language,
 * settings and service-window pages over real HTTP, seeding rows straight into the database
 * beforehand and reading them back afterwards. A test typically makes its ids from a fresh GUID
 * tag, gets a session token from NewToken, fetches a page with Send, then posts it back through
 * Form, which copies the page's hidden view-state fields and adds the control names and values the
 * test gives, so the server handles an ordinary postback. Tests that carry session state between
 * pages share one CookieContainer, and open EditProf first (answering 500) so the profile it
 * stores in the session is there for the tab pages. Shared stores such as the web-settings row,
 * the rights catalogue and site files are saved first and written back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using JALREVIK.BPMSuite.Utils.Sessions;
using Xunit;

namespace Enterprise.Tests.UserManager
{
    /// <summary>The profile pages of the user manager site (106 -> 092/094/102) over HTTP.</summary>
    [Collection("UserManagerSite")]
    public class ProfilesPagesTests
    {
        /// <summary>
        /// Used only by Execute and Scalar. Enlist=false keeps each connection out of any ambient
        /// System.Transactions transaction, so each statement stands on its own and its rows are
        /// there for the site's next request.
        /// </summary>
        private const string Cnn = "Data Source=127.0.0.1;Initial Catalog=Jalrevik;User ID=sa;Password=sa;Enlist=false";

        /// <summary>
        /// Sends a GET when pszForm is null, else a URL-encoded POST, to the fixture's base address
        /// plus pszPath, and returns the body as text after checking the status equals iStatus.
        /// Redirects aren't followed, so a 302 comes back as is and its body can be searched for
        /// the target href. A null oCookies keeps no cookies, so pages that rely on the ASP.NET
        /// session need one container passed to every call of the flow.
        /// </summary>
        private static string Send(string pszPath, string pszForm, CookieContainer oCookies = null, int iStatus = 200)
        {
            HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(UserManagerSiteFixture.Site + pszPath);
            oRequest.AllowAutoRedirect = false;
            oRequest.CookieContainer = oCookies;
            // Timeout is in milliseconds; 120000 is two minutes, and it bounds both the
            // GetRequestStream and the GetResponse waits.
            oRequest.Timeout = 120000;
            if (pszForm != null)
            {
                // Form has already percent-encoded every name and value, so these UTF-8 bytes are
                // plain ASCII in practice.
                byte[] aBody = Encoding.UTF8.GetBytes(pszForm);
                oRequest.Method = "POST";
                oRequest.ContentType = "application/x-www-form-urlencoded";
                // The stream is opened only after Method and ContentType are set, because
                // HttpWebRequest refuses header changes once the request stream is open.
                using (Stream oStream = oRequest.GetRequestStream()) oStream.Write(aBody, 0, aBody.Length);
            }
            HttpWebResponse oResponse;
            // GetResponse throws a WebException for 4xx and 5xx answers; the filter takes the
            // error response when there is one, so an expected 500 is read like any other page,
            // and only failures with no response at all, such as a timeout, escape.
            try { oResponse = (HttpWebResponse)oRequest.GetResponse(); }
            catch (WebException e) when (e.Response != null) { oResponse = (HttpWebResponse)e.Response; }
            using (oResponse)
            using (StreamReader oReader = new StreamReader(oResponse.GetResponseStream()))
            {
                string szBody = oReader.ReadToEnd();
                // The check comes after the body is read so the failure message carries it, e.g.
                // "Profiles/...: 500 <server error page>" when a 200 was expected.
                Assert.True((int)oResponse.StatusCode == iStatus, pszPath + ": " + (int)oResponse.StatusCode + " " + szBody);
                return szBody;
            }
        }

        /// <summary>The page's hidden fields (view state) with the values given, as a form post.</summary>
        private static string Form(string pszPage, params string[] aValues)
        {
            // Hidden fields first, the test's pairs after; the order only matters in that both end
            // up in one body joined by '&'.
            List<string> lstFields = new List<string>();
            // The pattern accepts an id attribute before or after name. A hidden field is copied,
            // HTML-decoded then URL-encoded, unless its name is one of the given keys: IndexOf
            // gives -1 when absent (-1 % 2 is -1, kept) and an even index when the name is a key
            // (0, dropped), so __EVENTTARGET passed by a test replaces the page's own empty one. A
            // name found at an odd index, i.e. equal to some value, still counts as absent.
            foreach (Match oMatch in Regex.Matches(pszPage, "<input type=\"hidden\" (?:id=\"[^\"]*\" )?name=\"([^\"]+)\" (?:id=\"[^\"]*\" )?value=\"([^\"]*)\""))
                if (Array.IndexOf(aValues, oMatch.Groups[1].Value) % 2 != 0)
                    lstFields.Add(oMatch.Groups[1].Value + "=" + WebUtility.UrlEncode(WebUtility.HtmlDecode(oMatch.Groups[2].Value)));
            // aValues alternates name and value, so it needs an even length or i + 1 runs off the
            // end. EscapeDataString also encodes the names, turning grid names such as
            // gridProf$ctl02$btnDeleteProf into gridProf%24ctl02%24btnDeleteProf, which the server
            // decodes back.
            for (int i = 0; i < aValues.Length; i += 2)
                lstFields.Add(Uri.EscapeDataString(aValues[i]) + "=" + Uri.EscapeDataString(aValues[i + 1]));
            // With no hidden fields and no pairs the result is an empty string, which Send posts
            // as an empty body.
            return string.Join("&", lstFields);
        }

        /// <summary>
        /// Returns a token for the GUID query parameter the tests pass to each page, made under a
        /// new random name ("usm" plus ten hex characters) so tests don't share one.
        /// </summary>
        private static string NewToken()
        {
            SessionManager oSession = new SessionManager(Socket.OSSupportsIPv6 ? IPAddress.IPv6Loopback.ToString() : IPAddress.Loopback.ToString());
            Assert.True(oSession.CreateNewToken("usm" + Guid.NewGuid().ToString("N").Substring(0, 10)), oSession.LastError);
            return oSession.Token;
        }

        internal static void Execute(string pszSql, params object[] aValues)
        {
            using (SqlConnection oCnn = new SqlConnection(Cnn))
            using (SqlCommand oCmd = new SqlCommand(pszSql, oCnn))
            {
                // The names follow the array index, so the SQL must use this @pN scheme; e.g.
                // Execute("... VALUES (@p0, @p1)", "A", "B") binds @p0 = "A" and @p1 = "B".
                for (int i = 0; i < aValues.Length; i++) oCmd.Parameters.AddWithValue("@p" + i, aValues[i]);
                oCnn.Open();
                oCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Binds exactly like Execute and returns the first column of the first row: null when no
        /// row comes back and DBNull.Value when that column is NULL. Callers compare the result to
        /// strings, bools or byte arrays, or call ToString on counts so the assert doesn't depend
        /// on which integer type the provider returns.
        /// </summary>
        internal static object Scalar(string pszSql, params object[] aValues)
        {
            using (SqlConnection oCnn = new SqlConnection(Cnn))
            using (SqlCommand oCmd = new SqlCommand(pszSql, oCnn))
            {
                for (int i = 0; i < aValues.Length; i++) oCmd.Parameters.AddWithValue("@p" + i, aValues[i]);
                oCnn.Open();
                return oCmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Two profiles share a random tag so the paged grid can be narrowed to this test's rows
        /// alone.
        /// </summary>
        [Fact]
        public void Profiles_are_listed_filtered_and_deleted()
        {
            // Eight hex characters upper-cased; ids are prefix plus tag, e.g. PFA1A2B3C4D and
            // PFB1A2B3C4D.
            string szTag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            string szProfA = "PFA" + szTag, szProfB = "PFB" + szTag;
            // Activo is left to its column default; the last assert relies on that default being
            // true for the profile that isn't deleted.
            Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription) VALUES (@p0, @p1)", szProfA, "Alpha " + szTag);
            Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription) VALUES (@p0, @p1)", szProfB, "Beta " + szTag);
            // The same path with its query string is used for every request so each postback goes
            // to the URL whose page supplied the view state.
            string szPath = "Profiles/Profiles.aspx?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR";

            // SUPERADMIN lists the active profiles (GetAllRes); the grid pages, so filter by the test's tag.
            string szPage = Send(szPath, null);
            // A first GET is needed before any post: Form copies its hidden fields, and the grid
            // must be present.
            Assert.Contains("gridProf", szPage);

            // Filtering by id with the tag matches both profiles because both ids contain it; the
            // button's name being present with any value is what makes it the postback's source.
            szPage = Send(szPath, Form(szPage, "txtProfId", szTag, "txtProfDescription", "", "btnAplicarFiltro", "x"));
            Assert.Contains(szProfA, szPage);
            Assert.Contains("Beta " + szTag, szPage);

            // Each post builds on the previous answer's view state; filtering by B's description
            // alone must leave A out.
            szPage = Send(szPath, Form(szPage, "txtProfId", "", "txtProfDescription", "Beta " + szTag, "btnAplicarFiltro", "x"));
            Assert.Contains(szProfB, szPage);
            Assert.DoesNotContain(szProfA, szPage);

            // Delete on the filtered grid's only row deactivates the profile.
            Match oButton = Regex.Match(szPage, "name=\"(gridProf\\$[^\"]*btnDeleteProf)\"");
            // The delete button's name is generated by the grid (a control path ending in
            // btnDeleteProf), so it's read from the page rather than built; with the grid filtered
            // to one row, the first match is B's.
            Assert.True(oButton.Success, szPage);
            // The filter text goes again with the delete so the postback sees the same filter as
            // the page the button came from.
            Send(szPath, Form(szPage, "txtProfId", "", "txtProfDescription", "Beta " + szTag, oButton.Groups[1].Value, "x"));
            // Delete deactivates instead of removing: B's row stays with Activo false, while A,
            // filtered out of the grid, keeps true.
            Assert.Equal(false, Scalar("SELECT Activo FROM UsrProfDefinition WHERE ProfId = @p0", szProfB));
            Assert.Equal(true, Scalar("SELECT Activo FROM UsrProfDefinition WHERE ProfId = @p0", szProfA));
        }
    
        /// <summary>
        /// EditProf and the definition tab are linked only through the session, so one cookie
        /// container carries it from the first to the second.
        /// </summary>
        [Fact]
        public void The_definition_tab_updates_the_profile_EditProf_put_in_the_session()
        {
            string szProfId = "PFD" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            // ProfDefinition is stored as UTF-16 (Encoding.Unicode) XML bytes; the asserts decode
            // it the same way.
            Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition) VALUES (@p0, @p1, @p2)", szProfId, "Round Table",
                Encoding.Unicode.GetBytes("<ProfDefinition><Properties><ProfId>" + szProfId + "</ProfId><ProfDescription>Round Table</ProfDescription></Properties><Languages /></ProfDefinition>"));
            string szQuery = "?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR";
            // Holds the ASP.NET session cookie from EditProf onwards; without it the tab would
            // start a new session with no profile in it.
            CookieContainer oCookies = new CookieContainer();

            // EditProf puts the profile in the session, then stops at the licence file (SRV4500.bin).
            Assert.Contains("SRV4500", Send("Profiles/Profile/EditProf.aspx" + szQuery + "&ProfId=" + szProfId, null, oCookies, 500));

            string szPath = "Profiles/Profile/ProfDefinition/ProfDefinition.aspx" + szQuery;
            // Same cookies as EditProf, so the tab finds the profile EditProf stored.
            string szPage = Send(szPath, null, oCookies);
            // The text boxes show the stored id and description, which shows the session's profile
            // was read.
            Assert.Contains("value=\"" + szProfId + "\"", szPage);
            Assert.Contains("value=\"Round Table\"", szPage);
            // OK with a new description; the answer isn't checked here, the stored row is.
            Send(szPath, Form(szPage, "txtProfDescription", "After", "btnOk", "x"), oCookies);

            // The description column changes first.
            Assert.Equal("After", Scalar("SELECT ProfDescription FROM UsrProfDefinition WHERE ProfId = @p0", szProfId));
            // The definition blob changes too: its ProfDescription element becomes After, while
            // the empty Languages element of the seeded XML is kept.
            string szDefinition = Encoding.Unicode.GetString((byte[])Scalar("SELECT ProfDefinition FROM UsrProfDefinition WHERE ProfId = @p0", szProfId));
            Assert.Contains("<ProfDescription>After</ProfDescription>", szDefinition);
            Assert.Contains("<Languages />", szDefinition);
        }
    
        // The second case: a deleted (deactivated) profile of the id typed is reactivated.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AddProf_stores_the_profile_with_its_definition_and_its_checked_org_uo_pair(bool pbDeletedBefore)
        {
            // One tag names all of the test's rows, e.g. ORG1A2B3C4D, UO1A2B3C4D and PFN1A2B3C4D.
            string szTag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            string szOrg = "ORG" + szTag, szUo = "UO" + szTag, szProfId = "PFN" + szTag;
            // An organization, a unit and the pair linking them; the organization filter below
            // finds the unit through this pair.
            Execute("INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES (@p0, @p1)", szOrg, "Org " + szTag);
            Execute("INSERT INTO UsrUoDefinition (UoId, UoDescription) VALUES (@p0, @p1)", szUo, "Unit " + szTag);
            Execute("INSERT INTO UsrOrgUos (OrgId, UoId) VALUES (@p0, @p1)", szOrg, szUo);
            // In the true case a profile with the id about to be typed already exists, inactive
            // and with another description; the asserts then show AddProf reactivated it with the
            // new description.
            if (pbDeletedBefore)
                Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription, Activo) VALUES (@p0, @p1, false)", szProfId, "Deleted " + szTag);
            string szPath = "Profiles/Profile/AddProf.aspx?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR";

            // The unit's checkbox appears only after filtering by organization, so the list is
            // posted first and its answer is the page the final post builds on.
            string szPage = Send(szPath, null);
            // Filtering by the unique organization id leaves just this test's unit listed.
            szPage = Send(szPath, Form(szPage, "txtOrgId", szOrg, "txtOrgDescription", "", "btnAplicarFiltro", "x"));
            Assert.Contains("Unit " + szTag, szPage);
            // The checkbox name is grid-generated, so the first chkUo on the filtered page is
            // taken as this unit's.
            Match oCheck = Regex.Match(szPage, "name=\"([^\"]*chkUo)\"");
            Assert.True(oCheck.Success, szPage);

            // The final post repeats the filter, adds the new id and description, the ticked box
            // ("on", as a browser sends a checked box) and btnOk1; success answers 302.
            Send(szPath, Form(szPage, "txtOrgId", szOrg, "txtOrgDescription", "", "txtProfId", szProfId, "txtProfDescription", "New " + szTag,
                oCheck.Groups[1].Value, "on", "btnOk1", "x"), null, 302);

            // "AND Activo" means the row must be active, which in the deleted case proves the
            // reactivation; Scalar would return null if no active row existed.
            Assert.Equal("New " + szTag, Scalar("SELECT ProfDescription FROM UsrProfDefinition WHERE ProfId = @p0 AND Activo", szProfId));
            // The assignment row links the profile to the ticked organization and unit and is
            // active.
            Assert.Equal(szUo, Scalar("SELECT UoId FROM UsrOrgUoProf WHERE ProfId = @p0 AND OrgId = @p1 AND Activo", szProfId, szOrg));
            // The definition blob, decoded as UTF-16, names the new profile id.
            string szDefinition = Encoding.Unicode.GetString((byte[])Scalar("SELECT ProfDefinition FROM UsrProfDefinition WHERE ProfId = @p0", szProfId));
            Assert.Contains(szProfId, szDefinition);
        }
    
        /// <summary>
        /// Rights groups live in a catalogue shared by other tests, so everything after the first
        /// GET sits in a try whose finally removes the group.
        /// </summary>
        [Fact]
        public void GroupRgt_adds_a_rights_group_to_the_catalogue_and_edits_its_description()
        {
            // "G" plus ten letters: each hex character's code mod 26 is added to 'A', e.g. '0'
            // (48) gives 48 % 26 = 22, 'W', and 'a' (97) gives 19, 'T'.
            string szGroup = "G" + new string(Guid.NewGuid().ToString("N").Substring(0, 10).Select(c => (char)('A' + c % 26)).ToArray());
            // UsrId names the login recorded on the group; the last assert checks GrpUsrId against
            // it.
            string szQuery = "?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UsrId=usmadmin";

            // GroupItemAction=groupnew opens the page for adding; the same path and first page
            // serve the duplicate attempt below.
            string szPath = "Tools/RightsMng/Group/GroupRgt.aspx" + szQuery + "&GroupItemAction=groupnew";
            string szPage = Send(szPath, null);
            // From here on the group may exist, so the cleanup in finally runs even when an assert
            // fails.
            try
            {
                // A new group answers 302 on success.
                Send(szPath, Form(szPage, "txtGroupId", szGroup, "txtGroupDes", "Group " + szGroup, "btnOk", "x"), null, 302);
                Assert.Equal("Group " + szGroup, Scalar("SELECT GrpDescription FROM UsrRgtGroups WHERE GrpId = @p0", szGroup));

                // The same id again is refused ("bad": the page alerts and keeps the row).
                Assert.Contains("alert(", Send(szPath, Form(szPage, "txtGroupId", szGroup, "txtGroupDes", "Other", "btnOk", "x")));

                // groupedit takes the group's id and current description from the query string;
                // the post below sends its own description whatever GroupDescription holds.
                szPath = "Tools/RightsMng/Group/GroupRgt.aspx" + szQuery + "&GroupItemAction=groupedit&GroupId=" + szGroup + "&GroupDescription=x";
                szPage = Send(szPath, null);
                // Only the description is posted; the id comes from the query string.
                Send(szPath, Form(szPage, "txtGroupDes", "Edited", "btnOk", "x"), null, 302);
                Assert.Equal("Edited", Scalar("SELECT GrpDescription FROM UsrRgtGroups WHERE GrpId = @p0", szGroup));
                // The edit leaves the recorded user as the UsrId of the query.
                Assert.Equal("usmadmin", Scalar("SELECT GrpUsrId FROM UsrRgtGroups WHERE GrpId = @p0", szGroup));
            }
            // the catalogue is shared: the rights tab reads it a group a connection
            finally { Execute("SELECT usr_rgt_rgtgroupsdel(@p0)", szGroup); }
        }
    
        /// <summary>
        /// The group and item are inserted straight into the tables, so the export must read them
        /// from the database rather than from anything the pages wrote.
        /// </summary>
        [Fact]
        public void ExportRgt_downloads_the_catalogue_with_the_groups_and_items_stored()
        {
            string szGroup = "X" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper();
            // GrpUsrId and ItemUsrId are set so the export's User elements can be checked.
            Execute("INSERT INTO UsrRgtGroups (GrpId, GrpDescription, GrpUsrId) VALUES (@p0, @p1, @p2)", szGroup, "Exported group", "usmadmin");
            Execute("INSERT INTO UsrRgtItems (GrpId, ItemId, ItemDescription, ItemDefValue, ItemType, ItemUsrId) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                szGroup, "ItemOne", "Exported item", "7", "1", "usmadmin");
            string szPath = "Tools/RightsMng/Export/ExportRgt.aspx?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR";
            string szXml;
            // GET the page, post a file name with OK; the answer's body is the download. Cleanup
            // runs right after, before parsing, so a parse failure leaves no rows behind.
            try { szXml = Send(szPath, Form(Send(szPath, null), "txtNombre", "rights", "btnOk", "x")); }
            finally { Execute("SELECT usr_rgt_rgtgroupsdel(@p0)", szGroup); }

            System.Xml.XmlDocument oDoc = new System.Xml.XmlDocument();
            // Anything before the root element is skipped by starting at the first ordinal
            // "<GroupsRgt"; if it were missing, IndexOf would give -1 and Substring would throw.
            oDoc.LoadXml(szXml.Substring(szXml.IndexOf("<GroupsRgt", StringComparison.Ordinal)));
            // XPath on the Id child picks this test's group among every group exported.
            System.Xml.XmlNode oGroup = oDoc.SelectSingleNode("/GroupsRgt/Group[Id='" + szGroup + "']");
            Assert.NotNull(oGroup);
            Assert.Equal("Exported group", oGroup.SelectSingleNode("Description").InnerText);
            Assert.Equal("usmadmin", oGroup.SelectSingleNode("User").InnerText);
            System.Xml.XmlNode oItem = oGroup.SelectSingleNode("Items/Item");
            // The item's five children are read in a fixed order and joined with '|', so one
            // assert checks them all; Value carries the stored ItemDefValue 7 and Type the
            // ItemType 1.
            Assert.Equal("ItemOne|Exported item|7|1|usmadmin", string.Join("|", new[] { "Id", "Description", "Value", "Type", "User" }.Select(n => oItem.SelectSingleNode(n).InnerText)));
        }
    
        /// <summary>The repository root (where sites.sh is), whose site files the pages write.</summary>
        private static string SiteRoot()
        {
            // Walks up from the test assembly's directory until a directory holding sites.sh is
            // found. TrimEnd('/') matters because GetDirectoryName of "/a/b/" is "/a/b", the same
            // directory, while of "/a/b" it is "/a". The loop ends only once the file is found.
            string szRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(szRoot, "sites.sh"))) szRoot = Path.GetDirectoryName(szRoot.TrimEnd('/'));
            return szRoot;
        }

        /// <summary>The name of the row's checkbox in a grid whose first cell shows the profile id.</summary>
        private static string ProfileCheckBox(string pszPage, string pszProfId, string pszCheckBox)
        {
            // The id must follow whitespace and close its cell, then the next cell's span, named
            // after the checkbox column, wraps the input whose name is captured. The ids the tests
            // make are letters and digits, so they go into the pattern without escaping.
            Match oCheck = Regex.Match(pszPage, "\\s" + pszProfId + "</td><td><span name=\"" + pszCheckBox + "\"><input id=\"[^\"]*\" type=\"checkbox\" name=\"([^\"]+)\"");
            Assert.True(oCheck.Success, pszPage);
            return oCheck.Groups[1].Value;
        }

        /// <summary>
        /// The RSS pages write a file in the repository tree, so its bytes are saved before
        /// anything is posted and restored in finally.
        /// </summary>
        [Fact]
        public void RssManager_adds_edits_and_deletes_feeds_and_local_items_in_the_portal_RSS_file()
        {
            string szTag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            string szProfId = "PFR" + szTag;
            // A profile of the test, whose row in the pages' profile grid provides the checkbox
            // ticked for each feed and item.
            Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription) VALUES (@p0, @p1)", szProfId, "Rss " + szTag);
            // The file the pages update, under the repository root SiteRoot finds.
            string szFile = Path.Combine(SiteRoot(), "106_Jalrevik/src/JalrevikPortal/DigitalGate/RSS/FilesDef/RssSource.xml");
            byte[] aBefore = File.ReadAllBytes(szFile);
            string szQuery = "?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR";
            // Reloads the file on each call, so each assert sees what the last post wrote.
            Func<System.Xml.XmlDocument> Rss = () => { System.Xml.XmlDocument oDoc = new System.Xml.XmlDocument(); oDoc.Load(szFile); return oDoc; };
            try
            {
                // A feed (type 1) numbered after the last service, with the profile ticked.
                string szPath = "RSS/AddRss/RssAddNew.aspx" + szQuery + "&TypeId=1";
                string szPage = Send(szPath, null);
                Send(szPath, Form(szPage, "txtRssTitulo", "Feed " + szTag, "txtRssEnlace", "http://127.0.0.1/" + szTag + ".xml",
                    ProfileCheckBox(szPage, szProfId, "chkAddRss"), "on", "btnOk", "x"), null, 302);
                // The new feed is appended as the last RssService of the file.
                System.Xml.XmlNodeList oServices = Rss().SelectNodes("/RssServices/RssService");
                System.Xml.XmlNode oFeed = oServices[oServices.Count - 1];
                string szId = oFeed.SelectSingleNode("Id").InnerText;
                // Its Id is the previous service's plus one, e.g. a file ending with Id 5 gets 6;
                // index Count - 2 needs at least two services in the file.
                Assert.Equal(int.Parse(oServices[oServices.Count - 2].SelectSingleNode("Id").InnerText) + 1, int.Parse(szId));
                // ServiceType 1, the title, the URL and AssignedProfiles holding the ticked
                // profile's id, joined into one string for a single assert.
                Assert.Equal("1|Feed " + szTag + "|http://127.0.0.1/" + szTag + ".xml|" + szProfId, string.Join("|", new[] { "ServiceType", "Title", "Definition/Url", "Definition/AssignedProfiles" }.Select(n => oFeed.SelectSingleNode(n).InnerText)));

                // Listed, then edited through its row's button (RssEdit reads the id from the encrypted query string).
                szPath = "RSS/RssManager.aspx" + szQuery;
                szPage = Send(szPath, null);
                // The row is found by id and title, the next cell is skipped, and the groups
                // capture the delete then edit button names in the order the pattern expects them
                // on the page.
                Match oRow = Regex.Match(szPage, "<td>" + szId + "</td><td>Feed " + szTag + "</td><td>[^<]*</td><td><input type=\"submit\" name=\"([^\"]+btnDeleteOrg)\"[^>]*><input type=\"submit\" name=\"([^\"]+btnEditOrg)\"");
                Assert.True(oRow.Success, szPage);
                // Posting the edit button answers 302; the href in its body, with or without
                // scheme and host, gives the relative URL, HTML-decoded so an &amp; in the query
                // becomes &.
                string szEdit = WebUtility.HtmlDecode(Regex.Match(Send(szPath, Form(szPage, oRow.Groups[2].Value, ""), null, 302), "href=\"(?:http://[^/\"]+)?/([^\"]+)\"").Groups[1].Value);
                // The feed id travels inside XMLQueryString, so the URL is followed as returned
                // rather than built.
                Assert.StartsWith("RSS/EditRss/RssEdit.aspx?XMLQueryString=", szEdit);
                szPage = Send(szEdit, null);
                Send(szEdit, Form(szPage, "txtRssTitulo", "Edited " + szTag, "txtRssEnlace", "http://127.0.0.1/edited.xml",
                    ProfileCheckBox(szPage, szProfId, "chkAddRss"), "on", "btnOk", "x"), null, 302);
                // Looked up by the same Id: the edit must change that service in place, not add
                // another.
                oFeed = Rss().SelectSingleNode("/RssServices/RssService[Id='" + szId + "']");
                Assert.Equal("Edited " + szTag + "|http://127.0.0.1/edited.xml", oFeed.SelectSingleNode("Title").InnerText + "|" + oFeed.SelectSingleNode("Definition/Url").InnerText);

                // A local item (type 0) goes after the last item of the local service.
                szPath = "RSS/AddRss/RssAddNew.aspx" + szQuery + "&TypeId=0";
                szPage = Send(szPath, null);
                // A local item also takes a description, an author and a publication date; the
                // date is free text and appears in the local list exactly as typed.
                Send(szPath, Form(szPage, "txtRssTitulo", "Item " + szTag, "txtRssEnlace", "http://127.0.0.1/item", "txtRssDesc", "Text " + szTag,
                    "txtRssAuthor", "usmadmin", "txtRssPubDate", "Sun, 13 Dec 2026", ProfileCheckBox(szPage, szProfId, "chkAddRss"), "on", "btnOk", "x"), null, 302);
                // The item goes last in the channel of the service whose ServiceType is 0, with
                // AssignedProfiles holding the ticked profile.
                System.Xml.XmlNode oItem = Rss().SelectSingleNode("/RssServices/RssService[ServiceType='0']/Definition/rss/channel/item[last()]");
                Assert.Equal("Item " + szTag + "|Text " + szTag + "|usmadmin|" + szProfId, string.Join("|", new[] { "title", "description", "author", "AssignedProfiles" }.Select(n => oItem.SelectSingleNode(n).InnerText)));

                // The local list (menu item 0) shows it; its delete button removes it, then the feed's removes the feed.
                szPath = "RSS/RssManager.aspx" + szQuery;
                // Switching to the local list is a menu postback: __EVENTTARGET names the menu and
                // __EVENTARGUMENT the item index 0. Because both are given as keys, Form drops the
                // page's own empty copies and only these values are posted.
                szPage = Send(szPath, Form(Send(szPath, null), "__EVENTTARGET", "mnuMain", "__EVENTARGUMENT", "0"));
                oRow = Regex.Match(szPage, "<td>Item " + szTag + "</td><td>Sun, 13 Dec 2026</td><td><input type=\"submit\" name=\"([^\"]+btnDeleteRssLocal)\"");
                Assert.True(oRow.Success, szPage);
                // The answer to the delete no longer lists the item.
                Assert.DoesNotContain("Item " + szTag, Send(szPath, Form(szPage, oRow.Groups[1].Value, "")));
                // A fresh GET shows the feed list again, with the edited title.
                szPage = Send(szPath, null);
                oRow = Regex.Match(szPage, "<td>" + szId + "</td><td>Edited " + szTag + "</td><td>[^<]*</td><td><input type=\"submit\" name=\"([^\"]+btnDeleteOrg)\"");
                // The feed's delete button, matched by its edited title, removes it.
                Send(szPath, Form(szPage, oRow.Groups[1].Value, ""));
                // No trace of the tag is left in the file: the feed, the item and both profile
                // assignments, which carry the tagged profile id, are all gone.
                Assert.DoesNotContain(szTag, File.ReadAllText(szFile));
            }
            finally
            {
                // Writes back the exact bytes read at the start, undoing every change even when an
                // assert failed midway.
                File.WriteAllBytes(szFile, aBefore);
            }
        }
    
        /// <summary>The page's hidden fields and the values given, with one file, as a multipart post (FileUpload).</summary>
        private static string Upload(string pszPath, string pszPage, string pszFileField, string pszFileName, string pszFile, params string[] aValues)
        {
            // A new boundary per call; its random part keeps it from turning up inside a field
            // value.
            string szBoundary = "----h22" + Guid.NewGuid().ToString("N");
            StringBuilder oBody = new StringBuilder();
            // Reuses Form for the hidden fields and pairs, then undoes its URL encoding to write
            // each as a plain form-data part. Splitting at '&' is sound because Form escapes any
            // '&' inside names and values; UrlDecode also turns the '+' that UrlEncode wrote for
            // spaces back into spaces.
            foreach (string szPair in Form(pszPage, aValues).Split('&'))
            {
                // The limit of two keeps any later '=' in the value, though the escaping leaves
                // none.
                string[] aPair = szPair.Split(new[] { '=' }, 2);
                oBody.Append("--" + szBoundary + "\r\nContent-Disposition: form-data; name=\"" + WebUtility.UrlDecode(aPair[0]) + "\"\r\n\r\n" + WebUtility.UrlDecode(aPair[1]) + "\r\n");
            }
            // The file goes last as its own part with its filename and a text/xml type, then the
            // closing boundary with its trailing "--".
            oBody.Append("--" + szBoundary + "\r\nContent-Disposition: form-data; name=\"" + pszFileField + "\"; filename=\"" + pszFileName + "\"\r\nContent-Type: text/xml\r\n\r\n" + pszFile + "\r\n--" + szBoundary + "--\r\n");
            HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(UserManagerSiteFixture.Site + pszPath);
            oRequest.AllowAutoRedirect = false;
            oRequest.Method = "POST";
            oRequest.ContentType = "multipart/form-data; boundary=" + szBoundary;
            byte[] aBody = Encoding.UTF8.GetBytes(oBody.ToString());
            using (Stream oStream = oRequest.GetRequestStream()) oStream.Write(aBody, 0, aBody.Length);
            // Unlike Send, an error status throws here, so any 4xx or 5xx fails the test. The
            // status and Location header come back as one string, e.g. "302
            // /Tools/RightsMng/StartRgt.aspx?...", which callers check with StartsWith; with no
            // Location header only "302 " remains.
            using (HttpWebResponse oResponse = (HttpWebResponse)oRequest.GetResponse())
                return (int)oResponse.StatusCode + " " + oResponse.Headers["Location"];
        }

        /// <summary>A rights group of the test, first in the catalogue's first page (ids sort "00" first), with one default item.</summary>
        private static string NewRightsGroup(string pszItem)
        {
            // "00" plus eight upper-case hex characters, e.g. 00A1B2C3D4.
            string szGroup = "00" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            Execute("INSERT INTO UsrRgtGroups (GrpId, GrpDescription, GrpUsrId) VALUES (@p0, @p1, @p2)", szGroup, "Group " + szGroup, "usmadmin");
            // A null item leaves the group empty; otherwise one item with default value "1" and
            // type "1" is added.
            if (pszItem != null)
                Execute("INSERT INTO UsrRgtItems (GrpId, ItemId, ItemDescription, ItemDefValue, ItemType, ItemUsrId) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                    szGroup, pszItem, "Item " + pszItem, "1", "1", "usmadmin");
            return szGroup;
        }

        [Fact]
        public void ItemRgt_adds_an_item_to_a_rights_group_and_edits_its_description_and_default()
        {
            string szGroup = NewRightsGroup(null);
            // GroupId in the query string points both the add and the edit at this test's group.
            string szQuery = "?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UsrId=usmadmin&GroupId=" + szGroup;
            try
            {
                string szPath = "Tools/RightsMng/Item/ItemRgt.aspx" + szQuery + "&GroupItemAction=itemnew";
                string szPage = Send(szPath, null);
                // The id Item1 is refused: the answer is a page carrying an alert with status 200,
                // not a redirect, and the next post reuses the same first page.
                Assert.Contains("alert(", Send(szPath, Form(szPage, "txtItemId", "Item1", "txtItemDes", "Digits", "btnOk", "x")));
                // chkDefault ticked; a stored item answers 302.
                Send(szPath, Form(szPage, "txtItemId", "ItemNew", "txtItemDes", "New item", "chkDefault", "on", "btnOk", "x"), null, 302);
                // Description, default value, type and user are concatenated by the database so
                // one assert checks the whole row: the ticked box gave ItemDefValue 1.
                Assert.Equal("New item|1|1|usmadmin", Scalar("SELECT ItemDescription || '|' || ItemDefValue || '|' || ItemType || '|' || ItemUsrId FROM UsrRgtItems WHERE GrpId = @p0 AND ItemId = @p1", szGroup, "ItemNew"));

                // StartRgt's edit passes the shown value ("Default" ticks the box); unticked, the item is no default any more.
                szPath = "Tools/RightsMng/Item/ItemRgt.aspx" + szQuery + "&GroupItemAction=itemedit&ItemId=ItemNew&ItemDescription=New+item&ItemValue=Default";
                szPage = Send(szPath, null);
                Assert.Contains("checked=\"checked\"", szPage);
                // chkDefault is left out of the post, which is how a browser sends an unticked
                // box.
                Send(szPath, Form(szPage, "txtItemDes", "Edited item", "btnOk", "x"), null, 302);
                // Description edited and default value now 0.
                Assert.Equal("Edited item|0", Scalar("SELECT ItemDescription || '|' || ItemDefValue FROM UsrRgtItems WHERE GrpId = @p0 AND ItemId = @p1", szGroup, "ItemNew"));
                // Still one item in the group, so the edit updated the row instead of adding a
                // second; ToString keeps the assert independent of the count's integer type.
                Assert.Equal("1", Scalar("SELECT count(*) FROM UsrRgtItems WHERE GrpId = @p0", szGroup).ToString());
            }
            finally
            {
                Execute("SELECT usr_rgt_rgtgroupsdel(@p0)", szGroup);
            }
        }

        [Fact]
        public void StartRgt_lists_a_groups_items_and_deletes_an_item_then_the_group()
        {
            // ItemA is a default item (value "1"); ItemB below is not (value "0").
            string szGroup = NewRightsGroup("ItemA");
            Execute("INSERT INTO UsrRgtItems (GrpId, ItemId, ItemDescription, ItemDefValue, ItemType, ItemUsrId) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                szGroup, "ItemB", "Item ItemB", "0", "1", "usmadmin");
            // This page takes the login as UId rather than UsrId.
            string szPath = "Tools/RightsMng/StartRgt.aspx?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin";
            try
            {
                string szPage = Send(szPath, null);
                // The row is found by the select button's name prefix (grdGroup$ctlNN$) followed
                // by the group's id, description, a skipped cell and the user; it must be on the
                // grid's first page.
                Match oRow = Regex.Match(szPage, "name=\"(grdGroup\\$ctl\\d+\\$)ibtnSelect\"[^>]*/></td><td>" + szGroup + "</td><td>Group " + szGroup + "</td><td>[^<]*</td><td>usmadmin</td>");
                Assert.True(oRow.Success, szPage);
                // The prefix builds the row's other buttons: ibtnSelect, btnAddItem,
                // btnDeleteGroup. An image button is posted as its name plus ".x" and ".y" click
                // coordinates, which is how ASP.NET detects the click; any numbers do.
                string szRow = oRow.Groups[1].Value;

                // The group's select button lists its items (a default value shows as "Default").
                szPage = Send(szPath, Form(szPage, szRow + "ibtnSelect.x", "1", szRow + "ibtnSelect.y", "1"));
                // The grid shows ItemDefValue 1 as "Default" and 0 as "No Default".
                Assert.Contains("<td>ItemA</td><td>Item ItemA</td><td>Default</td>", szPage);
                // ItemB's row ends with its edit then delete buttons; the delete's name is
                // captured.
                Match oItem = Regex.Match(szPage, "<td>ItemB</td><td>Item ItemB</td><td>No Default</td><td>[^<]*</td><td>1</td><td><input type=\"submit\" name=\"[^\"]+btnEditItem\"[^>]*><input type=\"submit\" name=\"([^\"]+btnDeleteItem)\"");
                Assert.True(oItem.Success, szPage);

                // The group's add-item button goes to ItemRgt for the group.
                Assert.Contains("Item/ItemRgt.aspx?XMLQueryString=", Send(szPath, Form(szPage, szRow + "btnAddItem", ""), null, 302));

                // The delete is posted from the item list page, whose view state holds that list.
                szPage = Send(szPath, Form(szPage, oItem.Groups[1].Value, ""));
                Assert.DoesNotContain("<td>ItemB</td>", szPage);
                // string_agg over the remaining rows leaves ItemA alone.
                Assert.Equal("ItemA", Scalar("SELECT string_agg(ItemId, ',') FROM UsrRgtItems WHERE GrpId = @p0", szGroup));

                // The group's delete button, built from the row prefix found on the first page.
                Send(szPath, Form(szPage, szRow + "btnDeleteGroup", ""));
                // Deleting the group removes its remaining items as well.
                Assert.Equal("0", Scalar("SELECT count(*) FROM UsrRgtGroups WHERE GrpId = @p0", szGroup).ToString());
                Assert.Equal("0", Scalar("SELECT count(*) FROM UsrRgtItems WHERE GrpId = @p0", szGroup).ToString());
            }
            finally { Execute("SELECT usr_rgt_rgtgroupsdel(@p0)", szGroup); }
        }

        [Fact]
        public void ImportRgt_adds_the_groups_and_items_of_an_uploaded_XML_to_the_catalogue()
        {
            // A group already in the catalogue with one item, Kept.
            string szGroup = NewRightsGroup("Kept");
            string szPath = "Tools/RightsMng/Import/ImportRgt.aspx?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin";
            // The file as the exports write it: XmlDocument.Save puts an XML declaration before the root.
            string szXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><GroupsRgt><Group><Id>" + szGroup + "</Id><Description>Again</Description><User>other</User><Date /><Items>"
                + "<Item><Id>ItemOne</Id><Description>One</Description><Date /><Value>True</Value><Type>1</Type><User>usmadmin</User></Item>"
                + "<Item><Id>ItemTwo</Id><Description>Two</Description><Date /><Value>1</Value><Type>1</Type><User>usmadmin</User></Item></Items></Group></GroupsRgt>";
            try
            {
                // Option 1 keeps the catalogue (0 would first delete every group); the group stays as it was, its new items come in.
                Assert.StartsWith("302 /Tools/RightsMng/StartRgt.aspx", Upload(szPath, Send(szPath, null), "FlUpXML", "rights.xml", szXml, "rblOption", "1", "btnOk", "x"));
                // The group's description stays as inserted though the file says Again, and the
                // file's User is ignored as well.
                Assert.Equal("Group " + szGroup, Scalar("SELECT GrpDescription FROM UsrRgtGroups WHERE GrpId = @p0", szGroup));
                // Items in id order: the two new ones and Kept. The file's Value True was stored
                // as 1 and Value 1 as 0, while Kept keeps its own 1.
                Assert.Equal("ItemOne:One:1,ItemTwo:Two:0,Kept:Item Kept:1", Scalar("SELECT string_agg(ItemId || ':' || ItemDescription || ':' || ItemDefValue, ',' ORDER BY ItemId) FROM UsrRgtItems WHERE GrpId = @p0", szGroup));
            }
            finally
            {
                Execute("SELECT usr_rgt_rgtgroupsdel(@p0)", szGroup);
            }
        }
    
        /// <summary>The web-settings definition (WebSettings row, UTF-16 bytes) as text.</summary>
        private static string WebSettings()
        {
            // Reads WSDefinition from the first row returned and decodes it as UTF-16 text.
            return Encoding.Unicode.GetString((byte[])Scalar("SELECT WSDefinition FROM WebSettings"));
        }

        /// <summary>An extended-property group id of letters (NewGroup takes no other), sorting first in StartProps' first page.</summary>
        private static string NewPropsGroupId()
        {
            // "AAAA" plus eight letters from the same mod-26 mapping, e.g. hex 'f' (102) gives 102
            // % 26 = 24, 'Y'.
            return "AAAA" + new string(Guid.NewGuid().ToString("N").Substring(0, 8).Select(c => (char)('A' + c % 26)).ToArray());
        }

        [Fact]
        public void NewGroup_and_NewItem_add_and_edit_extended_properties_in_the_catalogue_and_the_web_settings()
        {
            string szGroup = NewPropsGroupId();
            // The definition is saved as raw bytes and written back in finally, since creating and
            // editing the group also changes it.
            byte[] aBefore = (byte[])Scalar("SELECT WSDefinition FROM WebSettings");
            // UsrGroupId and GroupId go with every page; GroupId already names the group being
            // created.
            string szQuery = "?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin&UsrGroupId=usmadmin&GroupId=" + szGroup;
            try
            {
                // Creates the group, then an item Colour with value Blue; each answers 302.
                string szPath = "Tools/AddProps/Groups/NewGroup.aspx" + szQuery + "&GroupItemAction=groupnew";
                Send(szPath, Form(Send(szPath, null), "txtGroupId", szGroup, "txtGroupDes", "Group " + szGroup, "btnOk", "x"), null, 302);
                szPath = "Tools/AddProps/Items/NewItem.aspx" + szQuery + "&GroupItemAction=itemnew";
                Send(szPath, Form(Send(szPath, null), "txtItemId", "Colour", "txtItemDes", "Colour", "txtItemValue", "Blue", "btnOk", "x"), null, 302);

                szPath = "Tools/AddProps/Groups/NewGroup.aspx" + szQuery + "&GroupItemAction=groupedit&GroupDescription=x";
                Send(szPath, Form(Send(szPath, null), "txtGroupDes", "Edited " + szGroup, "btnOk", "x"), null, 302);
                // Item edit takes the current description and value from the query string; the
                // page shows Blue from it.
                szPath = "Tools/AddProps/Items/NewItem.aspx" + szQuery + "&GroupItemAction=itemedit&ItemId=Colour&ItemDescription=Colour&ItemValue=Blue";
                string szPage = Send(szPath, null);
                Assert.Contains("value=\"Blue\"", szPage);
                // New description and value Red.
                Send(szPath, Form(szPage, "txtItemDes", "Main colour", "txtItemValue", "Red", "btnOk", "x"), null, 302);

                // The catalogue rows carry the edits and the login of the query.
                Assert.Equal("Edited " + szGroup + "|usmadmin", Scalar("SELECT GrpDescription || '|' || GrpUsrId FROM ExtGroups WHERE GrpId = @p0", szGroup));
                Assert.Equal("Main colour|Red|usmadmin", Scalar("SELECT ItemDescription || '|' || ItemDefault || '|' || ItemUsrId FROM ExtItems WHERE GrpId = @p0 AND ItemId = 'Colour'", szGroup));
                System.Xml.XmlDocument oDoc = new System.Xml.XmlDocument();
                oDoc.LoadXml(WebSettings());
                // The web settings keep their own copy of the group under AddProps, updated by the
                // same posts.
                System.Xml.XmlNode oGroup = oDoc.SelectSingleNode("/WebSettings/AddProps/Groups/Group[Id='" + szGroup + "']");
                Assert.Equal("Edited " + szGroup, oGroup.SelectSingleNode("Description").InnerText);
                // The item's Default and Value there are both Red after the edit.
                Assert.Equal("Main colour|Red|Red", string.Join("|", new[] { "Description", "Default", "Value" }.Select(n => oGroup.SelectSingleNode("Items/Item[Id='Colour']/" + n).InnerText)));
                // The rest of the definition, such as its languages, survives the rewrite.
                Assert.NotNull(oDoc.SelectSingleNode("/WebSettings/Languages/Language"));
            }
            finally
            {
                Execute("SELECT usr_ext_extgroupsdel(@p0)", szGroup);
                Execute("UPDATE WebSettings SET WSDefinition = @p0", aBefore);
            }
        }

        [Fact]
        public void StartProps_lists_a_groups_items_and_deletes_an_item_then_the_group_from_both_stores()
        {
            string szGroup = NewPropsGroupId();
            // Saved as text: adding and then deleting must leave the definition identical, which
            // the last assert checks.
            string szBefore = WebSettings();
            string szQuery = "?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin&UsrGroupId=usmadmin&GroupId=" + szGroup;
            string szPath = "Tools/AddProps/Groups/NewGroup.aspx" + szQuery + "&GroupItemAction=groupnew";
            Send(szPath, Form(Send(szPath, null), "txtGroupId", szGroup, "txtGroupDes", "Group " + szGroup, "btnOk", "x"), null, 302);
            szPath = "Tools/AddProps/Items/NewItem.aspx" + szQuery + "&GroupItemAction=itemnew";
            // Two items, each with description "<id> text" and value "V<id>", e.g. Colour text and
            // VColour.
            foreach (string szItem in new[] { "Colour", "Size" })
                Send(szPath, Form(Send(szPath, null), "txtItemId", szItem, "txtItemDes", szItem + " text", "txtItemValue", "V" + szItem, "btnOk", "x"), null, 302);

            szPath = "Tools/AddProps/StartProps.aspx" + szQuery;
            string szPage = Send(szPath, null);
            Match oRow = Regex.Match(szPage, "name=\"(grdGroup\\$ctl\\d+\\$)ibtnSelect\"[^>]*/></td><td>" + szGroup + "</td><td>Group " + szGroup + "</td>");
            Assert.True(oRow.Success, szPage);
            string szRow = oRow.Groups[1].Value;
            // Clicks the group's select image button; the answer lists its items.
            szPage = Send(szPath, Form(szPage, szRow + "ibtnSelect.x", "1", szRow + "ibtnSelect.y", "1"));
            Assert.Contains("<td>Colour</td><td>Colour text</td><td>VColour</td>", szPage);
            Match oItem = Regex.Match(szPage, "<td>Size</td><td>Size text</td><td>VSize</td><td><input type=\"submit\" name=\"[^\"]+btnEditItem\"[^>]*><input type=\"submit\" name=\"([^\"]+btnDeleteItem)\"");
            Assert.True(oItem.Success, szPage);

            // Posts Size's delete button from the item list page.
            szPage = Send(szPath, Form(szPage, oItem.Groups[1].Value, ""));
            Assert.DoesNotContain("<td>Size</td>", szPage);
            // Colour alone is left in the catalogue, and Size's description is gone from the web
            // settings too.
            Assert.Equal("Colour", Scalar("SELECT string_agg(ItemId, ',') FROM ExtItems WHERE GrpId = @p0", szGroup));
            Assert.DoesNotContain("Size text", WebSettings());

            // Deleting the group from the same page removes it from both stores.
            Send(szPath, Form(szPage, szRow + "btnDeleteGroup", ""));
            Assert.Equal("0", Scalar("SELECT count(*) FROM ExtGroups WHERE GrpId = @p0", szGroup).ToString());
            // Back to the exact text read before the group was made.
            Assert.Equal(szBefore, WebSettings());
        }

        [Fact]
        public void Export_downloads_the_extended_property_catalogue()
        {
            string szGroup = NewPropsGroupId();
            // Inserted directly, so the export reads the catalogue tables.
            Execute("INSERT INTO ExtGroups (GrpId, GrpDescription, GrpUsrId) VALUES (@p0, @p1, @p2)", szGroup, "Exported", "usmadmin");
            Execute("INSERT INTO ExtItems (GrpId, ItemId, ItemDescription, ItemDefault, ItemType, ItemUsrId) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                szGroup, "Colour", "Colour", "Blue", "1", "usmadmin");
            string szPath = "Tools/AddProps/Export/Export.aspx?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin";
            try
            {
                // GET the export page and post a file name with OK; the body returned is the
                // download.
                string szXml = Send(szPath, Form(Send(szPath, null), "txtNombre", "props", "btnOk", "x"));
                System.Xml.XmlDocument oDoc = new System.Xml.XmlDocument();
                // Parsing starts at the first ordinal "<Groups", skipping anything before the
                // root.
                oDoc.LoadXml(szXml.Substring(szXml.IndexOf("<Groups", StringComparison.Ordinal)));
                System.Xml.XmlNode oGroup = oDoc.SelectSingleNode("/Groups/Group[Id='" + szGroup + "']");
                Assert.Equal("Exported|usmadmin", oGroup.SelectSingleNode("Description").InnerText + "|" + oGroup.SelectSingleNode("User").InnerText);
                // Value in the export carries the stored ItemDefault, Blue.
                Assert.Equal("Colour|Colour|Blue|1|usmadmin", string.Join("|", new[] { "Id", "Description", "Value", "Type", "User" }.Select(n => oGroup.SelectSingleNode("Items/Item/" + n).InnerText)));
            }
            finally
            {
                Execute("SELECT usr_ext_extgroupsdel(@p0)", szGroup);
            }
        }

        [Fact]
        public void Import_adds_the_uploaded_groups_to_the_catalogue_and_the_web_settings()
        {
            string szGroup = NewPropsGroupId();
            byte[] aBefore = (byte[])Scalar("SELECT WSDefinition FROM WebSettings");
            string szPath = "Tools/AddProps/Import/Import.aspx?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin";
            // The uploaded file's name; the finally deletes a file of this name under the site's
            // source folder.
            string szFile = "props" + szGroup + ".xml";
            // The file as the exports write it, with an XML declaration before the root.
            string szXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Groups><Group><Id>" + szGroup + "</Id><Description>Imported</Description><User>usmadmin</User><Date /><Items>"
                + "<Item><Id>Colour</Id><Description>Colour</Description><Date /><Value>Blue</Value><Type>1</Type><User>usmadmin</User></Item></Items></Group></Groups>";
            try
            {
                // Option 1 adds to what is there (0 would first empty the catalogue).
                Assert.StartsWith("302 /Tools/AddProps/StartProps.aspx", Upload(szPath, Send(szPath, null), "FlUpXML", szFile, szXml, "rblOption", "1", "btnOk", "x"));
                // Group and item are in the catalogue as the file gave them.
                Assert.Equal("Imported|usmadmin", Scalar("SELECT GrpDescription || '|' || GrpUsrId FROM ExtGroups WHERE GrpId = @p0", szGroup));
                Assert.Equal("Colour|Blue", Scalar("SELECT ItemDescription || '|' || ItemDefault FROM ExtItems WHERE GrpId = @p0", szGroup));
                System.Xml.XmlDocument oDoc = new System.Xml.XmlDocument();
                oDoc.LoadXml(WebSettings());
                // The web settings also gained the item with value Blue.
                Assert.Equal("Blue", oDoc.SelectSingleNode("/WebSettings/AddProps/Groups/Group[Id='" + szGroup + "']/Items/Item[Id='Colour']/Value").InnerText);
            }
            finally
            {
                Execute("SELECT usr_ext_extgroupsdel(@p0)", szGroup);
                Execute("UPDATE WebSettings SET WSDefinition = @p0", aBefore);
                File.Delete(Path.Combine(SiteRoot(), "106_Jalrevik/src", szFile));
            }
        }
    
        [Fact]
        public void Import_adds_an_item_to_its_stored_group_though_another_group_holds_an_item_of_that_id()
        {
            // Two letter-only groups of the test.
            string szGroupA = NewPropsGroupId(), szGroupB = NewPropsGroupId();
            byte[] aBefore = (byte[])Scalar("SELECT WSDefinition FROM WebSettings");
            string szPath = "Tools/AddProps/Import/Import.aspx?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin";
            // Builds one Group element with one item of the given id and value, in the export's
            // layout.
            Func<string, string, string, string> Group = (szGroup, szItem, szValue) => "<Group><Id>" + szGroup + "</Id><Description>Imported</Description><User>usmadmin</User><Date /><Items>"
                + "<Item><Id>" + szItem + "</Id><Description>" + szItem + "</Description><Date /><Value>" + szValue + "</Value><Type>1</Type><User>usmadmin</User></Item></Items></Group>";
            try
            {
                // First import: group A with Colour = Blue and group B with Size = Big.
                Assert.StartsWith("302 ", Upload(szPath, Send(szPath, null), "FlUpXML", "props" + szGroupA + ".xml",
                    "<Groups>" + Group(szGroupA, "Colour", "Blue") + Group(szGroupB, "Size", "Big") + "</Groups>", "rblOption", "1", "btnOk", "x"));
                // The catalogue takes group B again below; the web settings keep it, so its new item is merged there.
                Execute("SELECT usr_ext_extgroupsdel(@p0)", szGroupB);
                // Second import: B again, with an item Colour, the id A's item already has, whose
                // value Red must land under B.
                Assert.StartsWith("302 ", Upload(szPath, Send(szPath, null), "FlUpXML", "props" + szGroupB + ".xml",
                    "<Groups>" + Group(szGroupB, "Colour", "Red") + "</Groups>", "rblOption", "1", "btnOk", "x"));

                System.Xml.XmlDocument oDoc = new System.Xml.XmlDocument();
                oDoc.LoadXml(WebSettings());
                // Returns null for a missing node, so a failed merge would show as an empty
                // segment, e.g. "Blue|Big|".
                Func<string, string, string> Value = (szGroup, szItem) => oDoc.SelectSingleNode("/WebSettings/AddProps/Groups/Group[Id='" + szGroup + "']/Items/Item[Id='" + szItem + "']/Value")?.InnerText;
                // A keeps Blue, B keeps Big and gains Red.
                Assert.Equal("Blue|Big|Red", Value(szGroupA, "Colour") + "|" + Value(szGroupB, "Size") + "|" + Value(szGroupB, "Colour"));
            }
            finally
            {
                Execute("SELECT usr_ext_extgroupsdel(@p0)", szGroupA);
                Execute("SELECT usr_ext_extgroupsdel(@p0)", szGroupB);
                Execute("UPDATE WebSettings SET WSDefinition = @p0", aBefore);
                File.Delete(Path.Combine(SiteRoot(), "106_Jalrevik/src", "props" + szGroupA + ".xml"));
                File.Delete(Path.Combine(SiteRoot(), "106_Jalrevik/src", "props" + szGroupB + ".xml"));
            }
        }
    
        [Fact]
        public void StartLanguages_lists_the_product_languages_NewLanguajes_adds_one_and_its_delete_removes_it()
        {
            // "Lng" plus eight lower-case letters from the same mod-26 mapping, starting at 'a'.
            string szLanguage = "Lng" + new string(Guid.NewGuid().ToString("N").Substring(0, 8).Select(c => (char)('a' + c % 26)).ToArray());
            byte[] aBefore = (byte[])Scalar("SELECT WSDefinition FROM WebSettings");
            string szQuery = "?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin";
            try
            {
                string szPath = "Tools/Languages/AddNew/NewLanguajes.aspx" + szQuery;
                // Adding a language answers 302.
                Send(szPath, Form(Send(szPath, null), "txtLanguagesDes", szLanguage, "btnOk", "x"), null, 302);
                System.Xml.XmlDocument oDoc = new System.Xml.XmlDocument();
                oDoc.LoadXml(WebSettings());
                // The new language is in the web settings with the login of the query as its User.
                Assert.Equal("usmadmin", oDoc.SelectSingleNode("/WebSettings/Languages/Language[Description='" + szLanguage + "']/User").InnerText);

                // Spanish and English can't be deleted (their buttons are disabled); the new one can.
                szPath = "Tools/Languages/StartLanguages.aspx" + szQuery;
                string szPage = Send(szPath, null);
                // Each delete button asks first, with its language and the count of languages (the last one is refused).
                MatchCollection oButtons = Regex.Matches(szPage, "<td>([^<]+)</td><td>\\s*(<input type=\"submit\"[^>]*>)");
                // At least one row must match, else the loop would check nothing.
                Assert.NotEmpty(oButtons);
                // Each onclick, HTML-decoded, must call ConfirmDeleteLenguage ending with the
                // row's language and the number of rows found, e.g. three languages give "...,
                // 'Spanish', 3);".
                foreach (Match oButton in oButtons)
                    Assert.Matches("^javascript:return ConfirmDeleteLenguage\\(.*'" + Regex.Escape(oButton.Groups[1].Value) + "', " + oButtons.Count + "\\);?$",
                        Regex.Match(WebUtility.HtmlDecode(oButton.Groups[2].Value), "onclick=\"([^\"]*)\"").Groups[1].Value);
                // Spanish's button is rendered disabled.
                Assert.Matches("<td>Spanish</td><td>\\s*<input type=\"submit\" name=\"[^\"]+\" value=\"[^\"]*\"[^>]* disabled=\"disabled\"", szPage);
                Match oRow = Regex.Match(szPage, "<td>" + szLanguage + "</td><td>\\s*<input type=\"submit\" name=\"([^\"]+)\"");
                Assert.True(oRow.Success, szPage);
                // Posting the new language's button removes its row from the answer.
                Assert.DoesNotContain("<td>" + szLanguage + "</td>", Send(szPath, Form(szPage, oRow.Groups[1].Value, "")));
                // It is gone from the web settings while English stays, stored in CDATA.
                Assert.DoesNotContain(szLanguage, WebSettings());
                Assert.Contains("<Description><![CDATA[English]]></Description>", WebSettings());
            }
            finally
            {
                Execute("UPDATE WebSettings SET WSDefinition = @p0", aBefore);
            }
        }

        [Fact]
        public void StartFirstLogin_reads_the_first_login_information_then_stops_at_the_absent_licence_key()
        {
            // Precondition: the licence key is absent from the local machine's registry.
            Assert.Null(Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Jalrevik Technology\\Suite\\Licenses\\SRV4500"));
            // The page answers 500.
            string szPage = Send("Tools/FirstLoguin/StartFirstLogin.aspx?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin", null, null, 500);
            // The error page shows a null reference thrown in Page_Load, and the name
            // Frst_GetAllInfo appears nowhere on it.
            Assert.Contains("Object reference not set", szPage);
            Assert.Contains("at StartFirstLogin.Page_Load", szPage);
            Assert.DoesNotContain("Frst_GetAllInfo", szPage);
        }
    
        [Fact]
        public void ToolsWebSite_writes_the_posted_values_to_UsrSettings_and_the_portal_global_asa()
        {
            // 107 writes the UsrSettings.xml that the service configuration file (registry ConfigFile, service USM) names.
            System.Xml.XmlDocument oConfig = new System.Xml.XmlDocument();
            // The registry value ConfigFile gives the path of an XML file; its USM service entry
            // names the settings file the page writes.
            using (Microsoft.Win32.RegistryKey oKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Jalrevik Technology\\Suite\\Services\\Configuration"))
                oConfig.Load(oKey.GetValue("ConfigFile").ToString());
            // Trim drops whitespace around the path in the element's text.
            string szSettings = oConfig.SelectSingleNode("//Service[SvcId='USM']/Properties/UsrSettingsPath").InnerText.Trim();
            string szGlobalAsa = Path.Combine(SiteRoot(), "106_Jalrevik/src/JalrevikPortal/global.asa");
            // Both files are saved as bytes and restored in finally.
            byte[] aSettings = File.ReadAllBytes(szSettings), aGlobalAsa = File.ReadAllBytes(szGlobalAsa);
            string szPath = "Tools/WebSite/ToolsWebSite.aspx?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin";
            try
            {
                string szPage = Send(szPath, null);
                // The users-count box starts at 10.
                Assert.Contains("value=\"10\" name=\"txtCantUsr\"", szPage);
                // A non-numeric count ("x1") makes the page answer with "ERROR !!!" and leaves the
                // settings file byte for byte as it was.
                Assert.Contains("ERROR !!!", Send(szPath, Form(szPage, "txtCantCnn", "x1", "txtCantInstInbox", "60", "txtCantUsr", "12", "txtCantLots", "130", "btnOk", "x")));
                Assert.Equal(aSettings, File.ReadAllBytes(szSettings));

                // A valid post with two boxes ticked; the page answers with an alert.
                Assert.Contains("alert(", Send(szPath, Form(szPage, "txtCantCnn", "11", "txtCantInstInbox", "60", "txtCantUsr", "12", "txtCantLots", "130",
                    "chkTreeExp", "on", "chkCHeckIE", "on", "btnOk", "x")));
                System.Xml.XmlDocument oSettings = new System.Xml.XmlDocument();
                oSettings.Load(szSettings);
                string[] aKeys = { "CnnMngGridItemsCount", "DGBPInstancesView", "UsrMngGridItemsCount", "DGBPLotsSearchMaxCant", "DGBPInsEjecFncLock",
                    "DGLoginIEVersion", "DGBPTVExpNodes", "DGBPTVPrfShowAll", "DGBpTvPrfFilterOrg" };
                // Expected values in key order: the four numbers typed, then the booleans, where
                // the two ticked boxes account for the two trues and every other flag is false.
                string szExpected = "11|60|12|130|false|true|true|false|false";
                // Each key's value attribute under AppSettings in the settings file.
                Assert.Equal(szExpected, string.Join("|", aKeys.Select(k => oSettings.SelectSingleNode("//AppSettings/add[@key='" + k + "']/@value").Value)));
                string szAsa = File.ReadAllText(szGlobalAsa);
                // global.asa holds lines like Application("Key") = value ' Modificado; the regex
                // takes the value before the marker, and all nine must match the settings file.
                Assert.Equal(szExpected, string.Join("|", aKeys.Select(k => Regex.Match(szAsa, "Application\\(\"" + k + "\"\\) = (\\S+) ' Modificado").Groups[1].Value)));
            }
            finally
            {
                // Restores both files whatever the asserts found.
                File.WriteAllBytes(szSettings, aSettings);
                File.WriteAllBytes(szGlobalAsa, aGlobalAsa);
            }
        }
    
        [Fact]
        public void ToolsLogs_sends_the_administrator_to_the_user_logs()
        {
            // The page only redirects: a 302 whose body points at the user-logs page with an
            // XMLQueryString.
            Assert.Contains("/Users/User/Logs/StartUsrLogs.aspx?XMLQueryString=",
                Send("Tools/Logs/ToolsLogs.aspx?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin", null, null, 302));
        }
    
        [Fact]
        public void Languages_lists_the_profile_languages_through_ProfLanguages_and_the_chosen_one_becomes_the_session_language()
        {
            string szProfId = "PFL" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            // The profile's definition lists Spanish as its default language and English.
            Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition) VALUES (@p0, @p1, @p2)", szProfId, "Languages",
                Encoding.Unicode.GetBytes("<ProfDefinition><Properties><ProfId>" + szProfId + "</ProfId></Properties><Languages>"
                    + "<Language><Description>Spanish</Description><Default>1</Default></Language><Language><Description>English</Description><Default>0</Default></Language>"
                    + "</Languages></ProfDefinition>"));
            // One token and one cookie container for the whole flow, so the language chosen stays
            // in the session the other pages read.
            string szToken = NewToken();
            CookieContainer oCookies = new CookieContainer();
            string szTools = "Tools/Tools.aspx?GUID=" + szToken + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin";
            // Before any choice the tools page isn't in Spanish: "Sitio web" is absent.
            Assert.DoesNotContain("Sitio web", Send(szTools, null, oCookies));

            // PId is the new profile here, so the list shows its languages.
            string szPath = "Languages/Languages.aspx?GUID=" + szToken + "&PId=" + szProfId + "&ToolId=USR&UId=usmadmin";
            string szPage = Send(szPath, null, oCookies);
            Assert.Contains("<td>English</td>", szPage);
            Match oRow = Regex.Match(szPage, "<td>Spanish</td><td><input type=\"submit\" name=\"([^\"]+)\"");
            Assert.True(oRow.Success, szPage);
            // Choosing Spanish answers 302.
            Send(szPath, Form(szPage, oRow.Groups[1].Value, ""), oCookies, 302);

            // The session's language (Session["Lng"]) now translates the other pages.
            Assert.Contains("Sitio web", Send(szTools, null, oCookies));
        }

        /// <summary>
        /// NewGroup's captions and its refusal's alert come from its language files (070): English by default,
        /// Spanish once Languages.aspx made Spanish the session's language.
        /// </summary>
        [Fact]
        public void NewGroup_shows_its_captions_and_refusal_in_English_then_in_Spanish_once_chosen()
        {
            // The profile's definition lists Spanish only.
            string szProfId = "PFC" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition) VALUES (@p0, @p1, @p2)", szProfId, "Captions",
                Encoding.Unicode.GetBytes("<ProfDefinition><Properties><ProfId>" + szProfId + "</ProfId></Properties><Languages>"
                    + "<Language><Description>Spanish</Description><Default>1</Default></Language></Languages></ProfDefinition>"));
            string szQuery = "?GUID=" + NewToken() + "&PId=" + szProfId + "&ToolId=USR&UId=usmadmin";
            // NewGroup for adding, run as the new profile.
            string szPath = "Tools/AddProps/Groups/NewGroup.aspx" + szQuery + "&UsrGroupId=usmadmin&GroupItemAction=groupnew";
            CookieContainer oCookies = new CookieContainer();
            try
            {
                string szPage = Send(szPath, null, oCookies);
                // The captions start in English.
                Assert.Contains(">Group id</span>", szPage);
                Assert.Contains("name=\"btnOk\" value=\"OK\"", szPage);
                // An id of digits is refused as a used one is: no row written.
                Assert.Contains("alert(\"The group id is invalid or in use, or the description is empty !!\");",
                    Send(szPath, Form(szPage, "txtGroupId", "1", "txtGroupDes", "x", "btnOk", "x"), oCookies));

                string szLanguages = "Languages/Languages.aspx" + szQuery;
                string szList = Send(szLanguages, null, oCookies);
                // Choosing Spanish through Languages.aspx in the same session answers 302.
                Send(szLanguages, Form(szList, Regex.Match(szList, "<td>Spanish</td><td><input type=\"submit\" name=\"([^\"]+)\"").Groups[1].Value, ""), oCookies, 302);

                // The same page, fetched again, shows its captions and the refusal's alert in
                // Spanish.
                szPage = Send(szPath, null, oCookies);
                Assert.Contains(">Id del grupo</span>", szPage);
                Assert.Contains("name=\"btnOk\" value=\"Aceptar\"", szPage);
                Assert.Contains("alert(\"El id del grupo no es válido o ya existe, o la descripción está vacía !!\");",
                    Send(szPath, Form(szPage, "txtGroupId", "1", "txtGroupDes", "x", "btnOk", "x"), oCookies));
            }
            finally { Execute("DELETE FROM UsrProfDefinition WHERE ProfId = @p0", szProfId); }
        }
    
        /// <summary>A service window of the test in the catalogue, with its definition as UsrSettings.xml gives the default.</summary>
        private static int NewServiceWindow(string pszDescription)
        {
            // Ids from 700000000 to 799999998, since Random.Next(99999999) returns 0 to 99999998.
            int iSvcWndId = 700000000 + new Random().Next(99999999);
            // Type WEB, with a definition holding the fields the web-site and extended-properties
            // tabs edit later; AddQueryString starts at 0.
            Execute("INSERT INTO UsrSvcWndDefinition (SvcWndId, SvcWndDescription, SvcWndType, SvcWndDefinition) VALUES (@p0, @p1, 'WEB', @p2)", iSvcWndId, pszDescription,
                Encoding.Unicode.GetBytes("<SvcWndDefinition><SvcWndId>" + iSvcWndId + "</SvcWndId><SvcWndDescription>" + pszDescription + "</SvcWndDescription><Title>Title</Title>"
                    + "<AccessKey>W</AccessKey><Image>win.gif</Image><ToolBarType>1</ToolBarType><AddQueryString>0</AddQueryString></SvcWndDefinition>"));
            return iSvcWndId;
        }

        [Fact]
        public void ServicesWindows_lists_and_filters_the_catalogue_and_its_edit_button_opens_EditSvcWnd()
        {
            string szTag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            int iSvcWndA = NewServiceWindow("Alpha " + szTag), iSvcWndB = NewServiceWindow("Beta " + szTag);
            string szPath = "ServicesWindows/ServicesWindows.aspx?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin";
            // Filtering by the tag in the description lists both windows.
            string szPage = Send(szPath, Form(Send(szPath, null), "txtSrvWndId", "", "txtSrvWndDescription", szTag, "btnAplicarFiltro", "x"));
            Assert.Contains("Alpha " + szTag, szPage);
            Assert.Contains("Beta " + szTag, szPage);

            // Filtering by B's id leaves A out.
            szPage = Send(szPath, Form(szPage, "txtSrvWndId", iSvcWndB.ToString(), "txtSrvWndDescription", "", "btnAplicarFiltro", "x"));
            Assert.DoesNotContain("Alpha " + szTag, szPage);
            // Singleline lets .*? run across lines from B's id, type and description cells to its
            // edit button, whose name is captured.
            Match oRow = Regex.Match(szPage, "\\s" + iSvcWndB + "</td><td>WEB</td><td>Beta " + szTag + "</td>.*?name=\"([^\"]+btnEditSrvWnd)\"", RegexOptions.Singleline);
            Assert.True(oRow.Success, szPage);
            // Posting the edit with the filter kept answers 302; the href in its body,
            // HTML-decoded, is the edit URL.
            string szEdit = WebUtility.HtmlDecode(Regex.Match(Send(szPath, Form(szPage, "txtSrvWndId", iSvcWndB.ToString(), "txtSrvWndDescription", "", oRow.Groups[1].Value, ""), null, 302),
                "href=\"(?:http://[^/\"]+)?/([^\"]+)\"").Groups[1].Value);
            Assert.StartsWith("ServicesWindows/ServiceWindow/EditSvcWnd.aspx?XMLQueryString=", szEdit);

            // EditSvcWnd reads the window (SrvWndGetOne) and lists its three tabs.
            szPage = Send(szEdit, null);
            // Each of the three tabs is linked with its own XMLQueryString.
            foreach (string szTab in new[] { "Definition/SvcWndDefinition.aspx", "WebSite/ServiceWindowWebSite.aspx", "ExtendedProperties/SvcExtendedProperties.aspx" })
                Assert.Contains("href=\"" + szTab + "?XMLQueryString=", szPage);
        }

        [Fact]
        public void The_service_window_tabs_show_the_window_EditSvcWnd_read_and_save_its_web_site_and_extended_properties()
        {
            int iSvcWndId = NewServiceWindow("Window");
            // SvcWndId goes with every page of the window.
            string szQuery = "?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin&SvcWndId=" + iSvcWndId;
            CookieContainer oCookies = new CookieContainer();
            // EditSvcWnd is opened first with the shared cookies; the tabs below show the window
            // it read.
            Send("ServicesWindows/ServiceWindow/EditSvcWnd.aspx" + szQuery, null, oCookies);

            string szPage = Send("ServicesWindows/ServiceWindow/Definition/SvcWndDefinition.aspx" + szQuery, null, oCookies);
            Assert.Contains("value=\"" + iSvcWndId + "\"", szPage);
            Assert.Contains("value=\"Window\"", szPage);

            string szPath = "ServicesWindows/ServiceWindow/WebSite/ServiceWindowWebSite.aspx" + szQuery;
            szPage = Send(szPath, null, oCookies);
            Assert.Contains("value=\"win.gif\"", szPage);
            // New description, title, access key, image and toolbar type 2 from the web-site tab.
            Send(szPath, Form(szPage, "txtDescripcion", "Edited", "txtTitulo", "New title", "txtAcceso", "K", "txtImagen", "new.gif", "ddlType", "2", "btnOk", "x"), oCookies);
            szPath = "ServicesWindows/ServiceWindow/ExtendedProperties/SvcExtendedProperties.aspx" + szQuery;
            // chkAddQs ticked on the extended-properties tab.
            Send(szPath, Form(Send(szPath, null, oCookies), "chkAddQs", "on", "btnOk", "x"), oCookies);

            Assert.Equal("Edited", Scalar("SELECT SvcWndDescription FROM UsrSvcWndDefinition WHERE SvcWndId = @p0", iSvcWndId));
            System.Xml.XmlDocument oDoc = new System.Xml.XmlDocument();
            oDoc.LoadXml(Encoding.Unicode.GetString((byte[])Scalar("SELECT SvcWndDefinition FROM UsrSvcWndDefinition WHERE SvcWndId = @p0", iSvcWndId)));
            // Every definition field reflects the two tabs: the web-site values and AddQueryString
            // 1.
            Assert.Equal("Edited|New title|K|new.gif|2|1", string.Join("|", new[] { "SvcWndDescription", "Title", "AccessKey", "Image", "ToolBarType", "AddQueryString" }
                .Select(n => oDoc.SelectSingleNode("/SvcWndDefinition/" + n).InnerText)));
        }
    
        [Fact]
        public void The_languages_tab_lists_the_product_languages_ticks_the_profiles_and_stores_the_ticked_ones()
        {
            string szProfId = "PFG" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition) VALUES (@p0, @p1, @p2)", szProfId, "Languages",
                Encoding.Unicode.GetBytes("<ProfDefinition><Properties><ProfId>" + szProfId + "</ProfId></Properties><Languages>"
                    + "<Language><Description>English</Description><Default>1</Default></Language></Languages></ProfDefinition>"));
            string szQuery = "?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin";
            CookieContainer oCookies = new CookieContainer();
            // EditProf puts the profile in the session and answers 500.
            Send("Profiles/Profile/EditProf.aspx" + szQuery + "&ProfId=" + szProfId, null, oCookies, 500);

            // The web settings' languages (109 LngGetAllNode), the profile's own ticked.
            string szPath = "Profiles/Profile/ProfLanguages/ProfLanguages.aspx" + szQuery;
            string szPage = Send(szPath, null, oCookies);
            // Spanish is listed unticked, English ticked from the profile's definition; the
            // languageId attribute names each box.
            Match oSpanish = Regex.Match(szPage, " Spanish</td><td><input name=\"([^\"]+chkAssign)\"[^>]*languageId=\"Spanish\" />");
            Match oEnglish = Regex.Match(szPage, " English</td><td><input name=\"([^\"]+chkAssign)\"[^>]*languageId=\"English\" checked=\"checked\" />");
            Assert.True(oSpanish.Success && oEnglish.Success, szPage);

            // Both boxes ticked and posted.
            Send(szPath, Form(szPage, oSpanish.Groups[1].Value, "on", oEnglish.Groups[1].Value, "on", "btnOk", "x"), oCookies);
            System.Xml.XmlDocument oDoc = new System.Xml.XmlDocument();
            oDoc.LoadXml(Encoding.Unicode.GetString((byte[])Scalar("SELECT ProfDefinition FROM UsrProfDefinition WHERE ProfId = @p0", szProfId)));
            // Both languages stored, each with Default 0, though English was 1 before.
            Assert.Equal("Spanish:0,English:0", string.Join(",", oDoc.SelectNodes("/ProfDefinition/Languages/Language").Cast<System.Xml.XmlNode>()
                .Select(n => n.SelectSingleNode("Description").InnerText + ":" + n.SelectSingleNode("Default").InnerText)));
        }

        [Fact]
        public void The_extended_properties_tab_opened_in_profile_mode_lists_the_values_of_the_profile_in_the_session()
        {
            // The group id reuses the profile's tag: GRX plus the same eight characters.
            string szProfId = "PFX" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper(), szGrpId = "GRX" + szProfId.Substring(3);
            Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription) VALUES (@p0, 'Props')", szProfId);
            // A group, an item with default def, and the profile's own value red for it.
            Execute("INSERT INTO ExtGroups (GrpId, GrpDescription) VALUES (@p0, 'g'); INSERT INTO ExtItems (GrpId, ItemId, ItemDescription, ItemDefault) VALUES (@p0, 'ITEM1', 'i', 'def');"
                + " INSERT INTO PrfAddProps (ProfId, GrpId, ItemId, ItemValue) VALUES (@p1, @p0, 'ITEM1', 'red')", szGrpId, szProfId);
            string szQuery = "?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin";
            CookieContainer oCookies = new CookieContainer();
            Send("Profiles/Profile/EditProf.aspx" + szQuery + "&ProfId=" + szProfId, null, oCookies, 500);
            string szPath = "Profiles/Profile/ProfAddProps/ProfAddProps.aspx" + szQuery;
            // The tab shows the profile's value, not the item's default.
            Assert.Contains("value=\"red\"", Send(szPath, null, oCookies));

            // ModeEdit drops the profile EditProf put in the session; the tab reads the profile id kept in the session before listing.
            Assert.Contains("value=\"red\"", Send(szPath + "&ModeEdit=Profile", null, oCookies));
            // Removes the property rows; the profile row stays.
            Execute("DELETE FROM PrfAddProps WHERE GrpId = @p0; DELETE FROM ExtItems WHERE GrpId = @p0; DELETE FROM ExtGroups WHERE GrpId = @p0", szGrpId);
        }

        [Fact]
        public void ProfOrgChartImage_draws_the_positions_as_a_JPEG_chart_from_the_last_root()
        {
            // Every row of the test starts with szRoot, which the LIKE cleanup relies on.
            string szRoot = "ZZZ" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            string szPath = "Profiles/Profile/ProfOrgChartImage.aspx?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin";
            // Fetches the chart and checks that both the Content-Type and the decoded image format
            // are JPEG.
            Func<System.Drawing.Image> Chart = () =>
            {
                HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(UserManagerSiteFixture.Site + szPath);
                using (HttpWebResponse oResponse = (HttpWebResponse)oRequest.GetResponse())
                using (MemoryStream oStream = new MemoryStream())
                {
                    Assert.Equal("image/jpeg", oResponse.ContentType);
                    oResponse.GetResponseStream().CopyTo(oStream);
                    // The body is copied into memory and rewound so Image.FromStream reads it from
                    // the start.
                    oStream.Position = 0;
                    System.Drawing.Image oImage = System.Drawing.Image.FromStream(oStream);
                    Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, oImage.RawFormat.Guid);
                    return oImage;
                }
            };
            try
            {
                // A root position alone, with an empty ProfParent.
                Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfIsPosition, ProfParent) VALUES (@p0, 'Root', 1, '')", szRoot);
                int iAlone = Chart().Width;
                // Two child positions under the root.
                Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfIsPosition, ProfParent) VALUES (@p0, 'Child A', 1, @p1), (@p2, 'Child B', 1, @p1)",
                    szRoot + "A", szRoot, szRoot + "B");
                System.Drawing.Image oChart = Chart();
                // With the children the chart gets wider than the lone root's and wider than it is
                // tall.
                Assert.True(oChart.Width > iAlone && oChart.Width > oChart.Height, oChart.Width + "x" + oChart.Height + " against " + iAlone);
            }
            finally
            {
                Execute("DELETE FROM UsrProfDefinition WHERE ProfId LIKE @p0", szRoot + "%");
            }
        }
    
        [Fact]
        public void The_profile_Validate_pages_answer_from_the_profile_users_default_profiles_and_process_menus()
        {
            string szTag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            string szProfId = "PFV" + szTag, szOrg = "ORG" + szTag, szUo1 = "UOA" + szTag, szUo2 = "UOB" + szTag;
            // usr1 in unit A with OrgDefault 1, usr2 in unit B with OrgDefault 0.
            Execute("INSERT INTO UsrOrgUoProfUsers (OrgId, UoId, ProfId, UsrId, OrgDefault) VALUES (@p0, @p1, @p2, 'usr1', 1), (@p0, @p3, @p2, 'usr2', 0)", szOrg, szUo1, szProfId, szUo2);
            // A process profile row in unit A only.
            Execute("INSERT INTO BprProfiles (OrgId, UoId, PngId, PrfId, VersionId) VALUES (@p0, @p1, 1, @p2, 1)", szOrg, szUo1, szProfId);
            // Starts with '&' because each page path below brings its own '?'.
            string szQuery = "&GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR";
            // Fetches a Validate page for the organization, a unit (which may carry extra query
            // pairs) and the profile, and returns its body.
            Func<string, string, string> Answer = (pszPage, pszUo) =>
                Send("Profiles/Profile/" + pszPage + ".aspx?OrgId=" + szOrg + "&UoId=" + pszUo + "&ProfId=" + szProfId + szQuery, null);

            // Any assignment of the profile answers True; an unknown id, prefixed with X, answers
            // False.
            Assert.Equal("True", Send("Profiles/ValidateIsAssigned.aspx?ProfId=" + szProfId + szQuery, null));
            Assert.Equal("False", Send("Profiles/ValidateIsAssigned.aspx?ProfId=X" + szProfId + szQuery, null));
            // Users hold the profile in unit B, so True; an unknown unit gives False.
            Assert.Equal("True|False", Answer("AssignedUos/ValidateUsersAssigned", szUo2) + "|" + Answer("AssignedUos/ValidateUsersAssigned", "X" + szUo2));
            // A process uses the profile in unit A but not in B.
            Assert.Equal("True|False", Answer("AssignedUos/ValidateProcessAssigned", szUo1) + "|" + Answer("AssignedUos/ValidateProcessAssigned", szUo2));
            // Unit A's assignment is the default one, B's isn't.
            Assert.Equal("True|False", Answer("AssignedUos/ValidateOrgUoIsInDefaultProfile", szUo1) + "|" + Answer("AssignedUos/ValidateOrgUoIsInDefaultProfile", szUo2));
            // usr1's profile in A is a default one, usr2's in B isn't.
            Assert.Equal("True|False", Answer("AssignedProfUsers/ValidateUserIsInDefaultProfile", szUo1 + "&UsrId=usr1") + "|"
                + Answer("AssignedProfUsers/ValidateUserIsInDefaultProfile", szUo2 + "&UsrId=usr2"));
        }

        [Fact]
        public void ValidateDataBaseIsCorrect_answers_True_as_138_reads_no_Validate_back()
        {
            string szProfId = "PFW" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            // The Validate column holds the plain text "1|<profile>|usr1".
            Execute("INSERT INTO VtlVerticalProfUsers (VerticalId, ProfId, UsrId, Validate) VALUES (1, @p0, 'usr1', @p1)", szProfId, "1|" + szProfId + "|usr1");
            try
            {
                // The page answers True.
                Assert.Equal("True", Send("Profiles/Profile/AssignedProfUsers/ValidateDataBaseIsCorrect.aspx?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR", null));
            }
            finally
            {
                Execute("DELETE FROM VtlVerticalProfUsers WHERE ProfId = @p0", szProfId);
            }
        }
    
        [Fact]
        public void The_Org_UO_tab_assigns_and_unassigns_pairs_through_096_with_the_analytics_copy_then_stops_at_the_licence_file()
        {
            string szTag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            // "00O" starts the organization id.
            string szProfId = "PFU" + szTag, szOrg = "00O" + szTag, szUoA = "UA" + szTag, szUoB = "UB" + szTag;
            Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition) VALUES (@p0, @p1, @p2)", szProfId, "Units",
                Encoding.Unicode.GetBytes("<ProfDefinition><Properties><ProfId>" + szProfId + "</ProfId></Properties><Languages /></ProfDefinition>"));
            Execute("INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES (@p0, @p1)", szOrg, "Org " + szTag);
            Execute("INSERT INTO UsrUoDefinition (UoId, UoDescription) VALUES (@p0, 'Unit A'), (@p1, 'Unit B')", szUoA, szUoB);
            Execute("INSERT INTO UsrOrgUos (OrgId, UoId) VALUES (@p0, @p1), (@p0, @p2)", szOrg, szUoA, szUoB);
            // Unit A assigned to the profile, default and active.
            Execute("INSERT INTO UsrOrgUoProf (OrgId, UoId, ProfId, OrgDefault, Activo) VALUES (@p0, @p1, @p2, 1, true)", szOrg, szUoA, szProfId);
            // An active analytics user row for that assignment.
            Execute("INSERT INTO jalrevikanalyze.Users (UsrId, PrfId, UoId, OrgId, Activo) VALUES ('usr1', @p0, @p1, @p2, true)", szProfId, szUoA, szOrg);
            string szQuery = "?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin";
            CookieContainer oCookies = new CookieContainer();
            // EditProf puts the profile in the session and answers 500.
            Send("Profiles/Profile/EditProf.aspx" + szQuery + "&ProfId=" + szProfId, null, oCookies, 500);

            // Unit A is listed as assigned (ticked), unit B as unassigned; B is ticked and A unticked.
            string szPath = "Profiles/Profile/AssignedUos/AssignedUos.aspx" + szQuery;
            string szPage = Send(szPath, null, oCookies);
            // A appears in the assigned grid, its box keyed by orgIdUoId "<org>-<unit>".
            Assert.Matches("<input name=\"gridAssignedOrg\\$[^\"]+chkUo\"[^>]*orgIdUoId=\"" + szOrg + "-" + szUoA + "\"", szPage);
            Match oUoB = Regex.Match(szPage, "<input name=\"(gridUnAssignedOrg\\$[^\"]+chkUo)\"[^>]*orgIdUoId=\"" + szOrg + "-" + szUoB + "\"");
            Assert.True(oUoB.Success, szPage);

            // The pairs are stored (A and its analytics rows inactive, B active), then the page stops at SRV4500.bin.
            szPage = Send(szPath, Form(szPage, oUoB.Groups[1].Value, "on", "btnOk1", "x"), oCookies, 500);
            // The 500 comes from the OK handler, after the pairs were stored.
            Assert.Contains("SRV4500", szPage);
            Assert.Contains("at Profiles_Profile_AssignedUos_AssignedUos.btnOk_Click", szPage);
            // Rows in unit order: A inactive, B active.
            Assert.Equal(szUoA + ":False," + szUoB + ":True", Scalar("SELECT string_agg(UoId || ':' || CASE WHEN Activo THEN 'True' ELSE 'False' END, ',' ORDER BY UoId) FROM UsrOrgUoProf WHERE ProfId = @p0", szProfId));
            // The analytics copy of A's assignment is deactivated too.
            Assert.Equal(false, Scalar("SELECT Activo FROM jalrevikanalyze.Users WHERE PrfId = @p0", szProfId));
        }

        /// <summary>
        /// The Org/UO tab shows the profile's pairs ticked: entered with the login's encrypted block and
        /// posted unchanged, as a browser sends it, it leaves the profile's rows as they were, then stops at the licence file.
        /// </summary>
        [Fact]
        public void The_Org_UO_tab_posted_unchanged_leaves_the_profiles_pairs_as_they_were()
        {
            string szTag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            string szProfId = "PFK" + szTag, szOrg = "OK" + szTag, szUoA = "KA" + szTag, szUoB = "KB" + szTag;
            Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition) VALUES (@p0, 'Unchanged', @p1)", szProfId,
                Encoding.Unicode.GetBytes("<ProfDefinition><Properties><ProfId>" + szProfId + "</ProfId></Properties><Languages /></ProfDefinition>"));
            Execute("INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES (@p0, 'Org')", szOrg);
            Execute("INSERT INTO UsrUoDefinition (UoId, UoDescription) VALUES (@p0, 'Unit A'), (@p1, 'Unit B')", szUoA, szUoB);
            Execute("INSERT INTO UsrOrgUos (OrgId, UoId) VALUES (@p0, @p1), (@p0, @p2)", szOrg, szUoA, szUoB);
            // Both units assigned and active, A being the default.
            Execute("INSERT INTO UsrOrgUoProf (OrgId, UoId, ProfId, OrgDefault, Activo) VALUES (@p0, @p1, @p3, 1, true), (@p0, @p2, @p3, 0, true)", szOrg, szUoA, szUoB, szProfId);
            // Unit, default and active flag of every row, in unit order, so before and after
            // compare as one string.
            const string szRows = "SELECT string_agg(UoId || ':' || OrgDefault || ':' || Activo, ',' ORDER BY UoId) FROM UsrOrgUoProf WHERE ProfId = @p0";
            object oBefore = Scalar(szRows, szProfId);
            // The query string built by the portal entry helper for this login, profile and ProfId
            // pair, used whole for every page instead of a GUID token query.
            string szQuery = Enterprise.Tests.DigitalGate.PortalSite.Entry("usmadmin", "pwd1", "NONE", "NONE", "SUPERADMIN", "ProfId", szProfId);
            CookieContainer oCookies = new CookieContainer();
            try
            {
                // EditProf answers 500 after storing the profile in the session.
                Send("Profiles/Profile/EditProf.aspx" + szQuery, null, oCookies, 500);
                string szPath = "Profiles/Profile/AssignedUos/AssignedUos.aspx" + szQuery;
                string szPage = Send(szPath, null, oCookies);

                // What a browser posts: the named ticked boxes and radio buttons, and the button pressed.
                List<string> lstPost = new List<string>();
                // Each input marked checked goes with its value attribute, or "on" when it has
                // none, as a browser posts ticked boxes and radio buttons.
                foreach (Match oTicked in Regex.Matches(szPage, "<input [^>]*name=\"([^\"]+)\"[^>]*checked=\"checked\"[^>]*>"))
                {
                    Match oValue = Regex.Match(oTicked.Value, "value=\"([^\"]*)\"");
                    lstPost.AddRange(new[] { oTicked.Groups[1].Value, oValue.Success ? oValue.Groups[1].Value : "on" });
                }
                // The button pressed.
                lstPost.AddRange(new[] { "btnOk1", "x" });
                Assert.Contains("SRV4500", Send(szPath, Form(szPage, lstPost.ToArray()), oCookies, 500));
                // The rows are exactly as before the post.
                Assert.Equal(oBefore, Scalar(szRows, szProfId));
            }
            finally
            {
                // Removes every row the test made.
                Execute("DELETE FROM UsrOrgUoProf WHERE ProfId = @p0; DELETE FROM UsrOrgUos WHERE OrgId = @p1; DELETE FROM UsrUoDefinition WHERE UoId IN (@p2, @p3);"
                    + " DELETE FROM UsrOrgDefinition WHERE OrgId = @p1; DELETE FROM UsrProfDefinition WHERE ProfId = @p0", szProfId, szOrg, szUoA, szUoB);
            }
        }

        /// <summary>A profile holding unit 1 of organizations A and B (FA/FB + tag), not unit 2; EditProf has put it in the session.</summary>
        private static string[] OrgUoTab(string pszPId, string pszLogin, CookieContainer oCookies)
        {
            string szTag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            string szProfId = "PFF" + szTag, szOrgA = "FA" + szTag, szOrgB = "FB" + szTag;
            Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition) VALUES (@p0, 'Filters', @p1)", szProfId,
                Encoding.Unicode.GetBytes("<ProfDefinition><Properties><ProfId>" + szProfId + "</ProfId></Properties><Languages /></ProfDefinition>"));
            Execute("INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES (@p0, 'Org A'), (@p1, 'Org B')", szOrgA, szOrgB);
            Execute("INSERT INTO UsrUoDefinition (UoId, UoDescription) VALUES (@p0, 'Unit 1'), (@p1, 'Unit 2')", "U1" + szTag, "U2" + szTag);
            // Both units belong to both organizations.
            Execute("INSERT INTO UsrOrgUos (OrgId, UoId) VALUES (@p0, @p2), (@p0, @p3), (@p1, @p2), (@p1, @p3)", szOrgA, szOrgB, "U1" + szTag, "U2" + szTag);
            // Unit 1 assigned in A (default) and in B; unit 2 in neither.
            Execute("INSERT INTO UsrOrgUoProf (OrgId, UoId, ProfId, OrgDefault, Activo) VALUES (@p0, @p2, @p3, 1, true), (@p1, @p2, @p3, 0, true)",
                szOrgA, szOrgB, "U1" + szTag, szProfId);
            // The login holds a profile in organization A only.
            Execute("INSERT INTO UsrOrgUoProfUsers (OrgId, UoId, ProfId, UsrId) VALUES (@p0, @p1, @p2, @p3)", szOrgA, "U1" + szTag, szProfId, pszLogin);
            // PId and UId are the caller's profile and login.
            string szQuery = "?GUID=" + NewToken() + "&PId=" + pszPId + "&ToolId=USR&UId=" + pszLogin;
            Send("Profiles/Profile/EditProf.aspx" + szQuery + "&ProfId=" + szProfId, null, oCookies, 500);
            // The tab's path and the tag, from which callers rebuild pair keys, e.g. FA+tag-U2+tag
            // for A's unit 2.
            return new[] { "Profiles/Profile/AssignedUos/AssignedUos.aspx" + szQuery, szTag };
        }

        private static bool Listed(string pszPage, string pszGrid, string pszOrgUo)
        {
            // True when the grid's checkbox for the "<org>-<unit>" pair is on the page; pszGrid
            // picks the assigned or unassigned grid.
            return Regex.IsMatch(pszPage, "<input name=\"" + pszGrid + "\\$[^\"]+chkUo\"[^>]*orgIdUoId=\"" + pszOrgUo + "\"");
        }

        [Fact]
        public void The_Org_UO_tabs_filters_list_the_pairs_of_the_organizations_matching_the_id_typed()
        {
            CookieContainer oCookies = new CookieContainer();
            string[] aTab = OrgUoTab("SUPERADMIN", "usmadmin", oCookies);
            string szTag = aTab[1];
            string szPage = Send(aTab[0], null, oCookies);

            // The unassigned filter by A's id lists A's unit 2 but not B's.
            szPage = Send(aTab[0], Form(szPage, "txtOrgIdUnAssigned", "FA" + szTag, "btnAplicarFiltroUnAssigned", "x"), oCookies);
            Assert.True(Listed(szPage, "gridUnAssignedOrg", "FA" + szTag + "-U2" + szTag), szPage);
            Assert.False(Listed(szPage, "gridUnAssignedOrg", "FB" + szTag + "-U2" + szTag));

            // The assigned filter by B's id lists B's unit 1 but not A's.
            szPage = Send(aTab[0], Form(szPage, "txtOrgIdAssigned", "FB" + szTag, "btnAplicarFiltroAssigned", "x"), oCookies);
            Assert.True(Listed(szPage, "gridAssignedOrg", "FB" + szTag + "-U1" + szTag), szPage);
            Assert.False(Listed(szPage, "gridAssignedOrg", "FA" + szTag + "-U1" + szTag));
        }

        [Fact]
        public void The_Org_UO_tab_shows_a_login_other_than_SUPERADMIN_only_the_organizations_it_holds_a_profile_in()
        {
            CookieContainer oCookies = new CookieContainer();
            string szLogin = "usf" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The login's profile may open the tab (USRSEC/PrfOrgs).
            Execute("INSERT INTO UsrPrfRgtItems (PrfId, GrpId, ItemId, ItemDefValue, ItemType) VALUES (@p0, 'USRSEC', 'PrfOrgs', '1', '0')", szLogin.ToUpper());
            // The login's profile id is its upper-cased name, matching the right granted above.
            string[] aTab = OrgUoTab(szLogin.ToUpper(), szLogin, oCookies);
            string szTag = aTab[1];

            string szPage = Send(aTab[0], null, oCookies);
            // Organization A, where the login holds a profile, shows in both grids.
            Assert.True(Listed(szPage, "gridAssignedOrg", "FA" + szTag + "-U1" + szTag), szPage);
            Assert.True(Listed(szPage, "gridUnAssignedOrg", "FA" + szTag + "-U2" + szTag), szPage);
            // Organization B shows in neither.
            Assert.False(Listed(szPage, "gridAssignedOrg", "FB" + szTag + "-U1" + szTag));
            Assert.False(Listed(szPage, "gridUnAssignedOrg", "FB" + szTag + "-U2" + szTag));
        }
    
        [Fact]
        public void The_service_windows_tab_gives_the_profile_a_window_in_its_Org_UO_and_takes_it_back()
        {
            string szTag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            string szProfId = "PFS" + szTag, szOrg = "ORG" + szTag, szUo = "UO" + szTag;
            Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition) VALUES (@p0, @p1, @p2)", szProfId, "Windows",
                Encoding.Unicode.GetBytes("<ProfDefinition><Properties><ProfId>" + szProfId + "</ProfId></Properties><Languages /></ProfDefinition>"));
            Execute("INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES (@p0, 'Org')", szOrg);
            Execute("INSERT INTO UsrUoDefinition (UoId, UoDescription) VALUES (@p0, 'Unit')", szUo);
            Execute("INSERT INTO UsrOrgUos (OrgId, UoId) VALUES (@p0, @p1)", szOrg, szUo);
            // The profile holds this org and unit, so the tab has a column for them.
            Execute("INSERT INTO UsrOrgUoProf (OrgId, UoId, ProfId, OrgDefault, Activo) VALUES (@p0, @p1, @p2, 1, true)", szOrg, szUo, szProfId);
            int iSvcWndId = NewServiceWindow("Window " + szTag);
            string szQuery = "?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin";
            CookieContainer oCookies = new CookieContainer();
            // EditProf puts the profile in the session and answers 500.
            Send("Profiles/Profile/EditProf.aspx" + szQuery + "&ProfId=" + szProfId, null, oCookies, 500);

            // A column a unit of the profile's organizations (096), a row a window of the catalogue (099).
            string szPath = "Profiles/Profile/ProfSvcWnds/ProfSvcWnds.aspx" + szQuery;
            // Matches the window's row by its value, then the checkbox for this organization and
            // unit; group 2 is " checked=\"checked\"" when ticked and empty when not.
            Regex oBox = new Regex("value=\"" + iSvcWndId + "\" />.*?<input name=\"([^\"]+)\" type=\"checkbox\" svcWndId=\"\" orgId=\"" + szOrg + "\" uoId=\"" + szUo + "\" category=\"Service\"( checked=\"checked\")? />", RegexOptions.Singleline);
            string szPage = Send(szPath, null, oCookies);
            Match oMatch = oBox.Match(szPage);
            // The box starts unticked.
            Assert.True(oMatch.Success && oMatch.Groups[2].Value == "", szPage);
            // Ticking it answers 302.
            Send(szPath, Form(szPage, oMatch.Groups[1].Value, "on", "btnOk", "x"), oCookies, 302);
            // An active UsrSvcWnds row now links profile, org, unit and window.
            Assert.Equal(true, Scalar("SELECT Activo FROM UsrSvcWnds WHERE ProfId = @p0 AND OrgId = @p1 AND UoId = @p2 AND SvcWndId = @p3", szProfId, szOrg, szUo, iSvcWndId));

            // Listed ticked (095 SvcsAssignedGetAllByProfile); unticked, it is deactivated.
            szPage = Send(szPath, null, oCookies);
            // Listed ticked on the next GET.
            Assert.Equal(" checked=\"checked\"", oBox.Match(szPage).Groups[2].Value);
            // Posted with no box ticked.
            Send(szPath, Form(szPage, "btnOk", "x"), oCookies, 302);
            // The row stays, deactivated.
            Assert.Equal(false, Scalar("SELECT Activo FROM UsrSvcWnds WHERE ProfId = @p0 AND SvcWndId = @p1", szProfId, iSvcWndId));
        }
    
        [Fact]
        public void The_users_and_users_by_vertical_tabs_stop_on_the_first_user_row_as_138_reads_no_Validate_back()
        {
            string szTag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            string szProfId = "PFP" + szTag, szOrg = "ORG" + szTag, szUo = "UO" + szTag;
            Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition) VALUES (@p0, @p1, @p2)", szProfId, "Users",
                Encoding.Unicode.GetBytes("<ProfDefinition><Properties><ProfId>" + szProfId + "</ProfId></Properties><Languages /></ProfDefinition>"));
            Execute("INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES (@p0, 'Org')", szOrg);
            Execute("INSERT INTO UsrUoDefinition (UoId, UoDescription) VALUES (@p0, 'Unit')", szUo);
            Execute("INSERT INTO UsrOrgUoProf (OrgId, UoId, ProfId, OrgDefault, Activo) VALUES (@p0, @p1, @p2, 1, true)", szOrg, szUo, szProfId);
            // A user whose UsrValidate holds plain text.
            Execute("INSERT INTO UsrDefinition (UsrId, UsrFirstName, UsrLastName, UsrValidate) VALUES (@p0, 'Ann', 'Lee', @p1)", "usr" + szTag.ToLower(), "usr" + szTag.ToLower() + "1");
            string szQuery = "?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin";
            CookieContainer oCookies = new CookieContainer();
            Send("Profiles/Profile/EditProf.aspx" + szQuery + "&ProfId=" + szProfId, null, oCookies, 500);

            // The users the profile can be given in its Org/UO (097) are read; the first one's Validate decrypts to nothing.
            foreach (string szTab in new[] { "AssignedProfUsers", "VerticalAssignedProfUsers" })
            {
                // The error page is HTML-encoded, so it is decoded before the plain-text asserts.
                string szPage = WebUtility.HtmlDecode(Send("Profiles/Profile/AssignedProfUsers/" + szTab + ".aspx" + szQuery, null, oCookies, 500));
                // Both tabs fail while filling the unassigned users.
                Assert.Contains("Length cannot be less than zero", szPage);
                Assert.Contains("at Jalrevik.ProfUsers.Engine.UserUnAssignedGetAllByProfByUser", szPage);
                Assert.Contains("at Profiles_Profile_AssignedProfUsers_" + szTab + ".FillUsrUnAssigned", szPage);
            }
        }
    
        /// <summary>The rights catalogue's items, which the rights tab's OK writes back.</summary>
        internal static string Catalogue()
        {
            // Every rights item as "group|item|default|type|user", rows joined by ';' and NULLs as
            // empty strings. An empty table makes string_agg return NULL, which arrives as DBNull,
            // whose ToString is empty.
            return Scalar("SELECT string_agg(GrpId || '|' || ItemId || '|' || COALESCE(ItemDefValue, '') || '|' || COALESCE(ItemType, '') || '|' || COALESCE(ItemUsrId, ''), ';') FROM UsrRgtItems").ToString();
        }

        internal static void PutCatalogueBack(string pszCatalogue)
        {
            // Writes each saved row back by group and item; rows added since are left alone.
            foreach (string szRow in pszCatalogue.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] aRow = szRow.Split('|');
                // NULLIF turns empty parts back into NULL, undoing the COALESCE, e.g. "G1|I1|1||x"
                // sets ItemType to NULL.
                Execute("UPDATE UsrRgtItems SET ItemDefValue = NULLIF(@p2, ''), ItemType = NULLIF(@p3, ''), ItemUsrId = NULLIF(@p4, '') WHERE GrpId = @p0 AND ItemId = @p1",
                    aRow[0], aRow[1], aRow[2], aRow[3], aRow[4]);
            }
        }

        [Fact]
        public void The_rights_tab_stores_the_ticked_product_rights_for_the_profile_and_writes_the_catalogue_back()
        {
            string szProfId = "PFR" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition) VALUES (@p0, @p1, @p2)", szProfId, "Rights",
                Encoding.Unicode.GetBytes("<ProfDefinition><Properties><ProfId>" + szProfId + "</ProfId></Properties><Languages /><Rights><Groups /></Rights></ProfDefinition>"));
            // The profile holds USRSEC/PrfRights, which the tab lists ticked.
            Execute("INSERT INTO UsrPrfRgtGroups (PrfId, GrpId, GrpDescription) VALUES (@p0, 'USRSEC', 'x')", szProfId);
            Execute("INSERT INTO UsrPrfRgtItems (PrfId, GrpId, ItemId, ItemDefValue, ItemType) VALUES (@p0, 'USRSEC', 'PrfRights', '1', '0')", szProfId);
            string szQuery = "?GUID=" + NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin";
            CookieContainer oCookies = new CookieContainer();
            Send("Profiles/Profile/EditProf.aspx" + szQuery + "&ProfId=" + szProfId, null, oCookies, 500);
            // a catalogue group with an item, which the second grid lists (removed after)
            string szGroup = "RG" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            // A catalogue group and item the second grid lists, removed in finally.
            Execute("INSERT INTO UsrRgtGroups (GrpId, GrpDescription) VALUES (@p0, 'Catalogue')", szGroup);
            Execute("INSERT INTO UsrRgtItems (GrpId, ItemId, ItemDefValue, ItemType) VALUES (@p0, 'Item', '1', '0')", szGroup);
            // ProfSetUserRights writes every catalogue group listed back (type 0, the posting user): the test puts the shared rows back after.
            string szBefore = Catalogue();
            try
            {
                // The product's rights (UsrSettings.xml), the profile's stored one ticked; the catalogue (109) below them.
                string szPath = "Profiles/Profile/ProfRights/ProfRights.aspx" + szQuery;
                string szPage = Send(szPath, null, oCookies);
                // Singleline; group 2 succeeds only when the box is checked.
                Match oPrfRights = Regex.Match(szPage, "<td>PrfRights</td>.*?name=\"(gridJalrevikRights[^\"]+chkJalrevikRights)\"( checked=\"checked\")?", RegexOptions.Singleline);
                Match oAdsi = Regex.Match(szPage, "<td>ADSI</td>.*?name=\"(gridJalrevikRights[^\"]+chkJalrevikRights)\"( checked=\"checked\")?", RegexOptions.Singleline);
                // PrfRights ticked, ADSI present and unticked, and the catalogue grid shown.
                Assert.True(oPrfRights.Groups[2].Success && oAdsi.Success && !oAdsi.Groups[2].Success, szPage);
                Assert.Contains("gridUserRights", szPage);

                // Ticks both product rights and presses OK.
                List<string> lstFields = new List<string> { oPrfRights.Groups[1].Value, "on", oAdsi.Groups[1].Value, "on", "btnOk1", "x" };
                // Keeps each catalogue box as the page showed it checked.
                foreach (Match oChecked in Regex.Matches(szPage, "type=\"checkbox\" name=\"(gridUserRights[^\"]+)\" checked=\"checked\""))
                    lstFields.AddRange(new[] { oChecked.Groups[1].Value, "on" });
                Send(szPath, Form(szPage, lstFields.ToArray()), oCookies);

                // Exactly these two rights are active for the profile.
                Assert.Equal("USR.ADSI,USRSEC.PrfRights", Scalar("SELECT string_agg(GrpId || '.' || ItemId, ',' ORDER BY GrpId, ItemId) FROM UsrPrfRgtItems WHERE PrfId = @p0 AND ItemDefValue = '1'", szProfId));
                // The ADSI row records the posting login.
                Assert.Equal("usmadmin", Scalar("SELECT ItemUsrId FROM UsrPrfRgtItems WHERE PrfId = @p0 AND GrpId = 'USR' AND ItemId = 'ADSI'", szProfId));
                System.Xml.XmlDocument oDoc = new System.Xml.XmlDocument();
                oDoc.LoadXml(Encoding.Unicode.GetString((byte[])Scalar("SELECT ProfDefinition FROM UsrProfDefinition WHERE ProfId = @p0", szProfId)));
                // The definition XML holds ADSI under group USR with value 1.
                Assert.Equal("1", oDoc.SelectSingleNode("/ProfDefinition/Rights/Groups/Group[Id='USR']/Items/Item[Id='ADSI']/Value").InnerText);
            }
            finally
            {
                // Restores the shared catalogue rows, then removes the test's group.
                PutCatalogueBack(szBefore);
                Execute("DELETE FROM UsrRgtItems WHERE GrpId = @p0", szGroup);
                Execute("DELETE FROM UsrRgtGroups WHERE GrpId = @p0", szGroup);
            }
        }
    }
}
