/*
 * Drives the running site end to end through DGSite.Browser: each test makes a fresh user, inserts
 * the rows a page needs straight into the service databases through CoreServicesSite, signs in,
 * and checks the HTML or JSON that comes back. Organization, unit and profile ids are the user id
 * prefixed by "O", "U" and "P", which OrgUoProfs and the inserted rows rely on. Job pages need the
 * chosen organizations, units and profiles posted first, so most tests post OrgUoProfs before
 * asking for them. Rows are not deleted afterwards, and catalog, KPI and process ids are drawn at
 * random on each run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Elrevio.LorneZa.Helpers.Data;
using Enterprise.Tests.CoreServices;
using Xunit;

namespace Enterprise.Tests.DG
{
    /// <summary>The DG site's jobs over HTTP, on a user made for each test (GDServiceTests.NewUser: organization
    /// "Org", unit "Unit", profile "Prof", password "pwd1").</summary>
    [Collection("DGSite")]
    public class DGSiteTests
    {
        /// <summary>
        /// Taking the fixture makes xunit start the site before the first test; the instance itself
        /// is not used.
        /// </summary>
        public DGSiteTests(DGSite poSite) { }

        private static int OpenSessions(string pszUsr)
        {
            // Counts the user's sessions with Status 0, the state the login test expects right
            // after a sign-in.
            return Convert.ToInt32(CoreServicesSite.Scalar(EService.Jalrevik, "SELECT count(*) FROM UsrSessions WHERE UsrId = @p0 AND Status = 0", pszUsr));
        }

        [Fact]
        public void Login_opens_a_session_and_sets_the_cookie_LogOff_drops_it()
        {
            string szUsr = GDServiceTests.NewUser();
            var oBrowser = new DGSite.Browser();
            // A wrong password is answered with 200, the page again rather than a redirect, and
            // must leave no auth cookie.
            using (var oRes = oBrowser.Send("Account/Login", new Dictionary<string, string> { ["UsrId"] = szUsr, ["Password"] = "bad" }))
                Assert.Equal(HttpStatusCode.OK, oRes.StatusCode);
            Assert.Equal(0, oBrowser.Cookies.GetCookies(new Uri(DGSite.Url)).Cast<Cookie>().Count(c => c.Name == ".AspNet.ApplicationCookie"));

            oBrowser.SignIn(szUsr, "pwd1");
            // A single sign-in opens exactly one session for the new user.
            Assert.Equal(1, OpenSessions(szUsr));
            Assert.Single(oBrowser.Cookies.GetCookies(new Uri(DGSite.Url)).Cast<Cookie>(), c => c.Name == ".AspNet.ApplicationCookie");

            // The empty dictionary makes this a POST rather than a GET.
            using (var oRes = oBrowser.Send("Account/LogOff", new Dictionary<string, string>()))
                Assert.EndsWith("/DG/Account/Login", oRes.Headers["Location"]);
            // After log off the auth cookie may be gone or left with an empty value; either
            // passes.
            Assert.Empty(oBrowser.Cookies.GetCookies(new Uri(DGSite.Url)).Cast<Cookie>().Where(c => c.Name == ".AspNet.ApplicationCookie" && c.Value != ""));
        }
    
        [Fact]
        public void Sign_in_lands_on_the_dashboard_of_the_users_organization_unit_and_profile()
        {
            string szUsr = GDServiceTests.NewUser();
            var oBrowser = new DGSite.Browser();
            string szLanding = oBrowser.SignIn(szUsr, "pwd1");

            // Sign-in redirects to the site root.
            Assert.Equal("/DG/", szLanding);
            string szPage = oBrowser.Text("");
            Assert.Contains("Ana", szPage);
            // The dashboard's selector lists the user's one organization/unit/profile under value
            // "0,0,0", with the three descriptions joined by slashes.
            Assert.Contains("<option value=\"0,0,0\">Org / Unit / Prof</option>", szPage);
            // The profile id appears in JSON embedded in the page.
            Assert.Contains("\"Id\":\"P" + szUsr + "\"", szPage);
        }
    
        /// <summary>The user's organizations, units and profiles as the pages post them (OrgUoProfs), its one profile chosen.</summary>
        private static string OrgUoProfs(string pszUsr)
        {
            // For user "u1" this yields organization "Ou1", unit "Uu1" and profile "Pu1", the ids
            // NewUser's rows use, with that profile marked both default and selected.
            return "{\"Organizations\":[{\"Organization\":{\"Id\":\"O" + pszUsr + "\",\"Description\":\"Org\"},\"OperationalUnits\":[{\"OperationalUnit\":{\"Id\":\"U"
                + pszUsr + "\",\"Description\":\"Unit\"},\"Profiles\":[{\"Profile\":{\"Id\":\"P" + pszUsr + "\",\"Description\":\"Prof\"},\"Default\":true,\"Selected\":true}]}]}]}";
        }

        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian, and GetBytes adds no byte-order mark; the XML
        /// columns these tests fill are written as these bytes.
        /// </summary>
        private static byte[] Utf16(string pszXml) { return System.Text.Encoding.Unicode.GetBytes(pszXml); }

        [Fact]
        public void Analyze_inbox_lists_the_profiles_catalog_and_gives_the_jobs_placed_cube()
        {
            string szUsr = GDServiceTests.NewUser();
            // The job id is the catalog id plus one; for catalog 123456 the job is 123457, and the
            // profile XML below names both.
            int iCat = new Random().Next(100000, 900000), iJob = iCat + 1;
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO CatCatalogs (CatId, CatType, CatExtendedDescription) VALUES (@p0, 'ANALYZE', @p1)",
                iCat, Utf16("<Languages><Language><LanguageId>Spanish</LanguageId><Description>Cubos de ventas</Description></Language></Languages>"));
            // The profile definition puts one MenuJob item under the catalog, listing the job with
            // the Spanish description "Ventas por mes".
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO CatCatalogProfiles (CatId, OrgId, UoId, PrfId, PrfDefinition) VALUES (@p0, @p1, @p2, @p3, @p4)",
                iCat, "O" + szUsr, "U" + szUsr, "P" + szUsr, Utf16("<Profile><MenuItems><MenuItem><Type>MenuJob</Type><Key>K1</Key><Description><Languages><Language><LanguageId>Spanish</LanguageId><Description>Mensual</Description></Language></Languages></Description>"
                    + "<JobsCatalog><Job><JobId>" + iJob + "</JobId><JobCatalogId>" + iCat + "</JobCatalogId><Description><Languages><Language><LanguageId>Spanish</LanguageId><Description>Ventas por mes</Description></Language></Languages></Description></Job></JobsCatalog></MenuItem></MenuItems></Profile>"));
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO CatJobs (JobId, CatId) VALUES (@p0, @p1)", iJob, iCat);
            var oBrowser = new DGSite.Browser();
            oBrowser.SignIn(szUsr, "pwd1");

            string szPage = oBrowser.Text("Analyze/Inbox", new Dictionary<string, string> { ["OrgUoProfs"] = OrgUoProfs(szUsr) });
            // The catalog is titled with the profile id in brackets after its description.
            Assert.Contains("Cubos de ventas [P" + szUsr + "]", szPage);
            // Captures the job id and the params attribute of the link whose text is the job's
            // description.
            var oLink = System.Text.RegularExpressions.Regex.Match(szPage, "data-job=\"(\\d+)\" data-params=\"([^\"]+)\">Ventas por mes<");
            Assert.Equal(iJob.ToString(), oLink.Groups[1].Value);
            // The params attribute is HTML-encoded in the page, so it is decoded before being
            // posted back.
            var oCube = new Dictionary<string, string> { ["pId"] = oLink.Groups[1].Value, ["pParams"] = System.Net.WebUtility.HtmlDecode(oLink.Groups[2].Value) };
            // Before any file exists, the AJAX check reports Exists 0.
            Assert.Contains("\"Exists\":0", oBrowser.Text("Analyze/CubeShowExists", oCube, true));

            // The cube file is written where the site looks for this job; once it exists the check
            // turns to 1 and CubeShow returns its content.
            string szFile = "/var/lib/jalrevik/AnalyzeCubes/" + iJob + "/JalrevikExcelCube.xlsx";
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(szFile));
            System.IO.File.WriteAllText(szFile, "cube " + iJob);
            try
            {
                Assert.Contains("\"Exists\":1", oBrowser.Text("Analyze/CubeShowExists", oCube, true));
                // CubeShow is a GET here, so the params go escaped in the query string.
                Assert.Equal("cube " + iJob, oBrowser.Text("Analyze/CubeShow?pId=" + iJob + "&pParams=" + Uri.EscapeDataString(oCube["pParams"])));
            }
            finally { System.IO.Directory.Delete(System.IO.Path.GetDirectoryName(szFile), true); }
        }
    
        [Fact]
        public void BAM_inbox_lists_the_profiles_kpi_and_GetKPIInfo_gives_its_stored_values()
        {
            string szUsr = GDServiceTests.NewUser();
            // The KPI rows go to the Services database, not the one the catalogs use.
            int iKpi = new Random().Next(100000, 900000);
            CoreServicesSite.Exec(EService.Services, "INSERT INTO BAM_KPI_Definition (KPI_Id, KPIName, FreeDefinition) VALUES (@p0, 'Ventas', @p1)", iKpi,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><KPIWizardDef><KPI_Id>" + iKpi + "</KPI_Id><KPI_Name>Ventas</KPI_Name><KPI_Type>0</KPI_Type>"
                + "<Schedule><Active>true</Active><Interval_Type>Hour</Interval_Type><Interval_Value>1</Interval_Value></Schedule>"
                + "<SelectedGraphics><Realtime><Id>UC_GAUGE</Id><Name>Gauge</Name></Realtime><Historical><Id>UC_CHART_LINE</Id><Name>Line</Name></Historical></SelectedGraphics>"
                + "<ActionPlan><Values><Value><Min>0</Min><Max>50</Max><Type>2</Type></Value></Values></ActionPlan></KPIWizardDef>");
            CoreServicesSite.Exec(EService.Services, "INSERT INTO BAM_KPI_OrgUoPrf (KPI_Id, OrgId, UoId, PrfId) VALUES (@p0, @p1, @p2, @p3)", iKpi, "O" + szUsr, "U" + szUsr, "P" + szUsr);
            // Three readings on one day at hours 3, 14 and 15, with results 30, 140 and 150.
            foreach (int iHour in new[] { 3, 14, 15 })
                CoreServicesSite.Exec(EService.Services, "INSERT INTO BAM_KPI_Values (KPI_Id, Date, Result, State, Active) VALUES (@p0, @p1, @p2, 0, 0)",
                    iKpi, new DateTime(2020, 5, 10, iHour, 0, 0), iHour * 10);
            var oBrowser = new DGSite.Browser();
            oBrowser.SignIn(szUsr, "pwd1");

            // BAM/Inbox is requested as AJAX.
            string szPage = oBrowser.Text("BAM/Inbox", new Dictionary<string, string> { ["OrgUoProfs"] = OrgUoProfs(szUsr) }, true);
            var oKpi = System.Text.RegularExpressions.Regex.Match(szPage, "data-kpi=\"(\\d+)\" data-params=\"([^\"]+)\">Ventas<");
            Assert.Equal(iKpi.ToString(), oKpi.Groups[1].Value);

            // The window runs from 13:00 to 17:00, so only the 14:00 and 15:00 readings fall
            // inside it and the 3:00 value of 30 is left out; pCant is sent empty.
            string szInfo = oBrowser.Text("BAM/GetKPIInfo", new Dictionary<string, string> { ["pKey"] = oKpi.Groups[1].Value,
                ["pParam"] = System.Net.WebUtility.HtmlDecode(oKpi.Groups[2].Value), ["pCurrentValue"] = "1", ["pdtD"] = "2020-05-10 13:00", ["pdtH"] = "2020-05-10 17:00", ["pCant"] = "" }, true);
            // Values and labels come back as comma-joined strings, each label giving day/month and
            // hour.
            Assert.Contains("\"HistoricalValuesArray\":\"140,150\",\"HistoricalLabelArray\":\"10/05 14:00,10/05 15:00\"", szInfo);
            // The action plan's one range (Type 2, Min 0, Max 50) comes back as type:min:max.
            Assert.Contains("\"ValueRangeAsString\":\"2:0:50\"", szInfo);
        }
    
        [Fact]
        public void Documentation_gives_the_activitys_and_the_process_and_profiles_rtf_as_html()
        {
            string szUsr = GDServiceTests.NewUser();
            int iPngId = new Random().Next(100000000, 900000000);
            // SecurityElement.Escape keeps the RTF text from breaking the XML it is wrapped in.
            Func<string, string> fnLanguages = t => "<Documentation><Languages><Language><LanguageId>Spanish</LanguageId><Description>" + System.Security.SecurityElement.Escape(t)
                + "</Description></Language></Languages></Documentation>";
            // Profile documentation sits under the engine's business process; process and activity
            // documentation sit under the graph's net and its entity for activity 4.
            string szDefinition = "<JalrevikBP><JalrevikBPEngine><BusinessProcess><Profiles><Profile><PrfId>P" + szUsr + "</PrfId>" + fnLanguages("{\\rtf1 Perfil \\i comprador\\i0}") + "</Profile></Profiles></BusinessProcess></JalrevikBPEngine>"
                + "<JalrevikBPGraph><Nets><Net>" + fnLanguages("{\\rtf1 Proceso de compras}") + "<Entities><Entity><ActId>4</ActId>" + fnLanguages("{\\rtf1 Revisar el \\b monto\\b0\\par Firmar}") + "</Entity></Entities></Net></Nets></JalrevikBPGraph></JalrevikBP>";
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprBusinessProcess (PngId, VersionId, PngDescription, PngDefinition, VersionActive) VALUES (@p0, 1, 'Compras', @p1, 1)",
                iPngId, System.Text.Encoding.Unicode.GetBytes(szDefinition));
            var oBrowser = new DGSite.Browser();
            oBrowser.SignIn(szUsr, "pwd1");

            string szActivity = oBrowser.Text("Documentation/GetActivityDocumentation?pngId=" + iPngId + "&versionId=1&actId=4", null, true);
            // The JSON answer escapes characters, so it is unescaped before looking for HTML: \b
            // and \b0 become <b> and </b>, and \par ends the first part before "Firmar".
            Assert.Contains("Revisar el <b>monto</b>", System.Text.RegularExpressions.Regex.Unescape(szActivity));
            Assert.Contains("Firmar", szActivity);
            string szProcess = System.Text.RegularExpressions.Regex.Unescape(oBrowser.Text("Documentation/GetProcessProfileDocumentation?pngId=" + iPngId + "&versionId=1&prfid=P" + szUsr, null, true));
            // Process text comes first, then a horizontal rule, then the profile text, where \i
            // and \i0 become <i> and </i>.
            Assert.Matches("Proceso de compras.*<HR></HR>.*Perfil <i>comprador</i>", szProcess);
        }
    
        [Fact]
        public void Documentation_index_lists_the_chosen_profiles_processes_with_their_menu()
        {
            string szUsr = GDServiceTests.NewUser();
            int iPngId = new Random().Next(100000000, 900000000);
            // A minimal definition; this page only needs the process's id, version and
            // description.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprBusinessProcess (PngId, VersionId, PngDescription, PngDefinition, VersionActive) VALUES (@p0, 1, 'Compras', @p1, 1)",
                iPngId, Utf16("<JalrevikBP />"));
            // One Activity menu item for activity 4 titled "Aprobar", with one default URL
            // function.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprProfiles (OrgId, UoId, PngId, PrfId, VersionId, PrfDefinition) VALUES (@p0, @p1, @p2, @p3, 1, @p4)",
                "O" + szUsr, "U" + szUsr, iPngId, "P" + szUsr, Utf16("<Profile><MenuItems><MenuItem><MenuItemId>1</MenuItemId><Key>N1</Key><Type>Activity</Type><Description>Aprobar</Description>"
                + "<BusinessProcessProperties><ActId>4</ActId><SubProId>1</SubProId><Filters /><Functions><Function><Properties><Id>9</Id><Description>Alta</Description><TypeId>URL</TypeId>"
                + "<Remarks /><Version>1</Version><Category /><Default>true</Default></Properties></Function></Functions></BusinessProcessProperties><MenuItems /></MenuItem></MenuItems></Profile>"));
            var oBrowser = new DGSite.Browser();
            oBrowser.SignIn(szUsr, "pwd1");

            string szPage = oBrowser.Text("Documentation/Index", new Dictionary<string, string> { ["OrgUoProfs"] = OrgUoProfs(szUsr) });
            // The process link carries its id and version and shows the process description
            // followed by the profile description in brackets.
            Assert.Matches("data-png=\"" + iPngId + "\" data-version=\"1\"[^>]*>Compras \\[Prof\\]</a>", szPage);
            Assert.Contains("data-act=\"4\">Aprobar</a>", szPage);
        }
    
        [Fact]
        public void Calendar_read_and_compose_are_empty_pages_of_the_layout()
        {
            string szUsr = GDServiceTests.NewUser();
            var oBrowser = new DGSite.Browser();
            oBrowser.SignIn(szUsr, "pwd1");

            // Calendar/Index renders with no choice posted.
            Assert.Contains("<title>Calendario - Jalrevik DG</title>", oBrowser.Text("Calendar/Index"));
            // The job pages want the chosen organizations, units and profiles a page posted into the session.
            using (var oRes = oBrowser.Send("Documentation/Read"))
                Assert.EndsWith("/DG/", oRes.Headers["Location"]);
            // After this post, the same Documentation/Read request renders instead of redirecting
            // to the root.
            oBrowser.Text("Documentation/Index", new Dictionary<string, string> { ["OrgUoProfs"] = OrgUoProfs(szUsr) });
            foreach (string szPage in new[] { "Documentation/Read", "BAM/Compose" })
                Assert.Contains("Jalrevik DG</title>", oBrowser.Text(szPage));
        }
    
        [Fact]
        public void External_menu_links_the_profiles_sensor_whose_page_shows_its_last_value()
        {
            string szUsr = GDServiceTests.NewUser();
            // The sensor id is the catalog id plus two, e.g. 123458 for catalog 123456; it is both
            // the JobId in the profile menu and the SsrId of the readings.
            int iCat = new Random().Next(100000, 900000), iSensor = iCat + 2;
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO CatCatalogs (CatId, CatType, CatExtendedDescription) VALUES (@p0, 'SENSOR', @p1)",
                iCat, Utf16("<Languages><Language><LanguageId>Spanish</LanguageId><Description>Sensores</Description></Language></Languages>"));
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO CatCatalogProfiles (CatId, OrgId, UoId, PrfId, PrfDefinition) VALUES (@p0, @p1, @p2, @p3, @p4)",
                iCat, "O" + szUsr, "U" + szUsr, "P" + szUsr, Utf16("<Profile><MenuItems><MenuItem><Type>MenuJob</Type><Key>K1</Key><Description><Languages><Language><LanguageId>Spanish</LanguageId><Description>Planta</Description></Language></Languages></Description>"
                    + "<JobsCatalog><Job><JobId>" + iSensor + "</JobId><JobCatalogId>" + iCat + "</JobCatalogId><Description><Languages><Language><LanguageId>Spanish</LanguageId><Description>Temperatura</Description></Language></Languages></Description></Job></JobsCatalog></MenuItem></MenuItems></Profile>"));
            // Two readings, 20 C an hour ago and 21 C now, so the page has to pick the later one.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO SsrValues (SsrId, SsrDate, SsrValue, SsrValueExt, SsrState) VALUES (@p0, @p1, 20, '20 C', 0)", iSensor, DateTime.Now.AddHours(-1));
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO SsrValues (SsrId, SsrDate, SsrValue, SsrValueExt, SsrState) VALUES (@p0, @p1, 21, '21 C', 1)", iSensor, DateTime.Now);
            var oBrowser = new DGSite.Browser();
            oBrowser.SignIn(szUsr, "pwd1");
            oBrowser.Text("Home/Dashboard");

            // The menu is asked for with explicit organization, unit and profile ids rather than
            // OrgUoProfs.
            string szMenu = oBrowser.Text("External/GetMenu", new Dictionary<string, string> { ["pOrgId"] = "O" + szUsr, ["pUoId"] = "U" + szUsr, ["pProfId"] = "P" + szUsr }, true);
            // The menu JSON lists the sensor by id and description with a URLParam, which is
            // captured and sent back escaped as Params.
            var oLink = System.Text.RegularExpressions.Regex.Match(szMenu, "\\{\"Id\":" + iSensor + ",\"Description\":\"Temperatura\",\"URLParam\":\"([^\"]+)\"\\}");
            Assert.True(oLink.Success, szMenu);

            string szPage = oBrowser.Text("External/Inbox?Params=" + Uri.EscapeDataString(oLink.Groups[1].Value));
            Assert.Contains("<h2 data-job=\"" + iSensor + "\">Temperatura</h2>", szPage);
            Assert.Contains("<span id=\"value\">21 C</span>", szPage);
            // The chart container is rendered with an empty style attribute.
            Assert.Contains("<div id=\"chart\" style=\"\">", szPage);
        }
    }
}
