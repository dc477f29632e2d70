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
        [Fact]
        public void ARobotCommandWritesItsLineAndIsGone()
        {
            string file = "/tmp/h161-robot-" + Guid.NewGuid() + ".txt";
            string lockFile = "/tmp/jalrevikwindowsservice-test-" + Guid.NewGuid() + ".lock";
            string definition = "<RbtCommand><FreeDefinition><RobotScript><Script><Language>VBScript</Language>"
                + "<EvalCode>?Sub Main\nWriteLog \"" + file + "\", \"robot ran\"\nEnd Sub?</EvalCode></Script></RobotScript></FreeDefinition></RbtCommand>";
            JALREVIK.BPMSuite.Services.RbtData.DataBase.AddCommand(Encoding.Unicode.GetBytes(definition), Configuration.GetCnnStringJalrevikBPM());
            string hex = BitConverter.ToString(Encoding.Unicode.GetBytes(file)).Replace("-", "");
            string bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../161_JalrevikWindowsService/bin/Debug/net48"));
            var start = new ProcessStartInfo("mono-service", "--no-daemon -l:" + lockFile + " -d:" + bin + " JalrevikWindowsService.exe")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            string left = null;
            using (Process service = Process.Start(start))
            {
                try
                {
                    DateTime until = DateTime.Now.AddSeconds(30);
                    while (DateTime.Now < until && (left != "0" || !File.Exists(file)))
                    {
                        Thread.Sleep(500);
                        left = Postgres.Run("businessprocess", "SELECT count(*) FROM rbt_commands WHERE position('\\x" + hex + "'::bytea in cmddefinition) > 0;");
                    }
                }
                finally
                {
                    service.Kill();
                    service.WaitForExit();
                    File.Delete(lockFile);
                }
            }
            Assert.Equal("0", left);
            Assert.Equal("robot ran", File.ReadAllText(file).Trim());
            File.Delete(file);
        }
    }
}
