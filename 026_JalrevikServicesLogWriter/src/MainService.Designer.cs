using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Jalrevik.Services.LogWriter {
    public partial class MainService : ServiceBase {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent() {
            this.CanPauseAndContinue = true;
            this.ServiceName = "Jalrevik Log Manager Service";
       
        }
    }
}
