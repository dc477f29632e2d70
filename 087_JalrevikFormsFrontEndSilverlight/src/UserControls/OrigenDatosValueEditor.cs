/*
 * Edits a property that holds an OrigenDeDatosTablaBE. It shows a text box with the table name and
 * swaps in a combo box when a writable editor gets focus. The constructor binds the combo to the
 * view model's Tablas list and requests the tables. When loading completes, the combo selects the
 * entry matching the current value. Picking an entry writes it to the property. Losing focus while
 * the dropdown is closed swaps back to the text box. currentValue, txt and showingCBO hold the
 * shared state: txt is null while the combo is showing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows;
using System.Windows.Media;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;


namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls {
    public class OrigenDatosValueEditor : ValueEditorBase {
        /// <summary>
        /// Holds the last value read from the property or picked in the combo. It is used to find
        /// the matching combo entry.
        /// </summary>
        public OrigenDeDatosTablaBE currentValue;
        /// <summary>
        /// Set when the dropdown opens and cleared by ShowTextBox. While it is set, OnGotFocus does
        /// nothing.
        /// </summary>
        private bool showingCBO = false;


        private StackPanel pnl;
        protected TextBox txt;
        protected ComboBox cbo;
        protected ControlesViewModel _viewModel;
        /// <summary>
        /// A new value is assigned for each instance at the end of the constructor.
        /// </summary>
        public Guid guid;

        public OrigenDatosValueEditor(PropertyGridLabel label, PropertyItem property)
            : base(label, property) {
            _viewModel = new ControlesViewModel();
            // The combo's binding to "Tablas" resolves against this view model.
            this.DataContext = _viewModel;
            // A null value passes this cast; any other type throws InvalidCastException.
            currentValue = (OrigenDeDatosTablaBE)property.Value;


            property.PropertyChanged += new PropertyChangedEventHandler(property_PropertyChanged);
            property.ValueError += new EventHandler<ExceptionEventArgs>(property_ValueError);

            // Subscribed before ObtenerTablas is called, so the completion is not missed.
            _viewModel.GetTablasCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_GetTablasCompleted);

            // The combo must exist before it is added to the panel and before ShowTextBox sets its
            // visibility.
            InitializeCombo();
            pnl = new StackPanel();
            pnl.Children.Add(cbo);


            // With a null value no text box is created, and the panel holds only the collapsed
            // combo.
            ShowTextBox();



            Content = pnl;

            _viewModel.ObtenerTablas(true, App.IdProyecto.Value, App.IdProceso.Value);
            guid = Guid.NewGuid();
        }

        protected override void OnGotFocus(RoutedEventArgs e) {
            if (showingCBO)
                return;
            base.OnGotFocus(e);

            // Read-only properties stay in the text box.
            if (Property.CanWrite) {
                ShowComboBox();
            }
        }

        protected override void OnLostFocus(RoutedEventArgs e) {
            // Focus moving into the open dropdown's popup does not count as leaving the editor.
            if (cbo.IsDropDownOpen)
                return;
                        
            base.OnLostFocus(e);
        }

        void InitializeCombo() {
            cbo = new ComboBox();

            cbo.Visibility = Visibility.Collapsed;
            cbo.Margin = new Thickness(0);
            cbo.VerticalAlignment = VerticalAlignment.Center;
            cbo.HorizontalAlignment = HorizontalAlignment.Stretch;


            cbo.DropDownOpened += new EventHandler(cbo_DropDownOpened);
            cbo.LostFocus += new RoutedEventHandler(cbo_LostFocus);
            cbo.SelectionChanged += new SelectionChangedEventHandler(cbo_SelectionChanged);


            cbo.DisplayMemberPath = "msz_NombreTabla";
            cbo.SelectedValuePath = "mi_IdOrigenDeDatosTabla";
            cbo.SetBinding(ComboBox.ItemsSourceProperty, new Binding() { Path = new PropertyPath("Tablas"), Mode = BindingMode.OneWay });



        }

        void ShowComboBox() {
            // No text box means the combo is already in place, so nothing is swapped.
            if (txt == null)
                return;
            cbo.Visibility = Visibility.Visible;
            cbo.IsDropDownOpen = true;

            cbo.Focus();
            // The handler is detached while the current value is preselected, so that selection is
            // not written back to the property.
            cbo.SelectionChanged -= new SelectionChangedEventHandler(cbo_SelectionChanged);
            for (int i = 0; i < cbo.Items.Count; i++) {
                OrigenDeDatosTablaBE v = cbo.Items[i] as OrigenDeDatosTablaBE;
                // A match falls back to the table name, so a value instance that is not in the
                // list still selects the entry with the same name.
                if (v.Equals(currentValue) || (currentValue != null && v.msz_NombreTabla == currentValue.msz_NombreTabla)) {
                    cbo.SelectedIndex = i;
                    break;
                }
            }
            cbo.SelectionChanged += new SelectionChangedEventHandler(cbo_SelectionChanged);

            txt.Visibility = Visibility.Collapsed;
            // The text box is discarded here; ShowTextBox builds a fresh one each time.
            pnl.Children.Remove(txt);
            txt = null;
        }



        void ShowTextBox() {
            if (currentValue == null)
                return;
            txt = new TextBox();
            txt.Height = 20;
            txt.BorderThickness = new Thickness(0);
            txt.Margin = new Thickness(0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.HorizontalAlignment = HorizontalAlignment.Stretch;

            txt.Text = currentValue.ToString();
            // Gray text marks a read-only property.
            txt.Foreground = Property.CanWrite ? new SolidColorBrush(System.Windows.Media.Colors.Black) : new SolidColorBrush(System.Windows.Media.Colors.Gray);
         
            // A value with no table name shows "Ninguno".
            if (currentValue.msz_NombreTabla == null) {
                if (txt != null) {
                    txt.Text = "Ninguno";
                }
            } else {
                txt.Text = currentValue.msz_NombreTabla;
            }


            pnl.Children.Add(txt);
            cbo.Visibility = Visibility.Collapsed;

            showingCBO = false;

        }

        protected virtual void LoadItems(IEnumerable<object> items) {
            foreach (object tabla in items) {
                cbo.Items.Add(tabla.ToString());
            }
        }

        void _viewModel_GetTablasCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e) {
            if (cbo != null) {
                if (currentValue != null) {
                    // A value with a null table name selects the first entry.
                    if (currentValue.msz_NombreTabla == null) {
                        cbo.SelectedIndex = 0;
                        return;
                    }
                }
                // Unlike ShowComboBox, the SelectionChanged handler stays attached here. A
                // selection made here therefore also runs cbo_SelectionChanged and sets
                // Property.Value.
                for (int i = 0; i < cbo.Items.Count; i++) {
                    OrigenDeDatosTablaBE v = cbo.Items[i] as OrigenDeDatosTablaBE;
                    if (v.Equals(currentValue) || (currentValue != null && v.msz_NombreTabla == currentValue.msz_NombreTabla)) {
                        cbo.SelectedIndex = i;
                        break;
                    }
                }
            }         
        }

        void property_ValueError(object sender, ExceptionEventArgs e) {
            System.Windows.MessageBox.Show(e.EventException.Message);
        }

        void property_PropertyChanged(object sender, PropertyChangedEventArgs e) {

            if (e.PropertyName == "Value") {
                // Keeps currentValue in step with changes made outside the combo, then updates the
                // displayed name.
                currentValue = (OrigenDeDatosTablaBE)(Property.Value);
                RefreshControls();

            }

            // If the property becomes read-only after the dropdown was opened, the editor returns
            // to the text box.
            if (e.PropertyName == "CanWrite" && !Property.CanWrite) {
                if (showingCBO) {
                    ShowTextBox();
                }
            }
        }

        void cbo_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            
            // Only the first added item is used, and it becomes both currentValue and the property
            // value.
            currentValue = (OrigenDeDatosTablaBE)(e.AddedItems[0]);
            Property.Value = currentValue;            
            OnPropertyChange(null);
            cbo.IsDropDownOpen = false;
           
        }

        void cbo_DropDownOpened(object sender, EventArgs e) {
            showingCBO = true;
        }

        void cbo_LostFocus(object sender, RoutedEventArgs e) {

            // This is ignored while the dropdown is open, for the same reason as in OnLostFocus.
            if (cbo.IsDropDownOpen)
                return;
            ShowTextBox();
        }


        public override void RefreshControls() {
            // Only the text box is updated. While the combo is showing, txt is null and nothing
            // changes.
            if (txt != null) {
                if (currentValue == null || currentValue.msz_NombreTabla == null) {
                    txt.Text = "Ninguno";
                } else {
                    txt.Text = currentValue.msz_NombreTabla;
                }

            }

        }

    
    }
}
