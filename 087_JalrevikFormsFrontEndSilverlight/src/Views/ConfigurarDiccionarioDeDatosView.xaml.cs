/*
 * Builds the data-dictionary screen in stages, each started from the completion event of the one
 * before. On Loaded, the project user control loads first. Its project id is passed to the process
 * user control. Once both succeed, their ids create the view model, and the screen binds to it
 * only after the view model reports success. Saving and cancelling are confirmed through
 * view-model events, which replace the whole screen with a result control and clear the
 * pending-changes flag that the host reads through IView.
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
    public partial class ConfigurarDiccionarioDeDatosView : UserControl, IView
    {
        /// <summary>
        /// Stays null until both user controls have loaded, so any handler that uses it depends on
        /// that chain having finished.
        /// </summary>
        private ConfigurarDiccionarioDeDatosViewModel _viewModel;
        /// <summary>
        /// Copied from the process control's view model once that control reports a successful
        /// load.
        /// </summary>
        private int _idProyecto;
        private int _idProceso;

        #region Public Methods
        public ConfigurarDiccionarioDeDatosView()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(ConfigurarDiccionarioDeDatosView_Loaded);
        }

        /// <summary>
        /// Starts the loading chain. The busy indicator stays on until one of the completion
        /// handlers below clears it.
        /// </summary>
        void ConfigurarDiccionarioDeDatosView_Loaded(object sender, RoutedEventArgs e)
        {
            BusyIndicator1.IsBusy = true;
            //Iniciamos la carga del UserControl - Datos Proyecto
            this.uC_DatosProyecto1.CargarUserControlCompleted += new RoutedPropertyChangedEventHandler<bool>(uC_DatosProyecto1_CargarUserControlCompleted);
            this.uC_DatosProyecto1.CargarUserControl();

            // The Silverlight plugin must hold browser focus before a control inside it can take
            // keyboard focus, so the plugin is focused first.
            HtmlPage.Plugin.Focus();
            this.ComboBoxTablas.Focus();
        }

        void uC_DatosProyecto1_CargarUserControlCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // On success, the process control is handed the project id before it loads, because
            // its own load depends on that id.
            if (e.NewValue == true)
            {
                //Iniciamos la carga del UserControl - Datos Proceso
                this.uC_DatosProceso1.CargarUserControlCompleted += new RoutedPropertyChangedEventHandler<bool>(uC_DatosProceso1_CargarUserControlCompleted);
                this.uC_DatosProceso1._viewModel.IdProyecto = this.uC_DatosProyecto1._viewModel.IdProyecto;
                this.uC_DatosProceso1.CargarUserControl();
            }
            else
            {
                // A failure here ends the chain, so the busy indicator is cleared here and the
                // process control never loads.
                BusyIndicator1.IsBusy = false;
                DisplayMessage(Message.UC_Proyecto_Error, string.Empty);
            }
        }

        void uC_DatosProceso1_CargarUserControlCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (e.NewValue == true)
            {
                // The ids are nullable, and .Value throws if either one is null. This relies on a
                // successful process load having filled both of them.
                _idProyecto = this.uC_DatosProceso1._viewModel.IdProyecto.Value;
                _idProceso = this.uC_DatosProceso1._viewModel.IdProceso.Value;
                //Instanciamos el ViewModel
                this._viewModel = new ConfigurarDiccionarioDeDatosViewModel(_idProyecto, _idProceso);
                //Delegado - Eventos ViewModel
                this._viewModel.ConfigurarDiccionarioDeDatosViewModelLoaded += new EventHandler<ConfigurarDiccionarioDeDatosViewModelEventArgs>(_viewModel_ConfigurarDiccionarioDeDatosViewModelLoaded);
            }
            else
            {
                BusyIndicator1.IsBusy = false;
                DisplayMessage(Message.UC_Proceso_Error, string.Empty);
            }
        }

        /// <summary>
        /// A Result of 0 counts as success. Only then is LayoutRoot bound and the accept button
        /// enabled, so nothing can be saved against a view model that failed to load.
        /// </summary>
        void _viewModel_ConfigurarDiccionarioDeDatosViewModelLoaded(object sender, ConfigurarDiccionarioDeDatosViewModelEventArgs e)
        {
            if ((int)e.Result == 0)
            {
                this.LayoutRoot.DataContext = this._viewModel;

                BusyIndicator1.IsBusy = false;
                this.btnAceptar.IsEnabled = true;
            }
            else
            {
                BusyIndicator1.IsBusy = false;
                // e.Message carries a step name that DisplayMessage turns into a specific
                // description.
                DisplayMessage(Message.VM_Diccionario_Error, e.Message);
            }
        }

        /// <summary>
        /// Runs each time one of these combo boxes loads and fills it from the view model's
        /// AtributosRD list. The two-way binding has no explicit source, so it writes the chosen
        /// attribute id into mi_IdAtributoRelacionado on the combo's own DataContext. It expects
        /// _viewModel to be already set.
        /// </summary>
        private void ComboBoxAtributoRD_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox CB = (ComboBox)sender;

            CB.ItemsSource = _viewModel.AtributosRD;
            CB.DisplayMemberPath = "msz_Nombre";
            CB.SelectedValuePath = "mi_IdAtributo";
            CB.SetBinding(ComboBox.SelectedValueProperty, new Binding("mi_IdAtributoRelacionado") { Mode = BindingMode.TwoWay });
        }

        private void btnAceptar_Click(object sender, RoutedEventArgs e)
        {
            // Clicking Cancel in the confirmation dialog leaves everything untouched.
            if (MessageBox.Show(StringLibraryHelper.GetString("vwConfigurarDiccionarioDeDatos|msgFinalizarDiccionarioDatos"),
                                StringLibraryHelper.GetString("vwConfigurarDiccionarioDeDatos|msgTituloVentanaEmergenteConfirmacion"),
                                MessageBoxButton.OKCancel) == MessageBoxResult.Cancel) return;

            //Eliminamos el delegado y lo agregamos
            _viewModel.ConfigurarDiccionarioDeDatosViewModelGuardado -= new EventHandler<ConfigurarDiccionarioDeDatosViewModelEventArgs>(_viewModel_ConfigurarDiccionarioDeDatosViewModelGuardado);
            // Removing the handler before adding it keeps exactly one subscription, however many
            // times the button is pressed.
            _viewModel.ConfigurarDiccionarioDeDatosViewModelGuardado += new EventHandler<ConfigurarDiccionarioDeDatosViewModelEventArgs>(_viewModel_ConfigurarDiccionarioDeDatosViewModelGuardado);
            //Guardamos el DiccionarioDeDatos
            _viewModel.Guardar();
        }

        /// <summary>
        /// Only a successful save (Result 0) clears the pending-changes flag and swaps the screen
        /// for the processed-result view. A failure leaves the form as it is so it can be tried
        /// again.
        /// </summary>
        void _viewModel_ConfigurarDiccionarioDeDatosViewModelGuardado(object sender, ConfigurarDiccionarioDeDatosViewModelEventArgs e)
        {
            if ((int)e.Result == 0)
            {
                bCambiosPendientes = false;
                this.Content = new TransaccionResultado(TransactionResults.Processed);
            }
            else
            {
                DisplayMessage(Message.VM_Guardar_Error, e.Message);
            }
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// Selects which pair of localized strings DisplayMessage shows.
        /// </summary>
        private enum Message
        {
            UC_Proyecto_Error,
            UC_Proceso_Error,
            VM_Diccionario_Error,
            VM_Guardar_Ok,
            VM_Guardar_Error,
            VM_Cancelar_Ok,
            VM_Cancelar_Error
        };

        /// <summary>
        /// Looks up a localized title and description for msg and shows them in an OK-only message
        /// box. pszMsg is read only for VM_Diccionario_Error.
        /// </summary>
        private void DisplayMessage(Message msg, string pszMsg)
        {
            string psz_sTitulo = string.Empty;
            string psz_sDescripcion = string.Empty;

            switch (msg)
            {
                case Message.UC_Proyecto_Error:
                    psz_sTitulo = StringLibraryHelper.GetString("vwConfigurarDiccionarioDeDatos|errorTitulo");
                    psz_sDescripcion = StringLibraryHelper.GetString("vwConfigurarDiccionarioDeDatos|errorProyecto");
                    break;

                case Message.UC_Proceso_Error:
                    psz_sTitulo = StringLibraryHelper.GetString("vwConfigurarDiccionarioDeDatos|errorTitulo");
                    psz_sDescripcion = StringLibraryHelper.GetString("vwConfigurarDiccionarioDeDatos|errorProceso");
                    break;

                case Message.VM_Diccionario_Error:
                    psz_sTitulo = StringLibraryHelper.GetString("vwConfigurarDiccionarioDeDatos|errorCargarTitulo");
                    // An unmatched step name leaves the description empty, so the box shows only
                    // the title.
                    switch (pszMsg)
                    {
                        case "ObteniendoOrigenDeDatos":
                            psz_sDescripcion = StringLibraryHelper.GetString("vwConfigurarDiccionarioDeDatos|errorCargarOrigenDeDatos");
                            break;

                        case "ObteniendoOrigenDeDatosTablas":
                            psz_sDescripcion = StringLibraryHelper.GetString("vwConfigurarDiccionarioDeDatos|errorCargarOrigenDeDatosTablas");
                            break;

                        case "ObteniendoAtributos":
                            psz_sDescripcion = StringLibraryHelper.GetString("vwConfigurarDiccionarioDeDatos|errorCargarAtributos");
                            break;
                    }
                    break;

                case Message.VM_Guardar_Ok:
                    psz_sTitulo = StringLibraryHelper.GetString("vwConfigurarDiccionarioDeDatos|inf");
                    psz_sDescripcion = StringLibraryHelper.GetString("vwConfigurarDiccionarioDeDatos|infGuardar");
                    break;

                case Message.VM_Guardar_Error:
                    psz_sTitulo = StringLibraryHelper.GetString("vwConfigurarDiccionarioDeDatos|errorTitulo");
                    // The general save error and the second localized line are joined with a CRLF,
                    // so they appear on separate lines.
                    psz_sDescripcion = string.Format("{0}\r\n{1}", 
                                                     StringLibraryHelper.GetString("vwConfigurarDiccionarioDeDatos|errorGuardar"),
                                                     StringLibraryHelper.GetString("vwConfigurarDiccionarioDeDatos|administrador"));
                    break;

                case Message.VM_Cancelar_Ok:
                    psz_sTitulo = StringLibraryHelper.GetString("vwConfigurarDiccionarioDeDatos|inf");
                    psz_sDescripcion = StringLibraryHelper.GetString("vwConfigurarDiccionarioDeDatos|infCancelar");
                    break;

                case Message.VM_Cancelar_Error:
                    psz_sTitulo = StringLibraryHelper.GetString("vwConfigurarDiccionarioDeDatos|errorTitulo");
                    psz_sDescripcion = StringLibraryHelper.GetString("vwConfigurarDiccionarioDeDatos|errorCancelar");
                    break;
            }

            MessageBox.Show(psz_sDescripcion, psz_sTitulo, MessageBoxButton.OK);
        }

        #endregion

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel == null)
            {
                // Nothing has loaded yet, so the activity is cancelled through a model of its own.
                Models.AtributoModel oModel = new Models.AtributoModel();
                // Turns the model's completion into the view model's result type: NoError only
                // when the operation was neither cancelled nor failed, Failed otherwise. Both
                // cases go to the same handler used for a normal cancel.
                oModel.AtributoModelCanceled += (s, ev) => _viewModel_ConfigurarDiccionarioDeDatosViewModelCancelado(s, new ConfigurarDiccionarioDeDatosViewModelEventArgs(!ev.Cancelled && ev.Error == null ? ConfigurarDiccionarioDeDatosViewModelResult.NoError : ConfigurarDiccionarioDeDatosViewModelResult.Failed, ""));
                oModel.Cancel();
                return;
            }
            //Eliminamos el delegado y lo agregamos
            _viewModel.ConfigurarDiccionarioDeDatosViewModelCancelado -= new EventHandler<ConfigurarDiccionarioDeDatosViewModelEventArgs>(_viewModel_ConfigurarDiccionarioDeDatosViewModelCancelado);
            // Removing before adding keeps a single subscription across repeated clicks.
            _viewModel.ConfigurarDiccionarioDeDatosViewModelCancelado += new EventHandler<ConfigurarDiccionarioDeDatosViewModelEventArgs>(_viewModel_ConfigurarDiccionarioDeDatosViewModelCancelado);
            //Cancelamos el DiccionarioDeDatos
            _viewModel.Cancelar();
        }

        /// <summary>
        /// Shared by both cancel paths. Success clears the pending flag and shows the
        /// cancelled-result view, while failure shows the localized cancel error.
        /// </summary>
        void _viewModel_ConfigurarDiccionarioDeDatosViewModelCancelado(object sender, ConfigurarDiccionarioDeDatosViewModelEventArgs e)
        {
            if ((int)e.Result == 0)
            {
                bCambiosPendientes = false;
                this.Content = new TransaccionResultado(TransactionResults.Canceled);
            }
            else 
            {
                DisplayMessage(Message.VM_Cancelar_Error, "");
            }
        }

        #region IView Members

        /// <summary>
        /// Starts true, so the host treats the screen as dirty until a save or cancel succeeds.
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
