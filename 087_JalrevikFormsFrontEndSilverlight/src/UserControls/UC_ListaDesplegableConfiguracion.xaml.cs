/*
 * Lets the user configure a combo box's items in one of two ways: as a dynamic list read from a
 * data table, or as a fixed list of text/value pairs. A dynamic list has a display field and a
 * value field, and can have a filter tied to a parent combo in another section. The caller sets
 * ConfiguracionComboResultante and ControlVisibilityDependency before the window loads; on load a
 * new ControlesViewModel becomes the DataContext, the combos are bound to its lists, and tables
 * and sections are requested. Saved values are restored in a chain: the arriving tables select the
 * saved table, which requests its attributes, and their first arrival restores the field choices.
 * On OK the input is checked, a fresh ConfiguracionCombo replaces ConfiguracionComboResultante,
 * and DialogResult becomes true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
using Jalrevik.Forms.FrontEnd.ControlWrappers.PropertyFactories;
using System.Collections.ObjectModel;

namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls
{
    public partial class UC_ListaDesplegableConfiguracion : ChildWindow
    {
        public enum TipoApertura
        {
            Creacion,
            Modificacion
        }

        /// <summary>
        /// Created in ChildWindow_Loaded and used as DataContext, so it is null until the window
        /// has loaded.
        /// </summary>
        ControlesViewModel _viewModel;

        /// <summary>
        /// Works both ways: on load it carries the saved configuration to restore, and
        /// OKButton_Click replaces it with a newly built one. It must be non-null before loading,
        /// since ChildWindow_Loaded reads its ListaDinamica without a check.
        /// </summary>
        ConfiguracionCombo _configuracionComboResultante;

        /// <summary>
        /// Sections that may act as parent of a dependent list, passed to the view model on load.
        /// When null or empty, the depends-on panel is hidden and OK ignores the link settings.
        /// </summary>
        public ObservableCollection<Seccion> ControlVisibilityDependency {get;set;}

        /// <summary>
        /// Set to true by OKButton_Click only when a fixed list is accepted; nothing in this class
        /// sets it back to false.
        /// </summary>
        public bool EsListaFija = false;

        /// <summary>
        /// True when the edited control is a multi-select combo; such combos get no depends-on
        /// panel.
        /// </summary>
        public bool EnComboMultiSelect;

        public ConfiguracionCombo ConfiguracionComboResultante
        {
            get { return _configuracionComboResultante; }
            set { _configuracionComboResultante = value; }
        }

        /// <summary>
        /// Compares the exact runtime type, so a subclass of ComboMultiSelectProperties does not
        /// count as multi-select; property.Instance must not be null.
        /// </summary>
        public UC_ListaDesplegableConfiguracion(PropertyItem property)
        {
            EnComboMultiSelect = property.Instance.GetType() == typeof(ComboMultiSelectProperties);           

            InitializeComponent();
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel = new ControlesViewModel();

            DataContext = _viewModel;
            // Handlers are attached before any request starts, so the completion of ObtenerTablas
            // below is not missed.
            _viewModel.GetTablasCompleted += _viewModel_GetTablasCompleted;
            _viewModel.GetAtributosCompleted += _viewModel_GetAtributosCompleted;
            _viewModel.ControlVisibilityDependency = ControlVisibilityDependency;

            ConfigurarFormulario();

            // A saved ListaDinamica opens the dynamic panel; anything else, including a
            // configuration with neither list, opens the fixed panel through the Checked handlers.
            if (_configuracionComboResultante.ListaDinamica != null)
            {
                rbtListaDinamica.IsChecked = true;
            }
            else
            {
                rbtListaFija.IsChecked = true;
            }

            SetearEncabezadoGrilla();

            // The table request starts before the combo bindings are created. Existing values are
            // restored later, in _viewModel_GetTablasCompleted and _viewModel_GetAtributosCompleted,
            // not in this method.
            _viewModel.ObtenerTablas(false, App.IdProyecto.Value, App.IdProceso.Value);
            InicializarComboTablas();
            InicializarCargarComboCampoMostrar();
            InicializarCargarComboCampoValor();

            InicializarCargarComboCampoFiltro();

            InicializarComboSecciones();
            InicializarCargarComboComboBoxes();
            _viewModel.ObtenerSecciones();

            // Runs right after ObtenerSecciones, so it can only match the saved parent against
            // items already in the combos.
            CargarValoresExistentesDependeDe();
        }

        /// <summary>
        /// The section's id is what SelectedValue yields, and each change of selection asks the
        /// view model for that section's combo boxes.
        /// </summary>
        private void InicializarComboSecciones()
        {
            cmbSecciones.SelectionChanged += cmbSecciones_SelectionChanged;
            cmbSecciones.DisplayMemberPath = "NombreSeccion";
            cmbSecciones.SelectedValuePath = "IdSeccion";
            cmbSecciones.SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding("Secciones") { Mode = System.Windows.Data.BindingMode.OneWay });
        }

        /// <summary>
        /// IdComboBox is the SelectedValue here, but OKButton_Click saves the item's KeyComboBox.
        /// </summary>
        private void InicializarCargarComboComboBoxes()
        {
            cmbComboBoxes.DisplayMemberPath = "NombreComboBox";
            cmbComboBoxes.SelectedValuePath = "IdComboBox";
            cmbComboBoxes.SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding("ComboBoxes") { Mode = System.Windows.Data.BindingMode.TwoWay });
        }

        /// <summary>
        /// A cleared selection gives a null SelectedValue and no request; the id is passed as a
        /// string.
        /// </summary>
        private void cmbSecciones_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbSecciones.SelectedValue != null)
            {
                _viewModel.ObtenerComboBox(cmbSecciones.SelectedValue.ToString());
            }
        }

        /// <summary>
        /// The tables are now in cmbTablas, so the saved table can be selected, which raises
        /// cmbTablas_SelectionChanged and requests that table's attributes.
        /// </summary>
        void _viewModel_GetTablasCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            CargarValoresExistentes();
        }

        /// <summary>
        /// The attribute combos are filled only when the restored table's attributes arrive, so
        /// the saved selections are restored again then. Only the first arrival is awaited; later
        /// table changes by the user keep their own attribute choice.
        /// </summary>
        void _viewModel_GetAtributosCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            _viewModel.GetAtributosCompleted -= _viewModel_GetAtributosCompleted;
            CargarValoresExistentes();
        }

       

        /// <summary>
        /// If any check fails, the method returns with DialogResult unset, so the window stays open
        /// for correction.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            _configuracionComboResultante = new ConfiguracionCombo();  

            if (!VerificarDatos())
            {
                return;
            }
            // Only one of ListaDinamica and ListaFija is set on the new result, depending on the
            // checked option.
            if (rbtListaDinamica.IsChecked.Value)
            {
                //Configurar ListaDinamica
                ListaValoresDinamicos listaValoresDinamicos = new ListaValoresDinamicos();
                // Both the id and the name are stored; CargarValoresExistentes later matches the
                // table and these two fields by name.
                listaValoresDinamicos.IdTabla = ((OrigenDeDatosTablaBE)cmbTablas.SelectedItem).mi_IdOrigenDeDatosTabla.Value;
                listaValoresDinamicos.Tabla = ((OrigenDeDatosTablaBE)cmbTablas.SelectedItem).msz_NombreTabla;
                listaValoresDinamicos.IdCampoMostrar = ((AtributoBE)cmbCampoMostrar.SelectedItem).mi_IdAtributo.Value;
                listaValoresDinamicos.CampoMostrar = ((AtributoBE)cmbCampoMostrar.SelectedItem).msz_Nombre;
                listaValoresDinamicos.IdCampoValor = ((AtributoBE)cmbCampoValor.SelectedItem).mi_IdAtributo.Value;
                listaValoresDinamicos.CampoValor = ((AtributoBE)cmbCampoValor.SelectedItem).msz_Nombre;

                _configuracionComboResultante.ListaDinamica = listaValoresDinamicos;

                // The parent link is recorded only when Sí is chosen and parent sections exist.
                // Otherwise CampoFiltro stays unset, and on reopening a blank CampoFiltro makes
                // the dialog show No.
                if (rbtSI.IsChecked.Value && ControlVisibilityDependency != null && ControlVisibilityDependency.Count > 0)
                {

                    // Section and combo are checked before the filter field, so only one warning
                    // shows at a time.
                    if( cmbSecciones.SelectedIndex < 0 || cmbComboBoxes.SelectedIndex < 0)
                    {
                        MessageBox.Show(StringLibraryHelper.GetString("ucListaDeplegableConfiguracion|msgListaDependienteRquerida"), StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
                        return;
                    }
                    else if(cmbCampoFiltro.SelectedIndex < 0)
                    {
                        MessageBox.Show(StringLibraryHelper.GetString("ucListaDeplegableConfiguracion|msgCampoListaDependienteRquerido"), StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
                        return;
                    }

                    // The filter field is saved with its id, which CargarValoresExistentes uses to
                    // find it again.
                    listaValoresDinamicos.ParentSeccionKey = ((ControlesViewModel.SeccionesDef)cmbSecciones.SelectedItem).IdSeccion;
                    listaValoresDinamicos.ParentComboKey = ((ControlesViewModel.ComboBoxesDef)cmbComboBoxes.SelectedItem).KeyComboBox;
                    listaValoresDinamicos.IdCampoFiltro = ((AtributoBE)cmbCampoFiltro.SelectedItem).mi_IdAtributo.Value;
                    listaValoresDinamicos.CampoFiltro = ((AtributoBE)cmbCampoFiltro.SelectedItem).msz_Nombre;

                }
            }
            else if (rbtListaFija.IsChecked.Value)
            {
                EsListaFija = true;

                //Configurar Lista Fija
                _configuracionComboResultante.ListaFija = _viewModel.ConfigListaFija;
            }


            // Setting DialogResult closes the ChildWindow; the caller then reads
            // ConfiguracionComboResultante and EsListaFija.
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // ConfiguracionComboResultante keeps the value the caller passed in.
            DialogResult = false;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The row is removed through the button's own data item, not the grid's SelectedItem.
            // The Eliminar click therefore acts on the row whose button was clicked.
            _viewModel.ConfigListaFija.Remove(((FrameworkElement)sender).DataContext as ListaValoresFijos);
        }

        private void rbtListaFija_Checked(object sender, RoutedEventArgs e)
        {
            // Only the panels are swapped; entries in the hidden panel stay in place, but OK reads
            // only the checked option.
            pnlListaDinamica.Visibility = Visibility.Collapsed;
            pnlListaFija.Visibility = Visibility.Visible;

        }

        private void rbtListaDinamica_Checked(object sender, RoutedEventArgs e)
        {
            pnlListaFija.Visibility = Visibility.Collapsed;
            pnlListaDinamica.Visibility = Visibility.Visible;
        }

        void cmbTablas_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The value is mi_IdOrigenDeDatosTabla, per SelectedValuePath. Selections made by the
            // user and by CargarValoresExistentes both request attributes.
            int? idTabla = (int?)cmbTablas.SelectedValue;

            if (cmbTablas.SelectedValue != null)
            {
                _viewModel.ObtenerAtributos(App.IdProceso.Value, idTabla, false, false, false);
            }
        }

        /// <summary>
        /// Both boxes must contain something besides blanks. Only the check trims, so Texto "A "
        /// and Valor "1" add a row holding "A " and "1". Duplicates are accepted, and the boxes are
        /// cleared only after a row is added.
        /// </summary>
        private void btnInsertar_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(txtTexto.Text.Trim()) ||
                string.IsNullOrEmpty(txtValor.Text.Trim()))
            {
                return;
            }

            
            ListaValoresFijos listaValoresFijos = new ListaValoresFijos();
            listaValoresFijos.Texto = txtTexto.Text;
            listaValoresFijos.Valor = txtValor.Text;

            _viewModel.ConfigListaFija.Add(listaValoresFijos);

            txtTexto.Text = "";
            txtValor.Text = "";
        }

        private void ConfigurarFormulario()
        {
            // Sets the localized captions of the three dynamic-list fields.
            runTabla.Text = StringLibraryHelper.GetString("ucListaDeplegableConfiguracion|lblTabla");
            runCampoMostrar.Text = StringLibraryHelper.GetString("ucListaDeplegableConfiguracion|lblCampoMostrar");
            runCampoValor.Text = StringLibraryHelper.GetString("ucListaDeplegableConfiguracion|lblCampoValor");
        }

        private void SetearEncabezadoGrilla()
        {
            // dgListaFija must have at least three columns: text, value and action.
            dgListaFija.Columns[0].Header = StringLibraryHelper.GetString("ucListaDeplegableConfiguracion|colHeaderTexto");
            dgListaFija.Columns[1].Header = StringLibraryHelper.GetString("ucListaDeplegableConfiguracion|colHeaderValor");
            dgListaFija.Columns[2].Header = StringLibraryHelper.GetString("ucListaDeplegableConfiguracion|colHeaderAccion");
        }

        /// <summary>
        /// Runs after the tables arrive and again after the first attributes arrive, so combos may
        /// still be empty. When nothing matches, the selection is left alone, but the view model
        /// property is still set to an entity built from the saved id and name.
        /// </summary>
        private void CargarValoresExistentes()
        {
            if (_configuracionComboResultante.ListaFija != null)
            {
                // A saved fixed list replaces the view model's ConfigListaFija, so the grid starts
                // with the saved rows.
                _viewModel.ConfigListaFija = _configuracionComboResultante.ListaFija;
            }

            if (_configuracionComboResultante.ListaDinamica != null)
            {
                OrigenDeDatosTablaBE tablaSelected = new OrigenDeDatosTablaBE();
                tablaSelected.mi_IdOrigenDeDatosTabla = _configuracionComboResultante.ListaDinamica.IdTabla;
                tablaSelected.msz_NombreTabla = _configuracionComboResultante.ListaDinamica.Tabla;

                // Matched by table name, not id; the first item with that name is chosen.
                for (int i = 0; i < cmbTablas.Items.Count; i++)
                {
                    if ((cmbTablas.Items[i] as OrigenDeDatosTablaBE).msz_NombreTabla == tablaSelected.msz_NombreTabla)
                    {
                        cmbTablas.SelectedIndex = i; 
                        break;
                    }
                }

                _viewModel.TablaSelected = tablaSelected;

                AtributoBE campoMostrarSelected = new AtributoBE();
                campoMostrarSelected.mi_IdAtributo = _configuracionComboResultante.ListaDinamica.IdCampoMostrar;
                campoMostrarSelected.msz_Nombre = _configuracionComboResultante.ListaDinamica.CampoMostrar;

                // The display and value fields are matched by name.
                for (int i = 0; i < cmbCampoMostrar.Items.Count; i++)
                {
                    if ((cmbCampoMostrar.Items[i] as AtributoBE).msz_Nombre == campoMostrarSelected.msz_Nombre)
                    {
                        cmbCampoMostrar.SelectedIndex = i;
                        break;
                    }
                }

                _viewModel.CampoAMostrarSelected = campoMostrarSelected;

                AtributoBE campoValorSelected = new AtributoBE();
                campoValorSelected.mi_IdAtributo = _configuracionComboResultante.ListaDinamica.IdCampoValor;
                campoValorSelected.msz_Nombre = _configuracionComboResultante.ListaDinamica.CampoValor;

                for (int i = 0; i < cmbCampoValor.Items.Count; i++)
                {
                    if ((cmbCampoValor.Items[i] as AtributoBE).msz_Nombre == campoValorSelected.msz_Nombre)
                    {
                        cmbCampoValor.SelectedIndex = i;
                        break;
                    }
                }

                _viewModel.CampoValorSelected = campoValorSelected;

                AtributoBE atributosFiltroSelected = new AtributoBE() { mi_IdAtributo = _configuracionComboResultante.ListaDinamica.IdCampoFiltro, msz_Nombre = _configuracionComboResultante.ListaDinamica.CampoFiltro };

                // The filter field is matched by mi_IdAtributo, not by name.
                for (int i = 0; i < cmbCampoFiltro.Items.Count; i++)
                {
                    if ((cmbCampoFiltro.Items[i] as AtributoBE).mi_IdAtributo == atributosFiltroSelected.mi_IdAtributo)
                    {
                        cmbCampoFiltro.SelectedIndex = i;
                        break;
                    }
                }

                _viewModel.AtributosFiltroSelected = atributosFiltroSelected;

            }

            // Lays the grid out again after ConfigListaFija may have been replaced.
            dgListaFija.UpdateLayout();
        }


        private void InicializarComboTablas()
        {
            // The handler must be attached for selection changes to request attributes, including
            // those made during restore.
            cmbTablas.SelectionChanged += cmbTablas_SelectionChanged;
            cmbTablas.DisplayMemberPath = "msz_NombreTabla";
            cmbTablas.SelectedValuePath = "mi_IdOrigenDeDatosTabla";
            cmbTablas.SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding("Tablas") { Mode = System.Windows.Data.BindingMode.TwoWay });
        }

        private void InicializarCargarComboCampoMostrar()
        {
            cmbCampoMostrar.DisplayMemberPath = "msz_Nombre";
            cmbCampoMostrar.SelectedValuePath = "mi_IdAtributo";
            // The display and value combos share the Atributos source, so one field can serve as
            // both.
            cmbCampoMostrar.SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding("Atributos") { Mode = System.Windows.Data.BindingMode.TwoWay });
        }

        private void InicializarCargarComboCampoValor()
        {
            cmbCampoValor.DisplayMemberPath = "msz_Nombre";
            cmbCampoValor.SelectedValuePath = "mi_IdAtributo";
            cmbCampoValor.SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding("Atributos") { Mode = System.Windows.Data.BindingMode.TwoWay });
        }


        private void InicializarCargarComboCampoFiltro()
        {
            cmbCampoFiltro.DisplayMemberPath = "msz_Nombre";
            cmbCampoFiltro.SelectedValuePath = "mi_IdAtributo";
            // The filter combo reads its own AtributosFiltro source rather than Atributos.
            cmbCampoFiltro.SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding("AtributosFiltro") { Mode = System.Windows.Data.BindingMode.TwoWay });
        }


        /// <summary>
        /// Each dynamic-list combo must have a SelectedItem binding. UpdateSource pushes the choice
        /// to the view model so that binding's validation runs and Validation.GetHasError reports
        /// it. The first combo in error gets focus and checking stops. The parent link is not
        /// checked here; OKButton_Click does that. A fixed list needs at least one row.
        /// </summary>
        public bool VerificarDatos()
        {
            if (rbtListaDinamica.IsChecked.Value)
            {
                //Tabla
                BindingExpression be = cmbTablas.GetBindingExpression(ComboBox.SelectedItemProperty);
                be.UpdateSource();

                if (Validation.GetHasError(cmbTablas))
                {
                    cmbTablas.Focus();
                    return false;
                }

                //Campo Mostrar
                BindingExpression be1 = cmbCampoMostrar.GetBindingExpression(ComboBox.SelectedItemProperty);
                be1.UpdateSource();

                if (Validation.GetHasError(cmbCampoMostrar))
                {
                    cmbCampoMostrar.Focus();
                    return false;
                }


                //Campo Valor
                BindingExpression be2 = cmbCampoValor.GetBindingExpression(ComboBox.SelectedItemProperty);
                be2.UpdateSource();

                if (Validation.GetHasError(cmbCampoValor))
                {
                    cmbCampoValor.Focus();
                    return false;
                }

            }
            else
            {
                //Lista Fija
                if (_viewModel.ConfigListaFija == null || _viewModel.ConfigListaFija.Count == 0)
                {
                    MessageBox.Show(StringLibraryHelper.GetString("ucListaDeplegableConfiguracion|msgElementosequeridos"), StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
                    return false;
                }
            }

            return true;
        }

        private void rbtSI_Checked(object sender, RoutedEventArgs e)
        {
            // Shows the labels and combos that link this list to a parent combo.
            lblSeccion.Visibility = Visibility.Visible;
            lblLista.Visibility = Visibility.Visible;
            lblFiltro.Visibility = Visibility.Visible;
            cmbSecciones.Visibility = Visibility.Visible;
            cmbComboBoxes.Visibility = Visibility.Visible;
            cmbCampoFiltro.Visibility = Visibility.Visible;
        }

        private void rbtNO_Checked(object sender, RoutedEventArgs e)
        {
            // Hides the link controls; OK then skips the link even if values are still selected.
            lblSeccion.Visibility = Visibility.Collapsed;
            lblLista.Visibility = Visibility.Collapsed;
            lblFiltro.Visibility = Visibility.Collapsed;
            cmbSecciones.Visibility = Visibility.Collapsed;
            cmbComboBoxes.Visibility = Visibility.Collapsed;
            cmbCampoFiltro.Visibility = Visibility.Collapsed;
        }

        private void CargarValoresExistentesDependeDe()
        {
            // Hides the depends-on panel for multi-select combos or when there are no parent
            // sections; the Sí/No choice below is still set.
            if (ControlVisibilityDependency == null || ControlVisibilityDependency.Count == 0 || EnComboMultiSelect)
            {
                pnlListaDinamicaDependeDe.Visibility = Visibility.Collapsed;

            }

            // A blank saved CampoFiltro means No, even if parent keys were saved, and nothing else
            // is restored.
            if (_configuracionComboResultante == null || _configuracionComboResultante.ListaDinamica == null || string.IsNullOrWhiteSpace(_configuracionComboResultante.ListaDinamica.CampoFiltro))
            {
                rbtNO.IsChecked = true;
                return;
            }
            else
            {
                rbtSI.IsChecked = true;
            }

            // Matched by IdSeccion; the name is copied only from an item already in cmbSecciones.
            // Selecting it raises cmbSecciones_SelectionChanged, which requests that section's
            // combo boxes.
            ControlesViewModel.SeccionesDef seccionSelected = new ControlesViewModel.SeccionesDef();
            seccionSelected.IdSeccion = _configuracionComboResultante.ListaDinamica.ParentSeccionKey;

            for (int i = 0; i < cmbSecciones.Items.Count; i++)
            {
                ControlesViewModel.SeccionesDef seccionData = cmbSecciones.Items[i] as ControlesViewModel.SeccionesDef;

                if (seccionData.IdSeccion == seccionSelected.IdSeccion)
                {
                    seccionSelected.NombreSeccion = seccionData.NombreSeccion;
                    cmbSecciones.SelectedIndex = i;
                    break;
                }
            }

            _viewModel.SeccionSelected = seccionSelected;

            ControlesViewModel.ComboBoxesDef comboBoxesSelected = new ControlesViewModel.ComboBoxesDef();
            // The saved ParentComboKey is compared with KeyComboBox here, matching how OKButton_Click
            // writes ParentComboKey from KeyComboBox.
            comboBoxesSelected.IdComboBox = _configuracionComboResultante.ListaDinamica.ParentComboKey;

            for (int i = 0; i < cmbComboBoxes.Items.Count; i++)
            {
                ControlesViewModel.ComboBoxesDef comboBoxData = cmbComboBoxes.Items[i] as ControlesViewModel.ComboBoxesDef;

                if (comboBoxData.KeyComboBox == _configuracionComboResultante.ListaDinamica.ParentComboKey)
                {
                    // On a match the saved key is replaced by the item's own IdComboBox; without
                    // one, IdComboBox keeps the key.
                    comboBoxesSelected.IdComboBox = comboBoxData.IdComboBox;
                    comboBoxesSelected.NombreComboBox = comboBoxData.NombreComboBox;
                    cmbComboBoxes.SelectedIndex = i;
                    break;
                }
            }

            _viewModel.ComboBoxSelected = comboBoxesSelected;


        }

    }
}
