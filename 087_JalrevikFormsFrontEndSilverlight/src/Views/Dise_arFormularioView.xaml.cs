#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Browser;
using System.Linq;
using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.UserControls;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
using Jalrevik.Forms.FrontEnd.Silverlight.Enums;
using System.IO;


#endregion

namespace Jalrevik.Forms.FrontEnd.Silverlight.Views
{
    public partial class DiseñarFormularioView : UserControl, IView
    {
        #region Fields

        /// <summary>
        /// Reported through CambiosPendientes. It starts true and is set false only right before
        /// the page closes after a completed save or cancel, so every other state counts as having
        /// pending changes.
        /// </summary>
        private bool _hayCambiosPendientes = true;
        /// <summary>
        /// Sentinel mixed in among the context menu labels. CreateContextMenuItems turns each
        /// occurrence into a Separator instead of a clickable entry, so it must never equal a
        /// localized label.
        /// </summary>
        private const string ITEMSEPARATOR = "#ItemSeparator";
        /// <summary>
        /// The context menu popup currently built, if any. ShowPopup closes and drops the previous
        /// one before building a new one, while HidePopup only closes it.
        /// </summary>
        private Popup popup;
        /// <summary>
        /// Created once in the constructor. It is the DataContext, and its NodoRoot.Items
        /// collection is the tree's ItemsSource.
        /// </summary>
        private DiseñarFormularioViewModel _viewModel;
        /// <summary>
        /// Shared by btnDescargar_Click, which shows it so the user can pick the target file, and
        /// OnDownloadDeployCompleted, which opens that file. The dialog must have been shown and
        /// confirmed before OpenFile is called.
        /// </summary>
        private SaveFileDialog _saveDialog;
        /// <summary>
        /// Filled from the process control once it has loaded, together with _idProceso.
        /// </summary>
        private int _idProyecto;
        private int _idProceso;
        /// <summary>
        /// Set only by btnDescargar_Click just before saving. _viewModel_SaveFormularioCompleted
        /// reads it to download instead of closing the page, and OnDownloadDeployCompleted clears
        /// it.
        /// </summary>
        private bool _esOrigenEventoDescargarCodigo;
        /// <summary>
        /// Preview address received from the view model. btnVervistaPrevia is enabled only after a
        /// non-empty value has been stored here.
        /// </summary>
        private String _urlVistaPrevia;

        #endregion

        #region Constructors

        /// <summary>
        /// Sets up controls, event wiring and bindings; the data itself is loaded later, starting
        /// in UserControl_Loaded.
        /// </summary>
        public DiseñarFormularioView()
        {
            // Must run first, since every named control used below is created by it.
            InitializeComponent();

            //Datos proyecto en modo de apertura de consulta.
            this.uC_DatosProyecto.ModoApertura = UC_DatosProyecto_ModoApertura.Consulta;

            // Both embedded data controls hide their own titles inside this view.
            this.uC_DatosProyecto.esOcultarTitulo = true;
            this.uC_DatosProceso1.esOcultarTitulo = true;

            // Stays busy until the load chain ends in one of the CargarUserControlCompleted
            // handlers, which clear it on success and on failure alike.
            this.BusyIndicator1.IsBusy = true;

            // These checkbox handlers switch between designing a new form and reusing an existing
            // one. Several of them detach and reattach each other's handlers for a moment so that
            // setting a box from code does not start a second reset.
            this.chkReusarForm.Checked += new RoutedEventHandler(chkReusarForm_Checked);
            this.chkReusarForm.Unchecked += new RoutedEventHandler(chkReusarForm_Unchecked);
            this.chkModificarForm.Checked += new RoutedEventHandler(chkModificarForm_Checked);
            this.chkModificarForm.Unchecked += new RoutedEventHandler(chkModificarForm_Unchecked);
            // Marking right-button-down as handled keeps the plug-in's own context menu away. The
            // custom menu is opened from StackPanel_MouseRightButtonUp instead.
            this.tvForm.MouseRightButtonDown += new MouseButtonEventHandler(tvForm_MouseRightButtonDown);
            this.tvForm.MouseRightButtonUp += new MouseButtonEventHandler(tvForm_MouseRightButtonUp);
            // A left click loads the clicked node's properties into the property grid.
            this.tvForm.MouseLeftButtonUp += new MouseButtonEventHandler(tvForm_MouseLeftButtonUp);

            // Leaving the grid and changing a description both refresh the label of the selected
            // tree node.
            this.propertyGrid.LostFocus += new RoutedEventHandler(propertyGrid_LostFocus);
            this.propertyGrid.propertyGrid.OnDescripcionChange += new RoutedPropertyChangedEventHandler<Boolean>(propertyGrid_OnDescripcionChange);

            // Every asynchronous result arrives through these events, and each handler below
            // continues the flow that the matching request started.
            this._viewModel = new DiseñarFormularioViewModel();
            this._viewModel.GetFormulariosCompleted += new RoutedPropertyChangedEventHandler<Boolean>(_viewModel_GetFormulariosCompleted);
            this._viewModel.DownloadDeployCompleted += new RoutedEventHandler(OnDownloadDeployCompleted);
            this._viewModel.SaveFormularioCompleted += new RoutedPropertyChangedEventHandler<Boolean>(_viewModel_SaveFormularioCompleted);
            this._viewModel.GetActividadCompleted += new RoutedPropertyChangedEventHandler<ActividadBE>(_viewModel_GetActividadCompleted);
            this._viewModel.ActivityCancelCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_ActivityCancelCompleted);
            this._viewModel.FormularioDefinitionInitializedCompleted += new RoutedPropertyChangedEventHandler<Boolean>(_viewModel_FormularioDefinitionInitializedCompleted);
            this._viewModel.GetUrlPReviweFormCompleted += new RoutedPropertyChangedEventHandler<String>(_viewModel_GetUrlPReviweFormCompleted);
            // Bindings without an explicit Source, such as the activity label below, resolve
            // against the view model.
            this.DataContext = _viewModel;
            // The tree shows the root's children directly. The first of them is the form node,
            // which the option checkboxes read and write as Items[0].
            this.tvForm.ItemsSource = _viewModel.NodoRoot.Items;

            // Shows the selected activity's description after a localized prefix, filling the {0}
            // slot of StringFormat after a single space.
            this.lblActividad.SetBinding(ContentControl.ContentProperty, new Binding()
            {
                Path = new PropertyPath("ActividadSelected.msz_DescripcionActividadJalrevik"),
                StringFormat = StringLibraryHelper.GetString("vwDiseñarFormularioView|lblActividad") + " {0}"
            });



            // These two checkboxes are also set explicitly when a form definition finishes
            // loading, and their Checked and Unchecked handlers write the value back to the form
            // node.
            this.chkEvitaHacerActivityEnd.SetBinding(CheckBox.IsCheckedProperty, new Binding()
            {
                Path = new PropertyPath("_viewModel.NodoRoot.Items[0].EvitaHacerActivityEnd")
            });
            this.chkCompatibilidadMobile.SetBinding(CheckBox.IsCheckedProperty, new Binding()
            {
                Path = new PropertyPath("_viewModel.NodoRoot.Items[0].CompatibilidadMobile")
            });


