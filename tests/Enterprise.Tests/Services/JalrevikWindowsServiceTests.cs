using System;
using System.Diagnostics;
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
        /// <summary> The UTF-16 bytes of the text (how the command queues store definitions) as a PostgreSQL bytea literal. </summary>
        internal static string Hex(string text)
        {
            return "'\\x" + BitConverter.ToString(Encoding.Unicode.GetBytes(text)).Replace("-", "") + "'::bytea";
        }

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
            return Postgres.Run("businessprocess", "SELECT count(*) FROM " + table + " WHERE position(" + Hex("<Id>" + id + "</Id>") + " in " + column + ") > 0;");
        }

        [Fact]
        public void ARobotCommandWritesItsLineAndIsGone()
        {
            string id = Guid.NewGuid().ToString();
            string file = "/tmp/h161-robot-" + id + ".txt";
            RunRobot(id, "WriteLog \"" + file + "\", \"robot ran\"", () => Count("rbt_commands", id) == "0" && File.Exists(file));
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
            string cmdId = Postgres.Run("businessprocess", "SELECT cmdid FROM rbt_commandsfailed WHERE position(" + Hex("<Id>" + id + "</Id>") + " in cmddefinition) > 0;");
            Assert.Equal("4", Postgres.Run("businessprocess", "SELECT count(*) FROM rbt_scriptsfailed WHERE cmdid = " + cmdId + ";"));
        }
    

        /// <summary>
        /// An active activity instance (made for the test) and the ACTDUE command that 057 queues for it, due
        /// at the given start (no working days, no duration: the start is the deadline); its due dispatcher
        /// queues a notification holding the marker. Returns the where clause of the instance.
        /// </summary>
        private static string QueueActivityDue(string marker, DateTime due)
        {
            int insId = new Random().Next(100000000, 200000000);
            string where = "pngid = 27 AND versionid = 1 AND proid = 1 AND actid = 1 AND insid = " + insId;
            Postgres.Run("jalrevik", "INSERT INTO bprinstsubproactivity (insid, pngid, proid, actid, versionid, ispastate, usrid, ispadate, ispalock)"
                + " VALUES (" + insId + ", 27, 1, 1, 1, 1, 'h27', now(), 0);");
            string source = "<SourceData><BPE><PngId>27</PngId><VersionId>1</VersionId><SubProId>1</SubProId><ActId>1</ActId><InsId>" + insId
                + "</InsId><PngInsId>" + insId + "</PngInsId><Due><StartTime><DateValue>" + due.Date.ToOADate() + "</DateValue><TimeValue>"
                + due.TimeOfDay.TotalDays.ToString("0.000000000000000").Substring(2) + "</TimeValue></StartTime><DueTime>0</DueTime><UnitDueTime>0</UnitDueTime></Due></BPE></SourceData>";
            string dispatchers = "<DispatchersConditions><Condition><EvalCode Language=\"VBScript\">Function EvalCondition\nEvalCondition = True\nEnd Function</EvalCode>"
                + "<Dispatchers><Dispatcher><DispatcherType>NTF</DispatcherType><FreeDefinition><Mail>" + marker + "</Mail></FreeDefinition></Dispatcher></Dispatchers></Condition></DispatchersConditions>";
            JALREVIK.BPMSuite.Services.EvdGenerator.Engine.Process(source, "ACTDUE", dispatchers, "h27", Configuration.GetCnnStringJalrevikBPM());
            return where;
        }

        // 058 gives the activity its due log and queues the SINGLE job at the deadline (here, in ten days).
        [Fact]
        public void AnActivityDueCommandGivesTheDueLogAndAJob()
        {
            DateTime due = DateTime.Today.AddDays(10).AddHours(15);
            string where = QueueActivityDue(Guid.NewGuid().ToString(), due);
            string insId = where.Substring(where.LastIndexOf(' ') + 1);
            string job = "FROM businessprocess.sch_jobs WHERE insid = " + insId;
            try
            {
                RunService(() => Postgres.Run("businessprocess", "SELECT count(*) " + job) == "1");
                Assert.Equal(due.ToString("yyyy-MM-dd HH:mm:ss"), Postgres.Run("businessprocess", "SELECT jobnextexecution " + job));
                string dueLog = Encoding.Unicode.GetString(Convert.FromBase64String(Postgres.Run("jalrevik", "SELECT encode(duelog, 'base64') FROM bprinstsubproactivity WHERE " + where).Replace("\n", "")));
                Assert.Contains("<DueLog><DueTime><DateValue>", dueLog);
            }
            finally
            {
                Postgres.Run("businessprocess", "DELETE " + job + "; DELETE FROM jalrevik.bprinstsubproactivity WHERE " + where + ";");
            }
        }

        // At the deadline the scheduler pass runs the due dispatchers (061 -> 057: the notification command),
        // marks the activity due (EVD_CP_ActivitySetDue) and removes the job.
        [Fact]
        public void ADueJobMarksTheActivityDueAndRunsItsDispatcher()
        {
            string marker = Guid.NewGuid().ToString();
            string where = QueueActivityDue(marker, DateTime.Now.AddMinutes(-1));
            string insId = where.Substring(where.LastIndexOf(' ') + 1);
            string notification = "FROM businessprocess.ntf_commands WHERE position(" + Hex(marker) + " in cmddefinition) > 0";
            try
            {
                RunService(() => Postgres.Run("businessprocess", "SELECT count(*) " + notification) == "1"
                    && Postgres.Run("businessprocess", "SELECT count(*) FROM sch_jobs WHERE insid = " + insId) == "0");
                Assert.Equal("1", Postgres.Run("jalrevik", "SELECT ispadue FROM bprinstsubproactivity WHERE " + where));
                Assert.Equal("1", Postgres.Run("businessprocess", "SELECT count(*) " + notification));
                Assert.Equal("0", Postgres.Run("businessprocess", "SELECT count(*) FROM sch_jobs WHERE insid = " + insId));
            }
            finally
            {
                Postgres.Run("businessprocess", "DELETE " + notification + "; DELETE FROM jalrevik.bprinstsubproactivity WHERE " + where + ";");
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
            Postgres.Run("syaservice", "INSERT INTO anldefinitions (anlid, anlname, anldefinition) VALUES (" + anlId + ", 'Ventas', " + Hex(definition) + ");");
            string folder = Path.Combine(RbtAnlEjec.Engine.AnlCubeGetCubePath(), anlId.ToString());
            try
            {
                RunRobot(Guid.NewGuid().ToString(), "Set oAnl = CreateObject(\"RbtAnlEjec.Engine\")\noAnl.AnlEjecute " + anlId + ", \"\"",
                    () => File.Exists(Path.Combine(folder, "JalrevikExcelCube.xlsx")));
                Assert.True(new FileInfo(Path.Combine(folder, "JalrevikExcelCube.xlsx")).Length > 0);
            }
            finally
            {
                Postgres.Run("syaservice", "DELETE FROM anldefinitions WHERE anlid = " + anlId + ";");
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
            string queued = "FROM businessprocess.evd_commands WHERE position(" + Hex(marker) + " in cmddefinition) > 0";
            string notification = "FROM businessprocess.ntf_commands WHERE position(" + Hex(marker) + " in cmddefinition) > 0";
            try
            {
                RunService(() => Postgres.Run("businessprocess", "SELECT count(*) " + queued) == "0");
                Assert.Equal("0", Postgres.Run("businessprocess", "SELECT count(*) " + queued));
                Assert.Equal("1", Postgres.Run("businessprocess", "SELECT count(*) " + notification));
            }
            finally
            {
                Postgres.Run("businessprocess", "DELETE " + queued + "; DELETE " + notification + ";");
            }
        }

        // A due job whose activity is locked is kept (SCH CheckISPALock): a job due after it runs in the same pass,
        // the locked one stays, its activity not due.
        [Fact]
        public void ALockedActivitysDueJobIsKept()
        {
            string marker = Guid.NewGuid().ToString();
            string where = QueueActivityDue(marker, DateTime.Today.AddDays(10));
            string insId = where.Substring(where.LastIndexOf(' ') + 1);
            string job = "FROM businessprocess.sch_jobs WHERE insid = " + insId;
            string file = "/tmp/h27-after-" + marker + ".txt";
            try
            {
                RunService(() => Postgres.Run("businessprocess", "SELECT count(*) " + job) == "1");
                Postgres.Run("jalrevik", "UPDATE bprinstsubproactivity SET ispalock = 1 WHERE " + where + "; UPDATE businessprocess.sch_jobs SET jobnextexecution = '"
                    + DateTime.Now.AddMinutes(-1).ToString("yyyy-MM-dd HH:mm:ss") + "' WHERE insid = " + insId + ";");
                QueueScriptJob(marker, "WriteLog \"" + file + "\", \"after\"");
                RunService(() => File.Exists(file));
                Assert.Equal("1", Postgres.Run("businessprocess", "SELECT count(*) " + job));
                Assert.NotEqual("1", Postgres.Run("jalrevik", "SELECT ispadue FROM bprinstsubproactivity WHERE " + where));
            }
            finally
            {
                File.Delete(file);
                Postgres.Run("businessprocess", "DELETE " + job + "; DELETE FROM jalrevik.bprinstsubproactivity WHERE " + where + ";");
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
            Assert.Equal("4", Postgres.Run("businessprocess", "SELECT cmdinvalidattemps FROM sch_jobsfailed WHERE position(" + Hex("<Id>" + id + "</Id>") + " in jobdefinitions) > 0;"));
        }
    }
}
