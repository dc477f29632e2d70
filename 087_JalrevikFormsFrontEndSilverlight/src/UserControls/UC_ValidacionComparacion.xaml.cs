/*
 * A Silverlight user control for editing a comparison validation: the user picks a data type and
 * an operator, then either types a fixed value or picks an attribute from a data-source table. On
 * Loaded it builds a view model from _tipoControlPadre, makes it the DataContext, sets the label
 * texts, configures the combos and asks for the tables. When the view model raises
 * GetOrigenDatosCompleted, the control hooks table selection to attribute loading and fills the
 * inputs from ValidacionComparacionSelected. The two radio buttons swap which inputs are visible
 * and resize the grid rows. Callers then use VerificarDatos to validate and GetValidationObject to
 * read the result.
 */
#pragma warning disable 1591

namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using HelperFE = Jalrevik.Forms.FrontEnd.Helper;
    
    
    public class UC_ValidacionComparacion : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.RadioButton rdbConValor;
        
        internal System.Windows.Controls.RadioButton rdbConAtributo;
        
        internal System.Windows.Controls.Grid Grilla;
        
        internal System.Windows.Controls.RowDefinition row1;
        
        internal System.Windows.Controls.RowDefinition row2;
        
        internal System.Windows.Controls.RowDefinition row3;
        
        internal System.Windows.Controls.RowDefinition row4;
        
        internal System.Windows.Controls.RowDefinition row5;
        
        internal System.Windows.Controls.TextBlock lblTipoDato;
        
        internal System.Windows.Documents.Run runTipoDato;
        
        internal System.Windows.Documents.Run runRequeridoTipoDato;
        
        internal System.Windows.Controls.ComboBox cmbTipoDato;
        
        internal System.Windows.Controls.TextBlock lblOperador;
        
        internal System.Windows.Documents.Run runOperador;
        
        internal System.Windows.Documents.Run runRequeridoOperador;
        
        internal System.Windows.Controls.ComboBox cmbOperador;
        
        internal System.Windows.Controls.TextBlock lblValorComparacion;
        
        internal System.Windows.Documents.Run runValorComparacion;
        
        internal System.Windows.Documents.Run runRequeridoValorComparacion;
        
        internal System.Windows.Controls.TextBox txtValorComparacion;
        
        internal System.Windows.Controls.TextBlock lblOrigenDatos;
        
        internal System.Windows.Documents.Run runOrigenDatos;
        
        internal System.Windows.Documents.Run runRequeridoOrigenDatos;
        
        internal System.Windows.Controls.ComboBox cmbOrigenDatos;
        
        internal System.Windows.Controls.TextBlock lblAtributo;
        
        internal System.Windows.Documents.Run runAtributo;
        
        internal System.Windows.Documents.Run runRequeridoAtributo;
        
        internal System.Windows.Controls.ComboBox cmbAtributo;
        
        /// <summary>
        /// Guards InitializeComponent so the XAML is loaded and the named elements are looked up
        /// only once, even if it is called again.
        /// </summary>
        private bool _contentLoaded;
        #region Propiedades

        /// <summary>
        /// Null until UserControl_Loaded runs, and stays null in the designer, so
        /// GetValidationObject and the handlers that use it fail if called earlier.
        /// </summary>
        private Jalrevik.Forms.FrontEnd.Silverlight.ViewModels.ValidacionComparacionViewModel _viewModel;

        /// <summary>
        /// Read only once, when the view model is built in UserControl_Loaded, so it must be set
        /// before the control loads; later changes do not reach the current view model.
        /// </summary>
        public TipoControl _tipoControlPadre;

        private Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ValidacionComparacion _validacionComparacionSelected;

        /// <summary>
        /// The existing comparison to pre-fill; it is read when the origin data arrives, so set it
        /// before the control loads; null means a blank form.
        /// </summary>
        public Silverlight.ServiceDispatcher.ValidacionComparacion ValidacionComparacionSelected
        {
            get { return this._validacionComparacionSelected; }
            set { this._validacionComparacionSelected = value; }
        }

#endregion
#region Constructor

        /// <summary>
        /// Only loads the XAML; the view model, label texts and data loading wait for the Loaded
        /// event.
        /// </summary>
        public UC_ValidacionComparacion()
        {
            InitializeComponent();
        }
