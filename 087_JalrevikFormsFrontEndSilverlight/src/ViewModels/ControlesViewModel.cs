/*
 * Loads data-source tables and attributes through asynchronous models and exposes them as bindable
 * collections, alongside sections and controls. The public ObtenerTablas first fetches the data
 * sources of a project and keeps the id of the last one. It then requests that source's tables,
 * and their handler may put a null-id Jalrevik entry first before raising GetTablasCompleted.
 * ObtenerAtributos stores type-filter flags that the attribute handler reads when the response
 * arrives, then raises GetAtributosCompleted. ObtenerSecciones and ObtenerComboBox build their
 * lists synchronously from ControlVisibilityDependency, which starts empty.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Jalrevik.Forms.FrontEnd.Silverlight.Models;
using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;

namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    public class ControlesViewModel : INotifyPropertyChanged
    {
        private AtributoModel _atributoModel;
        private OrigenDeDatosTablaModel _tablaModel;
        private OrigenDeDatosModel _OrigenDeDatosModel;
        private ObservableCollection<AtributoBE> _atributos;
        private ObservableCollection<AtributoBE> _atributosFiltro;
        private ObservableCollection<OrigenDeDatosTablaBE> _tablas;
        /// <summary>
        /// ObtenerAtributos sets all three _isGetOnly flags on each call, and the result handler
        /// reads them. Afterwards the handler clears the datetime and string flags.
        /// </summary>
        private bool _isGetOnlyDatetimeAttributes;
        /// <summary>
        /// Set by the public ObtenerTablas. Read and cleared only by the tables handler, at the end
        /// of the chain.
        /// </summary>
        private bool _isIncluirEntidadJalrevikRD;
        private bool _isGetOnlyStringAttributes;
        private bool _isGetOnlyBitAttributes;
        /// <summary>
        /// Id of the last data source returned for the project. The private ObtenerTablas sends
        /// this field's value in its request.
        /// </summary>
        private int _IdOrigenDeDatos;
        private ObservableCollection<SeccionesDef> _secciones;
        private ObservableCollection<ComboBoxesDef> _comboboxes;

        public event RoutedPropertyChangedEventHandler<Boolean> GetAtributosCompleted;
        public event RoutedPropertyChangedEventHandler<Boolean> GetTablasCompleted;
        
        public ControlesViewModel()
        {
            // Only the fixed-value list and the dependency tree start non-null. Atributos, Tablas,
            // Secciones and ComboBoxes stay null until a load or an ObtenerSecciones or
            // ObtenerComboBox call assigns them.
            _configListaFija = new ObservableCollection<ListaValoresFijos>();

            ControlVisibilityDependency = new ObservableCollection<Seccion>();
        }

        /// <summary>
        /// Bindable pair of a section key and its display name, built by ObtenerSecciones for each
        /// Seccion in the dependency tree.
        /// </summary>
        public class SeccionesDef : INotifyPropertyChanged
        {
            private   Guid   _idSeccion;
            private   string _nombreSeccion;

            public Guid IdSeccion
            {
                get { return _idSeccion; }
                set
                {
                    _idSeccion = value;
                    NotifyPropertyChanged("IdSeccion");
                }
            }

            public string NombreSeccion
            {
                get { return _nombreSeccion; }
                set
                {
                    // A null name leaves the previous name in place but still raises the change
                    // notification.
                    if (value != null)
                    {
                        _nombreSeccion = value;
                    }

                    NotifyPropertyChanged("NombreSeccion");
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            private   void NotifyPropertyChanged(String info)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(info));
                }
            }
        }
        /// <summary>
        /// Bindable entry for one control found in a section's columns, built by ObtenerComboBox.
        /// </summary>
        public class ComboBoxesDef : INotifyPropertyChanged
        {
            private   Guid   _idComboBox;
            private   string _nombreComboBox;
            private   Guid   _keyComboBox;

            public Guid IdComboBox
            {
                get { return _idComboBox; }
                set
                {
                    _idComboBox = value;
                    NotifyPropertyChanged("IdComboBox");
                }
            }

            public string NombreComboBox
            {
                get { return _nombreComboBox; }
                set
                {
                    // Same null rule as NombreSeccion: the old name is kept and the notification
                    // still fires.
                    if (value != null)
                    {
                        _nombreComboBox = value;
                    }

                    NotifyPropertyChanged("NombreComboBox");
                }
            }

            public Guid KeyComboBox
            {
                get { return _keyComboBox; }
                set
                {
                    _keyComboBox = value;
                    NotifyPropertyChanged("KeyComboBox");
                }
            }


            public event PropertyChangedEventHandler PropertyChanged;
            private   void NotifyPropertyChanged(String info)
            {
                if (PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(info));
                }
            }
        }
        /// <summary>
        /// Tree of sections, columns and controls from which ObtenerSecciones and ObtenerComboBox
        /// build their lists. The public setter can replace the empty collection made by the
        /// constructor, or set it to null.
        /// </summary>
        public ObservableCollection<Seccion> ControlVisibilityDependency { get; set; }

        public OrigenDeDatosTablaBE TablaSelected
        {
            get { return _tablaSelected; }
            // Null is rejected with a localized message instead of clearing the selection.
            // Assigning null therefore throws, and the previous table stays selected.
            set
            {
                if(value != null)
                {
                    _tablaSelected = value;
                }
                else
                {
                    throw new Exception(StringLibraryHelper.GetString("ucListaDeplegableConfiguracion|msgErrorTablaRequerida"));
                }
                NotifyPropertyChanged("TablaSelected");
            }
        }
        public AtributoBE CampoAMostrarSelected
        {
            get { return _campoAMostrarSelected; }
            // Same rule as TablaSelected but with the field-required message, which
            // CampoValorSelected also uses.
            set
            {
                if(value != null)
                {
                    _campoAMostrarSelected = value;
                }
                else
                {
                    throw new Exception(StringLibraryHelper.GetString("ucListaDeplegableConfiguracion|msgErrorCampoRequerido"));
                }
                NotifyPropertyChanged("CampoAMostrarSelected");
            }
        }
        public AtributoBE CampoValorSelected
        {
            get { return _campoValorSelected; }
            set
            {
                if(value != null)
                {
                    _campoValorSelected = value;
                }
                else
                {
                    throw new Exception(StringLibraryHelper.GetString("ucListaDeplegableConfiguracion|msgErrorCampoRequerido"));
                }
                NotifyPropertyChanged("CampoValorSelected");
            }
        }
        public ObservableCollection<AtributoBE> Atributos
        {
            get { return _atributos; }
            set
            {
                // Notifies only when a different collection instance is assigned. Adds and removes
                // inside the same collection are reported by the collection itself.
                if(_atributos != value)
                {
                    _atributos = value;
                    NotifyPropertyChanged("Atributos");
                }
            }
        }
        public AtributoBE AtributosFiltroSelected
        {
            get { return _atributosFiltroSelected; }
            set
            {
                // Unlike the list properties, this notifies even when the same value is assigned
                // again.
                _atributosFiltroSelected = value;
                NotifyPropertyChanged("AtributosFiltroSelected");
            }
        }
        public ObservableCollection<AtributoBE> AtributosFiltro
        {
            get { return _atributosFiltro; }
            set
            {
                if (_atributosFiltro != value)
                {
                    _atributosFiltro = value;
                    NotifyPropertyChanged("AtributosFiltro");
                }
            }
        }
        public ObservableCollection<OrigenDeDatosTablaBE> Tablas
        {
            get { return _tablas; }
            set
            {
                if (_tablas != value)
                {
                    _tablas = value;
                    NotifyPropertyChanged("Tablas");
                }
            }
        }
        public ObservableCollection<ListaValoresFijos> ConfigListaFija
        {
            get { return _configListaFija; }
            set
            {
                // No equality check, so assigning the same collection still raises
                // ConfigListaFija.
                _configListaFija = value;
                NotifyPropertyChanged("ConfigListaFija");
            }
        }
        public SeccionesDef SeccionSelected
        {
            get { return _seccionSelected; }
            set
            {
                if (_seccionSelected != value)
                {
                    _seccionSelected = value;
                    NotifyPropertyChanged("SeccionSelected");
                }
            }
        }
        public ComboBoxesDef ComboBoxSelected
        {
            get { return _comboBoxSelected; }
            set
            {
                if (_comboBoxSelected != value)
                {
                    _comboBoxSelected = value;
                    NotifyPropertyChanged("ComboBoxSelected");
                }
            }
        }
        public ObservableCollection<SeccionesDef> Secciones
        {
            get { return _secciones; }
            set
            {
                if (_secciones != value)
                {
                    _secciones = value;
                    NotifyPropertyChanged("Secciones");
                }
            }
        }
        public ObservableCollection<ComboBoxesDef> ComboBoxes
        {
            get { return _comboboxes; }
            set
            {
                if (_comboboxes != value)
                {
                    _comboboxes = value;
                    NotifyPropertyChanged("ComboBoxes");
                }
            }
        }


        /// <summary>
        /// Starts a two-step asynchronous chain: first the data sources of pIdProyecto, then, in
        /// their handler, the tables of the last source returned. Each call creates a new
        /// OrigenDeDatosModel, so its single handler subscription does not pile up across calls.
        /// </summary>
        public void ObtenerTablas(bool pIncluirEntidadJalrevikRD, int pIdProyecto, int pIdProceso)
        {
            _OrigenDeDatosModel = new OrigenDeDatosModel();
            _OrigenDeDatosModel.GetOrigenDeDatosByParamCompleted += _OrigenDeDatosModel_GetOrigenDeDatosByParamCompleted;
            OrigenDeDatosBE lOrigenDeDatosBE = new OrigenDeDatosBE();
            lOrigenDeDatosBE.mi_IdProyecto = pIdProyecto;
            _OrigenDeDatosModel.GetOrigenDeDatosByParam(lOrigenDeDatosBE);


            // This flag is read only by the tables handler, after both requests have completed.
            _isIncluirEntidadJalrevikRD = pIncluirEntidadJalrevikRD;
        }

        private void _OrigenDeDatosModel_GetOrigenDeDatosByParamCompleted(object sender, GetOrigenDeDatosByParamCompletedEventArgs e)
        {
            // A cancelled or failed request, or a project with no data sources, ends the chain
            // here: no tables request is made and GetTablasCompleted is not raised.
            if (!e.Cancelled && e.Error == null)
            {
                if (e.Result.OrigenesDeDatos.Count > 0)
                {
                    // The last entry supplies the id; with three data sources at indexes 0 to 2,
                    // the one at index 2 is used.
                    _IdOrigenDeDatos = e.Result.OrigenesDeDatos[e.Result.OrigenesDeDatos.Count - 1].mi_IdOrigenDeDatos.Value;
                    ObtenerTablas(_IdOrigenDeDatos);
                }
            }
        }

        /// <summary>
        /// Requests the tables of the data source held in _IdOrigenDeDatos. The result arrives in
        /// _tablaModel_GetOrigenDeDatosTablaByParamCompleted.
        /// </summary>
        private void ObtenerTablas(int pIdOrigenDeDatos)
        {
            OrigenDeDatosTablaBE lOrigenDeDatosBE = new OrigenDeDatosTablaBE();
            _tablaModel = new OrigenDeDatosTablaModel();
            _tablaModel.GetOrigenDeDatosTablaByParamCompleted += _tablaModel_GetOrigenDeDatosTablaByParamCompleted;
            lOrigenDeDatosBE.mi_IdOrigenDeDatos = _IdOrigenDeDatos;
            _tablaModel.GetOrigenDeDatosTablaByParam(lOrigenDeDatosBE);
        }

        /// <summary>
        /// The three flags are stored for the result handler. That handler applies only the first
        /// flag that is set, in the order datetime, string, bit.
        /// </summary>
        public void ObtenerAtributos(int pIdProceso, int? pIdOrigenDeDatosTabla, bool pGetOnlyDatetimeAtributtes, bool pGetOnlyStringAttributtes, bool pGetOnlyBitAttributtes)
        {
            AtributoBE lAtributoBE = new AtributoBE();
            _isGetOnlyDatetimeAttributes    = pGetOnlyDatetimeAtributtes;
            _isGetOnlyStringAttributes      = pGetOnlyStringAttributtes;
            _isGetOnlyBitAttributes         = pGetOnlyBitAttributtes;

            // A null table id asks for the process's Jalrevik attributes rather than the columns
            // of a data-source table.
            if (pIdOrigenDeDatosTabla == null)
            {
                lAtributoBE.mi_IdOrigenDeDatosTabla = default(int?);
                lAtributoBE.msz_TipoAtributo = "Jalrevik";
                lAtributoBE.mi_IdProceso     = pIdProceso;
            }
            else
            {
                lAtributoBE.mi_IdOrigenDeDatosTabla = pIdOrigenDeDatosTabla;
                lAtributoBE.mi_IdProceso            = pIdProceso;
            }

            _atributoModel = new AtributoModel();
            _atributoModel.GetAtributoByParamCompleted += _atributoModel_GetAtributoByParamCompleted;
            // Each call uses a new AtributoModel with its own single subscription. The response
            // arrives in _atributoModel_GetAtributoByParamCompleted.
            _atributoModel.GetAllAtributesByProcesoByOrigenDatosTabla(lAtributoBE);

        }

        public void ObtenerSecciones()
        {
            // Rebuilds the section list from scratch. A null ControlVisibilityDependency gives an
            // empty list, not null, and the new instance always raises a Secciones notification.
            ObservableCollection<SeccionesDef> nSeccions = new ObservableCollection<SeccionesDef>();

            if (ControlVisibilityDependency != null)
            {
                foreach (Seccion nSeccion in ControlVisibilityDependency)
                {
                    SeccionesDef lSeccioneDef = new SeccionesDef {IdSeccion = nSeccion.Key, NombreSeccion = nSeccion.Nombre};

                    nSeccions.Add(lSeccioneDef);
                }
            }
            Secciones = nSeccions;
        }

        public void ObtenerComboBox(string pSeccion)
        {
            // pSeccion must be a Guid string, because new Guid throws on a null or malformed
            // value. This method walks ControlVisibilityDependency without a null check, so it
            // requires a non-null tree.
            ObservableCollection<ComboBoxesDef> nCheckboxes = new ObservableCollection<ComboBoxesDef>();
        
            Guid lSeccionKey = new Guid(pSeccion);
        
            foreach (Seccion nSeccion in ControlVisibilityDependency)
            {
                // The search continues past a match, so sections sharing a key each add their
                // controls. A match whose Columnas is null stops the whole search with break,
                // keeping the controls already gathered from earlier matches.
                if(nSeccion.Key == lSeccionKey)
                {
                    if (nSeccion.Columnas == null)
                    {
                        break;
                    }

                    // The controls of every column are listed, in column order.
                    foreach (var nColumna in nSeccion.Columnas)
                    foreach (Control nControl in nColumna.Controles)
                    {
                        // IdComboBox and KeyComboBox both receive the control's Key.
                        ComboBoxesDef lComboBox = new ComboBoxesDef { IdComboBox = nControl.Key, NombreComboBox = nControl.Nombre, KeyComboBox = nControl.Key };

                        nCheckboxes.Add(lComboBox);
                    }
                }
            }
            
            // An unknown section key yields an empty list, which still replaces ComboBoxes.
            ComboBoxes = nCheckboxes;
        }

        void _tablaModel_GetOrigenDeDatosTablaByParamCompleted(object sender, GetOrigenDeDatosTablaByParamCompletedEventArgs e)
        {
            // A failure returns silently. Tablas keeps its old value, the include flag is not
            // cleared, and GetTablasCompleted is not raised.
            if (e.Cancelled || e.Error != null)
            {
                return;
            }
            if (_isIncluirEntidadJalrevikRD)
            {
                // The entry is added when the result is empty or its first table has an id, so a
                // list already headed by a null-id entry gets no second one.
                if(e.Result.OrigenDeDatosTablas.Count == 0 || e.Result.OrigenDeDatosTablas[0].mi_IdOrigenDeDatosTabla != null)
                {
                    // Pseudo-table with a null id standing for the Jalrevik attributes; passing
                    // that null id to ObtenerAtributos takes its Jalrevik branch.
                    var atributosJalrevikRD = new OrigenDeDatosTablaBE
                    {
                          msz_NombreTabla           = "Atributos de Jalrevik"
                        , mi_IdOrigenDeDatosTabla   = null
                    };

                    e.Result.OrigenDeDatosTablas.Insert(0, atributosJalrevikRD);
                }
            }

            // The service's own collection, including any inserted entry, becomes Tablas.
            Tablas = e.Result.OrigenDeDatosTablas;

            // One-shot option: the next load omits the Jalrevik entry unless ObtenerTablas asks
            // for it again.
            _isIncluirEntidadJalrevikRD = false;


            if (GetTablasCompleted != null)
            {
                // A plain completion signal with a null sender and fixed false-to-true values;
                // listeners read Tablas for the data.
                GetTablasCompleted(null, new RoutedPropertyChangedEventArgs<Boolean>(false, true));
            }
        }

        void _atributoModel_GetAtributoByParamCompleted(object sender, GetAtributoByParamCompletedEventArgs e)
        {
            // A failure leaves the flags as they were, leaves Atributos untouched and raises no
            // completion event.
            if (e.Cancelled || e.Error != null)
            {
                return;
            }
            // Only one filter applies, with datetime taking precedence over string and string over
            // bit. Attributes of type "Jalrevik" pass every filter whatever their data type.
            if (_isGetOnlyDatetimeAttributes)
            {
                var atributos   = new ObservableCollection<AtributoBE>();

                // For example, given attributes typed datetime and int plus a Jalrevik attribute
                // typed bit, the datetime one and the Jalrevik one are kept.
                foreach (var a in e.Result.Atributos.Where(p => p.msz_TipoDeDato == "datetime" || p.msz_TipoDeDato == "smalldatetime" || p.msz_TipoAtributo == "Jalrevik"))
                {
                    atributos.Add(a);
                }

                
                // Both properties share one collection instance, so a change made through one is
                // seen through the other.
                Atributos       = atributos;
                AtributosFiltro = atributos;
            }
            else if (_isGetOnlyStringAttributes)
            {
                var atributos   = new ObservableCollection<AtributoBE>();

                foreach (var a in e.Result.Atributos.Where(p => p.msz_TipoDeDato == "nvarchar" || p.msz_TipoDeDato == "varchar" || p.msz_TipoAtributo == "Jalrevik"))
                {
                    atributos.Add(a);
                }


                Atributos       = atributos;
                AtributosFiltro = atributos;
            }
            else if (_isGetOnlyBitAttributes)
            {
                var atributos   = new ObservableCollection<AtributoBE>();

                foreach (var a in e.Result.Atributos.Where(p => p.msz_TipoDeDato == "bit" || p.msz_TipoAtributo == "Jalrevik"))
                {
                    atributos.Add(a);
                }


                Atributos       = atributos;
                AtributosFiltro = atributos;
            }
            else
            {
                // With no flag set, the result's own collection is used unfiltered for both
                // properties.
                Atributos       = e.Result.Atributos;
                AtributosFiltro = e.Result.Atributos;
            }

            // The bit flag is not cleared here. It stays set until the next ObtenerAtributos call
            // sets it again.
            _isGetOnlyDatetimeAttributes    = false;
            _isGetOnlyStringAttributes      = false;



            if (GetAtributosCompleted != null)
            {
                GetAtributosCompleted(null, new RoutedPropertyChangedEventArgs<Boolean>(false, true));
            }
        }

        /// <summary>
        /// Backing fields for the selection and list properties above. Of these, only
        /// _configListaFija gets a value in the constructor.
        /// </summary>
        private OrigenDeDatosTablaBE _tablaSelected;
        private AtributoBE _campoAMostrarSelected;
        private AtributoBE _campoValorSelected;
        private AtributoBE _atributosFiltroSelected;
        private ObservableCollection<ListaValoresFijos> _configListaFija;
        private SeccionesDef _seccionSelected;
        private ComboBoxesDef _comboBoxSelected;




        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Used by this view model's own properties. SeccionesDef and ComboBoxesDef raise their
        /// notifications through their own copies of this method.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
