/*
 * Drives the screen that attaches a process to a project. On Loaded, it subscribes to events from
 * the project control, the process control and the view model, and then starts loading the project
 * data. When the project finishes loading, its id is handed to the process control. Aceptar shows
 * the busy indicator and asks the process control to save. The save events either replace the
 * whole view with a processed result or show an error message, and cancelling through the view
 * model replaces it with a canceled result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
using Jalrevik.Forms.FrontEnd.Helper;
using System.Windows.Browser;
using Jalrevik.Forms.FrontEnd.Silverlight;

namespace Jalrevik.Forms.FrontEnd.Silverlight.Views
{
    public partial class AdjuntarProcesoView : UserControl
    {
        private AdjuntarProcesoViewModel _viewModel;

        public AdjuntarProcesoView()
        {
            InitializeComponent();
            _viewModel = new AdjuntarProcesoViewModel();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Handlers are attached before CargarUserControl is called, so its completion event is
            // observed.
            this.uC_DatosProyecto1.CargarUserControlCompleted += new RoutedPropertyChangedEventHandler<bool>(uC_DatosProyecto1_CargarUserControlCompleted);
            this.uC_DatosProceso1.GuardarProcesoCompleted += new RoutedPropertyChangedEventHandler<bool>(uC_DatosProceso1_GuardarProcesoCompleted);
            this.uC_DatosProceso1.GuardarProcesoNotCompleted += new RoutedPropertyChangedEventHandler<bool>(uC_DatosProceso1_GuardarProcesoNotCompleted);
            _viewModel.ActivityCancelCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_ActivityCancelCompleted);

            //carga datos del proyecto          
            this.uC_DatosProyecto1.CargarUserControl();
            // The plug-in needs browser focus before txtNombre.Focus can take the keyboard focus.
            HtmlPage.Plugin.Focus();
            this.uC_DatosProceso1.txtNombre.Focus();
        }

        void _viewModel_ActivityCancelCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // Replacing Content swaps this whole view out for the result screen.
            this.Content = new TransaccionResultado(TransactionResults.Canceled);
        }

        private void uC_DatosProceso1_GuardarProcesoCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            busyIndicator1.IsBusy = false;
            this.Content = new TransaccionResultado(TransactionResults.Processed);
        }

        private void uC_DatosProceso1_GuardarProcesoNotCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            busyIndicator1.IsBusy = false;
            // The view stays in place after a failed save, so the user can try again.
            MessageBox.Show(StringLibraryHelper.GetString("vwAdjuntarProceso|errorAdjuntarProceso"), StringLibraryHelper.GetString("vwAdjuntarProceso|errorTitulo"), MessageBoxButton.OK);
        }

        /// <summary>
        /// The project id reaches the process control only once the project control reports that it
        /// has finished loading.
        /// </summary>
        void uC_DatosProyecto1_CargarUserControlCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            //Este código se asigna en este metodo ya que el cargar la página cambia el valor.
            uC_DatosProceso1._viewModel.IdProyecto = uC_DatosProyecto1._viewModel.IdProyecto;
        }

        private void btnAceptar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                busyIndicator1.IsBusy = true;

                // When Guardar returns false, no save was started, so the busy indicator is
                // cleared here. When it returns true, the indicator stays on until the Completed
                // or NotCompleted handler clears it.
                if (!(uC_DatosProceso1.Guardar()))
                {
                    busyIndicator1.IsBusy = false;
                }
            }
            catch (Exception)
            {
                // The busy indicator is cleared before the exception is rethrown, so the screen is
                // not left blocked.
                busyIndicator1.IsBusy = false;
                throw;
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.ActivityCancel();
        }
    }
}
