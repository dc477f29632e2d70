/*
 * Registers the Windows service at install time: the RunInstaller attribute makes the install tool
 * run this class, which adds one installer for the service entry and one for the account its
 * process runs under.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.Security.Principal;
using System.ServiceProcess;
using System.Timers;
using System.Data.SqlClient;
using System.ServiceModel;
using JALREVIK.BPMSuite.Services.TalraNor.Properties;

namespace JALREVIK.BPMSuite.Services.TalraNor
{
    ///////////////////////////////////////////////////////////////////////
    //////////// INSTALLER CLASS

    // Force installer of service in project
    [RunInstaller(true)]
    public class MainSvcInstaller : Installer
    {
        private ServiceInstaller serviceInstaller;
        private ServiceProcessInstaller processInstaller;

        public MainSvcInstaller()
        {
            serviceInstaller = new ServiceInstaller();
            processInstaller = new ServiceProcessInstaller();

            // Security - LocalSystem 
            processInstaller.Account = ServiceAccount.LocalSystem;

            // Manual start means the service does not launch at boot; the service name and
            // description come from the resource file.
            serviceInstaller.StartType = ServiceStartMode.Manual;
            serviceInstaller.ServiceName = Resource.IDS_SERVICENAME;
            serviceInstaller.Description = Resource.IDS_SERVICEDESC;

            // Service Dependency
            serviceInstaller.ServicesDependedOn = new string[] { "aspnet_state" };

            // Both installers must be added so the service is created with the account set above.
            Installers.Add(serviceInstaller); 
            Installers.Add(processInstaller);
        }
    }
}
