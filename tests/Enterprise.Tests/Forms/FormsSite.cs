using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using Jalrevik.Forms.BackEnd.SVC.ServiceContracts;

namespace Enterprise.Tests.Forms
{
    /// <summary>
    /// The Forms sites as the README starts them (`bash sites.sh FormsSVC FormsV2`): 083's
    /// SingleService.svc at /JalrevikFormsSVC/ and 086 at /v2/ on 127.0.0.1, started once a run.
    /// </summary>
    public static class FormsSite
    {
        public const string SvcUrl = "http://127.0.0.1/JalrevikFormsSVC/ServiceImplementation/SingleService.svc";
        public const string V2Url = "http://127.0.0.1/v2/";
        private static bool started;

        public static string RepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "sites.sh")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        public static void Start()
        {
            lock (typeof(FormsSite))
            {
                if (started) return;
                using (Process p = Process.Start(new ProcessStartInfo("bash", "sites.sh FormsSVC FormsV2") { WorkingDirectory = RepoRoot(), UseShellExecute = false }))
                    p.WaitForExit();
                started = true;
            }
        }

        /// <summary>A basicHttpBinding client of SingleService.svc.</summary>
        public static ISingleService Client()
        {
            Start();
            BasicHttpBinding binding = new BasicHttpBinding { MaxReceivedMessageSize = 67108864, SendTimeout = TimeSpan.FromMinutes(3) };
            return new ChannelFactory<ISingleService>(binding, new EndpointAddress(SvcUrl)).CreateChannel();
        }
    }
}
