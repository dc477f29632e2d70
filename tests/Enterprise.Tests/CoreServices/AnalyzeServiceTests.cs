/*
 * Seeds the shared test database with one analyze catalog, a profile whose menu points at a job of
 * that catalog, a job row and two readings of a sensor. It then calls the analyze service's client
 * three ways and checks what the service builds from those rows. The catalog tree is asked for
 * twice: once by organization, unit and profile, and once by user alone after a membership row is
 * added. JobGetPath then serves two kinds of job: an analyze job, whose answer is a file path, and
 * a sensor, whose answer is its newest reading.
 */
using System;
using System.Linq;
using System.Text;
using Elrevio.LorneZa.Helpers.Data;
using ServiceInterface.Analyze.DataContracts;
using ServiceInterface.Analyze.MessageContracts;
using ServiceInterface.Analyze.ServiceContracts;
using Xunit;

namespace Enterprise.Tests.CoreServices
{
    /// <summary>125 AnalyzeService on the served site: a profile's catalog tree, a job's cube path and a
    /// sensor's latest value, from rows of db/Jalrevik/152_analyze.sql made for it.</summary>
    [Collection("CoreServicesSite")]
    public class AnalyzeServiceTests
    {
        /// <summary>
        /// Supplied by xunit through the constructor for the CoreServicesSite collection; Client
        /// opens service clients on it.
        /// </summary>
        private readonly CoreServicesSite m_oSite;
        public AnalyzeServiceTests(CoreServicesSite poSite) { m_oSite = poSite; }

        /// <summary>
        /// The catalog and profile XML is stored as UTF-16 bytes (Encoding.Unicode, little-endian,
        /// no byte order mark).
        /// </summary>
        private static byte[] Utf16(string pszXml) { return Encoding.Unicode.GetBytes(pszXml); }

        [Fact]
        public void A_profile_gets_its_catalog_tree_its_cube_path_and_its_sensor_value()
        {
            // Random keys keep this test's rows apart from other rows in the database. The job and
            // the sensor take the next two numbers: iCat 123456 gives job 123457 and sensor
            // 123458.
            int iCat = new Random().Next(100000, 900000), iJob = iCat + 1, iSensor = iCat + 2;
            string szPrf = "anl" + iCat;
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO CatCatalogs (CatId, CatType, CatExtendedDescription) VALUES (@p0, 'ANALYZE', @p1)",
                iCat, Utf16("<Languages><Language><LanguageId>English</LanguageId><Description>Sales cubes</Description></Language></Languages>"));
            // The profile's one menu item names job iJob of catalog iCat. The menu and job
            // descriptions asserted below are the English entries of this XML.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO CatCatalogProfiles (CatId, OrgId, UoId, PrfId, PrfDefinition) VALUES (@p0, 'ORG', 'UO', @p1, @p2)",
                iCat, szPrf, Utf16("<Profile><MenuItems><MenuItem><Type>MenuJob</Type><Key>K1</Key><Description><Languages><Language><LanguageId>English</LanguageId><Description>Monthly</Description></Language></Languages></Description>"
                    + "<JobsCatalog><Job><JobId>" + iJob + "</JobId><JobCatalogId>" + iCat + "</JobCatalogId><Description><Languages><Language><LanguageId>English</LanguageId><Description>Sales by month</Description></Language></Languages></Description></Job></JobsCatalog></MenuItem></MenuItems></Profile>"));
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO CatJobs (JobId, CatId) VALUES (@p0, @p1)", iJob, iCat);
            // The older of the two readings (41.5, 'old', state 0) is an hour back, so it must
            // lose to the newer one checked at the end.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO SsrValues (SsrId, SsrDate, SsrValue, SsrValueExt, SsrState) VALUES (@p0, @p1, 41.5, 'old', 0)", iSensor, DateTime.Now.AddHours(-1));
            // The newer reading's text holds [ORGID], [PRFID] and [USRID], which come back filled
            // from the request.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO SsrValues (SsrId, SsrDate, SsrValue, SsrValueExt, SsrState) VALUES (@p0, @p1, 42.5, 'sensor/[ORGID]/[PRFID]/[USRID]', 2)", iSensor, DateTime.Now);

            var oClient = m_oSite.Client<IAnalyzeService>("AnalyzeService.svc");
            string szToken = CoreServicesSite.Token("anlusr");

            var oTree = oClient.CatalogsTreeViewGet(new CatalogsTreeViewGetRequest
                { UsrId = "anlusr", SessionToken = szToken, LanguageId = "English", OrgId = "ORG", UoId = "UO", ProfId = szPrf, CatalogType = CatalogTypes.Analyze });
            // Assert.Single checks that there is exactly one catalog and returns it. Its
            // description is the English entry of the catalog's extended description.
            Catalog oCatalog = Assert.Single(oTree.Catalogs);
            Assert.Equal("Sales cubes", oCatalog.Description);
            MenuItem oMenu = Assert.Single(oCatalog.MenuItems);
            Assert.Equal(MenuTypes.MenuJob, oMenu.MenuType);
            Assert.Equal("Sales by month", Assert.Single(oMenu.JobsCatalog).Description);

            // Without an organization, unit and profile: the catalogs of the profiles the user holds.
            string szUsr = "anlusr" + iCat;
            // A fresh user holds exactly one active profile, so the tree asked for by user alone
            // holds only iCat.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrOrgUoProfUsers (OrgId, UoId, ProfId, UsrId, OrgDefault, Activo) VALUES ('ORG', 'UO', @p0, @p1, 0, 1)", szPrf, szUsr);
            var oByUser = oClient.CatalogsTreeViewGet(new CatalogsTreeViewGetRequest
                { UsrId = szUsr, SessionToken = CoreServicesSite.Token(szUsr), LanguageId = "English", CatalogType = CatalogTypes.Analyze });
            Assert.Equal(iCat, Assert.Single(oByUser.Catalogs).CatId);

            var oCube = oClient.JobGetPath(new JobGetRequest
                { UsrId = "anlusr", SessionToken = szToken, LanguageId = "English", OrgId = "ORG", UoId = "UO", ProfId = szPrf, JobId = iJob, JobType = JobTypes.Analyze });
            // For example, job 123457 gives
            // /var/lib/jalrevik/AnalyzeCubes/123457/JalrevikExcelCube.xlsx. The CatJobs row holds
            // no path, only the job and catalog ids.
            Assert.Equal("/var/lib/jalrevik/AnalyzeCubes/" + iJob + "/JalrevikExcelCube.xlsx", oCube.Path);

            var oSensor = oClient.JobGetPath(new JobGetRequest
                { UsrId = "anlusr", SessionToken = szToken, LanguageId = "English", OrgId = "ORG", UoId = "UO", ProfId = szPrf, JobId = iSensor, JobType = JobTypes.Sensor });
            // 42.5 and state 2 belong to the newer row, so the reading with the latest SsrDate is
            // the one returned.
            Assert.Equal(42.5f, oSensor.Value);
            Assert.Equal(2, oSensor.State);
            // With ORG, szPrf and anlusr in the request, 'sensor/[ORGID]/[PRFID]/[USRID]' becomes,
            // for example, sensor/ORG/anl123456/anlusr.
            Assert.Equal("sensor/ORG/" + szPrf + "/anlusr", oSensor.Path);
        }
    }
}
