/*
 * Drives a Silverlight screen where the user picks a finished project, then a process and one of
 * its forms, edits that form's control tree in a tree view with a property grid, and saves,
 * previews or downloads it. Nearly every action starts an asynchronous view-model call with the
 * busy indicator on, and the matching completed handler clears it or chains the next call. Save
 * completion reloads the process's forms, and the reload reselects a form, which loads its
 * definition into the tree. The flags _hayCambiosPendientes, _esOrigenEventoDescargarCodigo,
 * esGuardarSalir and _isNuevo carry intent from a button handler to these later completions.
 * Right-clicking a node opens a popup menu whose entries are matched by localized text to add,
 * move or delete nodes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.Enums;
using Jalrevik.Forms.FrontEnd.Silverlight.UserControls;

namespace Jalrevik.Forms.FrontEnd.Silverlight.Views
{
    public partial class RegenerarFrontEndView : UserControl, IView
    {
        /// <summary>
        /// Marker placed among the menu texts given to CreateContextMenu; CreateContextMenuItems
        /// turns it into a Separator instead of a clickable TextBlock, so it must never equal a
        /// localized menu entry.
        /// </summary>
        private const string ITEMSEPARATOR = "#ItemSeparator";
        /// <summary>
        /// The context menu currently shown; ShowPopup closes and replaces it, and HidePopup and
        /// the menu click handler close it again.
        /// </summary>
        Popup popup;

        /// <summary>
        /// Holds the form tree (NodoRoot), the project and form lists and every service call, and
        /// is also the DataContext of the control.
        /// </summary>
        private RegenerarFrontEndViewModel _viewModel;
        /// <summary>
        /// Created once so that the file chosen in btnDescargar_Click is still known when
        /// OnDownloadDeployCompleted writes the bytes after the asynchronous calls finish.
        /// </summary>
        private SaveFileDialog _saveDialog;

        /// <summary>
        /// Both ids are filled when the process user control finishes loading; _idProceso is reused
        /// after every save to reload the form list.
        /// </summary>
        private int _idProyecto;
        private int _idProceso;
        /// <summary>
        /// Set only by the download button before it saves; SaveFormularioCompleted then chains
        /// into DownloadDeploy instead of ending the busy state, and OnDownloadDeployCompleted
        /// resets it.
        /// </summary>
        private bool _esOrigenEventoDescargarCodigo;
        /// <summary>
        /// Dirty flag read through CambiosPendientes. Set by clicking a tree node, confirming reuse
        /// or toggling attachments; cleared after loads, saves, cancels and confirmed switches. The
        /// cancel, add-form and combo handlers ask for confirmation only while it is true.
        /// </summary>
        private bool _hayCambiosPendientes;

        /// <summary>
        /// Filled by the preview completion and handed to the host page's JavaScript by
        /// btnVervistaPrevia_Click.
        /// </summary>
        private string _urlVistaPrevia;
        /// <summary>
        /// True between btnAgregarForm_Click and the next form-list reload, which then selects the
        /// last entry and clears it.
        /// </summary>
        private bool _isNuevo;
        /// <summary>
        /// Set true by save-and-exit and false by plain save; SaveFormularioCompleted replaces the
        /// whole content with the Processed result only while it is true.
        /// </summary>
        private bool esGuardarSalir;
        /// <summary>
        /// Makes chkReusarForm_Unchecked ignore exactly one event: the one raised when
        /// chkReusarForm_Checked unticks the box after the user cancels.
        /// </summary>
        private bool bIgnoreChecked = false;

        /// <summary>
        /// Wires the tree, property grid and view-model events before any view-model call starts,
        /// so no completion is missed, then asks for the finished projects. Editing buttons stay
        /// disabled until a project and a form are chosen.
        /// </summary>
        public RegenerarFrontEndView()
        {
            InitializeComponent();
            // Hides the titles of the two embedded data user controls.
            this.uC_DatosProyecto.esOcultarTitulo = true;
            this.uC_DatosProceso1.esOcultarTitulo = true;
            // Stays busy until _viewModel_GetAllProyectosCompleted delivers the project list.
            this.BusyIndicator1.IsBusy = true;
            //cargar eventos.
            this.tvForm.MouseRightButtonDown += new MouseButtonEventHandler(tvForm_MouseRightButtonDown);
            // Right-button-down is marked handled in its handler so that right-button-up is raised
            // and the custom menu, not the plugin's built-in one, appears.
            this.tvForm.MouseRightButtonUp += new MouseButtonEventHandler(tvForm_MouseRightButtonUp);
            // A left click loads the clicked node's properties into the grid.
            this.tvForm.MouseLeftButtonUp += new MouseButtonEventHandler(tvForm_MouseLeftButtonUp);
            // Losing focus and changing a description both refresh the selected node's label
            // through CambiarNombreItemArbol.
            this.propertyGrid.LostFocus += new RoutedEventHandler(propertyGrid_LostFocus);
            this.propertyGrid.propertyGrid.OnDescripcionChange += new RoutedPropertyChangedEventHandler<bool>(propertyGrid_OnDescripcionChange);

            _viewModel = new RegenerarFrontEndViewModel();
            // Each completion below continues a flow started by a button or combo handler; the
            // handlers further down explain which flag picks the next step.
            _viewModel.GetFormulariosCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_GetFormulariosCompleted);
            _viewModel.DownloadDeployCompleted += new RoutedEventHandler(OnDownloadDeployCompleted);
            _viewModel.SaveFormularioCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_SaveFormularioCompleted);
            _viewModel.GetActividadCompleted += new RoutedPropertyChangedEventHandler<ActividadBE>(_viewModel_GetActividadCompleted);
            _viewModel.ActivityCancelCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_ActivityCancelCompleted);
            _viewModel.FormularioDefinitionInitializedCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_FormularioDefinitionInitializedCompleted);
            _viewModel.GetUrlPReviweFormCompleted += new RoutedPropertyChangedEventHandler<string>(_viewModel_GetUrlPReviweFormCompleted);
            _viewModel.GetAllProyectosCompleted += new RoutedPropertyChangedEventHandler<ObservableCollection<ProyectoBE>>(_viewModel_GetAllProyectosCompleted);
            _viewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_viewModel_PropertyChanged);
            // Set after the handlers are attached so bindings read a fully wired view model.
            this.DataContext = _viewModel;

            // The tree shows the children of NodoRoot; the form node itself is Items[0], which the
            // checkbox handlers and the definition completion read.
            tvForm.ItemsSource = _viewModel.NodoRoot.Items;
            // The two checkboxes are also synced by hand: FormularioDefinitionInitializedCompleted
            // copies the flags in, and the Checked/Unchecked handlers write them back.
            chkEvitaHacerActivityEnd.SetBinding(CheckBox.IsCheckedProperty, new Binding("_viewModel.NodoRoot.Items[0].EvitaHacerActivityEnd"));
            chkCompatibilidadMobile.SetBinding(CheckBox.IsCheckedProperty, new Binding("_viewModel.NodoRoot.Items[0].CompatibilidadMobile"));
            this.btnVervistaPrevia.IsEnabled = false;
            _saveDialog = new SaveFileDialog();
            // The filter is "<localized description>|*.zip", so the save dialog offers only .zip
            // files.
            _saveDialog.Filter = string.Format("{0}|*.zip", StringLibraryHelper.GetString("vwDiseñarFormularioView|saveDialogFilter"));
            // When the process control finishes loading, the form list for that process is
            // requested.
            this.uC_DatosProceso1.CargarUserControlCompleted += new RoutedPropertyChangedEventHandler<bool>(uC_DatosProceso1_CargarUserControlCompleted);
            // The three combo handlers are detached and reattached elsewhere around programmatic
            // selection changes so a revert or reset does not run them again.
            cboForms.SelectionChanged += new SelectionChangedEventHandler(cboForms_SelectionChanged);
            this.cboReusarForms.SelectionChanged += cboReusarForms_SelectionChanged;
            this.cmbProyectos.SelectionChanged += cboProyectos_SelectionChanged;

            // Adding a form is allowed only after a project is picked in
            // cboProyectos_SelectionChanged.
            btnAgregarForm.IsEnabled = false;
            // Asynchronous; the list arrives in _viewModel_GetAllProyectosCompleted, which also
            // ends the busy state set above.
            _viewModel.CargarProyectosFinalizados();
            btnGuardarForm.IsEnabled = false;
            btnDescargar.IsEnabled = false;
            btnvistaPrevia.IsEnabled = false;
            // The reuse checkbox ignores clicks until a real form is selected in
            // cboForms_SelectionChanged.
            this.chkReusarForm.IsHitTestVisible = false;
        }

        /// <summary>
        /// Runs once the view model has built a form definition: it copies the form node's two
        /// flags into the checkboxes, expands the whole tree and clears the dirty flag, because
        /// loading is not an edit. Items[0] must exist when this fires.
        /// </summary>
        void _viewModel_FormularioDefinitionInitializedCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            chkEvitaHacerActivityEnd.IsChecked = _viewModel.NodoRoot.Items[0].EvitaHacerActivityEnd;
            chkCompatibilidadMobile.IsChecked = _viewModel.NodoRoot.Items[0].CompatibilidadMobile;

            ExpandirTreeView();
            _hayCambiosPendientes = false;
        }

        /// <summary>
        /// Stores the finished projects for the project combo and ends the busy state set in the
        /// constructor.
        /// </summary>
        void _viewModel_GetAllProyectosCompleted(object sender, RoutedPropertyChangedEventArgs<ObservableCollection<ProyectoBE>> e)
        {
            _viewModel.Proyectos=e.NewValue;
            BusyIndicator1.IsBusy = false;
        }

        /// <summary>
        /// After the view model reports the activity as cancelled, the whole control content is
        /// swapped for the Canceled result view.
        /// </summary>
        void _viewModel_ActivityCancelCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            BusyIndicator1.IsBusy = false;
            _hayCambiosPendientes = false;
            this.Content = new TransaccionResultado(TransactionResults.Canceled);
        }

        /// <summary>
        /// Keeps the tree label in step with a description typed in the property grid.
        /// </summary>
        void propertyGrid_OnDescripcionChange(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            CambiarNombreItemArbol();
        }

        private void _viewModel_GetActividadCompleted(object sender, RoutedPropertyChangedEventArgs<ActividadBE> e)
        {
            bool esNuevo = !e.NewValue.mi_IdFormulario.HasValue;
        }

        /// <summary>
        /// Decides what follows a save. Download flag set: DownloadDeploy runs and busy stays on
        /// until OnDownloadDeployCompleted. Otherwise busy ends. Save-and-exit replaces the content
        /// with the Processed result. In every case the process's forms are reloaded, so
        /// GetFormulariosCompleted reselects one; after btnAgregarForm_Click that is the newly
        /// saved form.
        /// </summary>
        void _viewModel_SaveFormularioCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (this._esOrigenEventoDescargarCodigo)
            {
                _viewModel.DownloadDeploy();
            }
            else
                BusyIndicator1.IsBusy = false;

            // Whatever the path, the saved definition matches the tree again.
            _hayCambiosPendientes = false;
            if (esGuardarSalir)
            {
                BusyIndicator1.IsBusy = false;
                _hayCambiosPendientes = false;
                this.Content = new TransaccionResultado(TransactionResults.Processed);
                
            }

            // Reloading the list is what drives the reselection logic in
            // _viewModel_GetFormulariosCompleted.
            _viewModel.ObtenerFormulariosByIdProceso(_idProceso);
        }

        /// <summary>
        /// Picks the combo entry after a reload, and the selection change then loads that form's
        /// definition. New form: the last entry, e.g. with 3 entries SelectedIndex becomes 2. Else
        /// the view model's IdFormularioOriginal if it has one. Else the first entry.
        /// </summary>
        void _viewModel_GetFormulariosCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // _isNuevo is consumed here so later reloads fall back to the other rules.
            if (_isNuevo)
            {
                cboForms.SelectedIndex =  cboForms.Items.Count - 1;
                _isNuevo = false;
                return;
            }

            if (_viewModel.IdFormularioOriginal.HasValue)
            {
                // Selects by id through SelectedValue, so the position in the list does not
                // matter.
                cboForms.SelectedValue = _viewModel.IdFormularioOriginal;
                return;
            }

            cboForms.SelectedIndex = 0;
        }

        /// <summary>
        /// Second half of a download: writes the view model's Deploy bytes into the file picked
        /// earlier, tells the user, then ends busy and restores the default busy text for the next
        /// operation.
        /// </summary>
        private void OnDownloadDeployCompleted(object sender, RoutedEventArgs e)
        {
            // Cleared first so any later save finishes normally instead of starting another
            // download.
            _esOrigenEventoDescargarCodigo = false;

            // OpenFile works here because the dialog was confirmed during the button click that
            // started the download.
            using (var stream = _saveDialog.OpenFile())
            {
                stream.Write(_viewModel.Deploy, 0, _viewModel.Deploy.Length);
                stream.Close();
                MessageBox.Show(StringLibraryHelper.GetString("vwDiseñarFormularioView|msgDeployDescargadoDescripcion"), StringLibraryHelper.GetString("vwDiseñarFormularioView|msgDeployDescargadoTitulo"), MessageBoxButton.OK);
            }

            BusyIndicator1.IsBusy = false;
            BusyIndicator1.BusyContent = StringLibraryHelper.GetString("vwDiseñarFormularioView|msgEspere");
        }

        /// <summary>
        /// On load, sets the localized labels and gives keyboard focus to the Silverlight plugin in
        /// the host page.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ConfigurarPantalla();

            System.Windows.Browser.HtmlPage.Plugin.Focus();
        }


        /// <summary>
        /// Only these two labels are filled from the string library here.
        /// </summary>
        void ConfigurarPantalla()
        {
            lblProyecto.Text = StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|lblProyecto");
            lblFormulario.Text = StringLibraryHelper.GetString("vwRegenerarFrontEnd|lblFormulario");
        }

        void propertyGrid_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            CambiarNombreItemArbol();
        }

        /// <summary>
        /// Called after a definition loads so every node is visible at once.
        /// </summary>
        private void ExpandirTreeView()
        {
           this.tvForm.ExpandAll();
        }

        /// <summary>
        /// Rebuilds the selected node's label as "&lt;localized type&gt;: &lt;name&gt;". Names over
        /// 20 characters keep 17 and gain "...", so the label part is at most 20 long. The
        /// properties cast must match ControlType. Types not listed here leave the label unchanged.
        /// </summary>
        private void CambiarNombreItemArbol()
        {
            string etiqueta;
            string nombre;

            FormularioItem FormularioItemSelected =(FormularioItem)this.tvForm.SelectedItem;
            // Nothing is selected, e.g. right after the tree was cleared.
            if (FormularioItemSelected == null)
                return;

            switch (FormularioItemSelected.ControlType)
            {
                case (DiseñarFormulario_TipoControl.Formulario):
                    etiqueta = StringLibraryHelper.GetString("vwDiseñarFormularioView|Formulario");
                    // The form node shows its Name; every other type below shows its Descripcion.
                    nombre = ((FormularioProperties)FormularioItemSelected.ControlProperties).Name;
                    // Example: a 25-character name becomes its first 17 characters plus "...", 20
                    // characters in total; a 20-character name is kept whole.
                    if (nombre.Length > 20)
                    {
                        nombre = string.Format("{0}...", nombre.Substring(0, 17));
                    }

                    FormularioItemSelected.ControlLabel = string.Format("{0}: {1}", etiqueta, nombre);
                    break;

                case (DiseñarFormulario_TipoControl.Seccion):
                    etiqueta = StringLibraryHelper.GetString("vwDiseñarFormularioView|Seccion");
                    nombre = ((SectionProperties)FormularioItemSelected.ControlProperties).Descripcion;
                    if (nombre.Length > 20)
                    {
                        nombre = string.Format("{0}...", nombre.Substring(0, 17));
                    }

                    FormularioItemSelected.ControlLabel = string.Format("{0}: {1}", etiqueta, nombre);
                    break;

                case (DiseñarFormulario_TipoControl.Columna):
                    etiqueta = StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna");
                    nombre = ((ColumnProperties)FormularioItemSelected.ControlProperties).Descripcion;
                    if (nombre.Length > 20)
                    {
                        nombre = string.Format("{0}...", nombre.Substring(0, 17));
                    }

                    FormularioItemSelected.ControlLabel = string.Format("{0}: {1}", etiqueta, nombre);
                    break;

                case (DiseñarFormulario_TipoControl.CajaTexto):
                    etiqueta = StringLibraryHelper.GetString("vwDiseñarFormularioView|CajaTexto");
                    nombre = ((TexboxProperties)FormularioItemSelected.ControlProperties).Descripcion;
                    if (nombre.Length > 20)
                    {
                        nombre = string.Format("{0}...", nombre.Substring(0, 17));
                    }

                    FormularioItemSelected.ControlLabel = string.Format("{0}: {1}", etiqueta, nombre);
                    break;

                case (DiseñarFormulario_TipoControl.Etiqueta):
                    etiqueta = StringLibraryHelper.GetString("vwDiseñarFormularioView|Etiqueta");
                    nombre = ((LabelProperties)FormularioItemSelected.ControlProperties).Descripcion;
                    if (nombre.Length > 20)
                    {
                        nombre = string.Format("{0}...", nombre.Substring(0, 17));
                    }

                    FormularioItemSelected.ControlLabel = string.Format("{0}: {1}", etiqueta, nombre);
                    break;

                case (DiseñarFormulario_TipoControl.Calendario):
                    etiqueta = StringLibraryHelper.GetString("vwDiseñarFormularioView|Calendario");
                    nombre = ((CalendarProperties)FormularioItemSelected.ControlProperties).Descripcion;
                    if (nombre.Length > 20)
                    {
                        nombre = string.Format("{0}...", nombre.Substring(0, 17));
                    }

                    FormularioItemSelected.ControlLabel = string.Format("{0}: {1}", etiqueta, nombre);
                    break;

                // This branch reads the localized text only and leaves the grid node's label as it
                // is.
                case DiseñarFormulario_TipoControl.Grilla:
                    etiqueta = StringLibraryHelper.GetString("vwDiseñarFormularioView|Grilla");
                    break;

                case (DiseñarFormulario_TipoControl.ControlBusqueda):
                    etiqueta = StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlBusqueda");
                    nombre = ((SearchProperties)FormularioItemSelected.ControlProperties).Descripcion;
                    if (nombre.Length > 20)
                    {
                        nombre = string.Format("{0}...", nombre.Substring(0, 17));
                    }

                    FormularioItemSelected.ControlLabel = string.Format("{0}: {1}", etiqueta, nombre);
                    break;

                case (DiseñarFormulario_TipoControl.AdjuntoPorItem):
                    etiqueta = StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlUploadFile");
                    nombre = ((UploadFileProperties)FormularioItemSelected.ControlProperties).Descripcion;
                    if (nombre.Length > 20)
                    {
                        nombre = string.Format("{0}...", nombre.Substring(0, 17));
                    }

                    FormularioItemSelected.ControlLabel = string.Format("{0}: {1}", etiqueta, nombre);
                    break;

                case DiseñarFormulario_TipoControl.ListaDesplegable:
                    etiqueta = StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegable");
                    nombre = ((ComboProperties)FormularioItemSelected.ControlProperties).Descripcion;
                    if (nombre.Length > 20)
                    {
                        nombre = string.Format("{0}...", nombre.Substring(0, 17));
                    }

                    FormularioItemSelected.ControlLabel = string.Format("{0}: {1}", etiqueta, nombre);
                    break;

                case DiseñarFormulario_TipoControl.ListaDesplegableMultiSeleccion:
                    etiqueta = StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegableMultiSeleccion");
                    nombre = ((ComboMultiSelectProperties)FormularioItemSelected.ControlProperties).Descripcion;
                    if (nombre.Length > 20)
                    {
                        nombre = string.Format("{0}...", nombre.Substring(0, 17));
                    }

                    FormularioItemSelected.ControlLabel = string.Format("{0}: {1}", etiqueta, nombre);
                    break;

                case DiseñarFormulario_TipoControl.CheckBox:
                    etiqueta = StringLibraryHelper.GetString("vwDiseñarFormularioView|CheckBox");
                    nombre = ((CheckBoxProperties)FormularioItemSelected.ControlProperties).Descripcion;
                    if (nombre.Length > 20)
                    {
                        nombre = string.Format("{0}...", nombre.Substring(0, 17));
                    }

                    FormularioItemSelected.ControlLabel = string.Format("{0}: {1}", etiqueta, nombre);
                    break;
            }
        }

        /// <summary>
        /// On a left click, prepares the property grid for the selected node. It reads a KEY Guid
        /// by reflection when the properties type has one and passes it to ObtenerComboBoxTodos
        /// twice: false for the visibility-dependency list, true for the formulas list. Then it
        /// shows the node's properties and marks the form dirty.
        /// </summary>
        void tvForm_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            var selecteItem = (FormularioItem)tvForm.SelectedItem;
            if (selecteItem != null)
            {
                // Guid.Empty stays when the properties object lacks a KEY property.
                Guid key = Guid.Empty;
                if (selecteItem.ControlProperties != null && selecteItem.ControlProperties.GetType().GetProperty("KEY") != null)
                   key = (Guid)selecteItem.ControlProperties.GetType().GetProperty("KEY").GetValue(selecteItem.ControlProperties, null);
                // Exact type match; a subclass would take the else branch.
                if (selecteItem.ControlProperties.GetType() == typeof(ComboMultiSelectProperties))
                {
                    // Multi-select lists get no visibility-dependency list, the same as when one
                    // is created in txb_MouseLeftButtonUp.
                    this.propertyGrid.propertyGrid.ControlVisibilityDependency = null;
                }
                else
                {
                    this.propertyGrid.propertyGrid.ControlVisibilityDependency = _viewModel.ObtenerComboBoxTodos(false, key);
                }
                this.propertyGrid.propertyGrid.ControlFormulas = _viewModel.ObtenerComboBoxTodos(true, key);
                // The grid edits the node's own properties object.
                this.propertyGrid.propertyGrid.SelectedObject = selecteItem.ControlProperties;
                // Edits in the grid are not tracked one by one, so any node click counts as a
                // pending change.
                _hayCambiosPendientes = true;
            }
        }

        /// <summary>
        /// Empty on purpose: the menu is opened by StackPanel_MouseRightButtonUp, and this
        /// subscription only exists alongside the handled down event.
        /// </summary>
        void tvForm_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Marking the event handled hides the plugin's built-in right-click menu and lets
        /// right-button-up events be raised.
        /// </summary>
        void tvForm_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Disables the reuse combo when the user unticks reuse, unless this event came from the
        /// Cancel revert in chkReusarForm_Checked.
        /// </summary>
        private void chkReusarForm_Unchecked(object sender, RoutedEventArgs e)
        {
            if (bIgnoreChecked)
            {
                // Reset so only that single programmatic untick is ignored.
                bIgnoreChecked = false;
                return;
            }
            cboReusarForms.IsEnabled = false;
        }

        /// <summary>
        /// Asks before reusing another form. On Cancel the flag is set before unticking so the
        /// Unchecked handler returns early. On OK the reuse combo is enabled and moved to its first
        /// entry, which runs cboReusarForms_SelectionChanged if the selection changes.
        /// </summary>
        private void chkReusarForm_Checked(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result2 = MessageBox.Show(StringLibraryHelper.GetString("vwDiseñarFormularioView|msgReutilizarForm"), StringLibraryHelper.GetString("vwDiseñarFormularioView|msgReutilizarFormTitle"), MessageBoxButton.OKCancel);
            if (result2 == MessageBoxResult.Cancel)
            {
                bIgnoreChecked = true;
                chkReusarForm.IsChecked = false;
                return;
            }

            cboReusarForms.IsEnabled = true;
            cboReusarForms.SelectedIndex = 0;
            // Reuse changes the form content, so it counts as a pending edit.
            _hayCambiosPendientes = true;
        }

        /// <summary>
        /// Enables the property grid and subscribes the tree's right-button handlers.
        /// </summary>
        private void chkModificarForm_Checked(object sender, RoutedEventArgs e)
        {
            propertyGrid.IsEnabled = true;
            this.tvForm.MouseRightButtonDown += new MouseButtonEventHandler(tvForm_MouseRightButtonDown);
            this.tvForm.MouseRightButtonUp += new MouseButtonEventHandler(tvForm_MouseRightButtonUp);

        }

        /// <summary>
        /// Disables the form combo, moves it to its first entry when there is one, and empties the
        /// tree.
        /// </summary>
        private void chkModificarForm_Unchecked(object sender, RoutedEventArgs e)
        {
            cboForms.IsEnabled = false;
            propertyGrid.IsEnabled = true;
            this.tvForm.MouseRightButtonDown += new MouseButtonEventHandler(tvForm_MouseRightButtonDown);
            this.tvForm.MouseRightButtonUp += new MouseButtonEventHandler(tvForm_MouseRightButtonUp);
            // Moving to index 0 runs cboForms_SelectionChanged, which takes its first-entry path.
            if (cboForms.Items.Count > 0) cboForms.SelectedIndex = 0;
            _viewModel.NodoRoot.Items.Clear();
            // Forces the tree to drop the removed containers now.
            tvForm.UpdateLayout();
          

        }

        /// <summary>
        /// Saves the current definition with both flags true; the outcome arrives in
        /// _viewModel_SaveFormularioCompleted. A FunctionalException from building or saving is
        /// shown as a warning; any other exception ends busy and is rethrown.
        /// </summary>
        private void btnGuardar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                BusyIndicator1.BusyContent = StringLibraryHelper.GetString("vwDiseñarFormularioView|msgGuardando");
                BusyIndicator1.IsBusy = true;
                // GetFormDefinition runs inside the try so its FunctionalException is reported the
                // same way.
                _viewModel.GuardarForm(_viewModel.GetFormDefinition(),true,true);
            }
            catch (FunctionalException functEx)
            {
                BusyIndicator1.IsBusy = false;
                MessageBox.Show(functEx.Message, StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
            }
            catch
            {
                BusyIndicator1.IsBusy = false;
                throw;
            }
        }

        /// <summary>
        /// Asks for confirmation only while there are pending changes, then swaps the content for
        /// the Canceled result without calling the view model.
        /// </summary>
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            // Cancel in the confirmation keeps the user on the screen with edits intact.
            if (CambiosPendientes)
                if (MessageBox.Show(StringLibraryHelper.GetString("vwRegenerarFrontEnd|msgFinalizarEdicion"),
                    StringLibraryHelper.GetString("vwRegenerarFrontEnd|msgTituloVentanaEmergenteConfirmacion"),
                    MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    return;
            _hayCambiosPendientes = false;
            this.Content = new TransaccionResultado(TransactionResults.Canceled);
        }

        /// <summary>
        /// Keeps the tree no taller than its grid row.
        /// </summary>
        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            tvForm.MaxHeight = e.NewSize.Height;
        }

        /// <summary>
        /// Downloads the generated code. With a definition: pick file, confirm, then save first
        /// with the download flag set, so SaveFormularioCompleted starts DownloadDeploy. Without
        /// one: pick file and download directly. The dialog is shown here, inside the click,
        /// because Silverlight only opens a save dialog from user-initiated events.
        /// </summary>
        private void btnDescargar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                FormularioDef fd = _viewModel.GetFormDefinition();
                if (fd != null)
                {
                    // ShowDialog returns true only when the user chose a file.
                    if (_saveDialog.ShowDialog().Value)
                    {
                        if (MessageBox.Show(StringLibraryHelper.GetString("vwDiseñarFormularioView|msgDescargaCodigoFuente"),
                            StringLibraryHelper.GetString("vwDiseñarFormularioView|msgTituloVentanaEmergenteConfirmacion"),
                            MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                            return;
                        BusyIndicator1.BusyContent = StringLibraryHelper.GetString("vwDiseñarFormularioView|msgDescargando");
                        BusyIndicator1.IsBusy = true;
                        // Read by _viewModel_SaveFormularioCompleted to chain the download after
                        // this save.
                        _esOrigenEventoDescargarCodigo = true;
                        _viewModel.GuardarForm(fd, true,false);
                    }
                }
                else
                {
                    if (_saveDialog.ShowDialog().Value)
                    {
                        BusyIndicator1.BusyContent = StringLibraryHelper.GetString("vwDiseñarFormularioView|msgDescargando");
                        BusyIndicator1.IsBusy = true;
                        // No save is needed here; OnDownloadDeployCompleted writes the result.
                        _viewModel.DownloadDeploy();
                    }
                }
            }
            catch (FunctionalException functEx)
            {
                BusyIndicator1.IsBusy = false;
                MessageBox.Show(functEx.Message, StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
            }
            catch
            {
                BusyIndicator1.IsBusy = false;
                throw;
            }
        }

        /// <summary>
        /// After the project control loads successfully, copies its id and name to the view model
        /// and App and loads the process control for that project. On failure only busy ends.
        /// </summary>
        void uC_DatosProyecto_CargarUserControlCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (e.NewValue)
            {
                // Value requires the control to have a project id when it reports success.
                _viewModel.IdProyecto = uC_DatosProyecto._viewModel.IdProyecto.Value;
                _viewModel.NombreProyecto = uC_DatosProyecto._viewModel.Nombre;
                this.uC_DatosProceso1.CargarUserControlCompleted += new RoutedPropertyChangedEventHandler<bool>(this.uC_DatosProceso1_CargarUserControlCompleted);
                uC_DatosProceso1._viewModel.IdProyecto = uC_DatosProyecto._viewModel.IdProyecto;
                App.IdProyecto = uC_DatosProyecto._viewModel.IdProyecto;
                // Completion arrives in uC_DatosProceso1_CargarUserControlCompleted.
                uC_DatosProceso1.CargarUserControl();
                return;
            }
            else
                BusyIndicator1.IsBusy = false;
        }

        /// <summary>
        /// After the process control loads, records project and process ids (both must have values
        /// on success), publishes the process id through App, requests the forms and attributes,
        /// and enables the form combo.
        /// </summary>
        void uC_DatosProceso1_CargarUserControlCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (e.NewValue)
            {
                _idProyecto = uC_DatosProceso1._viewModel.IdProyecto.Value;
                _idProceso = uC_DatosProceso1._viewModel.IdProceso.Value;
                App.IdProceso = _idProceso;
                // The form list reply is handled in _viewModel_GetFormulariosCompleted, which
                // selects an entry.
                _viewModel.ObtenerFormulariosByIdProceso(_idProceso);
                cboForms.IsEnabled = true;
                _viewModel.ObtenerAtributos();
                BusyIndicator1.IsBusy = false;
                return;
            }
            else
                BusyIndicator1.IsBusy = false;
        }

        /// <summary>
        /// Switches the edited form. If there are pending changes and the user cancels, the
        /// previous selection is restored from IdFormSelected. Otherwise the tree, grid and reuse
        /// box are reset. The first entry loads through the reuse path with editing disabled; any
        /// other entry gets a reuse list without itself and its own definition with editing
        /// enabled.
        /// </summary>
        void cboForms_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Download is allowed as soon as any entry is picked.
            btnDescargar.IsEnabled = true;

            cboForms.IsDropDownOpen = false;

            if (CambiosPendientes)
            {
                if (MessageBox.Show(StringLibraryHelper.GetString("vwRegenerarFrontEnd|msgFinalizarEdicionFormulario"),
                    StringLibraryHelper.GetString("vwRegenerarFrontEnd|msgTituloVentanaEmergenteConfirmacion"),
                    MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                {
                    // Detached so restoring the old value does not run this handler and prompt
                    // again.
                    cboForms.SelectionChanged -= new SelectionChangedEventHandler(cboForms_SelectionChanged);
                    cboForms.SelectedValue = _viewModel.IdFormSelected;
                    cboForms.SelectionChanged += new SelectionChangedEventHandler(cboForms_SelectionChanged);
                    return;
                }
            }
            _hayCambiosPendientes = false;
            // SelectedValue is null when nothing is selected, giving a null id.
            _viewModel.IdFormSelected = (int?)cboForms.SelectedValue;
            _viewModel.NodoRoot.Items.Clear();
            tvForm.UpdateLayout();
            // Clears the grid so it does not edit a node from the previous form.
            propertyGrid.propertyGrid.SelectedObject = null;
            // Unticking may run chkReusarForm_Unchecked, which disables the reuse combo.
            chkReusarForm.IsChecked = false;
            // The first entry is handled apart: save, preview and reuse stay off.
            if (cboForms.SelectedIndex == 0)
            {
                _viewModel.ObtenerDefinicionFormularioReutilizarSelected();
                propertyGrid.propertyGrid.SelectedObject = null;
                btnGuardarForm.IsEnabled = false;
                btnvistaPrevia.IsEnabled = false;
                this.chkReusarForm.IsHitTestVisible = false;
            }
            else
            {
                if (_viewModel.FormularioSelected != null)
                {
                    // Example: forms with ids 4, 7 and 9 and form 7 selected give a reuse list of
                    // 4 and 9.
                    ObservableCollection<FormularioBE> _formularios = new ObservableCollection<FormularioBE>();
                    foreach (FormularioBE item in _viewModel.Formularios)
                    {
                        if (!(item.mi_IdFormulario == _viewModel.FormularioSelected.mi_IdFormulario))
                            _formularios.Add(item);
                    }
                    _viewModel.FormulariosReutilizar = _formularios;
                    
                    // Detached so resetting the reuse combo does not clear the tree and load a
                    // reuse definition right before the selected form loads.
                    cboReusarForms.SelectionChanged -= cboReusarForms_SelectionChanged;
                    cboReusarForms.SelectedIndex = 0; 
                    cboReusarForms.SelectionChanged += cboReusarForms_SelectionChanged;
                  
                }
                else
                {
                    _viewModel.FormulariosReutilizar = null;
                  
                }

                // Loads the chosen form's definition; the tree is filled when
                // FormularioDefinitionInitializedCompleted fires.
                _viewModel.ObtenerDefinicionFormularioSelected();
                btnGuardarForm.IsEnabled = true;
                btnvistaPrevia.IsEnabled = true;
                this.chkReusarForm.IsHitTestVisible = true;
            }
        }

        /// <summary>
        /// Loads the form chosen for reuse: empties the tree and grid and requests the reuse
        /// definition; when the first entry is chosen with reuse ticked, the selected form's own
        /// definition is requested as well.
        /// </summary>
        void cboReusarForms_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.NodoRoot.Items.Clear();
            tvForm.UpdateLayout();
            _viewModel.ObtenerDefinicionFormularioReutilizarSelected();
            propertyGrid.propertyGrid.SelectedObject = null;
            if (cboReusarForms.SelectedIndex == 0)
            {
                if (chkReusarForm.IsChecked == true)
                    _viewModel.ObtenerDefinicionFormularioSelected();
            }
        }

        /// <summary>
        /// Finishes the design: the definition is built before the question so a
        /// FunctionalException appears before the user confirms; it is then saved with both flags
        /// true.
        /// </summary>
        private void btnAceptar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                FormularioDef fd = _viewModel.GetFormDefinition();

                if (MessageBox.Show(StringLibraryHelper.GetString("vwDiseñarFormularioView|msgFinalizarDiseñoActividad"),
                    StringLibraryHelper.GetString("vwDiseñarFormularioView|msgTituloVentanaEmergenteConfirmacion"),
                    MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    return;
                BusyIndicator1.BusyContent = StringLibraryHelper.GetString("vwDiseñarFormularioView|msgGuardando");
                BusyIndicator1.IsBusy = true;
                _viewModel.GuardarForm(fd, true,true);
            }
            catch (FunctionalException functEx)
            {
                BusyIndicator1.IsBusy = false;
                MessageBox.Show(functEx.Message, StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
            }
            catch
            {
                BusyIndicator1.IsBusy = false;
                throw;
            }
        }

        /// <summary>
        /// Receives the preview URL. Busy always ends; a null or empty URL leaves the view button
        /// as it was, disabled from the constructor or still on an earlier URL.
        /// </summary>
        void _viewModel_GetUrlPReviweFormCompleted(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            BusyIndicator1.IsBusy = false;
            if (string.IsNullOrEmpty(e.NewValue))
                return;

            _urlVistaPrevia = e.NewValue;
            btnVervistaPrevia.IsEnabled = true;
        }

        /// <summary>
        /// Creates a new form: after confirming pending changes, it clears the lists and tree,
        /// forgets the original and selected form, has the view model build default items named
        /// "Nuevo form" and saves them. The save completion reloads the forms and, because _isNuevo
        /// is set, the last entry is selected.
        /// </summary>
        private void btnAgregarForm_Click(object sender, RoutedEventArgs e)
        {
            if (CambiosPendientes)
                if (MessageBox.Show(StringLibraryHelper.GetString("vwRegenerarFrontEnd|msgFinalizarEdicionFormulario"),
                    StringLibraryHelper.GetString("vwRegenerarFrontEnd|msgTituloVentanaEmergenteConfirmacion"),
                    MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    return;
            _isNuevo = true;
            _hayCambiosPendientes = false;
            BusyIndicator1.IsBusy = true;
            // Cleared before saving so the reload fills the list afresh.
            _viewModel.Formularios.Clear();
            _viewModel.NodoRoot.Items.Clear();
            tvForm.UpdateLayout();
            _viewModel.IdFormularioOriginal = null;
            _viewModel.FormularioSelected = null;
           

            _viewModel.SetDefaultItems("Nuevo form");

          
            // Outside any try, so a FunctionalException from here is not caught in this handler.
            _viewModel.GuardarForm(_viewModel.GetFormDefinition(),true,false);
        }

        /// <summary>
        /// Saves and then leaves: esGuardarSalir makes the save completion show the Processed
        /// result.
        /// </summary>
        private void btnGuardarSalir_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                BusyIndicator1.IsBusy = true;
                // Releases the grid from the current node before the definition is read.
                propertyGrid.propertyGrid.SelectedObject = null;
                esGuardarSalir = true;
                _viewModel.GuardarForm(_viewModel.GetFormDefinition(), true, false);
            }
            catch (FunctionalException functEx)
            {
                BusyIndicator1.IsBusy = false;
                MessageBox.Show(functEx.Message, StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
            }
            catch
            {
                BusyIndicator1.IsBusy = false;
                throw;
            }
        }

        /// <summary>
        /// Saves and stays: the flag is reset in case an earlier save-and-exit set it, and the
        /// completion reloads and reselects the form.
        /// </summary>
        private void btnGuardarForm_Click(object sender, RoutedEventArgs e)
        {
              try
            {
                BusyIndicator1.IsBusy = true;

                propertyGrid.propertyGrid.SelectedObject = null;
                esGuardarSalir = false;
                _viewModel.GuardarForm(_viewModel.GetFormDefinition(), true, false);
            }
            catch (FunctionalException functEx)
            {
                BusyIndicator1.IsBusy = false;
                MessageBox.Show(functEx.Message, StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
            }
            catch
            {
                BusyIndicator1.IsBusy = false;
                throw;
            }
        }

        /// <summary>
        /// Requests a preview URL; the reply arrives in _viewModel_GetUrlPReviweFormCompleted,
        /// which enables the view button.
        /// </summary>
        private void btnvistaPrevia_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                BusyIndicator1.BusyContent = StringLibraryHelper.GetString("vwDiseñarFormularioView|msgGuardando");
                BusyIndicator1.IsBusy = true;
                _viewModel.ObtenerVistaPrevia();
            }
            catch (FunctionalException functEx)
            {
                BusyIndicator1.IsBusy = false;
                MessageBox.Show(functEx.Message, StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
            }
            catch
            {
                BusyIndicator1.IsBusy = false;
                throw;
            }
        }
        /// <summary>
        /// Calls the host page's global JavaScript function showPreviewPopup with the URL, so the
        /// page must define it.
        /// </summary>
        private void btnVervistaPrevia_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Browser.HtmlPage.Window.Invoke("showPreviewPopup", _urlVistaPrevia);
        }

        #region ContextMenu

        /// <summary>
        /// Closes any open menu and builds a new one for the selected node type. Form: add section.
        /// Section: add column, separator, move up, move down, delete. Column: nine control types,
        /// separator, move and delete. Any other type: move and delete. The form node offers no
        /// move or delete.
        /// </summary>
        void ShowPopup(System.Windows.Point pCurrentMousePosition)
        {
            if (popup != null)
            {
                popup.IsOpen = false;
                popup = null;
            }

            if (tvForm.SelectedItem != null)
            {
                switch (((FormularioItem)tvForm.SelectedItem).ControlType)
                {
                    case (DiseñarFormulario_TipoControl.Formulario):
                        popup = CreateContextMenu(pCurrentMousePosition, StringLibraryHelper.GetString("vwDiseñarFormularioView|Seccion"));
                        break;

                    case (DiseñarFormulario_TipoControl.Seccion):
                        popup = CreateContextMenu(pCurrentMousePosition,
                        StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna"),
                        ITEMSEPARATOR,
                        StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemArriba"),
                        StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemAbajo"),
                        StringLibraryHelper.GetString("vwDiseñarFormularioView|EliminarItemFormulario"));
                        break;

                    case (DiseñarFormulario_TipoControl.Columna):
                        popup = CreateContextMenu(pCurrentMousePosition,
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

                        StringLibraryHelper.GetString("vwDiseñarFormularioView|EliminarItemFormulario")

                        );
                        break;

                    default:
                        popup = CreateContextMenu(pCurrentMousePosition,
                        StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemArriba"),
                        StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemAbajo"),
                        StringLibraryHelper.GetString("vwDiseñarFormularioView|EliminarItemFormulario"));
                        break;
                }
            }
            popup.IsOpen = true;
        }

        void HidePopup()
        {
            popup.IsOpen = false;
        }

        /// <summary>
        /// Builds the popup as a host-sized layer: a transparent canvas behind the item list
        /// catches any click outside the list and closes the menu, and its right click is marked
        /// handled so the plugin menu stays hidden. The whole layer is shifted 5 pixels right.
        /// </summary>
        Popup CreateContextMenu(System.Windows.Point pCurrentMousePosition, params string[] pContextMenuItems)
        {
            Popup pop = new Popup();

            Grid LayoutRoot = new Grid();
            Canvas canvas = new Canvas();

            pop.Child = LayoutRoot;

            canvas.MouseLeftButtonDown += (sender, e) => { HidePopup(); };
            canvas.MouseRightButtonDown += (sender, e) =>
            {
                e.Handled = true;
                HidePopup();
            };

            // A transparent brush, not a null one, lets the canvas receive mouse clicks.
            canvas.Background = new SolidColorBrush(Colors.Transparent);
            LayoutRoot.Children.Add(canvas);
            LayoutRoot.Children.Add(CreateContextMenuItems(pCurrentMousePosition, pContextMenuItems));

            // Sized to the whole plugin area so clicks anywhere outside the list hit the canvas.
            LayoutRoot.Width = App.Current.Host.Content.ActualWidth;
            LayoutRoot.Height = App.Current.Host.Content.ActualHeight;
            canvas.Width = LayoutRoot.Width;
            canvas.Height = LayoutRoot.Height;

            ((Grid)pop.Child).Margin = new System.Windows.Thickness(5, 0, 0, 0);

            return pop;
        }

        /// <summary>
        /// Builds a ListBox with one TextBlock per entry and a Separator for each marker, placed by
        /// margin at the mouse position. Every TextBlock routes its click to txb_MouseLeftButtonUp,
        /// which identifies the command by its text.
        /// </summary>
        FrameworkElement CreateContextMenuItems(System.Windows.Point currentMousePosition, string[] pContextMenuItems)
        {
            Grid holder = new Grid();

            ListBox items = new ListBox();

            foreach (string itemText in pContextMenuItems)
            {
                if (itemText != ITEMSEPARATOR)
                {
                    TextBlock txb = new TextBlock();
                    txb.Text = itemText;
                    txb.MouseLeftButtonUp += new MouseButtonEventHandler(txb_MouseLeftButtonUp);
                    items.Items.Add(txb);
                }
                else
                {
                    items.Items.Add(new Separator());
                }
            }

            holder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            holder.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            // Left and top margins equal to the mouse coordinates put the list's corner under the
            // pointer.
            holder.Margin = new Thickness(currentMousePosition.X, currentMousePosition.Y, 0, 0);

            holder.Children.Add(items);

            return holder;
        }

        /// <summary>
        /// Runs the clicked menu command, identified by comparing its text with localized strings.
        /// Each add branch builds default properties, wraps them in a childless FormularioItem of
        /// the matching type, appends it to the selected node, selects it and shows it in the grid.
        /// Move branches reorder siblings. Afterwards the menu closes and the selection path
        /// expands.
        /// </summary>
        void txb_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            object def;

            if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|Adjunto"))
            {
                def = new SectionProperties
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|Adjunto")
                };
                // Added under the node that was selected when the menu opened; the new node then
                // becomes the selection.
                var item = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Adjunto"), DiseñarFormulario_TipoControl.Adjunto, def, new FormularioItem[] { });
                (((FormularioItem)tvForm.SelectedItem).Items).Add(item);
                tvForm.SelectItem(item);
                if (item != null)
                {
                    this.propertyGrid.propertyGrid.SelectedObject = item.ControlProperties;
                }
            }

            // The branches are separate if statements, so each text is checked against every
            // command.
            if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|Seccion"))
            {
                def = new SectionProperties
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|Seccion")
                };
                var item = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Seccion"), DiseñarFormulario_TipoControl.Seccion, def, new FormularioItem[] { });
                (((FormularioItem)tvForm.SelectedItem).Items).Add(item);
                tvForm.SelectItem(item);
                if (item != null)
                {
                    this.propertyGrid.propertyGrid.SelectedObject = item.ControlProperties;
                }
            }

            if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna"))
            {
                def = new ColumnProperties
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna")
                };
                var item = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna"), DiseñarFormulario_TipoControl.Columna, def, new FormularioItem[] { });
                (((FormularioItem)tvForm.SelectedItem).Items).Add(item);
                tvForm.SelectItem(item);
                if (item != null)
                {
                    this.propertyGrid.propertyGrid.SelectedObject = item.ControlProperties;
                }
            }

            if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|CajaTexto"))
            {
                // Nested objects start as new instances rather than null.
                def = new TexboxProperties
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|CajaTexto"),
                    Validaciones = new ServiceDispatcher.Validacion(),
                    OrigenDatos = new OrigenDeDatosTablaBE(),
                    AtributoCampo = new AtributoBE(),
                    ComentarioConfig = new ComentarioEntity()
                };
                var item = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|CajaTexto"), DiseñarFormulario_TipoControl.CajaTexto, def, new FormularioItem[] { });
                (((FormularioItem)tvForm.SelectedItem).Items).Add(item);
                tvForm.SelectItem(item);
                if (item != null)
                {
                    this.propertyGrid.propertyGrid.SelectedObject = item.ControlProperties;
                }
            }

            if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|Etiqueta"))
            {
                def = new LabelProperties
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|Etiqueta")
                };
                var item = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Etiqueta"), DiseñarFormulario_TipoControl.Etiqueta, def, new FormularioItem[] { });
                (((FormularioItem)tvForm.SelectedItem).Items).Add(item);
                tvForm.SelectItem(item);
                if (item != null)
                {
                    this.propertyGrid.propertyGrid.SelectedObject = item.ControlProperties;
                }
            }

            if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|Grilla"))
            {
                def = new GridProperties
                {
                    Configuracion=new GrillaConfigEntity(),
                    ComentarioConfig=new ComentarioEntity()
                };
                var item = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Grilla"), DiseñarFormulario_TipoControl.Grilla, def, new FormularioItem[] { });
                (((FormularioItem)tvForm.SelectedItem).Items).Add(item);
                tvForm.SelectItem(item);
                if (item != null)
                {
                    this.propertyGrid.propertyGrid.SelectedObject = item.ControlProperties;
                }
            }

            if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|Calendario"))
            {
                def = new CalendarProperties
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|Calendario"),
                    Validaciones = new ServiceDispatcher.Validacion(),
                    OrigenDatos = new OrigenDeDatosTablaBE(),
                    AtributoCampo = new AtributoBE(),
                    ComentarioConfig = new ComentarioEntity()
                };
                var item = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|Calendario"), DiseñarFormulario_TipoControl.Calendario, def, new FormularioItem[] { });
                (((FormularioItem)tvForm.SelectedItem).Items).Add(item);
                tvForm.SelectItem(item);
                if (item != null)
                {
                    this.propertyGrid.propertyGrid.SelectedObject = item.ControlProperties;
                }
            }

            if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegable"))
            {
                def = new ComboProperties
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegable"),
                    OrigenDatos = new OrigenDeDatosTablaBE(),
                    AtributoCampo = new AtributoBE(),
                    ConfiguracionLista = new ConfiguracionCombo(),
                    Validaciones = new Validacion(),
                    ComentarioConfig = new ComentarioEntity()
                };
                var item = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegable"), DiseñarFormulario_TipoControl.ListaDesplegable, def, new FormularioItem[] { });
                (((FormularioItem)tvForm.SelectedItem).Items).Add(item);
                tvForm.SelectItem(item);
                if (item != null)
                {
                    this.propertyGrid.propertyGrid.SelectedObject = item.ControlProperties;
                }
            }
            else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegableMultiSeleccion"))
            {
                // Part of an else-if chain with the plain list and checkbox branches.
                def = new ComboMultiSelectProperties
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegableMultiSeleccion"),
                    EntidadPrimaria = new OrigenDeDatosTablaBE(),
                    EntidadPrimariaClave = new AtributoBE(),
                    Destino = new Jalrevik.Forms.FrontEnd.Silverlight.UserControls.DestinoDeDatosEntity(),
                    ConfiguracionLista = new ConfiguracionCombo(),
                    Validaciones = new Validacion(),
                    ComentarioConfig = new ComentarioEntity()
                };
                var item = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegableMultiSeleccion"), DiseñarFormulario_TipoControl.ListaDesplegableMultiSeleccion, def, new FormularioItem[] { });
                (((FormularioItem)tvForm.SelectedItem).Items).Add(item);
                tvForm.SelectItem(item);
                if (item != null)
                {
                    // As in tvForm_MouseLeftButtonUp, multi-select lists get no
                    // visibility-dependency list.
                    this.propertyGrid.propertyGrid.ControlVisibilityDependency = null;
                    this.propertyGrid.propertyGrid.SelectedObject = item.ControlProperties;
                }
            } else if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|CheckBox"))
            {

                def = new CheckBoxProperties
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|CheckBox"),
                    OrigenDatos = new OrigenDeDatosTablaBE(),
                    AtributoCampo = new AtributoBE(),
                    ComentarioConfig = new ComentarioEntity()
                };
                var item = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|CheckBox"), DiseñarFormulario_TipoControl.CheckBox, def, new FormularioItem[] { });
                (((FormularioItem)tvForm.SelectedItem).Items).Add(item);
                tvForm.SelectItem(item);
                if (item != null)
                {
                    this.propertyGrid.propertyGrid.SelectedObject = item.ControlProperties;
                }
            }

            if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlBusqueda"))
            {
                def = new SearchProperties
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlBusqueda"),
                    OrigenDatos = new OrigenDeDatosTablaBE(),
                    AtributoCampo = new AtributoBE(),
                    Configuracion = new BusquedaConfigEntity(),
                    Validaciones = new ServiceDispatcher.Validacion(),
                    ComentarioConfig = new ComentarioEntity()
                };
                var item = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlBusqueda"), DiseñarFormulario_TipoControl.ControlBusqueda, def, new FormularioItem[] { });
                (((FormularioItem)tvForm.SelectedItem).Items).Add(item);
                tvForm.SelectItem(item);
                if (item != null)
                {
                    this.propertyGrid.propertyGrid.SelectedObject = item.ControlProperties;
                }

            }

            // Only one upload-file control is allowed in the whole tree: a duplicate closes the
            // menu, warns the user and returns before any node is added.
            if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlUploadFile"))
            {

                bool bExistControlType = false;
                // Searches from the tree's top items, so nodes anywhere in the form count.
                ExistControlType(this.tvForm.Items.OfType<FormularioItem>().ToList(), DiseñarFormulario_TipoControl.AdjuntoPorItem, ref bExistControlType);


                if (bExistControlType)
                {
                    this.HidePopup();
                    MessageBox.Show(StringLibraryHelper.GetString("vwDiseñarFormularioView|msgControlDuplicado"), StringLibraryHelper.GetString("vwDiseñarFormularioView|msgControlDuplicadoTitle"), MessageBoxButton.OK);
                    return;
                }

                def = new UploadFileProperties
                {
                    Descripcion = StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlUploadFile"),
                    OrigenDatos = new OrigenDeDatosTablaBE(),
                    AtributoCampo = new AtributoBE()
                };
                var item = new FormularioItem(StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlUploadFile"), DiseñarFormulario_TipoControl.AdjuntoPorItem, def, new FormularioItem[] { });
                (((FormularioItem)tvForm.SelectedItem).Items).Add(item);
                tvForm.SelectItem(item);
                if (item != null)
                {
                    this.propertyGrid.propertyGrid.SelectedObject = item.ControlProperties;
                }

            }

            // Deletion happens only after the user confirms.
            if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|EliminarItemFormulario"))
            {
                if (MessageBox.Show(StringLibraryHelper.GetString("vwDiseñarFormularioView|msgElimintarItem"), StringLibraryHelper.GetString("vwDiseñarFormularioView|msgTituloVentanaEmergenteConfirmacion"), MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    (((FormularioItem)tvForm.SelectedItem).Items).Remove((FormularioItem)tvForm.SelectedItem);
                    FormularioItem parentItem = tvForm.GetParentItem(tvForm.SelectedItem) as FormularioItem;
                    if (parentItem == null)
                    {
                        tvForm.ItemsSource = null;
                    }
                    parentItem.Items.Remove((FormularioItem)tvForm.SelectedItem);
                }
            }

            // Moves the node one place up among its siblings. Example: siblings A, B, C with C
            // selected (index 2) become A, C, B. The first sibling and nodes without a parent item
            // stay put.
            if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemArriba"))
            {
                FormularioItem selectedItem = tvForm.SelectedItem as FormularioItem;
                FormularioItem parentItem = tvForm.GetParentItem(tvForm.SelectedItem) as FormularioItem;
                if (parentItem != null)
                {
                    // IndexOf looks the node up in its parent's current order.
                    int index = parentItem.Items.IndexOf(selectedItem);
                    if (index > 0)
                    {
                        parentItem.Items.RemoveAt(index);
                        parentItem.Items.Insert(index - 1, selectedItem);
                    }
                }
            }

            // Moves the node one place down. Example: A, B, C with A selected become B, A, C; the
            // last sibling stays put.
            if (((TextBlock)sender).Text == StringLibraryHelper.GetString("vwDiseñarFormularioView|MoverItemAbajo"))
            {
                FormularioItem selectedItem = tvForm.SelectedItem as FormularioItem;
                FormularioItem parentItem = tvForm.GetParentItem(tvForm.SelectedItem) as FormularioItem;
                if (parentItem != null)
                {
                    int index = parentItem.Items.IndexOf(selectedItem);
                    if (index < parentItem.Items.Count - 1)
                    {
                        parentItem.Items.RemoveAt(index);
                        parentItem.Items.Insert(index + 1, selectedItem);
                    }
                }
            }
            // Every command, including ones that change nothing, closes the menu.
            HidePopup();
            // Expands the selected node so a child just added under it is visible.
            var selectedContainer = tvForm.GetSelectedContainer();
            if (selectedContainer != null)
            {
                selectedContainer.IsExpanded = true;
            }
            tvForm.ExpandSelectedPath();
            

        }


        /// <summary>
        /// Depth-first search of the tree for a node of the given type. It only ever sets the flag
        /// to true, so the caller must pass false; a null list means not found. Example: form,
        /// section, column, upload-file gives true found at the fourth level.
        /// </summary>
        private void ExistControlType(List<FormularioItem> pItems, DiseñarFormulario_TipoControl pControlType, ref bool bExistControlType)
        {
            if (pItems != null)
            {
                foreach (FormularioItem pItem in pItems)
                {
                    if (pItem.ControlType == pControlType)
                    {
                        bExistControlType = true;
                    }
                    else
                    {
                        // Children of a matching node are not searched, which does not change the
                        // result once the flag is true.
                        if (pItem.Items.Any())
                            ExistControlType(pItem.Items.ToList(), pControlType, ref bExistControlType);
                    }
                }
            }
        }

        #endregion ContextMenu

        /// <summary>
        /// Asks the view model for the form definition.
        /// </summary>
        private void CargarObjetosFormDef()
        {
            _viewModel.ObtenerFormDefinition();
        }

        /// <summary>
        /// Read by the cancel, add-form and combo handlers before they discard edits.
        /// </summary>
        public bool CambiosPendientes
        {
            get
            {
                return _hayCambiosPendientes;
            }
        }

        /// <summary>
        /// Opens the context menu only when a node is selected, at the mouse position taken
        /// relative to LayoutRoot.
        /// </summary>
        private void StackPanel_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (tvForm.SelectedItem != null)
            {
                var currentMousePosition = e.GetPosition(LayoutRoot);
                ShowPopup(currentMousePosition);
            }
        }

        /// <summary>
        /// Turns on the attachment label on the form node (Items[0]); pending changes are marked
        /// even when the tree is empty.
        /// </summary>
        private void chkAdjuntos_Checked(object sender, RoutedEventArgs e) {
            _hayCambiosPendientes = true;
            if (_viewModel.NodoRoot.Items.Count > 0) {
                _viewModel.NodoRoot.Items[0].AdjuntoLabel = true;
            }
        }

        /// <summary>
        /// Turns off the attachment label on the form node; the form is marked changed even with an
        /// empty tree.
        /// </summary>
        private void chkAdjuntos_Unchecked(object sender, RoutedEventArgs e) {
            _hayCambiosPendientes = true;
            if (_viewModel.NodoRoot.Items.Count > 0) {
                _viewModel.NodoRoot.Items[0].AdjuntoLabel = false;
            }
        }

        /// <summary>
        /// Switches project. If changes are pending and the user cancels, the previous project is
        /// restored by matching mi_IdProyecto. Otherwise both embedded controls are cleared, the
        /// chosen project's data is copied into the view model, App and project control, the
        /// process control is reloaded, the tree is emptied and adding forms is enabled.
        /// </summary>
        private void cboProyectos_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Closes the list before a confirmation box can appear.
            cmbProyectos.IsDropDownOpen = false;

            if (CambiosPendientes)
            {
                if (MessageBox.Show(StringLibraryHelper.GetString("vwRegenerarFrontEnd|msgFinalizarEdicionFormulario"),
                    StringLibraryHelper.GetString("vwRegenerarFrontEnd|msgTituloVentanaEmergenteConfirmacion"),
                    MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                {
                    // Detached so restoring the old project does not prompt again.
                    cmbProyectos.SelectionChanged -= cboProyectos_SelectionChanged;
                    // First requires the current project id to be in the list.
                    cmbProyectos.SelectedItem = _viewModel.Proyectos.First(x=>x.mi_IdProyecto == _viewModel.IdProyecto);
                    cmbProyectos.SelectionChanged += cboProyectos_SelectionChanged;
                    return;
                }
            }
            _hayCambiosPendientes = false;
            // Sets the view model's own busy state, not BusyIndicator1.
            _viewModel.IsBusy = true;
            this.uC_DatosProyecto.BorrarDatosProyecto();
            this.uC_DatosProceso1.BorrarDatosProceso();
            // The same id goes into both view models through a chained assignment.
            _viewModel.IdProyecto = this.uC_DatosProyecto._viewModel.IdProyecto = _viewModel.Proyecto.mi_IdProyecto;
            App.IdProyecto = _viewModel.IdProyecto;
            _viewModel.NombreProyecto = this.uC_DatosProyecto._viewModel.Nombre = _viewModel.Proyecto.msz_Nombre;
            this.uC_DatosProyecto._viewModel.Responsable = _viewModel.Proyecto.msz_Responsable;
            // The end date is copied only when the project has one.
            if (_viewModel.Proyecto.mdt_FechaFin.HasValue)
            {
                this.uC_DatosProyecto._viewModel.FechaFin = _viewModel.Proyecto.mdt_FechaFin;
            }
            this.uC_DatosProyecto._viewModel.FechaInicio = _viewModel.Proyecto.mdt_FechaInicio;
            this.uC_DatosProceso1._viewModel.IdProyecto = this.uC_DatosProyecto._viewModel.IdProyecto;
            // Its completion leads to uC_DatosProceso1_CargarUserControlCompleted, which loads the
            // forms for the new process.
            this.uC_DatosProceso1.CargarUserControl();
            _viewModel.NodoRoot.Items.Clear();
            tvForm.UpdateLayout();
            btnAgregarForm.IsEnabled = true;
        }

        /// <summary>
        /// Checks the changed property name case-insensitively and ignoring surrounding spaces; the
        /// PROYECTO branch takes no action.
        /// </summary>
        void _viewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender != null && e != null)
            {
                if (e.PropertyName.ToUpper().Trim() == "PROYECTO")
                {
                }

            }
        }

        /// <summary>
        /// Writes the checkbox state to the form node; with an empty tree nothing is stored.
        /// </summary>
        private void chkEvitaHacerActivityEnd_Unchecked(object sender, RoutedEventArgs e) {
            if (_viewModel.NodoRoot.Items.Count > 0) {
                _viewModel.NodoRoot.Items[0].EvitaHacerActivityEnd = false;
            }
        }

        /// <summary>
        /// Same as the unchecked case, storing true.
        /// </summary>
        private void chkEvitaHacerActivityEnd_Checked(object sender, RoutedEventArgs e) {
            if (_viewModel.NodoRoot.Items.Count > 0) {
                _viewModel.NodoRoot.Items[0].EvitaHacerActivityEnd = true;
            }
        }

        /// <summary>
        /// Writes the mobile flag to the form node when one exists.
        /// </summary>
        private void chkCompatibilidadMobile_Unchecked(object sender, RoutedEventArgs e) {
            if (_viewModel.NodoRoot.Items.Count > 0) {
                _viewModel.NodoRoot.Items[0].CompatibilidadMobile = false;
            }
        }

        /// <summary>
        /// Same as the unchecked case, storing true.
        /// </summary>
        private void chkCompatibilidadMobile_Checked(object sender, RoutedEventArgs e) {
            if (_viewModel.NodoRoot.Items.Count > 0) {
                _viewModel.NodoRoot.Items[0].CompatibilidadMobile = true;
            }
        }

        /// <summary>
        /// Click is raised by user clicks, not by setting IsChecked in code, so loading a
        /// definition does not show this notice.
        /// </summary>
        private void chkCompatibilidadMobile_Click(object sender, RoutedEventArgs e)
        {
            // The notice appears only when the user ticks the box, not when unticking it.
            if (((CheckBox)e.OriginalSource).IsChecked == true)
            {
                MessageBox.Show(StringLibraryHelper.GetString("vwDiseñarFormularioView|msgCompatibilidadMobileBody"), StringLibraryHelper.GetString("vwDiseñarFormularioView|msgCompatibilidadMobileTitle"), MessageBoxButton.OK);
            }
        }
    }
}
