/*
 * Provides a property-grid editor whose value is changed only through a separate dialog (a
 * ChildWindow) and never by typing. The grid shows a read-only text box with a summary label and a
 * "..." button. Behaviour depends on the runtime type name of the dialog passed to the
 * constructor. The constructor hooks the dialog's OK button (and, for the grid dialog, its Cancel
 * button) and picks the first label from the current value. btn_Click loads currentValue into the
 * dialog and shows it, and OKButton_Click reads the result back into currentValue, Property.Value
 * and the label. property_PropertyChanged keeps currentValue in step with outside changes to
 * Property.Value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using Jalrevik.Forms.FrontEnd.Silverlight.ForDesigner.Helper;
using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using Jalrevik.Forms.FrontEnd.Silverlight.ForDesigner.Dialogos;
using Jalrevik.Forms.FrontEnd.Silverlight.Busquedas;
using Jalrevik.Forms.FrontEnd.Silverlight.Control;


namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls
{
    //ConfigWndValueEditor
    public class ConfigWndValueEditor : ValueEditorBase
    {

  
        /// <summary>
        /// Working copy of the property's value: dialogs are loaded from it and results are written
        /// back into it. property_PropertyChanged refreshes it whenever the property's Value
        /// changes.
        /// </summary>
        object currentValue;
        /// <summary>
        /// Read-only summary box that shows one of two localized labels per dialog type, one for
        /// "nothing set" and one for "set"; it never shows the value itself.
        /// </summary>
        protected System.Windows.Controls.TextBox txt;
        /// <summary>
        /// The "..." button that opens the dialog through btn_Click.
        /// </summary>
        protected System.Windows.Controls.Button btn;
        protected UC_Validaciones frmValidaciones;

        /// <summary>
        /// The dialog this editor drives. Every handler switches on its runtime Type.Name, so a
        /// subclass of a listed dialog reports its own name and matches no case.
        /// </summary>
        protected System.Windows.Controls.ChildWindow _frChildWindow;
       
        #region ctor - Load


        /// <summary>
        /// pChildWindow must be non-null, because its type name is read further down to choose the
        /// dialog-specific setup.
        /// </summary>
        public ConfigWndValueEditor(PropertyGridLabel label, PropertyItem property, System.Windows.Controls.ChildWindow pChildWindow)
            : base(label, property)
        {
           
            // Event subscriptions and the initial value copy happen only when a property is
            // supplied.
            if (this.Property != null)
            {
                this.currentValue = this.Property.Value;

                // Lets later changes to the property's Value, from anywhere, reach currentValue.
                this.Property.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(property_PropertyChanged);
                // Errors raised while setting the property's value are shown in a message box by
                // property_ValueError.
                this.Property.ValueError += new EventHandler<ExceptionEventArgs>(property_ValueError);
            }

            _frChildWindow = pChildWindow;
          
            // Two-column layout: the first column takes the remaining width for the text box, and
            // the Auto-sized second column fits the 20-pixel button.
            System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();
            grid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            grid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            grid.ColumnDefinitions[1].Width = System.Windows.GridLength.Auto;
            this.Content = grid;

            this.txt = new System.Windows.Controls.TextBox();
            this.txt.Height = 20;
            this.txt.BorderThickness = new System.Windows.Thickness(0);
            this.txt.Margin = new System.Windows.Thickness(0);
            this.txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            this.txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            // Read-only so the value can change only through the dialog and the handlers below.
            this.txt.IsReadOnly = true;
            // Gray text signals a property that cannot be written; the editor still builds its
            // dialog wiring either way.
            this.txt.Foreground = this.Property.CanWrite ? new SolidColorBrush(Colors.Black) : new SolidColorBrush(Colors.Gray);
         


            
            
            // Each dialog type has a pair of labels; these are looked up by "section|key" from the
            // string library once per construction.
            string _strTitControls = string.Empty;
            string _strDesControls = string.Empty;
            string _strDefControls = string.Empty;
            string _strValControls = string.Empty;
            string _strTitComments = string.Empty;
            string _strDesComments = string.Empty;
            string _strTitCondVisibi = string.Empty;
            string _strValCondVisibi = string.Empty;
            string _strTitFormula = string.Empty;
            string _strDesFormula = string.Empty;


            _strTitControls = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlSinValidacion");
            _strDefControls = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlSinConfigurar");
            _strDesControls = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlConfigurado");
            _strValControls = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlConValidacion");
            _strTitComments = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlSinComentario");
            _strDesComments = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlConComentario");
            _strTitCondVisibi = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|ConditionalVisibilitySinValidacion");
            _strValCondVisibi = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|ConditionalVisibilityConValidacion");
            _strTitFormula = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlSinFormula");
            _strDesFormula = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlConFormula");


            // Selects the dialog-specific wiring by the dialog's class name as a string.
            string formularioAsociado = _frChildWindow.GetType().Name;
            switch (formularioAsociado)
            {
                // Formula dialog: the "set" label appears only when currentValue is a Formula, so
                // null or any other type shows the unset label.
                case "UC_Formulas":
                    ((UC_Formulas)_frChildWindow).OKButton.Click += new RoutedEventHandler(OKButton_Click);
                    if (!(this.currentValue is Formula))
                    {
                        this.txt.Text = _strTitFormula;
                    }
                    else
                    {
                        this.txt.Text = _strDesFormula;
                    }
                    break;

                // Conditional-visibility dialog: the label depends on whether currentValue is a
                // Visibilidad, and the dependency list is handed to the dialog up front.
                case "UC_VisibilidadCondicionada":
                    ((UC_VisibilidadCondicionada)_frChildWindow).OKButton.Click += new RoutedEventHandler(OKButton_Click);
                    
                    if (!(this.currentValue is Visibilidad))
                    {
                        this.txt.Text = _strTitCondVisibi;                        
                    }
                    else
                    {
                        this.txt.Text = _strValCondVisibi;
                    }
                     ((UC_VisibilidadCondicionada)_frChildWindow).ControlVisibilityDependency = this.ControlVisibilityDependency;
                    break;
                // Validation dialog: the "set" label is used only for the three listed validation
                // types. For example, null or any other object shows the unset label.
                case "UC_Validaciones":
                    ((UC_Validaciones)_frChildWindow).OKButton.Click += new RoutedEventHandler(OKButton_Click);
                    if (!(this.currentValue is ValidacionComparacion) &&
                        !(this.currentValue is ValidacionRango) &&
                        !(this.currentValue is ValidacionExpresionRegular))
                    {
                        this.txt.Text = _strTitControls;
                    }
                    else
                    {
                        this.txt.Text = _strValControls;
                    }
                    break;

                // Grid-configuration dialog is the only one whose Cancel button is also hooked.
                // currentValue must be a non-null GrillaConfigEntity here, since the direct cast
                // and member access throw otherwise.
                case "UC_GrillaConfiguracion":
                    ((UC_GrillaConfiguracion)_frChildWindow).OKButton.Click += new RoutedEventHandler(OKButton_Click);
                    ((UC_GrillaConfiguracion)_frChildWindow).CancelButton.Click += new RoutedEventHandler(CancelButton_Click);
                    
                    // A null ConfigGrilla means nothing has been configured yet.
                    if (((GrillaConfigEntity)this.currentValue).ConfigGrilla == null)
                    {
                        this.txt.Text = _strDefControls;
                    }
                    else
                    {
                        this.txt.Text = _strDesControls;
                    }
                    break;

                // Search-configuration dialog: currentValue must be a non-null
                // BusquedaConfigEntity, and a null ConfigBusqueda shows the unset label.
                case "UC_BusquedaConfiguracion":
                    ((UC_BusquedaConfiguracion)_frChildWindow).OKButton.Click += new RoutedEventHandler(OKButton_Click);
                    
                    if (((BusquedaConfigEntity)this.currentValue).ConfigBusqueda == null)
                    {
                        this.txt.Text = _strDefControls;
                    }
                    else
                    {
                        this.txt.Text = _strDesControls;
                    }
                    break;

                // Drop-down list dialog: the dependency list is given to the dialog at
                // construction and again on each button click.
                case "UC_ListaDesplegableConfiguracion":
                    ((UC_ListaDesplegableConfiguracion)_frChildWindow).OKButton.Click += new RoutedEventHandler(OKButton_Click);

                    ((UC_ListaDesplegableConfiguracion)_frChildWindow).ControlVisibilityDependency = ControlVisibilityDependency;
                   
                    
                    // Counts as configured if either list is present. For example, a fixed list
                    // with no dynamic list still shows the configured label.
                    if (((ConfiguracionCombo)this.currentValue).ListaDinamica == null &&
                        ((ConfiguracionCombo)this.currentValue).ListaFija == null)
                    {
                        this.txt.Text = _strDefControls;
                    }
                    else
                    {
                        this.txt.Text = _strDesControls;
                    }
                    break;

                // Comments dialog: currentValue may be null or another type, since the "as" cast
                // below yields null and the unset label is then shown.
                case "UC_Comentarios":
                    // The text-change hook is attached only for writable properties; its handler,
                    // Control_TextChanged, has an empty body.
                    if (this.Property.CanWrite)
                        this.txt.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.Control_TextChanged);

                    ((UC_Comentarios)_frChildWindow).OKButton.Click += new RoutedEventHandler(OKButton_Click);
                    ComentarioEntity comEntity = this.currentValue as ComentarioEntity;
                    // Caps typed input at 2000 characters, although the box is set read-only again
                    // a few lines down.
                    this.txt.MaxLength = 2000;
                    if (comEntity == null || string.IsNullOrEmpty(comEntity.Comentario))
                    {
                        this.txt.Text = _strTitComments;
                    }
                    else
                    {
                        this.txt.Text = _strDesComments;
                    }
                    // Writes the working copy back to the property before the editor is shown.
                    this.Property.Value = this.currentValue;
                    this.txt.IsReadOnly = true;
                    break;
                // Data-destination dialog: currentValue must be a non-null DestinoDeDatosEntity,
                // and a null ConfigDestinoDeDatos shows the unset label.
                case "UC_DestinoDeDatos":
                    ((UC_DestinoDeDatos)_frChildWindow).OKButton.Click += new RoutedEventHandler(OKButton_Click);
                    if (((DestinoDeDatosEntity)this.currentValue).ConfigDestinoDeDatos == null)
                    {
                        this.txt.Text = _strDefControls;
                    }
                    else
                    {
                        this.txt.Text = _strDesControls;
                    }
                    break;
            }

            // The text box is added without a column setting, so it sits in column 0.
            grid.Children.Add(this.txt);

            this.btn = new System.Windows.Controls.Button();
            this.btn.Height = 20;
            this.btn.Width = 20;
            this.btn.Content = "...";
            this.btn.Visibility = System.Windows.Visibility.Visible;
            this.btn.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            this.btn.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Clicking the button loads the current value into the dialog and opens it.
            this.btn.Click += new RoutedEventHandler(this.btn_Click);
            grid.Children.Add(this.btn);
            // Places the button in the Auto-width right-hand column.
            this.btn.SetValue(System.Windows.Controls.Grid.ColumnProperty, 1);

            // Gives keyboard focus to the button, so the dialog can be opened from the keyboard.
            this.btn.Focus();
        }
        #endregion

        /// <summary>
        /// Handles a Cancel click on the dialog and switches on the dialog's type name like the
        /// other handlers. The constructor subscribes it only for the grid-configuration dialog.
        /// </summary>
        private void CancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Localized labels are fetched again on each call rather than kept from construction.
            string _strDesControls = string.Empty;
            string _strValControls = string.Empty;
            string _strTitControls = string.Empty;
            string _strDefComments = string.Empty;
            string _strDesComments = string.Empty;
            string _strDefCondVisibi = string.Empty;
            string _strValCondVisibi = string.Empty;
            string _strDefFormula = string.Empty;
            string _strDesFormula = string.Empty;



            _strDesControls = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlConfigurado");
            _strValControls = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlConValidacion");
            _strTitControls = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlSinValidacion");
            _strDefComments = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlSinComentario");
            _strDesComments = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlConComentario");
            _strDefCondVisibi = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|ConditionalVisibilitySinValidacion");
            _strValCondVisibi = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|ConditionalVisibilityConValidacion");
            _strDefFormula = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlSinFormula");
            _strDesFormula = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlConFormula");


            string formularioAsociado = _frChildWindow.GetType().Name;
            switch (formularioAsociado)
            {
                // Puts the pre-dialog working copy back into the property.
                case "UC_Formulas":
                    this.Property.Value = this.currentValue;
                    break;
                case "UC_VisibilidadCondicionada":
                    this.Property.Value = this.currentValue;
                    break;
                // Asks the dialog for its current selection but keeps currentValue as the
                // property's value.
                case "UC_Validaciones":
                    ((UC_Validaciones)_frChildWindow).GetValidationSelected();
                    this.Property.Value = this.currentValue;
                    break;

                // Grid and search configurations are left as they are on cancel.
                case "UC_GrillaConfiguracion":
                    break;

                case "UC_BusquedaConfiguracion":
                    break;

                case "UC_ListaDesplegableConfiguracion":
                    this.Property.Value = this.currentValue;
                    break;

                // Copies the dialog's comment text into the working copy and then refreshes the
                // label and the property from it.
                case "UC_Comentarios":
                    ComentarioEntity comEntity = this.currentValue as ComentarioEntity;
                    comEntity.Comentario = ((UC_Comentarios)_frChildWindow).Comentario;
                    if (comEntity == null || string.IsNullOrEmpty(comEntity.Comentario))
                    {
                        this.txt.Text = _strDefComments;
                    }
                    else
                    {
                        this.txt.Text = _strDesComments;
                    }
                    this.Property.Value = this.currentValue;
                    break;

                default:
                    break;
            }
        }

        #region Eventos
        /// <summary>
        /// Prepares the dialog from currentValue according to the dialog's type and then shows it.
        /// Two cases abort with a message when their source list is empty.
        /// </summary>
        private void btn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Without a dialog there is nothing to open, so an error message is shown instead.
            if (_frChildWindow == null)
            {
                MessageBox.Show(StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|msgFormularioAsociadoNotFound"),
                Helper.StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteError"),
                MessageBoxButton.OK);
                return;
            }

            string formularioAsociado = _frChildWindow.GetType().Name;
            switch (formularioAsociado)
            {
                case "UC_Formulas":
                    // A formula needs controls to refer to, so an empty or missing ControlFormulas
                    // list stops here and the dialog is not shown.
                    if (this.ControlFormulas == null || this.ControlFormulas.Count == 0)
                    {
                        MessageBox.Show(StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|msgNoHayControlesDefinidos"),
                        Helper.StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteError"),
                        MessageBoxButton.OK);
                        return;
                    }
                    // A non-Formula working value becomes null, so the dialog opens with no
                    // selection.
                    Formula formulaSelected = this.currentValue as Formula;
                    ((UC_Formulas)_frChildWindow).ControlFormulas = this.ControlFormulas;
                    ((UC_Formulas)_frChildWindow).FormulaSelected = formulaSelected;
                    ((UC_Formulas)_frChildWindow).CargarValoresExistentes();
                    break;

                case "UC_VisibilidadCondicionada":
                    // Conditional visibility needs dependency controls, so an empty or missing
                    // list stops here.
                    if (this.ControlVisibilityDependency == null || this.ControlVisibilityDependency.Count == 0)
                    {
                        MessageBox.Show(StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|msgNoHayComboboxesDefinidos"),
                        Helper.StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteError"),
                        MessageBoxButton.OK);
                        return;
                    }
                    Visibilidad visibilidadSelected = this.currentValue as Visibilidad;
                    ((UC_VisibilidadCondicionada)_frChildWindow).VisibilidadConfigSelected = visibilidadSelected;
                    ((UC_VisibilidadCondicionada)_frChildWindow).ControlVisibilityDependency = this.ControlVisibilityDependency;                     
                    break;

                case "UC_ListaDesplegableConfiguracion":
                    UC_ListaDesplegableConfiguracion frmListaDesplegableConfig = _frChildWindow as UC_ListaDesplegableConfiguracion;
                    ConfiguracionCombo configCombo = this.currentValue as ConfiguracionCombo;
                    frmListaDesplegableConfig.ControlVisibilityDependency = this.ControlVisibilityDependency;
                    // Seeds the dialog's result with the current configuration; OKButton_Click
                    // later reads the same property back.
                    frmListaDesplegableConfig.ConfiguracionComboResultante = configCombo;
                    break;

                case "UC_Validaciones":
                    Validacion validacionSelected = this.currentValue as Validacion;
                    ((UC_Validaciones)_frChildWindow)._tipoControlPadre = this.Property.TipoControlPadre;
                    ((UC_Validaciones)_frChildWindow).ValidacionSelected = validacionSelected;
                    ((UC_Validaciones)_frChildWindow).CargarValoresExistentes();
                    break;

                case "UC_BusquedaConfiguracion":
                    // busquedaSelected must be non-null, since its ConfigBusqueda is read
                    // directly.
                    BusquedaConfigEntity busquedaSelected = this.currentValue as BusquedaConfigEntity;
                    ((UC_BusquedaConfiguracion)_frChildWindow).BusquedaConfigSelected = busquedaSelected.ConfigBusqueda;
                    break;

                case "UC_GrillaConfiguracion":
                    // grillaSelected must be non-null, since its ConfigGrilla is read directly.
                    GrillaConfigEntity grillaSelected = this.currentValue as GrillaConfigEntity;
                    ((UC_GrillaConfiguracion)_frChildWindow).GrillaConfigSelected = grillaSelected.ConfigGrilla;
                    break;

                case "UC_Comentarios":
                    ComentarioEntity comEntity = this.currentValue as ComentarioEntity;
                    ((UC_Comentarios)_frChildWindow).Comentario = (comEntity == null || comEntity.Comentario == null) ? string.Empty : comEntity.Comentario;
                    break;

                case "UC_DestinoDeDatos":
                    // ddEntity must be non-null, since its ConfigDestinoDeDatos is read directly.
                    DestinoDeDatosEntity ddEntity = this.currentValue as DestinoDeDatosEntity;
                    ((UC_DestinoDeDatos)_frChildWindow).DestinoDeDatosConfigSelected = ddEntity.ConfigDestinoDeDatos;
                    break;

                default:
                    break;
            }
            // Reached for every dialog type not stopped above, including types matched by no case.
            _frChildWindow.Show();
        }

        /// <summary>
        /// Reads the dialog's result back when its OK button is clicked. It updates currentValue,
        /// the property and the label according to the dialog type, and any exception is shown in a
        /// message box.
        /// </summary>
        private void OKButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string _strDesControls = string.Empty;
            string _strValControls = string.Empty;
            string _strTitControls = string.Empty;
            string _strDefComments = string.Empty;
            string _strDesComments = string.Empty;
            string _strDefCondVisibi = string.Empty;
            string _strValCondVisibi = string.Empty;
            string _strDefFormula = string.Empty;
            string _strDesFormula = string.Empty;



            _strDesControls = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlConfigurado");
            _strValControls = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlConValidacion");
            _strTitControls = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlSinValidacion");
            _strDefComments = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlSinComentario");
            _strDesComments = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlConComentario");
            _strDefCondVisibi = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|ConditionalVisibilitySinValidacion");
            _strValCondVisibi = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|ConditionalVisibilityConValidacion");
            _strDefFormula = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlSinFormula");
            _strDesFormula = StringLibraryHelper.GetString("ucDiseñarFormularioPropertyGrid|controlConFormula");



            // Failures while reading the dialog's result are reported to the user and are not
            // rethrown.
            try
            {
                string formularioAsociado = _frChildWindow.GetType().Name;
                switch (formularioAsociado)
                {
                    case "UC_Formulas":
                        // Changes nothing unless the dialog's DialogResult is true when this
                        // handler runs, so a click that does not leave a positive result keeps the
                        // old value.
                        if (((UC_Formulas)_frChildWindow).DialogResult == null ||
                           ((UC_Formulas)_frChildWindow).DialogResult == false)
                        {
                            return;
                        }

                        // A null result means the formula was cleared, which selects the unset
                        // label and stores null in the property.
                        Formula formulaSelected = ((UC_Formulas)_frChildWindow).GetFormulaSelected();
                        if (formulaSelected == null)
                        {
                            this.txt.Text = _strDefFormula;
                        }
                        else
                        {
                            this.txt.Text = _strDesFormula;
                        }
                        this.currentValue = formulaSelected;
                        this.Property.Value = this.currentValue;
                        break;

                    case "UC_VisibilidadCondicionada":
                        // Same DialogResult guard as the formula case.
                        if (((UC_VisibilidadCondicionada)_frChildWindow).DialogResult == null ||
                           ((UC_VisibilidadCondicionada)_frChildWindow).DialogResult == false)
                        {
                            return;
                        }

                        // A null selection clears conditional visibility and shows the unset
                        // label.
                        Visibilidad VisibilidadSelected = ((UC_VisibilidadCondicionada)_frChildWindow).GetVisibilidadSelected();                        
                        if (VisibilidadSelected == null)
                        {
                            this.txt.Text = _strDefCondVisibi;                            
                        }
                        else
                        {
                            this.txt.Text = _strValCondVisibi;
                        }
                        this.currentValue = VisibilidadSelected;
                        this.Property.Value = this.currentValue;
                        break;

                    case "UC_Validaciones":
                        // Same DialogResult guard, written without braces.
                        if (((UC_Validaciones)_frChildWindow).DialogResult == null ||
                            ((UC_Validaciones)_frChildWindow).DialogResult == false)
                            return;

                        // The result may be any Validacion, and null clears the validation.
                        Validacion validacionSelected = ((UC_Validaciones)_frChildWindow).GetValidationSelected();

                        if (validacionSelected == null)
                        {
                            this.txt.Text = _strTitControls;
                        }
                        else
                        {
                            this.txt.Text = _strValControls;
                        }

                        // The label is set before the property so the display is already updated
                        // when the property changes.
                        this.currentValue = validacionSelected;
                        this.Property.Value = this.currentValue;
                        break;

                    // Writes the dialog's grid configuration into the existing entity held by
                    // currentValue and always shows the configured label.
                    case "UC_GrillaConfiguracion":
                        ((GrillaConfigEntity)this.currentValue).ConfigGrilla = ((UC_GrillaConfiguracion)_frChildWindow).GetConfigGrillaSelected();                       
                        this.Property.Value = this.currentValue;
                        this.txt.Text = _strDesControls;
                        break;

                    // Writes the dialog's search configuration into the existing entity object and
                    // always shows the configured label.
                    case "UC_BusquedaConfiguracion":
                        ((BusquedaConfigEntity)this.currentValue).ConfigBusqueda = ((UC_BusquedaConfiguracion)_frChildWindow).GetConfigBusquedaSelected();                       
                        this.txt.Text = _strDesControls;
                        break;

                    case "UC_ListaDesplegableConfiguracion":
                        UC_ListaDesplegableConfiguracion frmListaDesplegableConfig = _frChildWindow as UC_ListaDesplegableConfiguracion;
                        ConfiguracionCombo configCombo = this.currentValue as ConfiguracionCombo;
                        // Updates only when both the dialog and the working value have the
                        // expected types; otherwise nothing changes.
                        if (frmListaDesplegableConfig != null && configCombo != null)
                        {
                            // Takes the dialog's result, which btn_Click seeded with the previous
                            // configuration.
                            configCombo = frmListaDesplegableConfig.ConfiguracionComboResultante;
                            this.currentValue = configCombo;
                            this.Property.Value = this.currentValue;
                            this.txt.Text = _strDesControls;
                        }
                        break;

                    case "UC_Comentarios":
                        // Creates a new entity when the working value is not a comment, so a first
                        // comment can be stored.
                        ComentarioEntity comentario = (this.currentValue as ComentarioEntity) ?? new ComentarioEntity();
                        comentario.Comentario = ((UC_Comentarios)_frChildWindow).Comentario;
                        // An empty comment text shows the unset label, but the entity is still
                        // stored.
                        if (comentario == null || string.IsNullOrEmpty(comentario.Comentario))
                        {
                            this.txt.Text = _strDefComments;
                        }
                        else
                        {
                            this.txt.Text = _strDesComments;
                        }
                        this.currentValue = comentario;
                        this.Property.Value = this.currentValue;
                        break;

                    // Copies the dialog's destination configuration into the existing entity, then
                    // reassigns the property and shows the configured label.
                    case "UC_DestinoDeDatos":
                        ((DestinoDeDatosEntity)this.currentValue).ConfigDestinoDeDatos = ((UC_DestinoDeDatos)_frChildWindow).DestinoDeDatosConfigSelected;
                        this.Property.Value = this.currentValue;
                        this.txt.Text = _strDesControls;
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Shows the raw exception message under the generic error title.
                MessageBox.Show(ex.Message,
                Helper.StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteError"),
                MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Shows the message of an error raised while setting the property's value.
        /// </summary>
        private void property_ValueError(object sender, ExceptionEventArgs e)
        {
            MessageBox.Show(e.EventException.Message);
        }

        private void property_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to Value updates the working copy; other property notifications are
            // ignored.
            if (e.PropertyName == "Value")
                this.currentValue = this.Property.Value;
        }
        #endregion

        #region Auxiliares
        /// <summary>
        /// Attached in the constructor for writable comment properties; its body does nothing.
        /// </summary>
        private void Control_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// Nothing to refresh here, because the label is updated only by the constructor and the
        /// click handlers.
        /// </summary>
        public override void RefreshControls()
        {
        }
        #endregion


    }
}
