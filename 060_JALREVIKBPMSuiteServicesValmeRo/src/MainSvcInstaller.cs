/*
 * Installer that installation tools find through RunInstaller(true); it registers the process as a
 * Windows service whose name and description come from resources.
 */
using System.Configuration.Install;
using System.ComponentModel;
using System.ServiceProcess;
using JALREVIK.BPMSuite.Services.ValmeRo.Properties;

namespace JALREVIK.BPMSuite.Services.ValmeRo
{
    [RunInstaller(true)]
    public class MainSvcInstaller : Installer
    {
        private ServiceInstaller serviceInstaller = null;
        private ServiceProcessInstaller processInstaller = null;

        public MainSvcInstaller()
        {
            // Carga la instancia del servicio.
            this.serviceInstaller = new ServiceInstaller();
            this.processInstaller = new ServiceProcessInstaller();  
            // The service starts manually and runs under LocalSystem. Its dependency on the MSMQ
            // service makes Windows start the queue service before this one.
            this.serviceInstaller.StartType = ServiceStartMode.Manual;
            this.processInstaller.Account = ServiceAccount.LocalSystem;
            this.serviceInstaller.ServicesDependedOn = new string[] { "MSMQ" };
            this.serviceInstaller.ServiceName = Resource.IDS_SERVICENAME;
            this.serviceInstaller.Description = Resource.IDS_SERVICEDESC;

            // Guarda la instancia del servicio en la colección de instalación.
            this.Installers.Add(this.serviceInstaller);
            this.Installers.Add(this.processInstaller);
        }
    }
}
