/*
 * A fixed-size login dialog built entirely in code. The user box starts filled from
 * Program.m_JalrevikUser and the password box always starts empty. Both Enter and the OK button
 * end the dialog with DialogResult.OK, after btnOk_Click has copied both boxes into Program's
 * static fields. Escape or Cancel close it without writing anything.
 */
using System;
using System.Windows.Forms;

namespace Jalrevik.Forms.Utils.InstallerHelper
{
    /// <summary>
    /// Asks for the Jalrevik user the process is synchronized with (frmMain.SyncBPs): OK keeps the
    /// user and password in Program.m_JalrevikUser/m_JalrevikPwd; Cancel skips the organization
    /// lookup.
    /// </summary>
    public class frmLogin : Form
    {
        private readonly TextBox txtUser = new TextBox();
        private readonly TextBox txtPwd = new TextBox();

        public frmLogin()
        {
            Label lblUser = new Label { Text = "Usuario:", Left = 12, Top = 15, Width = 80 };
            Label lblPwd = new Label { Text = "Contraseña:", Left = 12, Top = 45, Width = 80 };
            txtUser.SetBounds(95, 12, 200, 20);
            txtPwd.SetBounds(95, 42, 200, 20);
            // The password is masked, so the user has to type it each time the dialog opens.
            txtPwd.UseSystemPasswordChar = true;
            Button btnOk = new Button { Text = "Aceptar", DialogResult = DialogResult.OK, Left = 139, Top = 75 };
            Button btnCancel = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Left = 220, Top = 75 };
            // Because DialogResult is set on the button, one click sets the dialog result and also
            // runs btnOk_Click.
            btnOk.Click += btnOk_Click;

            Text = "JALREVIK Forms";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(310, 110);
            Controls.AddRange(new Control[] { lblUser, txtUser, lblPwd, txtPwd, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            txtUser.Text = Program.m_JalrevikUser;
        }

        /// <summary>
        /// This is the only place the shared fields are written, so on Cancel they keep whatever
        /// values they held before.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            Program.m_JalrevikUser = txtUser.Text;
            Program.m_JalrevikPwd = txtPwd.Text;
        }
    }
}
