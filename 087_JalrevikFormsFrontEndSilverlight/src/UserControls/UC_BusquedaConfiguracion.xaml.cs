/*
 * Edits one search configuration in a modal window. The user picks a table, then display, value
 * and filter fields from that table's attributes, and marks in a grid which attributes are
 * filtered on and shown. On load, a fresh view model becomes the DataContext, the grid headers and
 * combo bindings are set up, and the view model is asked for tables. When it raises
 * GetOrigenDatosCompleted, a preassigned BusquedaConfigSelected is copied into the combos and the
 * view model. OK closes with a true result only after the combos pass validation and the view
 * model reports configured columns; callers then read the result through
 * GetConfigBusquedaSelected.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls
{
    public partial class UC_BusquedaConfiguracion : ChildWindow
    {
        /// <summary>
        /// The instance created in the constructor is replaced in ChildWindow_Loaded, so the loaded
        /// one is what the bindings and GetConfigBusquedaSelected use.
        /// </summary>
        BusquedaViewModel _viewModel;
        Busqueda _busquedaConfigSelected;

        public UC_BusquedaConfiguracion()
        {
            InitializeComponent();
            _viewModel = new BusquedaViewModel();
        }

        #region Properties

        /// <summary>
        /// Callers set this before showing the window so CagarValoresExistentes can preload it;
        /// left null, the window starts with nothing preselected.
        /// </summary>
        public Busqueda BusquedaConfigSelected
        {
            get
            {
                return _busquedaConfigSelected;
            }
            set
            {
                _busquedaConfigSelected = value;
            }
        }

        #endregion


        #region Events Handlers

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // On a validation error the window stays open and focus has already moved to the first
            // failing combo.
            if (!VerificarDatos())
                return;

            if (_viewModel.HayColumnasConfiguradas())
            {
                DialogResult = true;
            }
            else
                MessageBox.Show(StringLibraryHelper.GetString("ucBusquedaConfiguracion|msgErrorColumnaMostrar"), StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void cmbTablas_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbTablas.SelectedValue != null)
            {
                // SelectedValuePath makes the selected value the table id, so it is parsed back to
                // int before the attribute request.
                _viewModel.ObtenerAtributos(App.IdProceso.Value, int.Parse(cmbTablas.SelectedValue.ToString()));
            }
        }

        /// <summary>
        /// Checking the filter box on the selected grid row also forces that row to be shown,
        /// keeping filtered fields among the results.
        /// </summary>
        private void chkFiltrarPor_Checked(object sender, RoutedEventArgs e)
        {
            if (dgCamposMostrar.SelectedItem == null)
                return;

            ((BusquedaViewModel.AtributoMostrar)dgCamposMostrar.SelectedItem).EsCampoaMostrarEnBusqueda = true;
        }

        private void chkMostrar_Unchecked(object sender, RoutedEventArgs e)
        {
            BusquedaViewModel.AtributoMostrar atributoMostrar = dgCamposMostrar.SelectedItem as BusquedaViewModel.AtributoMostrar;

            if (atributoMostrar == null)
                return;

            // A field used as a filter cannot be hidden: the user is warned and the show flag is
            // set back to true.
            if (atributoMostrar.EsCampoaFiltrar)
            {
                MessageBox.Show(StringLibraryHelper.GetString("ucBusquedaConfiguracion|msgErrorDestildarCampoRequerido"), StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
                atributoMostrar.EsCampoaMostrarEnBusqueda = true;
            }

        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The DataContext is set before the combos bind, so their relative paths resolve
            // against this view model.
            _viewModel = new BusquedaViewModel();
            // Subscribing before ObtenerTablas runs ensures the completion is not missed, which
            // would leave an existing configuration unloaded.
            _viewModel.GetOrigenDatosCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_GetOrigenDatosCompleted);
            this.DataContext = _viewModel;

            SetearEncabezadoGrilla();

            InicializarComboTablas();
            InicializarCargarComboCampoMostrar();
            InicializarCargarComboCampoValor();
            InicializarCargarComboCampoFiltro();
           
            _viewModel.ObtenerTablas(false);
        }        
        
        #endregion

        void _viewModel_GetOrigenDatosCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            CagarValoresExistentes();
        }

        void InicializarComboTablas()
        {
            cmbTablas.SelectionChanged += new SelectionChangedEventHandler(cmbTablas_SelectionChanged);
            cmbTablas.DisplayMemberPath = "msz_NombreTabla";
            cmbTablas.SelectedValuePath = "mi_IdOrigenDeDatosTabla";
            // OneWay is enough because the combo only displays the table list; the selected id
            // comes through SelectedValue.
            cmbTablas.SetBinding(ComboBox.ItemsSourceProperty, new Binding("Tablas") { Mode = BindingMode.OneWay });
        }

        void InicializarCargarComboCampoMostrar()
        {
            cmbCampoMostrar.DisplayMemberPath = "msz_Nombre";
            cmbCampoMostrar.SelectedValuePath = "mi_IdAtributo";
            // All three attribute combos bind to the same Atributos list, so they refresh together
            // when a table's attributes arrive.
            cmbCampoMostrar.SetBinding(ComboBox.ItemsSourceProperty, new Binding("Atributos") { Mode = BindingMode.TwoWay });
        }

        void InicializarCargarComboCampoValor()
        {
            cmbCampoValor.DisplayMemberPath = "msz_Nombre";
            cmbCampoValor.SelectedValuePath = "mi_IdAtributo";
            cmbCampoValor.SetBinding(ComboBox.ItemsSourceProperty, new Binding("Atributos") { Mode = BindingMode.TwoWay });
        }

        void InicializarCargarComboCampoFiltro()
        {
            cmbCampoFiltro.DisplayMemberPath = "msz_Nombre";
            cmbCampoFiltro.SelectedValuePath = "mi_IdAtributo";
            cmbCampoFiltro.SetBinding(ComboBox.ItemsSourceProperty, new Binding("Atributos") { Mode = BindingMode.TwoWay });
        }

        public Busqueda GetConfigBusquedaSelected()
        {
            return _viewModel.GetConfigBusqueda();
        }

        /// <summary>
        /// Checks run in the order filter, display, value, and the first combo with an error gets
        /// focus and stops the check.
        /// </summary>
        public bool VerificarDatos()
        {
            //Forzar el binding
            cmbCampoMostrar.GetBindingExpression(Selector.SelectedItemProperty).UpdateSource();
            // UpdateSource pushes each SelectedItem into its source so its validation runs even if
            // the user never touched that combo.
            cmbCampoValor.GetBindingExpression(Selector.SelectedItemProperty).UpdateSource();
            cmbCampoFiltro.GetBindingExpression(Selector.SelectedItemProperty).UpdateSource();

            if (Validation.GetHasError(cmbCampoFiltro))
            {
                cmbCampoFiltro.Focus();
                return false;
            }

            if (Validation.GetHasError(cmbCampoMostrar))
            {
                cmbCampoMostrar.Focus();
                return false;
            }

            if (Validation.GetHasError(cmbCampoValor))
            {
                cmbCampoValor.Focus();
                return false;
            }

            return true;

        }

        private void SetearEncabezadoGrilla()
        {
            // Headers are set by index, so the grid must define at least three columns in the
            // order attribute, filter, show in results.
            dgCamposMostrar.Columns[0].Header = StringLibraryHelper.GetString("ucBusquedaConfiguracion|colHeaderAtributo");
            dgCamposMostrar.Columns[1].Header = StringLibraryHelper.GetString("ucBusquedaConfiguracion|colHeaderFiltrar");
            dgCamposMostrar.Columns[2].Header = StringLibraryHelper.GetString("ucBusquedaConfiguracion|colHeaderMostrarEnResultados");
        }

        private void CagarValoresExistentes()
        {
            // Without a preassigned configuration there is nothing to restore, and the user starts
            // from empty selections.
            if (_busquedaConfigSelected == null)
                return;

            OrigenDeDatosTablaBE tablaSelected = new OrigenDeDatosTablaBE();
            tablaSelected.mi_IdOrigenDeDatosTabla = _busquedaConfigSelected.IdTabla;
            tablaSelected.msz_NombreTabla = _busquedaConfigSelected.Tabla;

            for (int i = 0; i < cmbTablas.Items.Count; i++)
            {
                // The table is matched by name, while the attribute combos below are matched by
                // id. Selecting it raises cmbTablas_SelectionChanged, which requests that table's
                // attributes.
                if ((cmbTablas.Items[i] as OrigenDeDatosTablaBE).msz_NombreTabla == tablaSelected.msz_NombreTabla)
                {
                    cmbTablas.SelectedIndex = i;
                    break;
                }
            }
            // The view model receives a new object built from the stored id and name, not the
            // combo's item instance.
            _viewModel.TablaSelected = tablaSelected;

            AtributoBE campoAMostrarSelected = new AtributoBE();
            campoAMostrarSelected.mi_IdAtributo = _busquedaConfigSelected.IdCampoMostrar;
            campoAMostrarSelected.msz_Nombre = _busquedaConfigSelected.CampoMostrar;

            // If no attribute has the stored id, the index is left unchanged, but the view model
            // still receives the rebuilt attribute.
            for (int i = 0; i < cmbCampoMostrar.Items.Count; i++)
            {
                if ((cmbCampoMostrar.Items[i] as AtributoBE).mi_IdAtributo == campoAMostrarSelected.mi_IdAtributo)
                {
                    cmbCampoMostrar.SelectedIndex = i;
                    break;
                }
            }
            _viewModel.CampoAMostrarSelected = campoAMostrarSelected;

            AtributoBE campoValorSelected = new AtributoBE();
            campoValorSelected.mi_IdAtributo = _busquedaConfigSelected.IdCampoValor;
            campoValorSelected.msz_Nombre = _busquedaConfigSelected.CampoValor;

            for (int i = 0; i < cmbCampoValor.Items.Count; i++)
            {
                if ((cmbCampoValor.Items[i] as AtributoBE).mi_IdAtributo == campoValorSelected.mi_IdAtributo)
                {
                    cmbCampoValor.SelectedIndex = i;
                    break;
                }
            }
            _viewModel.CampoValorSelected = campoValorSelected;

            AtributoBE campoFiltroSelected = new AtributoBE();
            campoFiltroSelected.mi_IdAtributo = _busquedaConfigSelected.IdCampoFiltro;
            campoFiltroSelected.msz_Nombre = _busquedaConfigSelected.CampoFiltro;

            for (int i = 0; i < cmbCampoFiltro.Items.Count; i++)
            {
                if ((cmbCampoFiltro.Items[i] as AtributoBE).mi_IdAtributo == campoFiltroSelected.mi_IdAtributo)
                {
                    cmbCampoFiltro.SelectedIndex = i;
                    break;
                }
            }

            _viewModel.CampoFiltroSelected = campoFiltroSelected;

            // Last, the grid's per-attribute flags are restored from the stored list of fields
            // shown in the search.
            _viewModel.CargarCamposAMostrar(_busquedaConfigSelected.CamposMostrarEnBusqueda);
        }

        /// <summary>
        /// Repeats the unchecked rule on click, resetting the show flag to true when the selected
        /// row is a filter field.
        /// </summary>
        private void chkMostrar_Click(object sender, RoutedEventArgs e)
        {
            BusquedaViewModel.AtributoMostrar atributoMostrar = dgCamposMostrar.SelectedItem as BusquedaViewModel.AtributoMostrar;

            if (atributoMostrar == null)
                return;

            if (atributoMostrar.EsCampoaFiltrar)
            {
                MessageBox.Show(StringLibraryHelper.GetString("ucBusquedaConfiguracion|msgErrorDestildarCampoRequerido"), StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
                atributoMostrar.EsCampoaMostrarEnBusqueda = true;
            }
        }
       
    }
}
