/*
 * Runs as a Windows service that opens a WCF host for PESI on start and closes it on stop. The
 * host field is the only state OnStart and OnStop share.
 */
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceProcess;
using JALREVIK.BPMSuite.Services.ValmeRo.Properties;

namespace JALREVIK.BPMSuite.Services.ValmeRo
{
    /// <summary>
    /// The Windows service MainSvcInstaller installs: hosts the PESI WCF service (endpoints from
    /// the program's configuration) while it runs.
    /// </summary>
    public class MainService : ServiceBase
    {
        private ServiceHost m_oHost;

        public MainService()
        {
            ServiceName = Resource.IDS_SERVICENAME;
        }

        static void Main()
        {
            ServiceBase.Run(new MainService());
        }

        protected override void OnStart(string[] args)
        {
            EventLog.WriteEntry(Resource.IDS_EVT_STARTWCF);
            m_oHost = new ServiceHost(typeof(Services.PESI));
            // If Open throws, the second event log entry is not written.
            m_oHost.Open();
            EventLog.WriteEntry(Resource.IDS_EVT_STARTEDWCF);
        }

        protected override void OnStop()
        {
            // The null check covers a stop when no host was created. Clearing the field keeps a
            // repeated stop from closing the host twice.
            if (m_oHost != null)
            {
                m_oHost.Close();
                m_oHost = null;
            }
        }
    }
}
