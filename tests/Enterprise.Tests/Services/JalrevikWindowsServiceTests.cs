using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using JALREVIK.BPMSuite.Common.Common;
using Xunit;

namespace Enterprise.Tests.Services
{
    /// <summary>
    /// 161 JalrevikWindowsService started with mono-service as the README starts it: a robot command
    /// (062 RBT_CG_AddCommand) whose Main calls WriteLog is run by 063/064 and leaves the queue.
    /// </summary>
    public class JalrevikWindowsServiceTests
    {
        /// <summary> Queues a robot command whose Main is the given code and runs the service until done says so. </summary>
        private static void RunRobot(string id, string main, Func<bool> done)
        {
            string definition = "<RbtCommand><Id>" + id + "</Id><FreeDefinition><RobotScript><Script><Language>VBScript</Language>"
                + "<EvalCode>?Sub Main\n" + main + "\nEnd Sub?</EvalCode></Script></RobotScript></FreeDefinition></RbtCommand>";
            JALREVIK.BPMSuite.Services.RbtData.DataBase.AddCommand(Encoding.Unicode.GetBytes(definition), Configuration.GetCnnStringJalrevikBPM());
            RunService(done);
        }

        /// <summary> Starts the service as the README does and stops it once done says so (30 s at most). </summary>
        internal static void RunService(Func<bool> done)
        {
            string lockFile = "/tmp/jalrevikwindowsservice-test-" + Guid.NewGuid() + ".lock";
            string bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../161_JalrevikWindowsService/bin/Debug/net48"));
            var start = new ProcessStartInfo("mono-service", "--no-daemon -l:" + lockFile + " -d:" + bin + " JalrevikWindowsService.exe")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process service = Process.Start(start))
            {
                try
                {
                    DateTime until = DateTime.Now.AddSeconds(30);
                    while (DateTime.Now < until && !done())
                        Thread.Sleep(500);
                }
                finally
                {
                    service.Kill();
                    service.WaitForExit();
                    File.Delete(lockFile);
                }
            }
        }

        private static string Count(string table, string id, string column = "cmddefinition")
        {
            return Postgres.Scalar("BusinessProcess", "SELECT count(*) FROM " + table + " WHERE position(@p0 in " + column + ") > 0", Encoding.Unicode.GetBytes("<Id>" + id + "</Id>"));
        }

        [Fact]
        public void ARobotCommandWritesItsLineAndIsGone()
        {
            string id = Guid.NewGuid().ToString();
            string file = "/tmp/h161-robot-" + id + ".txt";
            RunRobot(id, "WriteLog \"" + file + "\", \"robot ran\"", () => Count("rbt_commands", id) == "0" && File.Exists(file) && File.ReadAllText(file).Length > 0);
            Assert.Equal("0", Count("rbt_commands", id));
            Assert.Equal("robot ran", File.ReadAllText(file).Trim());
            File.Delete(file);
        }

        // A Main that fails is retried up to CmdInvalidAttemps (3) more times, each failure recorded
        // (RBT_SE_ScriptFailedAdd), then the command goes to the failed commands (RBT_PR_CommandsFailedAdd).
        [Fact]
        public void ARobotCommandThatKeepsFailingIsMovedToTheFailedCommands()
        {
            string id = Guid.NewGuid().ToString();
            RunRobot(id, "Err.Raise 5", () => Count("rbt_commandsfailed", id) == "1");
            Assert.Equal("1", Count("rbt_commandsfailed", id));
            Assert.Equal("0", Count("rbt_commands", id));
            Assert.Equal("4", Postgres.Scalar("BusinessProcess", "SELECT count(*) FROM rbt_scriptsfailed WHERE cmdid = (SELECT cmdid FROM rbt_commandsfailed WHERE position(@p0 in cmddefinition) > 0)",
                Encoding.Unicode.GetBytes("<Id>" + id + "</Id>")));
        }
    

