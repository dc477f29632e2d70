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
        private static string Hex(string text)
        {
            return "'\\x" + BitConverter.ToString(Encoding.Unicode.GetBytes(text)).Replace("-", "") + "'::bytea";
        }

        /// <summary> Queues a robot command whose Main is the given code and runs the service until done says so. </summary>
        private static void RunRobot(string id, string main, Func<bool> done)
        {
            string lockFile = "/tmp/jalrevikwindowsservice-test-" + Guid.NewGuid() + ".lock";
            string definition = "<RbtCommand><Id>" + id + "</Id><FreeDefinition><RobotScript><Script><Language>VBScript</Language>"
                + "<EvalCode>?Sub Main\n" + main + "\nEnd Sub?</EvalCode></Script></RobotScript></FreeDefinition></RbtCommand>";
            JALREVIK.BPMSuite.Services.RbtData.DataBase.AddCommand(Encoding.Unicode.GetBytes(definition), Configuration.GetCnnStringJalrevikBPM());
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

        private static string Count(string table, string id)
        {
            return Postgres.Run("businessprocess", "SELECT count(*) FROM " + table + " WHERE position(" + Hex("<Id>" + id + "</Id>") + " in cmddefinition) > 0;");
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
    }
}
