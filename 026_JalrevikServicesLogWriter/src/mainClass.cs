using System.ServiceProcess;

namespace Jalrevik.Services.LogWriter {

    static class mainClass {

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main() {
            // Hands control to the service control manager until the service stops.
            ServiceBase.Run(new ServiceBase[] { new MainService() });
        }
    }
}
