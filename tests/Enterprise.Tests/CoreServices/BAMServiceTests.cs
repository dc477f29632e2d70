/*
 * Seeds a KPI in the Services database, assigns it to a fresh profile held by a fresh user in the
 * Jalrevik database, and stores four hourly values for it. It then asks the BAM service's client
 * for the profile's KPI list and for the KPI's values inside a time window. The list check reads
 * the chart and the value range back out of the KPI's stored XML definition. The window check
 * shows which stored values fall inside the window and in what order they come back.
 */
using System;
using System.Linq;
using Elrevio.LorneZa.Helpers.Data;
using ServiceInterface.BAM.DataContracts;
using ServiceInterface.BAM.MessageContracts;
using ServiceInterface.BAM.ServiceContracts;
using Xunit;

namespace Enterprise.Tests.CoreServices
{
    /// <summary>126 BAMService on the served site: the KPIs shown to a profile and a KPI's stored values
    /// of a time window (db/Services: 022's definitions and values, 152's assignment).</summary>
    [Collection("CoreServicesSite")]
    public class BAMServiceTests
    {
        private readonly CoreServicesSite m_oSite;
        public BAMServiceTests(CoreServicesSite poSite) { m_oSite = poSite; }

        [Fact]
        public void A_profile_lists_its_kpis_and_gets_the_values_stored_in_the_window()
        {
            // One random number keys the KPI and names its profile and user: 123456 gives
            // bam123456 and bamusr123456.
            int iKpi = new Random().Next(100000, 900000);
            string szPrf = "bam" + iKpi, szUsr = "bamusr" + iKpi;
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrOrgUoProfUsers (OrgId, UoId, ProfId, UsrId, OrgDefault, Activo) VALUES ('ORG', 'UO', @p0, @p1, 1, 1)", szPrf, szUsr);
            // The definition names UC_CHART_LINE as the historical chart and gives the action plan
            // one range, 0 to 50 of type 2. GetAllKpi reads both back.
            CoreServicesSite.Exec(EService.Services, "INSERT INTO BAM_KPI_Definition (KPI_Id, KPIName, FreeDefinition) VALUES (@p0, 'Ventas', @p1)", iKpi,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><KPIWizardDef><KPI_Id>" + iKpi + "</KPI_Id><KPI_Name>Ventas</KPI_Name><KPI_Type>0</KPI_Type>"
                + "<Schedule><Active>true</Active><Interval_Type>Hour</Interval_Type><Interval_Value>1</Interval_Value></Schedule>"
                + "<SelectedGraphics><Historical><Id>UC_CHART_LINE</Id><Name>Line</Name></Historical></SelectedGraphics>"
                + "<ActionPlan><Values><Value><Min>0</Min><Max>50</Max><Type>2</Type></Value></Values></ActionPlan></KPIWizardDef>");
            // This assignment row is what puts the KPI in szPrf's list.
            CoreServicesSite.Exec(EService.Services, "INSERT INTO BAM_KPI_OrgUoPrf (KPI_Id, OrgId, UoId, PrfId) VALUES (@p0, 'ORG', 'UO', @p1)", iKpi, szPrf);
            // Values are stored at 03:00, 14:00, 15:00 and 16:00 of one day, each result ten times
            // its hour: 30, 140, 150 and 160.
            foreach (int iHour in new[] { 3, 14, 15, 16 })
                CoreServicesSite.Exec(EService.Services, "INSERT INTO BAM_KPI_Values (KPI_Id, Date, Result, State, Active) VALUES (@p0, @p1, @p2, 0, 0)",
                    iKpi, new DateTime(2020, 5, 10, iHour, 0, 0), iHour * 10);

            var oClient = m_oSite.Client<IBAMService>("BAMService.svc");
            string szToken = CoreServicesSite.Token(szUsr);

            var oList = oClient.GetAllKpi(new GetAllKpiRequest { UsrId = szUsr, SessionToken = szToken, LanguageId = "English", OrgId = "ORG", UoId = "UO", ProfId = szPrf });
            KpiBasicDef oKpi = Assert.Single(oList.KpiList);
            Assert.Equal(iKpi, oKpi.KpiId);
            Assert.Equal("UC_CHART_LINE", oKpi.SelectedGraphics.HistoricalId);
            // Type 2 of the action plan comes back as KpiValueType.Critical.
            Assert.Equal(KpiValueType.Critical, Assert.Single(oKpi.ValueRanges).Type);

            // The window runs from 13:00 to 17:00 of that same day and asks for the historical
            // graphic.
            var oValues = oClient.GetAllValuesKpi(new GetAllValuesKpiRequest { UsrId = szUsr, SessionToken = szToken, LanguageId = "English",
                OrgId = "ORG", UoId = "UO", ProfId = szPrf, KpiId = iKpi, GraphicType = KpiGraphicType.Historical,
                DateFrom = new DateTime(2020, 5, 10, 13, 0, 0), DateTo = new DateTime(2020, 5, 10, 17, 0, 0) });
            // The 03:00 value falls outside the window, and the other three come back in ascending
            // date order.
            Assert.Equal(new[] { 140f, 150f, 160f }, oValues.KpiValues.Values.Select(v => v.Result).ToArray());
            // The second value is the 15:00 one, which shows that dates and results stay paired.
            Assert.Equal(new DateTime(2020, 5, 10, 15, 0, 0), oValues.KpiValues.Values[1].ValueDate);
        }
    }
}
