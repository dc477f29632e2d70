/*
 * A Silverlight form for a range validation: a data type plus a minimum and a maximum bound, each
 * being either a fixed value or an attribute of a data-source table. On Loaded it builds a
 * ValidacionRangoViewModel from _tipoControlPadre, makes it the DataContext, sets label texts and
 * combo paths, and asks the view model for the tables. When the view model raises
 * GetOrigenDatosCompleted, any existing ValidacionRangoSelected is pushed into the controls. Radio
 * handlers switch which inputs each bound shows, and picking a table asks the view model for that
 * table's attributes. The owner reads results through VerificarDatos and GetValidationObject.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;

namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls
{
    public partial class UC_ValidacionRango : UserControl
    {
        /// <summary>
        /// Created only in UserControl_Loaded, so it is null until the control has loaded;
        /// GetValidationObject must not be called before then.
        /// </summary>
        private ValidacionRangoViewModel _viewModel;
        /// <summary>
        /// Read once, when Loaded builds the view model, so it must be assigned before the control
        /// loads; later assignments do not reach the view model already created.
        /// </summary>
        public TipoControl _tipoControlPadre;
        
        /// <summary>
        /// Null means no existing rule: CagarValoresExistentes then just selects the first data
        /// type. It is read only when the tables finish loading, so it must be set before that.
        /// </summary>
        private ValidacionRango _validacionRangoSelected;
        public UC_ValidacionRango()
        {
            InitializeComponent();
        }

        public ValidacionRango ValidacionRangoSelected
        {
            get { return _validacionRangoSelected; }
            set { _validacionRangoSelected = value; }
        }

        #region Methods

        /// <summary>
        /// Fixed-value mode for the minimum: hides the table and attribute pickers and shows the
        /// text box. VerificarDatos validates the controls that match this same radio state.
        /// </summary>
        private void rbtValorMinimo_Checked(object sender, RoutedEventArgs e)
        {
            lblAtributoMin.Visibility           = System.Windows.Visibility.Collapsed;
            cmbAtributoCampoMin.Visibility      = System.Windows.Visibility.Collapsed;
            lblOrigenDatosMin.Visibility        = System.Windows.Visibility.Collapsed;
            cmbOrigenDatosMin.Visibility        = System.Windows.Visibility.Collapsed;
            lblValorMin.Visibility              = System.Windows.Visibility.Visible;
            txtValorMin.Visibility              = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Attribute mode for the minimum; the exact inverse of rbtValorMinimo_Checked.
        /// </summary>
        private void rbtAtributoCampoMin_Checked(object sender, RoutedEventArgs e)
        {
                lblAtributoMin.Visibility           = System.Windows.Visibility.Visible;
                cmbAtributoCampoMin.Visibility      = System.Windows.Visibility.Visible;
                lblOrigenDatosMin.Visibility        = System.Windows.Visibility.Visible;
                cmbOrigenDatosMin.Visibility        = System.Windows.Visibility.Visible;
                lblValorMin.Visibility              = System.Windows.Visibility.Collapsed;
                txtValorMin.Visibility              = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Mirror of rbtValorMinimo_Checked for the maximum bound.
        /// </summary>
        private void rbtValorMax_Checked(object sender, RoutedEventArgs e)
        {
                lblAtributoMax.Visibility           = System.Windows.Visibility.Collapsed;
                cmbAtributoCampoMax.Visibility      = System.Windows.Visibility.Collapsed;
                lblOrigenDatosMax.Visibility        = System.Windows.Visibility.Collapsed;
                cmbOrigenDatosMax.Visibility        = System.Windows.Visibility.Collapsed;
                lblValorMax.Visibility              = System.Windows.Visibility.Visible;
                txtValorMax.Visibility              = System.Windows.Visibility.Visible;       
        }

        /// <summary>
        /// Mirror of rbtAtributoCampoMin_Checked for the maximum bound.
        /// </summary>
        private void rbtAtributoCampoMax_Checked(object sender, RoutedEventArgs e)
        {
                 lblAtributoMax.Visibility          = System.Windows.Visibility.Visible;
                 cmbAtributoCampoMax.Visibility     = System.Windows.Visibility.Visible;
                 lblOrigenDatosMax.Visibility       = System.Windows.Visibility.Visible;
                 cmbOrigenDatosMax.Visibility       = System.Windows.Visibility.Visible;
                 lblValorMax.Visibility             = System.Windows.Visibility.Collapsed;
                 txtValorMax.Visibility             = System.Windows.Visibility.Collapsed;
               
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //Put exemption to Designer
            if (DesignerProperties.IsInDesignTool)
                return;

            //Getting ViewModel
            _viewModel = new ValidacionRangoViewModel(_tipoControlPadre);
            // Attached before InicializarCombos starts the table request, so the handler is in
            // place by the time the completion can be raised.
            _viewModel.GetOrigenDatosCompleted +=new RoutedPropertyChangedEventHandler<bool>(_viewModel_GetOrigenDatosCompleted);
            //Setting data context
            this.DataContext = _viewModel;

            //Labels config
            ConfigurarFormulario();

            //Initialize combos properties
            InicializarCombos();
        }

        /// <summary>
        /// The table lists are filled at this point, so the name matching in CagarValoresExistentes
        /// has items to compare against.
        /// </summary>
        void _viewModel_GetOrigenDatosCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            CagarValoresExistentes();
        }

        private void cmbOrigenDatosMin_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
             // AddedItems is empty when the selection is cleared, as cmbTipoDato_SelectionChanged
             // does, so no attribute request is made then.
             if (e.AddedItems.Count == 0)
                 return;

             // The table id may be null; it is passed to the view model as is to load the
             // minimum's attribute list.
             int? selectedValue = ((OrigenDeDatosTablaBE)e.AddedItems[0]).mi_IdOrigenDeDatosTabla;
             _viewModel.ObtenerAtributosValorMinimo(selectedValue);
             
        }

        private void cmbOrigenDatosMax_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
                return;

            int? selectedValue = ((OrigenDeDatosTablaBE)e.AddedItems[0]).mi_IdOrigenDeDatosTabla;
            _viewModel.ObtenerAtributosValorMaximo(selectedValue);
        }

        private void cmbTipoDato_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clears only when both table combos already hold items, so during the first load,
            // while either list is empty, nothing is reset. Setting these to null raises
            // SelectionChanged with no added items, which the table handlers ignore.
            if (cmbOrigenDatosMin.Items.Count > 0 && cmbOrigenDatosMax.Items.Count > 0)
            {
                cmbOrigenDatosMin.SelectedItem = null;
                cmbOrigenDatosMax.SelectedItem = null;
                cmbAtributoCampoMin.SelectedItem = null;
                cmbAtributoCampoMax.SelectedItem = null;
            }

        }

        private void ConfigurarFormulario()
        {
            // The minimum and the maximum use the same three string keys, so both sides show
            // identical labels.
            runAtributoMin.Text = Helper.StringLibraryHelper.GetString("ucValidacionRango|lblAtributo");
            runOrigenDatosMin.Text = Helper.StringLibraryHelper.GetString("ucValidacionRango|lblOrigenDatos");
            runValorMin.Text = Helper.StringLibraryHelper.GetString("ucValidacionRango|lblValor");

            runAtributoMax.Text = Helper.StringLibraryHelper.GetString("ucValidacionRango|lblAtributo");
            runOrigenDatosMax.Text = Helper.StringLibraryHelper.GetString("ucValidacionRango|lblOrigenDatos");
            runValorMax.Text = Helper.StringLibraryHelper.GetString("ucValidacionRango|lblValor");
        }

        private void InicializarCombos()
        {
            //Cargando combo OrigenDatos minimo
            cmbOrigenDatosMin.DisplayMemberPath = "msz_NombreTabla";
            // These paths must match property names on OrigenDeDatosTablaBE and AtributoBE, and
            // they are set before the table request so the items display correctly when they
            // arrive.
            cmbOrigenDatosMin.SelectedValuePath = "mi_IdOrigenDeDatosTabla";

            //Cargando combo OrigenDatos maximo
            cmbOrigenDatosMax.DisplayMemberPath = "msz_NombreTabla";
            cmbOrigenDatosMax.SelectedValuePath = "mi_IdOrigenDeDatosTabla";

            //Cargando combo Atributos de OrigenDatos minimo
            cmbAtributoCampoMin.DisplayMemberPath = "msz_Nombre";
            cmbAtributoCampoMin.SelectedValuePath = "mi_IdAtributo";

            //Cargando combo Atributos de OrigenDatos maximo
            cmbAtributoCampoMax.DisplayMemberPath = "msz_Nombre";
            cmbAtributoCampoMax.SelectedValuePath = "mi_IdAtributo";

            //Llamando al servicio
            _viewModel.ObtenerTablas(true);

        }

        public Validacion GetValidationObject()
        {
            // Returns whatever the view model holds through its bindings; this control builds no
            // object of its own.
            return _viewModel.ValidacionSelected;
            
        }

        public bool VerificarDatos()
        {
            // UpdateSource pushes the current value into the bound source, which triggers the
            // binding's validation. Every check follows this pattern and stops at the first error,
            // focusing that control and returning false, so at most one field is flagged per call.
            cmbTipoDato.GetBindingExpression(Selector.SelectedItemProperty).UpdateSource();
            if (Validation.GetHasError(cmbTipoDato))
            {
                cmbTipoDato.Focus();
                return false;
            }

            // IsChecked is a nullable bool and .Value is read directly, so the radio must be true
            // or false; false means attribute mode, where both the table and the attribute are
            // checked instead of the text box.
            if(rbtValorMinimo.IsChecked.Value)
            {
                txtValorMin.GetBindingExpression(TextBox.TextProperty).UpdateSource();
                if (Validation.GetHasError(txtValorMin))
                {
                    txtValorMin.Focus();
                    return false;
                }
            }
            else
            {
                cmbOrigenDatosMin.GetBindingExpression(Selector.SelectedItemProperty).UpdateSource();
                if (Validation.GetHasError(cmbOrigenDatosMin))
                {
                    cmbOrigenDatosMin.Focus();
                    return false;
                }

                cmbAtributoCampoMin.GetBindingExpression(Selector.SelectedItemProperty).UpdateSource();
                if (Validation.GetHasError(cmbAtributoCampoMin))
                {
                    cmbAtributoCampoMin.Focus();
                    return false;
                }

            }

            if(rbtValorMax.IsChecked.Value)
            {
                 txtValorMax.GetBindingExpression(TextBox.TextProperty).UpdateSource();
                 if (Validation.GetHasError(txtValorMax))
                 {
                     txtValorMax.Focus();
                     return false;
                 }
            }
            else
            {
                cmbOrigenDatosMax.GetBindingExpression(Selector.SelectedItemProperty).UpdateSource();
                if (Validation.GetHasError(cmbOrigenDatosMax))
                {
                    cmbOrigenDatosMax.Focus();
                    return false;
                }
                
                cmbAtributoCampoMax.GetBindingExpression(Selector.SelectedItemProperty).UpdateSource();
                if (Validation.GetHasError(cmbAtributoCampoMax))
                {
                    cmbAtributoCampoMax.Focus();
                    return false;
                }
            }

            return true;
        }

        private void CagarValoresExistentes()
        {
            // With no existing rule only the data type gets a default (index 0); the bound
            // controls keep their initial state.
            if (_validacionRangoSelected == null)
            {
                cmbTipoDato.SelectedIndex = 0;
                 return;
            }
            
            // Matches by text: an item is chosen when its ValueMember equals TipoDato.ToString().
            // If the third item matches, index 2 is selected and the loop stops; if none matches,
            // the selection is left unchanged.
            for (int i = 0; i < cmbTipoDato.Items.Count; i++)
            {
                string val = (cmbTipoDato.Items[i] as ItemsCombo).ValueMember;
                if (val == _validacionRangoSelected.TipoDato.ToString())
                {

                    cmbTipoDato.SelectedIndex = i;

                    break;
                }
            }
           
            //Tabla de validacion Min
            //Minimo
            if(_validacionRangoSelected.TipoComparacionValorMinimo == TipoDeComparacion.PorValorFijo)
                rbtValorMinimo.IsChecked = true;
            else
                rbtAtributoCampoMin.IsChecked = true;

            // The radio was set just above, and its Checked handler has already switched
            // visibility. The stored value or table and attribute are now filled into the controls
            // of that mode.
            if (_validacionRangoSelected.TipoComparacionValorMinimo == TipoDeComparacion.PorValorFijo)
            {
                txtValorMin.Text = _validacionRangoSelected.ValorMinimo;
            }
            else
            {
                //Tabla de Origen de Datos
                OrigenDeDatosTablaBE tabla = new OrigenDeDatosTablaBE();
                // The view model gets this newly built object holding the stored id and name, not
                // the combo item itself.
                tabla.mi_IdOrigenDeDatosTabla = _validacionRangoSelected.IdOrigenDatosTablaMinimo;
                tabla.msz_NombreTabla = _validacionRangoSelected.OrigenDatosTablaMinimo;

                for (int i = 0; i < cmbOrigenDatosMin.Items.Count; i++)
                {
                     // Tables are matched by name, not id. Selecting an index raises
                     // cmbOrigenDatosMin_SelectionChanged, which starts loading that table's
                     // attributes, so the attribute combo may still hold another list below.
                     if((cmbOrigenDatosMin.Items[i] as OrigenDeDatosTablaBE).msz_NombreTabla==tabla.msz_NombreTabla)
                     {
                            cmbOrigenDatosMin.SelectedIndex = i;
                            break;
                     }
                    
                }

                //Agregando tablaSelected
                _viewModel.TablaMinimoSelected = tabla;
                //Atributo
                AtributoBE atri = new AtributoBE();
                atri.mi_IdAtributo = _validacionRangoSelected.IdAtributoCampoMinimo;
                atri.msz_Nombre = _validacionRangoSelected.AtributoCampoMinimo;
                // This matches by attribute name against whatever items the combo holds at this
                // moment. If none matches, the match is tried again as the attribute items arrive.
                for (int i = 0; i < cmbAtributoCampoMin.Items.Count; i++)
                {
                    if((cmbAtributoCampoMin.Items[i] as AtributoBE).msz_Nombre==atri.msz_Nombre)
                    {
                        cmbAtributoCampoMin.SelectedIndex = i;
                        break;
                    }
                    
                }

                // Still -1 means no attribute name has matched yet, usually because the attributes
                // for the chosen table have not arrived, so a listener retries when the list
                // changes.
                if (cmbAtributoCampoMin.SelectedIndex < 0)
                    SeleccionarAtributoAlCargar(cmbAtributoCampoMin, atri.msz_Nombre);

                //Agregando AtributoSelected
                _viewModel.AtributocampoMinimoSelected = atri;
            }

            //Tabla de validacion Max
            //Maximo
            if (_validacionRangoSelected.TipoComparacionValorMaximo == TipoDeComparacion.PorValorFijo)
                rbtValorMax.IsChecked = true;
            else
                rbtAtributoCampoMax.IsChecked = true;

            // In fixed-value mode the method ends here; everything below handles only the
            // attribute mode of the maximum.
            if (_validacionRangoSelected.TipoComparacionValorMaximo == TipoDeComparacion.PorValorFijo)
            {
                txtValorMax.Text = _validacionRangoSelected.ValorMaximo;
                return;
            }
            //Tabla de Origen de Datos
            OrigenDeDatosTablaBE tablaMax = new OrigenDeDatosTablaBE();
            tablaMax.mi_IdOrigenDeDatosTabla = _validacionRangoSelected.IdOrigenDatosTablaMaximo;
            tablaMax.msz_NombreTabla = _validacionRangoSelected.OrigenDatosTablaMaximo;

            for (int i = 0; i < cmbOrigenDatosMax.Items.Count; i++)
            {
                // Same name matching as for the minimum; the selection also triggers the maximum's
                // attribute request.
                if ((cmbOrigenDatosMax.Items[i] as OrigenDeDatosTablaBE).msz_NombreTabla == tablaMax.msz_NombreTabla)
                {
                    cmbOrigenDatosMax.SelectedIndex = i;
                    break;
                }
            }

            //Agregando tablaSelected
            _viewModel.TablaMaximoSelected = tablaMax;

            //Atributo
            AtributoBE atriMax = new AtributoBE();
            atriMax.mi_IdAtributo = _validacionRangoSelected.IdAtributoCampoMaximo;
            atriMax.msz_Nombre = _validacionRangoSelected.AtributoCampoMaximo;
            for (int i = 0; i < cmbAtributoCampoMax.Items.Count; i++)
            {
                if ((cmbAtributoCampoMax.Items[i] as AtributoBE).msz_Nombre == atriMax.msz_Nombre)
                {
                    cmbAtributoCampoMax.SelectedIndex = i;
                    break;
                }

            }
            // Same deferred retry as for the minimum, on the maximum's attribute combo.
            if (cmbAtributoCampoMax.SelectedIndex < 0)
                SeleccionarAtributoAlCargar(cmbAtributoCampoMax, atriMax.msz_Nombre);
            //Agregando AtributoSelected
            _viewModel.AtributocampoMaximoSelected = atriMax;

        }

        /// <summary>
        /// Waits for the combo's items to change, then selects the first AtributoBE whose
        /// msz_Nombre equals nombre. If Items does not implement INotifyCollectionChanged, nothing
        /// is registered and the attribute stays unselected.
        /// </summary>
        private void SeleccionarAtributoAlCargar(ComboBox combo, string nombre)
        {
            INotifyCollectionChanged items = combo.Items as INotifyCollectionChanged;
            if (items == null)
                return;
            // Declared as null before it is assigned so the lambda can refer to itself and
            // unsubscribe.
            NotifyCollectionChangedEventHandler handler = null;
            handler = (s, args) =>
            {
                // Runs on every change until a match is found; changes that bring no matching name
                // leave the handler attached for the next one.
                for (int i = 0; i < combo.Items.Count; i++)
                {
                    if ((combo.Items[i] as AtributoBE).msz_Nombre == nombre)
                    {
                        // Removed at the first match, so later reloads of the list do not override
                        // a selection the user makes afterwards.
                        items.CollectionChanged -= handler;
                        combo.SelectedIndex = i;
                        break;
                    }
                }
            };
            items.CollectionChanged += handler;
        }

        #endregion
    }
}
