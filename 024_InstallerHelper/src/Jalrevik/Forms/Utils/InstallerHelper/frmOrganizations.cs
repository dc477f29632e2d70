using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jalrevik.Forms.Utils.InstallerHelper
{
    /// <summary>
    /// Form that shows all organizations available.
    /// </summary>
    public partial class frmOrganizations : Form
    {
        /// <summary>
        /// Stays false until OK accepts a selection; until then every close is cancelled.
        /// </summary>
        private bool m_bClose;
        private string m_szCnn;
        private DataTable m_DtOrganizations;
        private ComponentResourceManager m_oRes = null;

        /// <summary>
        /// Data table that holds organization information.
        /// </summary>
        public DataTable Organizations
        {
            get
            {
                return m_DtOrganizations;
            }
            set
            {
                m_DtOrganizations = value;
            }
        }

        /// <summary>
        /// Defaul constructor.
        /// </summary>
        /// <param name="pszCnnString">Database connection string.</param>
        public frmOrganizations(string pszCnnString)
            : base()
        {
            InitializeComponent();
            m_oRes = new ComponentResourceManager(typeof(frmOrganizations));
            m_szCnn = pszCnnString;
            m_bClose = false;
        }

        // Destructor
        ~frmOrganizations()
        {
            m_oRes = null;
            GC.Collect();
        }

        // Form's load event
        private void frmOrganizations_Load(object sender, EventArgs e)
        {
            try
            {
                grid.DataSource = m_DtOrganizations;
            }
            catch { }
        }

        // Form's close event
        private void frmOrganizations_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing from the title bar goes through the OK check, so the dialog cannot be
            // dismissed without a choice.
            if (!m_bClose)
            {
                e.Cancel = true;
                btnOk_Click(null, null);
            }
        }

        // OK button click event
        private void btnOk_Click(object sender, EventArgs e)
        {
            // The current row is the one holding the focused cell, whichever cell was clicked.
            if (grid.CurrentRow == null)
            {
                MessageBox.Show(m_oRes.GetString("szSelectOne"), "JALREVIK Technology®", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The choice goes straight into Program's static fields, which UpdateSyncInfo reads
            // when building the organization entry.
            Program.m_OrgId = grid.CurrentRow.Cells["OrgId"].Value.ToString();
            Program.m_OrgUoId = grid.CurrentRow.Cells["OrgUoId"].Value.ToString();
            Program.m_OrgDescription = grid.CurrentRow.Cells["OrgDescription"].Value.ToString();
            m_bClose = true;
            Close();
        }

        // Grid's data error event
        private void grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }
    }
}
