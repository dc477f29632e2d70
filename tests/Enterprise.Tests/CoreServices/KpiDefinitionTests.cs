/*
 * Deserializes a KPI wizard definition with XmlSerializer, then calls KpiBC's private
 * CalcularDateFrom through reflection with a fixed reference time of 2020-05-10 12:00:00. Each
 * case checks the start of the window: for example, 3 measurements of 2 weeks step back 42 days to
 * 2020-03-29. Every expected value is 10 seconds past the stepped-back time. The same definition
 * also checks that the graphics and action plan parsed.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using BusinessLogic.BAM.Factories;
using JALREVIK.BPMSuite.Common.Entities.KpiWizard;
using Xunit;

namespace Enterprise.Tests.CoreServices
{
    /// <summary>
    /// 008 KpiBC: a KPI definition (FreeDefinition XML) read as KpiBC reads it, and the start of
    /// the chart window it gives for a number of measurements.
    /// </summary>
    public class KpiDefinitionTests
    {
        [Theory]
        [InlineData("Minute", 15, 4, "2020-05-10T11:00:10")]
        [InlineData("Hour", 2, 3, "2020-05-10T06:00:10")]
        [InlineData("Day", 1, 7, "2020-05-03T12:00:10")]
        [InlineData("Week", 2, 3, "2020-03-29T12:00:10")]
        public void Window_of_n_measurements_steps_back_by_the_schedule_interval(string pszInterval, int piValue, int piMeasurements, string pszExpectedFrom)
        {
            // Only the Schedule interval type and value change between cases; the rest of the XML
            // is fixed.
            string szDefinition = "<?xml version=\"1.0\" encoding=\"utf-8\"?><KPIWizardDef><KPI_Id>5</KPI_Id><KPI_Name>Ventas</KPI_Name><KPI_Type>0</KPI_Type>"
                + "<Schedule><Active>true</Active><Interval_Type>" + pszInterval + "</Interval_Type><Interval_Value>" + piValue + "</Interval_Value></Schedule>"
                + "<SelectedGraphics><Realtime><Id>UC_GAUGE</Id><Name>Gauge</Name></Realtime></SelectedGraphics>"
                + "<ActionPlan><Values><Value><Min>0</Min><Max>50</Max><Type>2</Type></Value></Values></ActionPlan></KPIWizardDef>";
            KPIWizardDef oDefinition = (KPIWizardDef)new XmlSerializer(typeof(KPIWizardDef)).Deserialize(new StringReader(szDefinition));
            var oKpiBC = KpiFactory.Create();

            // GetMethod returns null when no private instance method has this name, so renaming or
            // changing CalcularDateFrom makes this line throw instead of the assertion failing.
            // The arguments are the definition, the measurement count and the reference time.
            DateTime dtFrom = (DateTime)oKpiBC.GetType().GetMethod("CalcularDateFrom", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(oKpiBC, new object[] { oDefinition, piMeasurements, new DateTime(2020, 5, 10, 12, 0, 0) });

            // Invariant-culture parsing keeps the ISO expected strings independent of the
            // machine's locale.
            Assert.Equal(DateTime.Parse(pszExpectedFrom, System.Globalization.CultureInfo.InvariantCulture), dtFrom);
            Assert.Equal("UC_GAUGE", oDefinition.SelectedGraphics.Realtime.Id);
            Assert.Equal(50, Assert.Single(oDefinition.ActionPlan.Values).Max);
        }
    }
}
