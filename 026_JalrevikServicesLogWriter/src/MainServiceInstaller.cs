/*
 * Registers the log service with the install tools, which find this installer through the
 * RunInstaller attribute, so that the service starts manually, runs under LocalSystem and starts
 * only after MSMQ.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Jalrevik.Services.LogWriter {

    [RunInstaller(true)]
    public class MainServiceInstaller : Installer {

        private ServiceInstaller serviceInstaller;
        private ServiceProcessInstaller processInstaller;

        public MainServiceInstaller() {
            serviceInstaller = new ServiceInstaller();
            processInstaller = new ServiceProcessInstaller();

            serviceInstaller.StartType = ServiceStartMode.Manual;
            // LocalSystem is the SYSTEM account that a newly created log queue grants full control
            // to.
            processInstaller.Account = ServiceAccount.LocalSystem;

            //Dependency with MSMQ service
            serviceInstaller.ServicesDependedOn = new string[] { "MSMQ" };
            serviceInstaller.ServiceName = "JALREVIK LOG Manager";           
           
            Installers.Add(serviceInstaller);
            Installers.Add(processInstaller);
        }
    }
}
