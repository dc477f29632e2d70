/*
 * A dialog lets the user pick a table and two of its attributes, one to display and one to use as
 * the value, and returns them as a DestinoDeDatos. The file also holds property bags describing
 * combo, check box and upload controls, plus three one-property wrappers. On load the dialog makes
 * a ControlesViewModel its data context, binds the three combos to its Tablas and Atributos lists,
 * and asks it for tables. Picking a table asks the view model for that table's attributes, which
 * refill both attribute combos. If DestinoDeDatosConfigSelected was set before loading, its values
 * are restored once tables arrive and again when the first attributes arrive; OK validates the
 * selections in order and builds a new DestinoDeDatos from them.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls
{
    public partial class UC_DestinoDeDatos : ChildWindow
    {
        public enum TipoApertura
        {
            Creacion,
            Modificacion
        }

        /// <summary>
        /// Created in ChildWindow_Loaded, so it is null until the window loads. The combo and
        /// completion handlers depend on it and are attached only after it exists.
        /// </summary>
        ControlesViewModel _viewModel = null;
        DestinoDeDatos _destinoDeDatosConfigSelected;

        /// <summary>
        /// Works in both directions: a caller sets it before the window loads to have the combos
        /// pre-filled, and reads it after OK for the result. OKButton_Click assigns a fresh
        /// instance, so the object a caller passed in is not modified.
        /// </summary>
        public DestinoDeDatos DestinoDeDatosConfigSelected
        {
            set { _destinoDeDatosConfigSelected = value; }
            get { return _destinoDeDatosConfigSelected; }
        }

        public UC_DestinoDeDatos()
        {
            InitializeComponent();
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel = new ControlesViewModel();
            this.DataContext = _viewModel;
            // The handler is attached before ObtenerTablas is called so the completion is not
            // missed. Existing values are restored from that callback, because the table list
            // has to be filled before CargarValoresExistentes can find a matching item, and again
            // when the first attributes arrive, so the attribute combos can find theirs.
            _viewModel.GetTablasCompleted += new RoutedPropertyChangedEventHandler<Boolean>(_viewModel_GetTablasCompleted);
            _viewModel.GetAtributosCompleted += new RoutedPropertyChangedEventHandler<Boolean>(_viewModel_GetAtributosCompleted);
            // The combo setup below runs right after this request, before the tables have arrived.
            // The results reach cmbTablas through its Tablas binding, not through this call.
            this._viewModel.ObtenerTablas(false, App.IdProyecto.Value, App.IdProceso.Value);
            //Iniciamos todos los comboboxes
            InicializarComboTablas();
            InicializarCargarComboCampoMostrar();
            InicializarCargarComboCampoValor();
        }
        private void _viewModel_GetTablasCompleted(Object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // Stays attached, so every table load triggers a restore. In this file ObtenerTablas
            // is requested only once, from ChildWindow_Loaded.
            CargarValoresExistentes();
        }
        /// <summary>
        /// Detaches itself before restoring. Removing a freshly created delegate still removes the
        /// one added in ChildWindow_Loaded, because delegate equality compares target and method.
        /// </summary>
        private void _viewModel_GetAtributosCompleted(Object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // Only the first attributes to arrive, those of the restored table, are awaited; later
            // table changes by the user keep their own attribute choice.
            _viewModel.GetAtributosCompleted -= new RoutedPropertyChangedEventHandler<Boolean>(_viewModel_GetAtributosCompleted);
            CargarValoresExistentes();
        }
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            //Validate
            this._destinoDeDatosConfigSelected = new DestinoDeDatos();
            // The field is replaced before validation runs, so a successful OK returns an object
            // built only from the current selections.
            if (!VerificarDatos()) { return; }

            //Populate Entity
            this._destinoDeDatosConfigSelected.IdOrigenDatos = ((OrigenDeDatosTablaBE)cmbTablas.SelectedItem).mi_IdOrigenDeDatosTabla.Value;
            this._destinoDeDatosConfigSelected.OrigenDatos = ((OrigenDeDatosTablaBE)cmbTablas.SelectedItem).msz_NombreTabla;
            // The ClaveExterna fields come from the display combo, and the CampoValor fields come
            // from the value combo.
            this._destinoDeDatosConfigSelected.ClaveExternaIdAtributo = ((AtributoBE)cmbCampoMostrar.SelectedItem).mi_IdAtributo.Value;
            this._destinoDeDatosConfigSelected.ClaveExternaNombre = ((AtributoBE)cmbCampoMostrar.SelectedItem).msz_Nombre;
            this._destinoDeDatosConfigSelected.CampoValorIdAtributo = ((AtributoBE)cmbCampoValor.SelectedItem).mi_IdAtributo.Value;
            this._destinoDeDatosConfigSelected.CampoValorNombre = ((AtributoBE)cmbCampoValor.SelectedItem).msz_Nombre;
            // Setting DialogResult closes the ChildWindow, and the built object stays available
            // through DestinoDeDatosConfigSelected.
            this.DialogResult = true;
        }
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes with a false result without assigning DestinoDeDatosConfigSelected.
            this.DialogResult = false;
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// SelectedValue is the selected item's mi_IdOrigenDeDatosTabla, through the
        /// SelectedValuePath set in InicializarComboTablas. When nothing is selected it is null and
        /// no attributes are requested.
        /// </summary>
        private void cmbTablas_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int? idOrigenDatos = ((int?)cmbTablas.SelectedValue);
            if (cmbTablas.SelectedValue != null)
            {
                // The attributes come back through the view model's Atributos list, followed by
                // GetAtributosCompleted.
                this._viewModel.ObtenerAtributos(App.IdProceso.Value, idOrigenDatos, false, false, false);
            }
        }
        #region InitHelper
            private void ConfigurarFormulario()
            {
            }
            /// <summary>
            /// Returns early when no configuration was handed in, so the dialog opens without
            /// preselected values. Otherwise it selects the stored table and attributes in the
            /// combos by name, not by id, taking the first item whose name matches. It also gives
            /// the view model new objects built from the stored ids and names.
            /// </summary>
            private void CargarValoresExistentes()
            {
                if (_destinoDeDatosConfigSelected == null) { return; }
                OrigenDeDatosTablaBE origen = new OrigenDeDatosTablaBE();
                origen.mi_IdOrigenDeDatosTabla = this._destinoDeDatosConfigSelected.IdOrigenDatos;
                origen.msz_NombreTabla = this._destinoDeDatosConfigSelected.OrigenDatos;

                //Table
                for (int i = 0; i < cmbTablas.Items.Count; i++)
                {
                    // Tables are matched on msz_NombreTabla. For example, with tables "A" and "B"
                    // and a stored name of "B", index 1 is selected. If no name matches, the
                    // combo's selection is left as it was.
                    if ((cmbTablas.Items[i] as OrigenDeDatosTablaBE).msz_NombreTabla == origen.msz_NombreTabla)
                    {
                        // Changing SelectedIndex raises SelectionChanged, which requests this
                        // table's attributes and so leads to the second restore through
                        // GetAtributosCompleted.
                        cmbTablas.SelectedIndex = i;
                        break;
                    }
                }
                // The view model receives a new object that carries only the stored id and name,
                // not the combo item itself.
                this._viewModel.TablaSelected = origen;

                //Clave externa
                AtributoBE atributoClaveExterna = new AtributoBE();
                atributoClaveExterna.mi_IdAtributo = this._destinoDeDatosConfigSelected.ClaveExternaIdAtributo;
                atributoClaveExterna.msz_Nombre = this._destinoDeDatosConfigSelected.ClaveExternaNombre;
                // These loops search whatever Atributos already holds. If the attributes requested
                // for the new table have not arrived yet, nothing matches and only the view model
                // property is set; the loops run again when those attributes arrive.
                for (int i = 0; i < cmbCampoMostrar.Items.Count; i++)
                {
                    // Attributes are matched on msz_Nombre against whatever Atributos holds at
                    // this moment.
                    if ((cmbCampoMostrar.Items[i] as AtributoBE).msz_Nombre == atributoClaveExterna.msz_Nombre)
                    {
                        cmbCampoMostrar.SelectedIndex = i;
                        break;
                    }
                }
                this._viewModel.CampoAMostrarSelected = atributoClaveExterna;

                //Campo valor
                AtributoBE atributoValorExterno = new AtributoBE();
                // Both attribute combos list the same Atributos, so the value field is found
                // exactly as the display field was above.
                atributoValorExterno.mi_IdAtributo = this._destinoDeDatosConfigSelected.CampoValorIdAtributo;
                atributoValorExterno.msz_Nombre = this._destinoDeDatosConfigSelected.CampoValorNombre;
                for (int i = 0; i < cmbCampoValor.Items.Count; i++)
                {
                    if ((cmbCampoValor.Items[i] as AtributoBE).msz_Nombre == atributoValorExterno.msz_Nombre)
                    {
                        cmbCampoValor.SelectedIndex = i;
                        break;
                    }
                }
                this._viewModel.CampoValorSelected = atributoValorExterno;
            }
        #endregion
        #region ComboBoxInitHelper
        private void InicializarComboTablas()
        {
            // The handler is attached here, after the view model exists. The ItemsSource binding
            // resolves against the DataContext set earlier in ChildWindow_Loaded.
            this.cmbTablas.SelectionChanged += new SelectionChangedEventHandler(cmbTablas_SelectionChanged);
            // Items show their table name, while SelectedValue yields the table id that
            // cmbTablas_SelectionChanged passes to ObtenerAtributos.
            this.cmbTablas.DisplayMemberPath = "msz_NombreTabla";
            this.cmbTablas.SelectedValuePath = "mi_IdOrigenDeDatosTabla";
            this.cmbTablas.SetBinding(ComboBox.ItemsSourceProperty, new Binding
            {
                Mode = BindingMode.TwoWay,
                Path = new PropertyPath("Tablas")
            });
        }
        private void InicializarCargarComboCampoMostrar()
        {
            // Shows the attribute name, and SelectedValue gives mi_IdAtributo. This combo shares
            // the Atributos list with cmbCampoValor, so both change whenever another table's
            // attributes load.
            this.cmbCampoMostrar.DisplayMemberPath = "msz_Nombre";
            this.cmbCampoMostrar.SelectedValuePath = "mi_IdAtributo";
            this.cmbCampoMostrar.SetBinding(ComboBox.ItemsSourceProperty, new Binding
            {
                Mode = BindingMode.TwoWay,
                Path = new PropertyPath("Atributos")
            });
        }
        private void InicializarCargarComboCampoValor()
        {
            // Same setup as cmbCampoMostrar; only the item the user chooses differs between the
            // two.
            this.cmbCampoValor.DisplayMemberPath = "msz_Nombre";
            this.cmbCampoValor.SelectedValuePath = "mi_IdAtributo";
            this.cmbCampoValor.SetBinding(ComboBox.ItemsSourceProperty, new Binding
            {
                Mode = BindingMode.TwoWay,
                Path = new PropertyPath("Atributos")
            });
        }
        #endregion

        #region ValidationHelper
        /// <summary>
        /// Checks the combos in this order: table, display field, then value field. It stops at the
        /// first one with a validation error, focusing it and returning false, so at most one
        /// control gets focus per call. UpdateSource pushes each current SelectedItem into its
        /// bound source, so validation on that binding runs now instead of waiting for a change.
        /// Each combo's SelectedItem must carry a binding, because the expression is used directly.
        /// </summary>
        public Boolean VerificarDatos()
        {
            
            BindingExpression tablaBinding = this.cmbTablas.GetBindingExpression(ComboBox.SelectedItemProperty);
            tablaBinding.UpdateSource();
            if (Validation.GetHasError(cmbTablas))
            {
                cmbTablas.Focus();
                return false;
            }

            BindingExpression campoMostrarBinding = this.cmbCampoMostrar.GetBindingExpression(ComboBox.SelectedItemProperty);
            campoMostrarBinding.UpdateSource();
            if (Validation.GetHasError(cmbCampoMostrar))
            {
                cmbCampoMostrar.Focus();
                return false;
            }

            BindingExpression campoValorBinding = this.cmbCampoValor.GetBindingExpression(ComboBox.SelectedItemProperty);
            campoValorBinding.UpdateSource();
            if (Validation.GetHasError(cmbCampoValor))
            {
                cmbCampoValor.Focus();
                return false;
            }

            return true;
        }
        #endregion
    }

    /// <summary>
    /// Holds settings for a combo control: its primary table and that table's key attribute, where
    /// the selected values are stored, and label, read-only, required, validation, comment,
    /// visibility and ordering options. The DisplayName and Description attributes are what
    /// ComponentModel-aware property editors read.
    /// </summary>
    public class ComboMultiSelectProperties
    {
        private Guid _key;
        private AtributoBE _entidadPrimariaClaveBE;
        private OrigenDeDatosTablaBE _entidadPrimariaTabla;
        private DestinoDeDatosEntity _destino;

        /// <summary>
        /// Generated on first read if never assigned, then kept, so an instance reports a stable
        /// key until it is set again. ReadOnly(true) only tells property editors not to offer
        /// editing; the setter stays public for code.
        /// </summary>
        [DisplayName("comboKEY")]
        [Description("Identificador")]
        [ReadOnly(true)]
        public Guid KEY
        {
            get
            {
                if (_key == Guid.Empty)
                { _key = Guid.NewGuid(); }
                return _key;
            }
            set { _key = value; }
        }
        [DisplayName("comboEntidadPrimaria")]
        [Description("Establece la entidad primaria de la relación")]
        public OrigenDeDatosTablaBE EntidadPrimaria
        {
            get { return _entidadPrimariaTabla; }
            set { _entidadPrimariaTabla = value; }
        }
        [DisplayName("comboClavePrimaria")]
        [Description("Establece el atributo o campo correspondiente a la clave de la entidad primaria")]
        public AtributoBE EntidadPrimariaClave
        {
            get { return _entidadPrimariaClaveBE; }
            set { _entidadPrimariaClaveBE = value; }
        }
        /// <summary>
        /// Destino holds its DestinoDeDatos inside a DestinoDeDatosEntity wrapper, the same type
        /// the dialog above builds.
        /// </summary>
        [DisplayName("comboDestionTabla")]
        [Description("Establece la tabla donde se guardan los valores seleccionados")]
        public DestinoDeDatosEntity Destino
        {
            get { return _destino; }
            set { _destino = value; }
        }
        [DisplayName("comboDescripcion")]
        [Description("Descripción a mostrar en la etiqueta del control")]
        public String Descripcion
        {
            get;
            set;
        }
        [DisplayName("comboConfigurarlista")]
        [Description("Establece las configuracion que se efecturaran al control")]
        public ConfiguracionCombo ConfiguracionLista
        {
            get;
            set;
        }
        [DisplayName("comboSoloLectura")]
        [Description("Establece si el control es de solo lectura")]
        public Boolean SoloLectura
        {
            get;
            set;
        }
        [DisplayName("comboRequerido")]
        [Description("Establece si el control es requerido")]
        public Boolean Requerido
        {
            get;
            set;
        }
        [DisplayName("comboValidaciones")]
        [Description("Establece las validaciones que se efecturaran al control")]
        public Validacion Validaciones
        {
            get;
            set;
        }
        [DisplayName("comboComentario")]
        [Description("Comentario del control")]
        public ComentarioEntity ComentarioConfig
        {
            get;
            set;
        }
        [DisplayName("comboVisibilidad")]
        [Description("Establece una dependencia de visualizacion basada en un control lista")]
        public Visibilidad VisibilidadCondicionada
        {
             get;
             set;
        }
        [DisplayName("comboOrdenamiento")]
        [Description("Ordenamiento de los elementos")]
        public TipoOrdenamiento Ordenamiento
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Settings for a check box control mapped to one attribute of one data source, with label,
    /// read-only, required, comment and conditional visibility options. KEY is generated on first
    /// read the same way as in ComboMultiSelectProperties.
    /// </summary>
    public class CheckBoxProperties
    {
        private AtributoBE _atributoBE;
        private OrigenDeDatosTablaBE _origenDatosTabla;
        private Guid _key;
        [DisplayName("checkboxKEY")]
        [Description("Identificador")]
        [ReadOnly(true)]
        public Guid KEY
        {
            get
            {
                if (_key == Guid.Empty)
                { _key = Guid.NewGuid(); }
                return _key;
            }
            set { _key = value; }
        }
        [DisplayName("checkboxOrigendedatos")]
        [Description("Establece el origen de datos")]
        public OrigenDeDatosTablaBE OrigenDatos
        {
            get { return _origenDatosTabla; }
            set { _origenDatosTabla = value; }
        }
        [DisplayName("checkboxCampo")]
        [Description("Establece el atributo o campo a mapear")]
        public AtributoBE AtributoCampo
        {
            get { return _atributoBE; }
            set { _atributoBE = value; }
        }
        [DisplayName("checkboxDescripcion")]
        [Description("Descripción a mostrar en la etiqueta del control")]
        public String Descripcion
        {
            get;
            set;
        }
        [DisplayName("checkboxSoloLectura")]
        [Description("Establece si el control es de solo lectura")]
        public Boolean SoloLectura
        {
            get;
            set;
        }
        [DisplayName("checkboxRequerido")]
        [Description("Establece si el control es requerido")]
        public Boolean Requerido
        {
            get;
            set;
        }
        [DisplayName("checkboxComentario")]
        [Description("Comentario del control")]
        public ComentarioEntity ComentarioConfig
        {
            get;
            set;
        }
        [DisplayName("checkboxVisibilidad")]
        [Description("Establece una dependencia de visualizacion basada en un control lista")]
        public Visibilidad VisibilidadCondicionada
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Settings for a file upload control mapped to one attribute of one data source. Unlike
    /// CheckBoxProperties, it has no read-only, required or comment settings.
    /// </summary>
    public class UploadFileProperties
    {
        private AtributoBE _atributoBE;
        private OrigenDeDatosTablaBE _origenDatosTabla;
        private Guid _key;

        [DisplayName("UploadFileKEY")]
        [Description("Identificador")]
        [ReadOnly(true)]
        public Guid KEY
        {
            get
            {
                if (_key == Guid.Empty)
                { _key = Guid.NewGuid(); }
                return _key;
            }
            set { _key = value; }
        }
        [DisplayName("UploadFileOrigendedatos")]
        [Description("Establece el origen de datos")]
        public OrigenDeDatosTablaBE OrigenDatos
        {
            get { return _origenDatosTabla; }
            set { _origenDatosTabla = value; }
        }
        [DisplayName("UploadFileAtributoCampo")]
        [Description("Establece el atributo o campo a mapear")]
        public AtributoBE AtributoCampo
        {
            get { return _atributoBE; }
            set { _atributoBE = value; }
        }
        [DisplayName("UploadFileDescripcion")]
        [Description("Descripción a mostrar en la etiqueta del control")]
        public String Descripcion
        {
            get;
            set;
        }
        [DisplayName("UploadFileVisibilidad")]
        [Description("Establece una dependencia de visualizacion basada en un control lista")]
        public Visibilidad VisibilidadCondicionada
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Each of these three classes wraps a single configuration object in one property.
    /// DestinoDeDatosEntity is the type of ComboMultiSelectProperties.Destino.
    /// </summary>
    public class ArchivoAdjuntoConfigEntity
    {
        public ArchivoAdjunto ConfigArchivoAdjunto { get; set; }
    }
    public class DestinoDeDatosEntity
    {
        public DestinoDeDatos ConfigDestinoDeDatos { get; set; }
    }
    public class VisibilidadEntity
    {
        public Visibilidad VisibilidadSelected { get; set; }
    }
}
