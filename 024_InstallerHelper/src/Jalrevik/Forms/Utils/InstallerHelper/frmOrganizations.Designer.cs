namespace Jalrevik.Forms.Utils.InstallerHelper
{
    partial class frmOrganizations
    {
        /// Required designer variable.
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.DataGridView grid;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.DataGridViewTextBoxColumn OrgId;
        private System.Windows.Forms.DataGridViewTextBoxColumn OrgUoId;
        private System.Windows.Forms.DataGridViewTextBoxColumn OrgDescription;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOrganizations));
            this.lblMsg = new System.Windows.Forms.Label();
            this.grid = new System.Windows.Forms.DataGridView();
            this.btnOk = new System.Windows.Forms.Button();
            this.OrgId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OrgUoId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OrgDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMsg
            // 
            resources.ApplyResources(this.lblMsg, "lblMsg");
            this.lblMsg.Name = "lblMsg";
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllHeaders;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.OrgId,
            this.OrgUoId,
            this.OrgDescription});
            resources.ApplyResources(this.grid, "grid");
            this.grid.MultiSelect = false;
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.grid_DataError);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // OrgId
            // 
            this.OrgId.DataPropertyName = "OrgId";
            resources.ApplyResources(this.OrgId, "OrgId");
            this.OrgId.Name = "OrgId";
            this.OrgId.ReadOnly = true;
            // 
            // OrgUoId
            // 
            this.OrgUoId.DataPropertyName = "OrgUoId";
            resources.ApplyResources(this.OrgUoId, "OrgUoId");
            this.OrgUoId.Name = "OrgUoId";
            this.OrgUoId.ReadOnly = true;
            // 
            // OrgDescription
            // 
            this.OrgDescription.DataPropertyName = "OrgDescription";
            resources.ApplyResources(this.OrgDescription, "OrgDescription");
            this.OrgDescription.Name = "OrgDescription";
            this.OrgDescription.ReadOnly = true;
            // 
            // frmOrganizations
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.lblMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmOrganizations";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmOrganizations_FormClosing);
            this.Load += new System.EventHandler(this.frmOrganizations_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
