/*
 * Runs a form for updating a process. On load it hooks the result events of the project-loading
 * control, the process-data control and the view model, starts project loading, and puts focus on
 * the name box. Accepting shows a busy indicator while the data control saves. A successful save
 * or a cancel replaces the view's content with a result screen, and a failed save clears the
 * indicator and shows an error.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
using Jalrevik.Forms.FrontEnd.Silverlight.UserControls;
using System.Windows.Browser;
using Jalrevik.Forms.FrontEnd.Helper;

namespace Jalrevik.Forms.FrontEnd.Silverlight.Views
{
    public partial class ActualizarProcesoView : UserControl
    {
        private ActualizarProcesoViewModel _viewModel;

        public ActualizarProcesoView()
        {
            InitializeComponent();

            _viewModel = new ActualizarProcesoViewModel();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.uC_CargarProyecto1.CargarUserControlCompleted += new RoutedPropertyChangedEventHandler<bool>(uC_CargarProyecto1_CargarUserControlCompleted);
            this.uC_DatosProceso1.GuardarProcesoCompleted += new RoutedPropertyChangedEventHandler<bool>(uC_DatosProceso1_GuardarProcesoCompleted);
            this.uC_DatosProceso1.GuardarProcesoNotCompleted += new RoutedPropertyChangedEventHandler<bool>(uC_DatosProceso1_GuardarProcesoNotCompleted);
            this._viewModel.ActivityCancelCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_ActivityCancelCompleted);

            this.uC_CargarProyecto1.CargarUserControl();

            // The browser plugin gets focus first, because focus on a Silverlight control only
            // takes effect once the plugin itself has focus.
            HtmlPage.Plugin.Focus();
            this.uC_DatosProceso1.txtNombre.Focus();
        }

        void _viewModel_ActivityCancelCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // The whole view content is swapped for a result screen, so the form is no longer
            // shown.
            this.Content = new TransaccionResultado(TransactionResults.Canceled);
        }

        void uC_DatosProceso1_GuardarProcesoCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            this.busyIndicator1.IsBusy = false;
            this.Content = new TransaccionResultado(TransactionResults.Processed);
        }

        void uC_DatosProceso1_GuardarProcesoNotCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            this.busyIndicator1.IsBusy = false;
            // Message and title come from the string library under the vwAdjuntarProceso keys.
            MessageBox.Show(StringLibraryHelper.GetString("vwAdjuntarProceso|errorAdjuntarProceso"), StringLibraryHelper.GetString("vwAdjuntarProceso|errorTitulo"), MessageBoxButton.OK);
        }

        void uC_CargarProyecto1_CargarUserControlCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
           
        }

        private void btnAceptar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.busyIndicator1.IsBusy = true;
                // If Guardar returns false, the indicator is cleared at once. If it returns true,
                // the indicator stays on until one of the save result handlers clears it.
                if (!this.uC_DatosProceso1.Guardar())
                {
                    this.busyIndicator1.IsBusy = false;
                }
            }
            catch (Exception)
            {
                // Clears the indicator so the UI is not left blocked, then rethrows with the
                // original stack trace.
                this.busyIndicator1.IsBusy = false;
                throw;
            }

        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this._viewModel.ActivityCancel();
        }
    }
}
