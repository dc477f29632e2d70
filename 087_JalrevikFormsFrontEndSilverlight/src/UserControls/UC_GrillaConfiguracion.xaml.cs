/*
 * Drives a Silverlight dialog that configures a grid control on a form: the source table or view,
 * the attribute that links it, a key column, which fields to show, filter or total, a destination
 * table with its key and allowed actions, and a tree of sections, columns and child controls.
 * Loading the window builds a GrillaViewModel, binds the combos to it and asks it for attributes
 * and tables; when it raises GetOrigenDatosCompleted, any previously saved Grilla is pushed back
 * into the combos and the tree. The tree is edited through a right-click popup menu, and clicking
 * a node shows its properties object in the property grid. OK asks the view model to validate and
 * build the final Grilla.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
using Jalrevik.Forms.FrontEnd.Silverlight.Enums;

namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls
{
    public partial class UC_GrillaConfiguracion : ChildWindow
    {
        /// <summary>
        /// Sentinel passed among context-menu texts; CreateContextMenuItems turns it into a
        /// Separator instead of a clickable item, so it must never equal a localized menu label.
        /// </summary>
        private const string ITEMSEPARATOR = "#ItemSeparator";
          //capa ViewModel con el que nos vamos a bindear
        GrillaViewModel _viewModel;

        //configuracion de la grilla seleccionada desde el control de diseño

        private Grilla _grillaConfigSelected;

        /// <summary>
        /// The single open context menu, if any; ShowPopup closes and drops it before building a
        /// new one, and HidePopup closes it.
        /// </summary>
        private Popup popup;

        /// <summary>
        /// Grilla to edit, set by the caller before the window loads; when it is null,
        /// CagarValoresExistentes leaves the dialog empty.
        /// </summary>
        public Grilla GrillaConfigSelected
        {
            get { return _grillaConfigSelected; }
            set { _grillaConfigSelected = value; }
        }


        /// <summary>
        /// Wires the tree's mouse events and the property grid's change events here, but the view
        /// model is only created in ChildWindow_Loaded, so the handlers that use _viewModel depend
        /// on Loaded having run first.
        /// </summary>
        public UC_GrillaConfiguracion()
        {
            InitializeComponent();

            tvForm.MouseRightButtonDown += tvForm_MouseRightButtonDown;
            tvForm.MouseRightButtonUp += tvForm_MouseRightButtonUp;
            tvForm.MouseLeftButtonUp += tvForm_MouseLeftButtonUp;

            // The data source property is read-only in the property grid; the dialog's source and
            // destination tables are chosen with its own combos.
            propertyGrid.propertyGrid.OrigenDeDatosReadOnly = true;

            // Both losing focus and a description change refresh the selected tree node's label,
            // so edits made in the property grid show up in the tree.
            propertyGrid.LostFocus += PropertyGrid_LostFocus;
            propertyGrid.propertyGrid.OnDescripcionChange += PropertyGrid_OnDescripcionChange;
        }

        void PropertyGrid_OnDescripcionChange(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            this.CambiarNombreItemArbol();
        }

        void PropertyGrid_LostFocus(object sender, RoutedEventArgs e)
        {
            this.CambiarNombreItemArbol();
        }

        /// <summary>
        /// Rebuilds the label of the selected tree node as "&lt;localized type&gt;:
        /// &lt;description&gt;", reading the description from the properties object that matches
        /// the node's control type.
        /// </summary>
        private void CambiarNombreItemArbol()
        {
            // The cast assumes every tree item is a FormularioItem; nothing selected means there
            // is no label to update.
            FormularioItem Nodo = (FormularioItem)tvForm.SelectedItem;

            if (Nodo == null)
            {
                return;
            }

            string sControlType;
            string sDescripcion;


            // Each branch casts ControlProperties to the class created for that node type in
            // txb_MouseLeftButtonUp or CagarValoresExistentes, so a node's type and properties
            // class must stay paired.
            switch (Nodo.ControlType)
            {
                case DiseñarFormulario_TipoControl.Formulario:
                    sControlType = StringLibraryHelper.GetString("vwDiseñarFormularioView|Formulario");
                    // The form node is the one case that takes its text from Name instead of
                    // Descripcion.
                    sDescripcion = ((FormularioProperties)Nodo.ControlProperties).Name;

                    // Descriptions longer than 20 characters are cut to 17 plus "..." so the label
                    // never shows more than 20 description characters; for example, a 25-character
                    // description becomes its first 17 characters followed by "...", while one of
                    // exactly 20 is kept whole.
                    if (sDescripcion.Length > 20)
                    {
                        sDescripcion = string.Format("{0}...", sDescripcion.Substring(0, 17));
                    }

                    Nodo.ControlLabel = string.Format("{0}: {1}", sControlType, sDescripcion);

                    break;
                case DiseñarFormulario_TipoControl.Seccion:
                    sControlType = StringLibraryHelper.GetString("vwDiseñarFormularioView|Seccion");
                    sDescripcion = ((SectionProperties)Nodo.ControlProperties).Descripcion;

                    if (sDescripcion.Length > 20)
                    {
                        sDescripcion = string.Format("{0}...", sDescripcion.Substring(0, 17));
                    }

                    Nodo.ControlLabel = string.Format("{0}: {1}", sControlType, sDescripcion);

                    break;
                case DiseñarFormulario_TipoControl.Columna:
                    sControlType = StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna");
                    sDescripcion = ((ColumnProperties)Nodo.ControlProperties).Descripcion;

                    if (sDescripcion.Length > 20)
                    {
                        sDescripcion = string.Format("{0}...", sDescripcion.Substring(0, 17));
                    }

                    Nodo.ControlLabel = string.Format("{0}: {1}", sControlType, sDescripcion);

                    break;
                case DiseñarFormulario_TipoControl.CajaTexto:
                    sControlType = StringLibraryHelper.GetString("vwDiseñarFormularioView|CajaTexto");
                    sDescripcion = ((TexboxProperties)Nodo.ControlProperties).Descripcion;

                    if (sDescripcion.Length > 20)
                    {
                        sDescripcion = string.Format("{0}...", sDescripcion.Substring(0, 17));
                    }

                    Nodo.ControlLabel = string.Format("{0}: {1}", sControlType, sDescripcion);

                    break;
                case DiseñarFormulario_TipoControl.Etiqueta:
                    sControlType = StringLibraryHelper.GetString("vwDiseñarFormularioView|Etiqueta");
                    sDescripcion = ((LabelProperties)Nodo.ControlProperties).Descripcion;

                    if (sDescripcion.Length > 20)
                    {
                        sDescripcion = string.Format("{0}...", sDescripcion.Substring(0, 17));
                    }

                    Nodo.ControlLabel = string.Format("{0}: {1}", sControlType, sDescripcion);

                    break;

                case DiseñarFormulario_TipoControl.Calendario:
                    sControlType = StringLibraryHelper.GetString("vwDiseñarFormularioView|Calendario");
                    sDescripcion = ((CalendarProperties)Nodo.ControlProperties).Descripcion;

                    if (sDescripcion.Length > 20)
                    {
                        sDescripcion = string.Format("{0}...", sDescripcion.Substring(0, 17));
                    }

                    Nodo.ControlLabel = string.Format("{0}: {1}", sControlType, sDescripcion);

                    break;

                // For grid nodes only the type text is looked up and the label is left as it is.
                case DiseñarFormulario_TipoControl.Grilla:
                    sControlType = StringLibraryHelper.GetString("vwDiseñarFormularioView|Grilla");
                    break;

                case DiseñarFormulario_TipoControl.ControlBusqueda:
                    sControlType = StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlBusqueda");
                    sDescripcion = ((SearchProperties)Nodo.ControlProperties).Descripcion;

                    if (sDescripcion.Length > 20)
                    {
                        sDescripcion = string.Format("{0}...", sDescripcion.Substring(0, 17));
                    }

                    Nodo.ControlLabel = string.Format("{0}: {1}", sControlType, sDescripcion);

                    break;

                case DiseñarFormulario_TipoControl.AdjuntoPorItem:
                    sControlType = StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlUploadFile");
                    sDescripcion = ((UploadFileProperties)Nodo.ControlProperties).Descripcion;

                    if (sDescripcion.Length > 20)
                    {
                        sDescripcion = string.Format("{0}...", sDescripcion.Substring(0, 17));
                    }

                    Nodo.ControlLabel = string.Format("{0}: {1}", sControlType, sDescripcion);

                    break;

                case DiseñarFormulario_TipoControl.ListaDesplegable:
                    sControlType = StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegable");
                    sDescripcion = ((ComboProperties)Nodo.ControlProperties).Descripcion;

                    if (sDescripcion.Length > 20)
                    {
                        sDescripcion = string.Format("{0}...", sDescripcion.Substring(0, 17));
                    }

                    Nodo.ControlLabel = string.Format("{0}: {1}", sControlType, sDescripcion);

                    break;

                case DiseñarFormulario_TipoControl.CheckBox:
                    sControlType = StringLibraryHelper.GetString("vwDiseñarFormularioView|CheckBox");
                    sDescripcion = ((CheckBoxProperties)Nodo.ControlProperties).Descripcion;

                    if (sDescripcion.Length > 20)
                    {
                        sDescripcion = string.Format("{0}...", sDescripcion.Substring(0, 17));
                    }

                    Nodo.ControlLabel = string.Format("{0}: {1}", sControlType, sDescripcion);

                    break;
                // Attachment, multi-select list and any other type keep their current label.
                case DiseñarFormulario_TipoControl.Adjunto:
                    break;
                case DiseñarFormulario_TipoControl.ListaDesplegableMultiSeleccion:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Left-click on a tree node: loads the node's properties into the property grid, first
        /// filling the grid's visibility-dependency and formula lists from the view model.
        /// </summary>
        void tvForm_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            FormularioItem SelectedModel = (FormularioItem)tvForm.SelectedItem;

            if (SelectedModel != null)
            {
                // Guid.Empty is passed on when the properties object has no KEY property, as with
                // columns and sections that were created without one.
                Guid ControlKeyForConditionned = Guid.Empty;
                if (SelectedModel.ControlProperties != null)
                {
                    // Reflection is used because the properties classes share no type exposing KEY
                    // here; the value is cast straight to Guid, so any KEY property must be of
                    // that type.
                    if (SelectedModel.ControlProperties.GetType().GetProperty("KEY") != null)
                    {
                        ControlKeyForConditionned = (Guid)SelectedModel.ControlProperties.GetType().GetProperty("KEY").GetValue(SelectedModel.ControlProperties, null);
                    }
                }

                // Both lists come from the same view model call with the current control's key;
                // false fills the visibility-dependency list and true fills the formulas list.
                propertyGrid.propertyGrid.ControlVisibilityDependency = _viewModel.ObtenerComboBoxTodos(false, ControlKeyForConditionned);
                propertyGrid.propertyGrid.ControlFormulas = _viewModel.ObtenerComboBoxTodos(true, ControlKeyForConditionned);

                // The object is set last so the property grid already holds both lists when it
                // shows the node.
                propertyGrid.propertyGrid.SelectedObject = SelectedModel.ControlProperties;

            }
        }
        /// <summary>
        /// Left empty; the menu is opened from StackPanel_MouseRightButtonUp.
        /// </summary>
        void tvForm_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Handling right-button-down on the tree is what makes the right-button-up events arrive
        /// for the context menu instead of the default plug-in menu.
        /// </summary>
        void tvForm_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // make sure that the context menu invokes only when the tree view host is clicked.
            e.Handled = true;
        }

        /// <summary>
        /// Closes with DialogResult true only when at least one column is configured and the view
        /// model builds the grid configuration without a FunctionalException; otherwise a warning
        /// is shown and the window stays open.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel.HayColumnasConfiguradas())
            {
                try
                {
                    // The built Grilla is discarded here; callers fetch it afterwards through
                    // GetConfigGrillaSelected or GetColumnConfigSelected, which build it again.
                    _viewModel.GetConfigGrilla();
                    this.DialogResult = true;
                }

                catch (FunctionalException ex)
                {
                   // Functional errors from the view model become a warning box, so the dialog
                   // stays open for correction.
                   MessageBox.Show(ex.Message, StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
                }
            }
            else
            {
                // No columns selected to show: warn and keep the dialog open.
                MessageBox.Show(StringLibraryHelper.GetString("vwUcGrillaConfiguracion|msgErrorColumnaMostrar"), StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
                return;
            }
        }


        /// <summary>
        /// Setting DialogResult to false closes the ChildWindow and reports a cancel.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Checking the filter box also marks the field as shown, because a filtered field is
        /// required to be visible.
        /// </summary>
        private void chkFiltrarPor_Checked(object sender, RoutedEventArgs e)
        {
            // The edited row is read from the data grid's current selection, so this relies on the
            // clicked checkbox's row being the selected one.
            if (dgCamposMostrar.SelectedItem == null)
                return;

            ((GrillaViewModel.AtributoMostrar)dgCamposMostrar.SelectedItem).EsCampoaMostrarEnGrilla = true;
        }

        /// <summary>
        /// Unchecking "show" is refused for any field that is filtered or totalized: a warning
        /// matching the reason is shown and the show flag is set back to true.
        /// </summary>
        private void chkMostrar_Unchecked(object sender, RoutedEventArgs e)
        {
            GrillaViewModel.AtributoMostrar Atributo = dgCamposMostrar.SelectedItem as GrillaViewModel.AtributoMostrar;

            if (Atributo == null)
                return;

            // Filtered and totalized together gets its own message; the checks run from the most
            // specific case down.
            if (Atributo.EsCampoaFiltrar && Atributo.EsCampoTotalizadoEnGrilla)
            {
                MessageBox.Show(StringLibraryHelper.GetString("vwUcGrillaConfiguracion|msgErrorDestildaryTotalizarCampoRequerido"), StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
                Atributo.EsCampoaMostrarEnGrilla = true;
                return;
            }

            // Filtered only.
            if (Atributo.EsCampoaFiltrar)
            {
                MessageBox.Show(StringLibraryHelper.GetString("vwUcGrillaConfiguracion|msgErrorDestildarCampoRequerido"), StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
                Atributo.EsCampoaMostrarEnGrilla = true;
                return;
            }


            // The two earlier branches have already returned for every filtered field, so only a
            // field that is totalized and not filtered reaches this warning.
            if (Atributo.EsCampoaFiltrar || Atributo.EsCampoTotalizadoEnGrilla)
            {
                MessageBox.Show(StringLibraryHelper.GetString("vwUcGrillaConfiguracion|msgErrorTotalizarCampoRequerido"), StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
                Atributo.EsCampoaMostrarEnGrilla = true;
                return;
            }
        }

        /// <summary>
        /// Totalizing a field also marks it as shown, as in chkFiltrarPor_Checked.
        /// </summary>
        private void chkTotalizado_Checked(object sender, RoutedEventArgs e)
        {
            if (dgCamposMostrar.SelectedItem == null)
                return;
        
            ((GrillaViewModel.AtributoMostrar)dgCamposMostrar.SelectedItem).EsCampoaMostrarEnGrilla = true;
        }

        /// <summary>
        /// Sets up the view model, bindings and data requests; the steps run in this order so that
        /// the DataContext exists before the combos bind by path and the handlers are attached
        /// before data starts arriving.
        /// </summary>
        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // A new view model on every load, so no state carries over from an earlier showing of
            // the window.
            _viewModel = new GrillaViewModel();

            // The restore of saved values waits for this event, since the combos must already hold
            // the loaded tables and attributes before CagarValoresExistentes can match against
            // them.
            _viewModel.GetOrigenDatosCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_GetOrigenDatosCompleted);


            // Attached in code so that choosing a source table or view loads its attributes;
            // CagarValoresExistentes also triggers it when it sets the table combo's index.
            cmbTablas.SelectionChanged += new SelectionChangedEventHandler(cmbTablas_SelectionChanged);

            //inicializo el dataContext con el viewModel
            this.DataContext = _viewModel;
          
            //Seteo los encabezados del grid de atributos ya que vienen de un idioma
            SetearEncabezadoGrilla();

            //paso los atributos a los combos
            InicializarComboAtributosVinculados();

            //paso las tablas a los combos
            InicializarComboTablas();
            // Destination combo binds to TablasDestino by path, like the other two combos.
            InicializarComboTablasDestino();

            //obtengo los atributos del proceso desde el servicio
            _viewModel.ObtenerAtributosJalrevik(App.IdProceso.Value);

            //obtengo las tablas desde el serivicio
            _viewModel.ObtenerTablas(App.IdProyecto.Value,App.IdProceso.Value);


            //Vacio el Arbol
            tvForm.ItemsSource = null;
            // The ItemsSource is detached before the root's children are cleared and then
            // reattached to the same collection, leaving the tree empty and bound to
            // NodoRoot.Items.
            _viewModel.NodoRoot.Items.Clear();

            // From here on the tree shows NodoRoot.Items directly, so adding or removing nodes in
            // that collection updates the tree.
            tvForm.ItemsSource = _viewModel.NodoRoot.Items;

            // Nothing is selected yet, so the property grid starts blank.
            this.propertyGrid.propertyGrid.SelectedObject = null;
        }

        /// <summary>
        /// Loads the attributes of the chosen source: tables and views go to different view model
        /// calls, and any other source type requests nothing.
        /// </summary>
        void cmbTablas_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //rescato el identificador de la tabla selecccionada para obtener sus columnas
            if (cmbTablas.SelectedValue != null)
            {
                //si es una tabla obtengo los atributos
                if (((OrigenDeDatosTablaVistaBE)cmbTablas.SelectedItem).m_OrigenDeDatosTipo == OrigenDeDatosTipoEnum.Tabla)
                {
                    //obtengo los atributos de la tabla del proyecto desde el serivicio
                    _viewModel.ObtenerAtributos(App.IdProceso.Value, int.Parse(cmbTablas.SelectedValue.ToString()));
                }
                else if (((OrigenDeDatosTablaVistaBE)cmbTablas.SelectedItem).m_OrigenDeDatosTipo == OrigenDeDatosTipoEnum.Vista)
                {
                    //si es una vista obtengo los atributos
                    _viewModel.ObtenerAtributosVista(App.IdProceso.Value, int.Parse(cmbTablas.SelectedValue.ToString()));
                }

            }
        }

        /// <summary>
        /// Runs once the view model reports its data as loaded: restores the saved configuration,
        /// then expands the tree so every restored node is visible.
        /// </summary>
        void _viewModel_GetOrigenDatosCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            CagarValoresExistentes();
            //Expando el ToreView para ver el seteo de los valores cargados
            tvForm.ExpandAll();

            // Forces layout so the expanded items are generated right away.
            tvForm.UpdateLayout();
        }


        /// <summary>
        /// Returns a freshly built Grilla from the view model's current state; it can raise the
        /// same FunctionalException that OKButton_Click catches.
        /// </summary>
        public Grilla GetConfigGrillaSelected()
        {
            return _viewModel.GetConfigGrilla();
        }



        /// <summary>
        /// inicializo el combo de atributos vinculados
        /// </summary>
        private void InicializarComboAtributosVinculados()
        {
            // Items show msz_Nombre and SelectedValue yields mi_IdAtributo; the items come from
            // the view model's AtributosJalrevik through the DataContext.
            cmbAtrId.DisplayMemberPath = "msz_Nombre";
            cmbAtrId.SelectedValuePath = "mi_IdAtributo";
            cmbAtrId.SetBinding(ComboBox.ItemsSourceProperty, new Binding("AtributosJalrevik") { Mode = BindingMode.TwoWay });
        }


        /// <summary>
        /// inicializo el combo de tablas
        /// </summary>
        private void InicializarComboTablas()
        {
            // SelectedValue is mi_IdOrigenDeDatosTablaVista, which cmbTablas_SelectionChanged
            // parses as an int for the attribute request.
            cmbTablas.DisplayMemberPath = "msz_Nombre";
            cmbTablas.SelectedValuePath = "mi_IdOrigenDeDatosTablaVista";
            cmbTablas.SetBinding(ComboBox.ItemsSourceProperty, new Binding("Tablas") { Mode = BindingMode.OneWay });
        }


        /// <summary>
        /// inicializo el combo de tablas destino
        /// </summary>
        private void InicializarComboTablasDestino()
        {
            // Items are OrigenDeDatosTablaBE; the selected one becomes the default data source of
            // new controls in txb_MouseLeftButtonUp.
            cmbTablasDestino.DisplayMemberPath = "msz_NombreTabla";
            cmbTablasDestino.SelectedValuePath = "mi_IdOrigenDeDatosTabla";
            cmbTablasDestino.SetBinding(ComboBox.ItemsSourceProperty, new Binding("TablasDestino") { Mode = BindingMode.OneWay });
        }


        /// <summary>
        /// Seteo los encabezados del grid de atributos ya que vienen de un idioma
        /// </summary>
        private void SetearEncabezadoGrilla()
        {
            //seteo los encabezados
            this.dgCamposMostrar.Columns[0].Header = StringLibraryHelper.GetString("ucGrillaConfiguracion|colHeaderAtributo");
        
            // Headers are set by position, so the data grid must declare at least three columns in
            // the order attribute, filter, show.
            this.dgCamposMostrar.Columns[1].Header = StringLibraryHelper.GetString("ucGrillaConfiguracion|colHeaderFiltrar");
            this.dgCamposMostrar.Columns[2].Header = StringLibraryHelper.GetString("ucGrillaConfiguracion|colHeaderMostrar");
        }

        /// <summary>
        /// Pushes the saved Grilla back into the dialog: linked attribute, source table and key,
        /// fields to show, destination table and key, actions, and finally the section and column
        /// tree.
        /// </summary>
        private void CagarValoresExistentes()
        {
            // A new grid has nothing to restore.
            if (_grillaConfigSelected == null)
            {
                return;
            }

            //Atributo ID
            AtributoBE Aux = new AtributoBE();
            // Saved attributes are matched by name, not id; the id is copied from the first combo
            // item with that name, and if none matches it keeps the value from AtributoBE's
            // constructor.
            Aux.msz_Nombre = _grillaConfigSelected.AtrId;

            // The loop assumes every combo item is an AtributoBE.
            for (int i = 0; i < cmbAtrId.Items.Count; i++)
            {
                AtributoBE AtrTemp = cmbAtrId.Items[i] as AtributoBE;

                if (AtrTemp.msz_Nombre == Aux.msz_Nombre)
                {
                    Aux.mi_IdAtributo = AtrTemp.mi_IdAtributo;
                    cmbAtrId.SelectedIndex = i;
                    break;
                }
            }

            // The view model gets the name-based copy whether or not a combo item matched.
            _viewModel.AtrIdSelected = Aux;

            //Tabla
            OrigenDeDatosTablaVistaBE TablaAux = new OrigenDeDatosTablaVistaBE();
            // The view model's table is built from the stored id and name, while the combo is
            // matched by name only.
            TablaAux.mi_IdOrigenDeDatosTablaVista = _grillaConfigSelected.IdTabla;
            TablaAux.msz_Nombre = _grillaConfigSelected.Tabla;

            // Setting SelectedIndex raises cmbTablas_SelectionChanged, which asks for the
            // attributes of the chosen table or view.
            for (int i = 0; i < cmbTablas.Items.Count; i++)
            {
                if ((cmbTablas.Items[i] as OrigenDeDatosTablaVistaBE).msz_Nombre == TablaAux.msz_Nombre)
                {
                    cmbTablas.SelectedIndex = i;
                    break;
                }
            }

            _viewModel.TablaSelected = TablaAux;

            // The key column is put in the view model first and then selected in the column combo
            // by exact string comparison.
            _viewModel.CampoKey = _grillaConfigSelected.CampoKey;

            for (int i = 0; i < cmbOrigenColumnas.Items.Count; i++)
            {
                string Columna = cmbOrigenColumnas.Items[i] as string;

                if (Columna == _viewModel.CampoKey)
                {
                    cmbOrigenColumnas.SelectedIndex = i;
                    break;
                }
            }

            //Cargar Campos a Mostrar (1ro) Tiene que ser despues de setear la tabla.
            _viewModel.CargarCamposAMostrar(_grillaConfigSelected.CamposMostrarEnGrilla);

            //Tabla Destino

            OrigenDeDatosTablaBE TablaDesAux = new OrigenDeDatosTablaBE();
            // The destination table is also matched by name only.
            TablaDesAux.msz_NombreTabla = _grillaConfigSelected.DestTableName;

            for (int i = 0; i < cmbTablasDestino.Items.Count; i++)
            {
                if ((cmbTablasDestino.Items[i] as OrigenDeDatosTablaBE).msz_NombreTabla == TablaDesAux.msz_NombreTabla)
                {
                    cmbTablasDestino.SelectedIndex = i;
                    break;
                }
            }

            // This is the combo's selection, so it is null when no destination table has the saved
            // name.
            _viewModel.TablaDestinoSelected = cmbTablasDestino.SelectedItem as OrigenDeDatosTablaBE;

            // Same pattern as the source key: value into the view model, then the matching combo
            // entry selected.
            _viewModel.DestTableCampoKey = _grillaConfigSelected.DestTableCampoKey;

            for (int i = 0; i < cmbDestinoColumnas.Items.Count; i++)
            {
                string TablaDesColumn = cmbDestinoColumnas.Items[i] as string;

                if (TablaDesColumn == _viewModel.DestTableCampoKey)
                {
                    cmbDestinoColumnas.SelectedIndex = i;
                    break;
                }
            }

            //Acciones
            _viewModel.TablaDestinoAltas = _grillaConfigSelected.TablaDestinoAltas;
            // The three action flags are copied as stored.
            _viewModel.TablaDestinoBajas = _grillaConfigSelected.TablaDestinoBajas;
            _viewModel.TablaDestinoModificaciones = _grillaConfigSelected.TablaDestinoModificaciones;

            //Arbol de Diseño
            //Vacio el Arbol
            _viewModel.NodoRoot.Items.Clear();

            //si tiene seccion la grilla
            if (_grillaConfigSelected.Secciones != null)
            {
                // Tracks the position of the section just added; because the root was cleared just
                // before, the n-th saved section is at index n, for example the second section at
                // NodoRoot.Items[1].
                int sectionCounter = 0;
                foreach (Seccion T in _grillaConfigSelected.Secciones)
                {

                    // The section's properties keep the saved Key so that later lookups by KEY
                    // find it.
                    Object OSection = new SectionProperties() { Descripcion = T.Nombre, KEY = T.Key };

                    //Si grilla tiene seccion la agrego al arbol
                    _viewModel.NodoRoot.Items.Add(new FormularioItem(T.Nombre, DiseñarFormulario_TipoControl.Seccion, OSection, new FormularioItem[] { }));

                    // Sections without columns become empty section nodes.
                    if (T.Columnas != null)
                    {
                        foreach (Columna C in T.Columnas)
                        {
                            // The conversion of a saved column into a tree node is delegated to
                            // DiseñarFormularioViewModel.
                            _viewModel.NodoRoot.Items[sectionCounter].Items.Add(DiseñarFormularioViewModel.CastColumnaBEToColumnaControl(C));
                        }
                    }

                    sectionCounter++;
                }
            }
        }


        /// <summary>
        /// Same result as GetConfigGrillaSelected; both ask the view model to build the
        /// configuration.
        /// </summary>
        public Grilla GetColumnConfigSelected()
        {
            return _viewModel.GetConfigGrilla();
        }

        #region Mouse menu e items del arrbol
        /// <summary>
        /// Opens the context menu at the mouse, taking the position relative to the application's
        /// root visual so it lines up with the full-size popup layer.
        /// </summary>
        private void StackPanel_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (tvForm.SelectedItem != null)
            {
                System.Windows.Point position = e.GetPosition(Application.Current.RootVisual);
                ShowPopup(position);
            }
        }

        /// <summary>
        /// Chooses the menu by the selected node's type: a section can only get a column, a column
        /// can get any control type plus move and delete, and every other type gets only move and
        /// delete.
        /// </summary>
        private void ShowPopup(System.Windows.Point pCurrentMousePosition)
        {
            // Only one menu is kept; an open one is closed before a new one is built.
            if (popup != null)
            {
                popup.IsOpen = false;
                popup = null;
            }

            if (tvForm.SelectedItem != null)
            {
                switch (((FormularioItem)tvForm.SelectedItem).ControlType)
                {
                    // Menu texts are localized strings, and txb_MouseLeftButtonUp recognizes the
                    // clicked item by comparing its text with the same lookups, so both sides must
                    // use the same keys.
                    case DiseñarFormulario_TipoControl.Seccion:
                        popup = CreateContextMenu(pCurrentMousePosition, StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna"));
                        break;
                    // ITEMSEPARATOR splits the items that add a child from the ones that move or
                    // delete the node.
                    case DiseñarFormulario_TipoControl.Columna:
                        popup = CreateContextMenu(pCurrentMousePosition, 
                            StringLibraryHelper.GetString("vwDiseñarFormularioView|CajaTexto"),
                            StringLibraryHelper.GetString("vwDiseñarFormularioView|Etiqueta"),
                            StringLibraryHelper.GetString("vwDiseñarFormularioView|Grilla"),
                            StringLibraryHelper.GetString("vwDiseñarFormularioView|Calendario"),
                            StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlBusqueda"),
                            StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlUploadFile"),
                            StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegable"),
                            StringLibraryHelper.GetString("vwDiseñarFormularioView|CheckBox"),
                            ITEMSEPARATOR,
                            StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemArriba"),
                            StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemAbajo"),
                            StringLibraryHelper.GetString("vwDiseñarFormularioView|EliminarItemFormulario"));
                        break;
                    // Covers grid, text box, label and the other leaf controls, and also any form
                    // node.
                    default:
                        popup = CreateContextMenu(pCurrentMousePosition,
                         StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemArriba"),
                         StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemAbajo"),
                            StringLibraryHelper.GetString("vwDiseñarFormularioView|EliminarItemFormulario"));
                        break;
                }
            }

            // Opening is done here, after the menu's type-specific items are chosen.
            popup.IsOpen = true;
        }

        /// <summary>
        /// Closes without dropping the reference; ShowPopup is what replaces it.
        /// </summary>
        private void HidePopup()
        {
            popup.IsOpen = false;
        }

        /// <summary>
        /// Builds a popup whose child is a grid sized to the whole plug-in area: a transparent
        /// canvas behind the menu catches clicks outside it and closes the popup.
        /// </summary>
        private Popup CreateContextMenu(System.Windows.Point pCurrentMousePosition, params string[] pContextMenuItems)
        {
            Popup popup = new Popup();
            Grid grid = new Grid();
            Canvas canvasScreen = new Canvas();

            // The grid is both the click-catching layer and the container that places the item
            // list at the mouse.
            popup.Child = grid;

            //Close the popup when left/right mouse button
            //is clicked out side of popup's region
            canvasScreen.MouseLeftButtonDown += (object sender, MouseButtonEventArgs e) =>
            {
                HidePopup();
            };
            // Right-clicks outside are handled too, so closing the menu does not let the event go
            // on.
            canvasScreen.MouseRightButtonDown += (object sender, MouseButtonEventArgs e) =>
            {
                e.Handled = true;
                HidePopup();
            };

            //HACK - Workaround to transparency bug
            canvasScreen.Background = new SolidColorBrush(Colors.Transparent);

            // Added first so the item list is drawn above it and receives clicks on the items.
            grid.Children.Add(canvasScreen);
            grid.Children.Add(CreateContextMenuItems(pCurrentMousePosition, pContextMenuItems));

            // Sized from the host content so the catch layer covers the whole plug-in surface.
            grid.Width = Application.Current.Host.Content.ActualWidth;
            grid.Height = Application.Current.Host.Content.ActualHeight;
            canvasScreen.Width = grid.Width;
            canvasScreen.Height = grid.Height;

            ((Grid)popup.Child).Margin = new Thickness(5, 0, 0, 0);

            // The caller sets IsOpen; this only builds the popup.
            return popup;
        }

        /// <summary>
        /// Turns the menu texts into a ListBox of TextBlocks, all sharing one click handler, with
        /// ITEMSEPARATOR entries becoming separators, and places it at the given point through a
        /// top-left margin.
        /// </summary>
        private FrameworkElement CreateContextMenuItems(System.Windows.Point currentMousePosition,
          params string[] pContextMenuItems)
        {
            ListBox lst = new ListBox();

            // Items keep the order in which they were passed, which is the order ShowPopup lists
            // them.
            foreach (string item in pContextMenuItems)
            {
                //If it is a regular context menu item
                if (item != ITEMSEPARATOR)
                {
                    TextBlock txb = new TextBlock();

                    txb.MouseLeftButtonUp += new MouseButtonEventHandler(txb_MouseLeftButtonUp);

                    txb.Text = item;
                    lst.Items.Add(txb);
                }
                else
                {
                    lst.Items.Add(new Separator());
                }
            }

            // Aligned top-left, the margin equals the mouse position, so the list's corner sits at
            // the click point.
            Grid grid = new Grid()
            {
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(currentMousePosition.X, currentMousePosition.Y, 0, 0)
            };

            grid.Children.Add(lst);

            return grid;
        }

        /// <summary>
        /// Handles a click on any menu item by matching its text against each localized option;
        /// "add" options create a new node under the selected node, while delete and move change
        /// the tree in place.
        /// </summary>
        void txb_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // MenuProperties stays null for delete and move; that null is what keeps the final
            // block from adding a node.
            Object MenuProperties = null;
            FormularioItem NewNode = null;



            // Checks run in order and the first matching text wins, so two options with the same
            // localized text would always resolve to the earlier one.
            if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|Adjunto"))
            {
                MenuProperties = new SectionProperties() { Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|Adjunto") };

                NewNode = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Adjunto"), DiseñarFormulario_TipoControl.Adjunto, MenuProperties, new FormularioItem[] { });
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna"))
            {
                MenuProperties = new ColumnProperties() { Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna") };

                NewNode = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna"), DiseñarFormulario_TipoControl.Columna, MenuProperties, new FormularioItem[] { });
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|CajaTexto"))
            {
                // Data-bound controls start with empty validation, data source, attribute and
                // comment objects, so the property grid has objects to edit.
                MenuProperties = new TexboxProperties() { Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|CajaTexto"), Validaciones = new Validacion(), OrigenDatos = new OrigenDeDatosTablaBE(), AtributoCampo = new AtributoBE(), ComentarioConfig = new ComentarioEntity()};

                NewNode = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|CajaTexto"), DiseñarFormulario_TipoControl.CajaTexto, MenuProperties, new FormularioItem[] { });

                // When a destination table is chosen it replaces the empty data source, so the new
                // control is bound to that table by default.
                if (cmbTablasDestino.SelectedItem != null)
                {
                    ((TexboxProperties)NewNode.ControlProperties).OrigenDatos = (OrigenDeDatosTablaBE)cmbTablasDestino.SelectedItem;
                }




            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|Etiqueta"))
            {
                MenuProperties = new LabelProperties() { Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|Etiqueta") };

                NewNode = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Etiqueta"), DiseñarFormulario_TipoControl.Etiqueta, MenuProperties, new FormularioItem[] { });
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|Grilla"))
            {
                // A nested grid node gets its own empty configuration and comment objects and no
                // description.
                MenuProperties = new GridProperties() { Configuracion = new GrillaConfigEntity(),  ComentarioConfig = new ComentarioEntity()};

                NewNode = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Grilla"), DiseñarFormulario_TipoControl.Grilla, MenuProperties, new FormularioItem[] { });
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|Calendario"))
            {
                MenuProperties = new CalendarProperties() { Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|Calendario"), Validaciones = new Validacion(), OrigenDatos = new OrigenDeDatosTablaBE(), AtributoCampo = new AtributoBE(), ComentarioConfig = new ComentarioEntity()};

                NewNode = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Calendario"), DiseñarFormulario_TipoControl.Calendario, MenuProperties, new FormularioItem[] { });

                if (cmbTablasDestino.SelectedItem != null)
                {
                    ((CalendarProperties)NewNode.ControlProperties).OrigenDatos = (OrigenDeDatosTablaBE)cmbTablasDestino.SelectedItem;
                }
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegable"))
            {
                MenuProperties = new ComboProperties() { Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegable"),  OrigenDatos = new OrigenDeDatosTablaBE(), AtributoCampo = new AtributoBE(), ConfiguracionLista = new ConfiguracionCombo(), Validaciones = new Validacion(), ComentarioConfig = new ComentarioEntity()};
                NewNode = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegable"), DiseñarFormulario_TipoControl.ListaDesplegable, MenuProperties, new FormularioItem[] { });
                if (cmbTablasDestino.SelectedItem != null)
                {
                    ((ComboProperties)NewNode.ControlProperties).OrigenDatos = (OrigenDeDatosTablaBE)cmbTablasDestino.SelectedItem;
                }
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|CheckBox"))
            {
                MenuProperties = new CheckBoxProperties() { Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|CheckBox"), OrigenDatos = new OrigenDeDatosTablaBE(), AtributoCampo = new AtributoBE(), ComentarioConfig = new ComentarioEntity()};
                NewNode = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|CheckBox"), DiseñarFormulario_TipoControl.CheckBox, MenuProperties, new FormularioItem[] { });
                if (cmbTablasDestino.SelectedItem != null)
                {
                    ((CheckBoxProperties)NewNode.ControlProperties).OrigenDatos = (OrigenDeDatosTablaBE)cmbTablasDestino.SelectedItem;
                }
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlBusqueda"))
            {
                MenuProperties = new SearchProperties() { Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlBusqueda"),  OrigenDatos = new OrigenDeDatosTablaBE(), AtributoCampo = new AtributoBE(), Configuracion = new BusquedaConfigEntity(), Validaciones = new Validacion(), ComentarioConfig = new ComentarioEntity()};
                NewNode = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlBusqueda"), DiseñarFormulario_TipoControl.ControlBusqueda, MenuProperties, new FormularioItem[] { });
                if (cmbTablasDestino.SelectedItem != null)
                {
                    ((SearchProperties)NewNode.ControlProperties).OrigenDatos = (OrigenDeDatosTablaBE)cmbTablasDestino.SelectedItem;
                }
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlUploadFile"))
            {
                MenuProperties = new UploadFileProperties() { Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlUploadFile"), OrigenDatos = new OrigenDeDatosTablaBE(), AtributoCampo = new AtributoBE() };
                NewNode = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlUploadFile"), DiseñarFormulario_TipoControl.AdjuntoPorItem, MenuProperties, new FormularioItem[] { });
                if (cmbTablasDestino.SelectedItem != null)
                {
                    ((UploadFileProperties)NewNode.ControlProperties).OrigenDatos = (OrigenDeDatosTablaBE)cmbTablasDestino.SelectedItem;
                }
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|EliminarItemFormulario"))
            {
                // Deletion asks for confirmation; Cancel leaves the tree unchanged.
                if (MessageBox.Show(StringLibraryHelper.GetString("vwDiseñarFormularioView|msgElimintarItem"), StringLibraryHelper.GetString("vwDiseñarFormularioView|msgTituloVentanaEmergenteConfirmacion"), MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {

                    ((FormularioItem)tvForm.SelectedItem).Items.Remove((FormularioItem)tvForm.SelectedItem);

                    // A node without a parent FormularioItem is a top-level section; in that case
                    // the tree is detached from its items instead of removing one node.
                    FormularioItem parent = tvForm.GetParentItem(tvForm.SelectedItem) as FormularioItem;
                    if (parent == null)
                    {
                        tvForm.ItemsSource = null;

                    }
                    else
                    {
                        // The node is removed from its parent's children, then the parent is
                        // selected and shown in the property grid.
                        parent.Items.Remove((FormularioItem)tvForm.SelectedItem);
                        tvForm.SelectItem(parent);
                        propertyGrid.propertyGrid.SelectedObject = parent.ControlProperties;
                    }
                }
            }

            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemArriba"))
            {
                // Move up works only inside a parent, so top-level sections cannot be reordered.
                FormularioItem selectedItem = tvForm.SelectedItem as FormularioItem;

                FormularioItem parent = tvForm.GetParentItem(tvForm.SelectedItem) as FormularioItem;

                if (parent != null)
                {
                    // The node is moved by remove then insert one slot earlier; for example, index
                    // 2 becomes index 1, and the first child is left where it is.
                    int index = parent.Items.IndexOf(selectedItem);

                    // Index 0 is already first; stops the insert at -1.
                    if (index > 0)
                    {
                        parent.Items.RemoveAt(index);
                        parent.Items.Insert(index - 1, selectedItem);
                        tvForm.SelectItem(selectedItem);
                        // Reselecting and expanding keeps the moved node and its children visible.
                        tvForm.GetSelectedContainer().IsExpanded = true;
                    }
                }
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemAbajo"))
            {
                // Move down mirrors move up.
                FormularioItem selectedItem = tvForm.SelectedItem as FormularioItem;

                FormularioItem parent = tvForm.GetParentItem(tvForm.SelectedItem) as FormularioItem;

                if (parent != null)
                {
                    int index = parent.Items.IndexOf(selectedItem);

                    // The last child, at Count - 1, stays where it is; otherwise index 1 moves to
                    // 2.
                    if (index < parent.Items.Count - 1)
                    {
                        parent.Items.RemoveAt(index);
                        parent.Items.Insert(index + 1, selectedItem);
                        tvForm.SelectItem(selectedItem);
                        tvForm.GetSelectedContainer().IsExpanded = true;
                    }
                }
            }

            // The menu is closed before any new node is added.
            HidePopup();

            // Adds the new node under the selected node, expands that node, then selects the new
            // node and loads its properties; UpdateLayout runs first so the new item's container
            // exists when it is selected.
            if (MenuProperties != null)
            {
                ((FormularioItem)tvForm.SelectedItem).Items.Add(NewNode);
                tvForm.GetSelectedContainer().IsExpanded = true;
                tvForm.UpdateLayout();
                tvForm.SelectItem(NewNode);
                propertyGrid.propertyGrid.SelectedObject = NewNode.ControlProperties;
            }
        }
        #endregion

    

        /// <summary>
        /// A new destination table resets the design tree to a single default section and asks the
        /// view model for that table's columns, so any earlier tree is lost.
        /// </summary>
        private void cmbTablasDestino_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only an OrigenDeDatosTablaBE selection does anything; a cleared selection leaves the
            // tree as it is.
            OrigenDeDatosTablaBE TableSelected = (sender as ComboBox).SelectedItem as OrigenDeDatosTablaBE;
            if (TableSelected != null)
            {
                //agrego la seccion por defecto
                Object OSection = new SectionProperties() { Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|Seccion") };

                // The tree is emptied and laid out before the default section is added.
                _viewModel.NodoRoot.Items.Clear();
                tvForm.UpdateLayout();

                _viewModel.NodoRoot.Items.Add(new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Seccion"), DiseñarFormulario_TipoControl.Seccion, OSection, new FormularioItem[] { }));



                // The columns are requested by process and by the chosen table's
                // mi_IdOrigenDeDatosTabla.
                _viewModel.ObtenerColumnasTablaDestino(App.IdProceso.Value, TableSelected.mi_IdOrigenDeDatosTabla);
            }
        }

    

        
    }
}
