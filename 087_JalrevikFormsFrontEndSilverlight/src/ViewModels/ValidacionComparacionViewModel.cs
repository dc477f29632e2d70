/*
 * View model for editing one comparison validation. The user picks a data type, an operator, and
 * either a fixed value or a table plus an attribute to compare against. Each selection setter
 * checks its input and throws a localized exception when the input is rejected. ObtenerTablas and
 * ObtenerAtributos start asynchronous requests on new model instances; their completion handlers
 * filter the results, publish them through Tablas and Atributos, and then raise
 * GetOrigenDatosCompleted or GetAtributosCompleted. TipoDatoSelected must be set before
 * ValorSelected, RefreshOperadores or an attribute response can work, and ValidacionSelected turns
 * the current selections into a ValidacionComparacion.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.Models;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using Jalrevik.Forms.FrontEnd.Silverlight.UserControls;
using System.Linq;
using System.Globalization;

namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    public class ValidacionComparacionViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        private AtributoModel _atributoModel;
        private OrigenDeDatosTablaModel _tablaModel;

        private ObservableCollection<AtributoBE> _atributos;
        private ObservableCollection<OrigenDeDatosTablaBE> _tablas;

        /// <summary>
        /// Set once by the constructor. A value of TipoControl.Calendar limits the data-type list
        /// to Fecha alone; any other value offers all three types.
        /// </summary>
        public TipoControl _tipoControlPadre;
        private ObservableCollection<ItemsCombo> _listaTiposDeDatos;

        /// <summary>
        /// Set by ObtenerTablas and read by the tables response handler, which clears it after a
        /// successful response. A cancelled or failed response leaves it set.
        /// </summary>
        private Boolean _isIncluirEntidadJalrevikRD;

        #region Valores operadores de Comparacion

        /// <summary>
        /// Operators for the Alfanumerico type: the six symbolic ones plus three text operators.
        /// The text operators are fetched through StringLibraryHelper when the instance is created.
        /// </summary>
        private ObservableCollection<String> OPERADORES_VALORES_ALFANUMERICOS = new ObservableCollection<string>
                                                                        {
                                                                            "="
                                                                            , ">"
                                                                            , ">="
                                                                            , "<"
                                                                            , "<="
                                                                            , "<>"
                                                                            ,StringLibraryHelper.GetString ("ucValidaciones|operadorContenga")
                                                                            ,StringLibraryHelper.GetString ("ucValidaciones|operadorComienzoCon")
                                                                            ,StringLibraryHelper.GetString ("ucValidaciones|operadorTerminaCon")
                                                                        };

        /// <summary>
        /// Operators for the Numerico and Fecha types, which get only the six symbolic operators.
        /// </summary>
        private ObservableCollection<String> OPERADORES_VALORES_NUMERICOSYFECHAS = new ObservableCollection<string>
                                                                        {
                                                                            "="
                                                                            , ">"
                                                                            , ">="
                                                                            , "<"
                                                                            , "<="
                                                                            , "<>"
                                                                        };

        #endregion

        #region Private variables for validation

        /// <summary>
        /// Decides which branch GetValidation takes: a fixed value when true, a table and attribute
        /// when false.
        /// </summary>
        private Boolean _esComparacionPorValor;

        private string _valorSelected;
        private OrigenDeDatosTablaBE _tablaSelected;
        private AtributoBE _atributocampoSelected;
        private string _operadorSelected;        
        private ObservableCollection<string> _operadoresComparacion;

        private ItemsCombo _tipoDatoSelected;

        #endregion

        public event RoutedPropertyChangedEventHandler<bool> GetAtributosCompleted;
        public event RoutedPropertyChangedEventHandler<bool> GetOrigenDatosCompleted;

        #region "Constructor"

        public ValidacionComparacionViewModel(TipoControl pTipoControlPadre)
        {
            // Set through the property, so each new instance starts in fixed-value mode.
            EsComparacionPorValor = true;

            _tipoControlPadre = pTipoControlPadre;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Builds a new object on every read. Reading it needs TipoDatoSelected to be set, because
        /// GetValidation reads its ValueMember.
        /// </summary>
        public ValidacionComparacion ValidacionSelected
        {
            get
            {
                return GetValidation();
            }
        }

        public Boolean EsComparacionPorValor
        {
            get
            {
                return _esComparacionPorValor;
            }
            set
            {
                _esComparacionPorValor = value;
                NotifyPropertyChanged("EsComparacionPorValor");
            }
        }

        public String ValorSelected
        {
            get
            {
                return _valorSelected;
            }
            set
            {
                // Reads _tipoDatoSelected, so a type must be selected first. For a ValueMember
                // other than the three cases, the value is dropped but the change is still
                // notified.
                switch (_tipoDatoSelected.ValueMember)
                {
                    case "Alfanumerico":
                        {
                            // For Alfanumerico, any non-empty text is accepted; null or "" throws
                            // and the old value is kept.
                            if (String.IsNullOrEmpty(value))
                                throw new Exception(StringLibraryHelper.GetString("ucValidaciones|msgErrorCampoRequerido"));

                            _valorSelected = value;
                        }
                        break;
                    case "Numerico":
                        {
                            int intCampVal;
                            // For Numerico only whole numbers in Int32 range pass: "42" is stored,
                            // while "4.2" or "3000000000" throws. The original string is stored,
                            // not the parsed number.
                            Boolean isNumerico = Int32.TryParse(value, out intCampVal);

                            if (!isNumerico)
                                throw new Exception(StringLibraryHelper.GetString("ucValidaciones|msgErrorNumeroValdo"));

                            _valorSelected = value;
                        }
                        break;
                    case "Fecha":
                        {
                            DateTime dtValue;

                            // For Fecha the text must match dd/MM/yyyy exactly under the es-AR
                            // culture. Two-digit day and month with a four-digit year pass, while
                            // a single-digit day or a dash separator throws.
                            CultureInfo dtProvider = new CultureInfo("es-AR");

                            Boolean isDate = DateTime.TryParseExact(value
                                , "dd/MM/yyyy"
                                , dtProvider
                                , System.Globalization.DateTimeStyles.None
                                , out dtValue);

                            if (!isDate)
                                throw new Exception(StringLibraryHelper.GetString("ucValidaciones|msgErrorFechaValida"));

                            _valorSelected = value;
                        }
                        break;
                }

                NotifyPropertyChanged("ValorSelected");
            }
        }

        public OrigenDeDatosTablaBE TablaSelected
        {
            get
            {
                return _tablaSelected;
            }
            set
            {
                // Compares references and notifies only on a change. Null is accepted here, unlike
                // AtributocampoSelected.
                if (_tablaSelected != value)
                {
                    _tablaSelected = value;
                    NotifyPropertyChanged("TablaSelected");
                }
            }
        }

        public AtributoBE AtributocampoSelected
        {
            get { return _atributocampoSelected; }
            set
            {
                // Rejects null with a localized exception, so once an attribute is chosen this
                // property cannot be cleared back to null.
                if (value != null)
                    _atributocampoSelected = value;
                else
                    throw new Exception(StringLibraryHelper.GetString("ucValidaciones|msgErrorAtributoRequerido"));

                NotifyPropertyChanged("AtributocampoSelected");
            }
        }

        public ObservableCollection<AtributoBE> Atributos
        {
            get { return _atributos; }
            set
            {
                // Reference comparison: assigning the same collection again raises no
                // notification.
                if (_atributos != value)
                {
                    _atributos = value;
                    NotifyPropertyChanged("Atributos");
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

        public String OperadorSelected
        {
            get { return _operadorSelected; }
            set 
            {
                // A null or empty operator throws, and the previous operator is kept.
                if (String.IsNullOrEmpty(value))
                    throw new Exception(StringLibraryHelper.GetString("ucValidaciones|msgErrorOperadorRequerido"));

                _operadorSelected = value;
                NotifyPropertyChanged("OperadorSelected");
            }
        }

        public ObservableCollection<String> OperadoresComparacion
        {
            get { return _operadoresComparacion; }
            set 
            {
                // The assigned value is ignored. The list is chosen from the selected data type,
                // and when no type is selected yet the call does nothing and notifies nothing.
                if (_tipoDatoSelected == null)
                    return;

                // Stores one of the two shared operator collections, not a copy, so the view binds
                // to those instances directly.
                if (_tipoDatoSelected.ValueMember == "Alfanumerico")
                    _operadoresComparacion = OPERADORES_VALORES_ALFANUMERICOS;
                else
                    _operadoresComparacion = OPERADORES_VALORES_NUMERICOSYFECHAS;

                NotifyPropertyChanged("OperadoresComparacion");
            }
        }

        public ItemsCombo TipoDatoSelected
        {
            get { return _tipoDatoSelected; }
            set 
            {
                if (value == null)
                    throw new Exception(StringLibraryHelper.GetString("ucValidaciones|msgErrorTipoDatoRequerido"));

                _tipoDatoSelected = value;
                NotifyPropertyChanged("TipoDatoSelected");
            }
        }

        /// <summary>
        /// Each read rebuilds the list, so every get returns new ItemsCombo instances that are not
        /// reference-equal to items from an earlier read.
        /// </summary>
        public ObservableCollection<ItemsCombo> TiposDatos
        {
            get
            {
                ConfigureComboTipoDatos();
                return _listaTiposDeDatos;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The ValueMember strings set here ("Alfanumerico", "Numerico", "Fecha") are the exact
        /// keys matched in ValorSelected, OperadoresComparacion, GetValidation and the attribute
        /// handler. DisplayMember holds the accented text shown to the user.
        /// </summary>
        private void ConfigureComboTipoDatos()
        {
            _listaTiposDeDatos = new ObservableCollection<ItemsCombo>();

            //Configuro segun el tipo control 
            if (_tipoControlPadre == TipoControl.Calendar)
            {
                ItemsCombo itemFecha = new ItemsCombo();
                itemFecha.DisplayMember = "Fecha";
                itemFecha.ValueMember = "Fecha";
                _listaTiposDeDatos.Add(itemFecha);
            }
            else
            {
                ItemsCombo itemAlfanumerico = new ItemsCombo();
                itemAlfanumerico.DisplayMember = "Alfanumérico";
                itemAlfanumerico.ValueMember = "Alfanumerico";
                _listaTiposDeDatos.Add(itemAlfanumerico);

                ItemsCombo itemNumerico = new ItemsCombo();
                itemNumerico.DisplayMember = "Numérico";
                itemNumerico.ValueMember = "Numerico";
                _listaTiposDeDatos.Add(itemNumerico);

                ItemsCombo itemFecha = new ItemsCombo();
                itemFecha.DisplayMember = "Fecha";
                itemFecha.ValueMember = "Fecha";
                _listaTiposDeDatos.Add(itemFecha);
            }
        }
        /// <summary>
        /// Método que llama al método GetOrigenDeDatosTablaByParam del modelo OrigenDeDatosTablaModel.
        /// </summary>
        public void ObtenerTablas(Boolean pIncluirEntidadJalrevikRD)
        {
            // The request is sent with a new OrigenDeDatosTablaBE whose fields are left unset.
            OrigenDeDatosTablaBE tablaBE = new OrigenDeDatosTablaBE();

            // Stored so the response handler knows whether to append the synthetic "Atributos de
            // Jalrevik" row.
            _isIncluirEntidadJalrevikRD = pIncluirEntidadJalrevikRD;

            // Each call creates a new model and subscribes to it, so every call's response comes
            // back through its own handler.
            _tablaModel = new OrigenDeDatosTablaModel();
            _tablaModel.GetOrigenDeDatosTablaByParamCompleted +=
                    new EventHandler<GetOrigenDeDatosTablaByParamCompletedEventArgs>(_tablaModel_GetOrigenDeDatosTablaByParamCompleted);
            _tablaModel.GetOrigenDeDatosTablaByParam(tablaBE);
        }

        /// <summary>
        /// Método que llama al método GetAllAtributesByProcesoByOrigenDatosTabla del modelo AtributoModel.
        /// </summary>
        public void ObtenerAtributos(int? pIdOrigenDeDatosTabla)
        {
            AtributoBE atrBE = new AtributoBE();

            // A null id asks for the process's own attributes of type "Jalrevik" under
            // App.IdProceso instead of the columns of a table.
            if (pIdOrigenDeDatosTabla == null)
            {
                atrBE.mi_IdOrigenDeDatosTabla = null;
                atrBE.msz_TipoAtributo = "Jalrevik";
                atrBE.mi_IdProceso = App.IdProceso;
            }
            else
                atrBE.mi_IdOrigenDeDatosTabla = pIdOrigenDeDatosTabla;

            // A new model is created per call, as in ObtenerTablas. The response is filtered
            // against the data type selected when it arrives, not when the request was sent.
            _atributoModel = new AtributoModel();
            _atributoModel.GetAtributoByParamCompleted +=
                new EventHandler<GetAtributoByParamCompletedEventArgs>(_atributoModel_GetAtributoByParamCompleted);

            _atributoModel.GetAllAtributesByProcesoByOrigenDatosTabla(atrBE);
        }

        /// <summary>
        /// Método para hacer un refresh al combo de Operadores de comparación.
        /// </summary>
        public void RefreshOperadores()
        {
            // Assigns the field back to itself only to run the setter, which picks the operator
            // list for the current TipoDatoSelected. Call it after the data type changes.
            OperadoresComparacion = _operadoresComparacion;
        }

        #endregion

        #region "Private Methods"

        /// <summary>
        /// Método que crea una instancia de la clase ValidacionComparacion con los valores seleccionados.
        /// </summary>
        private ValidacionComparacion GetValidation()
        {
            ValidacionComparacion validacion = new ValidacionComparacion();

            validacion.TipoDeValidacion = TipoValidacion.PorComparacion;
            // Copied as is, so the operator is null if none was ever selected.
            validacion.Operador = OperadorSelected;

            switch (TipoDatoSelected.ValueMember)
            {
                case "Alfanumerico":
                    validacion.TipoDato = TipoDeDato.Alfanumerico;
                    break;
                case "Numerico":
                    validacion.TipoDato = TipoDeDato.Numerico;
                    break;
                case "Fecha":
                    validacion.TipoDato = TipoDeDato.Fecha;
                    break;
                // An unknown ValueMember leaves TipoDato at its default value.
                default:
                    break;
            }

            if (EsComparacionPorValor)
            {
                // Fixed-value mode: only Valor is filled, and any table or attribute selection is
                // ignored.
                validacion.TipoComparacion = TipoDeComparacion.PorValorFijo;
                validacion.Valor = ValorSelected;
            }
            else
            {
                if (TablaSelected != null)
                {
                    // A null table id marks the synthetic row added by the tables handler, which
                    // maps to PorAtributoJalrevik. A real id maps to PorCampoBaseDatos. With no
                    // table selected, TipoComparacion and the table fields keep their defaults.
                    validacion.TipoComparacion = TablaSelected.mi_IdOrigenDeDatosTabla == null ? TipoDeComparacion.PorAtributoJalrevik : TipoDeComparacion.PorCampoBaseDatos;
                    validacion.IdOrigenDatosTabla = TablaSelected.mi_IdOrigenDeDatosTabla;
                    validacion.OrigenDatosTabla = TablaSelected.msz_NombreTabla;
                }

                // The attribute is copied independently of the table check, so it can be filled
                // even when TablaSelected is null.
                if (AtributocampoSelected != null)
                {
                    validacion.IdAtributoCampo = AtributocampoSelected.mi_IdAtributo;
                    validacion.AtributoCampo = AtributocampoSelected.msz_Nombre;
                }
            }

            return validacion;
        }
        private void _tablaModel_GetOrigenDeDatosTablaByParamCompleted(object sender, GetOrigenDeDatosTablaByParamCompletedEventArgs e)
        {
            // A cancelled or failed response returns silently: Tablas is unchanged, no completion
            // event is raised, and the include flag stays set for the next response.
            if (e.Cancelled || e.Error != null)
            {
                return;
            }
            if (_isIncluirEntidadJalrevikRD)
            {
                // Reads the first row when the response holds any table. The synthetic entry is
                // added if the list is empty or that first row has an id. Its null
                // id is what marks it as the process-attribute source.
                var oTablaAtributoJalrevik = e.Result.OrigenDeDatosTablas.Count > 0 ? e.Result.OrigenDeDatosTablas[0].mi_IdOrigenDeDatosTabla : null;

                // Example: with two rows whose first has id 7, the synthetic row is appended as a
                // third row; with an empty list it becomes the only row.
                if (oTablaAtributoJalrevik != null || e.Result.OrigenDeDatosTablas.Count == 0)
                    e.Result.OrigenDeDatosTablas.Add(new OrigenDeDatosTablaBE { msz_NombreTabla = "Atributos de Jalrevik", mi_IdOrigenDeDatosTabla = null });
            }

            // Publishes the response's own collection, including any appended row, rather than a
            // copy.
            Tablas = e.Result.OrigenDeDatosTablas;

            // Reset so that a later ObtenerTablas call must ask for the synthetic row again.
            _isIncluirEntidadJalrevikRD = false;
            
            // Raised with a null sender and a fixed false-to-true pair, so subscribers learn only
            // that the load finished.
            if (GetOrigenDatosCompleted != null)
                GetOrigenDatosCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
        }
        private void _atributoModel_GetAtributoByParamCompleted(object sender, GetAtributoByParamCompletedEventArgs e)
        {
            // Same silent return as the tables handler: Atributos keeps its old contents and
            // GetAtributosCompleted is not raised.
            if (e.Cancelled || e.Error != null)
            {
                return;
            }
            // Needs _tipoDatoSelected to be set when the response arrives. The Fecha and Numerico
            // branches also read TablaSelected.
            if (_tipoDatoSelected.ValueMember == "Fecha")
            {
                // Requires TablaSelected to be set. Database columns are filtered to the date SQL
                // types, and entries typed "Jalrevik" are kept. For the process-attribute source
                // the list is shown unfiltered.
                if (TablaSelected.mi_IdOrigenDeDatosTabla != null)
                {
                    ObservableCollection<AtributoBE> lstAtributos = new ObservableCollection<AtributoBE>();
                    // Example: columns typed int, datetime and Jalrevik come back; only the
                    // datetime and Jalrevik entries are kept.
                    foreach (AtributoBE atributo in e.Result.Atributos.Where(p => p.msz_TipoDeDato == "datetime" || p.msz_TipoDeDato == "smalldatetime" || p.msz_TipoDeDato == "Jalrevik"))
                    {
                        lstAtributos.Add(atributo);
                    }
                    Atributos = lstAtributos;
                }
                else
                {
                    Atributos = e.Result.Atributos;
                }
            }
            else if (_tipoDatoSelected.ValueMember == "Numerico")
            {
                if (TablaSelected.mi_IdOrigenDeDatosTabla != null)
                {
                    ObservableCollection<AtributoBE> lstAtributos = new ObservableCollection<AtributoBE>();
                    // Example: columns typed varchar, bigint and real come back; bigint and real
                    // are kept, and so is any entry typed Jalrevik.
                    foreach (AtributoBE atributo in e.Result.Atributos.Where(p => EsNumerico((p.msz_TipoDeDato)) || p.msz_TipoDeDato == "Jalrevik"))
                    {
                        lstAtributos.Add(atributo);
                    }
                    Atributos = lstAtributos;
                }
                else
                {
                    Atributos = e.Result.Atributos;
                }
            }
            else
            {
                // Alfanumerico, and any other type, receives the full unfiltered list.
                Atributos = e.Result.Atributos;
            }

            if (GetAtributosCompleted != null)
                GetAtributosCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
        }

        /// <summary>
        /// Matches the type name exactly, case included, against eight SQL numeric names. "INT",
        /// null or any other name returns false.
        /// </summary>
        private Boolean EsNumerico(string pTipoDato)
        {
            switch(pTipoDato)
            {
                case "tinyint":
                    return true;
                case "decimal":
                    return true;
                case "float":
                    return true;
                case "smallint":
                    return true;
                case "int":
                    return true;
                case "bigint":
                    return true;
                case "number":
                    return true;
                case "real":
                    return true;
                default:
                    return false;
            }
        }
        #endregion

        #region "Members INotifyPropertyChanged"

        /// <summary>
        /// Evento PropertyChanged implementado de INotifyPropertyChanged
        /// Deberá ser utilizado cuando nosotros querramos que se notifique de que una propiedad
        /// necesita ser actualizada
        /// Para esto invocaremos el metodo NotifyPropertyChanged y luego los demas metodos que 
        /// estamnos subscriptos a dicho PropertyChanged reaccionaran ante el evento
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Implementación del evento NotifyPropertyChanged
        /// Técnicamente éste método dispara el evento PropertyChanged siempre y cuando
        /// existan metodos subscritos en el escuchando dicho evento.
        /// 
        /// Es utilizado con INotifyPropertyChanged
        /// </summary>
        /// <param name="info"></param>
        private void NotifyPropertyChanged(String info)
        {
            // With no subscribers nothing is raised, so notifications sent before the view binds,
            // such as the one from the constructor, are lost.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}