            // Stays disabled until _viewModel_GetUrlPReviweFormCompleted delivers a non-empty
            // preview address.
            this.btnVervistaPrevia.IsEnabled = false;




            this._saveDialog = new SaveFileDialog();
            // The filter has the form label|*.zip, so only zip files are offered when choosing
            // where to save the deploy.
            this._saveDialog.Filter = String.Format("{0}|*.zip", StringLibraryHelper.GetString("vwDiseñarFormularioView|saveDialogFilter"));

            // With a zero transaction id the save button takes the accept button's caption and the
            // accept button is hidden, which leaves a single button to close the design.
            if (App.TrxId == 0) //Es una Consulta del Formulario
            {
                this.btnGuardar.Content = this.btnAceptar.Content;
                this.btnAceptar.Visibility = Visibility.Collapsed;
            }

        }

        /// <summary>
        /// Raised after a form definition has loaded. It copies the form node's two flags onto
        /// their checkboxes and expands the whole tree, and it reads NodoRoot.Items[0], so the
        /// definition must already have put the form node in place.
        /// </summary>
        void _viewModel_FormularioDefinitionInitializedCompleted(object sender, RoutedPropertyChangedEventArgs<Boolean> e)
        {
            this.chkEvitaHacerActivityEnd.IsChecked = this._viewModel.NodoRoot.Items[0].EvitaHacerActivityEnd;
            this.chkCompatibilidadMobile.IsChecked = this._viewModel.NodoRoot.Items[0].CompatibilidadMobile;

            ExpandirTreeView();
        }

