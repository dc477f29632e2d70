using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using JALREVIK.BPMSuite.Utils.LogManager;
using Xunit;

namespace Enterprise.Tests.LogWriter
{
    public class LogWriterTests
    {
        [Fact]
        public void EntrySentThroughTheQueueIsWrittenByTheRunningService()
        {
            string bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "../../../../../026_JalrevikServicesLogWriter/bin/Debug/net48"));
            // Where the service's own Jalrevik.Services.LogWriter.exe.config sends AddLog.
            string file = "/var/log/jalrevik/JalrevikLog_" + DateTime.Now.ToString("yyyyMMdd") + ".xml";
            string marker = "entry " + Guid.NewGuid();

            string lockFile = "/tmp/logwriter-test-" + Guid.NewGuid() + ".lock";
            var start = new ProcessStartInfo("mono-service", "--no-daemon -l:" + lockFile + " -d:" + bin + " Jalrevik.Services.LogWriter.exe")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process service = Process.Start(start))
            {
                try
                {
                    Thread.Sleep(3000);
                    var entry = new LogEntity { Module = "Enterprise.Tests" };
                    entry.Exception.Message = marker;
                    entry.ErrorObject.Number = 5;
                    Assert.True(Engine.SendToMessageQueue(entry));

                    DateTime until = DateTime.Now.AddSeconds(30);
                    while (DateTime.Now < until && !(File.Exists(file) && File.ReadAllText(file).Contains(marker)))
                        Thread.Sleep(200);
                }
                finally
                {
                    service.Kill();
                    File.Delete(lockFile);
                }
            }
            string written = File.ReadAllText(file);
            Assert.Contains(marker, written);
            Assert.Contains("<SourceId>Enterprise.Tests</SourceId>", written);
        }
    }
}
