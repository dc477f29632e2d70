/*
 * Starts a new project. The embedded project-data control performs the save and reports success or
 * a failure code through events, while a separate view model handles cancellation. All handlers
 * are attached on Loaded. Both success and cancel replace the view with a result page. A failure
 * shows a localized message and leaves the form in place so the user can correct it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
using System.Windows.Browser;

namespace Jalrevik.Forms.FrontEnd.Silverlight.Views
{
    public partial class IniciarProyectoView : UserControl
    {
        private IniciarProyectoViewModel _viewModel;

        public IniciarProyectoView()
        {
            InitializeComponent();
            this._viewModel = new IniciarProyectoViewModel();

            
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.uC_DatosProyecto1.GuardarProyectoCompleted += new  RoutedPropertyChangedEventHandler<bool>(uC_DatosProyecto1_GuardarProyectoCompleted);
            this.uC_DatosProyecto1.GuardarProyectoNotCompleted += new RoutedPropertyChangedEventHandler<string>(uC_DatosProyecto1_GuardarProyectoNotCompleted);

            this._viewModel.ActivityCancelCompleted += new  RoutedPropertyChangedEventHandler<bool>(_viewModel_ActivityCancelCompleted);

            HtmlPage.Plugin.Focus();
        }

        private void _viewModel_ActivityCancelCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {            
            this.Content = new TransaccionResultado(TransactionResults.Canceled);
        }

        private void uC_DatosProyecto1_GuardarProyectoNotCompleted(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            String msgDescripcion = String.Empty;
            String msgTitulo = String.Empty;
            

            this.busyIndicator1.IsBusy = false;

            // The failure code carried by the event is appended to "vwIniciarProyecto|error" to
            // form the message key, so each code selects its own message.
            msgDescripcion = String.Format("{0}", StringLibraryHelper.GetString("vwIniciarProyecto|error" + e.NewValue));
            msgTitulo = StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteError");

            MessageBox.Show(msgDescripcion, msgTitulo, MessageBoxButton.OK);

        }

        private void uC_DatosProyecto1_GuardarProyectoCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            this.busyIndicator1.IsBusy = false;
            this.Content = new TransaccionResultado(TransactionResults.Processed);
        }

        private void btnAceptar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Busy is raised before the save. It is lowered right away if GuardarProyecto
                // returns false; otherwise one of the completion handlers lowers it.
                busyIndicator1.IsBusy = true;
                if (!uC_DatosProyecto1.GuardarProyecto())
                    busyIndicator1.IsBusy = false;
            }
            catch (Exception)
            {
                // An exception also clears the busy state and is then rethrown unchanged.
                busyIndicator1.IsBusy = false;
                throw;
            }
            

        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            // Cancel does not touch the busy indicator. The view changes only when
            // ActivityCancelCompleted fires.
            this._viewModel.ActivityCancel();
        }
      

        
    }
}
