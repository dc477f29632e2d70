using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Enterprise.Tests.UserManager
{
    /// <summary>
    /// Tools pages of 106: the rights and extended-property imports with a file as the exports write it
    /// (XmlDocument.Save puts an XML declaration before the root), the product languages' list.
    /// </summary>
    [Collection("UserManagerSite")]
    public class ToolsPagesTests
    {
        private const string Declaration = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";

        private static string Query()
        {
            return "?GUID=" + UserManagerSiteTests.NewToken() + "&PId=SUPERADMIN&ToolId=USR&UId=usmadmin";
        }

        /// <summary>Uploads the file to the page with option 1 (add to what is there) and OK; answers the status.</summary>
        private static int Upload(string pszPath, string pszFileName, string pszXml)
        {
            string szBoundary = "----h" + Guid.NewGuid().ToString("N");
            StringBuilder oBody = new StringBuilder();
            Action<string, string> Part = (szName, szValue) => oBody.Append("--" + szBoundary + "\r\nContent-Disposition: form-data; name=\"" + szName + "\"\r\n\r\n" + szValue + "\r\n");
            foreach (Match oMatch in Regex.Matches(UserManagerSiteTests.Get(pszPath).Item3, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                Part(oMatch.Groups[1].Value, WebUtility.HtmlDecode(oMatch.Groups[2].Value));
            Part("rblOption", "1");
            Part("btnOk", "x");
            oBody.Append("--" + szBoundary + "\r\nContent-Disposition: form-data; name=\"FlUpXML\"; filename=\"" + pszFileName + "\"\r\nContent-Type: text/xml\r\n\r\n" + pszXml + "\r\n--" + szBoundary + "--\r\n");
            HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(UserManagerSiteFixture.Site + pszPath);
            oRequest.Method = "POST";
            oRequest.AllowAutoRedirect = false;
            oRequest.Timeout = 120000;
            oRequest.ContentType = "multipart/form-data; boundary=" + szBoundary;
            byte[] aBody = Encoding.UTF8.GetBytes(oBody.ToString());
            using (Stream oStream = oRequest.GetRequestStream()) oStream.Write(aBody, 0, aBody.Length);
            HttpWebResponse oResponse;
            try { oResponse = (HttpWebResponse)oRequest.GetResponse(); }
            catch (WebException e) when (e.Response != null) { oResponse = (HttpWebResponse)e.Response; }
            using (oResponse) return (int)oResponse.StatusCode;
        }

        private static string NewId(string pszPrefix)
        {
            return pszPrefix + new string(Guid.NewGuid().ToString("N").Substring(0, 8).Select(c => (char)('A' + c % 26)).ToArray());
        }

        [Fact]
        public void ImportRgt_adds_the_groups_of_a_file_that_begins_with_an_XML_declaration()
        {
            string szGroup = NewId("GRD");
            string szPath = "Tools/RightsMng/Import/ImportRgt.aspx" + Query();
            try
            {
                Assert.Equal(302, Upload(szPath, "rights.xml", Declaration + "<GroupsRgt><Group><Id>" + szGroup + "</Id><Description>Declared</Description><User>usmadmin</User><Date /><Items>"
                    + "<Item><Id>ItemOne</Id><Description>One</Description><Date /><Value>True</Value><Type>1</Type><User>usmadmin</User></Item></Items></Group></GroupsRgt>"));
                Assert.Equal("Declared|ItemOne", ProfilesPagesTests.Scalar("SELECT g.GrpDescription || '|' || i.ItemId FROM UsrRgtGroups g JOIN UsrRgtItems i ON i.GrpId = g.GrpId WHERE g.GrpId = @p0", szGroup));
            }
            finally
            {
                ProfilesPagesTests.Execute("SELECT usr_rgt_rgtgroupsdel(@p0)", szGroup);
            }
        }

        [Fact]
        public void Import_adds_the_groups_of_a_file_that_begins_with_an_XML_declaration()
        {
            string szGroupA = NewId("AAAA"), szGroupB = NewId("AAAA");
            byte[] aBefore = (byte[])ProfilesPagesTests.Scalar("SELECT WSDefinition FROM WebSettings");
            string szPath = "Tools/AddProps/Import/Import.aspx" + Query();
            Func<string, string> Groups = szGroup => "<Groups><Group><Id>" + szGroup + "</Id><Description>Declared</Description><User>usmadmin</User><Date /><Items>"
                + "<Item><Id>Colour</Id><Description>Colour</Description><Date /><Value>Blue</Value><Type>1</Type><User>usmadmin</User></Item></Items></Group></Groups>";
            try
            {
                // The first import gives the web settings their extended properties, which the second one adds to.
                Assert.Equal(302, Upload(szPath, "props.xml", Groups(szGroupA)));
                Assert.Equal(302, Upload(szPath, "props.xml", Declaration + Groups(szGroupB)));
                Assert.Equal("Declared|Blue", ProfilesPagesTests.Scalar("SELECT g.GrpDescription || '|' || i.ItemDefault FROM ExtGroups g JOIN ExtItems i ON i.GrpId = g.GrpId WHERE g.GrpId = @p0", szGroupB));
            }
            finally
            {
                ProfilesPagesTests.Execute("SELECT usr_ext_extgroupsdel(@p0)", szGroupA);
                ProfilesPagesTests.Execute("SELECT usr_ext_extgroupsdel(@p0)", szGroupB);
                ProfilesPagesTests.Execute("UPDATE WebSettings SET WSDefinition = @p0", aBefore);
            }
        }

        [Fact]
        public void StartLanguages_asks_before_a_language_is_deleted()
        {
            MatchCollection oRows = Regex.Matches(UserManagerSiteTests.Get("Tools/Languages/StartLanguages.aspx" + Query()).Item3, "<td>([^<]+)</td><td>\\s*(<input type=\"submit\"[^>]*>)");
            Assert.NotEmpty(oRows);
            // Each delete button confirms with its language and the count of languages (the last one is refused).
            foreach (Match oRow in oRows)
                Assert.Matches("^javascript:return ConfirmDeleteLenguage\\(.*'" + Regex.Escape(oRow.Groups[1].Value) + "', " + oRows.Count + "\\);?$",
                    Regex.Match(WebUtility.HtmlDecode(oRow.Groups[2].Value), "onclick=\"([^\"]*)\"").Groups[1].Value);
        }
    }
}
