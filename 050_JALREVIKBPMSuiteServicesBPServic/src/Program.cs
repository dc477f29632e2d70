using System.ServiceProcess;

namespace JALREVIK.BPMSuite.Services.BPService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            // One service per process; Run blocks until the service stops.
            ServicesToRun = new ServiceBase[] { new MsmqProcessor()};
            
            ServiceBase.Run(ServicesToRun);
        }
    }
}
