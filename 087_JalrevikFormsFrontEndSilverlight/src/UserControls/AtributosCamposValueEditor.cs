/*
 * Edits an AtributoBE property in a property grid by swapping between a text box that shows the
 * attribute's name and a combo box of attributes loaded through ControlesViewModel, both hosted in
 * one StackPanel. Focus on a writable property starts a load filtered by process, the current
 * value's origin table and the type flags taken from the property. The load-completed handler
 * picks a default or reports that no attributes exist, then switches to the combo. A new selection
 * is written back to Property.Value. Closing the combo and losing focus returns to the text box.
 */
namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
    using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// ValueEditor para seleccionar atributos
    /// </summary>
    public class AtributosCamposValueEditor : ValueEditorBase
    {

        /// <summary>
        /// Replaced from Property.Value on a "Value" change, from each combo selection, and by the
        /// load handler when it has no name.
        /// </summary>
        public AtributoBE currentValue;

        /// <summary>
        /// Set when the drop-down opens and cleared by ShowTextBox; while set, OnGotFocus does not
        /// reload, and a CanWrite change to false reverts to the text box.
        /// </summary>
        public bool showingCBO = false;

        /// <summary>
        /// The combo is added once; the text box is added by ShowTextBox and removed by
        /// ShowComboBox.
        /// </summary>
        private StackPanel pnl = null;

        protected TextBox txt = null;

        protected ComboBox cbo = null;

        protected ControlesViewModel _viewModel = null;

        protected bool _isOnlyDatetimeAttributes = false;

        protected bool _isOnlyStringAttributes = false;

        protected bool _isOnlyBitAttributes = false;

        /// <summary>
        /// Taken from the current value on each load and passed as a filter.
        /// </summary>
        private int? _idOrigenTabla = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="label"></param>
        /// <param name="property"></param>
        public AtributosCamposValueEditor(PropertyGridLabel label, PropertyItem property)
            : base(label, property)
        {
            //Determinar si es tipo DateTime
            _isOnlyDatetimeAttributes = property.IsTypeDateTime.HasValue && property.IsTypeDateTime.Value;

            //Determinar si es tipo string
            _isOnlyStringAttributes = property.IsString.HasValue && property.IsString.Value;

            //Determinar si es tipo bit
            _isOnlyBitAttributes = property.IsBitProperty.HasValue && property.IsBitProperty.Value;
                
            // Becomes the DataContext so the combo's binding to "Atributos" resolves against it;
            // the completion handler is attached before any load can start.
            _viewModel = new ControlesViewModel();
            DataContext = _viewModel;
            _viewModel.GetAtributosCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_GetAtributosCompleted);

            // A null value leaves the editor without a text box, because ShowTextBox returns
            // early.
            currentValue = (AtributoBE)property.Value;
            property.PropertyChanged += new PropertyChangedEventHandler(property_PropertyChanged);
            property.ValueError += new EventHandler<ExceptionEventArgs>(property_ValueError);

            // InitializeCombo must run first, because it creates pnl, which ShowTextBox adds the
            // text box to.
            this.InitializeCombo();
            ShowTextBox();
            this.Content = pnl;
 
        }

        void _viewModel_GetAtributosCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (cbo != null)
            {
                // Setting SelectedIndex raises cbo_SelectionChanged, which is attached at this
                // point, so the first item is also written to Property.Value.
                if (currentValue.msz_Nombre == null && cbo.Items.Count > 0)
                {
                    cbo.SelectedIndex = 0;
                    currentValue = (AtributoBE)cbo.SelectedItem;
                }
                //Si se reciben 0 atributos, escribir el mensaje de error y detener el proceso
                else if (cbo.Items.Count == 0)
                {
                    MessageBox.Show(Helper.StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|msgAtributosInexistentes"), Helper.StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia"), MessageBoxButton.OK);
                    this.OnNotDataFound(e);
                    return;
                }
            }
            ShowComboBox();
        }
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // Focus returning from the opened drop-down must not request the attributes again.
            if (showingCBO)
                return;

            base.OnGotFocus(e);

            // A read-only property never loads the list and keeps showing the text box.
            if (Property.CanWrite)
            {
                CargarCombo();
            }

        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            // Opening the drop-down moves focus away; returning here keeps the text from being
            // refreshed in the middle of a selection.
            if (cbo.IsDropDownOpen)
                return;
            this.RefreshControls();
            base.OnLostFocus(e);
        }

        public override void RefreshControls()
        {
            if (currentValue == null)
                return;
            // A text box discarded by ShowComboBox is recreated here but not added back to pnl.
            if (txt == null)
                this.InitializeTextbox();

            if (currentValue.msz_Nombre == null)
            {
                txt.Text = "Ninguno";
                return;
            }
            txt.Text = currentValue.msz_Nombre;
        }

        public void LimpiarControles()
        {
            if (txt != null)
                txt.Text = "Ninguno";
        }

        private void InitializeCombo()
        {
            cbo = new ComboBox();
            cbo.Visibility = System.Windows.Visibility.Collapsed;
            cbo.Margin = new Thickness(0);
            cbo.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cbo.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            cbo.DropDownOpened += new EventHandler(cbo_DropDownOpened);
            cbo.LostFocus += new RoutedEventHandler(cbo_LostFocus);
            cbo.SelectionChanged += new SelectionChangedEventHandler(cbo_SelectionChanged);
            pnl = new StackPanel();
            pnl.Children.Add(cbo);
            // Items show msz_Nombre and use mi_IdAtributo as the selected value, while ItemsSource
            // follows the view model's Atributos collection.
            cbo.DisplayMemberPath = "msz_Nombre";
            cbo.SelectedValuePath = "mi_IdAtributo";
            cbo.SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding() { Path = new PropertyPath("Atributos"), Mode = System.Windows.Data.BindingMode.TwoWay });
          
        }


        /// <summary>
        /// The current selection is always restored; the rest acts only while a text box exists.
        /// CargarCombo calls this and the load handler calls it again, but the switch to the combo
        /// happens once.
        /// </summary>
        private void ShowComboBox()
        {
            // Detached while the selection is restored, so matching the current value does not
            // write it back or raise OnPropertyChange.
            cbo.SelectionChanged -= new SelectionChangedEventHandler(cbo_SelectionChanged);
            for (int i = 0; i < cbo.Items.Count; i++)
            {
                AtributoBE item = cbo.Items[i] as AtributoBE;
                // The first item that is equal, or has the same name, wins; a current value with a
                // null name matches an item whose name is also null.
                if (item.Equals(currentValue) || item.msz_Nombre == currentValue.msz_Nombre)
                {
                    cbo.SelectedIndex = i;
                    break;
                }
            }
            cbo.SelectionChanged += new SelectionChangedEventHandler(cbo_SelectionChanged);
            if (txt == null)
                return;

            cbo.Visibility = System.Windows.Visibility.Visible;
            // Opens the list and focuses it so the user can pick at once; setting txt to null
            // marks combo mode for RefreshControls, LimpiarControles and later calls.
            cbo.IsDropDownOpen = true;
            cbo.Focus();
            txt.Visibility = Visibility.Collapsed;           
            pnl.Children.Remove(txt);
            txt = null;
        }

        private void CargarCombo()
        {
            if (currentValue == null) return;  

            _idOrigenTabla = currentValue.mi_IdOrigenDeDatosTabla;

            // App.IdProceso must have a value. Results arrive later through GetAtributosCompleted.
            _viewModel.ObtenerAtributos(App.IdProceso.Value, _idOrigenTabla, _isOnlyDatetimeAttributes, _isOnlyStringAttributes, _isOnlyBitAttributes);

            ShowComboBox();
        }

        private void ShowTextBox()
        {
       
            if (currentValue == null)
                return;
            
            // A new text box is created on each call; the ToString text set there is overwritten
            // just below.
            this.InitializeTextbox();

     
            if (currentValue.msz_Nombre == null)
            {
                txt.Text = "Ninguno";
            }
            else
            {
                txt.Text =currentValue.msz_Nombre;
            }
            pnl.Children.Add(txt);
            // Clearing showingCBO lets the next focus reload the list.
            cbo.Visibility = Visibility.Collapsed;         
            showingCBO = false;
        }

        private void InitializeTextbox()
        {
            txt = new TextBox();
            txt.Height = 20;
            txt.BorderThickness = new Thickness(0);
            txt.Margin = new Thickness(0);
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            txt.Text = currentValue.ToString();
            // A gray foreground marks a read-only property.
            txt.Foreground = Property.CanWrite ? (Brush)new SolidColorBrush(Colors.Black) : (Brush)new SolidColorBrush(Colors.Gray);
        }

        /// <summary>
        /// Virtual hook that adds each item's string form to the combo's Items.
        /// </summary>
        protected virtual void LoadItems(IEnumerable<object> items)
        {
            foreach (var e in items)
                cbo.Items.Add(e.ToString());
        }

        private void property_ValueError(object sender, ExceptionEventArgs e)
        {     
            // Shows the message of the exception reported by the property.
            MessageBox.Show(e.EventException.Message);
        }

        private void property_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                currentValue = (AtributoBE)this.Property.Value;
                this.RefreshControls();
            }
            // If the property becomes read-only while the combo is in use, the editor falls back
            // to the text box.
            if (e.PropertyName == "CanWrite" && !Property.CanWrite && showingCBO)
            {
                ShowTextBox();
            }
        }

 
        void cbo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection leaves the value unchanged, but the drop-down is still closed.
            if (e.AddedItems.Count > 0)
            {
                currentValue = (AtributoBE)e.AddedItems[0];
                this.Property.Value = currentValue;
                this.OnPropertyChange(e);
            }
            cbo.IsDropDownOpen = false;
        }

        void cbo_DropDownOpened(object sender, EventArgs e)
        {
            showingCBO = true;
        }

        void cbo_LostFocus(object sender, RoutedEventArgs e)
        {
            // While the list is open, focus moving into it must not end combo mode.
            if (cbo.IsDropDownOpen)
                return;

            // Keeps the last selected attribute as current before switching back to the text box.
            if (cbo.SelectedItem != null)
                currentValue = (AtributoBE)cbo.SelectedItem;
            ShowTextBox();
        }
    }
}
