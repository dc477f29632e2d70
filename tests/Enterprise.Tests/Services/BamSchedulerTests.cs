using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Enterprise.Tests.Services
{
    /// <summary>
    /// 022 BAM scheduler, started as the README starts it: a due KPI whose stored procedure
    /// (database Services) takes one parameter is measured and its value stored; a critical one queues its mail.
    /// </summary>
    public class BamSchedulerTests
    {
        private const int KpiId = 32001;

        private static string Psql(string sql)
        {
            return Postgres.Run("services", sql);
        }

        private static void CleanUp()
        {
            Psql("DELETE FROM bam_kpi_values WHERE kpi_id = " + KpiId + "; DELETE FROM bam_kpi_schedulererrors WHERE kpi_id = " + KpiId +
                 "; DELETE FROM bam_kpi_schedule WHERE kpi_id = " + KpiId + "; DELETE FROM bam_kpi_definition WHERE kpi_id = " + KpiId +
                 "; DROP FUNCTION IF EXISTS kpi_ventasporregion(integer);");
        }

        /// <summary> The KPI (procedure KPI_VentasPorRegion(@Region = 7) gives 42, in the state of the action plan
        /// given), due a minute ago; the scheduler runs until done or an error row; gives the errors. </summary>
        private static string Measure(string actionPlan, Func<bool> done)
        {
            string definition = "<KPIWizardDef><KPI_Id>" + KpiId + "</KPI_Id><KPI_Name>Ventas por region</KPI_Name><KPI_Type>0</KPI_Type>"
                + actionPlan + "<SP_Name>KPI_VentasPorRegion</SP_Name>"
                + "<SP_Params><Param><Name>@Region</Name><Type>int</Type><MixedValue>7</MixedValue></Param></SP_Params></KPIWizardDef>";
            CleanUp();
            // The KPI's own procedure, as its author would have written it on the Services database.
            Psql("CREATE FUNCTION kpi_ventasporregion(region integer) RETURNS TABLE(\"Total\" bigint) LANGUAGE sql AS $$ SELECT region * 6::bigint $$;\n"
                + "INSERT INTO bam_kpi_definition (kpi_id, kpiname, interval_type, interval_value, freedefinition) VALUES (" + KpiId + ", 'Ventas por region', 0, 5, '" + definition + "');\n"
                + "INSERT INTO bam_kpi_schedule (kpi_id, due) VALUES (" + KpiId + ", localtimestamp - interval '1 minute');");

            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "../../../../../022_JalrevikServices/bin/Debug/net48/Jalrevik.Services.exe"));
            var start = new ProcessStartInfo("setsid", "xvfb-run -a mono " + exe) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["MONO_MESSAGING_PROVIDER"] = "rabbitmq";
            string errors = "";
            using (Process scheduler = Process.Start(start))
            {
                try
                {
                    DateTime until = DateTime.Now.AddSeconds(40);
                    while (DateTime.Now < until && !done() && errors == "")
                    {
                        Thread.Sleep(500);
                        errors = Psql("SELECT errors FROM bam_kpi_schedulererrors WHERE kpi_id = " + KpiId + ";");
                    }
                }
                finally
                {
                    // setsid made the scheduler the leader of its own process group: xvfb-run, Xvfb and mono end together.
                    Process.Start("kill", "-TERM -- -" + scheduler.Id).WaitForExit();
                }
            }
            return errors;
        }

        [Fact]
        public void AKpiWhoseProcedureTakesOneParameterIsMeasured()
        {
            string result = "";
            try
            {
                string errors = Measure("<ActionPlan><Values><Value><Min>-1</Min><Max>-1</Max><Type>0</Type></Value></Values></ActionPlan>",
                    () => (result = Psql("SELECT result::bigint FROM bam_kpi_values WHERE kpi_id = " + KpiId + " AND active;")) != "");
                Assert.Equal("", errors);
                Assert.Equal("42", result);
            }
            finally
            {
                CleanUp();
            }
        }

        // A critical value queues the critical mail and script (149 -> NTF_CG_AddCommand, 021 RBT_CG_AddCommand) and reads the repeat interval of the
        // BAM node (137 JalrevikServiceConfig.Engine): the KPI counts its minutes and stays active.
        [Fact]
        public void ACriticalKpiQueuesItsMailAndStaysActive()
        {
            string marker = Guid.NewGuid().ToString();
            string notification = "FROM businessprocess.ntf_commands WHERE position(" + JalrevikWindowsServiceTests.Hex(marker) + " in cmddefinition) > 0";
            string robot = notification.Replace("ntf_commands", "rbt_commands");
            try
            {
                string errors = Measure("<ActionPlan><Values><Value><Min>-1</Min><Max>-1</Max><Type>2</Type></Value></Values><Action><State><Id>2</Id>"
                    + "<Mail Selected=\"true\"><Definition>&lt;NtfCommand&gt;&lt;Subject&gt;" + marker + "&lt;/Subject&gt;&lt;/NtfCommand&gt;</Definition></Mail>"
                    + "<Script Selected=\"true\"><Definition>&lt;RbtCommand&gt;&lt;Id&gt;" + marker + "&lt;/Id&gt;&lt;/RbtCommand&gt;</Definition></Script></State></Action></ActionPlan>",
                    () => Psql("SELECT count(*) FROM bam_kpi_values WHERE kpi_id = " + KpiId + " AND active;") == "1");
                Assert.Equal("", errors);
                Assert.Equal("1", Psql("SELECT count(*) " + notification + ";"));
                Assert.Equal("1", Psql("SELECT count(*) " + robot + ";"));
                Assert.Equal("t|5", Psql("SELECT active, valuesprocess FROM bam_kpi_schedule WHERE kpi_id = " + KpiId + ";"));
            }
            finally
            {
                CleanUp();
                Psql("DELETE " + notification + "; DELETE " + robot + ";");
            }
        }
    }
}
