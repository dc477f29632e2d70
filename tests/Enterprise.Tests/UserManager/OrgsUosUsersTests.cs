/*
 * Drives the user-manager web site over HTTP as a browser would, on rows that each test inserts
 * straight into the database with new ids. A test gets a page through UserManagerSiteTests.Get and
 * posts its form back through PostBack, which replays the hidden fields of the last answer and
 * adds the fields the test names. It then checks the status, the returned HTML and the stored
 * rows, which Scalar reads back. Query adds the login parameters each page needs, with a new
 * session token on every call. Several tests pin down how pages behave without a licence: they
 * expect a 500 answer that names the method that failed.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Enterprise.Tests.UserManager
{
    /// <summary>The organizations, operational units and users pages of 106 on rows made for each test.</summary>
    [Collection("UserManagerSite")]
    public class OrgsUosUsersTests
    {
        /// <summary>
        /// The same database the site uses; Enlist=false keeps these commands out of any ambient
        /// transaction.
        /// </summary>
        private const string Cnn = "Data Source=127.0.0.1;Initial Catalog=Jalrevik;User ID=sa;Password=sa;Enlist=false";

        private static object Scalar(string pszSql, params object[] pValues)
        {
            using (SqlConnection oCnn = new SqlConnection(Cnn))
            using (SqlCommand oCmd = new SqlCommand(pszSql, oCnn))
            {
                for (int i = 0; i < pValues.Length; i++) oCmd.Parameters.AddWithValue("@p" + i, pValues[i]);
                oCnn.Open();
                return oCmd.ExecuteScalar();
            }
        }

        private static string NewId(string pszPrefix)
        {
            // The prefix plus ten upper-case hex digits from a new GUID, e.g. "ORT" followed by
            // ten characters, so each run works on rows of its own.
            return pszPrefix + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper();
        }

        /// <summary>Posts the page's form back (view state and validation of the last answer, each unless given) with the fields given.</summary>
        private static Tuple<int, string, string> PostBack(string pszPath, string pszLastBody, IDictionary<string, string> pFields)
        {
            StringBuilder objBody = new StringBuilder();
            // Takes every hidden field named with two underscores and capitals (view state, event
            // validation and the event fields), HTML-decodes its value and URL-encodes it. A field
            // the caller also gives is skipped, so the caller's value wins; this is how paging
            // replaces __EVENTTARGET.
            foreach (Match oMatch in Regex.Matches(pszLastBody, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                if (!pFields.ContainsKey(oMatch.Groups[1].Value))
                    objBody.Append(oMatch.Groups[1].Value + "=" + WebUtility.UrlEncode(WebUtility.HtmlDecode(oMatch.Groups[2].Value)) + "&");
            // The caller's fields follow. Each pair ends in '&', so the body also ends in one. A
            // button's name is what makes the page raise its click.
            foreach (KeyValuePair<string, string> oField in pFields)
                objBody.Append(WebUtility.UrlEncode(oField.Key) + "=" + WebUtility.UrlEncode(oField.Value) + "&");
            HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(UserManagerSiteFixture.Site + pszPath);
            oRequest.Method = "POST";
            // Redirects are not followed, so a test can assert 302 and read the Location header.
            oRequest.AllowAutoRedirect = false;
            oRequest.Timeout = 120000;
            oRequest.ContentType = "application/x-www-form-urlencoded";
            // ASCII is enough because every name and value has already been URL-encoded.
            byte[] aBody = Encoding.ASCII.GetBytes(objBody.ToString());
            using (Stream oStream = oRequest.GetRequestStream()) oStream.Write(aBody, 0, aBody.Length);
            HttpWebResponse oResponse;
            // Error statuses arrive as a WebException; the response it carries is used, so a 500
            // page is returned like any other answer. Without a response the exception goes up.
            try { oResponse = (HttpWebResponse)oRequest.GetResponse(); }
            catch (WebException e) when (e.Response != null) { oResponse = (HttpWebResponse)e.Response; }
            using (oResponse)
            using (StreamReader oReader = new StreamReader(oResponse.GetResponseStream()))
                return Tuple.Create((int)oResponse.StatusCode, oResponse.Headers["Location"], oReader.ReadToEnd());
        }

        private static string Query()
        {
            // Each call asks for a new token and logs in as admin with the SUPERADMIN profile,
            // with NONE as the organization and the unit.
            return "?GUID=" + UserManagerSiteTests.NewToken() + "&PId=SUPERADMIN&UId=admin&OId=NONE&UoId=NONE";
        }

        /// <summary>A user row as 105 writes one (properties, picture, account, languages, former passwords).</summary>
        private static string NewUser()
        {
            string szUsrId = NewId("tstu").ToLower();
            // The definition XML stored with the user; the tabs below rewrite parts of it, and the
            // tests compare those fragments after posting.
            string szDefinition = "<UsrDefinition><UsrProperties><UsrId>" + szUsrId + "</UsrId><FirstName>Ana</FirstName><LastName>Rey</LastName>"
                + "<Gender>F</Gender><EMail>ana@test</EMail></UsrProperties><UsrPicture><ContentType /><Picture /></UsrPicture><Account>"
                + "<ChangeNextLogon>0</ChangeNextLogon><DaysToExpire>0</DaysToExpire><InvalidsAttemps>0</InvalidsAttemps><InvalidsAttempsCount>0</InvalidsAttempsCount>"
                + "<PwdLength>12</PwdLength><PwdLengthMin>4</PwdLengthMin><Locked>0</Locked><ExpireDate></ExpireDate></Account><Languages><Language>"
                + "<Description>English</Description><Default>1</Default></Language></Languages><UsrPwds /></UsrDefinition>";
            // The password passes through the same ShieldData call the password test compares
            // against. The definition is stored as UTF-16 bytes, which is how Definition decodes
            // it.
            Scalar("INSERT INTO UsrDefinition (UsrId, UsrPwd, UsrFirstName, UsrLastName, UsrGender, UsrEMail, UsrDefinition, UsrValidate) VALUES (@p0, @p1, 'Ana', 'Rey', 'F', 'ana@test', @p2, 'x')",
                szUsrId, JALREVIK.BPMSuite.Common.DorteRen.Engine.ShieldData("First1"), Encoding.Unicode.GetBytes(szDefinition));
            return szUsrId;
        }

        /// <summary>An organization, unit and profile made for the test, the user working in them; answers their common key.</summary>
        private static string NewOrgUoProf(string pszUsrId)
        {
            // With an empty prefix the key is just ten hex digits; the rows get the ids "ORP",
            // "UOP" and "PRP" followed by it.
            string szKey = NewId("");
            // Six inserts in one call: the organization, the unit and the profile, the link
            // between organization and unit, the profile on that pair, and the user on all three.
            // Callers rebuild the ids from the key.
            Scalar("INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES ('ORP' || @p0, 'o'); INSERT INTO UsrUoDefinition (UoId, UoDescription) VALUES ('UOP' || @p0, 'u');"
                + " INSERT INTO UsrProfDefinition (ProfId, ProfDescription) VALUES ('PRP' || @p0, 'p'); INSERT INTO UsrOrgUos (OrgId, UoId) VALUES ('ORP' || @p0, 'UOP' || @p0);"
                + " INSERT INTO UsrOrgUoProf (OrgId, UoId, ProfId) VALUES ('ORP' || @p0, 'UOP' || @p0, 'PRP' || @p0);"
                + " INSERT INTO UsrOrgUoProfUsers (OrgId, UoId, ProfId, UsrId) VALUES ('ORP' || @p0, 'UOP' || @p0, 'PRP' || @p0, @p1)", szKey, pszUsrId);
            return szKey;
        }

        private static string Definition(string pszUsrId)
        {
            // Reads the definition back as UTF-16, the encoding NewUser and the pages store it in.
            return Encoding.Unicode.GetString((byte[])Scalar("SELECT UsrDefinition FROM UsrDefinition WHERE UsrId = @p0", pszUsrId));
        }

        [Fact]
        public void Organizations_lists_filters_and_deletes_an_organization()
        {
            // The organization is inserted directly with a unique id so the filter can single it
            // out.
            string szOrgId = NewId("ORT");
            Scalar("INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES (@p0, @p1)", szOrgId, "Org of the test " + szOrgId);
            string szPath = "Organizations/Organizations.aspx" + Query();

            Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get(szPath);
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);

            // Filters on the exact id with an empty description; sending btnAplicarFiltro is what
            // applies the filter.
            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { "txtOrgId", szOrgId }, { "txtOrgDescription", "" }, { "btnAplicarFiltro", "" } });
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            Assert.Contains(" " + szOrgId + "</td>", oAnswer.Item3);
            // Exactly one delete button shows that the filter left only this row.
            Assert.Equal(1, Regex.Matches(oAnswer.Item3, "name=\"[^\"]*btnDeleteOrg\"").Count);

            // The single row is the grid's first data row, whose naming container is ctl02, so
            // posting this button name deletes it.
            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { "gridOrg$ctl02$btnDeleteOrg", "" } });
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // The delete is soft: the row stays with Activo false, and the list that comes back no
            // longer shows the id.
            Assert.Equal(false, Scalar("SELECT Activo FROM UsrOrgDefinition WHERE OrgId = @p0", szOrgId));
            Assert.DoesNotContain(szOrgId, oAnswer.Item3);
        }

        [Theory]
        [InlineData("Organizations/Organizations.aspx", "UsrOrgDefinition (OrgId, OrgDescription)", "Org")]
        [InlineData("OperationalUnits/OperationalUnits.aspx", "UsrUoDefinition (UoId, UoDescription)", "Uo")]
        public void The_second_page_of_a_filtered_list_keeps_the_filter(string pszPage, string pszTable, string pszName)
        {
            string szTag = NewId("PGF");
            // Eleven rows with the suffixes 00 to 10, all matching the tag filter.
            for (int i = 0; i <= 10; i++)
                Scalar("INSERT INTO " + pszTable + " VALUES (@p0, 'f')", szTag + i.ToString("00"));
            string szPath = pszPage + Query();

            Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get(szPath);
            // The first post applies the filter; the paging post below sends the filter fields
            // again with the Page$2 event.
            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { "txt" + pszName + "Id", szTag }, { "txt" + pszName + "Description", "" }, { "btnAplicarFiltro", "" } });
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);

            // Ten rows a page (UsrMngGridItemsCount): the second holds the eleventh row of the filter alone.
            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { "__EVENTTARGET", "grid" + pszName }, { "__EVENTARGUMENT", "Page$2" },
                { "txt" + pszName + "Id", szTag }, { "txt" + pszName + "Description", "" } });
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // Finding the tag's row 10 on page two shows that the grid paged over the filtered
            // rows and not over the whole table.
            Assert.Contains(szTag + "10</td>", oAnswer.Item3);
            Assert.Equal(1, Regex.Matches(oAnswer.Item3, "name=\"[^\"]*btnDelete" + pszName + "\"").Count);
        }

        [Fact]
        public void The_definition_tab_stores_the_description_and_the_definition_of_the_organization()
        {
            string szOrgId = NewId("ORD");
            Scalar("INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES (@p0, @p1)", szOrgId, "Before");
            // The tab takes the organization's id and its current description from the query
            // string.
            string szPath = "Organizations/Organization/OrgDefinition/OrgDefinition.aspx" + Query() + "&OrgId=" + szOrgId + "&OrgDescription=Before";

            Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get(szPath);
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // Posting OK with a new description must update both the column and the stored
            // definition.
            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { "txtOrgDescription", "After" }, { "btnOk", "" } });

            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            Assert.Equal("After", Scalar("SELECT OrgDescription FROM UsrOrgDefinition WHERE OrgId = @p0", szOrgId));
            // The definition is UTF-16 text that must hold the id and the new description.
            string szDefinition = Encoding.Unicode.GetString((byte[])Scalar("SELECT OrgDefinition FROM UsrOrgDefinition WHERE OrgId = @p0", szOrgId));
            Assert.Contains(szOrgId, szDefinition);
            Assert.Contains("After", szDefinition);
        }

        [Fact]
        public void Operational_units_lists_filters_and_deletes_a_unit()
        {
            string szUoId = NewId("UOT");
            Scalar("INSERT INTO UsrUoDefinition (UoId, UoDescription) VALUES (@p0, @p1)", szUoId, "Unit of the test");
            string szPath = "OperationalUnits/OperationalUnits.aspx" + Query();

            Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get(szPath);
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { "txtUoId", szUoId }, { "txtUoDescription", "" }, { "btnAplicarFiltro", "" } });
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            Assert.Contains(szUoId + "</td>", oAnswer.Item3);
            Assert.Equal(1, Regex.Matches(oAnswer.Item3, "name=\"[^\"]*btnDeleteUo\"").Count);

            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { "gridUo$ctl02$btnDeleteUo", "" } });
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // The same soft delete as for organizations: the row is kept, inactive.
            Assert.Equal(false, Scalar("SELECT Activo FROM UsrUoDefinition WHERE UoId = @p0", szUoId));
        }

        [Fact]
        public void The_validate_pages_answer_whether_an_organization_has_units_and_a_unit_organizations()
        {
            string szOrgId = NewId("ORV"), szUoId = NewId("UOV");
            // Neither id exists yet, so both validate pages answer with a body that starts with
            // "False".
            Assert.StartsWith("False", UserManagerSiteTests.Get("Organizations/ValidateIsAssigned.aspx?OrgId=" + szOrgId).Item3);
            Assert.StartsWith("False", UserManagerSiteTests.Get("OperationalUnits/ValidateIsAssigned.aspx?UoId=" + szUoId).Item3);

            // A link row alone, with neither definition present, is enough to turn both answers to
            // "True".
            Scalar("INSERT INTO UsrOrgUos (OrgId, UoId) VALUES (@p0, @p1)", szOrgId, szUoId);

            Assert.StartsWith("True", UserManagerSiteTests.Get("Organizations/ValidateIsAssigned.aspx?OrgId=" + szOrgId).Item3);
            Assert.StartsWith("True", UserManagerSiteTests.Get("OperationalUnits/ValidateIsAssigned.aspx?UoId=" + szUoId).Item3);
        }

        [Fact]
        public void AddUo_stores_the_unit_and_its_link_to_the_ticked_organization()
        {
            string szOrgId = NewId("ORA"), szUoId = NewId("UOA");
            Scalar("INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES (@p0, @p1)", szOrgId, "Org of the test");
            string szPath = "OperationalUnits/OperationalUnit/AddUo.aspx" + Query();

            Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get(szPath);
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // Finds the checkbox in the organization's row: the id cell, a description cell, then
            // the input, whose generated name is captured.
            string szBox = Regex.Match(oAnswer.Item3, " " + szOrgId + "</td><td>[^<]*</td><td><input name=\"([^\"]+)\"").Groups[1].Value;
            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { szBox, "on" }, { "txtUoId", szUoId }, { "txtUoDescription", "Added" }, { "btnOk", "" } });

            // A successful add redirects, so the answer is 302; the unit and its link are then
            // read from the database.
            Assert.True(oAnswer.Item1 == 302, oAnswer.Item3);
            Assert.Equal("Added", Scalar("SELECT UoDescription FROM UsrUoDefinition WHERE UoId = @p0", szUoId));
            Assert.Equal(szOrgId, Scalar("SELECT OrgId FROM UsrOrgUos WHERE UoId = @p0", szUoId));
        }

        [Fact]
        public void The_unit_definition_tab_stores_the_description_and_the_definition()
        {
            string szUoId = NewId("UOD");
            Scalar("INSERT INTO UsrUoDefinition (UoId, UoDescription) VALUES (@p0, @p1)", szUoId, "Before");
            // The query is built by hand: this tab gets the unit and its description but no OId
            // and no default UoId.
            string szPath = "OperationalUnits/OperationalUnit/UoDefinition/UoDefinition.aspx?GUID=" + UserManagerSiteTests.NewToken()
                + "&PId=SUPERADMIN&UId=admin&UoId=" + szUoId + "&UoDescription=Before";

            Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get(szPath);
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { "txtUoId", szUoId }, { "txtUoDescription", "After" }, { "btnOk", "" } });

            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            Assert.Equal("After", Scalar("SELECT UoDescription FROM UsrUoDefinition WHERE UoId = @p0", szUoId));
            string szDefinition = Encoding.Unicode.GetString((byte[])Scalar("SELECT UoDefinition FROM UsrUoDefinition WHERE UoId = @p0", szUoId));
            Assert.Contains(szUoId, szDefinition);
            Assert.Contains("After", szDefinition);
        }

        [Fact]
        public void The_user_definition_tab_stores_the_names_and_the_definition()
        {
            string szUsrId = NewUser();
            string szPath = "Users/User/Definition/UsrDefinition.aspx" + Query() + "&UsrId=" + szUsrId;

            Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get(szPath);
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // grp is the gender radio group; posting rdoMale stores M.
            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { "txtUsrFirstName", "Eva" }, { "txtUsrLastName", "Paz" }, { "txtUsrEMail", "eva@test" }, { "grp", "rdoMale" }, { "btnOk", "" } });

            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // The columns and the definition must both change; the first name is checked only in
            // the definition.
            Assert.Equal("Paz|M|eva@test", Scalar("SELECT UsrLastName || '|' || UsrGender || '|' || UsrEMail FROM UsrDefinition WHERE UsrId = @p0", szUsrId));
            Assert.Contains("<FirstName>Eva</FirstName><LastName>Paz</LastName><Gender>M</Gender><EMail>eva@test</EMail>", Definition(szUsrId));
        }

        [Fact]
        public void The_account_tab_stores_the_account_rules_in_the_definition()
        {
            string szUsrId = NewUser();
            string szPath = "Users/User/Account/Account.aspx" + Query() + "&UsrId=" + szUsrId;

            Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get(szPath);
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // The ticked box and the values 30, 5, 6 and 20 must land as Locked 1, DaysToExpire
            // 30, InvalidsAttemps 5, PwdLengthMin 6 and PwdLength 20, while ChangeNextLogon and
            // InvalidsAttempsCount stay 0.
            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { "chkBloqueada", "on" }, { "txtDiasExp", "30" }, { "txtIntentos", "5" },
                { "txtLongitudPassMin", "6" }, { "txtLongitudPassMax", "20" }, { "btnOk", "" } });

            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            Assert.Contains("<ChangeNextLogon>0</ChangeNextLogon><DaysToExpire>30</DaysToExpire><InvalidsAttemps>5</InvalidsAttemps><InvalidsAttempsCount>0</InvalidsAttempsCount>"
                + "<PwdLength>20</PwdLength><PwdLengthMin>6</PwdLengthMin><Locked>1</Locked>", Definition(szUsrId));
        }

        [Fact]
        public void The_password_tab_stores_a_new_password_and_refuses_the_current_one()
        {
            string szUsrId = NewUser();
            string szPath = "Users/User/Password/ChangePwd.aspx" + Query() + "&UsrId=" + szUsrId;

            Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get(szPath);
            // The first change away from the password NewUser stored is accepted.
            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { "txtPass", "Second2" }, { "txtPassConfirm", "Second2" }, { "btnOk", "" } });
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // The stored password is compared through ShieldData, and UsrPwds in the definition
            // now holds at least one former password.
            Assert.Equal(JALREVIK.BPMSuite.Common.DorteRen.Engine.ShieldData("Second2"), Scalar("SELECT UsrPwd FROM UsrDefinition WHERE UsrId = @p0", szUsrId));
            Assert.Contains("<UsrPwds><UsrPwd>", Definition(szUsrId));

            // A fresh GET gives new view state; posting the same password again now matches the
            // current one and is refused with the message.
            oAnswer = UserManagerSiteTests.Get(szPath);
            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { "txtPass", "Second2" }, { "txtPassConfirm", "Second2" }, { "btnOk", "" } });
            Assert.Contains(">* The password can not be equal to the current password.</span>", oAnswer.Item3);
        }

        [Fact]
        public void The_password_change_a_login_is_made_to_do_is_audited()
        {
            string szUsrId = NewUser();
            // With ChangePwd=true a successful change redirects, and exactly one audit row is
            // written by admin with OperationId 8 for this user.
            string szPath = "Users/User/Password/ChangePwd.aspx" + Query() + "&UsrId=" + szUsrId + "&ChangePwd=true";

            Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get(szPath);
            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { "txtPass", "Second2" }, { "txtPassConfirm", "Second2" }, { "btnOk", "" } });

            Assert.True(oAnswer.Item1 == 302, oAnswer.Item3);
            Assert.Equal("1", Scalar("SELECT count(*) FROM UsrAudit WHERE UsrId = 'admin' AND OperationId = 8 AND Modified = @p0", szUsrId).ToString());
        }

        [Fact]
        public void The_image_tab_stores_the_picture_and_Show_sends_it()
        {
            string szUsrId = NewUser();
            byte[] aPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
            string szPath = "Users/User/Image/Change.aspx" + Query() + "&UsrId=" + szUsrId;
            // One cookie container is used for the GET, the upload and Show; Show is given no
            // UsrId, so it finds the user through the session these requests share.
            CookieContainer oCookies = new CookieContainer();
            HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(UserManagerSiteFixture.Site + szPath);
            oRequest.CookieContainer = oCookies;
            string szPage;
            using (WebResponse oResponse = oRequest.GetResponse())
            using (StreamReader oReader = new StreamReader(oResponse.GetResponseStream())) szPage = oReader.ReadToEnd();

            oRequest = (HttpWebRequest)WebRequest.Create(UserManagerSiteFixture.Site + szPath);
            oRequest.CookieContainer = oCookies;
            oRequest.Method = "POST";
            // The body is built by hand as multipart form data, since a file upload cannot go
            // through the URL-encoded PostBack.
            oRequest.ContentType = "multipart/form-data; boundary=xxBOUNDARYxx";
            using (Stream oStream = oRequest.GetRequestStream())
            {
                StringBuilder objFields = new StringBuilder();
                // The hidden fields are replayed as form-data parts, HTML-decoded but not
                // URL-encoded.
                foreach (Match oMatch in Regex.Matches(szPage, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                    objFields.Append("--xxBOUNDARYxx\r\nContent-Disposition: form-data; name=\"" + oMatch.Groups[1].Value + "\"\r\n\r\n" + WebUtility.HtmlDecode(oMatch.Groups[2].Value) + "\r\n");
                objFields.Append("--xxBOUNDARYxx\r\nContent-Disposition: form-data; name=\"btnOk\"\r\n\r\nOK\r\n");
                objFields.Append("--xxBOUNDARYxx\r\nContent-Disposition: form-data; name=\"FileUploadImg\"; filename=\"a.png\"\r\nContent-Type: image/png\r\n\r\n");
                // The text parts go first as UTF-8, then the raw image bytes, then the closing
                // boundary.
                byte[] aHead = Encoding.UTF8.GetBytes(objFields.ToString()), aTail = Encoding.ASCII.GetBytes("\r\n--xxBOUNDARYxx--\r\n");
                oStream.Write(aHead, 0, aHead.Length);
                oStream.Write(aPng, 0, aPng.Length);
                oStream.Write(aTail, 0, aTail.Length);
            }
            // Only the effect of the upload matters; the answer is disposed unread.
            using (WebResponse oResponse = oRequest.GetResponse()) { }

            byte[] aStored = (byte[])Scalar("SELECT UsrPicture FROM UsrDefinition WHERE UsrId = @p0", szUsrId);
            // The stored bytes begin with the PNG signature.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, aStored.Take(4).ToArray());
            // The definition holds the same bytes in base64 inside CDATA, with the content type
            // given in the assertion.
            Assert.Contains("<ContentType>image/jpeg</ContentType><Picture><![CDATA[" + Convert.ToBase64String(aStored) + "]]></Picture>", Definition(szUsrId));

            oRequest = (HttpWebRequest)WebRequest.Create(UserManagerSiteFixture.Site + "Users/User/Image/Show.aspx" + Query());
            oRequest.CookieContainer = oCookies;
            using (WebResponse oResponse = oRequest.GetResponse())
            using (MemoryStream oBody = new MemoryStream())
            {
                oResponse.GetResponseStream().CopyTo(oBody);
                // The page writes the picture first, then its own (empty) form.
                Assert.Equal(aStored, oBody.ToArray().Take(aStored.Length).ToArray());
            }

            // OK without a file keeps the stored picture.
            PostBack(szPath, szPage, new Dictionary<string, string> { { "btnOk", "OK" } });
            // This PostBack reuses the hidden fields from the first GET and sends no cookie; the
            // picture column must come out unchanged.
            Assert.Equal(aStored, (byte[])Scalar("SELECT UsrPicture FROM UsrDefinition WHERE UsrId = @p0", szUsrId));
        }

        [Fact]
        public void The_logs_tab_lists_the_users_log_of_the_dates()
        {
            string szUsrId = NewUser();
            // Two log rows, one an hour old and one ten days old, each with a description stored
            // as UTF-16 bytes.
            Scalar("INSERT INTO UsrLogs (UsrId, LogEvent, LogDescription, LogDate) VALUES (@p0, 'Recent', @p1, now() - interval '1 hour'), (@p0, 'Old', @p1, now() - interval '10 days')",
                szUsrId, Encoding.Unicode.GetBytes("Signed in"));

            Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get("Users/User/Logs/StartUsrLogs.aspx" + Query() + "&UsrId=" + szUsrId);

            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            Assert.Contains("<td>" + szUsrId + "</td>", oAnswer.Item3);
            Assert.Contains("<td>Recent</td><td>Signed in</td>", oAnswer.Item3);
            // Only the recent row is listed, so the page's default date range leaves out the one
            // from ten days ago.
            Assert.DoesNotContain("<td>Old</td>", oAnswer.Item3);
        }

        [Fact]
        public void Without_the_licence_the_users_lists_drop_every_row_so_AddOrg_adds_no_organization()
        {
            string szUsrId = NewUser(), szOrgId = NewId("ORL");
            string szPath = "Users/Users.aspx" + Query();
            Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get(szPath);
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { "txtUsrId", szUsrId }, { "cboUsrGenero", "ALL" }, { "btnAplicarFiltro", "" } });
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // Without the licence the filtered list is empty even though the user exists.
            Assert.DoesNotContain("<td>" + szUsrId + "</td>", oAnswer.Item3);

            szPath = "Organizations/Organization/AddOrg.aspx" + Query();
            oAnswer = UserManagerSiteTests.Get(szPath);
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            Assert.DoesNotContain("<td>" + szUsrId + "</td>", oAnswer.Item3);
            // Posting Add when no users can be assigned ends in a 500 that carries this message,
            // and no organization row is written.
            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { "txtOrgId", szOrgId }, { "txtOrgDescription", "Refused" }, { "btnOk1", "" } });

            Assert.Equal(500, oAnswer.Item1);
            Assert.Contains("Sin usuarios asignados. AddOrg.", oAnswer.Item3);
            Assert.Null(Scalar("SELECT OrgId FROM UsrOrgDefinition WHERE OrgId = @p0", szOrgId));
        }

        [Fact]
        public void AddOrg_refreshes_the_users_list_of_a_login_other_than_SUPERADMIN()
        {
            string szUsrId = NewUser();
            // Profile "PRP" plus the key and the new user as UId: a login that is not SUPERADMIN
            // and works in the organization, unit and profile just made.
            string szPath = "Organizations/Organization/AddOrg.aspx?GUID=" + UserManagerSiteTests.NewToken() + "&PId=PRP" + NewOrgUoProf(szUsrId) + "&UId=" + szUsrId;

            Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get(szPath);
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // Only the refresh button is posted; a 200 shows that the users list is rebuilt for
            // such a login.
            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { "btnRefrescar", "" } });

            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
        }

        [Fact]
        public void Without_the_licence_file_the_pages_adding_users_stop_on_load()
        {
            // A profile holding the pages' rights, of a user working in an organization and unit made for the test.
            string szUsrId = NewUser(), szPrfId = "PRP" + NewOrgUoProf(szUsrId);
            // Gives the profile three right items for these pages, so a refusal cannot come from
            // missing rights.
            Scalar("INSERT INTO UsrPrfRgtItems (PrfId, GrpId, ItemId, ItemDefValue) VALUES (@p0, 'USR', 'UsrMassiveCreation', '1'), (@p0, 'USR', 'ADSI', '1'), (@p0, 'USRSEC', 'UsrAdd', '1')", szPrfId);

            foreach (string szPage in new[] { "Users/User/AddUsr.aspx", "Tools/MassiveCreation/AddUsrPlus.aspx", "Tools/ADSIImpUsers/ToolsImpAD.aspx" })
            {
                Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get(szPage + "?GUID=" + UserManagerSiteTests.NewToken() + "&PId=" + szPrfId + "&UId=" + szUsrId);
                // Each page must fail on load with a 500 that names the install check and the .bin
                // file it looks for.
                Assert.True(oAnswer.Item1 == 500 && oAnswer.Item3.Contains("IsOnlyJalrevikBPMSuiteInstalled") && oAnswer.Item3.Contains("SRV4500.bin"), szPage + ": " + oAnswer.Item3);
            }
        }

        [Fact]
        public void The_login_default_tab_stores_the_chosen_organization_unit_and_profile()
        {
            string szUsrId = NewUser(), szKey = NewOrgUoProf(szUsrId);
            string szPath = "Users/User/LoginDefault/Start.aspx" + Query() + "&UsrId=" + szUsrId;

            Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get(szPath);
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // The radio in the profile's row: the id cell, the description "p", then the input,
            // whose group name is captured and posted with the value optDefault.
            string szRadio = Regex.Match(oAnswer.Item3, " PRP" + szKey + "</td><td>p</td><td><input [^>]*name=\"([^\"]+)\"").Groups[1].Value;
            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { szRadio, "optDefault" }, { "btnOk", "" } });

            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // The chosen organization, unit and profile are stored as three ids sharing one key,
            // joined here by '|'.
            Assert.Equal("ORP" + szKey + "|UOP" + szKey + "|PRP" + szKey, Scalar("SELECT OrgId || '|' || UoId || '|' || ProfId FROM UsrLoginDefault WHERE UsrId = @p0", szUsrId));
        }

        [Fact]
        public void Without_the_licence_the_delegates_tab_stops_at_its_first_candidate()
        {
            string szUsrId = NewUser();
            // A second user, so the tab has a candidate besides the user being edited.
            NewUser();

            Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get("Users/User/Delegates/Start.aspx" + Query() + "&UsrId=" + szUsrId);

            // 105 UsrGetNoDelegates cuts the candidate's state read back through 138, which gives nothing.
            Assert.True(oAnswer.Item1 == 500 && oAnswer.Item3.Contains("UsrGetNoDelegates") && oAnswer.Item3.Contains("ArgumentOutOfRangeException"), oAnswer.Item3);
        }

        [Fact]
        public void EditUo_opens_the_unit_and_its_organizations_tab_links_the_ticked_and_unlinks_the_unticked()
        {
            // The unit "UOP" plus the key starts linked to "ORP" plus the key; a second
            // organization is added as the one to tick.
            string szKey = NewOrgUoProf(NewUser()), szUoId = "UOP" + szKey, szOrgId = NewId("ORQ");
            Scalar("INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES (@p0, 'Second')", szOrgId);
            string szQuery = "?GUID=" + UserManagerSiteTests.NewToken() + "&PId=SUPERADMIN&UId=admin&UoId=" + szUoId;

            Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get("OperationalUnits/OperationalUnit/EditUo.aspx" + szQuery);
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // EditUo shows the unit's id in quotes inside a span.
            Assert.Contains(">'" + szUoId + "'</span>", oAnswer.Item3);

            string szPath = "OperationalUnits/OperationalUnit/Organizations/AssignedOrgs.aspx" + szQuery;
            oAnswer = UserManagerSiteTests.Get(szPath);
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // The organization already linked must appear in the assigned grid, searched from that
            // grid's id onward.
            Assert.Contains(" o</td><td>ORP" + szKey + "</td>", oAnswer.Item3.Substring(oAnswer.Item3.IndexOf("id=\"gridAssignedOrg\"")));
            // The second organization's row: a text box for the link's description and a checkbox,
            // whose names are both captured.
            Match oRow = Regex.Match(oAnswer.Item3, "<td>" + szOrgId + "</td><td><input type=\"text\" name=\"([^\"]+)\"[^>]*/></td><td><span[^>]*><input [^>]*name=\"([^\"]+)\"");
            // Only the second organization is ticked, so the post links it and unlinks the first.
            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { oRow.Groups[1].Value, "Branch" }, { oRow.Groups[2].Value, "on" }, { "btnOk1", "" } });

            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // The unticked link is kept with Activo false, and the new active link carries the
            // typed description.
            Assert.Equal(false, Scalar("SELECT Activo FROM UsrOrgUos WHERE OrgId = @p0 AND UoId = @p1", "ORP" + szKey, szUoId));
            Assert.Equal("Branch", Scalar("SELECT OrgUoDescription FROM UsrOrgUos WHERE OrgId = @p0 AND UoId = @p1 AND Activo", szOrgId, szUoId));
        }

        [Fact]
        public void Without_the_licence_the_unit_users_tab_stops_at_its_first_user()
        {
            string szUoId = "UOP" + NewOrgUoProf(NewUser());
            // A second user, so the users tab has more than the assigned user to go through.
            NewUser();
            string szQuery = "?GUID=" + UserManagerSiteTests.NewToken() + "&PId=SUPERADMIN&UId=admin&UoId=" + szUoId;
            // Shared cookies carry the session from EditUo to the users tab, so the loop must
            // request the pages in this order.
            CookieContainer oCookies = new CookieContainer();
            string szAnswer = string.Empty;
            foreach (string szPage in new[] { "OperationalUnits/OperationalUnit/EditUo.aspx", "OperationalUnits/OperationalUnit/UoAssignedUsers/UoAssignedUsers.aspx" })
            {
                // The users tab reads the unit EditUo keeps in the session.
                HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(UserManagerSiteFixture.Site + szPage + szQuery);
                oRequest.CookieContainer = oCookies;
                HttpWebResponse oResponse;
                try { oResponse = (HttpWebResponse)oRequest.GetResponse(); }
                catch (WebException e) when (e.Response != null) { oResponse = (HttpWebResponse)e.Response; }
                using (oResponse)
                using (StreamReader oReader = new StreamReader(oResponse.GetResponseStream())) szAnswer = (int)oResponse.StatusCode + " " + oReader.ReadToEnd();
            }

            // 103 UsrUnAssignedGetAllByUo cuts the user's state read back through 138, which gives nothing.
            Assert.True(szAnswer.StartsWith("500 ") && szAnswer.Contains("UsrUnAssignedGetAllByUo") && szAnswer.Contains("ArgumentOutOfRangeException"), szAnswer);
        }

        [Fact]
        public void The_unit_tabs_validate_pages_answer_whether_users_work_in_the_organization_and_unit()
        {
            string szUsrId = NewUser(), szKey = NewOrgUoProf(szUsrId);
            // The organization and unit made for the user, given to both validate pages.
            string szPair = "?UoId=UOP" + szKey + "&OrgId=ORP" + szKey;

            Assert.StartsWith("True", UserManagerSiteTests.Get("OperationalUnits/OperationalUnit/AssignedOrgs/ValidateUsersAssigned.aspx" + szPair).Item3);
            Assert.StartsWith("True", UserManagerSiteTests.Get("OperationalUnits/OperationalUnit/UoAssignedUsers/ValidateIsAssignedToProfile.aspx" + szPair + "&UsrId=" + szUsrId).Item3);

            // Deactivating the user's assignment turns both answers to "False".
            Scalar("UPDATE UsrOrgUoProfUsers SET Activo = false WHERE UsrId = @p0", szUsrId);

            Assert.StartsWith("False", UserManagerSiteTests.Get("OperationalUnits/OperationalUnit/AssignedOrgs/ValidateUsersAssigned.aspx" + szPair).Item3);
            Assert.StartsWith("False", UserManagerSiteTests.Get("OperationalUnits/OperationalUnit/UoAssignedUsers/ValidateIsAssignedToProfile.aspx" + szPair + "&UsrId=" + szUsrId).Item3);
        }

        [Fact]
        public void The_extended_properties_tab_opens_the_properties_page_for_the_user_and_stores_the_values()
        {
            string szUsrId = NewUser();
            string szGrpId = NewId("GRT");
            // A property group and an item with the default "def" for the properties page to list;
            // both are removed at the end of the test.
            Scalar("INSERT INTO ExtGroups (GrpId, GrpDescription) VALUES (@p0, 'g'); INSERT INTO ExtItems (GrpId, ItemId, ItemDescription, ItemDefault) VALUES (@p0, 'ITEM1', 'i', 'def')", szGrpId);

            Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get("Users/User/AddProps/Start.aspx" + Query() + "&UsrId=" + szUsrId);

            // The user tab redirects to the profile properties page with ModeEdit=USER and this
            // user.
            Assert.Equal(302, oAnswer.Item1);
            Assert.StartsWith("/Profiles/Profile/ProfAddProps/ProfAddProps.aspx?GUID=", oAnswer.Item2);
            Assert.EndsWith("&UsrId=" + szUsrId + "&ModeEdit=USER", oAnswer.Item2);
            // Location starts at the site root; dropping the leading '/' makes it relative like
            // the other paths.
            string szPath = oAnswer.Item2.Substring(1);
            oAnswer = UserManagerSiteTests.Get(szPath);
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // Singleline lets .*? run across lines from the group's span to the item's text box,
            // whose name is captured.
            Match oBox = Regex.Match(oAnswer.Item3, ">" + szGrpId + "</span>.*?>ITEM1</span></td><td><input type=\"text\" value=\"def\" name=\"([^\"]+)\"", RegexOptions.Singleline);
            Assert.True(oBox.Success, oAnswer.Item3);

            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { oBox.Groups[1].Value, "blue" }, { "btnOK", "" } });
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // The value is stored per user, group and item, and a fresh GET shows it in the box.
            Assert.Equal("blue", Scalar("SELECT ItemValue FROM UsrAddProps WHERE UsrId = @p0 AND GrpId = @p1 AND ItemId = 'ITEM1'", szUsrId, szGrpId));
            Assert.Contains("value=\"blue\"", UserManagerSiteTests.Get(szPath).Item3);
            Scalar("DELETE FROM ExtItems WHERE GrpId = @p0; DELETE FROM ExtGroups WHERE GrpId = @p0", szGrpId);
        }

        [Fact]
        public void The_languages_tab_stores_the_ticked_languages_and_the_default_in_the_definition()
        {
            string szUsrId = NewUser();
            string szPath = "Users/User/Languages/Start.aspx" + Query() + "&UsrId=" + szUsrId;

            Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get(szPath);
            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // The Spanish row: a checkbox inside a span, then the default radio; both names come
            // from the markup.
            Match oRow = Regex.Match(oAnswer.Item3, " Spanish</td><td><span[^>]*><input [^>]*name=\"([^\"]+)\"[^>]*/></span></td><td><input [^>]*name=\"([^\"]+)\"");
            oAnswer = PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { oRow.Groups[1].Value, "on" }, { oRow.Groups[2].Value, "optDefault" }, { "btnOk", "" } });

            Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
            // Languages now holds Spanish alone as the default, its values in CDATA; the English
            // entry NewUser wrote is gone.
            Assert.Contains("<Languages><Language><Description><![CDATA[Spanish]]></Description><Default><![CDATA[1]]></Default></Language></Languages>", Definition(szUsrId));
        }

        /// <summary>
        /// The tab hosts' first tab and Organizations' Add carry on the login's encrypted block as it came:
        /// the address, which a browser ends at a raw '#', opens the tab, not the login.
        /// </summary>
        [Theory]
        [InlineData("Users/User/EditUsr.aspx", "UsrId")]
        [InlineData("Organizations/Organization/EditOrg.aspx", "OrgId")]
        [InlineData("Organizations/Organizations.aspx", null)]
        public void The_encrypted_block_of_the_login_opens_the_first_tab_and_AddOrg(string pszPage, string pszId)
        {
            string szUsrId = NewUser(), szOrgId = NewId("ORB");
            Scalar("INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES (@p0, 'Block')", szOrgId);
            // Entry builds the login's address carrying the encrypted block; the id parameter is
            // UsrId for the user's tab host and OrgId in the other cases.
            string szPath = pszPage + Enterprise.Tests.DigitalGate.PortalSite.Entry("usmblock", "pwd1", "NONE", "NONE", "SUPERADMIN", pszId ?? "OrgId", pszId == "UsrId" ? szUsrId : szOrgId);
            // The finally removes the user and the organization even when an assertion fails.
            try
            {
                Tuple<int, string, string> oAnswer = UserManagerSiteTests.Get(szPath);
                Assert.True(oAnswer.Item1 == 200, oAnswer.Item3);
                // For the tab hosts, the first tab is the HTML-decoded src of the ContentArea
                // iframe; for Organizations, posting Add redirects and the Location is the tab.
                string szTab = pszId != null ? WebUtility.HtmlDecode(Regex.Match(oAnswer.Item3, "<iframe id=\"ContentArea\" src=\"([^\"]+)\"").Groups[1].Value)
                    : PostBack(szPath, oAnswer.Item3, new Dictionary<string, string> { { "btnAgregar", "" } }).Item2;

                // A browser leaves out what follows '#' (a fragment).
                Uri oTab = new Uri(new Uri(UserManagerSiteFixture.Site + pszPage), szTab);
                // The tab address is resolved against the page, and PathAndQuery keeps no
                // fragment, so the request holds only what comes before a raw '#'.
                oAnswer = UserManagerSiteTests.Get(oTab.PathAndQuery.Substring(1));
                Assert.True(oAnswer.Item1 == 200, szTab + ": " + oAnswer.Item1 + " " + oAnswer.Item2 + " " + oAnswer.Item3);
            }
            finally { Scalar("DELETE FROM UsrDefinition WHERE UsrId = @p0; DELETE FROM UsrOrgDefinition WHERE OrgId = @p1", szUsrId, szOrgId); }
        }
    }
}
