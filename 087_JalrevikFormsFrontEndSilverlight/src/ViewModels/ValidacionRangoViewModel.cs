using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.Models;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;

namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    /// <summary>
    /// Holds the settings for one range rule on a form field. Both the minimum and the maximum are
    /// either a fixed value or a source, being a database table column or a process attribute.
    /// Tables and attributes load asynchronously, and each load reports back through an event.
    /// </summary>
    public class ValidacionRangoViewModel : INotifyPropertyChanged
    {
        #region Instanciando Modelos y Colecciones que consumo
        private AtributoModel _atributoModel;
        private OrigenDeDatosTablaModel _tablaModel;
        private ObservableCollection<AtributoBE> _atributosTablaValorMinimo;
        private ObservableCollection<AtributoBE> _atributosTablaValorMaximo;
        private ObservableCollection<OrigenDeDatosTablaBE> _tablas;
        private ObservableCollection<ItemsCombo> _listaTiposDeDatos;
        #endregion

        #region Atributos

        /// <summary>
        /// The parent control type decides which data types ConfigureComboTipoDatos offers.
        /// </summary>
        public UserControls.TipoControl _tipoControlPadre;
        private bool _isIncluirEntidadJalrevikRD;
        private bool _esComparacionMinimaPorValor;
        private bool _esComparacionMaximaPorValor;
        private string _valorMinimoSelected;
        private string _valorMaximoSelected;
        private OrigenDeDatosTablaBE _tablaMinimoSelected;
        private OrigenDeDatosTablaBE _tablaMaximoSelected;
        private AtributoBE _atributocampoMinimoSelected;
        private AtributoBE _atributocampoMaximoSelected;
        private ItemsCombo _tipoDatoSelected;

        #endregion

        #region Eventos

        //Estos eventos me van a permitir controlar que es lo que debe de ir ocurriendo a medida que me van trayendo toda la información necesaria
        //Voy llamando en orden a cada evento para asegurarme que tengo toda la data lista para configurar el Control
        public event RoutedPropertyChangedEventHandler<bool> GetAtributosCompleted;
        /// <summary>
        /// Raised once the table list, including the optional attributes row, is assigned.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> GetOrigenDatosCompleted;
        #endregion

        public ValidacionRangoViewModel(UserControls.TipoControl pTipoControlPadre)
        {
            // Both bounds start as fixed values. The type list is built only after the parent type
            // is stored, because it depends on that type.
            EsComparacionMinimaPorValor = true;
            EsComparacionMaximaPorValor = true;
            _tipoControlPadre = pTipoControlPadre;
            // This fills the backing list before any binding reads TiposDatos.
            ConfigureComboTipoDatos();
        }

        #region Propiedades
        public ValidacionRango ValidacionSelected
        {
            get
            {
                //Cuando me pidan la Validación seleccionada Armo el objeto con toda la validación que se parametrizó
                return GetValidation();                
            }
        }

        public bool EsComparacionMinimaPorValor
        {
            get { return _esComparacionMinimaPorValor; }
            set
            {
                _esComparacionMinimaPorValor = value;
                NotifyPropertyChanged("EsComparacionMinimaPorValor");
            }
        }

        public bool EsComparacionMaximaPorValor
        {
            get { return _esComparacionMaximaPorValor; }
            set
            {
                _esComparacionMaximaPorValor = value;
                NotifyPropertyChanged("EsComparacionMaximaPorValor");
            }
        }

        public string ValorMinimoSelected
        {
            get { return _valorMinimoSelected; }
            set
            {
                // The value is stored only if it passes the check for the selected data type. A
                // throw leaves the previous value in place and skips the notification. A data type
                // outside the three cases stores nothing but still notifies.
                switch (_tipoDatoSelected.ValueMember) //Tipo de Dato selecionado
                {
                    case "Alfanumerico":
                        if (string.IsNullOrEmpty(value))
                        {
                            throw new Exception(StringLibraryHelper.GetString("ucValidaciones|msgErrorCampoRequerido")); //Si esta vacio, lanzo una excepcion que puede ser capturada por el caller
                        }
                        _valorMinimoSelected = value;
                        break;
                    case "Numerico":
                        //Me aseguro que sea un numero
                        int numeroParaMinimo;
                        // int.TryParse accepts only whole numbers inside the Int32 range. A
                        // decimal such as "3.5" or a value past 2147483647 fails and is rejected.
                        if (!int.TryParse(value, out numeroParaMinimo)) //Si no es un numero, lanzo una excepcion que puede ser capturada por el caller
                        {
                            throw new Exception(StringLibraryHelper.GetString("ucValidaciones|msgErrorNumeroValdo"));
                        }

                        int numeroParaMaximo;
                        // The range is checked only when the current maximum also parses as an
                        // integer. With an empty maximum any whole number is accepted. Equal
                        // bounds pass: a minimum of 5 with a maximum of 5 is a valid interval,
                        // while 10 against 5 throws.
                        if (int.TryParse(_valorMaximoSelected, out numeroParaMaximo))
                        {
                            if (numeroParaMinimo > numeroParaMaximo) //Si el valor Mínimo es mayor al Máximo, no es un intervalo valido, lanzo una excepcion que puede ser capturada por el caller
                            {
                                throw new Exception(StringLibraryHelper.GetString("ucValidaciones|msgErrorValorMinimoMayorAlMaximo"));
                            }
                            _valorMinimoSelected = value;
                        }
                        else
                        {
                            _valorMinimoSelected = value;
                        }
                        
                        
                        break;
                    case "Fecha":
                        //Me aseguro que la fecha sea valida
                        DateTime fecha; 
                        var culture = new System.Globalization.CultureInfo("es-AR");
                        // The match is exact, so the day and month need two digits and the year
                        // four. A single-digit day without its leading zero fails. The es-AR
                        // culture fixes the "/" separator.
                        if (!DateTime.TryParseExact(value, "dd/MM/yyyy", culture, System.Globalization.DateTimeStyles.None, out fecha)) //Si no es una fecha válida, lanzo una excepcion que puede ser capturada por el caller
                        {
                            throw new Exception(StringLibraryHelper.GetString("ucValidaciones|msgErrorFechaValida"));
                        }

                        DateTime fechaMaxima;
                        // The comparison is strict, so a minimum on the same day as the maximum is
                        // accepted. An unparsable maximum skips the check.
                        if (DateTime.TryParseExact(_valorMaximoSelected, "dd/MM/yyyy", culture, System.Globalization.DateTimeStyles.None, out fechaMaxima)) //Si el valor Mínimo es mayor al Máximo, no es un intervalo valido, lanzo una excepcion que puede ser capturada por el caller
                        {
                            if (fecha > fechaMaxima)
                            {
                                throw new Exception(StringLibraryHelper.GetString("ucValidaciones|msgErrorValorMinimoMayorAlMaximo"));    
                            }
                        }

                        _valorMinimoSelected = value;
                        break;
                }
                


                
                NotifyPropertyChanged("ValorMinimoSelected");
            }
        }

        public string ValorMaximoSelected
        {
            get { return _valorMaximoSelected; }
            set
            {
                switch (_tipoDatoSelected.ValueMember) //Tipo de dato Seleccionado
                {
                    case "Alfanumerico":
                        if (string.IsNullOrEmpty(value))
                        {
                            throw new Exception(StringLibraryHelper.GetString("ucValidaciones|msgErrorCampoRequerido")); //Si esta vacio, lanzo una excepcion que puede ser capturada por el caller
                        }
                        _valorMaximoSelected = value;
                        break;
                    case "Numerico":
                        //Me aseguro que sea un numero
                        int numeroParaMaximo;
                        if (!int.TryParse(value, out numeroParaMaximo)) //Si no es un numero, lanzo una excepcion que puede ser capturada por el caller
                        {
                            throw new Exception(StringLibraryHelper.GetString("ucValidaciones|msgErrorNumeroValdo"));
                        }

                        int numeroParaMinimo;
                        // This mirrors the minimum setter. A maximum below a parsable minimum
                        // throws, a maximum equal to it passes, and a minimum that is empty or
                        // unparsable skips the check.
                        if (int.TryParse(_valorMinimoSelected, out numeroParaMinimo)) //Si el valor Máximo es menor al minimo, no es un intervalo valido, lanzo una excepcion que puede ser capturada por el caller
                        {
                            if (numeroParaMaximo < numeroParaMinimo)
                            {
                                throw new Exception(StringLibraryHelper.GetString("ucValidaciones|msgErrorValorMaxMenorAlMinimo")); 
                            }
                        }

                        _valorMaximoSelected = value;
                        break;
                    case "Fecha":
                        //Me aseguro que la fecha sea valida
                        DateTime fecha;
                        var culture = new System.Globalization.CultureInfo("es-AR"); //Argentina, español
                        if (!DateTime.TryParseExact(value, "dd/MM/yyyy", culture, System.Globalization.DateTimeStyles.None, out fecha)) //Si no es una fecha válida, lanzo una excepcion que puede ser capturada por el caller
                        {
                            throw new Exception(StringLibraryHelper.GetString("ucValidaciones|msgErrorFechaValida"));
                        }

                        DateTime fechaMinima;
                        if (DateTime.TryParseExact(_valorMinimoSelected, "dd/MM/yyyy", culture, System.Globalization.DateTimeStyles.None, out fechaMinima)) //Si el valor Mínimo es mayor al Máximo, no es un intervalo valido, lanzo una excepcion que puede ser capturada por el caller
                        {
                            if (fecha < fechaMinima)
                            {
                                throw new Exception(StringLibraryHelper.GetString("ucValidaciones|msgErrorValorMinimoMayorAlMaximo"));
                            }
                        }

                        _valorMaximoSelected = value;
                        break;
                }

               
                NotifyPropertyChanged("ValorMaximoSelected");
            }
        }

        public OrigenDeDatosTablaBE TablaMinimoSelected
        {
            get { return _tablaMinimoSelected; }
            set
            {
                // Notifies only when a different instance is assigned, so reassigning the same
                // table raises nothing.
                if (_tablaMinimoSelected != value)
                {
                    _tablaMinimoSelected = value;

                    NotifyPropertyChanged("TablaMinimoSelected");
                }
            }
        }

        public OrigenDeDatosTablaBE TablaMaximoSelected
        {
            get { return _tablaMaximoSelected; }
            set
            {
                if (_tablaMaximoSelected != value)
                {
                    _tablaMaximoSelected = value;

                    NotifyPropertyChanged("TablaMaximoSelected");
                }
            }
        }

        public AtributoBE AtributocampoMinimoSelected
        {
            get { return _atributocampoMinimoSelected; }
            set
            {
                // Null is rejected by throwing rather than clearing. The previously chosen
                // attribute therefore stays in place and is still sent by GetValidation.
                if (value != null)
                {
                    _atributocampoMinimoSelected = value;
                }
                else
                {
                    throw new Exception(StringLibraryHelper.GetString("ucValidaciones|msgErrorAtributoRequerido"));
                }

                NotifyPropertyChanged("AtributocampoMinimoSelected");
            }
        }

        public AtributoBE AtributocampoMaximoSelected
        {
            get { return _atributocampoMaximoSelected; }
            set
            {
                if (value != null)
                {
                    _atributocampoMaximoSelected = value;
                }
                else
                {
                    throw new Exception(StringLibraryHelper.GetString("ucValidaciones|msgErrorAtributoRequerido"));
                }

                NotifyPropertyChanged("AtributocampoMaximoSelected");
            }
        }

        public ObservableCollection<AtributoBE> AtributosTablaValorMinimo
        {
            get { return _atributosTablaValorMinimo; }
            set
            {
                // A reference check, so refilling the same collection instance does not notify.
                if (_atributosTablaValorMinimo != value)
                {
                    _atributosTablaValorMinimo = value;

                    NotifyPropertyChanged("AtributosTablaValorMinimo");
                }
            }
        }

        public ObservableCollection<AtributoBE> AtributosTablaValorMaximo
        {
            get { return _atributosTablaValorMaximo; }
            set
            {
                if (_atributosTablaValorMaximo != value)
                {
                    _atributosTablaValorMaximo = value;

                    NotifyPropertyChanged("AtributosTablaValorMaximo");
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

        public ItemsCombo TipoDatoSelected
        {
            get { return _tipoDatoSelected; }
            set
            {
                // Null is rejected the same way, so once chosen the data type can be changed but
                // never cleared. The value setters depend on it being set.
                if (value != null)
                {
                    _tipoDatoSelected = value;
                }
                else
                {
                    throw new Exception(StringLibraryHelper.GetString("ucValidaciones|msgErrorTipoDatoRequerido"));
                }
                NotifyPropertyChanged("TipoDatoSelected");
            }
        }

        public ObservableCollection<ItemsCombo> TiposDatos 
        {
            // Every read rebuilds the list with new ItemsCombo instances. An item held from an
            // earlier read is therefore never reference-equal to any entry in the list returned
            // now.
            get { ConfigureComboTipoDatos(); return _listaTiposDeDatos; }
        }

        private void ConfigureComboTipoDatos()
        {
            _listaTiposDeDatos = new ObservableCollection<ItemsCombo>();

            // A Calendar parent offers only Fecha. Every other control type offers all three.
            if (_tipoControlPadre == UserControls.TipoControl.Calendar)
            {
                var fecha = new ItemsCombo { DisplayMember = "Fecha", ValueMember = "Fecha" };
                _listaTiposDeDatos.Add(fecha);
            }
            else
            {
                var textBox = new ItemsCombo { DisplayMember = "Alfanumérico", ValueMember = "Alfanumerico" }; //Default para todos los demás 
                _listaTiposDeDatos.Add(textBox);

                var comboBox = new ItemsCombo { DisplayMember = "Numérico", ValueMember = "Numerico" };
                _listaTiposDeDatos.Add(comboBox);

                var fecha = new ItemsCombo { DisplayMember = "Fecha", ValueMember = "Fecha" };
                _listaTiposDeDatos.Add(fecha);
            }
            
        }
        #endregion

        #region Metodos

        public void ObtenerTablas(bool pIncluirEntidadJalrevikRD)
        {
            
            // A new, unset entity is passed as the filter.
            var origenDeDatosTabla = new OrigenDeDatosTablaBE();
            // The flag is set before the request is sent because the completion handler reads it.
            _isIncluirEntidadJalrevikRD = pIncluirEntidadJalrevikRD;
            _tablaModel = new OrigenDeDatosTablaModel();
            _tablaModel.GetOrigenDeDatosTablaByParamCompleted += _tablaModel_GetOrigenDeDatosTablaByParamCompleted;
            _tablaModel.GetOrigenDeDatosTablaByParam(origenDeDatosTabla);
            
        }



        public void ObtenerAtributosValorMinimo(int? pIdOrigenDeDatosTabla)
        {
            // A null table id selects process attributes, using attribute type "Jalrevik" and
            // App.IdProceso. Any other id sends only the table id. The first ternary passes the id
            // through unchanged.
            var atributoEntidad = new AtributoBE
            {
                mi_IdOrigenDeDatosTabla = pIdOrigenDeDatosTabla == null ? (int?)null : pIdOrigenDeDatosTabla,
                msz_TipoAtributo = pIdOrigenDeDatosTabla == null ? "Jalrevik" : null,
                mi_IdProceso = pIdOrigenDeDatosTabla == null ? App.IdProceso : (int?)null
            };
            // A fresh model is created on each call, and this handler is subscribed only to that
            // instance. Earlier models keep their own subscriptions.
            _atributoModel = new AtributoModel();
            _atributoModel.GetAtributoByParamCompleted += ValorMinimo_GetAtributoByParamCompleted;
            _atributoModel.GetAllAtributesByProcesoByOrigenDatosTabla(atributoEntidad);
        }

        /// <summary>
        /// Both result handlers raise GetAtributosCompleted with the same arguments. A listener
        /// cannot tell whether the minimum or the maximum list has finished.
        /// </summary>
        private void ValorMinimo_GetAtributoByParamCompleted(object sender, GetAtributoByParamCompletedEventArgs e)
        {
            if (e.Cancelled || e.Error != null)
            {
                return;
            }
            ObservableCollection<AtributoBE> atributosTabla;
            // The table must already be selected and a data type chosen before the results arrive,
            // because both are read here. Filtering by type applies only to a real table with an
            // id. The attributes row (null id) and the Alfanumerico type receive the full list.
            if (_tipoDatoSelected.ValueMember == "Fecha" && TablaMinimoSelected.mi_IdOrigenDeDatosTabla != null)
            {
                atributosTabla = new ObservableCollection<AtributoBE>();

                // Date columns are kept by their SQL type names. Entries typed "Jalrevik" are kept
                // in both the date and numeric filters.
                foreach (var atributoBe in e.Result.Atributos.Where(p => p.msz_TipoDeDato == "datetime" || p.msz_TipoDeDato == "smalldatetime" || p.msz_TipoDeDato == "Jalrevik")) //Atributo de jalrevik
                {
                    atributosTabla.Add(atributoBe);
                }
                AtributosTablaValorMinimo = atributosTabla;
            }
            else
            {
                if (_tipoDatoSelected.ValueMember == "Numerico" && TablaMinimoSelected.mi_IdOrigenDeDatosTabla != null)
                {
                    atributosTabla = new ObservableCollection<AtributoBE>();

                    foreach (var atributoBe in e.Result.Atributos.Where(p => EsNumerico(p.msz_TipoDeDato) || p.msz_TipoDeDato == "Jalrevik")) //Atributo de jalrevik
                    {
                        atributosTabla.Add(atributoBe);
                    }
                    AtributosTablaValorMinimo = atributosTabla;
                }
                else
                {
                    // The service collection is assigned as is, not copied, in this branch.
                    AtributosTablaValorMinimo = e.Result.Atributos;
                }
            }
                        

            //Dejo por ultimo la notificacion de que ya tengo todas las colecciones necesarias para
            //poder generar el Control
            if (GetAtributosCompleted != null)
                GetAtributosCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
        }

        public void ObtenerAtributosValorMaximo(int? pIdOrigenDeDatosTabla)
        {
            var atributoEntidad = new AtributoBE
            {
                mi_IdOrigenDeDatosTabla = pIdOrigenDeDatosTabla == null ? (int?)null : pIdOrigenDeDatosTabla,
                msz_TipoAtributo = pIdOrigenDeDatosTabla == null ? "Jalrevik" : null,
                mi_IdProceso = pIdOrigenDeDatosTabla == null ? App.IdProceso : (int?)null
            };
            _atributoModel = new AtributoModel();
            _atributoModel.GetAtributoByParamCompleted += ValorMaximo_GetAtributoByParamCompleted;
            _atributoModel.GetAllAtributesByProcesoByOrigenDatosTabla(atributoEntidad);
        }

        private void ValorMaximo_GetAtributoByParamCompleted(object sender, GetAtributoByParamCompletedEventArgs e)
        {
            if (e.Cancelled || e.Error != null)
            {
                return;
            }
            ObservableCollection<AtributoBE> atributosTabla;
            if (_tipoDatoSelected.ValueMember == "Fecha" && TablaMaximoSelected.mi_IdOrigenDeDatosTabla != null)
            {
                atributosTabla = new ObservableCollection<AtributoBE>();

                foreach (var atributoBe in e.Result.Atributos.Where(p => p.msz_TipoDeDato == "datetime" || p.msz_TipoDeDato == "smalldatetime" || p.msz_TipoDeDato == "Jalrevik")) //Atributo de jalrevik
                {
                    atributosTabla.Add(atributoBe);
                }
                AtributosTablaValorMaximo = atributosTabla;
            }
            else
            {
                if (_tipoDatoSelected.ValueMember == "Numerico" && TablaMaximoSelected.mi_IdOrigenDeDatosTabla != null)
                {
                    atributosTabla = new ObservableCollection<AtributoBE>();

                    foreach (var atributoBe in e.Result.Atributos.Where(p => EsNumerico(p.msz_TipoDeDato) || p.msz_TipoDeDato == "Jalrevik")) //Atributo de jalrevik
                    {
                        atributosTabla.Add(atributoBe);
                    }
                    AtributosTablaValorMaximo = atributosTabla;
                }
                else
                {
                    AtributosTablaValorMaximo = e.Result.Atributos;
                }
            }
            
           
            //Dejo por ultimo la notificacion de que ya tengo todas las colecciones necesarias para
            //poder generar el Control
            if (GetAtributosCompleted != null)
                GetAtributosCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
        }

        /// <summary>
        /// Builds a new ValidacionRango on each read of ValidacionSelected. Nothing is cached, so
        /// each read reflects the current selections.
        /// </summary>
        private ValidacionRango GetValidation()
        {
            var validacionParaEnviar = new ValidacionRango { TipoDeValidacion = TipoValidacion.PorRango };

            // TipoDatoSelected must be set, because ValueMember is read here. Values outside the
            // three cases leave TipoDato at its default.
            switch (TipoDatoSelected.ValueMember)
            {
                case "Alfanumerico":
                    validacionParaEnviar.TipoDato = TipoDeDato.Alfanumerico;
                    break;
                case "Numerico":
                    validacionParaEnviar.TipoDato = TipoDeDato.Numerico;
                    break;
                case "Fecha":
                    validacionParaEnviar.TipoDato = TipoDeDato.Fecha;
                    break;
            }


            // A fixed-value bound copies only the text. Any table or attribute selected for that
            // side is ignored.
            if (EsComparacionMinimaPorValor)
            {
                validacionParaEnviar.TipoComparacionValorMinimo = TipoDeComparacion.PorValorFijo;
                validacionParaEnviar.ValorMinimo = ValorMinimoSelected;
            }
            else
            {
                //Determino el tipo de comparación de Minimo
                if (TablaMinimoSelected != null)
                {
                    // A null id marks the "Atributos de Jalrevik" row added when the tables load.
                    if (TablaMinimoSelected.mi_IdOrigenDeDatosTabla == null) //Atributo de Jalrevik (Solo lo puede elegir el analista)
                    {
                        validacionParaEnviar.TipoComparacionValorMinimo = TipoDeComparacion.PorAtributoJalrevik;
                    }
                    else //El Atributo esta en alguna tabla que el analista pudo agregar
                    {
                        validacionParaEnviar.TipoComparacionValorMinimo = TipoDeComparacion.PorCampoBaseDatos;
                    }

                    validacionParaEnviar.IdOrigenDatosTablaMinimo = TablaMinimoSelected.mi_IdOrigenDeDatosTabla;
                    validacionParaEnviar.OrigenDatosTablaMinimo = TablaMinimoSelected.msz_NombreTabla;
                }

                if (AtributocampoMinimoSelected != null)
                {
                    validacionParaEnviar.IdAtributoCampoMinimo = AtributocampoMinimoSelected.mi_IdAtributo;
                    validacionParaEnviar.AtributoCampoMinimo = AtributocampoMinimoSelected.msz_Nombre;
                }
            }

            //Hago mismo flujo para el comparador de Valor máximo
            if (EsComparacionMaximaPorValor)
            {
                validacionParaEnviar.TipoComparacionValorMaximo = TipoDeComparacion.PorValorFijo;
                validacionParaEnviar.ValorMaximo = ValorMaximoSelected;
            }
            else
            {
                // The same rules apply to the maximum: no table means default comparison type and
                // table fields.
                if (TablaMaximoSelected != null)
                {
                    //Determino el tipo de comparación de Máximo
                    if (TablaMaximoSelected.mi_IdOrigenDeDatosTabla == null) //Atributo de Jalrevik (Solo lo puede elegir el analista)
                    {
                        validacionParaEnviar.TipoComparacionValorMaximo = TipoDeComparacion.PorAtributoJalrevik;
                    }
                    else //El Atributo esta en alguna tabla que el analista pudo agregar
                    {
                        validacionParaEnviar.TipoComparacionValorMaximo = TipoDeComparacion.PorCampoBaseDatos;
                    }

                    validacionParaEnviar.IdOrigenDatosTablaMaximo = TablaMaximoSelected.mi_IdOrigenDeDatosTabla;
                    validacionParaEnviar.OrigenDatosTablaMaximo = TablaMaximoSelected.msz_NombreTabla;
                }

                if (AtributocampoMaximoSelected != null)
                {
                    validacionParaEnviar.IdAtributoCampoMaximo = AtributocampoMaximoSelected.mi_IdAtributo;
                    validacionParaEnviar.AtributoCampoMaximo = AtributocampoMaximoSelected.msz_Nombre;
                }
            }

            
            return validacionParaEnviar;
        }

        //Evento para manejar cuando consegui las tablas
        private void _tablaModel_GetOrigenDeDatosTablaByParamCompleted(object sender, GetOrigenDeDatosTablaByParamCompletedEventArgs e)
        {
            if (e.Cancelled || e.Error != null)
            {
                return;
            }
            //Si tengo que incluir lo de Jalrevik en las comparativas
            if (_isIncluirEntidadJalrevikRD)
            {
                //Agrego al final el elemento de Jalrevik
                var idEntidadJalrevik = e.Result.OrigenDeDatosTablas.Count > 0 ? e.Result.OrigenDeDatosTablas[0].mi_IdOrigenDeDatosTabla : null;
                // The synthetic row is added at the end when no table is returned or the first
                // returned table has an id. Its null id is what GetValidation reads as a process
                // attribute instead of a database column.
                if (idEntidadJalrevik != null || e.Result.OrigenDeDatosTablas.Count == 0)
                    e.Result.OrigenDeDatosTablas.Add(new OrigenDeDatosTablaBE { mi_IdOrigenDeDatosTabla = null, msz_NombreTabla = "Atributos de Jalrevik" });
            }
            // The service's own collection, with the added row, becomes the bound list.
            Tablas = e.Result.OrigenDeDatosTablas; //Carga las tablas configuradas en Forms donde puedo buscar el valor
            // ObtenerTablas sets the flag again on every call, so clearing it here only affects
            // results that arrive without a new request.
            _isIncluirEntidadJalrevikRD = false; //Reseteo la bandera...
            
            //Lanzo el evento para decirle a la vista que ya tiene todo en las colecciones que consume y puede 
            //configurar el Elemento UControl como el usuario le aparece.
            if (GetOrigenDatosCompleted != null)
                GetOrigenDatosCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
            
            
        }
        #endregion

        #region EventHandler Component propios

        /// <summary>
        /// Disparador de Eventos. El evento es accedido a través de la propiedad y registrado por los que 
        /// quieren enterarse de su disparo. En este caso, la implementación del INotifyPropertyChanged 
        /// que es consumida por la UI.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Le avisa a la interface, que hubo un cambio en alguna de las propiedades para que se refresque
        /// el control de la interface que esta bindeado. Esto ultimo, siempre y cuando la interface
        /// esté Bindeada programaticamente o por xaml a este objeto
        /// </summary>
        /// <param name="info"></param>
        private void NotifyPropertyChanged(String info)
        {
            // The handler null check lets the view model raise changes with no subscribers.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        #region Funciones de Apoyo

        /// <summary>
        /// Matches exact lowercase type names. Any other spelling, null, or an unlisted type counts
        /// as not numeric.
        /// </summary>
        private bool EsNumerico(string pTipoDato)
        {
            var retVal = false;
            switch (pTipoDato)
            {
                case "tinyint":
                        retVal = true;
                        break;
                case "decimal":
                    retVal = true;
                    break;
                case "float":
                    retVal = true;
                    break;
                case "smallint":
                    retVal = true;
                    break;
                case "int":
                    retVal = true;
                    break;
                case "bigint":
                    retVal = true;
                    break;
                case "number":
                    retVal = true;
                    break;
                case "real":
                    retVal = true;
                    break;
                default:
                    retVal = false;
                    break;
            }
            return retVal;
        }
        #endregion
    }

    /// <summary>
    /// The switches compare against ValueMember. DisplayMember carries the accented text shown to
    /// the analyst.
    /// </summary>
    public class ItemsCombo
    {
        public string ValueMember { get; set; }
        public string DisplayMember { get; set; }
    }
}
