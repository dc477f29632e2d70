namespace Jalrevik.Forms.Utils.InstallerHelper
{
    partial class frmMain
    {
        /// Required designer variable.
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.ProgressBar prg;
        private System.Windows.Forms.Label lblTask;

        #region Windows Form Designer generated code

        /// Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.lblMsg = new System.Windows.Forms.Label();
            this.prg = new System.Windows.Forms.ProgressBar();
            this.lblTask = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblMsg
            // 
            this.lblMsg.AccessibleDescription = null;
            this.lblMsg.AccessibleName = null;
            resources.ApplyResources(this.lblMsg, "lblMsg");
            this.lblMsg.Name = "lblMsg";
            // 
            // prg
            // 
            this.prg.AccessibleDescription = null;
            this.prg.AccessibleName = null;
            resources.ApplyResources(this.prg, "prg");
            this.prg.BackgroundImage = null;
            this.prg.Font = null;
            this.prg.Name = "prg";
            // 
            // lblTask
            // 
            this.lblTask.AccessibleDescription = null;
            this.lblTask.AccessibleName = null;
            resources.ApplyResources(this.lblTask, "lblTask");
            this.lblTask.Font = null;
            this.lblTask.Name = "lblTask";
            // 
            // frmMain
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.lblTask);
            this.Controls.Add(this.prg);
            this.Controls.Add(this.lblMsg);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
