using System.Diagnostics;
using System.ServiceModel;
using System.ServiceProcess;
using JALREVIK.BPMSuite.Designer.Services.QuaroRex.Properties;

namespace JALREVIK.BPMSuite.Designer.Services.QuaroRex
{
    /// <summary>
    /// The Windows service JalrevikDBMN (its strings in Properties/Resource): hosts the PBRESI WCF
    /// service (endpoints from the program's configuration) while it runs.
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
            EventLog.WriteEntry(string.Format(Resource.IDS_EVT_STARTWCF, ServiceName));
            m_oHost = new ServiceHost(typeof(Services.PBRESI));
            m_oHost.Open();
            EventLog.WriteEntry(string.Format(Resource.IDS_EVT_STARTEDWCF, ServiceName));
        }

        protected override void OnStop()
        {
            if (m_oHost != null)
            {
                m_oHost.Close();
                m_oHost = null;
            }
        }
    }
}
