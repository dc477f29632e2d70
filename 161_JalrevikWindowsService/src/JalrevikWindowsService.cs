using System;
using System.ServiceProcess;
using System.Threading;
using JALREVIK.BPMSuite.Common.Common;
using log4net;

namespace JalrevikWindowsService
{
    /// <summary>
    /// The host that 029 Configuration names: runs one pass of 058 (events) and of 063 (robot scripts)
    /// every RefreshTime milliseconds of their service nodes, on the BusinessProcess connection.
    /// </summary>
    public class JalrevikWindowsService : ServiceBase
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(JalrevikWindowsService));
        private readonly ManualResetEvent stopping = new ManualResetEvent(false);

        static void Main()
        {
            ServiceBase.Run(new JalrevikWindowsService());
        }

        public JalrevikWindowsService()
        {
            ServiceName = "JalrevikWindowsService";
        }

        protected override void OnStart(string[] args)
        {
            var evd = Configuration.GetServiceConfigEVD();
            evd.ConnectionString = Configuration.GetCnnStringJalrevikBPM();
            var rbt = Configuration.GetServiceConfigRBT();
            rbt.ConnectionString = evd.ConnectionString;
            Loop(() => JALREVIK.BPMSuite.Services.EvdProcessor.Engine.Process(evd, log), evd.RefreshTime);
            Loop(() => JALREVIK.BPMSuite.Services.RbtProcessor.Engine.Process(rbt, log), rbt.RefreshTime);
        }

        private void Loop(Action pass, int refreshTime)
        {
            new Thread(() =>
            {
                do
                {
                    try { pass(); }
                    catch (Exception ex) { log.Error(ex.Message, ex); }
                } while (!stopping.WaitOne(refreshTime));
            }) { IsBackground = true }.Start();
        }

        protected override void OnStop()
        {
            stopping.Set();
        }
    }
}