        /// <summary>
        /// Ends the cancel flow started in btnCancelar_Click by turning off the busy indicator,
        /// clearing pending changes and closing the page.
        /// </summary>
        private void _viewModel_ActivityCancelCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            this.BusyIndicator1.IsBusy = false;
            // Cleared before App.CerrarPagina so that CambiosPendientes already reports false
            // while the page closes.
            this._hayCambiosPendientes = false;
            App.CerrarPagina();
        }

        /// <summary>
        /// Description edits in the grid update the tree label at once, without waiting for the
        /// grid to lose focus.
        /// </summary>
        private void propertyGrid_OnDescripcionChange(object sender, RoutedPropertyChangedEventArgs<Boolean> e)
        {
            CambiarNombreItemArbol();
        }

        /// <summary>
        /// An activity with no form id gets the view model's default items as a starting tree. An
        /// activity that has a form id is left for the forms combo to load.
        /// </summary>
        private void _viewModel_GetActividadCompleted(object sender, RoutedPropertyChangedEventArgs<ActividadBE> e)
        {
            if (!e.NewValue.mi_IdFormulario.HasValue)
            {
                this._viewModel.SetDefaultItems();
            }
        }

        /// <summary>
        /// Completion of GuardarForm, shared by the save, finish and download buttons.
        /// </summary>
        private void _viewModel_SaveFormularioCompleted(object sender, RoutedPropertyChangedEventArgs<Boolean> e)
        {
            // Download path: the saved design is followed by a deploy request, and the busy
            // indicator stays on until OnDownloadDeployCompleted.
            if (this._esOrigenEventoDescargarCodigo)
            {
                this._viewModel.DownloadDeploy();
            }
            else
            {
                // Save or finish path: once the design is saved the page closes, with pending
                // changes cleared first.
                this.BusyIndicator1.IsBusy = false;
                this._hayCambiosPendientes = false;
                App.CerrarPagina();
            }
        }

        private void _viewModel_GetFormulariosCompleted(Object sender, RoutedPropertyChangedEventArgs<Boolean> e)
        {
            // Selects the first entry once the forms of the process arrive. With reuse checked,
            // index 0 is the entry that the save and checkbox handlers treat as no form chosen.
            this.cboForms.SelectedIndex = 0;
        }

        /// <summary>
        /// Writes the deploy bytes returned by the view model into the file chosen in
        /// btnDescargar_Click.
        /// </summary>
        private void OnDownloadDeployCompleted(object sender, RoutedEventArgs e)
        {
            // Cleared first so that the next save closes the page again instead of downloading.
            this._esOrigenEventoDescargarCodigo = false;
            using (Stream fileSaver = _saveDialog.OpenFile())
            {
                // Writes the whole array from offset 0, so a Deploy of n bytes gives a file of
                // exactly n bytes.
                fileSaver.Write(this._viewModel.Deploy, 0, this._viewModel.Deploy.Length);
                fileSaver.Close();

                // The message appears only after the bytes are written, while the stream is still
                // inside the using block.
                MessageBox.Show(StringLibraryHelper.GetString("vwDiseñarFormularioView|msgDeployDescargadoDescripcion"),
                                StringLibraryHelper.GetString("vwDiseñarFormularioView|msgDeployDescargadoTitulo"),
                                MessageBoxButton.OK);
            }
            this.BusyIndicator1.IsBusy = false;
            // The busy text had been switched to the download message; restoring the generic wait
            // text keeps later waits from showing it.
            this.BusyIndicator1.BusyContent = StringLibraryHelper.GetString("vwDiseñarFormularioView|msgEspere");
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Starts the load chain. The project control's completion leads on to the process control
        /// and then to the forms of the process, while the activity request runs alongside.
        /// </summary>
        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.uC_DatosProyecto.CargarUserControl();
            // Its result arrives in _viewModel_GetActividadCompleted, which decides whether
            // default items are needed.
            this._viewModel.ObtenerActividad();
            // In a browser the plug-in itself must have focus before a control inside it can take
            // keyboard focus, so this call comes before focusing chkReusarForm.
            HtmlPage.Plugin.Focus();
            this.chkReusarForm.Focus();
        }

        void propertyGrid_LostFocus(object sender, RoutedEventArgs e)
        {
            CambiarNombreItemArbol();
        }

        private void ExpandirTreeView()
        {
            // Expands every node, so a freshly loaded definition is shown fully open.
            this.tvForm.ExpandAll();
        }

        /// <summary>
        /// Rebuilds the selected node's tree label as a localized type name, a colon and its
        /// description. A description longer than 20 characters keeps its first 17 characters plus
        /// three dots, so the shown part never exceeds 20: 'Nombre completo del cliente', with 27
        /// characters, becomes 'Nombre completo d...'.
        /// </summary>
        private void CambiarNombreItemArbol()
        {
            FormularioItem _selectedItem = (FormularioItem)this.tvForm.SelectedItem;
            // Nothing is selected before the first click, and then there is no label to change.
            if (_selectedItem == null)
            {
                return;
            }

            String typeName = string.Empty;
            String descripcion = string.Empty;

            // Each case casts ControlProperties to the properties class that matches the node
            // type, so a node's type and its properties object must agree or the cast throws.
            switch (_selectedItem.ControlType)
            {
                case DiseñarFormulario_TipoControl.Formulario:
                    typeName = StringLibraryHelper.GetString("vwDiseñarFormularioView|Formulario");
                    descripcion = ((FormularioProperties)_selectedItem.ControlProperties).Name;
                    // A description of exactly 20 characters is kept whole; only descriptions of
                    // 21 or more characters are cut.
                    if (descripcion.Length > 20)
                        descripcion = String.Format("{0}...", descripcion.Substring(0, 17));
                    _selectedItem.ControlLabel = String.Format("{0}: {1}", typeName, descripcion);
                    break;
                case DiseñarFormulario_TipoControl.Seccion:
                    typeName = StringLibraryHelper.GetString("vwDiseñarFormularioView|Seccion");
                    descripcion = ((SectionProperties)_selectedItem.ControlProperties).Descripcion;
                    if (descripcion.Length > 20)
                        descripcion = String.Format("{0}...", descripcion.Substring(0, 17));
                    _selectedItem.ControlLabel = String.Format("{0}: {1}", typeName, descripcion);
                    break;
                case DiseñarFormulario_TipoControl.Columna:
                    typeName = StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna");
                    descripcion = ((ColumnProperties)_selectedItem.ControlProperties).Descripcion;
                    if (descripcion.Length > 20)
                        descripcion = String.Format("{0}...", descripcion.Substring(0, 17));
                    _selectedItem.ControlLabel = String.Format("{0}: {1}", typeName, descripcion);
                    break;
                case DiseñarFormulario_TipoControl.CajaTexto:
                    typeName = StringLibraryHelper.GetString("vwDiseñarFormularioView|CajaTexto");
                    descripcion = ((TexboxProperties)_selectedItem.ControlProperties).Descripcion;
                    if (descripcion.Length > 20)
                        descripcion = String.Format("{0}...", descripcion.Substring(0, 17));
                    _selectedItem.ControlLabel = String.Format("{0}: {1}", typeName, descripcion);
                    break;
                case DiseñarFormulario_TipoControl.Etiqueta:
                    typeName = StringLibraryHelper.GetString("vwDiseñarFormularioView|Etiqueta");
                    descripcion = ((LabelProperties)_selectedItem.ControlProperties).Descripcion;
                    if (descripcion.Length > 20)
                        descripcion = String.Format("{0}...", descripcion.Substring(0, 17));
                    _selectedItem.ControlLabel = String.Format("{0}: {1}", typeName, descripcion);
                    break;
                case DiseñarFormulario_TipoControl.Calendario:
                    typeName = StringLibraryHelper.GetString("vwDiseñarFormularioView|Calendario");
                    descripcion = ((CalendarProperties)_selectedItem.ControlProperties).Descripcion;
                    if (descripcion.Length > 20)
                        descripcion = String.Format("{0}...", descripcion.Substring(0, 17));
                    _selectedItem.ControlLabel = String.Format("{0}: {1}", typeName, descripcion);
                    break;
                // Grid nodes have their type name looked up, but their label is left as it is.
                case DiseñarFormulario_TipoControl.Grilla:
                    typeName = StringLibraryHelper.GetString("vwDiseñarFormularioView|Grilla");
                    break;
                case DiseñarFormulario_TipoControl.ControlBusqueda:
                    typeName = StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlBusqueda");
                    descripcion = ((SearchProperties)_selectedItem.ControlProperties).Descripcion;
                    if (descripcion.Length > 20)
                        descripcion = String.Format("{0}...", descripcion.Substring(0, 17));
                    _selectedItem.ControlLabel = String.Format("{0}: {1}", typeName, descripcion);
                    break;
                case DiseñarFormulario_TipoControl.AdjuntoPorItem:
                    typeName = StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlUploadFile");
                    descripcion = ((UploadFileProperties)_selectedItem.ControlProperties).Descripcion;
                    if (descripcion.Length > 20)
                        descripcion = String.Format("{0}...", descripcion.Substring(0, 17));
                    _selectedItem.ControlLabel = String.Format("{0}: {1}", typeName, descripcion);
                    break;
                case DiseñarFormulario_TipoControl.ListaDesplegable:
                    typeName = StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegable");
                    descripcion = ((ComboProperties)_selectedItem.ControlProperties).Descripcion;
                    if (descripcion.Length > 20)
                        descripcion = String.Format("{0}...", descripcion.Substring(0, 17));
                    _selectedItem.ControlLabel = String.Format("{0}: {1}", typeName, descripcion);
                    break;
                case DiseñarFormulario_TipoControl.ListaDesplegableMultiSeleccion:
                    typeName = StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegableMultiSeleccion");
                    descripcion = ((ComboMultiSelectProperties)_selectedItem.ControlProperties).Descripcion;
                    if (descripcion.Length > 20)
                        descripcion = String.Format("{0}...", descripcion.Substring(0, 17));
                    _selectedItem.ControlLabel = String.Format("{0}: {1}", typeName, descripcion);
                    break;
                case DiseñarFormulario_TipoControl.CheckBox:
                    typeName = StringLibraryHelper.GetString("vwDiseñarFormularioView|CheckBox");
                    descripcion = ((CheckBoxProperties)_selectedItem.ControlProperties).Descripcion;
                    if (descripcion.Length > 20)
                        descripcion = String.Format("{0}...", descripcion.Substring(0, 17));
                    _selectedItem.ControlLabel = String.Format("{0}: {1}", typeName, descripcion);
                    break;
                // Attachment nodes, and any type not listed, keep their current label.
                case DiseñarFormulario_TipoControl.Adjunto:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows the clicked node in the property grid, together with two lists built by the view
        /// model for that node.
        /// </summary>
        private void tvForm_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            FormularioItem _selectedItem = (FormularioItem)this.tvForm.SelectedItem;

            if (_selectedItem != null)
            {
                // Se busca la KEY del control
                Guid KEY = Guid.Empty;

                // KEY is read through reflection because ControlProperties holds different
                // property classes. A class without a KEY property leaves Guid.Empty in place.
                if (_selectedItem.ControlProperties != null && _selectedItem.ControlProperties.GetType().GetProperty("KEY") != null)
                {
                    KEY = (Guid)_selectedItem.ControlProperties.GetType().GetProperty("KEY").GetValue(_selectedItem.ControlProperties, null);
                }

                // The first call passes false and feeds ControlVisibilityDependency; the second
                // passes true and feeds ControlFormulas. Both are set before SelectedObject
                // changes, so the grid already holds the lists for the new node when it receives
                // the object.
                this.propertyGrid.propertyGrid.ControlVisibilityDependency = this._viewModel.ObtenerComboBoxTodos(false, KEY);
                this.propertyGrid.propertyGrid.ControlFormulas = this._viewModel.ObtenerComboBoxTodos(true, KEY);

                this.propertyGrid.propertyGrid.SelectedObject = _selectedItem.ControlProperties;
            }
        }

        /// <summary>
        /// Empty. It is attached and detached together with the right-button-down handler.
        /// </summary>
        private void tvForm_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Only marks the event handled. It is detached while a reused form is read-only and
        /// attached again when editing is allowed.
        /// </summary>
        private void tvForm_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Lets a cancelled reuse prompt uncheck chkReusarForm without a reset. Trace: Checked
        /// fires, the user picks Cancel, the flag is set true, and IsChecked = false raises
        /// Unchecked, which sees true, sets it back to false and returns with the tree untouched.
        /// </summary>
        private bool bIgnoreChecked = false;

        /// <summary>
        /// Returns the view to designing a new form. Modify is unchecked and disabled, the combo is
        /// disabled, saving and the grid are enabled, the right-click menu is attached, the combo
        /// goes back to its first entry and the tree is refilled with default items.
        /// </summary>
        private void chkReusarForm_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.bIgnoreChecked)
            {
                this.bIgnoreChecked = false;
                return;
            }


            // The modify handler is detached while its box is unchecked, because
            // chkModificarForm_Unchecked would uncheck this box and run the same reset again.
            this.chkModificarForm.Unchecked -= chkModificarForm_Unchecked;
            this.chkModificarForm.IsChecked = false;
            this.chkModificarForm.Unchecked += chkModificarForm_Unchecked;

            this.chkModificarForm.IsEnabled = false;
            this.cboForms.IsEnabled = false;
            this.btnGuardar.IsEnabled = true;
            this.propertyGrid.IsEnabled = true;

            this.tvForm.MouseRightButtonDown += new MouseButtonEventHandler(tvForm_MouseRightButtonDown);
            this.tvForm.MouseRightButtonUp += new MouseButtonEventHandler(tvForm_MouseRightButtonUp);

            // Guarded so that an empty combo is left as it is.
            if (this.cboForms.Items.Count > 0)
                this.cboForms.SelectedIndex = 0;
            // The tree is emptied, and UpdateLayout lays out the emptied tree at once, before the
            // default items are added to the same collection.
            this._viewModel.NodoRoot.Items.Clear();
            this.tvForm.UpdateLayout();
            this._viewModel.SetDefaultItems();
        }

        /// <summary>
        /// Asks the user to confirm switching to reuse of an existing form. Confirming makes the
        /// tree read-only until a form is chosen and modification is allowed.
        /// </summary>
        private void chkReusarForm_Checked(object sender, RoutedEventArgs e)
        {
            MessageBoxResult mbRes = MessageBox.Show(StringLibraryHelper.GetString("vwDiseñarFormularioView|msgReutilizarForm"),
                                                     StringLibraryHelper.GetString("vwDiseñarFormularioView|msgReutilizarFormTitle"),
                                                     MessageBoxButton.OKCancel);
            // On Cancel the box is reverted, and bIgnoreChecked turns the resulting Unchecked
            // event into a no-op.
            if (mbRes == MessageBoxResult.Cancel)
            {
                this.bIgnoreChecked = true;
                this.chkReusarForm.IsChecked = false;
                return;
            }

            // Reuse mode: the combo and the modify box become usable, while saving and property
            // editing are blocked.
            this.chkModificarForm.IsEnabled = true;
            this.cboForms.IsEnabled = true;
            this.btnGuardar.IsEnabled = false;
            this.propertyGrid.IsEnabled = false;

            // A new delegate for the same method on the same target compares equal, so this -=
            // removes the handler attached earlier. After that, right clicks on the tree are no
            // longer marked handled.
            this.tvForm.MouseRightButtonDown -= new MouseButtonEventHandler(tvForm_MouseRightButtonDown);
            this.tvForm.MouseRightButtonUp -= new MouseButtonEventHandler(tvForm_MouseRightButtonUp);

            // The tree stays empty until a form is chosen in the combo.
            this._viewModel.NodoRoot.Items.Clear();
            this.tvForm.UpdateLayout();
        }

        /// <summary>
        /// Allows editing a reused form once a form has been chosen in the combo.
        /// </summary>
        private void chkModificarForm_Checked(object sender, RoutedEventArgs e)
        {
            // Esto es para el caso de apertura de una actividad que no tenga formulario:
            if (this.chkReusarForm.IsChecked == true && this.cboForms.SelectedIndex == 0)
            {
                // Index 0 means no form is chosen yet. The check is taken back with the Unchecked
                // handler detached, which keeps reuse mode and the empty tree intact.
                this.chkModificarForm.Unchecked -= chkModificarForm_Unchecked;
                this.chkModificarForm.IsChecked = false;
                this.chkModificarForm.Unchecked += chkModificarForm_Unchecked;
                return;
            }


            // Unlocks editing of the loaded form: the property grid, the save button and the
            // right-click menu.
            this.propertyGrid.IsEnabled = true;
            this.btnGuardar.IsEnabled = true;

            this.tvForm.MouseRightButtonDown += new MouseButtonEventHandler(tvForm_MouseRightButtonDown);
            this.tvForm.MouseRightButtonUp += new MouseButtonEventHandler(tvForm_MouseRightButtonUp);
        }

        /// <summary>
        /// Leaving modification ends reuse altogether and goes back to a new default form.
        /// </summary>
        private void chkModificarForm_Unchecked(object sender, RoutedEventArgs e)
        {
            // If chkReusarForm was checked, this raises chkReusarForm_Unchecked, which resets the
            // view first. The lines below then apply the same settings.
            this.chkReusarForm.IsChecked = false;

            this.chkModificarForm.IsEnabled = false;
            this.cboForms.IsEnabled = false;
            this.btnGuardar.IsEnabled = true;
            this.propertyGrid.IsEnabled = true;

            this.tvForm.MouseRightButtonDown += new MouseButtonEventHandler(tvForm_MouseRightButtonDown);
            this.tvForm.MouseRightButtonUp += new MouseButtonEventHandler(tvForm_MouseRightButtonUp);

            if (this.cboForms.Items.Count > 0)
                this.cboForms.SelectedIndex = 0;
            this._viewModel.NodoRoot.Items.Clear();
            this.tvForm.UpdateLayout();
            this._viewModel.SetDefaultItems();
        }

        /// <summary>
        /// Saves with GuardarForm flags (false, true), while btnAceptar passes (true, true) and the
        /// download passes (false, false). The completion handler then closes the page.
        /// </summary>
        private void btnGuardar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Esto es para el caso de apertura de una actividad que no tenga formulario:
                if (this.chkReusarForm.IsChecked == true && this.cboForms.SelectedIndex == 0)
                {
                    // In reuse mode with no form chosen there is nothing to save, so the click is
                    // ignored.
                    return;
                }

                // The busy indicator stays on until _viewModel_SaveFormularioCompleted closes the
                // page.
                this.BusyIndicator1.BusyContent = StringLibraryHelper.GetString("vwDiseñarFormularioView|msgGuardando");
                this.BusyIndicator1.IsBusy = true;
                this._viewModel.GuardarForm(this._viewModel.GetFormDefinition(), false, true);
            }
            catch (FunctionalException fex)
            {
                // A FunctionalException from building or saving the definition turns the busy
                // indicator off and is shown as a warning, and the user stays on the page.
                this.BusyIndicator1.IsBusy = false;
                MessageBox.Show(fex.Message,
                                StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"),
                                MessageBoxButton.OK);

            }
            catch
            {
                // Any other exception also clears the busy indicator and then propagates
                // unchanged.
                this.BusyIndicator1.IsBusy = false;
                throw;
            }
        }

        private void Grid_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // Caps the tree at the height of its container, so it does not grow past it.
            this.tvForm.MaxHeight = e.NewSize.Height;
        }

        /// <summary>
        /// Asks the view model to cancel the activity; _viewModel_ActivityCancelCompleted closes
        /// the page afterwards.
        /// </summary>
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.BusyIndicator1.BusyContent = StringLibraryHelper.GetString("vwDiseñarFormularioView|msgCancelando");
            this.BusyIndicator1.IsBusy = true;

            this._viewModel.ActivityCancel();
        }

        /// <summary>
        /// Download runs in steps: pick a file, confirm, save the design, request the deploy once
        /// the save completes, and write the file once the deploy arrives.
        /// </summary>
        private void btnDescargar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same no-form guard as the save and accept buttons.
                if (this.chkReusarForm.IsChecked == true && this.cboForms.SelectedIndex == 0)
                {
                    return;
                }

                // The definition is built before any dialog opens, so a FunctionalException from
                // it is shown before the user picks a file.
                FormularioDef _formDef = this._viewModel.GetFormDefinition();

                // The dialog returns false when the user cancels, and then nothing happens.
                Boolean? dialogRes = this._saveDialog.ShowDialog();
                if (dialogRes.Value)
                {

                    // Declining the confirmation leaves the flag unset and the busy indicator off.
                    if (MessageBox.Show(StringLibraryHelper.GetString("vwDiseñarFormularioView|msgDescargaCodigoFuente"),
                                        StringLibraryHelper.GetString("vwDiseñarFormularioView|msgTituloVentanaEmergenteConfirmacion"),
                                        MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    {
                        return;
                    }

                    // Set before GuardarForm so that the save completion takes the download path.
                    this._esOrigenEventoDescargarCodigo = true;
                    this.BusyIndicator1.BusyContent = StringLibraryHelper.GetString("vwDiseñarFormularioView|msgDescargando");
                    this.BusyIndicator1.IsBusy = true;
                    // Saves the definition built before the dialogs, not one taken afterwards.
                    this._viewModel.GuardarForm(_formDef, false, false);
                }
            }
            catch (FunctionalException fex)
            {
                this.BusyIndicator1.IsBusy = false;
                MessageBox.Show(fex.Message,
                                StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"),
                                MessageBoxButton.OK);

            }
            catch
            {
                this.BusyIndicator1.IsBusy = false;
                throw;
            }
        }

        /// <summary>
        /// Continues the load chain once the project control is ready. On failure it only clears
        /// the busy indicator.
        /// </summary>
        private void uC_DatosProyecto_CargarUserControlCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (e.NewValue)
            {
                // Reading .Value requires the project control to hold an id whenever it reports
                // success.
                this._viewModel.IdProyecto = this.uC_DatosProyecto._viewModel.IdProyecto.Value;
                this._viewModel.NombreProyecto = this.uC_DatosProyecto._viewModel.Nombre;

                // The completion handler is attached and the project id passed on before
                // CargarUserControl starts, so the process control finds both in place.
                this.uC_DatosProceso1.CargarUserControlCompleted += new RoutedPropertyChangedEventHandler<Boolean>(this.uC_DatosProceso1_CargarUserControlCompleted);
                this.uC_DatosProceso1._viewModel.IdProyecto = this.uC_DatosProyecto._viewModel.IdProyecto;
                App.IdProyecto = this.uC_DatosProyecto._viewModel.IdProyecto;
                this.uC_DatosProceso1.CargarUserControl();
            }
            else
            {
                this.BusyIndicator1.IsBusy = false;
            }
        }

        /// <summary>
        /// Last step of the load chain. It records the project and process ids, starts listening to
        /// the forms combo and requests the forms of the process and the attributes.
        /// </summary>
        private void uC_DatosProceso1_CargarUserControlCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (e.NewValue)
            {
                this._idProyecto = this.uC_DatosProceso1._viewModel.IdProyecto.Value;
                this._idProceso = this.uC_DatosProceso1._viewModel.IdProceso.Value;
                App.IdProceso = this._idProceso;
                // Attached only now, so selection changes made earlier while the view loads run no
                // handler.
                this.cboForms.SelectionChanged += new SelectionChangedEventHandler(cboForms_SelectionChanged);
                // Its result arrives in _viewModel_GetFormulariosCompleted, which selects the
                // first entry and so raises cboForms_SelectionChanged.
                this._viewModel.ObtenerFormulariosByIdProceso(_idProceso);
                this._viewModel.ObtenerAtributos();
                // The busy indicator is cleared right after the requests start; their results
                // arrive later.
                this.BusyIndicator1.IsBusy = false;
            }
            else
            {
                this.BusyIndicator1.IsBusy = false;
            }
        }

        /// <summary>
        /// Reacts to choosing a form. The grid is cleared first because the node it showed may be
        /// removed from the tree.
        /// </summary>
        void cboForms_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.propertyGrid.propertyGrid.SelectedObject = null;
            // In reuse mode, index 0 clears the tree. Outside reuse mode, index 0 leaves the tree
            // being designed untouched.
            if (this.cboForms.SelectedIndex == 0)
            {
                if (this.chkReusarForm.IsChecked == true)
                {
                    this._viewModel.NodoRoot.Items.Clear();
                    this.tvForm.UpdateLayout();
                    return;
                }
            }
            else
            {
                // Any other entry replaces the tree with the chosen form's definition.
                // FormularioDefinitionInitializedCompleted then syncs the checkboxes and expands
                // the tree.
                this._viewModel.NodoRoot.Items.Clear();
                this._viewModel.ObtenerDefinicionFormularioSelected();
            }
        }

        /// <summary>
        /// Finishes the design after confirmation by saving with flags (true, true). The completion
        /// then closes the page.
        /// </summary>
        private void btnAceptar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Esto es para el caso de apertura de una actividad que no tenga formulario:
                if (this.chkReusarForm.IsChecked == true && this.cboForms.SelectedIndex == 0)
                {
                    return;
                }

                // Built before the confirmation, so a FunctionalException from it is shown without
                // asking first.
                FormularioDef _formDef = this._viewModel.GetFormDefinition();

                if (MessageBox.Show(StringLibraryHelper.GetString("vwDiseñarFormularioView|msgFinalizarDiseñoActividad"),
                                    StringLibraryHelper.GetString("vwDiseñarFormularioView|msgTituloVentanaEmergenteConfirmacion"),
                                    MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                {
                    return;
                }

                this.BusyIndicator1.BusyContent = StringLibraryHelper.GetString("vwDiseñarFormularioView|msgGuardando");
                this.BusyIndicator1.IsBusy = true;
                this._viewModel.GuardarForm(_formDef, true, true);
            }
            catch (FunctionalException fex)
            {
                this.BusyIndicator1.IsBusy = false;
                MessageBox.Show(fex.Message,
                                StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"),
                                MessageBoxButton.OK);

            }
            catch
            {
                this.BusyIndicator1.IsBusy = false;
                throw;
            }
        }

        /// <summary>
        /// Receives the preview address requested by btnvistaPrevia_Click.
        /// </summary>
        private void _viewModel_GetUrlPReviweFormCompleted(object sender, RoutedPropertyChangedEventArgs<String> e)
        {
            this.BusyIndicator1.IsBusy = false;
            // A null or empty address only clears the busy indicator and leaves the view button in
            // its previous state.
            if (String.IsNullOrEmpty(e.NewValue)) return;

            this._urlVistaPrevia = e.NewValue;
            // A later request replaces the stored address, and the button stays enabled from then
            // on.
            this.btnVervistaPrevia.IsEnabled = true;

        }

        /// <summary>
        /// Requests a preview address from the view model; the busy text reuses the saving message.
        /// </summary>
        private void btnvistaPrevia_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.BusyIndicator1.BusyContent = StringLibraryHelper.GetString("vwDiseñarFormularioView|msgGuardando");
                this.BusyIndicator1.IsBusy = true;
                this._viewModel.ObtenerVistaPrevia();
            }
            catch (FunctionalException fex)
            {
                this.BusyIndicator1.IsBusy = false;
                MessageBox.Show(fex.Message,
                                StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"),
                                MessageBoxButton.OK);

            }
            catch
            {
                this.BusyIndicator1.IsBusy = false;
                throw;
            }
        }

        private void btnVervistaPrevia_Click(object sender, RoutedEventArgs e)
        {
            // Calls the JavaScript function showPreviewPopup on the host page with the stored
            // address, so that function must exist in the page.
            HtmlPage.Window.Invoke("showPreviewPopup", new object[] { this._urlVistaPrevia });
        }

        /// <summary>
        /// Builds the right-click menu for the selected node, with entries that follow the tree's
        /// nesting. A form node offers a section, a section offers a column, and a column offers
        /// the nine control kinds. Sections, columns and every other non-form type also offer move
        /// up, move down and delete.
        /// </summary>
        private void ShowPopup(Point pCurrentMousePosition)
        {
            // Any menu still referenced is closed and dropped, so only one exists at a time.
            if (this.popup != null)
            {
                this.popup.IsOpen = false;
                this.popup = null;
            }

            if (this.tvForm.SelectedItem != null)
            {
                FormularioItem selectedItem = (FormularioItem)this.tvForm.SelectedItem;
                switch (selectedItem.ControlType)
                {
                    // These labels are the same localized strings that txb_MouseLeftButtonUp
                    // compares against, so the displayed text also acts as the command; changing
                    // one side without the other breaks the menu.
                    case DiseñarFormulario_TipoControl.Formulario:
                        this.popup = this.CreateContextMenu(pCurrentMousePosition,
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|Seccion"));
                        break;
                    case DiseñarFormulario_TipoControl.Seccion:
                        this.popup = this.CreateContextMenu(pCurrentMousePosition,
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna"),
                                                            ITEMSEPARATOR,
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemArriba"),
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemAbajo"),
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|EliminarItemFormulario"));
                        break;
                    case DiseñarFormulario_TipoControl.Columna:
                        this.popup = this.CreateContextMenu(pCurrentMousePosition,
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|CajaTexto"),
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|Etiqueta"),
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|Grilla"),
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|Calendario"),
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlBusqueda"),
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlUploadFile"),
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegable"),
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegableMultiSeleccion"),
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|CheckBox"),
                                                            ITEMSEPARATOR,
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemArriba"),
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemAbajo"),
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|EliminarItemFormulario"));
                        break;
                    default:
                        this.popup = this.CreateContextMenu(pCurrentMousePosition,
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemArriba"),
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemAbajo"),
                                                            StringLibraryHelper.GetString("vwDiseñarFormularioView|EliminarItemFormulario"));
                        break;
                }
            }

            // StackPanel_MouseRightButtonUp calls this only when a node is selected, so a menu has
            // been built above.
            this.popup.IsOpen = true;
        }

        private void HidePopup()
        {
            // Closes the menu without discarding it; the next ShowPopup replaces it.
            this.popup.IsOpen = false;
        }

        /// <summary>
        /// The popup covers the whole plug-in area. A transparent canvas fills it to catch clicks
        /// outside the menu, and the item list sits on top at the mouse position.
        /// </summary>
        private Popup CreateContextMenu(Point pCurrentMousePosition, params String[] pContextMenuItems)
        {
            Popup _popup = new Popup();
            Grid _contextGrid = new Grid();
            Canvas _backGround = new Canvas();
            _popup.Child = _contextGrid;

            // A left click anywhere outside the list closes the menu.
            _backGround.MouseLeftButtonDown += new MouseButtonEventHandler((sender, e) =>
            {
                this.HidePopup();
            });
            // A right click outside the list is marked handled, which keeps the plug-in's own menu
            // away, and it closes this menu.
            _backGround.MouseRightButtonDown += new MouseButtonEventHandler((sender, e) =>
            {
                e.Handled = true;

                this.HidePopup();
            });
            // A transparent brush, unlike no brush at all, lets the canvas receive mouse clicks.
            _backGround.Background = new SolidColorBrush(Colors.Transparent);

            _contextGrid.Children.Add(_backGround);
            // Added after the canvas, so the list is drawn above it and gets clicks first.
            _contextGrid.Children.Add(this.CreateContextMenuItems(pCurrentMousePosition, pContextMenuItems));

            // Sized to the plug-in content's current size; the grid is not resized if the browser
            // changes size while the menu is open.
            _contextGrid.Width = Application.Current.Host.Content.ActualWidth;
            _contextGrid.Height = Application.Current.Host.Content.ActualHeight;
            _backGround.Width = _contextGrid.Width;
            _backGround.Height = _contextGrid.Height;

            ((Grid)_popup.Child).Margin = new Thickness(5, 0, 0, 0);

            return _popup;
        }

        /// <summary>
        /// Turns each label into a TextBlock wired to txb_MouseLeftButtonUp, and each ITEMSEPARATOR
        /// into a Separator, in the given order. For example, the section menu yields the column
        /// entry, a separator, then move up, move down and delete.
        /// </summary>
        private FrameworkElement CreateContextMenuItems(Point currentMousePosition, String[] pContextMenuItems)
        {
            ListBox _contextMenu = new ListBox();
            TextBlock _txb = null;

            foreach (String item in pContextMenuItems)
            {
                if (item != ITEMSEPARATOR)
                {
                    _txb = new TextBlock();
                    _txb.Text = item;
                    _txb.MouseLeftButtonUp += new MouseButtonEventHandler(txb_MouseLeftButtonUp);
                    _contextMenu.Items.Add(_txb);
                }
                else
                {
                    _contextMenu.Items.Add(new Separator());
                }
            }

            // Top-left alignment with a margin equal to the mouse point puts the list's corner at
            // the click, measured from LayoutRoot. The popup grid's 5-pixel left margin shifts it
            // slightly further right.
            Grid _itemsGrid = new Grid()
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(currentMousePosition.X, currentMousePosition.Y, 00, 00)
            };

            _itemsGrid.Children.Add(_contextMenu);

            return _itemsGrid;
        }

        /// <summary>
        /// Runs the chosen menu entry by comparing the clicked text with localized labels. Add
        /// entries create a properties object, wrap it in a FormularioItem of the matching type,
        /// append it to the selected node, select it and show it in the grid. Move entries shift
        /// the node within its parent, and every entry closes the menu at the end.
        /// </summary>
        private void txb_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Object _controlProperties;

            // The attachment entry uses SectionProperties as its properties object.
            if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|Adjunto"))
            {
                _controlProperties = new SectionProperties()
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|Adjunto")
                };

                FormularioItem _formularioItem = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Adjunto"),
                                                                                DiseñarFormulario_TipoControl.Adjunto,
                                                                                _controlProperties);

                ((FormularioItem)this.tvForm.SelectedItem).Items.Add(_formularioItem);
                // Selecting the new node makes later menu actions and label refreshes apply to it.
                this.tvForm.SelectItem(_formularioItem);

                if (_formularioItem != null)
                    this.propertyGrid.propertyGrid.SelectedObject = _formularioItem.ControlProperties;
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|Seccion"))
            {
                _controlProperties = new SectionProperties()
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|Seccion")
                };

                FormularioItem _formularioItem = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Seccion"),
                                                                                DiseñarFormulario_TipoControl.Seccion,
                                                                                _controlProperties);

                ((FormularioItem)this.tvForm.SelectedItem).Items.Add(_formularioItem);
                this.tvForm.SelectItem(_formularioItem);

                if (_formularioItem != null)
                    this.propertyGrid.propertyGrid.SelectedObject = _formularioItem.ControlProperties;
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna"))
            {
                _controlProperties = new ColumnProperties()
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna")
                };

                FormularioItem _formularioItem = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna"),
                                                                                DiseñarFormulario_TipoControl.Columna,
                                                                                _controlProperties);

                ((FormularioItem)this.tvForm.SelectedItem).Items.Add(_formularioItem);
                this.tvForm.SelectItem(_formularioItem);

                if (_formularioItem != null)
                    this.propertyGrid.propertyGrid.SelectedObject = _formularioItem.ControlProperties;
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|CajaTexto"))
            {
                // The sub-objects are created empty here rather than left null; the other control
                // kinds below follow the same pattern with their own sub-objects.
                _controlProperties = new TexboxProperties()
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|CajaTexto"),
                    Validaciones = new Validacion(),
                    OrigenDatos = new OrigenDeDatosTablaBE(),
                    AtributoCampo = new AtributoBE(),
                    ComentarioConfig = new ComentarioEntity()
                };

                FormularioItem _formularioItem = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|CajaTexto"),
                                                                                DiseñarFormulario_TipoControl.CajaTexto,
                                                                                _controlProperties);

                ((FormularioItem)this.tvForm.SelectedItem).Items.Add(_formularioItem);
                this.tvForm.SelectItem(_formularioItem);

                if (_formularioItem != null)
                    this.propertyGrid.propertyGrid.SelectedObject = _formularioItem.ControlProperties;
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|Etiqueta"))
            {
                _controlProperties = new LabelProperties()
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|Etiqueta")
                };

                FormularioItem _formularioItem = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Etiqueta"),
                                                                                DiseñarFormulario_TipoControl.Etiqueta,
                                                                                _controlProperties);

                ((FormularioItem)this.tvForm.SelectedItem).Items.Add(_formularioItem);
                this.tvForm.SelectItem(_formularioItem);

                if (_formularioItem != null)
                    this.propertyGrid.propertyGrid.SelectedObject = _formularioItem.ControlProperties;
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|Grilla"))
            {
                // Grid properties get no Descripcion, which matches CambiarNombreItemArbol leaving
                // grid labels unchanged.
                _controlProperties = new GridProperties()
                {                    
                    Configuracion = new GrillaConfigEntity(),
                    ComentarioConfig = new ComentarioEntity()
                };

                FormularioItem _formularioItem = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Grilla"),
                                                                                DiseñarFormulario_TipoControl.Grilla,
                                                                                _controlProperties);

                ((FormularioItem)this.tvForm.SelectedItem).Items.Add(_formularioItem);
                this.tvForm.SelectItem(_formularioItem);

                if (_formularioItem != null)
                    this.propertyGrid.propertyGrid.SelectedObject = _formularioItem.ControlProperties;
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|Calendario"))
            {
                _controlProperties = new CalendarProperties()
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|Calendario"),                                 
                    Validaciones = new Validacion(),
                    OrigenDatos = new OrigenDeDatosTablaBE(),
                    AtributoCampo = new AtributoBE(),
                    ComentarioConfig = new ComentarioEntity()
                };

                FormularioItem _formularioItem = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Calendario"),
                                                                                DiseñarFormulario_TipoControl.Calendario,
                                                                                _controlProperties);

                ((FormularioItem)this.tvForm.SelectedItem).Items.Add(_formularioItem);
                this.tvForm.SelectItem(_formularioItem);

                if (_formularioItem != null)
                    this.propertyGrid.propertyGrid.SelectedObject = _formularioItem.ControlProperties;
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegable"))
            {
                _controlProperties = new ComboProperties()
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegable"),
                    OrigenDatos = new OrigenDeDatosTablaBE(),
                    AtributoCampo = new AtributoBE(),
                    ConfiguracionLista = new ConfiguracionCombo(),
                    Validaciones = new Validacion(),
                    ComentarioConfig = new ComentarioEntity()
                };

                FormularioItem _formularioItem = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegable"),
                                                                                DiseñarFormulario_TipoControl.ListaDesplegable,
                                                                                _controlProperties);

                ((FormularioItem)this.tvForm.SelectedItem).Items.Add(_formularioItem);
                this.tvForm.SelectItem(_formularioItem);

                if (_formularioItem != null)
                    this.propertyGrid.propertyGrid.SelectedObject = _formularioItem.ControlProperties;
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegableMultiSeleccion"))
            {

                _controlProperties = new ComboMultiSelectProperties()
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegableMultiSeleccion"),
                    EntidadPrimaria = new OrigenDeDatosTablaBE(),
                    EntidadPrimariaClave = new AtributoBE(),
                    Destino = new DestinoDeDatosEntity(),
                    ConfiguracionLista = new ConfiguracionCombo(),
                    Validaciones = new Validacion(),
                    ComentarioConfig = new ComentarioEntity()
                };

                FormularioItem _formularioItem = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegableMultiSeleccion"),
                                                                                DiseñarFormulario_TipoControl.ListaDesplegableMultiSeleccion,
                                                                                _controlProperties);

                ((FormularioItem)this.tvForm.SelectedItem).Items.Add(_formularioItem);
                this.tvForm.SelectItem(_formularioItem);

                if (_formularioItem != null)
                    this.propertyGrid.propertyGrid.SelectedObject = _formularioItem.ControlProperties;
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|CheckBox"))
            {
                _controlProperties = new CheckBoxProperties()
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|CheckBox"),
                    OrigenDatos = new OrigenDeDatosTablaBE(),
                    AtributoCampo = new AtributoBE(),
                    ComentarioConfig = new ComentarioEntity()
                };

                FormularioItem _formularioItem = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|CheckBox"),
                                                                                DiseñarFormulario_TipoControl.CheckBox,
                                                                                _controlProperties);

                ((FormularioItem)this.tvForm.SelectedItem).Items.Add(_formularioItem);
                this.tvForm.SelectItem(_formularioItem);

                if (_formularioItem != null)
                    this.propertyGrid.propertyGrid.SelectedObject = _formularioItem.ControlProperties;
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlBusqueda"))
            {
                _controlProperties = new SearchProperties()
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlBusqueda"),
                    OrigenDatos = new OrigenDeDatosTablaBE(),
                    AtributoCampo = new AtributoBE(),
                    Configuracion = new BusquedaConfigEntity(),
                    Validaciones = new Validacion(),
                    ComentarioConfig = new ComentarioEntity()
                };

                FormularioItem _formularioItem = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlBusqueda"),
                                                                                DiseñarFormulario_TipoControl.ControlBusqueda,
                                                                                _controlProperties);

                ((FormularioItem)this.tvForm.SelectedItem).Items.Add(_formularioItem);
                this.tvForm.SelectItem(_formularioItem);

                if (_formularioItem != null)
                    this.propertyGrid.propertyGrid.SelectedObject = _formularioItem.ControlProperties;
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlUploadFile"))
            {
                _controlProperties = new UploadFileProperties()
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlUploadFile"),
                    OrigenDatos = new OrigenDeDatosTablaBE(),
                    AtributoCampo = new AtributoBE()
                };

                FormularioItem _formularioItem = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlUploadFile"),
                                                                                DiseñarFormulario_TipoControl.AdjuntoPorItem,
                                                                                _controlProperties);

                ((FormularioItem)this.tvForm.SelectedItem).Items.Add(_formularioItem);
                this.tvForm.SelectItem(_formularioItem);

                if (_formularioItem != null)
                    this.propertyGrid.propertyGrid.SelectedObject = _formularioItem.ControlProperties;
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|EliminarItemFormulario"))
            {
                // Removal happens only after OK; Cancel leaves the tree as it is.
                if (MessageBox.Show(StringLibraryHelper.GetString("vwDiseñarFormularioView|msgElimintarItem"),
                                    StringLibraryHelper.GetString("vwDiseñarFormularioView|msgTituloVentanaEmergenteConfirmacion"),
                                    MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    ((FormularioItem)this.tvForm.SelectedItem).Items.Remove((FormularioItem)this.tvForm.SelectedItem);
                    FormularioItem _parentFormItem = this.tvForm.GetParentItem(this.tvForm.SelectedItem) as FormularioItem;
                    if (_parentFormItem == null)
                    {
                        this.tvForm.ItemsSource = null;
                    }
                    _parentFormItem.Items.Remove((FormularioItem)this.tvForm.SelectedItem);
                }
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemArriba"))
            {
                // Moves the node one place up among its siblings. A node without a parent item is
                // not moved.
                FormularioItem selectedItem = this.tvForm.SelectedItem as FormularioItem;
                FormularioItem parentFormItem = this.tvForm.GetParentItem(this.tvForm.SelectedItem) as FormularioItem;

                if (parentFormItem != null)
                {
                    int index = parentFormItem.Items.IndexOf(selectedItem);
                    // With index 2 the node is removed and reinserted at 1, while the first child,
                    // index 0, stays where it is.
                    if (index > 0)
                    {
                        parentFormItem.Items.RemoveAt(index);
                        parentFormItem.Items.Insert(index - 1, selectedItem);
                    }
                }
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemAbajo"))
            {
                // Moves the node one place down among its siblings, under the same parent rule.
                FormularioItem selectedItem = this.tvForm.SelectedItem as FormularioItem;
                FormularioItem parentFormItem = this.tvForm.GetParentItem(this.tvForm.SelectedItem) as FormularioItem;

                if (parentFormItem != null)
                {
                    int index = parentFormItem.Items.IndexOf(selectedItem);
                    // With three siblings, index 1 moves to 2, while the last child, index 2,
                    // fails this check and stays.
                    if (index < parentFormItem.Items.Count - 1)
                    {
                        parentFormItem.Items.RemoveAt(index);
                        parentFormItem.Items.Insert(index + 1, selectedItem);
                    }
                }
            }

            // Every entry closes the menu, whatever it did.
            this.HidePopup();
            // The selected container and its path are expanded so that a newly added child stays
            // visible. After a deletion nothing is selected, so there is no container.
            var selectedContainer = this.tvForm.GetSelectedContainer();
            // No selected container means there is nothing to expand.
            if (selectedContainer != null)
            {
                selectedContainer.IsExpanded = true;
            }
            this.tvForm.ExpandSelectedPath();
        }

        /// <summary>
        /// Sets bExistControlType to true when an item in pItems, or below it, has the given type.
        /// It never sets the flag to false, so the caller must start it at false.
        /// </summary>
        private void ExistControlType(List<FormularioItem> pItems, DiseñarFormulario_TipoControl pControlType, ref Boolean bExistControlType)
        {
            if (pItems != null)
            {
                foreach (FormularioItem item in pItems)
                {
                    // After a match the loop keeps scanning the remaining siblings.
                    if (item.ControlType == pControlType)
                    {
                        bExistControlType = true;
                    }
                    else
                    {
                        // The search descends only into the children of items of another type; the
                        // children of a matching item are not searched.
                        if (item.Items.Any<FormularioItem>())
                            ExistControlType(item.Items.ToList(), pControlType, ref bExistControlType);
                    }
                }
            }
        }

        private void CargarObjetosFormDef()
        {
            // The result comes back through the view model's events, not as a return value.
            this._viewModel.ObtenerFormDefinition();
        }
        #endregion

        #region IView Members

        public Boolean CambiosPendientes
        {
            // Part of IView: true until a save or cancel has completed and the page is about to
            // close.
            get { return this._hayCambiosPendientes; }
        }

        #endregion

        /// <summary>
        /// Opens the context menu at the pointer, measured relative to LayoutRoot, only when a tree
        /// node is selected.
        /// </summary>
        private void StackPanel_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.tvForm.SelectedItem != null)
            {
                Point currentMousePosition = e.GetPosition(this.LayoutRoot);
                this.ShowPopup(currentMousePosition);
            }
        }

        #region Propiedades

        /// <summary>
        /// Writes AdjuntoLabel on the form node, Items[0]; with an empty tree the change is
        /// ignored.
        /// </summary>
        private void chkAdjuntos_Checked(object sender, RoutedEventArgs e)
        {
            if (this._viewModel.NodoRoot.Items.Count > 0)
                this._viewModel.NodoRoot.Items[0].AdjuntoLabel = true;
        }

        private void chkAdjuntos_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this._viewModel.NodoRoot.Items.Count > 0)
                this._viewModel.NodoRoot.Items[0].AdjuntoLabel = false;
        }

        /// <summary>
        /// These handlers follow the same pattern for EvitaHacerActivityEnd and
        /// CompatibilidadMobile, and do nothing while the tree is empty.
        /// </summary>
        private void chkEvitaHacerActivityEnd_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this._viewModel.NodoRoot.Items.Count > 0)
                this._viewModel.NodoRoot.Items[0].EvitaHacerActivityEnd = false;
        }

        private void chkEvitaHacerActivityEnd_Checked(object sender, RoutedEventArgs e)
        {
            if (this._viewModel.NodoRoot.Items.Count > 0)
                this._viewModel.NodoRoot.Items[0].EvitaHacerActivityEnd = true;
        }

        private void chkCompatibilidadMobile_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this._viewModel.NodoRoot.Items.Count > 0)
                this._viewModel.NodoRoot.Items[0].CompatibilidadMobile = false;
        }

        private void chkCompatibilidadMobile_Checked(object sender, RoutedEventArgs e)
        {
            if (this._viewModel.NodoRoot.Items.Count > 0)
                this._viewModel.NodoRoot.Items[0].CompatibilidadMobile = true;
        }

        #endregion

        /// <summary>
        /// Shows an informational message only when the click leaves the box checked, not when it
        /// clears it.
        /// </summary>
        private void chkCompatibilidadMobile_Click(object sender, RoutedEventArgs e)
        {
            if (((CheckBox)e.OriginalSource).IsChecked == true)
            {
                MessageBox.Show(StringLibraryHelper.GetString("vwDiseñarFormularioView|msgCompatibilidadMobileBody"),
                                StringLibraryHelper.GetString("vwDiseñarFormularioView|msgCompatibilidadMobileTitle"),
                                MessageBoxButton.OK);
            }
        }


    }
}
