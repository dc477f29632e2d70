namespace Deployer.UI
{
    partial class frmDeployer
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDeployer));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabBienvenido = new System.Windows.Forms.TabPage();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.tabBaseDeDatos = new System.Windows.Forms.TabPage();
            this.btnBaseDestinoConPermisosElevadosCadenaDeConexion = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtCnnStringBaseDestinoConPermisosElevados = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnBaseDestinoCadenaDeConexion = new System.Windows.Forms.Button();
            this.txtCnnStringBaseDestino = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabSitioWeb = new System.Windows.Forms.TabPage();
            this.label38 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.btnRutaFisicaSitioWeb = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.txtAplicacionWeb = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cboSitiosWeb = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtHostSitioWeb = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtRutaFisicaSitioWeb = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label39 = new System.Windows.Forms.Label();
            this.lblUrlFinalAPI = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.lblUrlFinalPWA = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.lblUrlFinalSitioWeb = new System.Windows.Forms.Label();
            this.tabJalrevik = new System.Windows.Forms.TabPage();
            this.barObtenerOrganizaciones = new System.Windows.Forms.ProgressBar();
            this.label36 = new System.Windows.Forms.Label();
            this.dgvOrganizaciones = new System.Windows.Forms.DataGridView();
            this.colOrgId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUoId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOrgDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label24 = new System.Windows.Forms.Label();
            this.btnGetAllOrganizations = new System.Windows.Forms.Button();
            this.label22 = new System.Windows.Forms.Label();
            this.txtJalrevikUserPassword = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.txtJalrevikUserId = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtJalrevikServer = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.tabApp = new System.Windows.Forms.TabPage();
            this.label44 = new System.Windows.Forms.Label();
            this.txtPwaUrlAcceso = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.txtPwaShortName = new System.Windows.Forms.TextBox();
            this.label43 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.tabDeploy = new System.Windows.Forms.TabPage();
            this.barDeploy = new System.Windows.Forms.ProgressBar();
            this.chkSincronizacionProceso = new System.Windows.Forms.CheckBox();
            this.chkCreacionConectores = new System.Windows.Forms.CheckBox();
            this.chkEjecucionScriptsBaseDeDatos = new System.Windows.Forms.CheckBox();
            this.chkCreacionAppWeb = new System.Windows.Forms.CheckBox();
            this.chkCopiarArchivos = new System.Windows.Forms.CheckBox();
            this.chkActualizacionWebConfig = new System.Windows.Forms.CheckBox();
            this.picSyncProcess = new System.Windows.Forms.PictureBox();
            this.picCreateConnectors = new System.Windows.Forms.PictureBox();
            this.picRunScriptsDataBase = new System.Windows.Forms.PictureBox();
            this.picCreateWebSite = new System.Windows.Forms.PictureBox();
            this.picCopyFilesToTarget = new System.Windows.Forms.PictureBox();
            this.picWebConfig = new System.Windows.Forms.PictureBox();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.btnDeploy = new System.Windows.Forms.Button();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.workerObtenerOrganizaciones = new System.ComponentModel.BackgroundWorker();
            this.workerDeploy = new System.ComponentModel.BackgroundWorker();
            this.tabControl.SuspendLayout();
            this.tabBienvenido.SuspendLayout();
            this.tabBaseDeDatos.SuspendLayout();
            this.tabSitioWeb.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabJalrevik.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOrganizaciones)).BeginInit();
            this.tabApp.SuspendLayout();
            this.tabDeploy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSyncProcess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCreateConnectors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRunScriptsDataBase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCreateWebSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCopyFilesToTarget)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWebConfig)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabBienvenido);
            this.tabControl.Controls.Add(this.tabBaseDeDatos);
            this.tabControl.Controls.Add(this.tabSitioWeb);
            this.tabControl.Controls.Add(this.tabJalrevik);
            this.tabControl.Controls.Add(this.tabApp);
            this.tabControl.Controls.Add(this.tabDeploy);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(873, 604);
            this.tabControl.TabIndex = 1;
            // 
            // tabBienvenido
            // 
            this.tabBienvenido.Controls.Add(this.label33);
            this.tabBienvenido.Controls.Add(this.label34);
            this.tabBienvenido.Location = new System.Drawing.Point(4, 22);
            this.tabBienvenido.Name = "tabBienvenido";
            this.tabBienvenido.Padding = new System.Windows.Forms.Padding(3);
            this.tabBienvenido.Size = new System.Drawing.Size(865, 578);
            this.tabBienvenido.TabIndex = 0;
            this.tabBienvenido.Text = "Bienvenido";
            this.tabBienvenido.UseVisualStyleBackColor = true;
            // 
            // label33
            // 
            this.label33.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label33.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label33.Location = new System.Drawing.Point(19, 55);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(825, 101);
            this.label33.TabIndex = 7;
            this.label33.Text = resources.GetString("label33.Text");
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label34
            // 
            this.label34.Dock = System.Windows.Forms.DockStyle.Top;
            this.label34.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.label34.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label34.Location = new System.Drawing.Point(3, 3);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(859, 52);
            this.label34.TabIndex = 6;
            this.label34.Text = "Bienvenido";
            this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tabBaseDeDatos
            // 
            this.tabBaseDeDatos.Controls.Add(this.btnBaseDestinoConPermisosElevadosCadenaDeConexion);
            this.tabBaseDeDatos.Controls.Add(this.label3);
            this.tabBaseDeDatos.Controls.Add(this.txtCnnStringBaseDestinoConPermisosElevados);
            this.tabBaseDeDatos.Controls.Add(this.label4);
            this.tabBaseDeDatos.Controls.Add(this.label2);
            this.tabBaseDeDatos.Controls.Add(this.label7);
            this.tabBaseDeDatos.Controls.Add(this.label6);
            this.tabBaseDeDatos.Controls.Add(this.btnBaseDestinoCadenaDeConexion);
            this.tabBaseDeDatos.Controls.Add(this.txtCnnStringBaseDestino);
            this.tabBaseDeDatos.Controls.Add(this.label1);
            this.tabBaseDeDatos.Location = new System.Drawing.Point(4, 22);
            this.tabBaseDeDatos.Name = "tabBaseDeDatos";
            this.tabBaseDeDatos.Padding = new System.Windows.Forms.Padding(3);
            this.tabBaseDeDatos.Size = new System.Drawing.Size(865, 578);
            this.tabBaseDeDatos.TabIndex = 1;
            this.tabBaseDeDatos.Text = "Base de Datos";
            this.tabBaseDeDatos.UseVisualStyleBackColor = true;
            // 
            // btnBaseDestinoConPermisosElevadosCadenaDeConexion
            // 
            this.btnBaseDestinoConPermisosElevadosCadenaDeConexion.Location = new System.Drawing.Point(728, 253);
            this.btnBaseDestinoConPermisosElevadosCadenaDeConexion.Name = "btnBaseDestinoConPermisosElevadosCadenaDeConexion";
            this.btnBaseDestinoConPermisosElevadosCadenaDeConexion.Size = new System.Drawing.Size(32, 23);
            this.btnBaseDestinoConPermisosElevadosCadenaDeConexion.TabIndex = 11;
            this.btnBaseDestinoConPermisosElevadosCadenaDeConexion.Text = "...";
            this.btnBaseDestinoConPermisosElevadosCadenaDeConexion.UseVisualStyleBackColor = true;
            this.btnBaseDestinoConPermisosElevadosCadenaDeConexion.Click += new System.EventHandler(this.btnBaseDestinoConPermisosElevadosCadenaDeConexion_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label3.Location = new System.Drawing.Point(349, 278);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(373, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "cadena de conexión con permisos elevados para ser ejecutada por única vez";
            // 
            // txtCnnStringBaseDestinoConPermisosElevados
            // 
            this.txtCnnStringBaseDestinoConPermisosElevados.Location = new System.Drawing.Point(144, 255);
            this.txtCnnStringBaseDestinoConPermisosElevados.Name = "txtCnnStringBaseDestinoConPermisosElevados";
            this.txtCnnStringBaseDestinoConPermisosElevados.ReadOnly = true;
            this.txtCnnStringBaseDestinoConPermisosElevados.Size = new System.Drawing.Size(578, 20);
            this.txtCnnStringBaseDestinoConPermisosElevados.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(19, 250);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(134, 41);
            this.label4.TabIndex = 7;
            this.label4.Text = "Base de Datos Destino con Permisos Elevados:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label2.Location = new System.Drawing.Point(436, 203);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(286, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "cadena de conexión para el uso diario de la aplicación final";
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(19, 55);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(825, 91);
            this.label7.TabIndex = 5;
            this.label7.Text = resources.GetString("label7.Text");
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Dock = System.Windows.Forms.DockStyle.Top;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(3, 3);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(859, 52);
            this.label6.TabIndex = 4;
            this.label6.Text = "Cadenas de conexión";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnBaseDestinoCadenaDeConexion
            // 
            this.btnBaseDestinoCadenaDeConexion.Location = new System.Drawing.Point(728, 178);
            this.btnBaseDestinoCadenaDeConexion.Name = "btnBaseDestinoCadenaDeConexion";
            this.btnBaseDestinoCadenaDeConexion.Size = new System.Drawing.Size(32, 23);
            this.btnBaseDestinoCadenaDeConexion.TabIndex = 2;
            this.btnBaseDestinoCadenaDeConexion.Text = "...";
            this.btnBaseDestinoCadenaDeConexion.UseVisualStyleBackColor = true;
            this.btnBaseDestinoCadenaDeConexion.Click += new System.EventHandler(this.btnBaseDestinoCadenaDeConexion_Click);
            // 
            // txtCnnStringBaseDestino
            // 
            this.txtCnnStringBaseDestino.Location = new System.Drawing.Point(144, 180);
            this.txtCnnStringBaseDestino.Name = "txtCnnStringBaseDestino";
            this.txtCnnStringBaseDestino.ReadOnly = true;
            this.txtCnnStringBaseDestino.Size = new System.Drawing.Size(578, 20);
            this.txtCnnStringBaseDestino.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 183);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(119, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Base de Datos Destino:";
            // 
            // tabSitioWeb
            // 
            this.tabSitioWeb.Controls.Add(this.label38);
            this.tabSitioWeb.Controls.Add(this.label35);
            this.tabSitioWeb.Controls.Add(this.label14);
            this.tabSitioWeb.Controls.Add(this.btnRutaFisicaSitioWeb);
            this.tabSitioWeb.Controls.Add(this.label15);
            this.tabSitioWeb.Controls.Add(this.txtAplicacionWeb);
            this.tabSitioWeb.Controls.Add(this.label12);
            this.tabSitioWeb.Controls.Add(this.cboSitiosWeb);
            this.tabSitioWeb.Controls.Add(this.label11);
            this.tabSitioWeb.Controls.Add(this.txtHostSitioWeb);
            this.tabSitioWeb.Controls.Add(this.label10);
            this.tabSitioWeb.Controls.Add(this.txtRutaFisicaSitioWeb);
            this.tabSitioWeb.Controls.Add(this.label9);
            this.tabSitioWeb.Controls.Add(this.label5);
            this.tabSitioWeb.Controls.Add(this.label8);
            this.tabSitioWeb.Controls.Add(this.groupBox1);
            this.tabSitioWeb.Location = new System.Drawing.Point(4, 22);
            this.tabSitioWeb.Name = "tabSitioWeb";
            this.tabSitioWeb.Size = new System.Drawing.Size(865, 578);
            this.tabSitioWeb.TabIndex = 2;
            this.tabSitioWeb.Text = "Sitio Web";
            this.tabSitioWeb.UseVisualStyleBackColor = true;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label38.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label38.Location = new System.Drawing.Point(366, 403);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(361, 13);
            this.label38.TabIndex = 23;
            this.label38.Text = "determina el directorio virtual que contendrá a las nuevas aplicaciones web";
            // 
            // label35
            // 
            this.label35.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label35.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label35.Location = new System.Drawing.Point(354, 328);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(373, 31);
            this.label35.TabIndex = 21;
            this.label35.Text = "indica la url pública de acceso al sitio web padre de la nueva aplicación web. Se recomienda el uso del protocolo HTTPS";
            this.label35.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label14.Location = new System.Drawing.Point(321, 178);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(406, 28);
            this.label14.TabIndex = 20;
            this.label14.Text = "esta ruta indica la carpeta física final a la cual apuntará la nueva aplicación web. Por ejemplo: \"C:\\inetpub\\wwwroot\\nombre_proyecto\"";
            this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnRutaFisicaSitioWeb
            // 
            this.btnRutaFisicaSitioWeb.Location = new System.Drawing.Point(733, 153);
            this.btnRutaFisicaSitioWeb.Name = "btnRutaFisicaSitioWeb";
            this.btnRutaFisicaSitioWeb.Size = new System.Drawing.Size(32, 23);
            this.btnRutaFisicaSitioWeb.TabIndex = 10;
            this.btnRutaFisicaSitioWeb.Text = "...";
            this.btnRutaFisicaSitioWeb.UseVisualStyleBackColor = true;
            this.btnRutaFisicaSitioWeb.Click += new System.EventHandler(this.btnRutaFisicaSitioWeb_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label15.Location = new System.Drawing.Point(362, 538);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(365, 13);
            this.label15.TabIndex = 18;
            this.label15.Text = "las url de acceso estarán formadas por Host + Directorio Virtual + Plataforma";
            // 
            // txtAplicacionWeb
            // 
            this.txtAplicacionWeb.Location = new System.Drawing.Point(149, 380);
            this.txtAplicacionWeb.Name = "txtAplicacionWeb";
            this.txtAplicacionWeb.Size = new System.Drawing.Size(578, 20);
            this.txtAplicacionWeb.TabIndex = 13;
            this.txtAplicacionWeb.TextChanged += new System.EventHandler(this.txtAplicacionWeb_TextChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(24, 383);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(87, 13);
            this.label12.TabIndex = 14;
            this.label12.Text = "Directorio Virtual:";
            // 
            // cboSitiosWeb
            // 
            this.cboSitiosWeb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSitiosWeb.FormattingEnabled = true;
            this.cboSitiosWeb.Location = new System.Drawing.Point(149, 230);
            this.cboSitiosWeb.Name = "cboSitiosWeb";
            this.cboSitiosWeb.Size = new System.Drawing.Size(578, 21);
            this.cboSitiosWeb.TabIndex = 11;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(24, 233);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(56, 13);
            this.label11.TabIndex = 12;
            this.label11.Text = "Sitio Web:";
            // 
            // txtHostSitioWeb
            // 
            this.txtHostSitioWeb.Location = new System.Drawing.Point(149, 305);
            this.txtHostSitioWeb.Name = "txtHostSitioWeb";
            this.txtHostSitioWeb.Size = new System.Drawing.Size(578, 20);
            this.txtHostSitioWeb.TabIndex = 12;
            this.txtHostSitioWeb.Text = "http://[PublicServerName]";
            this.txtHostSitioWeb.TextChanged += new System.EventHandler(this.txtHostSitioWeb_TextChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(24, 308);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(32, 13);
            this.label10.TabIndex = 10;
            this.label10.Text = "Host:";
            // 
            // txtRutaFisicaSitioWeb
            // 
            this.txtRutaFisicaSitioWeb.Location = new System.Drawing.Point(149, 155);
            this.txtRutaFisicaSitioWeb.Name = "txtRutaFisicaSitioWeb";
            this.txtRutaFisicaSitioWeb.ReadOnly = true;
            this.txtRutaFisicaSitioWeb.Size = new System.Drawing.Size(578, 20);
            this.txtRutaFisicaSitioWeb.TabIndex = 9;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(24, 158);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(99, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "Ruta física destino:";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(18, 50);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(826, 80);
            this.label5.TabIndex = 7;
            this.label5.Text = resources.GetString("label5.Text");
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Dock = System.Windows.Forms.DockStyle.Top;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label8.Location = new System.Drawing.Point(0, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(865, 59);
            this.label8.TabIndex = 6;
            this.label8.Text = "Sitio web";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label39);
            this.groupBox1.Controls.Add(this.lblUrlFinalAPI);
            this.groupBox1.Controls.Add(this.label37);
            this.groupBox1.Controls.Add(this.lblUrlFinalPWA);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.lblUrlFinalSitioWeb);
            this.groupBox1.Location = new System.Drawing.Point(18, 427);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(709, 108);
            this.groupBox1.TabIndex = 22;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Url de acceso público a cada plataforma";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(17, 76);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(27, 13);
            this.label39.TabIndex = 23;
            this.label39.Text = "API:";
            // 
            // lblUrlFinalAPI
            // 
            this.lblUrlFinalAPI.AutoSize = true;
            this.lblUrlFinalAPI.Location = new System.Drawing.Point(136, 76);
            this.lblUrlFinalAPI.Name = "lblUrlFinalAPI";
            this.lblUrlFinalAPI.Size = new System.Drawing.Size(127, 13);
            this.lblUrlFinalAPI.TabIndex = 22;
            this.lblUrlFinalAPI.Text = "Host/DirectorioVirtual/api";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(17, 52);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(113, 13);
            this.label37.TabIndex = 21;
            this.label37.Text = "Progressive Web App:";
            // 
            // lblUrlFinalPWA
            // 
            this.lblUrlFinalPWA.AutoSize = true;
            this.lblUrlFinalPWA.Location = new System.Drawing.Point(136, 52);
            this.lblUrlFinalPWA.Name = "lblUrlFinalPWA";
            this.lblUrlFinalPWA.Size = new System.Drawing.Size(133, 13);
            this.lblUrlFinalPWA.TabIndex = 20;
            this.lblUrlFinalPWA.Text = "Host/DirectorioVirtual/pwa";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(17, 28);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(56, 13);
            this.label13.TabIndex = 19;
            this.label13.Text = "Sitio Web:";
            // 
            // lblUrlFinalSitioWeb
            // 
            this.lblUrlFinalSitioWeb.AutoSize = true;
            this.lblUrlFinalSitioWeb.Location = new System.Drawing.Point(136, 28);
            this.lblUrlFinalSitioWeb.Name = "lblUrlFinalSitioWeb";
            this.lblUrlFinalSitioWeb.Size = new System.Drawing.Size(133, 13);
            this.lblUrlFinalSitioWeb.TabIndex = 18;
            this.lblUrlFinalSitioWeb.Text = "Host/DirectorioVirtual/web";
            // 
            // tabJalrevik
            // 
            this.tabJalrevik.Controls.Add(this.barObtenerOrganizaciones);
            this.tabJalrevik.Controls.Add(this.label36);
            this.tabJalrevik.Controls.Add(this.dgvOrganizaciones);
            this.tabJalrevik.Controls.Add(this.label24);
            this.tabJalrevik.Controls.Add(this.btnGetAllOrganizations);
            this.tabJalrevik.Controls.Add(this.label22);
            this.tabJalrevik.Controls.Add(this.txtJalrevikUserPassword);
            this.tabJalrevik.Controls.Add(this.label23);
            this.tabJalrevik.Controls.Add(this.label21);
            this.tabJalrevik.Controls.Add(this.label20);
            this.tabJalrevik.Controls.Add(this.txtJalrevikUserId);
            this.tabJalrevik.Controls.Add(this.label18);
            this.tabJalrevik.Controls.Add(this.txtJalrevikServer);
            this.tabJalrevik.Controls.Add(this.label19);
            this.tabJalrevik.Controls.Add(this.label16);
            this.tabJalrevik.Controls.Add(this.label17);
            this.tabJalrevik.Location = new System.Drawing.Point(4, 22);
            this.tabJalrevik.Name = "tabJalrevik";
            this.tabJalrevik.Size = new System.Drawing.Size(865, 578);
            this.tabJalrevik.TabIndex = 3;
            this.tabJalrevik.Text = "Jalrevik";
            this.tabJalrevik.UseVisualStyleBackColor = true;
            // 
            // barObtenerOrganizaciones
            // 
            this.barObtenerOrganizaciones.Location = new System.Drawing.Point(431, 371);
            this.barObtenerOrganizaciones.MarqueeAnimationSpeed = 50;
            this.barObtenerOrganizaciones.Name = "barObtenerOrganizaciones";
            this.barObtenerOrganizaciones.Size = new System.Drawing.Size(149, 23);
            this.barObtenerOrganizaciones.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.barObtenerOrganizaciones.TabIndex = 29;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label36.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label36.Location = new System.Drawing.Point(418, 503);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(303, 13);
            this.label36.TabIndex = 28;
            this.label36.Text = "organización a la cual será sincronizado el proceso de negocio";
            // 
            // dgvOrganizaciones
            // 
            this.dgvOrganizaciones.AllowUserToAddRows = false;
            this.dgvOrganizaciones.AllowUserToDeleteRows = false;
            this.dgvOrganizaciones.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOrganizaciones.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colOrgId,
            this.colUoId,
            this.colOrgDescription});
            this.dgvOrganizaciones.Location = new System.Drawing.Point(143, 400);
            this.dgvOrganizaciones.MultiSelect = false;
            this.dgvOrganizaciones.Name = "dgvOrganizaciones";
            this.dgvOrganizaciones.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvOrganizaciones.Size = new System.Drawing.Size(578, 100);
            this.dgvOrganizaciones.TabIndex = 27;
            // 
            // colOrgId
            // 
            this.colOrgId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colOrgId.HeaderText = "Organización";
            this.colOrgId.Name = "colOrgId";
            this.colOrgId.ReadOnly = true;
            // 
            // colUoId
            // 
            this.colUoId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colUoId.HeaderText = "Unidad Operacional";
            this.colUoId.Name = "colUoId";
            this.colUoId.ReadOnly = true;
            // 
            // colOrgDescription
            // 
            this.colOrgDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colOrgDescription.HeaderText = "Descripción";
            this.colOrgDescription.Name = "colOrgDescription";
            this.colOrgDescription.ReadOnly = true;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(19, 400);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(72, 13);
            this.label24.TabIndex = 26;
            this.label24.Text = "Organización:";
            // 
            // btnGetAllOrganizations
            // 
            this.btnGetAllOrganizations.Location = new System.Drawing.Point(586, 371);
            this.btnGetAllOrganizations.Name = "btnGetAllOrganizations";
            this.btnGetAllOrganizations.Size = new System.Drawing.Size(135, 23);
            this.btnGetAllOrganizations.TabIndex = 25;
            this.btnGetAllOrganizations.Text = "Obtener organizaciones";
            this.btnGetAllOrganizations.UseVisualStyleBackColor = true;
            this.btnGetAllOrganizations.Click += new System.EventHandler(this.btnGetAllOrganizations_Click);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label22.Location = new System.Drawing.Point(558, 333);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(163, 13);
            this.label22.TabIndex = 24;
            this.label22.Text = "contraseña del usuario ingresado";
            // 
            // txtJalrevikUserPassword
            // 
            this.txtJalrevikUserPassword.Location = new System.Drawing.Point(143, 310);
            this.txtJalrevikUserPassword.Name = "txtJalrevikUserPassword";
            this.txtJalrevikUserPassword.PasswordChar = '*';
            this.txtJalrevikUserPassword.Size = new System.Drawing.Size(578, 20);
            this.txtJalrevikUserPassword.TabIndex = 23;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(19, 313);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(64, 13);
            this.label23.TabIndex = 22;
            this.label23.Text = "Contraseña:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label21.Location = new System.Drawing.Point(290, 258);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(431, 13);
            this.label21.TabIndex = 21;
            this.label21.Text = "usuario de servicios de Jalrevik con permisos para sincronización y creación de conectores";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label20.Location = new System.Drawing.Point(489, 183);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(232, 13);
            this.label20.TabIndex = 20;
            this.label20.Text = "nombre público de acceso al servidor de Jalrevik";
            // 
            // txtJalrevikUserId
            // 
            this.txtJalrevikUserId.Location = new System.Drawing.Point(143, 235);
            this.txtJalrevikUserId.Name = "txtJalrevikUserId";
            this.txtJalrevikUserId.Size = new System.Drawing.Size(578, 20);
            this.txtJalrevikUserId.TabIndex = 19;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(19, 238);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(73, 13);
            this.label18.TabIndex = 18;
            this.label18.Text = "Id de Usuario:";
            // 
            // txtJalrevikServer
            // 
            this.txtJalrevikServer.Location = new System.Drawing.Point(143, 160);
            this.txtJalrevikServer.Name = "txtJalrevikServer";
            this.txtJalrevikServer.Size = new System.Drawing.Size(578, 20);
            this.txtJalrevikServer.TabIndex = 17;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(19, 163);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(49, 13);
            this.label19.TabIndex = 16;
            this.label19.Text = "Servidor:";
            // 
            // label16
            // 
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label16.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label16.Location = new System.Drawing.Point(19, 54);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(825, 87);
            this.label16.TabIndex = 7;
            this.label16.Text = resources.GetString("label16.Text");
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label17
            // 
            this.label17.Dock = System.Windows.Forms.DockStyle.Top;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.label17.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label17.Location = new System.Drawing.Point(0, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(865, 63);
            this.label17.TabIndex = 6;
            this.label17.Text = "Jalrevik";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tabApp
            // 
            this.tabApp.Controls.Add(this.label44);
            this.tabApp.Controls.Add(this.txtPwaUrlAcceso);
            this.tabApp.Controls.Add(this.label45);
            this.tabApp.Controls.Add(this.label42);
            this.tabApp.Controls.Add(this.txtPwaShortName);
            this.tabApp.Controls.Add(this.label43);
            this.tabApp.Controls.Add(this.label41);
            this.tabApp.Controls.Add(this.label40);
            this.tabApp.Location = new System.Drawing.Point(4, 22);
            this.tabApp.Name = "tabApp";
            this.tabApp.Size = new System.Drawing.Size(865, 578);
            this.tabApp.TabIndex = 5;
            this.tabApp.Text = "App";
            this.tabApp.UseVisualStyleBackColor = true;
            // 
            // label44
            // 
            this.label44.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label44.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label44.Location = new System.Drawing.Point(315, 177);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(406, 18);
            this.label44.TabIndex = 26;
            this.label44.Text = "url a través de la cual se podrá ingresar a la app";
            this.label44.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtPwaUrlAcceso
            // 
            this.txtPwaUrlAcceso.Location = new System.Drawing.Point(143, 154);
            this.txtPwaUrlAcceso.Name = "txtPwaUrlAcceso";
            this.txtPwaUrlAcceso.ReadOnly = true;
            this.txtPwaUrlAcceso.Size = new System.Drawing.Size(578, 20);
            this.txtPwaUrlAcceso.TabIndex = 25;
            this.txtPwaUrlAcceso.Text = "Host/DirectorioVirtual/pwa/Default";
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(19, 157);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(85, 13);
            this.label45.TabIndex = 24;
            this.label45.Text = "URL de acceso:";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label42.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label42.Location = new System.Drawing.Point(473, 243);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(248, 13);
            this.label42.TabIndex = 23;
            this.label42.Text = "debe contener menos de 12 caracteres de longitud";
            // 
            // txtPwaShortName
            // 
            this.txtPwaShortName.Location = new System.Drawing.Point(143, 220);
            this.txtPwaShortName.MaxLength = 11;
            this.txtPwaShortName.Name = "txtPwaShortName";
            this.txtPwaShortName.Size = new System.Drawing.Size(578, 20);
            this.txtPwaShortName.TabIndex = 22;
            this.txtPwaShortName.Text = "Jalrevik";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(19, 223);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(47, 13);
            this.label43.TabIndex = 21;
            this.label43.Text = "Nombre:";
            // 
            // label41
            // 
            this.label41.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label41.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label41.Location = new System.Drawing.Point(19, 53);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(825, 49);
            this.label41.TabIndex = 8;
            this.label41.Text = resources.GetString("label41.Text");
            this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label40
            // 
            this.label40.Dock = System.Windows.Forms.DockStyle.Top;
            this.label40.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.label40.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label40.Location = new System.Drawing.Point(0, 0);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(865, 63);
            this.label40.TabIndex = 7;
            this.label40.Text = "App";
            this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tabDeploy
            // 
            this.tabDeploy.Controls.Add(this.barDeploy);
            this.tabDeploy.Controls.Add(this.chkSincronizacionProceso);
            this.tabDeploy.Controls.Add(this.chkCreacionConectores);
            this.tabDeploy.Controls.Add(this.chkEjecucionScriptsBaseDeDatos);
            this.tabDeploy.Controls.Add(this.chkCreacionAppWeb);
            this.tabDeploy.Controls.Add(this.chkCopiarArchivos);
            this.tabDeploy.Controls.Add(this.chkActualizacionWebConfig);
            this.tabDeploy.Controls.Add(this.picSyncProcess);
            this.tabDeploy.Controls.Add(this.picCreateConnectors);
            this.tabDeploy.Controls.Add(this.picRunScriptsDataBase);
            this.tabDeploy.Controls.Add(this.picCreateWebSite);
            this.tabDeploy.Controls.Add(this.picCopyFilesToTarget);
            this.tabDeploy.Controls.Add(this.picWebConfig);
            this.tabDeploy.Controls.Add(this.label30);
            this.tabDeploy.Controls.Add(this.label31);
            this.tabDeploy.Controls.Add(this.label32);
            this.tabDeploy.Controls.Add(this.label29);
            this.tabDeploy.Controls.Add(this.label28);
            this.tabDeploy.Controls.Add(this.label27);
            this.tabDeploy.Controls.Add(this.btnDeploy);
            this.tabDeploy.Controls.Add(this.label25);
            this.tabDeploy.Controls.Add(this.label26);
            this.tabDeploy.Location = new System.Drawing.Point(4, 22);
            this.tabDeploy.Name = "tabDeploy";
            this.tabDeploy.Size = new System.Drawing.Size(865, 578);
            this.tabDeploy.TabIndex = 4;
            this.tabDeploy.Text = "Deploy";
            this.tabDeploy.UseVisualStyleBackColor = true;
            // 
            // barDeploy
            // 
            this.barDeploy.Location = new System.Drawing.Point(321, 444);
            this.barDeploy.MarqueeAnimationSpeed = 50;
            this.barDeploy.Name = "barDeploy";
            this.barDeploy.Size = new System.Drawing.Size(216, 23);
            this.barDeploy.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.barDeploy.TabIndex = 29;
            // 
            // chkSincronizacionProceso
            // 
            this.chkSincronizacionProceso.AutoSize = true;
            this.chkSincronizacionProceso.Location = new System.Drawing.Point(283, 379);
            this.chkSincronizacionProceso.Name = "chkSincronizacionProceso";
            this.chkSincronizacionProceso.Size = new System.Drawing.Size(15, 14);
            this.chkSincronizacionProceso.TabIndex = 28;
            this.chkSincronizacionProceso.UseVisualStyleBackColor = true;
            // 
            // chkCreacionConectores
            // 
            this.chkCreacionConectores.AutoSize = true;
            this.chkCreacionConectores.Location = new System.Drawing.Point(283, 339);
            this.chkCreacionConectores.Name = "chkCreacionConectores";
            this.chkCreacionConectores.Size = new System.Drawing.Size(15, 14);
            this.chkCreacionConectores.TabIndex = 27;
            this.chkCreacionConectores.UseVisualStyleBackColor = true;
            // 
            // chkEjecucionScriptsBaseDeDatos
            // 
            this.chkEjecucionScriptsBaseDeDatos.AutoSize = true;
            this.chkEjecucionScriptsBaseDeDatos.Location = new System.Drawing.Point(283, 299);
            this.chkEjecucionScriptsBaseDeDatos.Name = "chkEjecucionScriptsBaseDeDatos";
            this.chkEjecucionScriptsBaseDeDatos.Size = new System.Drawing.Size(15, 14);
            this.chkEjecucionScriptsBaseDeDatos.TabIndex = 26;
            this.chkEjecucionScriptsBaseDeDatos.UseVisualStyleBackColor = true;
            // 
            // chkCreacionAppWeb
            // 
            this.chkCreacionAppWeb.AutoSize = true;
            this.chkCreacionAppWeb.Location = new System.Drawing.Point(283, 259);
            this.chkCreacionAppWeb.Name = "chkCreacionAppWeb";
            this.chkCreacionAppWeb.Size = new System.Drawing.Size(15, 14);
            this.chkCreacionAppWeb.TabIndex = 25;
            this.chkCreacionAppWeb.UseVisualStyleBackColor = true;
            // 
            // chkCopiarArchivos
            // 
            this.chkCopiarArchivos.AutoSize = true;
            this.chkCopiarArchivos.Location = new System.Drawing.Point(283, 179);
            this.chkCopiarArchivos.Name = "chkCopiarArchivos";
            this.chkCopiarArchivos.Size = new System.Drawing.Size(15, 14);
            this.chkCopiarArchivos.TabIndex = 24;
            this.chkCopiarArchivos.UseVisualStyleBackColor = true;
            // 
            // chkActualizacionWebConfig
            // 
            this.chkActualizacionWebConfig.AutoSize = true;
            this.chkActualizacionWebConfig.Location = new System.Drawing.Point(283, 219);
            this.chkActualizacionWebConfig.Name = "chkActualizacionWebConfig";
            this.chkActualizacionWebConfig.Size = new System.Drawing.Size(15, 14);
            this.chkActualizacionWebConfig.TabIndex = 23;
            this.chkActualizacionWebConfig.UseVisualStyleBackColor = true;
            // 
            // picSyncProcess
            // 
            this.picSyncProcess.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picSyncProcess.Image = Images.pending;
            this.picSyncProcess.Location = new System.Drawing.Point(517, 376);
            this.picSyncProcess.Name = "picSyncProcess";
            this.picSyncProcess.Size = new System.Drawing.Size(20, 20);
            this.picSyncProcess.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSyncProcess.TabIndex = 22;
            this.picSyncProcess.TabStop = false;
            this.picSyncProcess.Click += new System.EventHandler(this.picSyncProcess_Click);
            // 
            // picCreateConnectors
            // 
            this.picCreateConnectors.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picCreateConnectors.Image = Images.pending;
            this.picCreateConnectors.Location = new System.Drawing.Point(517, 336);
            this.picCreateConnectors.Name = "picCreateConnectors";
            this.picCreateConnectors.Size = new System.Drawing.Size(20, 20);
            this.picCreateConnectors.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picCreateConnectors.TabIndex = 21;
            this.picCreateConnectors.TabStop = false;
            this.picCreateConnectors.Click += new System.EventHandler(this.picCreateConnectors_Click);
            // 
            // picRunScriptsDataBase
            // 
            this.picRunScriptsDataBase.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picRunScriptsDataBase.Image = Images.pending;
            this.picRunScriptsDataBase.Location = new System.Drawing.Point(517, 296);
            this.picRunScriptsDataBase.Name = "picRunScriptsDataBase";
            this.picRunScriptsDataBase.Size = new System.Drawing.Size(20, 20);
            this.picRunScriptsDataBase.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picRunScriptsDataBase.TabIndex = 20;
            this.picRunScriptsDataBase.TabStop = false;
            this.picRunScriptsDataBase.Click += new System.EventHandler(this.picRunScriptsDataBase_Click);
            // 
            // picCreateWebSite
            // 
            this.picCreateWebSite.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picCreateWebSite.Image = Images.pending;
            this.picCreateWebSite.Location = new System.Drawing.Point(517, 255);
            this.picCreateWebSite.Name = "picCreateWebSite";
            this.picCreateWebSite.Size = new System.Drawing.Size(20, 20);
            this.picCreateWebSite.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picCreateWebSite.TabIndex = 19;
            this.picCreateWebSite.TabStop = false;
            this.picCreateWebSite.Click += new System.EventHandler(this.picCreateWebSite_Click);
            // 
            // picCopyFilesToTarget
            // 
            this.picCopyFilesToTarget.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picCopyFilesToTarget.Image = Images.pending;
            this.picCopyFilesToTarget.Location = new System.Drawing.Point(517, 173);
            this.picCopyFilesToTarget.Name = "picCopyFilesToTarget";
            this.picCopyFilesToTarget.Size = new System.Drawing.Size(20, 20);
            this.picCopyFilesToTarget.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picCopyFilesToTarget.TabIndex = 18;
            this.picCopyFilesToTarget.TabStop = false;
            this.picCopyFilesToTarget.Click += new System.EventHandler(this.picCopyFilesToTarget_Click);
            // 
            // picWebConfig
            // 
            this.picWebConfig.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picWebConfig.Image = Images.pending;
            this.picWebConfig.Location = new System.Drawing.Point(517, 214);
            this.picWebConfig.Name = "picWebConfig";
            this.picWebConfig.Size = new System.Drawing.Size(20, 20);
            this.picWebConfig.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picWebConfig.TabIndex = 17;
            this.picWebConfig.TabStop = false;
            this.picWebConfig.Tag = "";
            this.picWebConfig.Click += new System.EventHandler(this.picWebConfig_Click);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(373, 379);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(132, 13);
            this.label30.TabIndex = 16;
            this.label30.Text = "Sincronización de proceso";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(385, 339);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(120, 13);
            this.label31.TabIndex = 15;
            this.label31.Text = "Creación de conectores";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(318, 299);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(187, 13);
            this.label32.TabIndex = 14;
            this.label32.Text = "Ejecución de scripts de base de datos";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(340, 259);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(165, 13);
            this.label29.TabIndex = 13;
            this.label29.Text = "Creación de las aplicaciones web";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(358, 179);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(147, 13);
            this.label28.TabIndex = 12;
            this.label28.Text = "Copiar archivos a ruta destino";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(345, 219);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(160, 13);
            this.label27.TabIndex = 11;
            this.label27.Text = "Actualización de los Web.Config";
            // 
            // btnDeploy
            // 
            this.btnDeploy.Location = new System.Drawing.Point(354, 473);
            this.btnDeploy.Name = "btnDeploy";
            this.btnDeploy.Size = new System.Drawing.Size(151, 46);
            this.btnDeploy.TabIndex = 10;
            this.btnDeploy.Text = "Implementar Proceso";
            this.btnDeploy.UseVisualStyleBackColor = true;
            this.btnDeploy.Click += new System.EventHandler(this.btnDeploy_Click);
            // 
            // label25
            // 
            this.label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label25.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label25.Location = new System.Drawing.Point(19, 63);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(825, 70);
            this.label25.TabIndex = 9;
            this.label25.Text = resources.GetString("label25.Text");
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label26
            // 
            this.label26.Dock = System.Windows.Forms.DockStyle.Top;
            this.label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.label26.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label26.Location = new System.Drawing.Point(0, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(865, 63);
            this.label26.TabIndex = 8;
            this.label26.Text = "Generar deploy";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmDeployer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(896, 628);
            this.Controls.Add(this.tabControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmDeployer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Jalrevik Forms Implementador";
            this.Load += new System.EventHandler(this.frmDeployer_Load);
            this.tabControl.ResumeLayout(false);
            this.tabBienvenido.ResumeLayout(false);
            this.tabBaseDeDatos.ResumeLayout(false);
            this.tabBaseDeDatos.PerformLayout();
            this.tabSitioWeb.ResumeLayout(false);
            this.tabSitioWeb.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabJalrevik.ResumeLayout(false);
            this.tabJalrevik.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOrganizaciones)).EndInit();
            this.tabApp.ResumeLayout(false);
            this.tabApp.PerformLayout();
            this.tabDeploy.ResumeLayout(false);
            this.tabDeploy.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSyncProcess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCreateConnectors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRunScriptsDataBase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCreateWebSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCopyFilesToTarget)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWebConfig)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabBienvenido;
        private System.Windows.Forms.TabPage tabBaseDeDatos;
        private System.Windows.Forms.TextBox txtCnnStringBaseDestino;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnBaseDestinoCadenaDeConexion;
        private System.Windows.Forms.Button btnBaseDestinoConPermisosElevadosCadenaDeConexion;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtCnnStringBaseDestinoConPermisosElevados;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TabPage tabSitioWeb;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtRutaFisicaSitioWeb;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtAplicacionWeb;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cboSitiosWeb;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtHostSitioWeb;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btnRutaFisicaSitioWeb;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TabPage tabJalrevik;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txtJalrevikUserPassword;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtJalrevikUserId;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtJalrevikServer;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button btnGetAllOrganizations;
        private System.Windows.Forms.DataGridView dgvOrganizaciones;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOrgId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUoId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOrgDescription;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TabPage tabDeploy;
        private System.Windows.Forms.Button btnDeploy;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.PictureBox picSyncProcess;
        private System.Windows.Forms.PictureBox picCreateConnectors;
        private System.Windows.Forms.PictureBox picRunScriptsDataBase;
        private System.Windows.Forms.PictureBox picCreateWebSite;
        private System.Windows.Forms.PictureBox picCopyFilesToTarget;
        private System.Windows.Forms.PictureBox picWebConfig;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.CheckBox chkSincronizacionProceso;
        private System.Windows.Forms.CheckBox chkCreacionConectores;
        private System.Windows.Forms.CheckBox chkEjecucionScriptsBaseDeDatos;
        private System.Windows.Forms.CheckBox chkCreacionAppWeb;
        private System.Windows.Forms.CheckBox chkCopiarArchivos;
        private System.Windows.Forms.CheckBox chkActualizacionWebConfig;
        private System.Windows.Forms.ProgressBar barObtenerOrganizaciones;
        private System.ComponentModel.BackgroundWorker workerObtenerOrganizaciones;
        private System.Windows.Forms.ProgressBar barDeploy;
        private System.ComponentModel.BackgroundWorker workerDeploy;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label lblUrlFinalAPI;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label lblUrlFinalPWA;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lblUrlFinalSitioWeb;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TabPage tabApp;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.TextBox txtPwaShortName;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.TextBox txtPwaUrlAcceso;
        private System.Windows.Forms.Label label45;
    }
}