#endregion
#region Atributos

        #region Eventos

        /// <summary>
        /// Fixed-value mode: row 3 takes row 1's height so the value box has room, while rows 4 and
        /// 5 shrink to Auto so the collapsed origin and attribute inputs leave no gap.
        /// </summary>
        private void rdbConValor_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            lblValorComparacion.Visibility = Visibility.Visible;
            txtValorComparacion.Visibility = Visibility.Visible;

            lblOrigenDatos.Visibility = Visibility.Collapsed;
            cmbOrigenDatos.Visibility = Visibility.Collapsed;
            lblAtributo.Visibility = Visibility.Collapsed;
            cmbAtributo.Visibility = Visibility.Collapsed;

            row3.Height = row1.Height;
            row4.Height = GridLength.Auto;
            row5.Height = GridLength.Auto;
        }

        /// <summary>
        /// Attribute mode mirrors the fixed-value layout: row 3 shrinks to Auto while rows 4 and 5
        /// copy row 1's height for the origin and attribute combos.
        /// </summary>
        private void rdbConAtributo_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            lblOrigenDatos.Visibility = Visibility.Visible;
            cmbOrigenDatos.Visibility = Visibility.Visible;
            lblAtributo.Visibility = Visibility.Visible;
            cmbAtributo.Visibility = Visibility.Visible;

            lblValorComparacion.Visibility = Visibility.Collapsed;
            txtValorComparacion.Visibility = Visibility.Collapsed;

            row3.Height = GridLength.Auto;
            row4.Height = row1.Height;
            row5.Height = row1.Height;
        }

        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // In the design tool it returns early, so no view model is created and no data request
            // is made.
            if (System.ComponentModel.DesignerProperties.IsInDesignTool)
            {
                return;
            }

            this._viewModel = new Silverlight.ViewModels.ValidacionComparacionViewModel(_tipoControlPadre);
            // The subscription is made before InicializarCombos starts the table request, so the
            // completion event cannot arrive with no handler attached.
            this._viewModel.GetOrigenDatosCompleted += new System.Windows.RoutedPropertyChangedEventHandler<bool>(_viewModel_GetOrigenDatosCompleted);
            this.DataContext = _viewModel;
            this.ConfigurarFormulario();
            this.InicializarCombos();
        }

        /// <summary>
        /// Table selection is hooked only now, so the handler runs after the table list exists and
        /// also fires when CagarValoresExistentes selects the stored table, which loads that
        /// table's attributes.
        /// </summary>
        void _viewModel_GetOrigenDatosCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            this.cmbOrigenDatos.SelectionChanged += new SelectionChangedEventHandler(cmbOrigenDatos_SelectionChanged);
            this.CagarValoresExistentes();
        }
        
        void cmbOrigenDatos_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A change that only clears the selection adds no items and is ignored.
            if (e.AddedItems.Count == 0)
                return;

            // Takes the newly selected table's id and asks the view model for its attributes; any
            // item that is not an OrigenDeDatosTablaBE makes the cast throw.
            int? idTabla = (int?)((Silverlight.ServiceDispatcher.OrigenDeDatosTablaBE)e.AddedItems[0]).mi_IdOrigenDeDatosTabla;
            this._viewModel.ObtenerAtributos(idTabla);

        }

        private void cmbTipoDato_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Pushes the operator combo's ItemsSource binding back to the view model, then asks
            // the view model to rebuild the operator list for the newly chosen data type.
            this.cmbOperador.GetBindingExpression(ComboBox.ItemsSourceProperty).UpdateSource();
            this._viewModel.RefreshOperadores();
        }
               
        #endregion
