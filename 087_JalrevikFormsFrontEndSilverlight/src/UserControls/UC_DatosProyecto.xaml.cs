using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
using Jalrevik.Forms.FrontEnd.Silverlight.Enums;


namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls
{
    /// <summary>
    /// Metodos:
    /// public Boolean GuardarProyecto() -> Guardara un proyecto en base al modo de 
    ///  apertura utilizado (Ingreso de datos)
    /// </summary>
    public partial class UC_DatosProyecto : UserControl
    {
        /// <summary>
        /// Bound as the DataContext, so the XAML paths (Nombre, Responsable, FechaInicio and so on)
        /// resolve on this view model.
        /// </summary>
        public DatosProyectoViewModel _viewModel; 


        //The following three events/EventArgs members needed for children windows (DialogWindow) because they not call events, so
        //use events in this way, the parent window receive the event and fires the contaires event
        //This event (CargarUserControlCompleted), is fired only when Initialize the control
        public event RoutedPropertyChangedEventHandler<Boolean> CargarUserControlCompleted;        
        //This event (GuardarProyectoCompleted), is fired only when Save the control
        public event RoutedPropertyChangedEventHandler<Boolean> GuardarProyectoCompleted;
        //This event (GuardarProyectoNotCompleted), is fired only when Save the control fails
        public event RoutedPropertyChangedEventHandler<String> GuardarProyectoNotCompleted;


    /// <summary>
    /// These two events are raised with the control itself as sender, unlike the save and load
    /// events, which pass null.
    /// </summary>
    public event EventHandler CancelFinalizarProyectoCompleted;
    public event EventHandler FinalizarProyectoCompleted;



        public UC_DatosProyecto()
        {
            InitializeComponent();
            this._viewModel = new DatosProyectoViewModel();
            
            
            // DataContext is set before the handlers are hooked; either order works because no
            // call to the view model happens inside the constructor.
            this.DataContext = _viewModel;
            //when command execute, have events completed
            this._viewModel.GetOneProyectoByIdCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_GetOneProyectoByIdCompleted);
            this._viewModel.AddNewProyectoCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_AddNewProyectoCompleted);
            this._viewModel.AddNewProyectoNotCompleted += new RoutedPropertyChangedEventHandler<string>(_viewModel_AddNewProyectoNotCompleted);            
            this._viewModel.FinalizarCompleted += new EventHandler(_viewModel_FinalizarCompleted);
            this._viewModel.CancelarCompleted += new EventHandler(_viewModel_CancelarCompleted);

        }

        #region Propiedades
        public UC_DatosProyecto_ModoApertura ModoApertura{ get; set; }
        public Boolean esOcultarTitulo { get; set; }

        #endregion

        #region Metodos & eventos
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //Configuracion de la vista del control
            this.Configurar();
        }

        #region eventos de comando del viewmodel
        /// <summary>
        /// Passes on only the view model's message in NewValue; OldValue is always null.
        /// </summary>
        void _viewModel_AddNewProyectoNotCompleted(object sender, RoutedPropertyChangedEventArgs<String> e)
        {
            //Disparamos el evento que requerimos
            if (GuardarProyectoNotCompleted != null)
                GuardarProyectoNotCompleted(null, new RoutedPropertyChangedEventArgs<String>(null, e.NewValue));
        }
        void _viewModel_AddNewProyectoCompleted(object sender, RoutedPropertyChangedEventArgs<Boolean> e)
        {
            //Disparamos el evento que requerimos
            if (GuardarProyectoCompleted != null)
                GuardarProyectoCompleted(null, new RoutedPropertyChangedEventArgs<Boolean>(false, true));
        }

        /// <summary>
        /// Evento que resuleve la suscripcion del viewmodel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _viewModel_GetOneProyectoByIdCompleted(object sender, RoutedPropertyChangedEventArgs<Boolean> e)
        {
            if (CargarUserControlCompleted != null)
                CargarUserControlCompleted(null, new RoutedPropertyChangedEventArgs<Boolean>(false, true));
          
        }
      

        #endregion

        #endregion

        #region Metodos internos

        /// <summary>
        /// Hace la configuracion necesaria para el control, basado en las
        /// variables que recibe
        /// </summary>
        private void Configurar()
        {
            // The four read-only and finishing modes hide the red asterisks; only IngresoDatos and
            // IngresoFechaFin leave any of them showing.
            switch (this.ModoApertura)
            {
                case UC_DatosProyecto_ModoApertura.Consulta:
                    //Cuando esta en modo consulta:
                    this.dtFechaEstimadaFin.IsTabStop = false;
                    this.txtResponsable.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    this.txtNombre.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    this.txtNombre.IsReadOnly = true;
                    this.txtNombre.IsTabStop = false;
                    this.txtResponsable.IsReadOnly = true;
                    this.txtResponsable.IsTabStop = false;
                    this.dtFechaEstimadaFin.IsEnabled = false;
                    this.dtFechaEstimadaFin.IsTabStop = false;
                    this.dpFechaFin.Visibility = Visibility.Collapsed;
                    this.lblFechafin.Visibility = Visibility.Collapsed;

                    // The two consult modes share this height; it is overridden to 100 further
                    // down when the title is hidden.
                    this.Height = 120;
                    this.OcultarIconoRequerido();

                    break;

                case UC_DatosProyecto_ModoApertura.ConsultaSinDatos:
                    //Cuando esta en modo consulta:
                    this.dtFechaEstimadaFin.IsTabStop = false;
                    this.txtResponsable.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    this.txtNombre.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    this.txtNombre.IsReadOnly = true;
                    this.txtNombre.IsTabStop = false;
                    this.txtResponsable.IsReadOnly = true;
                    this.txtResponsable.IsTabStop = false;
                    this.dtFechaEstimadaFin.IsEnabled = false;
                    this.dtFechaEstimadaFin.IsTabStop = false;
                    this.dpFechaFin.Visibility = Visibility.Collapsed;
                    this.lblFechafin.Visibility = Visibility.Collapsed;

                    this.Height = 120;
                    this.OcultarIconoRequerido();

                    break;


                case UC_DatosProyecto_ModoApertura.IngresoDatos:
                    //Cuando esta en ingreso de datos.
                    this.txtNombre.VerticalAlignment = VerticalAlignment.Center;
                    this.dtFechaEstimadaFin.IsTabStop = false;
                    this.txtNombre.IsReadOnly = false;
                    this.txtResponsable.IsReadOnly = false;
                    this.dtFechaEstimadaFin.IsEnabled = true;

                    this.dpFechaFin.Visibility = Visibility.Collapsed;
                    this.lblFechafin.Visibility = Visibility.Collapsed;

                    // For a new project the start date is always today; dpFechaInicio is disabled
                    // in the XAML, so the user cannot change it.
                    this._viewModel.FechaInicio = DateTime.Today;
                    
                    break;
                case UC_DatosProyecto_ModoApertura.IngresoFechaFin:

                    //Cuando esta en ingreso de la fecha de fin.
                    this.txtNombre.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    this.txtResponsable.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    this.dtFechaEstimadaFin.IsTabStop = false;
                    this.txtNombre.IsReadOnly = true;
                    this.txtNombre.IsTabStop = false;
                    this.txtResponsable.IsReadOnly = true;
                    this.txtResponsable.IsTabStop = false;
                    this.dtFechaEstimadaFin.IsEnabled = false;
                    this.dtFechaEstimadaFin.IsTabStop = false;
                    

                    // Today is proposed as the actual end date; dpFechaFin stays editable and is
                    // the field checked by IsOkParaEntregar.
                    this._viewModel.FechaFin = DateTime.Today;
                    //Ocultar la cruz (la del error).                   
                    this.OcultarIconoRequerido();
                    //Oculta solamente el icono de error, se muestra el de requerido
                    this.runRequeridoFechafin.Text = "* ";

                    break;

                case UC_DatosProyecto_ModoApertura.ConsultaFinalizadosSinDatos:
                    //Cuando esta en modo consulta:
                    this.dtFechaEstimadaFin.IsTabStop = false;
                    this.txtResponsable.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    this.txtNombre.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    this.txtNombre.IsReadOnly = true;
                    this.txtNombre.IsTabStop = false;
                    this.txtResponsable.IsReadOnly = true;
                    this.txtResponsable.IsTabStop = false;
                    this.dpFechaFin.IsEnabled = false;
                    this.dpFechaFin.IsTabStop = false;
                    //Visibilidad de la fecha estimada de fin del proyecto.
                    this.dtFechaEstimadaFin.Visibility = Visibility.Collapsed;
                    this.dtFechaEstimadaFin.Visibility = Visibility.Collapsed;
                    this.lblFechaEstimadaFin.Visibility = Visibility.Collapsed;
                    // With the estimated end date collapsed, the real end date moves up to row 1
                    // so that no empty row is left.
                    this.dpFechaFin.SetValue(Grid.RowProperty, 1);
                    this.lblFechafin.SetValue(Grid.RowProperty, 1);

                    this.Height = 120;
                    this.OcultarIconoRequerido();

                    break;
            }


            //Configuracion de las labels y el titulo
            runResponsable.Text = StringLibraryHelper.GetString("ucDatosProyecto|lblResponsable");
            runFechaEstimada.Text = StringLibraryHelper.GetString("ucDatosProyecto|lblFechaFinEstimada");
            runFechaFin.Text = StringLibraryHelper.GetString("ucDatosProyecto|lblFechaFin");
            runNombreProyecto.Text = StringLibraryHelper.GetString("ucDatosProyecto|lblNombre");

            // Runs after the switch, so its height of 100 takes precedence over any height set by
            // a mode.
            if (esOcultarTitulo)
            {
                this.lblTitulo.Visibility = Visibility.Collapsed;
                this.LayoutRoot.RowDefinitions[0].Height = new GridLength(0);
                //esta es la altura correspondiende con el control de sin datos
                this.Height = 100;
            }


        }
        /// <summary>
        /// Oculta la cruz del validador del control.
        /// Utilizada por la propiedad Configuracion, y requerida cuando es necesario ocultarla.
        /// </summary>
        private void OcultarIconoRequerido()
        {
            //Todos los textos correspondientes a la cruz de requerido pasan a "" (vacio)
            runRequeridoFechaEstimada.Text = "";
            runRequeridoFechafin.Text = "";
            runRequeridoNombreProyecto.Text = "";
            runRequeridoResponsable.Text = "";;
        }


        /// <summary>
        /// Metodo que llama a la funcion de la vista para realizar la validacion de los textbox y datepickers
        /// </summary>
        private Boolean IsValidationOk()
        {

            // Pushing every binding first makes the view model's setters throw for invalid values,
            // which sets Validation.HasError before the checks below.
            txtNombre.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtResponsable.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            // dpFechaFin is not pushed here; it is only validated when the project is finished,
            // through IsOkParaEntregar.
            dpFechaInicio.GetBindingExpression(DatePicker.SelectedDateProperty).UpdateSource();
            dtFechaEstimadaFin.GetBindingExpression(DatePicker.SelectedDateProperty).UpdateSource();
            

            if (Validation.GetHasError(this.txtNombre))
            { txtNombre.Focus(); return false; }

            if (Validation.GetHasError(this.txtResponsable))
            {  txtResponsable.Focus(); return false; }

            if (Validation.GetHasError(this.dpFechaInicio))
            {  dpFechaInicio.Focus(); return false; }


            if (Validation.GetHasError(this.dtFechaEstimadaFin))
            {  dtFechaEstimadaFin.Focus(); return false; }
            


            return true;
        }

        /// <summary>
        /// Method LoadingDataProyecto, this method is fired when Loading data from parent  
        /// </summary>
        public void CargarUserControl()
        {
            _viewModel.GetProyectoById();
        }

        /// <summary>
        /// Metodo que va a ser llamado desde el cliente para hacer la grabacion del proyecto
        /// </summary>
        /// <returns>Devolvera falso si la validacion no es correcta, ademas de cambiar el foco.
        /// Devolvera true si la validacion es correcta y la ejecucion del comando se realiza sin inconvenientes.
        /// </returns>
        public Boolean GuardarProyecto()
        {
            // Returns true as soon as the save is started; the real result arrives through
            // GuardarProyectoCompleted or GuardarProyectoNotCompleted.
            if (IsValidationOk())
            {
                _viewModel.Guardar();
                return true;
            }
            else
                return false;
        }

        private bool IsOkParaEntregar()
        {
            bool esTodoOk = true;

            // Only the actual end date is checked before finishing; name, owner and the other
            // dates are not validated again.
            this.dpFechaFin.GetBindingExpression(DatePicker.SelectedDateProperty).UpdateSource();

            if (Validation.GetHasError(this.dpFechaFin))
            { 
                this.dpFechaFin.Focus();
                esTodoOk = false; 
            }

            return esTodoOk;
        }

        /// <summary>
        /// Returns false and moves focus to the end date when it fails validation; otherwise it
        /// starts Finalizar and the outcome comes through FinalizarProyectoCompleted.
        /// </summary>
        public bool FinalizarProyecto()
        {
            bool esTodoOk = false;

            if (IsOkParaEntregar())
            {
                _viewModel.Finalizar();
                esTodoOk = true;
            }

            return esTodoOk;
        }

        void _viewModel_FinalizarCompleted(object sender, EventArgs e)
        {
            if (this.FinalizarProyectoCompleted != null)
                this.FinalizarProyectoCompleted(this, EventArgs.Empty);
        }

        public void CancelFinalizarProyecto()
        {
            _viewModel.Cancelar();
        }

        void _viewModel_CancelarCompleted(object sender, EventArgs e)
        {
            if (this.CancelFinalizarProyectoCompleted  != null)
                this.CancelFinalizarProyectoCompleted (this, EventArgs.Empty);
        }


        internal void BorrarDatosProyecto()
        {
            // Replacing CurrentProyect with a new ProyectoBE clears the form; the dates become
            // whatever defaults ProyectoBE has.
            _viewModel.CurrentProyect = new ServiceDispatcher.ProyectoBE();
        }

        #endregion
    }
}
