/*
 * Lets the user download a generated deployment package as a .zip file, then confirm or cancel the
 * activity. A view model does the server work and reports back through events subscribed in the
 * constructor. The view owns the save dialog and writes the returned bytes to the chosen file. On
 * load, the project-data control loads first, and its id and name feed both the view model and the
 * process-data control. CambiosPendientes starts true and turns false only when confirm or cancel
 * completes.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.ERMJalrevikBckEnd;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;

namespace Jalrevik.Forms.FrontEnd.Silverlight.Views
{
    public partial class GenerarDeployView : UserControl, IView
    {
        private GenerarDeployViewModel _viewModel;
        private SaveFileDialog _saveDialog;
        /// <summary>
        /// Starts true and is set to false only in the confirm and cancel completion handlers.
        /// </summary>
        private Boolean bCambiosPendientes = true;

        public GenerarDeployView()
        {
            InitializeComponent();

            this._viewModel = new GenerarDeployViewModel();
            this.DataContext = _viewModel;

            // One dialog instance is kept for the view's lifetime. The file chosen in
            // btnDescargar_Click is opened later, in OnDownloadDeployCompleted.
            this._saveDialog = new SaveFileDialog();

            // The filter has the form "<localized label>|*.zip", so only zip files are offered.
            this._saveDialog.Filter = String.Format("{0}|*.zip", StringLibraryHelper.GetString("vwGenerarDeploy|saveDialogFilter"));

            this._viewModel.OnErrorViewModel += new RoutedPropertyChangedEventHandler<String>(OnErrorViewModel);
            this._viewModel.DownloadDeployCompleted += new RoutedEventHandler(OnDownloadDeployCompleted);
            this._viewModel.ConfirmarDeployCompleted += new RoutedEventHandler(OnConfirmarDeployCompleted);
            this._viewModel.ActivityCancelCompleted += new RoutedEventHandler(OnActivityCancelCompleted);
            
        }

        private void ucDatosProyecto_Loaded(object sender, RoutedEventArgs e)
        {
            this.ucDatosProyecto.CargarUserControlCompleted += new RoutedPropertyChangedEventHandler<bool>(OnCargarUserControlDatosProyectoCompleted);
            this.ucDatosProyecto.CargarUserControl();
        }

        private void btnAceptar_Click(object sender, RoutedEventArgs e)
        {
            // The confirmation prompt appears only after a download has happened. Choosing Cancel
            // returns without confirming anything.
            if (this._viewModel.IsDeployDownloaded)
            {
                if (MessageBox.Show(StringLibraryHelper.GetString("vwGenerarDeploy|msgFinalizarGenerarDeploy"), StringLibraryHelper.GetString("vwGenerarDeploy|msgTituloVentanaEmergenteConfirmacion"), MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                {
                    return;
                }                    
            }

            // ConfirmarDeploy is called whether or not a download happened. The busy indicator is
            // raised only if IsDeployDownloaded is true after the call, and
            // OnConfirmarDeployCompleted clears it.
            _viewModel.ConfirmarDeploy();

            if (_viewModel.IsDeployDownloaded)
            {
                busyIndicator.IsBusy = true;
                
            }   
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this._viewModel.ActivityCancel();
            this.busyIndicator.IsBusy = true;
        }

        #region Funciones Privadas
        private void OnCargarUserControlDatosProyectoCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (e.NewValue)
            {
                // IdProyecto is nullable here, and .Value throws InvalidOperationException if it
                // is null.
                this._viewModel.IdProyecto = this.ucDatosProyecto._viewModel.IdProyecto.Value;
                this._viewModel.NombreProyecto = this.ucDatosProyecto._viewModel.Nombre;

                // The process control receives the nullable id unchanged and loads only after it
                // is set. If the project load fails, nothing further is loaded.
                this.ucDatosProceso._viewModel.IdProyecto = this.ucDatosProyecto._viewModel.IdProyecto;
                this.ucDatosProceso.CargarUserControl();
            }
        }

        private void btnDescargar_Click(object sender, RoutedEventArgs e)
        {

            // Silverlight shows SaveFileDialog only from a user-initiated handler such as this
            // click. The download starts only when the user picks a file.
            if (this._saveDialog.ShowDialog().Value)
            {
                this._viewModel.DownloadDeploy();

                // The busy text switches to a downloading message. The download-completed and
                // error handlers restore the generic wait text.
                this.busyIndicator.BusyContent = StringLibraryHelper.GetString("vwGenerarDeploy|msgDescargando");

                this.busyIndicator.IsBusy = true;
            }

            
        }

        #endregion

        #region ViewModel Event Handlers
        private void OnDownloadDeployCompleted(object sender, RoutedEventArgs e)
        {
           
            // Writes the whole Deploy byte array into the file picked earlier. Because the message
            // box is modal, the project state update is requested only after the user dismisses
            // it.
            using (Stream stream = this._saveDialog.OpenFile())
            {
                stream.Write(this._viewModel.Deploy, 0, this._viewModel.Deploy.Length);
                stream.Close();
                MessageBox.Show(StringLibraryHelper.GetString("vwGenerarDeploy|msgDeployDescargadoDescripcion"), StringLibraryHelper.GetString("vwGenerarDeploy|msgDeployDescargadoTitulo"), MessageBoxButton.OK);
                _viewModel.ActualizarEstadoProyecto();
            }

            // Restores the generic wait text so later operations show the default busy message.
            this.busyIndicator.IsBusy = false;
            this.busyIndicator.BusyContent = StringLibraryHelper.GetString("vwGenerarDeploy|msgEspere");

            

            
            
        }

        private void OnErrorViewModel(object sender, RoutedPropertyChangedEventArgs<String> e)
        {           
            String strTitulo = String.Empty;
            String strDescripcion = String.Empty;

            // Any view-model error ends the busy state, whichever operation was running.
            this.busyIndicator.IsBusy = false;
            this.busyIndicator.BusyContent = StringLibraryHelper.GetString("vwGenerarDeploy|msgEspere");

            // The error code is matched ignoring case and surrounding spaces, so "
            // deployNoGenerado " becomes "DEPLOYNOGENERADO". Unrecognized codes fall through to a
            // generic server-error message.
            switch (e.NewValue.ToUpper().Trim())
            {
                case "DEPLOYNOGENERADO":
                    strTitulo = String.Format("{0}", StringLibraryHelper.GetString("vwGenerarDeploy|errorServerTitulo"));
                    strDescripcion = String.Format("{0}", StringLibraryHelper.GetString("vwGenerarDeploy|msgDeployNoGenerado"));
                    break;

                case "DEPLOYNODESCARGADO":
                    strTitulo = String.Format("{0}", StringLibraryHelper.GetString("vwGenerarDeploy|msgDeployNoDescargadoTitulo"));
                    strDescripcion = String.Format("{0}", StringLibraryHelper.GetString("vwGenerarDeploy|msgDeployNoDescargadoDescripcion"));
                    break;

                default:
                    strTitulo = String.Format("{0}", StringLibraryHelper.GetString("vwGenerarDeploy|errorServerTitulo"));
                    strDescripcion = String.Format("{0}", StringLibraryHelper.GetString("vwGenerarDeploy|errorServerDescripcion"));
                    break;
            }

            MessageBox.Show(strDescripcion, strTitulo, MessageBoxButton.OK);

            
        }

        private void OnActivityCancelCompleted(object sender, RoutedEventArgs e)
        {
            this.busyIndicator.IsBusy = false;
            // Clearing the flag before the content is replaced makes CambiosPendientes report no
            // pending work once the activity has ended.
            this.bCambiosPendientes = false;
            this.Content = new TransaccionResultado(TransactionResults.Canceled);
        }

        private void OnConfirmarDeployCompleted(object sender, RoutedEventArgs e)
        {
            this.busyIndicator.IsBusy = false;
            this.bCambiosPendientes = false;
            this.Content = new TransaccionResultado(TransactionResults.Processed);
        }

        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Focuses the plugin first and then the download button, so keyboard input reaches
            // this view.
            HtmlPage.Plugin.Focus();
            this.btnDescargar.Focus();
        }

        /// <summary>
        /// Read-only. It is true from construction until a confirm or cancel completes.
        /// </summary>
        public bool CambiosPendientes
        {
            get { return bCambiosPendientes; }
        }
    }
}