#region Métodos

        private void ConfigurarFormulario()
        {
            // The label texts come from the string library, using keys of the form
            // "ucValidacionComparacion|<label name>".
            this.runAtributo.Text = HelperFE.StringLibraryHelper.GetString("ucValidacionComparacion|lblAtributo");
            this.runOperador.Text = HelperFE.StringLibraryHelper.GetString("ucValidacionComparacion|lblOperador");
            this.runOrigenDatos.Text = HelperFE.StringLibraryHelper.GetString("ucValidacionComparacion|lblOrigenDatos");
            this.runTipoDato.Text = HelperFE.StringLibraryHelper.GetString("ucValidacionComparacion|lblTipoDato");
            this.runValorComparacion.Text = HelperFE.StringLibraryHelper.GetString("ucValidacionComparacion|lblValorComparacion");
        }

        private void InicializarCombos()
        {
            // Tables show their name and use their id as the selected value; attributes follow the
            // same name-and-id pattern below.
            this.cmbOrigenDatos.DisplayMemberPath = "msz_NombreTabla";
            this.cmbOrigenDatos.SelectedValuePath = "mi_IdOrigenDeDatosTabla";

            this.cmbAtributo.DisplayMemberPath = "msz_Nombre";
            this.cmbAtributo.SelectedValuePath = "mi_IdAtributo";

            // Starts the table load; its completion leads to _viewModel_GetOrigenDatosCompleted
            // and the pre-fill.
            this._viewModel.ObtenerTablas(true);
        }

        /// <summary>
        /// Returns the view model's current validation, not ValidacionComparacionSelected.
        /// </summary>
        public Silverlight.ServiceDispatcher.Validacion GetValidationObject()
        {
            //Recuperamos la validacion
            return this._viewModel.ValidacionSelected;
        }

        /// <summary>
        /// Checks in screen order and stops at the first control whose binding reports an error,
        /// focusing it and returning false. For example, with a valid type but an erroring
        /// operator, it focuses the operator combo and never checks the value. The origin combo is
        /// not checked here.
        /// </summary>
        public bool VerificarDatos()
        {
            this.cmbTipoDato.GetBindingExpression(Selector.SelectedItemProperty).UpdateSource();
            if (Validation.GetHasError(cmbTipoDato)){
                this.cmbTipoDato.Focus();
                return false;
            }

            this.cmbOperador.GetBindingExpression(Selector.SelectedItemProperty).UpdateSource();
            if (Validation.GetHasError(cmbOperador))
            {
                this.cmbOperador.Focus();
                return false;
            }

            // Only the input for the active mode is validated: the text box in fixed-value mode,
            // otherwise the attribute combo.
            if (rdbConValor.IsChecked.Value)
            {
                this.txtValorComparacion.GetBindingExpression(TextBox.TextProperty).UpdateSource();
                if (Validation.GetHasError(txtValorComparacion))
                {
                    this.txtValorComparacion.Focus();
                    return false;
                }
            }
            else
            {
                this.cmbAtributo.GetBindingExpression(Selector.SelectedItemProperty).UpdateSource();
                if (Validation.GetHasError(cmbAtributo))
                {
                    this.cmbAtributo.Focus();
                    return false;
                }
            }
            
            return true;
        }

        private void CagarValoresExistentes()
        {
            //Si se carga con datos
            if (this._validacionComparacionSelected != null){
                //Seleccionando tipo de comparacion
                if (this._validacionComparacionSelected.TipoComparacion == Silverlight.ServiceDispatcher.TipoDeComparacion.PorValorFijo){
                    // Checking a radio button here raises its Checked handler, so the layout
                    // follows the stored comparison type.
                    this.rdbConValor.IsChecked = true;
                }else{
                    this.rdbConAtributo.IsChecked = true;
                }

                //Seleccionando combo de tipo de dato
                for (int i = 0; i < this.cmbTipoDato.Items.Count; i++)
                {
                    // Data types are matched by comparing each ItemsCombo's ValueMember with the
                    // stored TipoDato as a string; if none match, the selection is left as it was.
                    if ((this.cmbTipoDato.Items[i] as Silverlight.ViewModels.ItemsCombo).ValueMember == this._validacionComparacionSelected.TipoDato.ToString())
                    {
                        this.cmbTipoDato.SelectedIndex = i;
                        break;
                    }
                }

                //Seleccionando combo de operador
                for (int i = 0; i < this.cmbOperador.Items.Count; i++)
                {
                    // Operators are plain strings matched exactly; an unknown operator leaves
                    // nothing newly selected.
                    if ((this.cmbOperador.Items[i] as string) == this._validacionComparacionSelected.Operador)
                    {
                        this.cmbOperador.SelectedIndex = i;
                        break;
                    }
                }

                if (this._validacionComparacionSelected.TipoComparacion == Silverlight.ServiceDispatcher.TipoDeComparacion.PorValorFijo)
                {
                    this.txtValorComparacion.Text = this._validacionComparacionSelected.Valor;
                }
                else
                {
                    // A new OrigenDeDatosTablaBE is built from the stored id and name, but the
                    // combo is matched by name only.
                    Silverlight.ServiceDispatcher.OrigenDeDatosTablaBE tabla = new Silverlight.ServiceDispatcher.OrigenDeDatosTablaBE();
                    tabla.mi_IdOrigenDeDatosTabla = this._validacionComparacionSelected.IdOrigenDatosTabla;
                    tabla.msz_NombreTabla = this._validacionComparacionSelected.OrigenDatosTabla;


                    //Seleccionando combo de origen de datos
                    for (int i = 0; i < this.cmbOrigenDatos.Items.Count; i++)
                    {
                        if ((this.cmbOrigenDatos.Items[i] as Silverlight.ServiceDispatcher.OrigenDeDatosTablaBE).msz_NombreTabla == tabla.msz_NombreTabla)
                        {
                            // Setting SelectedIndex raises cmbOrigenDatos_SelectionChanged, which
                            // asks for the attributes of the matched list item's id.
                            this.cmbOrigenDatos.SelectedIndex = i;
                            break;
                        }
                    }

                    // The view model gets the newly built object, not the list item matched above.
                    this._viewModel.TablaSelected = tabla;

                    Silverlight.ServiceDispatcher.AtributoBE atributo = new Silverlight.ServiceDispatcher.AtributoBE();
                    atributo.mi_IdAtributo = this._validacionComparacionSelected.IdAtributoCampo;
                    atributo.msz_Nombre = this._validacionComparacionSelected.AtributoCampo;


                    //Seleccionando combo de atributo
                    for (int i = 0; i < this.cmbAtributo.Items.Count; i++)
                    {
                        // Attributes are matched by name against whatever items cmbAtributo holds
                        // at this moment, and the view model then gets the newly built object.
                        if ((this.cmbAtributo.Items[i] as Silverlight.ServiceDispatcher.AtributoBE).msz_Nombre == atributo.msz_Nombre)
                        {
                            this.cmbAtributo.SelectedIndex = i;
                            break;
                        }
                    }

                    this._viewModel.AtributocampoSelected = atributo;

                }


            }
        }
