/*
 * Hosts a project-data form whose fields bind to a DatosProyectoViewModel that the constructor
 * creates and sets as DataContext. The control passes the view model's completion events outward
 * as its own events. A host calls CargarUserControl, GuardarProyecto, FinalizarProyecto or
 * CancelFinalizarProyecto and then waits for the matching event. On Loaded, Configurar reads
 * ModoApertura and esOcultarTitulo to adjust the layout and fill in the label texts, so the host
 * must set both before the control loads. Saving and finishing first push the bound values to the
 * view model and stop at the first field with a validation error.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
using System.ComponentModel.DataAnnotations;
using MVVMValidationSilverlight;
using MVVMValidationSilverlight.Commands;
using MVVMValidationSilverlight.Validation;
using System.Windows.Resources;
using Jalrevik.Forms.FrontEnd.Helper;

namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls
{
    public partial class UC_CargarProyecto : UserControl
    {
        #region Atributos
        
        /// <summary>
        /// Public, but the relaying subscriptions are attached only to the instance created in the
        /// constructor, so assigning another instance would stop the outward events.
        /// </summary>
        public DatosProyectoViewModel _viewModel;
        #endregion Atributos

        /// <summary>
        /// Raised when the view model finishes loading projects, with a null sender and old/new
        /// values false/true.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> CargarUserControlCompleted;

        public event RoutedPropertyChangedEventHandler<bool> GuardarProyectoCompleted;

        /// <summary>
        /// Carries the view model's failure text in NewValue.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<string> GuardarProyectoNotCompleted;

        public event EventHandler CancelFinalizarProyectoCompleted;

        public event EventHandler FinalizarProyectoCompleted;

        #region Constructores
        public UC_CargarProyecto()
        {
            InitializeComponent();
            _viewModel = new DatosProyectoViewModel();

            DataContext = _viewModel;
                   // Each handler below relays one view-model completion to the matching public
                   // event; none is ever detached.
                   _viewModel.AddNewProyectoCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_AddNewProyectoCompleted);
            _viewModel.AddNewProyectoNotCompleted += new RoutedPropertyChangedEventHandler<string>(_viewModel_AddNewProyectoNotCompleted);
            _viewModel.GetProyectosCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_GetProyectosCompleted);
            _viewModel.FinalizarCompleted += new EventHandler(_viewModel_FinalizarCompleted);
            _viewModel.CancelarCompleted += new EventHandler(_viewModel_CancelarCompleted);
        }
        #endregion Constructores

        /// <summary>
        /// Read only by Configurar when the control loads, so changing it afterwards does not alter
        /// the layout.
        /// </summary>
        public Enums.UC_DatosProyecto_ModoApertura ModoApertura { get; set; }

        /// <summary>
        /// Checked after the mode switch in Configurar, so its height of 100 overrides the 120 set
        /// for Editar.
        /// </summary>
        public bool esOcultarTitulo { get; set; }

        #region Metodos Privados
        #region Eventos
        /// <summary>
        /// Runs on Loaded, so property values the host assigned after construction are already in
        /// place.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Configurar();
            CargarProyectos();
        }

        private void _viewModel_AddNewProyectoNotCompleted(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            if (GuardarProyectoNotCompleted != null)
            {
                // The sender is null rather than this, so subscribers cannot tell from it which
                // control raised the event.
                GuardarProyectoNotCompleted(null, new RoutedPropertyChangedEventArgs<string>(null, e.NewValue));
            }
        }

        private void _viewModel_AddNewProyectoCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (GuardarProyectoCompleted != null)
            {
                // The view model's own values are not passed on; subscribers always receive false
                // to true.
                GuardarProyectoCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
            }
        }

        private void _viewModel_GetOneProyectoByIdCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (CargarUserControlCompleted != null)
            {
                CargarUserControlCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
            }
        }

        private void _viewModel_GetProyectosCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (CargarUserControlCompleted != null)
            {
                CargarUserControlCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
            }
        }

        #endregion Eventos

        #region Carga de Controles

        private void Configurar()
        {
            // Only Editar changes anything; every other mode keeps the designed layout and the
            // required-field markers.
            switch (ModoApertura)
            {
                case Enums.UC_DatosProyecto_ModoApertura.Editar:
                    // In Editar, the responsible person and the estimated end date become
                    // view-only and the actual end date is hidden, leaving 120 pixels for the
                    // remaining rows.
                    dtFechaEstimadaFin.IsTabStop = false;
                    this.txtResponsable.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    this.txtResponsable.IsReadOnly = true;
                    this.txtResponsable.IsTabStop = false;

                    this.dtFechaEstimadaFin.IsEnabled = false;
                    this.dtFechaEstimadaFin.IsTabStop = false;

                    this.dpFechaFin.Visibility = Visibility.Collapsed;
                    this.lblFechafin.Visibility = Visibility.Collapsed;
                    this.Height = 120;
                    OcultarIconoRequerido();
                    break;
            }

            // Label texts come from the string library by key, so they follow its current language
            // rather than the markup.
            this.runResponsable.Text = StringLibraryHelper.GetString("ucDatosProyecto|lblResponsable");
            this.runFechaEstimada.Text = StringLibraryHelper.GetString("ucDatosProyecto|lblFechaFinEstimada");
            this.runFechaFin.Text = StringLibraryHelper.GetString("ucDatosProyecto|lblFechaFin");
            this.runNombreProyecto.Text = StringLibraryHelper.GetString("ucDatosProyecto|lblNombre");

            if (esOcultarTitulo)
            {
                this.lblTitulo.Visibility = Visibility.Collapsed;
                // Zeroing the first grid row removes the space the collapsed title would still
                // take.
                this.LayoutRoot.RowDefinitions[0].Height = new GridLength(0);
                this.Height = 100;
            }
        }

        private void CargarProyectos()
        {
           
        }

        private void OcultarIconoRequerido()
        {
            // Blanking these runs hides the required-field markers on fields that cannot be edited
            // in this mode.
            this.runRequeridoFechaEstimada.Text = "";
            this.runRequeridoFechafin.Text = "";
            this.runRequeridoResponsable.Text = "";
        }
        #endregion Carga de Controles

        private bool IsValidationOk()
        {
            // UpdateSource pushes the current control values into the view model so that their
            // validation runs now, not only on focus loss. The checks then go in form order and
            // focus the first field in error.
            this.txtResponsable.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            this.dpFechaInicio.GetBindingExpression(DatePicker.SelectedDateProperty).UpdateSource();
            this.dtFechaEstimadaFin.GetBindingExpression(DatePicker.SelectedDateProperty).UpdateSource();

            if (Validation.GetHasError(this.txtResponsable))
            {
                this.txtResponsable.Focus();
                return false;
            }
            if (Validation.GetHasError(this.dpFechaInicio))
            {
                this.dpFechaInicio.Focus();
                return false;
            }
            if (Validation.GetHasError(this.dtFechaEstimadaFin))
            {
                this.dtFechaEstimadaFin.Focus();
                return false;
            }
            return true;
        }
        #endregion Metodos Privados

        #region Metodos Publicos

        public void CargarUserControl()
        {
            // The result is reported through GetProyectosCompleted, which raises
            // CargarUserControlCompleted.
            _viewModel.GetProyectos();  
        }

        public bool GuardarProyecto()
        {
            // True means only that validation passed and Guardar was called; success or failure is
            // reported later through GuardarProyectoCompleted or GuardarProyectoNotCompleted.
            if (IsValidationOk())
            {
                _viewModel.Guardar();
                return true;
            }
            return false;
        }

        private bool IsOkParaEntregar()
        {
            bool isValida = true;

            // Only the actual end date is validated before finishing; the other fields are not
            // rechecked here.
            this.dpFechaFin.GetBindingExpression(DatePicker.SelectedDateProperty).UpdateSource();

            if (Validation.GetHasError(this.dpFechaFin))
            {
                this.dpFechaFin.Focus();
                isValida = false;
            }

            return isValida;
        }

        public bool FinalizarProyecto()
        {
            bool isValida = false;

            // As with saving, true means Finalizar was called; completion is reported by
            // FinalizarProyectoCompleted.
            if (IsOkParaEntregar())
            {
                _viewModel.Finalizar();
                isValida = true;
            }

            return isValida;
        }

        private void _viewModel_FinalizarCompleted(object sender, EventArgs e)
        {
            if (FinalizarProyectoCompleted != null)
            {
                FinalizarProyectoCompleted(this, EventArgs.Empty);
            }
        }

        public void CancelFinalizarProyecto()
        {
            // The outcome comes back through CancelarCompleted and is raised as
            // CancelFinalizarProyectoCompleted.
            _viewModel.Cancelar();
        }

        private void _viewModel_CancelarCompleted(object sender, EventArgs e)
        {
            if (CancelFinalizarProyectoCompleted != null)
            {
                CancelFinalizarProyectoCompleted(this, EventArgs.Empty);
            }
        }
        #endregion Metodos Publicos
    }
}
