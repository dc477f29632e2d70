using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using Jalrevik.Forms.FrontEnd.Helper;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;



namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls
{
    public partial class UC_Formulas : ChildWindow
    {

        private Forms.FrontEnd.Silverlight.ViewModels.FormulasViewModel _viewModel;
        private Forms.FrontEnd.Silverlight.ServiceDispatcher.Formula _formulaSelected;
        private Forms.FrontEnd.Silverlight.ServiceDispatcher.Formula _formulaOriginal;
        private bool _esCancelarPantalla;
       
        public UC_Formulas()
        {
            InitializeComponent();
            _viewModel = new FormulasViewModel();
        }

        /// <summary>
        /// Propiedad que se va a pasar desde la pantalla de UC_ConfigurarControl con el control
        /// correspondiente y gets/sets la formula que afecta al control que se quiere consultar
        /// </summary>
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.Formula FormulaSelected
        {
            get { return _formulaSelected; }
            set { _formulaSelected = value; }
        }



        /// <summary>
        /// Propiedad donde se recoge el listado de los controles que están en la colección,
        /// para cargar los paneles correspondientes en el userControl
        /// </summary>
        public ObservableCollection<Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.Seccion> ControlFormulas { get; set; }

        #region METODOS QUE VALIDAN LOS CONTROLES QUE INTERVIENEN  

        /// <summary>
        /// Función que valida la selección de los controles comunes de las formulas Controles y con Valores
        /// Comprueba Operador 
        /// Si los controles se encuentran intactos o si el control 1 se haya cargada correctamente (IdControl)
        /// </summary>
        /// <returns></returns>
        private bool ValidarControlesComunes()
        {
            if (cmbOperador.SelectedItem == null)
            {
                MessageBox.Show(StringLibraryHelper.GetString("ucFormulas|msgErrorOperadorRequerido"), StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
                return false;
            }

            // A control whose KeyControl is Guid.Empty counts as no selection, just like a null
            // SelectedItem.
            if(cmbControlOperando1.SelectedItem == null || ((Forms.FrontEnd.Silverlight.ViewModels.FormulasViewModel.ControlesDef)(cmbControlOperando1.SelectedItem)).KeyControl == Guid.Empty)
            {
                MessageBox.Show(StringLibraryHelper.GetString("ucFormulas|msgErrorOperando1Requerido"), StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Función que valida los controles que intervienen cuando la formula es "entre controles
        /// Comprueba que hay un control 1 y un control 2 cargado en la formula
        /// </summary>
        /// <returns></returns>
        private bool ValidarEntreControles()
        {
            //Validar que me han puesto un operador y que tienen control1 cargado
            if(!ValidarControlesComunes())
            {
                return false;
            }

            //Validar que tengo valor en el control2
            if(cmbControlOperando2.SelectedItem == null || ((Forms.FrontEnd.Silverlight.ViewModels.FormulasViewModel.ControlesDef)(cmbControlOperando2.SelectedItem)).KeyControl == Guid.Empty)
            {
                MessageBox.Show(StringLibraryHelper.GetString("ucFormulas|msgErrorOperando2Requerido"), StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Función que valida si la formula es Entre un control y con un valor fijo
        /// Comprueba que el control1 y el campo del valor fijo está cargado
        /// </summary>
        /// <returns></returns>
        private bool ValidarConValoresFijos()
        {
            //Validar que he puesto operador y que tengo control1
            if(!ValidarControlesComunes())
            {
                return false;
            }

            //Validar que he introducido valor
            if(String.IsNullOrWhiteSpace(txtValorOperando2.Text))
            {
                MessageBox.Show(StringLibraryHelper.GetString("ucFormulas|msgIngreseValorOperando2"), StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
                return false;
            }

            return true;

        }

        #endregion

        #region MANEJO DE EVENTOS AL HACER CLICK EN EL "ESTABLECER FORMULA" O EL COMBO


        /// <summary>
        /// Evento que se ejecuta al hacer click en el botón de OKButton
        /// Dependiendo del tipo de formula que se esté procesando se ejecuta una función diferente
        /// para validar la formula. Si la validación es correcta, la ventana se cierra, si por el contrario
        /// no la validación no es correcta se mantiene la ventana en pantalla.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {

           // Leaving DialogResult unset keeps the window open, so a failed validation simply
           // returns with the message already shown.
           switch(cmbTipoFormula.SelectedIndex)
           {
               //Valor por defecto - Sin formula
               case 0:
                   DialogResult = true;
                   break;
               //Entre Controles
               case 1:
                   if (ValidarEntreControles())
                   {
                       DialogResult = true;
                   }
                   break;
                //Con valores fijos
               case 2:
                   if (ValidarConValoresFijos())
                   {
                       DialogResult = true;
                   }
                   break;                
           }

               
        }


        /// <summary>
        /// Evento que se ejecuta al hacer click en el botón de CancelButton
        /// La ventana se cierra y no se devuelve nada
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // The flag is set before DialogResult because assigning DialogResult closes the
            // window. A caller that reads GetFormulaSelected while the window closes must already
            // see the cancel.
            _esCancelarPantalla = true;
            DialogResult = false;
        }

        /// <summary>
        /// Evento que se ejecuta al cambiar el valor seleccionado del combo "TipoFormula"
        /// En dicho evento se configuran los controles que se reflejan en la pantalla User Control en cuestión.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbTipoFormula_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ConfigurarControlesSegunTipoFormula();
        }

        /// <summary>
        /// Evento que se ejecuta al seleccionar una sección del combobox "Control 1"
        /// Al seleccionar una sección, el ViewModel se encarga de refrescar la propiedad "ComboControlOperando1"
        /// para que se pinten los controles existentes en dicha sección
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbSeccionesOperando1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedValue is IdSeccion because of SelectedValuePath. It is null when nothing is
            // selected, and then the control list is not reloaded.
            if(cmbSeccionesOperando1.SelectedValue != null)
            _viewModel.ObtenerControles(cmbSeccionesOperando1.SelectedValue.ToString(), Forms.FrontEnd.Silverlight.ViewModels.FormulasViewModel.Operando.Operando1);
        }

        /// <summary>
        /// Evento que se ejecuta al seleccionar una sección del combobox "Control 2"
        /// Al seleccionar una sección, el ViewModel se encarga de refrescar la propiedad "ComboControlOperando2"
        /// para que se pinten los controles existentes en dicha sección
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbSeccionesOperando2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This works like operand 1 but refreshes the control list for operand 2.
            if(cmbSeccionesOperando2.SelectedValue != null)
            _viewModel.ObtenerControles(cmbSeccionesOperando2.SelectedValue.ToString(), Forms.FrontEnd.Silverlight.ViewModels.FormulasViewModel.Operando.Operando2);
        }

        #endregion

        #region FUNCIONES QUE SE ENCARGAN DE RELLENAR CON DATOS LOS CONTROLES DE LA PANTALLA

        /// <summary>
        /// Evento que se ejecuta al cargarse el control para rellenar los datos de los comboboxes de 
        /// TipoFormula, ComboSeccionOperando1, ComboControlOperando1, ComboSeccionOperando2 y
        /// ComboControlOperando2 y ejecutar las funciones para mostrar los datos existentes en el ViewModel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //Si estamos desde el diseñador, no realizamos las asignociones. Solo las realizamos en tiempo de ejecución.
            if (!DesignerProperties.IsInDesignTool)
            {
                //Asignamos el origen de datos del viewModel para conseguirlos operandos del combo secciones del control.
                _viewModel = new FormulasViewModel();
                // This replaces the instance made in the constructor. The DataContext and the
                // combo bindings only ever see this one.
                _viewModel.ControlFormulas = ControlFormulas;
                DataContext = _viewModel;
                //Copiamos la formula original por si el usuario decide cancelar la pantalla (y no aceptar) que poder 
                //devolver el valor original.
                _formulaOriginal = new Forms.FrontEnd.Silverlight.ServiceDispatcher.Formula();
                // From here on _formulaOriginal and _formulaSelected are the same reference, and a
                // cancel hands back that reference.
                _formulaOriginal = _formulaSelected;
                //Seleccionamos el tipo de formula.
                cmbTipoFormula.SelectionChanged += cmbTipoFormula_SelectionChanged;
                // The handler is attached before the index is set, so this assignment raises
                // SelectionChanged and collapses the operator and operand panels for the
                // no-formula case.
                cmbTipoFormula.SelectedIndex = 0; //Seleccionamos lo valor por defecto del combobox que es SIN FORMULA
                                                  //Creamos y configuramos los combo del operando 1
                InicializarComboSecciones(FormulasViewModel.Operando.Operando1);
                InicializarCargarComboControles(FormulasViewModel.Operando.Operando1);
                _viewModel.ObtenerSecciones(FormulasViewModel.Operando.Operando1);
                //Creamos y configuramos los combo del operando 2
                InicializarComboSecciones(FormulasViewModel.Operando.Operando2);
                InicializarCargarComboControles(FormulasViewModel.Operando.Operando2);
                _viewModel.ObtenerSecciones(FormulasViewModel.Operando.Operando2);
                //Cargamos los datos de los controles seleccionados para mostrarlos en pantalla.
                CargarValoresExistentes();
            }    
        }

        /// <summary>
        /// Función que rellena el combo de secciones (de cada operando) del User Control, para poder elegir
        /// la sección (operando1 u operando2) donde queremos obtener el control
        /// </summary>
        private void InicializarComboSecciones(FormulasViewModel.Operando pOperando)
        {
            ComboBox comboSeccion;
            string propiedadCombo = "";

            if (pOperando == FormulasViewModel.Operando.Operando1)
            {
                comboSeccion = cmbSeccionesOperando1; //Es el operando 1
                // The handler is attached only here, and InicializarComboSecciones runs once per
                // load, so each operand has a single subscription.
                cmbSeccionesOperando1.SelectionChanged += cmbSeccionesOperando1_SelectionChanged;
                propiedadCombo = "SeccionesOperando1";
            }
            else
            {
                comboSeccion = cmbSeccionesOperando2; //Es el operando 2
                cmbSeccionesOperando2.SelectionChanged +=cmbSeccionesOperando2_SelectionChanged;
                propiedadCombo = "SeccionesOperando2";
            }

            comboSeccion.DisplayMemberPath = "NombreSeccion";
            comboSeccion.SelectedValuePath = "IdSeccion";

            // The binding is OneWay: the section list is read from the view model and never
            // written back through ItemsSource.
            comboSeccion.SetBinding(ItemsControl.ItemsSourceProperty,
               new System.Windows.Data.Binding
                {
                    Path = new PropertyPath(propiedadCombo),
                    Mode = System.Windows.Data.BindingMode.OneWay
                }                                
                );                      
        }

        /// <summary>
        /// Función que rellena el combo de controles de la sección (operando1 u operando2) del User Control, 
        /// para poder elegir el control que queramos
        /// </summary>
        private void InicializarCargarComboControles(FormulasViewModel.Operando pOperando)
        {
            ComboBox comboSeccion;
            string propiedadCombo = "";

            if (pOperando == FormulasViewModel.Operando.Operando1)
            {
                comboSeccion = cmbControlOperando1; //Es el operando 1
                propiedadCombo = "ControlesOperando1";
            }
            else
            {
                comboSeccion = cmbControlOperando2; //Es el operando 2
                propiedadCombo = "ControlesOperando2";
            }
            comboSeccion.DisplayMemberPath = "NombreControl";
            comboSeccion.SelectedValuePath = "IdControl";

            // The binding is TwoWay, unlike the section combos. The path names the view model
            // property, ControlesOperando1 or ControlesOperando2.
            comboSeccion.SetBinding(ItemsControl.ItemsSourceProperty,
               new System.Windows.Data.Binding
                {
                    Path = new PropertyPath(propiedadCombo),
                    Mode = System.Windows.Data.BindingMode.TwoWay
                }
                );
        }

        #endregion

        #region FUNCIONES QUE SE EJECUTAN PARA GENERAR/CARGAR FORMULAS


        /// <summary>
        /// Función que obtiene el operador seleccionado en el combo de la pantalla y lo devuelve
        /// para procesar la formula entre controles cuando se hace click en el botón Aceptar.
        /// </summary>
        /// <returns></returns>
        private TipoDeOperador obtenerTipoOperadorSeleccionado()
        {
            // The operator is chosen by the x:Name of the ComboBoxItem, not by its position or its
            // text. Renaming an item in the XAML makes it fall to the default and silently become
            // Suma. SelectedItem must not be null here, which ValidarControlesComunes checks
            // before OK closes the window.
            switch (((ComboBoxItem)cmbOperador.SelectedItem).Name)
            {
                case "cboItemSuma":
                    return TipoDeOperador.Suma;                
                case "cboItemResta":
                    return TipoDeOperador.Resta;
                case "cboItemMultiplicacion":
                    return TipoDeOperador.Multiplicacion;
                case "cboItemDivision":
                    return TipoDeOperador.Division;
                default:
                    return TipoDeOperador.Suma;
               
            }
        }

        /// <summary>
        /// Función que se encarga de generar la formula entre controles
        /// </summary>
        /// <returns></returns>
        private Formula GetFormulaEntreControles()
        {
            Formula formulaEntreControles;

            // Every SelectedItem read here must be non-null and of the cast type, or this throws.
            // OK only closes after the control combos are validated; the section combos are not
            // checked there.
            formulaEntreControles = new FormulaControles(){SeccionA_Key = ((FormulasViewModel.SeccionesDef)this.cmbSeccionesOperando1.SelectedItem).IdSeccion,
                                                           ControlA_Key = ((FormulasViewModel.ControlesDef)this.cmbControlOperando1.SelectedItem).KeyControl,
                                                           SeccionB_Key = ((FormulasViewModel.SeccionesDef)this.cmbSeccionesOperando2.SelectedItem).IdSeccion,
                                                           ControlB_Key = ((FormulasViewModel.ControlesDef)this.cmbControlOperando2.SelectedItem).KeyControl,
                                                           TipoDeFormula = TipoFormula.FormulaControles,
                                                           Operador = obtenerTipoOperadorSeleccionado()
                                       };

            return formulaEntreControles;

         }

        /// <summary>
        /// Función que se encarga de generar la formula con valores fijos
        /// </summary>
        /// <returns></returns>
        private Formula GetFormulaConValoresFijos()
        {
            FormulaValorFijo formulaConValor;

            // The same preconditions apply as in GetFormulaEntreControles, but only for operand 1.
            formulaConValor = new FormulaValorFijo(){SeccionA_Key = ((FormulasViewModel.SeccionesDef)this.cmbSeccionesOperando1.SelectedItem).IdSeccion,
                                                          ControlA_Key = ((FormulasViewModel.ControlesDef)this.cmbControlOperando1.SelectedItem).KeyControl
                                                        };
            decimal resultado;


            //Convertimos el valor introducido como texto, a un decimal.
            decimal.TryParse(txtValorOperando2.Text, NumberStyles.Currency, CultureInfo.InvariantCulture, out resultado);

            formulaConValor.Valor = resultado;
            formulaConValor.TipoDeFormula = TipoFormula.FormulaValorFijo;
            formulaConValor.Operador = obtenerTipoOperadorSeleccionado();
            
            return formulaConValor;

        }


        /// <summary>
        /// Función que se encardar de de recargar los datos del operador de una formula existente
        /// si no existe formula por defecto se deja el vlor por defecto.
        /// </summary>
        /// <param name="pTipo"></param>
        private void CargarOperador(TipoFormula pTipo)
        {
            TipoDeOperador operador;

            if(pTipo == TipoFormula.FormulaControles)
            {
                // The cast needs the runtime type to match pTipo. A formula marked
                // FormulaControles must really be a FormulaControles, or this throws
                // InvalidCastException.
                operador = ((FormulaControles)_formulaSelected).Operador;
            }
            else
            {
                operador = ((FormulaValorFijo)_formulaSelected).Operador;
            }

            // These indices must match the order of the items in cmbOperador: +, -, *, /. An
            // operator value not listed here shows as + (index 0).
            switch(operador)
            {
                case TipoDeOperador.Suma:
                    cmbOperador.SelectedIndex = 0;
                    break;
                case TipoDeOperador.Resta:
                    cmbOperador.SelectedIndex = 1;
                    break;
                case TipoDeOperador.Multiplicacion:
                    cmbOperador.SelectedIndex = 2;
                    break;
                case TipoDeOperador.Division:
                    cmbOperador.SelectedIndex = 3;
                    break;
                default:
                    cmbOperador.SelectedIndex = 0;
                    break;
            }


        }
       
        /// <summary>
        /// Función que se encarga de refrescar los datos que se le pasen de la formula existente en
        /// sus controles correspondientes. Controles que pintan/calculan dicha formula.
        /// </summary>
        /// <param name="pOperando"></param>
        /// <param name="pTipo"></param>
        private void CargarValoresExistentesOperando(FormulasViewModel.Operando pOperando, TipoFormula pTipo)
        {

            // With no existing formula, nothing is restored and the combos keep whatever selection
            // the view model gave them.
            if(_formulaSelected == null)
            {
                return;
            }    
            
            Guid idSeccion;
            Guid idControl;

            //Cargamos los controles de acuerdo al operando y al tipo de formula
            ComboBox comboSeccion;
            ComboBox comboControl;

            if(pOperando == FormulasViewModel.Operando.Operando1)
            {
                comboSeccion = cmbSeccionesOperando1;
                comboControl = cmbControlOperando1;

                if(pTipo == TipoFormula.FormulaControles)
                {
                    FormulaControles formulaControles = (FormulaControles)_formulaSelected;
                    idSeccion = formulaControles.SeccionA_Key;
                    idControl = formulaControles.ControlA_Key;
                }
                else
                {
                    FormulaValorFijo formulaValorFijo = (FormulaValorFijo)_formulaSelected;
                    idSeccion = formulaValorFijo.SeccionA_Key;
                    idControl = formulaValorFijo.ControlA_Key;
                }
            }
            else
            {
                // comboSeccion and comboControl are assigned only on this path. The fixed-value
                // path returns before they are used, which keeps them definitely assigned for the
                // compiler.
                if(pTipo == TipoFormula.FormulaControles)
                {
                    FormulaControles formulaControles = (FormulaControles)_formulaSelected;
                    idSeccion = formulaControles.SeccionB_Key;
                    idControl = formulaControles.ControlB_Key;

                    comboSeccion = cmbSeccionesOperando2;
                    comboControl = cmbControlOperando2;
                }
                else
                {
                    FormulaValorFijo formulaValorFijo = (FormulaValorFijo)_formulaSelected;
                    // A fixed-value formula has no section or control for operand 2. Its number
                    // goes to ValorSelected, which txtValorOperando2 shows through its TwoWay
                    // binding.
                    _viewModel.ValorSelected = formulaValorFijo.Valor;
                    return;
                }
            }
            
            //Asociamos la sección existente
            var seccion = new FormulasViewModel.SeccionesDef();
            seccion.IdSeccion = idSeccion;

            // If no item has the saved IdSeccion, the combo selection stays as it was. The view
            // model then gets a SeccionesDef with the id but a null NombreSeccion.
            for(int i = 0; i < comboSeccion.Items.Count; i++)
            {
                var item = comboSeccion.Items[i] as FormulasViewModel.SeccionesDef;

                //Si ha encontrado el valor que teniamos guardado lo seleccionmos de inmediato
                if(item.IdSeccion == seccion.IdSeccion)
                {
                    comboSeccion.SelectedIndex = i;
                    //Si existe ese índice guardamos....
                    seccion.NombreSeccion = item.NombreSeccion;
                    break; //paramos el bucle
                }

            }

            if(pOperando == FormulasViewModel.Operando.Operando1)
            {
                _viewModel.SeccionOperando1Selected = seccion; //Sección
            }
            else
            {
                _viewModel.SeccionOperando2Selected = seccion; //Sección
            }
            
            //Asociamos el control existente
            var control = new FormulasViewModel.ControlesDef();
            control.IdControl = idControl;

            // The same rule applies to controls. An unmatched id leaves the combo untouched, and
            // NombreControl stays null on the object passed to the view model.
            for(int i = 0; i < comboControl.Items.Count; i++)
            {
                var item = comboControl.Items[i] as FormulasViewModel.ControlesDef;

                //Si ha encontrado el valor que teníamos guardado lo seleccionamos e inmediato
                if(item.IdControl == control.IdControl)
                {
                    comboControl.SelectedIndex = i;
                    //Si existe ese índice guardamos... 
                    control.NombreControl = item.NombreControl;
                    break; //paramos el bucle.
                }
            }

            if(pOperando == FormulasViewModel.Operando.Operando1)
            {
                _viewModel.ControlOperando1Selected = control;
                return;
            }

            _viewModel.ControlOperando2Selected = control;
        }
        #endregion

        #region FUNCIONES QUE CONFIGURAN LOS CONTROLES DE LA FORMULA EN FUNCIÓN DEL TIPO

        /// <summary>
        /// Index 0 hides everything. Index 1 shows the operand 2 section and control combos. Index
        /// 2 swaps those for the value box. Any other index leaves visibility unchanged.
        /// </summary>
        private void ConfigurarControlesSegunTipoFormula()
        {
            switch (cmbTipoFormula.SelectedIndex)
            {
                
                //SIN FORMULA
                case 0:
                    grdOperador.Visibility = Visibility.Collapsed;
                    grdOperandos.Visibility = Visibility.Collapsed;
                    rctg1.Visibility = Visibility.Collapsed;
                    rctg2.Visibility = Visibility.Collapsed;
                    break;
                //ENTRE CONTROLES
                case 1:
                    //Visibilidad tipo formula
                    grdOperador.Visibility = Visibility.Visible;
                    grdOperandos.Visibility = Visibility.Visible;
                    //Visibilidad operando2
                    lblValorOperando2.Visibility = Visibility.Collapsed;
                    txtValorOperando2.Visibility = Visibility.Collapsed;
                    lblSeccionOperando2.Visibility = Visibility.Visible;
                    lblControlOperando2.Visibility = Visibility.Visible;
                    cmbSeccionesOperando2.Visibility = Visibility.Visible;
                    cmbControlOperando2.Visibility = Visibility.Visible;
                    //rectangulos
                    rctg1.Visibility = Visibility.Visible;
                    rctg2.Visibility = Visibility.Visible;
                    break;
                //CON VALORES FIJOS
                case 2:
                    //Visibilidad tipo formula
                    grdOperador.Visibility = Visibility.Visible;
                    grdOperandos.Visibility = Visibility.Visible;

                    //Visibilidad operando 2
                    lblValorOperando2.Visibility = Visibility.Visible;
                    txtValorOperando2.Visibility = Visibility.Visible;
                    lblSeccionOperando2.Visibility = Visibility.Collapsed;
                    lblControlOperando2.Visibility = Visibility.Collapsed;
                    cmbSeccionesOperando2.Visibility = Visibility.Collapsed;
                    cmbControlOperando2.Visibility = Visibility.Collapsed;
                    //rectangulos
                    rctg1.Visibility = Visibility.Visible;
                    rctg2.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }


        #endregion

        #region FUNCIONES PARA RECUPERAR FORMULA

        /// <summary>
        /// Evento que solo deja pasar las teclas numéricas, los signos, el separador decimal y las teclas
        /// de edición/navegación en el campo del valor fijo. Con Shift, Control o Alt pulsados se descarta la tecla.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtValorOperando2_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ModifierKeys modificadores = Keyboard.Modifiers;

            // Any Shift, Control or Alt combination is dropped. This also blocks the shifted
            // symbols on the digit row and keyboard shortcuts in this box.
            if ((modificadores & ModifierKeys.Shift) == ModifierKeys.Shift ||
                (modificadores & ModifierKeys.Control) == ModifierKeys.Control ||
                (modificadores & ModifierKeys.Alt) == ModifierKeys.Alt)
            {
                e.Handled = true;
                return;
            }

            bool esTeclaPermitida = (e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) ||
                                    e.Key == Key.Subtract || e.Key == Key.Add || e.Key == Key.Decimal ||
                                    e.Key == Key.Home || e.Key == Key.End || e.Key == Key.Delete ||
                                    e.Key == Key.Tab || e.Key == Key.Enter || e.Key == Key.Escape || e.Key == Key.Back;

            // Punctuation keys reach Silverlight as Key.Unknown. Only for those keys is the
            // platform key code checked against the listed values.
            if (!esTeclaPermitida && e.Key == Key.Unknown)
            {
                //Guión, punto y punto decimal del teclado numérico según el código de la plataforma
                esTeclaPermitida = e.PlatformKeyCode == 189 || e.PlatformKeyCode == 190 || e.PlatformKeyCode == 110;
            }

            // Setting Handled to true stops the character from reaching the TextBox, so an
            // unlisted key has no effect.
            e.Handled = !esTeclaPermitida;
        }

        /// <summary>
        /// Función que obtiene la formula seleccionada por el usuario (cuando hace click en el botón 
        /// de "Establecer fórmula" y devuelve la formula de acuerdo al tipo seleccionado en el comboTipoFormula
        /// </summary>
        /// <returns></returns>
        public Formula GetFormulaSelected()
        {
            Formula formulaNueva = null;

            // A cancel returns the exact reference captured in ChildWindow_Loaded and ignores
            // whatever the combos now hold. The flag is cleared first, so only the first call
            // after a cancel returns the original. Any later call builds a formula from the
            // current selection.
            if(_esCancelarPantalla)
            {
                _esCancelarPantalla = false;
                return _formulaOriginal;
            }

            // The indices follow the order of the ComboBoxItems in the XAML: 0 is no formula, 1 is
            // between controls and 2 is a fixed value. Reordering those items changes the meaning
            // here and in OKButton_Click, ConfigurarControlesSegunTipoFormula and
            // CargarValoresExistentes. With SelectedIndex -1 no case matches and null is returned.
            switch (cmbTipoFormula.SelectedIndex)
            { 
                //SIN FORMULA
                case 0:
                    formulaNueva = null;
                    break;
                //ENTRE CONTROLES
                case 1:
                    formulaNueva = GetFormulaEntreControles();
                    break;
                //CON VALOR FIJO
                case 2:
                    formulaNueva = GetFormulaConValoresFijos();
                    break;
            }

            return formulaNueva;
        }

    #endregion

        #region FUNCIONES PARA CARGAR FORMULAS EXISTENTES
        /// <summary>
        /// Función que se ejecuta al cargarse el control para rellenar el formulario en caso
        /// de existir alguna formula cargada con datos ya recuperados. (En caso de una formula creada antes)
        /// </summary>
        public void CargarValoresExistentes()
        {
            // A null formula means no rule. The type combo stays on the index 0 set in
            // ChildWindow_Loaded.
            if(_formulaSelected == null)
            {
                return;
            }

            //Dependiendo del tipo de la formula se cargan/pintan los controles que tienen la formula seleccionada
            switch (_formulaSelected.TipoDeFormula)
            {
                case TipoFormula.SinFormular:
                    cmbTipoFormula.SelectedIndex = 0; //Valor por defecto - Sin formula - El propio control pondrá el seleccionamiento
                                                      //con el índice del combo al valor 0 por defecto 
                    //Usabilidad no puedo pintar nada ...... el resto de controles seguirán en "modo oscuro"
                    break;
                //----------------------------------------------------------
                //         FÓRMULAS ENTRE CONTROLES
                //----------------------------------------------------------
                case TipoFormula.FormulaControles:
                    //Cargamos el operador
                    CargarOperador(_formulaSelected.TipoDeFormula);

                    //Cargamos los valores para los controles del operando 1 y del 2
                    CargarValoresExistentesOperando(FormulasViewModel.Operando.Operando1, _formulaSelected.TipoDeFormula);                   
                    CargarValoresExistentesOperando(FormulasViewModel.Operando.Operando2, _formulaSelected.TipoDeFormula);

                    // The type index is set after the operator and operands are loaded. The
                    // SelectionChanged it raises only changes visibility, so it leaves the values
                    // just restored untouched.
                    cmbTipoFormula.SelectedIndex = 1;   //Se quedará posicionado sobre FormulaControles, sin necesid de tocar el control
                    break;                              //ya que el evento emite una notificación al ser cargado el control por primera
                                                        //vez
                //--------------------------------------------
                //            FÓRMULAS CON VALORES FIJOS
                //--------------------------------------------
                case TipoFormula.FormulaValorFijo:
                    //Cargamos el operador
                    CargarOperador(_formulaSelected.TipoDeFormula);

                    //Cargamos los valores para los controles del operando 1 y del 2
                    CargarValoresExistentesOperando(FormulasViewModel.Operando.Operando1, _formulaSelected.TipoDeFormula);                   
                    CargarValoresExistentesOperando(FormulasViewModel.Operando.Operando2, _formulaSelected.TipoDeFormula);

                    cmbTipoFormula.SelectedIndex = 2; //Se quedará posicionado sobre FormulaValorFijo, sin necesid de tocar el control
                                                      //ya que el evento emite una notificación al ser cargado el control por primera
                                                      //vez
                    break;
                default:
                    cmbTipoFormula.SelectedIndex = 0; //Valor por defecto - Sin formula - El propio control pondrá el seleccionamiento
                                                      //con el índice del combo al valor 0 por defecto 
                     break;
            }

            //Forzamos a que los controles adecuados y de acuerdo a la formula se adapten.
            ConfigurarControlesSegunTipoFormula();

        }

    }

    #endregion
}
