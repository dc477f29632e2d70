/*
 * Drives a Silverlight screen that regenerates a project's back end. The view model loads finished
 * projects, and choosing one fills the project and process user controls and enables the database
 * connection controls and the download button. Connecting asks the view model for the server's
 * databases, and choosing a database name enables generation. Generar pushes the bound fields into
 * the view model, stops at the first invalid one, then calls UpdateOrigenDeDatos. Its completion
 * event either replaces this view with a processed result or shows a message. Downloading asks for
 * a target file first, then writes the deploy bytes returned later by the project model into it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Jalrevik.Forms.FrontEnd.ViewModels;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.UserControls;
using System.Windows.Data;
using System.ComponentModel;
using System.IO;

namespace Jalrevik.Forms.FrontEnd.Silverlight.Views
{
    public partial class RegenerarBackEndView : UserControl, IView
    {
        /// <summary>
        /// Serves as the DataContext and raises every completion and error event this view handles,
        /// so it is created and wired in the constructor before any user action.
        /// </summary>
        private RegenerarBackEndViewModel _viewModel = null;
        /// <summary>
        /// Chooses what UpdateOrigenDeDatosCompleted does. btnGuardar_Click sets it to true, while
        /// btnSiguiente_Click and btnGenerar_Click set it to false before each Generar call.
        /// </summary>
        bool esGuardar = false;
        /// <summary>
        /// Kept as a field because OnDownloadDeployCompleted opens the file the user picked earlier
        /// in btnDescargar_Click.
        /// </summary>
        private SaveFileDialog _saveDialog = null;

        /// <summary>
        /// Starts true and is cleared when the data-source update completes, when the view model
        /// reports a cancelled activity, or when the user cancels.
        /// </summary>
        bool bCambiosPendientes = true;
        public bool CambiosPendientes
        {
            get { return bCambiosPendientes; }
        }

        public RegenerarBackEndView()
        {
            InitializeComponent();

            _saveDialog = new SaveFileDialog();
            // Produces a filter such as "label|*.zip", where the label text comes from the string
            // library, so only zip files are offered.
            _saveDialog.Filter = string.Format("{0}|*.zip", StringLibraryHelper.GetString("vwGenerarDeploy|saveDialogFilter"));

            _viewModel = new RegenerarBackEndViewModel();
            _viewModel.PropertyChanged += new PropertyChangedEventHandler(_viewModel_PropertyChanged);
            this.DataContext = _viewModel;

            _viewModel.OnErrorViewModel += new RoutedPropertyChangedEventHandler<string>(OnErrorViewModel);
            _viewModel.ActivityCancelCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_ActivityCancelCompleted);

            _viewModel.UpdateOrigenDeDatosCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_UpdateOrigenDeDatosCompleted);

            _viewModel.GetAllProyectosCompleted += new RoutedPropertyChangedEventHandler<System.Collections.ObjectModel.ObservableCollection<ServiceDispatcher.ProyectoBE>>(_viewModel_GetAllProyectosCompleted);

            // The download result is raised by the nested ProyectoModel, not by the view model
            // itself.
            _viewModel.ProyectoModel.DownloadDeployCompleted += new RoutedPropertyChangedEventHandler<byte[]>(OnDownloadDeployCompleted);

            // Nothing can be connected, generated or downloaded until a project is chosen.
            // btnGenerar stays disabled until a database name is also set.
            EnableDataBaseControls(false);
            this.btnGenerar.IsEnabled = false;
            this.btnDescargar.IsEnabled = false;
        }
        
        void _viewModel_GetAllProyectosCompleted(object sender, RoutedPropertyChangedEventArgs<System.Collections.ObjectModel.ObservableCollection<ServiceDispatcher.ProyectoBE>> e)
        {
            // Stores the loaded list in Proyectos so the bound project list can show it.
            _viewModel.Proyectos = e.NewValue;
        }
        
        void _viewModel_UpdateOrigenDeDatosCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // Pending changes are cleared whichever branch follows, because the data source has
            // been saved at this point.
            bCambiosPendientes = false;
            if (esGuardar)
            {
                // Replacing Content swaps this whole view for the result control, ending the
                // screen.
                this.Content = new TransaccionResultado(TransactionResults.Processed);
            }
            else
            {
                MessageBox.Show(StringLibraryHelper.GetString("vwRegenerarBackEnd|msgGenerarDescripcion"), StringLibraryHelper.GetString("vwRegenerarBackEnd|msgGenerarTitulo"), MessageBoxButton.OK);
            }
        }
        
        void _viewModel_ActivityCancelCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            bCambiosPendientes = false;
        }

        private void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender == null || e == null)
                return;

            // Property names are upper-cased and trimmed before matching, so "Proyecto" and
            // "PROYECTO" both select the same case.
            switch (e.PropertyName.ToUpper().Trim())
            {
                case "USAUSUARIOCONTRASENA":
                    // Rebinds the user field so that validation errors are reported only when the
                    // view model says a user name and password are in use. With integrated
                    // security an invalid user name raises no error.
                    Binding txtBinding = new Binding("Usuario");
                    txtBinding.Mode = BindingMode.TwoWay;
                    txtBinding.NotifyOnValidationError = _viewModel.UsaUsuarioContrasena;
                    txtBinding.ValidatesOnExceptions = _viewModel.UsaUsuarioContrasena;
                    this.txtUsuario.SetBinding(TextBox.TextProperty, txtBinding);
                    // The credential boxes follow the "without integrated security" radio button,
                    // not the view model flag.
                    this.txtPass.IsEnabled = this.rbSinSeguridadIntegrada.IsChecked.Value;
                    this.txtUsuario.IsEnabled = this.rbSinSeguridadIntegrada.IsChecked.Value;
                    break;
                case "PROYECTO":
                    // The busy flag stays on until OnCargarUserControlProcesoCompleted reports,
                    // whether the process control loaded or not.
                    _viewModel.IsBusy = true;

                    // Clears both user controls before copying the new project's data into them.
                    ucDatosProyecto.BorrarDatosProyecto();
                    ucDatosProceso.BorrarDatosProceso();
                    // The chained assignment gives this view model and the project control the
                    // same project id.
                    _viewModel.IdProyecto = ucDatosProyecto._viewModel.IdProyecto = _viewModel.Proyecto.mi_IdProyecto;
                    string value;
                    ucDatosProyecto._viewModel.Nombre = value = _viewModel.Proyecto.msz_Nombre;
                    _viewModel.NombreProyecto = value;
                    ucDatosProyecto._viewModel.Responsable = _viewModel.Proyecto.msz_Responsable;
                    // When the project has no end date, FechaFin is not assigned here.
                    if (_viewModel.Proyecto.mdt_FechaFin.HasValue)
                    {
                        ucDatosProyecto._viewModel.FechaFin = _viewModel.Proyecto.mdt_FechaFin;
                    }
                    ucDatosProyecto._viewModel.FechaInicio = _viewModel.Proyecto.mdt_FechaInicio;

                    ucDatosProceso._viewModel.IdProyecto = ucDatosProyecto._viewModel.IdProyecto;
                    // Subscribes before calling CargarUserControl so the completion handler is
                    // attached when the process control reports back.
                    ucDatosProceso.CargarUserControlCompleted += new RoutedPropertyChangedEventHandler<bool>(OnCargarUserControlProcesoCompleted);
                    ucDatosProceso.CargarUserControl();

                    EnableDataBaseControls(true);
                    this.btnDescargar.IsEnabled = true;
                    break;
                case "NOMBREBASEDEDATOS":
                    // Enables generation once a non-empty database name is set. This handler never
                    // disables the button again.
                    if (!string.IsNullOrEmpty(_viewModel.NombreBaseDeDatos))
                        this.btnGenerar.IsEnabled = true;
                    break;
            }
        }

        /// <summary>
        /// Toggles the connection fields and the process control's download link together. The
        /// observations box is made read-only instead of disabled.
        /// </summary>
        private void EnableDataBaseControls(bool pIsEnable)
        {
            this.txtServidor.IsEnabled = pIsEnable;
            this.rbSeguridadIntegrada.IsEnabled = pIsEnable;
            this.rbSinSeguridadIntegrada.IsEnabled = pIsEnable;
            this.txtUsuario.IsEnabled = pIsEnable;
            this.btnConectar.IsEnabled = pIsEnable;
            this.txtPass.IsEnabled = pIsEnable;
            this.cmbBaseDeDatos.IsEnabled = pIsEnable;
            this.txtObservaciones.IsReadOnly = !pIsEnable;

            this.ucDatosProceso.lnkDescargarArchivo.IsEnabled = pIsEnable;
        }

        private void OnErrorViewModel(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            string title = string.Empty;
            string message = string.Empty;
            // Maps the view model's error code to localized texts, ignoring case and surrounding
            // spaces. SERVERERROR and any unknown code fall to the generic server error. The three
            // database codes leave the title empty.
            switch (e.NewValue.ToUpper().Trim())
            {
                case "BADSERVER":
                    title = string.Format("{0}", StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorServerTitulo"));
                    message = string.Format("{0}", StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorBadServer"));
                    break;
                case "BADLOGIN":
                    title = string.Format("{0}", StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorServerTitulo"));
                    message = string.Format("{0}", StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorBadLogin"));
                    break;
                case "BADLOGINOPENDATABASE":
                    message = string.Format("{0}", StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorBadLoginOpenDataBase"));
                    break;
                case "CNNBDERROR":
                    message = string.Format("{0}", StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorErrorCnnDataBase"));
                    break;
                case "TABLESNOTFOUND":
                    message = string.Format("{0}", StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorTablesNotFound"));
                    break;
                case "SERVERERROR":
                default:
                    title = string.Format("{0}", StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorServerTitulo"));
                    message = string.Format("{0}", StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorServerDescripcion"));
                    break;
            }

            MessageBox.Show(message, title, MessageBoxButton.OK);
        }

        private void btnDescargar_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog returns a nullable bool. The download starts only when the user confirmed
            // a file, and the busy flag is cleared later in OnDownloadDeployCompleted.
            if (_saveDialog.ShowDialog().Value)
            {
                this._viewModel.DownloadDeploy();
                this._viewModel.IsBusy = true;
            }
        }

        private void btnGuardar_Click(object sender, RoutedEventArgs e)
        {
            esGuardar = true;
            Generar();
        }
        
        /// <summary>
        /// Writes the whole returned byte array into the file picked in btnDescargar_Click, then
        /// confirms to the user. The busy flag is cleared after the file is written.
        /// </summary>
        private void OnDownloadDeployCompleted(object sender, RoutedPropertyChangedEventArgs<byte[]> pDeploy)
        {
            //Download
            using (Stream fileStream = this._saveDialog.OpenFile())
            {
                fileStream.Write(pDeploy.NewValue, 0, pDeploy.NewValue.Length);
                fileStream.Close();
                MessageBox.Show(StringLibraryHelper.GetString("vwGenerarDeploy|msgDeployDescargadoDescripcion"), StringLibraryHelper.GetString("vwGenerarDeploy|msgDeployDescargadoTitulo"), MessageBoxButton.OK);
            }
            this._viewModel.IsBusy = false;
        }

        private void btnConectar_Click(object sender, RoutedEventArgs e)
        {
            //Actualiza la instancia de RegenerarBackEndViewModel
            this.txtServidor.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            // Pushing both text boxes into the view model runs their binding validation before the
            // checks below read it.
            this.txtUsuario.GetBindingExpression(TextBox.TextProperty).UpdateSource();

            // Focuses the first field with an error, server before user, and stops without
            // querying the server.
            if (System.Windows.Controls.Validation.GetHasError(this.txtServidor))
            {
                this.txtServidor.SelectAll();
                this.txtServidor.Focus();
                return;
            }

            if (System.Windows.Controls.Validation.GetHasError(this.txtUsuario))
            {
                this.txtUsuario.SelectAll();
                this.txtUsuario.Focus();
                return;
            }

            // Only reached when both fields are valid.
            this._viewModel.GetBasesDeDatos();
        }

        private void btnSiguiente_Click(object sender, RoutedEventArgs e)
        {
            esGuardar = false;
            Generar();
        }

        /// <summary>
        /// Shared by the save, next and generate buttons. The caller sets esGuardar first, because
        /// the completion handler reads it after the asynchronous update returns.
        /// </summary>
        private void Generar()
        {
            //Actualiza la instancia de RegenerarBackEndViewModel
            this.txtServidor.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            this.txtUsuario.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            // The selected database is pushed too, because generation needs it while connecting
            // does not.
            this.cmbBaseDeDatos.GetBindingExpression(ComboBox.SelectedItemProperty).UpdateSource();

            if (System.Windows.Controls.Validation.GetHasError(this.txtServidor))
            {
                this.txtServidor.SelectAll();
                this.txtServidor.Focus();
                return;
            }

            if (System.Windows.Controls.Validation.GetHasError(this.txtUsuario))
            {
                this.txtUsuario.SelectAll();
                this.txtUsuario.Focus();
                return;
            }

            // Checks run in order, server then user then database. The first error found stops the
            // update.
            if (System.Windows.Controls.Validation.GetHasError(this.cmbBaseDeDatos))
            {
                this.cmbBaseDeDatos.Focus();
                return;
            }

            this._viewModel.UpdateOrigenDeDatos();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            // Clears pending changes and replaces this view with a cancelled result, without
            // calling the view model.
            bCambiosPendientes = false;
            this.Content = new TransaccionResultado(TransactionResults.Canceled);
        }

        private void ucDatosProyecto_Loaded(object sender, RoutedEventArgs e)
        {
            // The project list arrives asynchronously through GetAllProyectosCompleted.
            CargarComboPoyectos();
        }

        private void CargarComboPoyectos()
        {
            _viewModel.CargarProyectosFinalizados();
        }

        /// <summary>
        /// On success copies the project id and name from the project control into this view model,
        /// then loads the process control for that project. On failure nothing is changed.
        /// </summary>
        private void OnCargarDatosProyectoCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (e.NewValue)
            {
                _viewModel.IdProyecto = ucDatosProyecto._viewModel.IdProyecto;
                _viewModel.NombreProyecto = ucDatosProyecto._viewModel.Nombre;
                ucDatosProceso._viewModel.IdProyecto = ucDatosProyecto._viewModel.IdProyecto;
                ucDatosProceso.CargarUserControlCompleted += new RoutedPropertyChangedEventHandler<bool>(OnCargarUserControlProcesoCompleted);
                ucDatosProceso.CargarUserControl();
            }
        }
        
        private void OnCargarUserControlProcesoCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (e.NewValue)
            {
                // The process id is copied only when loading succeeded. The busy flag is cleared
                // either way.
                _viewModel.IdProceso = ucDatosProceso._viewModel.IdProceso;
            }
            _viewModel.IsBusy = false;
        }        

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ConfigurarPantalla();
            // Focusing the plugin first lets keyboard focus reach the server text box inside the
            // browser page.
            System.Windows.Browser.HtmlPage.Plugin.Focus();
            this.txtServidor.Focus();
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps the password box as wide as the server box after each resize.
            this.txtPass.Width = this.txtServidor.ActualWidth;
        }

        private void ConfigurarPantalla()
        {
            // Label texts come from the string library under the data-source configuration keys.
            runAutenticacion.Text = StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|lblAutenticacion");
            runBaseDatos.Text = StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|lblBaseDeDatosSeleccionada");
            runNombreServidor.Text = StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|lblServidor");
            runUsuario.Text = StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|lblUsuario");

            lblProyecto.Text = StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|lblProyecto");
        }

        private void btnGenerar_Click(object sender, RoutedEventArgs e)
        {
            // Behaves like btnSiguiente_Click: when the update completes, a message is shown
            // instead of leaving the screen.
            esGuardar = false;
            Generar();
        }
    }
}
