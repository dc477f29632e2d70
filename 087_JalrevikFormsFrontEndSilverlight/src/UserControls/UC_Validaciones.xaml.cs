/*
 * A dialog for choosing one kind of validation and building it. A combo box index picks the kind:
 * 0 none, 1 comparison, 2 regular expression, 3 range. The index shows the matching panel and
 * decides which object is built. On load it creates the view model and asks for the
 * regular-expression list. It then passes the parent control type to the comparison and range
 * sub-controls and loads any validation already set in ValidacionSelected, so that property must
 * be set before the window loads. After the dialog closes, the caller reads GetValidationSelected,
 * which returns the untouched original if the user cancelled.
 */
using System.Windows;
using System.Windows.Controls;
using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;

namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls
{
    public partial class UC_Validaciones : ChildWindow
    {
        ValidacionesViewModel _viewModel;
        /// <summary>
        /// Copied into both sub-controls only in ChildWindow_Loaded, so it must be assigned before
        /// the window is shown.
        /// </summary>
        public TipoControl _tipoControlPadre;
        Validacion _validacionSelected = null;
        /// <summary>
        /// Returned by GetValidationSelected after Cancel; on load it is set to the same reference
        /// as _validacionSelected.
        /// </summary>
        Validacion _validacionOriginal = null;
        /// <summary>
        /// Set by Cancel and read and cleared by GetValidationSelected, so one cancel affects only
        /// the next call.
        /// </summary>
        bool _esCancelarPantalla = false;

        public UC_Validaciones()
        {
            InitializeComponent();
        }

        public Validacion ValidacionSelected
        {
            get { return _validacionSelected; }
            set { _validacionSelected = value; }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // The window closes only when the active kind passes its own check; an index outside 0
            // to 3 leaves it open.
            switch (cmbTipoValidacion.SelectedIndex)
            {
                case 0:
                    DialogResult = true;
                    break;
                case 1:
                    
                    if (uC_ValidacionComparacion1.VerificarDatos())
                    {
                        DialogResult = true;
                    }
                    break;
                case 2:

                    // The regular-expression kind needs a chosen expression; without one a warning
                    // is shown and the dialog stays open.
                    if (cmbExpresionRegular.SelectedItem == null)
                    {
                        MessageBox.Show(StringLibraryHelper.GetString("ucValidaciones|msgErrorExpresionRequerida"), StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
                    }
                    else
                    {
                        DialogResult = true;
                    }
                    break;
                case 3:
                    if (UC_ValidacionRango1.VerificarDatos())
                    {
                        DialogResult = true;
                    }
                    break;

            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Set before DialogResult closes the window so that GetValidationSelected returns the
            // original instead of reading the controls.
            _esCancelarPantalla = true;
            DialogResult = false;
        }

        private void cmbTipoValidacion_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ConfigurarControlesSegunTipoValidacion();
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // At design time no view model or service calls are created.
            if (System.ComponentModel.DesignerProperties.IsInDesignTool)
            {
                return;
            }

            _viewModel = new ValidacionesViewModel();
            _viewModel.GetAllExpresionesRegularesCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_GetAllExpresionesRegularesCompleted);
            DataContext = _viewModel;

            _validacionOriginal = new Validacion();
            // The new instance is replaced at once, so both fields point to the same object the
            // caller passed in.
            _validacionOriginal = _validacionSelected;

            InicializarComboExpresionesReg();

            // SelectionChanged is subscribed before the index is set, so changing the index from
            // its default of -1 to 0 fires it and collapses all panels.
            cmbTipoValidacion.SelectionChanged += new SelectionChangedEventHandler(cmbTipoValidacion_SelectionChanged);
            cmbTipoValidacion.SelectedIndex = 0;
            uC_ValidacionComparacion1._tipoControlPadre = _tipoControlPadre;
            UC_ValidacionRango1._tipoControlPadre = _tipoControlPadre;

            CargarValoresExistentes();
        }

        /// <summary>
        /// Runs when the expression list arrives. When editing a regular-expression validation, it
        /// selects the item whose id matches IdExpresionRegular; if no id matches, the selection is
        /// left unchanged.
        /// </summary>
        void _viewModel_GetAllExpresionesRegularesCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (!(_validacionSelected is ValidacionExpresionRegular))
                return;
            ValidacionExpresionRegular exp = (ValidacionExpresionRegular)_validacionSelected;
            for (int i = 0; i < cmbExpresionRegular.Items.Count; i++)
            {
                if ((cmbExpresionRegular.Items[i] as ExpresionRegularBE).mi_IdExpresionRegular == exp.IdExpresionRegular)
                {
                    cmbExpresionRegular.SelectedIndex = i;
                    return;
                }
            }
        }

        private void InicializarComboExpresionesReg()
        {
            cmbExpresionRegular.DisplayMemberPath = "msz_Nombre";
            cmbExpresionRegular.SelectedValuePath = "mi_IdExpresionRegular";
            // The list is not used here; it is handled in
            // _viewModel_GetAllExpresionesRegularesCompleted.
            _viewModel.ObtenerExpresionesRegulares();
        }

        /// <summary>
        /// Metodo utilizado para obtener el objeto de validacion seleccionado
        /// </summary>
        /// <returns>Objeto del tipo Validacion</returns>
        public Validacion GetValidationSelected()
        {
            Validacion _objValidation = null;

            if (_esCancelarPantalla)
            {
                _esCancelarPantalla = false;
                return _validacionOriginal;
            }

            switch (cmbTipoValidacion.SelectedIndex)
            {
                case 0:
                    // Index 0 means no validation, so null is returned.
                    _objValidation = null;
                    break;
                case 1:
                    _objValidation = uC_ValidacionComparacion1.GetValidationObject();
                    break;
                case 2:
                    // The type is set only when an expression is selected, because a null result
                    // is returned as is.
                    _objValidation = _viewModel.ValidacionExRegSelected;
                    if (_objValidation != null)
                        _objValidation.TipoDeValidacion = TipoValidacion.PorExpresionRegular;
                    break;
                case 3:
                    _objValidation = UC_ValidacionRango1.GetValidationObject();
                    break;
            }

            return _objValidation;
        }

        /// <summary>
        /// Metodo que carga los valores existentes de una validacion
        /// </summary>
        public void CargarValoresExistentes()
        {
            // A null selection is treated as new: the combo stays at index 0 from the load.
            if (_validacionSelected == null)
                return;

            switch (_validacionSelected.TipoDeValidacion)
            {
                case TipoValidacion.PorComparacion:
                    uC_ValidacionComparacion1.ValidacionComparacionSelected = _validacionSelected as ValidacionComparacion;
                    cmbTipoValidacion.SelectedIndex = 1;
                    break;
                case TipoValidacion.PorRango:
                    UC_ValidacionRango1.ValidacionRangoSelected = _validacionSelected as ValidacionRango;
                    cmbTipoValidacion.SelectedIndex = 3;
                    break;
                case TipoValidacion.PorExpresionRegular:
                    // Only the index is set here; the matching combo item is selected when the
                    // expression list finishes loading.
                    cmbTipoValidacion.SelectedIndex = 2;
                    break;
                default:
                    cmbTipoValidacion.SelectedIndex = 0;
                    break;
            }
            // Called explicitly because the default case keeps index 0: setting 0 again raises no
            // SelectionChanged, so the panels would not be refreshed.
            ConfigurarControlesSegunTipoValidacion();
        }

        private void ConfigurarControlesSegunTipoValidacion()
        {
            // At most one panel is visible: indices 1 to 3 show one panel each, 0 hides all, and
            // any other index leaves the visibility unchanged.
            switch (cmbTipoValidacion.SelectedIndex)
            {
                case 0:
                    StackPanelComparacion.Visibility = Visibility.Collapsed;
                    StackPanelRango.Visibility = Visibility.Collapsed;
                    StackPanelExpresionRegular.Visibility = Visibility.Collapsed;
                    break;
                case 1:
                    StackPanelComparacion.Visibility = Visibility.Visible;
                    StackPanelRango.Visibility = Visibility.Collapsed;
                    StackPanelExpresionRegular.Visibility = Visibility.Collapsed;
                    break;
                case 2:
                    StackPanelComparacion.Visibility = Visibility.Collapsed;
                    StackPanelRango.Visibility = Visibility.Collapsed;
                    StackPanelExpresionRegular.Visibility = Visibility.Visible;
                    break;
                case 3:
                    StackPanelComparacion.Visibility = Visibility.Collapsed;
                    StackPanelRango.Visibility = Visibility.Visible;
                    StackPanelExpresionRegular.Visibility = Visibility.Collapsed;
                    break;

            }
        }
    }
}