        /// <summary>
        /// An active activity instance (made for the test) and the ACTDUE command that 057 queues for it, due
        /// at the given start (no working days, no duration: the start is the deadline); its due dispatcher
        /// queues a notification holding the marker. Returns the instance (@p0 of Activity).
        /// </summary>
        private static int QueueActivityDue(string marker, DateTime due)
        {
            int insId = new Random().Next(100000000, 200000000);
            Postgres.Scalar("Jalrevik", "INSERT INTO bprinstsubproactivity (insid, pngid, proid, actid, versionid, ispastate, usrid, ispadate, ispalock)"
                + " VALUES (@p0, 27, 1, 1, 1, 1, 'h27', now(), 0)", insId);
            string source = "<SourceData><BPE><PngId>27</PngId><VersionId>1</VersionId><SubProId>1</SubProId><ActId>1</ActId><InsId>" + insId
                + "</InsId><PngInsId>" + insId + "</PngInsId><Due><StartTime><DateValue>" + due.Date.ToOADate() + "</DateValue><TimeValue>"
                + due.TimeOfDay.TotalDays.ToString("0.000000000000000").Substring(2) + "</TimeValue></StartTime><DueTime>0</DueTime><UnitDueTime>0</UnitDueTime></Due></BPE></SourceData>";
            string dispatchers = "<DispatchersConditions><Condition><EvalCode Language=\"VBScript\">Function EvalCondition\nEvalCondition = True\nEnd Function</EvalCode>"
                + "<Dispatchers><Dispatcher><DispatcherType>NTF</DispatcherType><FreeDefinition><Mail>" + marker + "</Mail></FreeDefinition></Dispatcher></Dispatchers></Condition></DispatchersConditions>";
            JALREVIK.BPMSuite.Services.EvdGenerator.Engine.Process(source, "ACTDUE", dispatchers, "h27", Configuration.GetCnnStringJalrevikBPM());
            return insId;
        }

        private const string Activity = "pngid = 27 AND versionid = 1 AND proid = 1 AND actid = 1 AND insid = @p0";

        // 058 gives the activity its due log and queues the SINGLE job at the deadline (here, in ten days).
        [Fact]
        public void AnActivityDueCommandGivesTheDueLogAndAJob()
        {
            DateTime due = DateTime.Today.AddDays(10).AddHours(15);
            int insId = QueueActivityDue(Guid.NewGuid().ToString(), due);
            string job = "FROM businessprocess.sch_jobs WHERE insid = @p0";
            try
            {
                RunService(() => Postgres.Scalar("BusinessProcess", "SELECT count(*) " + job, insId) == "1");
                Assert.Equal(due.ToString(CultureInfo.InvariantCulture), Postgres.Scalar("BusinessProcess", "SELECT jobnextexecution " + job, insId));
                string dueLog = Encoding.Unicode.GetString(Convert.FromBase64String(Postgres.Scalar("Jalrevik", "SELECT encode(duelog, 'base64') FROM bprinstsubproactivity WHERE " + Activity, insId).Replace("\n", "")));
                Assert.Contains("<DueLog><DueTime><DateValue>", dueLog);
            }
            finally
            {
                Postgres.Scalar("BusinessProcess", "DELETE " + job + "; DELETE FROM jalrevik.bprinstsubproactivity WHERE " + Activity, insId);
            }
        }

        // At the deadline the scheduler pass runs the due dispatchers (061 -> 057: the notification command),
        // marks the activity due (EVD_CP_ActivitySetDue) and removes the job.
        [Fact]
        public void ADueJobMarksTheActivityDueAndRunsItsDispatcher()
        {
            string marker = Guid.NewGuid().ToString();
            int insId = QueueActivityDue(marker, DateTime.Now.AddMinutes(-1));
            byte[] utf16 = Encoding.Unicode.GetBytes(marker);
            string notification = "FROM businessprocess.ntf_commands WHERE position(@p1 in cmddefinition) > 0";
            try
            {
                RunService(() => Postgres.Scalar("BusinessProcess", "SELECT count(*) " + notification, insId, utf16) == "1"
                    && Postgres.Scalar("BusinessProcess", "SELECT count(*) FROM sch_jobs WHERE insid = @p0", insId) == "0");
                Assert.Equal("1", Postgres.Scalar("Jalrevik", "SELECT ispadue FROM bprinstsubproactivity WHERE " + Activity, insId));
                Assert.Equal("1", Postgres.Scalar("BusinessProcess", "SELECT count(*) " + notification, insId, utf16));
                Assert.Equal("0", Postgres.Scalar("BusinessProcess", "SELECT count(*) FROM sch_jobs WHERE insid = @p0", insId));
            }
            finally
            {
                Postgres.Scalar("BusinessProcess", "DELETE " + notification + "; DELETE FROM jalrevik.bprinstsubproactivity WHERE " + Activity, insId, utf16);
            }
        }

