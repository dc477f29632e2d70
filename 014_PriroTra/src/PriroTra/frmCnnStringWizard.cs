/*
 * Runs a five-page wizard that picks an XML configuration file, decrypts the connection string it
 * already holds or takes a new one, then encrypts that string and writes it back into the file.
 * Navigation is driven by buttons: Next and Back move between pages by index, and
 * tabWizard_SelectedIndexChanged shows the buttons each page allows. State passes between pages
 * through controls and one field. btnExplore_Click fills txtPath and the hidden
 * txtEncryptedCnnString, btnDesencriptar_Click fills txtDecryptedCnnString, btnEdit_Click copies
 * it to txtConnectionString, and btnEncrypt_Click reads the path, the string and the keys.
 * m_szCnnStringKey names the connectionStrings entry that ContieneCadenaConexion reads and
 * btnEncrypt_Click writes, and both may replace it with a name found in the file.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using Jalrevik.Forms.Utils.Encrypter;
using System.Data.Common;
using System.Data.SqlClient;

namespace PriroTra
{
    public partial class frmCnnStringWizard : Form
    {
        /// <summary>
        /// Values are SelectedIndex positions in tabWizard and follow the order in which the
        /// designer adds the pages to its Controls, not the pages' TabIndex values (tabDecrypt has
        /// TabIndex 3 but sits at position 2), so reordering the pages means changing these
        /// numbers.
        /// </summary>
        private enum swWizardTabs
        {
            tabWelcome          = 0,
            tabConfigurationFile= 1,
            tabDecrypt          = 2,
            tabConnectionString = 3,
            tabFinish           = 4
        }

        /// <summary>
        /// Name of the connectionStrings add entry to read and write. It starts as this literal, a
        /// non-empty CnnStringKey setting replaces it in the constructor, and btnExplore_Click or
        /// btnEncrypt_Click may replace it with a name taken from the chosen file.
        /// </summary>
        private string m_szCnnStringKey = "DefaultConnectionString";

        public frmCnnStringWizard()
        {
            InitializeComponent();

            // A null or empty setting keeps the built-in default name.
            if (!string.IsNullOrEmpty(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Settings.Default.CnnStringKey))
                m_szCnnStringKey = Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Settings.Default.CnnStringKey;
        }

        /// <summary>
        /// Lets the user pick the configuration file, and also runs by itself when the file page is
        /// shown with no path. Cancelling the dialog returns before anything changes, so the
        /// previous path and strings stay.
        /// </summary>
        private void btnExplore_Click(object sender, EventArgs e)
        {
            dlgConfigurationFile.Filter = "Archivos de Configuración(*.config, *.xml)|*.config;*.xml|Todos los archivos (*.*)|*.*";
            dlgConfigurationFile.Title  = Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.SelectConfigurationFile;

            if (dlgConfigurationFile.ShowDialog() != DialogResult.OK)
                return;

            // A new file makes any earlier decryption stale, so the decrypted text and the key are
            // cleared, and btnEdit_Click then refuses to continue until decryption is done again.
            txtDecryptedCnnString.Text = string.Empty;
            txtKey.Text                = string.Empty;
            txtPath.Text               = dlgConfigurationFile.FileName;

            string szCnnString = string.Empty;

            try
            {
                //Intento recuperar la cadena de conexión
                if (ContieneCadenaConexion(txtPath.Text, ref m_szCnnStringKey, ref szCnnString))
                {
                    // The field is passed by ref, so ContieneCadenaConexion can rename it to the
                    // first named entry in the file when the configured name is absent, and the
                    // label then shows that name. The encrypted text goes to the hidden textbox
                    // that btnDesencriptar_Click decrypts.
                    lblCnnStringKey.Text            = string.Format("[{0}]", m_szCnnStringKey);
                    txtEncryptedCnnString.Text      = szCnnString;
                }
                else
                {
                    // With no usable entry the label shows empty brackets, "[]", and no encrypted
                    // text is kept; the lookup may still have renamed the field.
                    lblCnnStringKey.Text            = string.Format("[{0}]", string.Empty);
                    txtEncryptedCnnString.Text      = string.Empty;
                }
            }
            catch (Exception exc)
            {
                // Load or XPath failures, such as a file that is not well-formed XML, end here,
                // and txtPath already holds the new path.
                MessageBox.Show(string.Format("{0}\r\n\r\nError:\r\n{1}",Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.OpenFileError, exc.Message));
            }
        }

        /// <summary>
        /// Decrypts the string read from the chosen file with the key typed on this page.
        /// </summary>
        private void btnDesencriptar_Click(object sender, EventArgs e)
        {
            epWizard.Clear();

            //Desencripto la cadena de conexión
            try
            {
                // A wrong key is expected to surface as CryptographicException and gets its own
                // message; any other exception is reported as a general decryption error.
                txtDecryptedCnnString.Text = CnnStringProvider.GetDecryptedCnnString(txtEncryptedCnnString.Text,
                    txtKey.Text);
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                // Clearing the result on failure keeps btnEdit_Click from passing on a stale
                // string.
                txtDecryptedCnnString.Text = string.Empty;
                epWizard.SetError(txtKey, Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.BadKey);
                MessageBox.Show(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.BadKey, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception exc)
            {
                txtDecryptedCnnString.Text = string.Empty;
                epWizard.SetError(txtKey, Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.DecryptError);
                MessageBox.Show(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.DecryptError + "\r\n\r\nError:\r\n" + exc.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// After frmCnnStringWizard_Load, Next, Encrypt and Edit share one position, so each page
        /// shows at most one of them, and Cancel is never hidden. The connection string and finish
        /// pages hide Back, so the wizard cannot go back from them.
        /// </summary>
        private void tabWizard_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (tabWizard.SelectedIndex)
            {
                case (int)swWizardTabs.tabWelcome:
                    btnBack.Visible     = false;
                    btnNext.Visible     = true;
                    btnEncrypt.Visible  = false;
                    btnEdit.Visible     = false;
                    break;
                case (int)swWizardTabs.tabConfigurationFile:
                    btnBack.Visible     = true;
                    btnNext.Visible     = true;
                    btnEncrypt.Visible  = false;
                    btnEdit.Visible     = false;

                    // Entering the file page without a path opens the file dialog at once; txtPath
                    // is read-only, so that dialog is the only way its text gets set.
                    if (string.IsNullOrEmpty(txtPath.Text))
                        btnExplore_Click(null, null);
                    break;
                case (int)swWizardTabs.tabDecrypt:
                    btnBack.Visible     = true;
                    btnNext.Visible     = false;
                    btnEncrypt.Visible  = false;
                    btnEdit.Visible     = true;
                    break;
                case (int)swWizardTabs.tabConnectionString:
                    btnBack.Visible     = false;
                    btnNext.Visible     = false;
                    btnEncrypt.Visible  = true;
                    btnEdit.Visible     = false;
                    break;
                case (int)swWizardTabs.tabFinish:
                    btnBack.Visible     = false;
                    btnNext.Visible     = false;
                    btnEncrypt.Visible  = false;
                    btnEdit.Visible     = false;
                    break;
            }
        }

        /// <summary>
        /// Stacks the buttons. Back takes Encrypt's original left edge before Encrypt is moved, and
        /// then Encrypt and Next move onto Edit's spot beside Cancel. With the designer positions
        /// 409 and 507, Back ends at 409 and Next, Encrypt and Edit at 507. The visibility set here
        /// matches what tabWizard_SelectedIndexChanged sets for the welcome page, which is shown
        /// first.
        /// </summary>
        private void frmCnnStringWizard_Load(object sender, EventArgs e)
        {
            btnBack.Left    = btnEncrypt.Left;
            btnEncrypt.Left = btnEdit.Left;
            btnNext.Left    = btnEdit.Left;
            btnBack.Visible = false;
            btnEncrypt.Visible = false;
            btnEdit.Visible = false;
            // Shows the key name the wizard will look for before any file is chosen.
            lblCnnStringKey.Text = string.Format("[{0}]", m_szCnnStringKey);
            txtEncryptedCnnString.Text = string.Empty;
            // Pages start 25 pixels down inside tabWizard (their designer Location is 4,25), so
            // raising the control by 25 moves the flat tab buttons above the client area, out of
            // view.
            tabWizard.Top = -25;
        }

        /// <summary>
        /// Opens the OLE DB Data Link dialog to create or edit the connection string, then puts the
        /// result back into txtConnectionString without its Provider.
        /// </summary>
        private void btnAddConnection_Click(object sender, EventArgs e)
        {
            object objDataLink=null;
            object objConnection=null;

            epWizard.Clear();

            string szCnnString = txtConnectionString.Text.Trim();

            // The dialog needs an existing string to carry a Provider, so AddProviderCnnString
            // adds one. The builder created next only parses the result, and a parse error stops
            // here with the invalid-format message.
            if (!string.IsNullOrEmpty(txtConnectionString.Text))
            {
                try
                {
                    szCnnString = AddProviderCnnString(txtConnectionString.Text);
                    DbConnectionStringBuilder ocTemp = new DbConnectionStringBuilder { ConnectionString = szCnnString };
                }
                catch (Exception exc)
                {
                    epWizard.SetError(txtConnectionString, Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.EditConnectionInvalidFormat);
                    MessageBox.Show(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.EditConnectionInvalidFormat + "\r\n\r\nError:\r\n" + exc.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }


            try
            {
                // CreateObject binds to the DataLinks COM object at run time, and setting hwnd
                // hands it this form's window handle.
                objDataLink =  Microsoft.VisualBasic.Interaction.CreateObject("DataLinks");
                objDataLink.GetType().InvokeMember("hwnd", System.Reflection.BindingFlags.SetProperty, null, objDataLink, new object[] {this.Handle.ToInt32()});

                // With no string, PromptNew builds a new connection. Otherwise the string is
                // loaded into an ADODB.Connection and PromptEdit edits that object in place.
                // Either way objConnection ends up holding the result.
                if (szCnnString.Length == 0)
                    objConnection = objDataLink.GetType().InvokeMember("PromptNew", System.Reflection.BindingFlags.InvokeMethod, null, objDataLink, null);
                else
                {
                    objConnection = Microsoft.VisualBasic.Interaction.CreateObject("ADODB.Connection");
                    objConnection.GetType().InvokeMember("ConnectionString", System.Reflection.BindingFlags.SetProperty, null, objConnection, new object[] {szCnnString});
                    objDataLink.GetType().InvokeMember("PromptEdit", System.Reflection.BindingFlags.InvokeMethod, null, objDataLink, new object[] {objConnection});
                }

                // If PromptNew was cancelled, objConnection is null here, so GetType throws
                // NullReferenceException; the first catch below swallows it and the textbox stays
                // unchanged.
                szCnnString = objConnection.GetType().InvokeMember("ConnectionString", System.Reflection.BindingFlags.GetProperty, null, objConnection, null).ToString();

                //Remover el provider de la cadena de conexión -- cuando corresponda
                try
                {
                    // Removing Provider keeps the textbox string provider-free, matching the
                    // SqlClient providerName that btnEncrypt_Click writes. If parsing fails, the
                    // string keeps its Provider.
                    DbConnectionStringBuilder oleDbCnnStrBuilder = new DbConnectionStringBuilder { ConnectionString = szCnnString };
                    oleDbCnnStrBuilder.Remove("Provider");
                    szCnnString = oleDbCnnStrBuilder.ConnectionString;
                }
                catch (Exception)
                {
                    //Cuando una cadena de conexión tiene captura la excepción - poco elegante pero anda en los casos más comunes
                }

                txtConnectionString.Text = szCnnString;
            }
            catch (System.NullReferenceException)
            {
                //Ignorar Cuando presiona Cancel
            }
            catch (Exception exc)
            {
                MessageBox.Show(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.EditConnectionError + "\r\n\r\nError:\r\n" + exc.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Both references are cleared before GC.Collect runs, so the collection can
                // reclaim the two late-bound objects.
                objDataLink=null;
                objConnection=null;
                System.GC.Collect();
            }

        }

        /// <summary>
        /// The Data Link dialog needs a Provider, and strings saved by this wizard have none. Any string
        /// without a Provider gets SQLOLEDB.1. For example, "Data Source=srv" gains
        /// "Provider=SQLOLEDB.1". A malformed string throws from the builder, and every caller
        /// catches that.
        /// </summary>
        private string AddProviderCnnString(string pzCnnString)
        {
            string szCnnString = pzCnnString;
            // Mono has no System.Data.OleDb (NotImplementedException): the plain builder, as 015 uses.
            DbConnectionStringBuilder oleDbCnnStrBuilder = new DbConnectionStringBuilder { ConnectionString = szCnnString };

            // A Provider key with an empty value counts as missing and is overwritten; a non-empty
            // Provider is kept whatever it names.
            if (!oleDbCnnStrBuilder.ContainsKey("Provider") || string.IsNullOrEmpty(oleDbCnnStrBuilder["Provider"].ToString()))
            {
                oleDbCnnStrBuilder["Provider"] = "SQLOLEDB.1";
                szCnnString = oleDbCnnStrBuilder.ConnectionString;
            }

            return szCnnString;
        }

        /// <summary>
        /// Tests the string by opening and closing a SqlConnection; nothing is saved, and success
        /// only shows that the connection could be opened.
        /// </summary>
        private void btnCheckConnection_Click(object sender, EventArgs e)
        {
            SqlConnection oCnn=null; 

            epWizard.Clear();

            if (string.IsNullOrEmpty(txtConnectionString.Text.Trim()))
            {
                epWizard.SetError(txtConnectionString, Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.CheckConnectionMissingString);
                MessageBox.Show(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.CheckConnectionMissingString, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                // SqlClient (Mono has no OleDb) takes no OLE DB Provider keyword: it is dropped, as 015 does.
                DbConnectionStringBuilder oCnnStrBuilder = new DbConnectionStringBuilder { ConnectionString = txtConnectionString.Text.Trim() };
                // Remove returns false rather than throwing when there is no Provider key, so
                // provider-free strings pass through unchanged.
                oCnnStrBuilder.Remove("Provider");

                oCnn = new SqlConnection(oCnnStrBuilder.ConnectionString);
                // Any failure, whether a malformed string in the builder or a server or login
                // error in Open, lands in the catch below, which shows the exception text.
                oCnn.Open();
                oCnn.Close();
                MessageBox.Show(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.CheckConnectionOk, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception exc)
            {
                MessageBox.Show(string.Format("{0}\r\n\r\nError:\r\n{1}",Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.CheckConnectionError, exc.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                oCnn=null;
            }
        }

        /// <summary>
        /// Closes the wizard from any page, since Cancel is never hidden.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Validates the inputs, encrypts the connection string, writes it and the key file path
        /// into the chosen configuration file, then moves to the finish page. The checks run in
        /// order, stop at the first failure and mark the failing field with epWizard.
        /// </summary>
        private void btnEncrypt_Click(object sender, EventArgs e)
        {
            epWizard.Clear();

            //Validar que la cadena de conexión no esté vacía
            if (string.IsNullOrEmpty(txtConnectionString.Text.Trim())) 
            {
                epWizard.SetError(txtConnectionString, Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.ConnectionStringMissing);
                MessageBox.Show(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.ConnectionStringMissing, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return; 
            }

            //Validar que la clave de encriptación no esté vacía
            if (string.IsNullOrEmpty(txtEncryptionKey.Text.Trim())) 
            {
                epWizard.SetError(txtEncryptionKey, Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.EncryptKeyMissing);
                MessageBox.Show(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.EncryptKeyMissing, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return; 
            }

            //Validar que la clave de encriptación tenga un largo mínimo
            if (txtEncryptionKey.Text.Trim().Length < 4) 
            {
                epWizard.SetError(txtEncryptionKey, Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.EncryptKeyMinimumLength);
                MessageBox.Show(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.EncryptKeyMinimumLength, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return; 
            }

            //Validar que la clave de encriptación la ingreso dos veces
            if (string.IsNullOrEmpty(txtEncryptionKeyValidate.Text.Trim()))
            {
                epWizard.SetError(txtEncryptionKeyValidate, Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.EncryptVerificationKeyMissing);
                MessageBox.Show(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.EncryptVerificationKeyMissing, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Validar que coincida la clave de verificación
            if (txtEncryptionKey.Text != txtEncryptionKeyValidate.Text) 
            {
                epWizard.SetError(txtEncryptionKeyValidate, Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.EncryptKeysDontMatch);
                MessageBox.Show(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.EncryptKeysDontMatch, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return; 
            }

            //Encriptar y grabar la cadena en el archivo de configuración
            try
            {
                string szKeyFilePath;

                // Encryption runs before the file is read. The call receives the configuration
                // file's directory and returns through szKeyFilePath the path that is later stored
                // in appSettings.
                string szEncryptedCnnString = CnnStringProvider.EncryptCnnString(txtConnectionString.Text, txtEncryptionKey.Text, Path.GetDirectoryName(txtPath.Text), out szKeyFilePath);

                //Debemos agregar al archivo de configuración la entrada para la cadena de conexión?
                XmlDocument xmlConfigurationFile = new XmlDocument();
                // A null XmlResolver keeps Load from resolving external resources such as a DTD.
                xmlConfigurationFile.XmlResolver = null;
                xmlConfigurationFile.Load(txtPath.Text);

                // The // search accepts a connectionStrings element anywhere, but a new one is
                // added only under a root named configuration. Without that root, SelectSingleNode
                // returns null and the resulting exception is reported as an encryption error.
                XmlNode xnConnectionStrings = xmlConfigurationFile.SelectSingleNode("//connectionStrings");

                if (xnConnectionStrings == null)
                    xnConnectionStrings = xmlConfigurationFile.SelectSingleNode("/configuration").AppendChild(xmlConfigurationFile.CreateNode(XmlNodeType.Element, "connectionStrings", ""));

                // The target entry is the add named after the field, else the first add of any
                // name, else a new empty add. So a file holding only an entry named Main has Main
                // overwritten, and further down the field takes that name.
                XmlNode xnConnectionString = xmlConfigurationFile.SelectSingleNode(string.Format("//connectionStrings/add[@name='{0}']", m_szCnnStringKey));

                if (xnConnectionString == null)
                {
                    xnConnectionString = xmlConfigurationFile.SelectSingleNode("//connectionStrings/add");

                    if (xnConnectionString == null)
                        xnConnectionString = xnConnectionStrings.AppendChild(xmlConfigurationFile.CreateNode(XmlNodeType.Element, "add", ""));
                }

                XmlNode xnAppSettings = xmlConfigurationFile.SelectSingleNode("//appSettings");

                if (xnAppSettings == null)
                    xnAppSettings = xmlConfigurationFile.SelectSingleNode("/configuration").AppendChild(xmlConfigurationFile.CreateNode(XmlNodeType.Element, "appSettings", ""));

                // This entry stores szKeyFilePath under the key CnnKeyEncripted.
                XmlNode xnCnnKeyEncriptada = xmlConfigurationFile.SelectSingleNode("//appSettings/add[@key='CnnKeyEncripted']");

                if (xnCnnKeyEncriptada == null)
                {
                    // With no CnnKeyEncripted entry, an add entry in appSettings that has no key is
                    // reused, and its key and value are both set.
                    xnCnnKeyEncriptada = xmlConfigurationFile.SelectSingleNode("//appSettings/add[not(@key)]");

                    if (xnCnnKeyEncriptada == null)
                        xnCnnKeyEncriptada = xnAppSettings.AppendChild(xmlConfigurationFile.CreateNode(XmlNodeType.Element, "add", ""));
                }

                // Both branches end with key set to CnnKeyEncripted: a missing attribute is
                // created first, and an existing one is overwritten.
                if (xnCnnKeyEncriptada.Attributes["key"] == null)
                {
                    xnCnnKeyEncriptada.Attributes.Append(xmlConfigurationFile.CreateAttribute("key"));
                    xnCnnKeyEncriptada.Attributes["key"].Value = "CnnKeyEncripted";
                }
                else
                {
                    xnCnnKeyEncriptada.Attributes["key"].Value = "CnnKeyEncripted";
                }

                if (xnCnnKeyEncriptada.Attributes["value"] == null)
                {
                    xnCnnKeyEncriptada.Attributes.Append(xmlConfigurationFile.CreateAttribute("value"));
                    xnCnnKeyEncriptada.Attributes["value"].Value = szKeyFilePath;
                }
                else
                {
                    xnCnnKeyEncriptada.Attributes["value"].Value = szKeyFilePath;
                }

                //Escribo la clave
                if (xnConnectionString.Attributes["name"] == null)
                {
                    // A new or nameless entry takes the field's name. An entry that already has a
                    // name keeps it, and the field and label follow that name, so ShowSummary
                    // reports the key actually written.
                    xnConnectionString.Attributes.Append(xmlConfigurationFile.CreateAttribute("name"));
                    xnConnectionString.Attributes["name"].Value = m_szCnnStringKey;
                }
                else
                {
                    m_szCnnStringKey = xnConnectionString.Attributes["name"].Value;
                    lblCnnStringKey.Text = string.Format("[{0}]", m_szCnnStringKey);
                }

                if (xnConnectionString.Attributes["connectionString"] == null)
                {
                    xnConnectionString.Attributes.Append(xmlConfigurationFile.CreateAttribute("connectionString"));
                }
                // The attribute always ends up holding the encrypted text, replacing any earlier
                // value.
                xnConnectionString.Attributes["connectionString"].Value = szEncryptedCnnString;

                //Escribo el provider
                if (xnConnectionString.Attributes["providerName"] == null)
                {
                    xnConnectionString.Attributes.Append(xmlConfigurationFile.CreateAttribute("providerName"));
                }
                // providerName is set to System.Data.SqlClient whatever it held before.
                xnConnectionString.Attributes["providerName"].Value = "System.Data.SqlClient";

                // Save overwrites the selected file with the edited document.
                xmlConfigurationFile.Save(txtPath.Text);

                ShowSummary();

                MessageBox.Show(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.EditSuccessfull, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

                //Ir a la pestaña final
                tabWizard.SelectedIndex = (int)swWizardTabs.tabFinish;
            }
            catch (Exception exc)
            {
                // Any failure after validation, whether from encryption, XML loading or saving, is
                // flagged on the confirmation box and leaves the wizard on this page.
                epWizard.SetError(txtEncryptionKeyValidate, Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.EncryptError);
                MessageBox.Show(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.EncryptError + "\r\n\r\nError:\r\n" + exc.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the finish-page text: the configuration file path, the key name and the
        /// connection string as typed, in plain form rather than the encrypted value written to the
        /// file. It is called after the save, so m_szCnnStringKey already reflects any name taken
        /// from the file.
        /// </summary>
        private void ShowSummary()
        {
            StringBuilder sbSummary = new StringBuilder();
            sbSummary.Append(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.Summary+":");
            sbSummary.Append(Environment.NewLine);
            sbSummary.Append(Environment.NewLine);
            sbSummary.Append(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.ConfigurationFile + ":" + Environment.NewLine);
            sbSummary.Append(txtPath.Text);
            sbSummary.Append(Environment.NewLine);
            sbSummary.Append(Environment.NewLine);
            sbSummary.Append(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.ConnectionStringKey + ":" + Environment.NewLine);
            sbSummary.Append(m_szCnnStringKey);
            sbSummary.Append(Environment.NewLine);
            sbSummary.Append(Environment.NewLine);
            sbSummary.Append(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.ConnectionString + ":" + Environment.NewLine);
            sbSummary.Append(txtConnectionString.Text);

            txtSummary.Text = sbSummary.ToString();
        }

        /// <summary>
        /// Moves from the decrypt page to the connection string page with the decrypted string
        /// preloaded. An empty result means no decryption has succeeded since the last file was
        /// chosen.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            epWizard.Clear();

            if (!string.IsNullOrEmpty(txtDecryptedCnnString.Text)) 
            {
                txtConnectionString.Text = txtDecryptedCnnString.Text;
                tabWizard.SelectedIndex = (int)swWizardTabs.tabConnectionString;
            }
            else
            {
                epWizard.SetError(txtKey, Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.MustDecrypt);
                MessageBox.Show(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.MustDecrypt, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Only the first two pages have a Next step; the other pages hide Next, so their indices
        /// fall through the switch.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            switch (tabWizard.SelectedIndex)
            {
                case (int)swWizardTabs.tabWelcome:
                    tabWizard.SelectedIndex = (int)swWizardTabs.tabConfigurationFile;
                    break;
                case (int)swWizardTabs.tabConfigurationFile:
                    // The file page routes by content: a usable connection string leads to the
                    // decrypt page, otherwise the wizard goes to the entry page.
                    if (string.IsNullOrEmpty(txtPath.Text))
                    {
                        MessageBox.Show(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.ConfigurationFilePathMissing, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    else if (!File.Exists(txtPath.Text))
                    {
                        MessageBox.Show(Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.InvalidConfigurationPath, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Locals receive the ref results, so unlike btnExplore_Click this check leaves
                    // m_szCnnStringKey untouched.
                    string szCnnStringKey = string.Empty;
                    string szCnnString = string.Empty;

                    try
                    {
                        if (ContieneCadenaConexion(txtPath.Text, ref szCnnStringKey, ref szCnnString))
                            tabWizard.SelectedIndex = (int)swWizardTabs.tabDecrypt;
                        else
                            tabWizard.SelectedIndex = (int)swWizardTabs.tabConnectionString;
                    }
                    catch (Exception exc)
                    {
                        // A file that fails to load keeps the wizard on the file page.
                        MessageBox.Show(string.Format("{0}\r\n\r\nError:\r\n{1}", Jalrevik.Forms.Utils.Encrypter.Wizard.Properties.Resources.OpenFileError, exc.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    break;
            }
        }

        /// <summary>
        /// Loads the file and looks for a non-empty connectionString, first in the add named
        /// m_szCnnStringKey, then in the first add that has a name. For example, with the default
        /// name and a file holding only add name="Main" connectionString="abc", the first lookup
        /// finds nothing, the second sets the key to Main and the string to abc, and true is
        /// returned. Load errors propagate to the caller.
        /// </summary>
        private bool ContieneCadenaConexion(string pszConfigurationFilePath, ref string pszCnnStringKey, ref string pszCnnString)
        {
            XmlDocument xmlConfigurationFile = new XmlDocument();
            xmlConfigurationFile.XmlResolver = null;
            xmlConfigurationFile.Load(pszConfigurationFilePath);

            // Reset first, so a false result always leaves the string empty.
            pszCnnString = string.Empty;

            if ((xmlConfigurationFile.SelectSingleNode(string.Format("//connectionStrings/add[@name='{0}']", m_szCnnStringKey))) != null) 
            {
                // When the caller passes m_szCnnStringKey itself by ref, this assignment changes
                // nothing.
                pszCnnStringKey = m_szCnnStringKey;
                pszCnnString = xmlConfigurationFile.SelectSingleNode(string.Format("//connectionStrings/add[@name='{0}']", m_szCnnStringKey)).Attributes["connectionString"].Value;
                if (!string.IsNullOrEmpty(pszCnnString))
                    return true;
            }

            // The fallback is the first add under connectionStrings, used only if it has a name
            // attribute. The key is assigned before the value is checked, so a ref argument keeps
            // that name even when false is returned.
            if ((xmlConfigurationFile.SelectSingleNode("//connectionStrings/add")) != null && (xmlConfigurationFile.SelectSingleNode("//connectionStrings/add").Attributes["name"])!=null)
            {
                pszCnnStringKey = xmlConfigurationFile.SelectSingleNode("//connectionStrings/add").Attributes["name"].Value;
                pszCnnString = xmlConfigurationFile.SelectSingleNode(string.Format("//connectionStrings/add[@name='{0}']", pszCnnStringKey)).Attributes["connectionString"].Value;
                if (!string.IsNullOrEmpty(pszCnnString))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Back exists only on the file and decrypt pages; the other pages hide it, so their
        /// indices do nothing here.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            switch (tabWizard.SelectedIndex)
            {
                case (int)swWizardTabs.tabConfigurationFile:
                    tabWizard.SelectedIndex = (int)swWizardTabs.tabWelcome;
                    break;
                case (int)swWizardTabs.tabDecrypt:
                    tabWizard.SelectedIndex = (int)swWizardTabs.tabConfigurationFile;
                    break;
            }
        }

    }
}
