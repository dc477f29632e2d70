// Stand-in for the OLE DB Data Link Properties dialog (ProgID "DataLinks", Microsoft's oledb32
// service component), which does not exist here. It holds only what 014 and 025 call on it,
// late-bound: hwnd, PromptNew and PromptEdit. The dialog is a plain window where the connection
// string is typed or edited.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MSDASC
{
    [ProgId("DataLinks")]
    public class DataLinks
    {
        /// <summary>Window handle of the program's form, owner of the dialog.</summary>
        public int hwnd { get; set; }

        /// <summary>A new connection with the typed string, or null when the dialog is cancelled.</summary>
        public object PromptNew()
        {
            string text = Prompt(string.Empty);
            return text == null ? null : new ADODB.Connection { ConnectionString = text };
        }

        /// <summary>Edits the connection's string in place; false (and no change) when cancelled.</summary>
        public bool PromptEdit(object pADOConnection)
        {
            ADODB.Connection connection = (ADODB.Connection)pADOConnection;
            string text = Prompt(connection.ConnectionString);
            if (text == null)
                return false;
            connection.ConnectionString = text;
            return true;
        }

        private string Prompt(string connectionString)
        {
            using (Form dialog = new Form())
            using (TextBox txtConnectionString = new TextBox())
            using (Button btnOk = new Button())
            using (Button btnCancel = new Button())
            {
                dialog.Text = "Propiedades de vínculo de datos";
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.ClientSize = new System.Drawing.Size(480, 130);
                txtConnectionString.Multiline = true;
                txtConnectionString.SetBounds(10, 10, 460, 75);
                txtConnectionString.Text = connectionString ?? string.Empty;
                btnOk.Text = "Aceptar";
                btnOk.DialogResult = DialogResult.OK;
                btnOk.SetBounds(310, 95, 75, 25);
                btnCancel.Text = "Cancelar";
                btnCancel.DialogResult = DialogResult.Cancel;
                btnCancel.SetBounds(395, 95, 75, 25);
                dialog.Controls.AddRange(new Control[] { txtConnectionString, btnOk, btnCancel });
                dialog.AcceptButton = btnOk;
                dialog.CancelButton = btnCancel;

                IWin32Window owner = hwnd == 0 ? null : Control.FromHandle(new IntPtr(hwnd));
                return dialog.ShowDialog(owner) == DialogResult.OK ? txtConnectionString.Text : null;
            }
        }
    }
}