        // 117 from a robot script (CreateObject("RbtAnlEjec.Engine")): the analysis's query as an Excel cube under
        // the ANL node's CubesPath, <CubesPath>/<AnlId>/JalrevikExcelCube.xlsx.
        [Fact]
        public void ARobotScriptBuildsTheCubeOfAnAnalysis()
        {
            int anlId = new Random().Next(100000000, 200000000);
            string definition = "<FreeDefinition><Analyze><CnnString>Data Source=127.0.0.1;Initial Catalog=SYAService;User ID=sa;Password=sa;</CnnString>"
                + "<Query>SELECT 'Norte' AS Region, 10 AS Total UNION ALL SELECT 'Sur', 32</Query><Fields>"
                + "<Field><Name>Region</Name><Type>2</Type><Order>0</Order></Field><Field><Name>Total</Name><Type>3</Type><Order>0</Order><AgregationType>0</AgregationType></Field>"
                + "</Fields></Analyze></FreeDefinition>";
            Postgres.Scalar("SYAService", "INSERT INTO anldefinitions (anlid, anlname, anldefinition) VALUES (@p0, 'Ventas', @p1)", anlId, Encoding.Unicode.GetBytes(definition));
            string folder = Path.Combine(RbtAnlEjec.Engine.AnlCubeGetCubePath(), anlId.ToString());
            // the script's last line: AnlEjecute has returned, so the workbook is saved and closed
            string done = "/tmp/h161-cube-" + anlId + ".txt";
            try
            {
                RunRobot(Guid.NewGuid().ToString(), "Set oAnl = CreateObject(\"RbtAnlEjec.Engine\")\noAnl.AnlEjecute " + anlId + ", \"\"\nWriteLog \"" + done + "\", \"built\"",
                    () => File.Exists(done));
                Assert.True(new FileInfo(Path.Combine(folder, "JalrevikExcelCube.xlsx")).Length > 0);
            }
            finally
            {
                File.Delete(done);
                Postgres.Scalar("SYAService", "DELETE FROM anldefinitions WHERE anlid = @p0", anlId);
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        /// <summary> Queues a scheduler dispatcher's SINGLE job (057 SCH), due now, whose Main is the given code. </summary>
        private static void QueueScriptJob(string id, string main)
        {
            var job = new System.Xml.XmlDocument();
            job.LoadXml("<EvtDispatcherConsumerCommandDefinition><SourceData><Id>" + id + "</Id></SourceData><FreeDefinition><Scheduler><Job><Schedule><Type>SINGLE</Type></Schedule>"
                + "<RobotScript><Script><Language>VBScript</Language><EvalCode>?Sub Main\n" + main + "\nEnd Sub?</EvalCode></Script></RobotScript>"
                + "</Job></Scheduler></FreeDefinition></EvtDispatcherConsumerCommandDefinition>");
            Assert.True(JALREVIK.BPMSuite.Services.EvdGenerator.EvdCnnOledb.EvdCnn_Process(Configuration.GetCnnStringJalrevikBPM(), job, "SCH", 0, DateTime.Now, "", 0));
        }

        // A scheduler dispatcher's job (057 SCH) due now: its script runs through 064, and a SINGLE job is removed.
        [Fact]
        public void ADueScriptJobRunsAndASingleOneIsRemoved()
        {
            string id = Guid.NewGuid().ToString();
            string file = "/tmp/h27-job-" + id + ".txt";
            QueueScriptJob(id, "WriteLog \"" + file + "\", \"job ran\"");
            try
            {
                RunService(() => File.Exists(file) && Count("sch_jobs", id, "jobdefinitions") == "0");
                Assert.Equal("job ran", File.ReadAllText(file).Trim());
                Assert.Equal("0", Count("sch_jobs", id, "jobdefinitions"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        // Another event command on the queue (an activity end): 058 runs its dispatchers through 057 (the notification
        // command) and removes it.
        [Fact]
        public void AnotherEventCommandRunsItsDispatchersAndIsRemoved()
        {
            string marker = Guid.NewGuid().ToString();
            string command = "<EvtDispatcherCommandDefinition><SourceData><BPE><PngId>27</PngId><VersionId>1</VersionId><SubProId>1</SubProId><ActId>1</ActId>"
                + "<InsId>1</InsId><PngInsId>1</PngInsId></BPE></SourceData><CmdType>ACTEND</CmdType><DispatchersConditions><Condition>"
                + "<EvalCode Language=\"VBScript\">Function EvalCondition\nEvalCondition = True\nEnd Function</EvalCode><Dispatchers><Dispatcher>"
                + "<DispatcherType>NTF</DispatcherType><FreeDefinition><Mail>" + marker + "</Mail></FreeDefinition></Dispatcher></Dispatchers></Condition>"
                + "</DispatchersConditions><UsrId>h27</UsrId></EvtDispatcherCommandDefinition>";
            JALREVIK.BPMSuite.Services.EvdData.DataBase.AddCommand(Encoding.Unicode.GetBytes(command), Configuration.GetCnnStringJalrevikBPM());
            byte[] utf16 = Encoding.Unicode.GetBytes(marker);
            string queued = "FROM businessprocess.evd_commands WHERE position(@p0 in cmddefinition) > 0";
            string notification = "FROM businessprocess.ntf_commands WHERE position(@p0 in cmddefinition) > 0";
            try
            {
                RunService(() => Postgres.Scalar("BusinessProcess", "SELECT count(*) " + queued, utf16) == "0");
                Assert.Equal("0", Postgres.Scalar("BusinessProcess", "SELECT count(*) " + queued, utf16));
                Assert.Equal("1", Postgres.Scalar("BusinessProcess", "SELECT count(*) " + notification, utf16));
            }
            finally
            {
                Postgres.Scalar("BusinessProcess", "DELETE " + queued + "; DELETE " + notification, utf16);
            }
        }

        // A due job whose activity is locked is kept (SCH CheckISPALock): a job due after it runs in the same pass,
        // the locked one stays, its activity not due.
        [Fact]
        public void ALockedActivitysDueJobIsKept()
        {
            string marker = Guid.NewGuid().ToString();
            int insId = QueueActivityDue(marker, DateTime.Today.AddDays(10));
            string job = "FROM businessprocess.sch_jobs WHERE insid = @p0";
            string file = "/tmp/h27-after-" + marker + ".txt";
            try
            {
                RunService(() => Postgres.Scalar("BusinessProcess", "SELECT count(*) " + job, insId) == "1");
                Postgres.Scalar("Jalrevik", "UPDATE bprinstsubproactivity SET ispalock = 1 WHERE " + Activity + "; UPDATE businessprocess.sch_jobs SET jobnextexecution = @p1 WHERE insid = @p0",
                    insId, DateTime.Now.AddMinutes(-1));
                QueueScriptJob(marker, "WriteLog \"" + file + "\", \"after\"");
                RunService(() => File.Exists(file));
                Assert.Equal("1", Postgres.Scalar("BusinessProcess", "SELECT count(*) " + job, insId));
                Assert.NotEqual("1", Postgres.Scalar("Jalrevik", "SELECT ispadue FROM bprinstsubproactivity WHERE " + Activity, insId));
            }
            finally
            {
                File.Delete(file);
                Postgres.Scalar("BusinessProcess", "DELETE " + job + "; DELETE FROM jalrevik.bprinstsubproactivity WHERE " + Activity, insId);
            }
        }

        // A job whose script fails counts an invalid attempt each pass; past CmdInvalidAttemps (3) it goes to the failed jobs.
        [Fact]
        public void AJobThatKeepsFailingIsMovedToTheFailedJobs()
        {
            string id = Guid.NewGuid().ToString();
            QueueScriptJob(id, "Err.Raise 5");
            RunService(() => Count("sch_jobsfailed", id, "jobdefinitions") == "1");
            Assert.Equal("0", Count("sch_jobs", id, "jobdefinitions"));
            Assert.Equal("4", Postgres.Scalar("BusinessProcess", "SELECT cmdinvalidattemps FROM sch_jobsfailed WHERE position(@p0 in jobdefinitions) > 0", Encoding.Unicode.GetBytes("<Id>" + id + "</Id>")));
        }
    }
}