#endregion

#endregion

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Jalrevik.Forms.FrontEnd.Silverlight;component/UserControls/UC_ValidacionComparac" +
                        "ion.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.rdbConValor = ((System.Windows.Controls.RadioButton)(this.FindName("rdbConValor")));
            this.rdbConAtributo = ((System.Windows.Controls.RadioButton)(this.FindName("rdbConAtributo")));
            this.Grilla = ((System.Windows.Controls.Grid)(this.FindName("Grilla")));
            this.row1 = ((System.Windows.Controls.RowDefinition)(this.FindName("row1")));
            this.row2 = ((System.Windows.Controls.RowDefinition)(this.FindName("row2")));
            this.row3 = ((System.Windows.Controls.RowDefinition)(this.FindName("row3")));
            this.row4 = ((System.Windows.Controls.RowDefinition)(this.FindName("row4")));
            this.row5 = ((System.Windows.Controls.RowDefinition)(this.FindName("row5")));
            this.lblTipoDato = ((System.Windows.Controls.TextBlock)(this.FindName("lblTipoDato")));
            this.runTipoDato = ((System.Windows.Documents.Run)(this.FindName("runTipoDato")));
            this.runRequeridoTipoDato = ((System.Windows.Documents.Run)(this.FindName("runRequeridoTipoDato")));
            this.cmbTipoDato = ((System.Windows.Controls.ComboBox)(this.FindName("cmbTipoDato")));
            this.lblOperador = ((System.Windows.Controls.TextBlock)(this.FindName("lblOperador")));
            this.runOperador = ((System.Windows.Documents.Run)(this.FindName("runOperador")));
            this.runRequeridoOperador = ((System.Windows.Documents.Run)(this.FindName("runRequeridoOperador")));
            this.cmbOperador = ((System.Windows.Controls.ComboBox)(this.FindName("cmbOperador")));
            this.lblValorComparacion = ((System.Windows.Controls.TextBlock)(this.FindName("lblValorComparacion")));
            this.runValorComparacion = ((System.Windows.Documents.Run)(this.FindName("runValorComparacion")));
            this.runRequeridoValorComparacion = ((System.Windows.Documents.Run)(this.FindName("runRequeridoValorComparacion")));
            this.txtValorComparacion = ((System.Windows.Controls.TextBox)(this.FindName("txtValorComparacion")));
            this.lblOrigenDatos = ((System.Windows.Controls.TextBlock)(this.FindName("lblOrigenDatos")));
            this.runOrigenDatos = ((System.Windows.Documents.Run)(this.FindName("runOrigenDatos")));
            this.runRequeridoOrigenDatos = ((System.Windows.Documents.Run)(this.FindName("runRequeridoOrigenDatos")));
            this.cmbOrigenDatos = ((System.Windows.Controls.ComboBox)(this.FindName("cmbOrigenDatos")));
            this.lblAtributo = ((System.Windows.Controls.TextBlock)(this.FindName("lblAtributo")));
            this.runAtributo = ((System.Windows.Documents.Run)(this.FindName("runAtributo")));
            this.runRequeridoAtributo = ((System.Windows.Documents.Run)(this.FindName("runRequeridoAtributo")));
            this.cmbAtributo = ((System.Windows.Controls.ComboBox)(this.FindName("cmbAtributo")));
        }
    }
}

#pragma warning restore 1591
