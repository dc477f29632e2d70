/*
 * Dialog for editing one conditional-visibility rule: a yes/no choice and, for yes, a parent
 * section, a drop-down list within it and the value that makes the target visible. The caller sets
 * ControlVisibilityDependency and VisibilidadConfigSelected before showing it. On Loaded a new
 * view model gets the dependency collection and becomes DataContext, both combos are bound to it,
 * sections are requested and the existing rule is preselected. Picking a section asks the view
 * model for that section's lists. OK closes with DialogResult true only after VerificarDatos
 * passes, and GetVisibilidadSelected then builds the result from the current selections.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using MVVMValidationSilverlight;
using MVVMValidationSilverlight.Commands;
using MVVMValidationSilverlight.Validation;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using Jalrevik.Forms.FrontEnd.Helper;
using System.Windows.Data;

namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls
{
    public partial class UC_VisibilidadCondicionada : ChildWindow
    {
        /// <summary>
        /// Replaced in ChildWindow_Loaded, so the instance from the constructor is not the one the
        /// bindings use.
        /// </summary>
        private VisibilidadCondicionadaViewModel _viewModel;
        /// <summary>
        /// The rule being edited; null means no rule, and the dialog then opens with NO checked.
        /// </summary>
        private Visibilidad _visibilidadConfigSelected;

        /// <summary>
        /// Handed to the view model on Loaded, so it must be assigned before the window loads.
        /// </summary>
        public ObservableCollection<Seccion> ControlVisibilityDependency { get; set; }

        public UC_VisibilidadCondicionada()
        {
            InitializeComponent();
            _viewModel = new VisibilidadCondicionadaViewModel();
        }

        public Visibilidad VisibilidadConfigSelected
        {
            get
            {
                return _visibilidadConfigSelected;
            }
            set
            {
                _visibilidadConfigSelected = value;
            }
        }

        public Visibilidad GetVisibilidadSelected()
        {
            // NO checked yields null, meaning no conditional visibility.
            if (rbtNO.IsChecked.Value)
            {
                return null;
            }
            // The single | evaluates both indexes; a missing selection in either combo also yields
            // null, e.g. section 0 with list -1.
            if(cmbSecciones.SelectedIndex < 0 | cmbComboBoxes.SelectedIndex < 0) 
            {
                return null;
            }

            // Keys and names are copied from the selected SeccionesDef and ComboBoxesDef items;
            // the list key is read from KeyComboBox, not from the IdComboBox value path.
            return new Visibilidad()
            {
                keySeccionPadre = ((VisibilidadCondicionadaViewModel.SeccionesDef)cmbSecciones.SelectedItem).IdSeccion,
                NombreSeccionPadre = ((VisibilidadCondicionadaViewModel.SeccionesDef)cmbSecciones.SelectedItem).NombreSeccion,
                keyListaDesplegablePadre = ((VisibilidadCondicionadaViewModel.ComboBoxesDef)cmbComboBoxes.SelectedItem).KeyComboBox,
                NombreListaDesplegable = ((VisibilidadCondicionadaViewModel.ComboBoxesDef)cmbComboBoxes.SelectedItem).NombreComboBox,
                ValorVisible = txtValorVisible.Text
            };
        }

        #region Eventos

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Keeps the window open when validation fails; VerificarDatos has already shown the
            // warning.
            if (!VerificarDatos())
            {
                return;
            }
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closing with false tells the caller to ignore GetVisibilidadSelected.
            this.DialogResult = false;
        }

        #endregion Eventos

        #region Eventos Controles

        private void cmbSecciones_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedValue is the chosen item's IdSeccion, per the value path set in
            // InicializarComboSecciones. A cleared selection is skipped, and the list combo keeps
            // its current items.
            if (cmbSecciones.SelectedValue != null)
            {
                _viewModel.ObtenerComboBox(cmbSecciones.SelectedValue.ToString());
            }
        }

        #endregion Eventos Controles

        #region Metodos Privados

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel = new VisibilidadCondicionadaViewModel();

            // Assigned before ObtenerSecciones is called, so the view model already has the
            // dependency collection at that point.
            _viewModel.ControlVisibilityDependency = ControlVisibilityDependency;
            
            DataContext = _viewModel;
            
            // Bindings are created in code after DataContext is set: Secciones one-way, ComboBoxes
            // two-way.
            InicializarComboSecciones();
            InicializarCargarComboComboBoxes();

            _viewModel.ObtenerSecciones();
            // Preselection runs right after sections are requested and can only pick entries
            // already present in each combo's Items.
            CagarValoresExistentes();
        }

        private void _viewModel_GetOrigenDatosCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            CagarValoresExistentes();
        }

        //Combos
        private void InicializarComboSecciones()
        {
            // This handler also fires when CagarValoresExistentes sets SelectedIndex, which loads
            // the lists of the restored section.
            cmbSecciones.SelectionChanged += new SelectionChangedEventHandler(cmbSecciones_SelectionChanged);
            cmbSecciones.DisplayMemberPath = "NombreSeccion";
            cmbSecciones.SelectedValuePath = "IdSeccion";
            cmbSecciones.SetBinding(ComboBox.ItemsSourceProperty, new Binding("Secciones") { Mode = BindingMode.OneWay });
        }

        private void InicializarCargarComboComboBoxes()
        {
            cmbComboBoxes.DisplayMemberPath = "NombreComboBox";
            cmbComboBoxes.SelectedValuePath = "IdComboBox";
            cmbComboBoxes.SetBinding(ComboBox.ItemsSourceProperty, new Binding("ComboBoxes") { Mode = BindingMode.TwoWay });
        }

        //Verificar
        public bool VerificarDatos()
        {
            // Pushes the list selection to its bound source before the checks read the combos.
            cmbComboBoxes.GetBindingExpression(ComboBox.SelectedItemProperty).UpdateSource();

            string titulo = StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia");
            // With SI checked, a section and a list must both be selected, then a non-blank
            // visible value is required. Each failure shows its own warning and returns false.
            if (rbtSI.IsChecked.Value)
            {
                if (cmbSecciones.SelectedIndex < 0 | cmbComboBoxes.SelectedIndex < 0)
                {
                    MessageBox.Show(StringLibraryHelper.GetString("ucConditionalVisibility|msgErrorCampoRequerido"), titulo, MessageBoxButton.OK);
                    return false;
                }
            }
            if (rbtSI.IsChecked.Value && string.IsNullOrWhiteSpace(txtValorVisible.Text))
            {
                MessageBox.Show(StringLibraryHelper.GetString("ucConditionalVisibility|msgErrorValorRequerido"), titulo, MessageBoxButton.OK);
                return false;
            }
            return true;
        }

        private void CagarValoresExistentes()
        {
            // With no existing rule, checking NO collapses the fields through rbtNO_Checked and
            // nothing else is preselected.
            if (_visibilidadConfigSelected == null)
            {
                rbtNO.IsChecked = true;
                return;
            }
            else
            {
                rbtSI.IsChecked = true;
            }

            //seccion
            VisibilidadCondicionadaViewModel.SeccionesDef seccion = new  VisibilidadCondicionadaViewModel.SeccionesDef();
            seccion.IdSeccion = _visibilidadConfigSelected.keySeccionPadre;
            seccion.NombreSeccion = _visibilidadConfigSelected.NombreSeccionPadre;

            // Matches by IdSeccion; if no item matches, the combo keeps its selection, but the
            // view model still receives the section built above.
            for (int i = 0; i < cmbSecciones.Items.Count; i++)
            {
                if ((cmbSecciones.Items[i] as VisibilidadCondicionadaViewModel.SeccionesDef).IdSeccion == seccion.IdSeccion)
                {
                    cmbSecciones.SelectedIndex = i;
                    break;
                }
            }
            _viewModel.SeccionSelected = seccion;


            //Cboxs
            VisibilidadCondicionadaViewModel.ComboBoxesDef cbboxs = new VisibilidadCondicionadaViewModel.ComboBoxesDef();
            // IdComboBox on this object is filled from the list key, the same value
            // GetVisibilidadSelected reads back as KeyComboBox.
            cbboxs.IdComboBox = _visibilidadConfigSelected.keyListaDesplegablePadre;
            cbboxs.NombreComboBox = _visibilidadConfigSelected.NombreListaDesplegable;

            for (int i = 0; i < cmbComboBoxes.Items.Count; i++)
            {
                // Comparison is by KeyComboBox, the same field GetVisibilidadSelected reads from
                // the selected item.
                if ((cmbComboBoxes.Items[i] as VisibilidadCondicionadaViewModel.ComboBoxesDef).KeyComboBox == _visibilidadConfigSelected.keyListaDesplegablePadre)
                {
                    cmbComboBoxes.SelectedIndex = i;
                    break;
                }
            }
            // Set even when no list item matched, so the view model holds the saved list
            // regardless of what the combo shows.
            _viewModel.ComboBoxSelected = cbboxs;

            //Ultimo valor visible
            _viewModel.ValorSelected = _visibilidadConfigSelected.ValorVisible;
        }

        #endregion Metodos Privados

        private void rbtSI_Checked(object sender, RoutedEventArgs e)
        {
            // Shows the section, list and value fields; rbtNO_Checked collapses the same six
            // controls.
            lblSeccion.Visibility = Visibility.Visible;
            lblLista.Visibility = Visibility.Visible;
            lblValor.Visibility = Visibility.Visible;
            cmbSecciones.Visibility= Visibility.Visible;
            cmbComboBoxes.Visibility = Visibility.Visible;
            txtValorVisible.Visibility = Visibility.Visible;
        }

        private void rbtNO_Checked(object sender, RoutedEventArgs e)
        {
            lblSeccion.Visibility = Visibility.Collapsed;
            lblLista.Visibility = Visibility.Collapsed;
            lblValor.Visibility = Visibility.Collapsed;
            cmbSecciones.Visibility = Visibility.Collapsed;
            cmbComboBoxes.Visibility = Visibility.Collapsed;
            txtValorVisible.Visibility = Visibility.Collapsed;
        }

    }
}
