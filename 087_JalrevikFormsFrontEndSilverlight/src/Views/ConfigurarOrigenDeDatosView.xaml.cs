/*
 * Lets the user enter a server and login, pick a database and save a new data source. The view
 * model is created and bound in the constructor, and its events drive error messages, busy state
 * and the final result screen. Project and process ids come from two user controls loaded one
 * after the other. The process control loads only after the project control succeeds, and the
 * process control's completion clears the busy flag. Before connecting or saving, the button
 * handlers push pending text into the bindings and stop at the first field with a validation
 * error.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;

using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
using Jalrevik.Forms.FrontEnd.Silverlight.UserControls;

namespace Jalrevik.Forms.FrontEnd.Silverlight.Views
{
    public partial class ConfigurarOrigenDeDatosView : UserControl, IView
    {
        /// <summary>
        /// Created in the constructor and never replaced, so every handler can use it without a
        /// null check.
        /// </summary>
        private ConfigurarOrigenDeDatosViewModel _viewModel;

        #region Public Methods

        public ConfigurarOrigenDeDatosView()
        {
            InitializeComponent();
            //Instanciamos el ViewModel
            _viewModel = new ConfigurarOrigenDeDatosViewModel();

            //Manejo de eventos: Properties
            _viewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_viewModel_PropertyChanged);

            // The DataContext is set before the event subscriptions, so bindings are live from the
            // first layout.
            this.DataContext = this._viewModel;
            _viewModel.OnErrorViewModel += new RoutedPropertyChangedEventHandler<string>(OnErrorViewModel);
            _viewModel.ActivityCancelCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_ActivityCancelCompleted);
            _viewModel.AddNewOrigenDeDatosCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_AddNewOrigenDeDatosCompleted);            
        }

        #endregion
    
        #region Events

        /// <summary>
        /// Finaliza la operacion de agregar nuevo origen de datos
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _viewModel_AddNewOrigenDeDatosCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // Clearing the flag before replacing Content tells the host there is nothing left to
            // save.
            bCambiosPendientes = false;
            this.Content = new TransaccionResultado(TransactionResults.Processed);
        }

        /// <summary>
        /// Finaliza la operacion de cancelar el agregar nuevo origen de datos
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _viewModel_ActivityCancelCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            bCambiosPendientes = false;
            this.Content = new TransaccionResultado(TransactionResults.Canceled);
        }

        /// <summary>
        /// Manejo de eventos: Properties
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _viewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Property names are compared upper-cased and trimmed, so "UsaUsuarioContrasena"
            // matches whatever its casing or padding.
            if (sender != null && e != null)
            {
                string psz_NombrePropiedad = e.PropertyName.ToUpper().Trim();

                if (psz_NombrePropiedad == "USAUSUARIOCONTRASENA")
                {
                    // A new binding replaces the old one whenever the flag changes. While
                    // user/password authentication is off, exceptions raised by the Usuario setter
                    // are not reported as validation errors, so an empty user name does not block
                    // connecting.
                    Binding B = new Binding("Usuario")
                    {
                        Mode = BindingMode.TwoWay,
                        NotifyOnValidationError = _viewModel.UsaUsuarioContrasena,
                        ValidatesOnExceptions = _viewModel.UsaUsuarioContrasena
                    };

                    txtUsuario.SetBinding(TextBox.TextProperty, B);
                }
            }
        }

        private void OnErrorViewModel(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            string psz_sTitulo = string.Empty;
            string psz_sDescripcion = string.Empty;

            // The code is upper-cased and trimmed, so " badLogin" selects the BADLOGIN case. Any
            // code not listed falls through to the generic server-error text.
            switch (e.NewValue.ToUpper().Trim())
            {
                case "BADSERVER":
                    psz_sTitulo = string.Format("{0}", StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorServerTitulo"));
                    psz_sDescripcion = string.Format("{0}", StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorBadServer"));
                    break;

                case "BADLOGIN":
                    psz_sTitulo = string.Format("{0}", StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorServerTitulo"));
                    psz_sDescripcion = string.Format("{0}", StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorBadLogin"));
                    break;

                case "BADLOGINOPENDATABASE":
                    // These three cases set only a description, so the message box title is empty.
                    psz_sDescripcion = string.Format("{0}", StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorBadLoginOpenDataBase"));
                    break;

                case "CNNBDERROR":
                    psz_sDescripcion = string.Format("{0}", StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorErrorCnnDataBase")); ;
                    break;

                case "TABLESNOTFOUND":
                    psz_sDescripcion = string.Format("{0}", StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorTablesNotFound"));
                    break;

                case "SERVERERROR":
                default:
                    psz_sTitulo = string.Format("{0}", StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorServerTitulo"));
                    psz_sDescripcion = string.Format("{0}", StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorServerDescripcion"));
                    break;
            }

            MessageBox.Show(psz_sDescripcion, psz_sTitulo, MessageBoxButton.OK);
        }

        private void btnConectar_Click(object sender, RoutedEventArgs e)
        {
            //Manejo de eventos: Properties
            //Forzar que la propiedad boundproperty evalue los validations
            txtServidor.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            // Pushing both fields before checking makes their setters run validation even if the
            // user never left the text box.
            txtUsuario.GetBindingExpression(TextBox.TextProperty).UpdateSource();

            // The fields are checked in screen order, and only the first one with an error gets
            // focus. Connecting goes ahead only when both are valid.
            if (Validation.GetHasError(txtServidor))
            {
                txtServidor.SelectAll();
                txtServidor.Focus();
                return;
            }

            if (Validation.GetHasError(txtUsuario))
            {
                txtUsuario.SelectAll();
                txtUsuario.Focus();
                return;
            }
            _viewModel.GetBasesDeDatos();
        }

        private void btnAceptar_Click(object sender, RoutedEventArgs e)
        {
            //Manejo de eventos: Properties
            //Forzar que la propiedad boundproperty evalue los validations
            txtServidor.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtUsuario.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            // The database selection is pushed too, because saving requires a database to have
            // been chosen.
            cmbBaseDeDatos.GetBindingExpression(ComboBox.SelectedItemProperty).UpdateSource();

            if (Validation.GetHasError(txtServidor))
            {
                txtServidor.SelectAll();
                txtServidor.Focus();
                return;
            }

            if (Validation.GetHasError(txtUsuario))
            {
                txtUsuario.SelectAll();
                txtUsuario.Focus();
                return;
            }

            if (Validation.GetHasError(cmbBaseDeDatos))
            {
                cmbBaseDeDatos.Focus();
                return;
            }

            // Completion is reported through AddNewOrigenDeDatosCompleted, and errors through
            // OnErrorViewModel.
            _viewModel.AddNewOrigenDeDatos();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            // Completion arrives through ActivityCancelCompleted, which shows the cancelled-result
            // view.
            _viewModel.ActivityCancel();
        }

        /// <summary>
        /// The project control is loaded only once it is in the visual tree. Its completion then
        /// starts the process control.
        /// </summary>
        private void ucDatosProyecto_Loaded(object sender, RoutedEventArgs e)
        {
            //delegado ucDatosProyecto
            ucDatosProyecto.CargarUserControlCompleted += new RoutedPropertyChangedEventHandler<bool>(OnCargarDatosProyectoCompleted);
            ucDatosProyecto.CargarUserControl();
        }

        private void OnCargarDatosProyectoCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // On failure nothing is copied and the process control is not loaded.
            if (e.NewValue == true)
            {
                //Seteamos el viewModel de esta activity
                _viewModel.IdProyecto = ucDatosProyecto._viewModel.IdProyecto;
                _viewModel.NombreProyecto = ucDatosProyecto._viewModel.Nombre;
                //Seteamos el viewModel de datos proceso
                ucDatosProceso._viewModel.IdProyecto = ucDatosProyecto._viewModel.IdProyecto;

                //delegado ucDatosProceso
                ucDatosProceso.CargarUserControlCompleted += new RoutedPropertyChangedEventHandler<bool>(OnCargarUserControlProcesoCompleted);
                ucDatosProceso.CargarUserControl();
            }
        }

        private void OnCargarUserControlProcesoCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (e.NewValue == true)
            {
                // The process id is copied only when the process control loaded successfully.
                _viewModel.IdProceso = ucDatosProceso._viewModel.IdProceso;
            }
            // The busy state is cleared once the process control reports, loaded or not.
            _viewModel.IsBusy = false;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Label texts come from the string library, so they are set in code rather than in
            // markup.
            ConfigurarPantalla();

            // The plugin is focused first because focus on txtServidor has no effect while the
            // Silverlight plugin lacks browser focus.
            HtmlPage.Plugin.Focus();
            txtServidor.Focus();
        }

        /// <summary>
        /// Runs on every resize. It copies the server box's current rendered width to the password
        /// box.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            //Para el control txtPass hay que establecerle el ancho, ya que si el cliente
            //tiene una resolucion mayor a 1024*768, se mantiene el ancho del control. Esta es la manera.
            txtPass.Width = txtServidor.ActualWidth;
        }

        #endregion

        #region Private Methods

        private void ConfigurarPantalla()
        {
            runAutenticacion.Text = StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|lblAutenticacion");
            runBaseDatos.Text = StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|lblBaseDeDatosSeleccionada");
            runNombreServidor.Text = StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|lblServidor");
            runUsuario.Text = StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|lblUsuario");
        }

        #endregion

        #region IView Members

        /// <summary>
        /// Starts true, and only the add-complete and cancel-complete handlers clear it.
        /// </summary>
        private bool bCambiosPendientes = true;
        public bool CambiosPendientes
        {
            get
            {
                return bCambiosPendientes;
            }
        }

        #endregion
    }
}
