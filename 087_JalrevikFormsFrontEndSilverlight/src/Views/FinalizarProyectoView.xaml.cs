/*
 * Drives a screen that closes a project in a fixed chain. On load, the project-data control loads
 * first. If that succeeds, the end date is set to today and the project id is passed to the
 * process-data control, which then loads. The Accept button is enabled only after a successful
 * process load. The busy indicator covers the screen while a step is pending. Accept and Cancel
 * each hand their work to the project-data control, and its completion event replaces this view's
 * content with a result page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Jalrevik.Forms.FrontEnd.Helper;
using System.Windows.Browser;

namespace Jalrevik.Forms.FrontEnd.Silverlight.Views
{
    public partial class FinalizarProyectoView : UserControl
    {
        public FinalizarProyectoView()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(FinalizarProyectoView_Loaded);
        }

        void FinalizarProyectoView_Loaded(object sender, RoutedEventArgs e)
        {
            // The busy indicator stays on across both chained loads. It is cleared either in the
            // failure branch below or in the process-data completion handler.
            this.busyIndicator1.IsBusy = true;
            this.uC_DatosProyecto1.CargarUserControlCompleted += new RoutedPropertyChangedEventHandler<bool>(uC_DatosProyecto1_CargarUserControlCompleted);
            this.uC_DatosProyecto1.CargarUserControl();
        }

        void uC_DatosProyecto1_CargarUserControlCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (e.NewValue)
            {
                // The end date defaults to today with the time part dropped, so a load at 15:42
                // yields midnight of the same day.
                this.uC_DatosProyecto1._viewModel.FechaFin = DateTime.Now.Date;


                this.uC_DatosProceso1.CargarUserControlCompleted += new RoutedPropertyChangedEventHandler<bool>(uC_DatosProceso1_CargarUserControlCompleted);

                // The process control needs the project id before it loads, so this assignment
                // must come before CargarUserControl.
                this.uC_DatosProceso1._viewModel.IdProyecto = this.uC_DatosProyecto1._viewModel.IdProyecto;
                this.uC_DatosProceso1.CargarUserControl();

                
            }
            else
            {
                this.busyIndicator1.IsBusy = false;
                MessageBox.Show(StringLibraryHelper.GetString("vwFinalizarProyecto|errorProyecto"), StringLibraryHelper.GetString("vwFinalizarProyecto|errorTitulo"), MessageBoxButton.OK);
            }

            // This runs on both success and failure. It brings keyboard focus to the browser
            // plugin before moving it to the end-date picker.
            HtmlPage.Plugin.Focus();
            this.uC_DatosProyecto1.dpFechaFin.Focus();

        }

        void uC_DatosProceso1_CargarUserControlCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            this.busyIndicator1.IsBusy = false;
            if (e.NewValue)
            {
                // Only a successful process load enables Accept. On failure the error is shown and
                // the button is left untouched.
                this.btnAceptar.IsEnabled = true;
            }
            else
            {
                MessageBox.Show(StringLibraryHelper.GetString("vwFinalizarProyecto|errorProceso"), StringLibraryHelper.GetString("vwFinalizarProyecto|errorTitulo"), MessageBoxButton.OK);
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.busyIndicator1.IsBusy = true;
            this.uC_DatosProyecto1.CancelFinalizarProyectoCompleted += new EventHandler(uC_DatosProyecto1_CancelFinalizarProyectoCompleted);
            this.uC_DatosProyecto1.CancelFinalizarProyecto();
            
        }

        void uC_DatosProyecto1_CancelFinalizarProyectoCompleted(object sender, EventArgs e)
        {
            this.busyIndicator1.IsBusy = false;
            this.Content = new TransaccionResultado(TransactionResults.Canceled);
        }

        private void btnAceptar_Click(object sender, RoutedEventArgs e)
        {
            // Removing before adding keeps a single subscription of this handler across repeated
            // clicks, so each completion is handled once.
            this.uC_DatosProyecto1.FinalizarProyectoCompleted -= new EventHandler(uC_DatosProyecto1_FinalizarProyectoCompleted);
            this.uC_DatosProyecto1.FinalizarProyectoCompleted += new EventHandler(uC_DatosProyecto1_FinalizarProyectoCompleted);
            
            
            // The busy indicator is raised only when FinalizarProyecto returns true. On false the
            // screen stays interactive and no busy state is set.
            if (this.uC_DatosProyecto1.FinalizarProyecto())
            {

                this.busyIndicator1.IsBusy = true;
            }
        }

        void uC_DatosProyecto1_FinalizarProyectoCompleted(object sender, EventArgs e)
        {
            this.busyIndicator1.IsBusy = false;
            this.Content = new TransaccionResultado(TransactionResults.Processed);
        }
           
    }
}
