using System;

namespace PriroTra
{
    partial class frmCnnStringWizard
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grpBotones = new System.Windows.Forms.GroupBox();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnEncrypt = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabWizard = new System.Windows.Forms.TabControl();
            this.tabWelcome = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabConfigurationFile = new System.Windows.Forms.TabPage();
            this.txtEncryptedCnnString = new System.Windows.Forms.TextBox();
            this.btnExplore = new System.Windows.Forms.Button();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblSelectConfigurationFile = new System.Windows.Forms.Label();
            this.tabDecrypt = new System.Windows.Forms.TabPage();
            this.lblCnnStringKey = new System.Windows.Forms.Label();
            this.btnDesencriptar = new System.Windows.Forms.Button();
            this.txtKey = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtDecryptedCnnString = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.tabConnectionString = new System.Windows.Forms.TabPage();
            this.txtEncryptionKeyValidate = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtEncryptionKey = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.btnCheckConnection = new System.Windows.Forms.Button();
            this.btnAddConnection = new System.Windows.Forms.Button();
            this.txtConnectionString = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tabFinish = new System.Windows.Forms.TabPage();
            this.txtSummary = new System.Windows.Forms.TextBox();
            this.lblFinish = new System.Windows.Forms.Label();
            this.dlgConfigurationFile = new System.Windows.Forms.OpenFileDialog();
            this.epWizard = new System.Windows.Forms.ErrorProvider(this.components);
            this.grpBotones.SuspendLayout();
            this.tabWizard.SuspendLayout();
            this.tabWelcome.SuspendLayout();
            this.tabConfigurationFile.SuspendLayout();
            this.tabDecrypt.SuspendLayout();
            this.tabConnectionString.SuspendLayout();
            this.tabFinish.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.epWizard)).BeginInit();
            this.SuspendLayout();
            // 
            // grpBotones
            // 
            this.grpBotones.Controls.Add(this.btnEdit);
            this.grpBotones.Controls.Add(this.btnEncrypt);
            this.grpBotones.Controls.Add(this.btnBack);
            this.grpBotones.Controls.Add(this.btnNext);
            this.grpBotones.Controls.Add(this.btnCancel);
            this.grpBotones.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpBotones.Location = new System.Drawing.Point(0, 276);
            this.grpBotones.Name = "grpBotones";
            this.grpBotones.Size = new System.Drawing.Size(702, 51);
            this.grpBotones.TabIndex = 1;
            this.grpBotones.TabStop = false;
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(507, 13);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(87, 26);
            this.btnEdit.TabIndex = 3;
            this.btnEdit.Text = "Modificar";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnEncrypt
            // 
            this.btnEncrypt.Location = new System.Drawing.Point(409, 13);
            this.btnEncrypt.Name = "btnEncrypt";
            this.btnEncrypt.Size = new System.Drawing.Size(87, 26);
            this.btnEncrypt.TabIndex = 2;
            this.btnEncrypt.Text = "Encriptar";
            this.btnEncrypt.UseVisualStyleBackColor = true;
            this.btnEncrypt.Click += new System.EventHandler(this.btnEncrypt_Click);
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(213, 13);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(87, 26);
            this.btnBack.TabIndex = 0;
            this.btnBack.Text = "< Anterior";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(311, 13);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(87, 26);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "Siguiente >";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(605, 13);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 26);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cerrar";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tabWizard
            // 
            this.tabWizard.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabWizard.Controls.Add(this.tabWelcome);
            this.tabWizard.Controls.Add(this.tabConfigurationFile);
            this.tabWizard.Controls.Add(this.tabDecrypt);
            this.tabWizard.Controls.Add(this.tabConnectionString);
            this.tabWizard.Controls.Add(this.tabFinish);
            this.tabWizard.Location = new System.Drawing.Point(0, 0);
            this.tabWizard.Name = "tabWizard";
            this.tabWizard.SelectedIndex = 0;
            this.tabWizard.Size = new System.Drawing.Size(702, 277);
            this.tabWizard.TabIndex = 0;
            this.tabWizard.TabStop = false;
            this.tabWizard.SelectedIndexChanged += new System.EventHandler(this.tabWizard_SelectedIndexChanged);
            // 
            // tabWelcome
            // 
            this.tabWelcome.Controls.Add(this.label2);
            this.tabWelcome.Controls.Add(this.label1);
            this.tabWelcome.Location = new System.Drawing.Point(4, 25);
            this.tabWelcome.Name = "tabWelcome";
            this.tabWelcome.Size = new System.Drawing.Size(694, 248);
            this.tabWelcome.TabIndex = 0;
            this.tabWelcome.Text = "tabWelcome";
            this.tabWelcome.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(8, 89);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(641, 88);
            this.label2.TabIndex = 0;
            this.label2.Text = "Este asistente le permitirá configurar las cadenas de conexión de las aplicacione" +
                "s generadas a partir de Jalrevik Forms.\r\n\r\nPara continuar presione Siguiente.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(694, 98);
            this.label1.TabIndex = 1;
            this.label1.Text = "Bienvenido al asistente de configuración de cadena de conexión";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tabConfigurationFile
            // 
            this.tabConfigurationFile.Controls.Add(this.txtEncryptedCnnString);
            this.tabConfigurationFile.Controls.Add(this.btnExplore);
            this.tabConfigurationFile.Controls.Add(this.txtPath);
            this.tabConfigurationFile.Controls.Add(this.label5);
            this.tabConfigurationFile.Controls.Add(this.label4);
            this.tabConfigurationFile.Controls.Add(this.lblSelectConfigurationFile);
            this.tabConfigurationFile.Location = new System.Drawing.Point(4, 25);
            this.tabConfigurationFile.Name = "tabConfigurationFile";
            this.tabConfigurationFile.Size = new System.Drawing.Size(694, 248);
            this.tabConfigurationFile.TabIndex = 1;
            this.tabConfigurationFile.Text = "tabConfigurationFile";
            this.tabConfigurationFile.UseVisualStyleBackColor = true;
            // 
            // txtEncryptedCnnString
            // 
            this.txtEncryptedCnnString.Location = new System.Drawing.Point(74, 173);
            this.txtEncryptedCnnString.Multiline = true;
            this.txtEncryptedCnnString.Name = "txtEncryptedCnnString";
            this.txtEncryptedCnnString.ReadOnly = true;
            this.txtEncryptedCnnString.Size = new System.Drawing.Size(467, 27);
            this.txtEncryptedCnnString.TabIndex = 12;
            this.txtEncryptedCnnString.Text = "txtEncryptedCnnString";
            this.txtEncryptedCnnString.Visible = false;
            this.txtEncryptedCnnString.WordWrap = false;
            // 
            // btnExplore
            // 
            this.btnExplore.Location = new System.Drawing.Point(645, 78);
            this.btnExplore.Name = "btnExplore";
            this.btnExplore.Size = new System.Drawing.Size(32, 20);
            this.btnExplore.TabIndex = 4;
            this.btnExplore.Text = "...";
            this.btnExplore.UseVisualStyleBackColor = true;
            this.btnExplore.Click += new System.EventHandler(this.btnExplore_Click);
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(74, 104);
            this.txtPath.Multiline = true;
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new System.Drawing.Size(603, 63);
            this.txtPath.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(16, 105);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 16);
            this.label5.TabIndex = 0;
            this.label5.Text = "Archivo";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Top;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(694, 40);
            this.label4.TabIndex = 1;
            this.label4.Text = "Archivo de configuración";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSelectConfigurationFile
            // 
            this.lblSelectConfigurationFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblSelectConfigurationFile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSelectConfigurationFile.Location = new System.Drawing.Point(19, 40);
            this.lblSelectConfigurationFile.Name = "lblSelectConfigurationFile";
            this.lblSelectConfigurationFile.Size = new System.Drawing.Size(548, 61);
            this.lblSelectConfigurationFile.TabIndex = 2;
            this.lblSelectConfigurationFile.Text = "Seleccione el archivo de configuración que posee la cadena de conexión a encripta" +
                "r/desencriptar.";
            this.lblSelectConfigurationFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabDecrypt
            // 
            this.tabDecrypt.Controls.Add(this.lblCnnStringKey);
            this.tabDecrypt.Controls.Add(this.btnDesencriptar);
            this.tabDecrypt.Controls.Add(this.txtKey);
            this.tabDecrypt.Controls.Add(this.label12);
            this.tabDecrypt.Controls.Add(this.txtDecryptedCnnString);
            this.tabDecrypt.Controls.Add(this.label13);
            this.tabDecrypt.Controls.Add(this.label10);
            this.tabDecrypt.Controls.Add(this.label11);
            this.tabDecrypt.Location = new System.Drawing.Point(4, 25);
            this.tabDecrypt.Name = "tabDecrypt";
            this.tabDecrypt.Size = new System.Drawing.Size(694, 248);
            this.tabDecrypt.TabIndex = 3;
            this.tabDecrypt.Text = "tabDecrypt";
            this.tabDecrypt.UseVisualStyleBackColor = true;
            // 
            // lblCnnStringKey
            // 
            this.lblCnnStringKey.AutoSize = true;
            this.lblCnnStringKey.Location = new System.Drawing.Point(15, 161);
            this.lblCnnStringKey.Name = "lblCnnStringKey";
            this.lblCnnStringKey.Size = new System.Drawing.Size(71, 13);
            this.lblCnnStringKey.TabIndex = 15;
            this.lblCnnStringKey.Text = "CnnStringKey";
            // 
            // btnDesencriptar
            // 
            this.btnDesencriptar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDesencriptar.Location = new System.Drawing.Point(314, 97);
            this.btnDesencriptar.Name = "btnDesencriptar";
            this.btnDesencriptar.Size = new System.Drawing.Size(88, 24);
            this.btnDesencriptar.TabIndex = 14;
            this.btnDesencriptar.Text = "Desencriptar";
            this.btnDesencriptar.UseVisualStyleBackColor = true;
            this.btnDesencriptar.Click += new System.EventHandler(this.btnDesencriptar_Click);
            // 
            // txtKey
            // 
            this.txtKey.Location = new System.Drawing.Point(168, 97);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new System.Drawing.Size(128, 20);
            this.txtKey.TabIndex = 1;
            this.txtKey.UseSystemPasswordChar = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label12.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label12.Location = new System.Drawing.Point(15, 98);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(138, 16);
            this.label12.TabIndex = 12;
            this.label12.Text = "Clave de encriptación";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtDecryptedCnnString
            // 
            this.txtDecryptedCnnString.Location = new System.Drawing.Point(168, 136);
            this.txtDecryptedCnnString.Multiline = true;
            this.txtDecryptedCnnString.Name = "txtDecryptedCnnString";
            this.txtDecryptedCnnString.ReadOnly = true;
            this.txtDecryptedCnnString.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDecryptedCnnString.Size = new System.Drawing.Size(509, 74);
            this.txtDecryptedCnnString.TabIndex = 11;
            this.txtDecryptedCnnString.TabStop = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label13.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label13.Location = new System.Drawing.Point(15, 137);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(132, 16);
            this.label13.TabIndex = 10;
            this.label13.Text = "Cadena de conexión";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Dock = System.Windows.Forms.DockStyle.Top;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.label10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label10.Location = new System.Drawing.Point(0, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(694, 52);
            this.label10.TabIndex = 5;
            this.label10.Text = "Desencriptación";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label11.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label11.Location = new System.Drawing.Point(15, 52);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(361, 40);
            this.label11.TabIndex = 6;
            this.label11.Text = "Ingrese la clave de encriptación y presione Desencriptar";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabConnectionString
            // 
            this.tabConnectionString.Controls.Add(this.txtEncryptionKeyValidate);
            this.tabConnectionString.Controls.Add(this.label16);
            this.tabConnectionString.Controls.Add(this.txtEncryptionKey);
            this.tabConnectionString.Controls.Add(this.label9);
            this.tabConnectionString.Controls.Add(this.btnCheckConnection);
            this.tabConnectionString.Controls.Add(this.btnAddConnection);
            this.tabConnectionString.Controls.Add(this.txtConnectionString);
            this.tabConnectionString.Controls.Add(this.label8);
            this.tabConnectionString.Controls.Add(this.label6);
            this.tabConnectionString.Controls.Add(this.label7);
            this.tabConnectionString.Location = new System.Drawing.Point(4, 25);
            this.tabConnectionString.Name = "tabConnectionString";
            this.tabConnectionString.Size = new System.Drawing.Size(694, 248);
            this.tabConnectionString.TabIndex = 2;
            this.tabConnectionString.Text = "tabConnectionString";
            this.tabConnectionString.UseVisualStyleBackColor = true;
            // 
            // txtEncryptionKeyValidate
            // 
            this.txtEncryptionKeyValidate.Location = new System.Drawing.Point(129, 190);
            this.txtEncryptionKeyValidate.MaxLength = 16;
            this.txtEncryptionKeyValidate.Name = "txtEncryptionKeyValidate";
            this.txtEncryptionKeyValidate.Size = new System.Drawing.Size(151, 20);
            this.txtEncryptionKeyValidate.TabIndex = 4;
            this.txtEncryptionKeyValidate.UseSystemPasswordChar = true;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label16.Location = new System.Drawing.Point(15, 193);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(80, 13);
            this.label16.TabIndex = 10;
            this.label16.Text = "Confirmar clave";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtEncryptionKey
            // 
            this.txtEncryptionKey.Location = new System.Drawing.Point(129, 164);
            this.txtEncryptionKey.MaxLength = 16;
            this.txtEncryptionKey.Name = "txtEncryptionKey";
            this.txtEncryptionKey.Size = new System.Drawing.Size(151, 20);
            this.txtEncryptionKey.TabIndex = 3;
            this.txtEncryptionKey.UseSystemPasswordChar = true;
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label9.Location = new System.Drawing.Point(12, 164);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(114, 19);
            this.label9.TabIndex = 8;
            this.label9.Text = "Clave de encriptación";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCheckConnection
            // 
            this.btnCheckConnection.Location = new System.Drawing.Point(618, 79);
            this.btnCheckConnection.Name = "btnCheckConnection";
            this.btnCheckConnection.Size = new System.Drawing.Size(54, 20);
            this.btnCheckConnection.TabIndex = 1;
            this.btnCheckConnection.Text = "Probar";
            this.btnCheckConnection.UseVisualStyleBackColor = true;
            this.btnCheckConnection.Click += new System.EventHandler(this.btnCheckConnection_Click);
            // 
            // btnAddConnection
            // 
            this.btnAddConnection.Location = new System.Drawing.Point(585, 79);
            this.btnAddConnection.Name = "btnAddConnection";
            this.btnAddConnection.Size = new System.Drawing.Size(28, 20);
            this.btnAddConnection.TabIndex = 0;
            this.btnAddConnection.Text = "...";
            this.btnAddConnection.UseVisualStyleBackColor = true;
            this.btnAddConnection.Click += new System.EventHandler(this.btnAddConnection_Click);
            // 
            // txtConnectionString
            // 
            this.txtConnectionString.Location = new System.Drawing.Point(129, 105);
            this.txtConnectionString.Multiline = true;
            this.txtConnectionString.Name = "txtConnectionString";
            this.txtConnectionString.Size = new System.Drawing.Size(543, 53);
            this.txtConnectionString.TabIndex = 2;
            this.txtConnectionString.WordWrap = false;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label8.Location = new System.Drawing.Point(12, 105);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(114, 18);
            this.label8.TabIndex = 5;
            this.label8.Text = "Cadena de conexión";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Dock = System.Windows.Forms.DockStyle.Top;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(0, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(694, 52);
            this.label6.TabIndex = 3;
            this.label6.Text = "Cadena de conexión";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(15, 49);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(556, 25);
            this.label7.TabIndex = 4;
            this.label7.Text = "Ingrese la cadena de conexión a la base de datos de la aplicación que desea confi" +
                "gurar";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabFinish
            // 
            this.tabFinish.Controls.Add(this.txtSummary);
            this.tabFinish.Controls.Add(this.lblFinish);
            this.tabFinish.Location = new System.Drawing.Point(4, 25);
            this.tabFinish.Name = "tabFinish";
            this.tabFinish.Size = new System.Drawing.Size(694, 248);
            this.tabFinish.TabIndex = 4;
            this.tabFinish.Text = "tabFinish";
            this.tabFinish.UseVisualStyleBackColor = true;
            // 
            // txtSummary
            // 
            this.txtSummary.Location = new System.Drawing.Point(8, 54);
            this.txtSummary.Multiline = true;
            this.txtSummary.Name = "txtSummary";
            this.txtSummary.ReadOnly = true;
            this.txtSummary.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSummary.Size = new System.Drawing.Size(678, 176);
            this.txtSummary.TabIndex = 8;
            // 
            // lblFinish
            // 
            this.lblFinish.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.lblFinish.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFinish.Location = new System.Drawing.Point(0, 0);
            this.lblFinish.Name = "lblFinish";
            this.lblFinish.Size = new System.Drawing.Size(694, 52);
            this.lblFinish.TabIndex = 6;
            this.lblFinish.Text = "Finalizado";
            this.lblFinish.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // epWizard
            // 
            this.epWizard.ContainerControl = this;
            // 
            // frmCnnStringWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 327);
            this.Controls.Add(this.tabWizard);
            this.Controls.Add(this.grpBotones);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCnnStringWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Asistente de cadena de conexión";
            this.Load += new System.EventHandler(this.frmCnnStringWizard_Load);
            this.grpBotones.ResumeLayout(false);
            this.tabWizard.ResumeLayout(false);
            this.tabWelcome.ResumeLayout(false);
            this.tabConfigurationFile.ResumeLayout(false);
            this.tabConfigurationFile.PerformLayout();
            this.tabDecrypt.ResumeLayout(false);
            this.tabDecrypt.PerformLayout();
            this.tabConnectionString.ResumeLayout(false);
            this.tabConnectionString.PerformLayout();
            this.tabFinish.ResumeLayout(false);
            this.tabFinish.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.epWizard)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.GroupBox grpBotones;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TabControl tabWizard;
        private System.Windows.Forms.TabPage tabWelcome;
        private System.Windows.Forms.TabPage tabConfigurationFile;
        private System.Windows.Forms.TabPage tabConnectionString;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblSelectConfigurationFile;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnExplore;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnAddConnection;
        private System.Windows.Forms.TextBox txtConnectionString;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtEncryptionKey;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TabPage tabDecrypt;
        private System.Windows.Forms.Button btnDesencriptar;
        private System.Windows.Forms.TextBox txtKey;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtDecryptedCnnString;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TabPage tabFinish;
        private System.Windows.Forms.Label lblFinish;
        private System.Windows.Forms.OpenFileDialog dlgConfigurationFile;
        private System.Windows.Forms.TextBox txtEncryptionKeyValidate;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnEncrypt;
        private System.Windows.Forms.Button btnCheckConnection;
        private System.Windows.Forms.ErrorProvider epWizard;
        private System.Windows.Forms.Label lblCnnStringKey;
        private System.Windows.Forms.TextBox txtEncryptedCnnString;
        private System.Windows.Forms.TextBox txtSummary;
    }
}
