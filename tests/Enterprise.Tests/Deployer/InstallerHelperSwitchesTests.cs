using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Enterprise.Tests.Deployer
{
    /// <summary>
    /// 024: the installer's command-line switches. The program (a WinForms exe) is started as the
    /// installer starts it, under a virtual display; every missing switch is written to its
    /// log.txt before it shows its error box, and the program is then ended.
    /// </summary>
    public class InstallerHelperSwitchesTests
    {
        private static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        private static readonly string Exe = Path.Combine(Dir, "Jalrevik.Forms.Utils.InstallerHelper.exe");

        private static string Run(string args)
        {
            string log = Path.Combine(Dir, "log.txt");
            if (File.Exists(log))
                File.Delete(log);

            // setsid: the program, its display and the wrapper form one process group, ended together.
            ProcessStartInfo info = new ProcessStartInfo("setsid", "xvfb-run -a mono \"" + Exe + "\" " + args) { UseShellExecute = false };
            using (Process process = Process.Start(info))
            {
                try
                {
                    for (int i = 0; i < 300 && !(File.Exists(log) && File.ReadAllText(log).Contains("Por favor contactese")); i++)
                        Thread.Sleep(100);
                }
                finally
                {
                    using (Process kill = Process.Start(new ProcessStartInfo("kill", "-TERM -- -" + process.Id) { UseShellExecute = false }))
                        kill.WaitForExit();
                    process.WaitForExit(5000);
                }
            }
            return File.Exists(log) ? File.ReadAllText(log) : string.Empty;
        }

        [Theory]
        // /T (trusted) makes user and password optional; the other three are always required.
        [InlineData("/JalrevikWebServer:web01 /T", new[] { "Falta /FormsWebServer:.", "Falta /JalrevikSqlServer:.", "Falta /JalrevikDB:." },
            new[] { "Falta /JalrevikWebServer:.", "Falta usuario", "Falta password" })]
        // Without /T both are required; flags are case-sensitive, so "/t" is not /T.
        [InlineData("/JalrevikWebServer:web01 /FormsWebServer:forms01 /JalrevikSqlServer:db01:1433 /JalrevikDB:Jalrevik /U:sa /t",
            new[] { "Falta password de base de datos (/P:)." },
            new[] { "Falta /", "Falta usuario" })]
        public void MissingSwitchesAreAllReported(string args, string[] reported, string[] notReported)
        {
            string log = Run(args);

            foreach (string line in reported)
                Assert.Contains(line, log);
            foreach (string line in notReported)
                Assert.DoesNotContain(line, log);
        }
    }
}
