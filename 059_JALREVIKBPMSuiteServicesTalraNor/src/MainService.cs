using System.Diagnostics;
using System.ServiceModel;
using System.ServiceProcess;
using JALREVIK.BPMSuite.Services.TalraNor.Properties;

namespace JALREVIK.BPMSuite.Services.TalraNor
{
    /// <summary>
    /// The Windows service MainSvcInstaller installs: hosts the PDGS WCF service (endpoints from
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
            // ServiceHost takes its endpoints and bindings from the configuration entry named
            // after the PDGS service type, so Open fails without one.
            m_oHost = new ServiceHost(typeof(Services.PDGS));
            m_oHost.Open();
            EventLog.WriteEntry(Resource.IDS_EVT_STARTEDWCF);
        }

        protected override void OnStop()
        {
            if (m_oHost != null)
            {
                m_oHost.Close();
                // Cleared so that a repeated stop does not close the same host twice.
                m_oHost = null;
            }
        }
    }
}
