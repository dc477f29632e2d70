/*
 * Backs a search configuration: it loads the list of data-source tables and, for a process and
 * optional table, the attributes, then wraps each attribute in an AtributoMostrar row that carries
 * show and filter flags. Loading is asynchronous: ObtenerTablas and ObtenerAtributos start service
 * calls through model objects, and their completion handlers fill Tablas, Atributos and
 * AtributosaMostrarEnBusqueda before raising GetOrigenDatosCompleted or GetAtributosCompleted.
 * CargarCamposAMostrar, HayColumnasConfiguradas and GetConfigBusqueda work on the rows, so they
 * depend on an attribute load having completed first. CargarCamposAMostrar copies flags from a
 * saved configuration onto the rows, and GetConfigBusqueda builds a Busqueda from the current
 * selections and rows.
 */
#region Using Directive
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;

using Jalrevik.Forms.FrontEnd.Resources;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using Jalrevik.Forms.FrontEnd.Silverlight.Models;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels.Base;
using Jalrevik.Forms.FrontEnd.Helper;

using System.Windows;
using System.Linq;
#endregion

namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    public class BusquedaViewModel : INotifyPropertyChanged
    {
        #region Atributos de la Clase
        /// <summary>
        /// Replaced by a new AtributoModel on every ObtenerAtributos call, so only the most recent
        /// instance is held here.
        /// </summary>
        private AtributoModel _atributoModel;

        /// <summary>
        /// Replaced by a new OrigenDeDatosTablaModel on every ObtenerTablas call.
        /// </summary>
        private OrigenDeDatosTablaModel _tablaModel;

        private ObservableCollection<AtributoBE> _atributos;

        /// <summary>
        /// Stays null until the first attribute load completes; CargarCamposAMostrar,
        /// HayColumnasConfiguradas and GetConfigBusqueda iterate it, so calling them before that
        /// throws NullReferenceException.
        /// </summary>
        private ObservableCollection<AtributoMostrar> _atributosMostrarBusqueda;

        private ObservableCollection<OrigenDeDatosTablaBE> _tablas;

        private OrigenDeDatosTablaBE _tablaSelected;

        private AtributoBE _campoAMostrarSelected;

        private AtributoBE _campoValorSelected;

        private AtributoBE _campoFiltroSelected;

        private AtributoMostrar _atributoMostrarEnBusquedaSelected;
        #endregion

        #region Constructores
        public BusquedaViewModel()
        {
            // Only Atributos starts as an empty collection; Tablas and the display rows stay null
            // until their loads complete.
            _atributos = new ObservableCollection<AtributoBE>();

        }

        #endregion

        #region Eventos de la Clase
        /// <summary>
        /// Raised with a null sender and old/new values false/true after Tablas has been replaced;
        /// not raised when the service call returns an error.
        /// </summary>
        public event System.Windows.RoutedPropertyChangedEventHandler<bool> GetOrigenDatosCompleted;

        /// <summary>
        /// Raised with a null sender after both Atributos and the display rows have been rebuilt;
        /// not raised when the call returns an error.
        /// </summary>
        public event System.Windows.RoutedPropertyChangedEventHandler<bool> GetAtributosCompleted;

        #endregion

        #region Propiedades de la Clase

        public OrigenDeDatosTablaBE TablaSelected
        {
            get { return _tablaSelected; }
            set
            {
                // Notifies only when a different instance is assigned, so reassigning the same
                // table raises nothing.
                if (_tablaSelected != value)
                {
                    _tablaSelected = value;
                    this.NotifyPropertyChanged("TablaSelected");
                }

            }


        }


        public AtributoBE CampoAMostrarSelected
        {
            get { return _campoAMostrarSelected; }
            set
            {
                // A null value throws with a message taken from the string library, leaving the
                // field and bindings unchanged; so once set, this field can't return to null
                // through the property.
                if (value != null)
                {
                    _campoAMostrarSelected = value;
                }
                else
                {
                    throw new Exception(StringLibraryHelper.GetString("ucBusquedaConfiguracion|msgErrorCampoRequerido"));
                }
                this.NotifyPropertyChanged("CampoAMostrarSelected");

            }

        }

        public AtributoBE CampoValorSelected
        {
            // Same null rule as CampoAMostrarSelected.
            get { return _campoValorSelected; }
            set
            {
                if (value != null)
                {
                    _campoValorSelected = value;
                }
                else
                {
                    throw new Exception(StringLibraryHelper.GetString("ucBusquedaConfiguracion|msgErrorCampoRequerido"));
                }
                this.NotifyPropertyChanged("CampoValorSelected");

            }

        }


        public AtributoBE CampoFiltroSelected
        {
            // Same null rule as CampoAMostrarSelected.
            get { return _campoFiltroSelected; }
            set
            {
                if (value != null)
                {
                    _campoFiltroSelected = value;
                }
                else
                {
                    throw new Exception(StringLibraryHelper.GetString("ucBusquedaConfiguracion|msgErrorCampoRequerido"));
                }
                this.NotifyPropertyChanged("CampoFiltroSelected");

            }

        }

        public ObservableCollection<AtributoBE> Atributos
        {
            get { return _atributos; }
            set
            {
                if (_atributos != value)
                {
                    _atributos = value;
                    this.NotifyPropertyChanged("Atributos");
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
                    this.NotifyPropertyChanged("Tablas");
                }

            }
        }

        public ObservableCollection<AtributoMostrar> AtributosaMostrarEnBusqueda
        {
            get { return _atributosMostrarBusqueda; }
            // Unlike Atributos and Tablas, this setter raises the notification even when the same
            // instance is assigned.
            set
            {
                _atributosMostrarBusqueda = value;
                NotifyPropertyChanged("AtributosaMostrarEnBusqueda");
            }
        }

        public AtributoMostrar AtributoMostrarEnBusquedaSelected
        {
            get { return _atributoMostrarEnBusquedaSelected; }
            set
            {
                // A null value is ignored but the notification still fires, so clearing the
                // selection leaves the previous row as the value.
                if (value != null)
                {
                    _atributoMostrarEnBusquedaSelected = value;
                }
                this.NotifyPropertyChanged("AtributoMostrarEnBusquedaSelected");
            }
        }
        #endregion

        #region Metodos de la Clase
        public void ObtenerTablas(bool pIncluirEntidadJalrevikRD)
        {

            // The query is sent with a newly created OrigenDeDatosTablaBE; the result is handled
            // in _tablaModel_GetOrigenDeDatosTablaByParamCompleted.
            OrigenDeDatosTablaBE origenDeDatosTablaParam = new OrigenDeDatosTablaBE();
            _tablaModel = new OrigenDeDatosTablaModel();
            // The handler is attached only to this new model instance, so each call subscribes
            // exactly once on its own model.
            _tablaModel.GetOrigenDeDatosTablaByParamCompleted += new EventHandler<GetOrigenDeDatosTablaByParamCompletedEventArgs>(_tablaModel_GetOrigenDeDatosTablaByParamCompleted);
            _tablaModel.GetOrigenDeDatosTablaByParam(origenDeDatosTablaParam);
        }

        /// <summary>
        /// Obtengo todos los atributos para el proceso y los atributos propios de la entidad
        /// </summary>
        /// <param name="pIdProceso"></param>
        public void ObtenerAtributos(int pIdProceso, int? pIdOrigenDeDatosTabla)
        {
            // The criteria object carries both the process id and the optional table id; the reply
            // arrives in _atributoModel_GetAtributoByParamCompleted, which rebuilds all display
            // rows.
            AtributoBE atributoParam = new AtributoBE();
            atributoParam.mi_IdOrigenDeDatosTabla = pIdOrigenDeDatosTabla;
            atributoParam.mi_IdProceso = pIdProceso;
            _atributoModel = new AtributoModel();

            _atributoModel.GetAtributoByParamCompleted += new EventHandler<GetAtributoByParamCompletedEventArgs>(_atributoModel_GetAtributoByParamCompleted);
            //Se obtienen todos los atributos del proceso
            _atributoModel.GetAllAtributesByProcesoByOrigenDatosTabla(atributoParam);

        }

        /// <summary>
        /// Returns null when no table, display field, value field or filter field is selected. Every attribute is
        /// copied into the result, including those with neither flag set.
        /// </summary>
        public Busqueda GetConfigBusqueda()
        {
            ObservableCollection<CampoMostrarBusqueda> listaCamposMostrar = new ObservableCollection<CampoMostrarBusqueda>();

                Busqueda res = new Busqueda();

                // The table is checked first, so a missing table returns null before the field
                // selections are looked at.
                if (TablaSelected == null)
                {
                    return null;
                }

                // The table id is nullable; .Value throws InvalidOperationException if the
                // selected table has none.
                res.IdTabla = TablaSelected.mi_IdOrigenDeDatosTabla.Value;
                res.Tabla = TablaSelected.msz_NombreTabla;

                // Because the setters reject null, these fields are null here only when they were
                // never assigned.
                if (CampoAMostrarSelected == null || CampoValorSelected == null || CampoFiltroSelected == null)
                { return null; }

                res.CampoMostrar = CampoAMostrarSelected.msz_Nombre;
                res.CampoValor = CampoValorSelected.msz_Nombre;
                res.CampoFiltro = CampoFiltroSelected.msz_Nombre;
                res.IdCampoMostrar = CampoAMostrarSelected.mi_IdAtributo.Value;
                res.IdCampoValor = CampoValorSelected.mi_IdAtributo.Value;
                res.IdCampoFiltro = CampoFiltroSelected.mi_IdAtributo.Value;
                CampoMostrarBusqueda campoMostrar;
                // Rows are copied in load order; IdCampo and TipoDato come from the wrapped
                // AtributoBE, while NombreCampo comes from the row's NombreAtributo.
                foreach (AtributoMostrar atributo in AtributosaMostrarEnBusqueda)
                {
                     campoMostrar = new CampoMostrarBusqueda();
                    campoMostrar.EsCampoMostrar=atributo.EsCampoaMostrarEnBusqueda;
                        campoMostrar.EsFiltro=atributo.EsCampoaFiltrar;
                        campoMostrar.IdCampo=atributo.Atributo.mi_IdAtributo.Value;
                        campoMostrar.NombreCampo=atributo.NombreAtributo;
                        campoMostrar.TipoDato=atributo.Atributo.msz_TipoDeDato;

                        listaCamposMostrar.Add(campoMostrar);
                }

                res.CamposMostrarEnBusqueda = listaCamposMostrar;
                return res;

        }


        public bool HayColumnasConfiguradas()
        {
            // Only the show flag counts: three rows of which one is marked shown return true,
            // while rows marked only as filters return false.
            IEnumerable<AtributoMostrar> AtributosMostrar = AtributosaMostrarEnBusqueda.Where(p => p.EsCampoaMostrarEnBusqueda == true);
            if (AtributosMostrar == null || AtributosMostrar.Count() == 0)
            {
                return false;
            }
            return true;

        }
        #endregion

        #region Manejo de eventos


        private void _tablaModel_GetOrigenDeDatosTablaByParamCompleted(object sender, GetOrigenDeDatosTablaByParamCompletedEventArgs e)
        {
            // On a service error the handler returns silently: Tablas keeps its old value and
            // GetOrigenDatosCompleted isn't raised.
            if (e.Error != null)
            {
                return;
            }
            // Assigned through the property so bound lists get a change notification when a new
            // collection arrives.
            this.Tablas = e.Result.OrigenDeDatosTablas;

            if (GetOrigenDatosCompleted != null)
            {
                GetOrigenDatosCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
            }
        }

        private void _atributoModel_GetAtributoByParamCompleted(object sender, GetAtributoByParamCompletedEventArgs e)
        {
            // On error, Atributos, the display rows and GetAtributosCompleted are all left
            // untouched.
            if (e.Error != null)
            {
                return;
            }
            this.Atributos = e.Result.Atributos;

            // Rows are built into a new collection in the field, and the property setter below
            // then raises a single notification for the complete list.
            _atributosMostrarBusqueda = new ObservableCollection<AtributoMostrar>();
            AtributoMostrar atributoaMostrarEnBusqueda;

            foreach (AtributoBE atributo in e.Result.Atributos)
            {
                atributoaMostrarEnBusqueda = new AtributoMostrar();
                atributoaMostrarEnBusqueda.Atributo = atributo;
                atributoaMostrarEnBusqueda.NombreAtributo = atributo.msz_Nombre;
                // Every row starts with both flags off; saved flags only survive if
                // CargarCamposAMostrar runs after this handler.
                atributoaMostrarEnBusqueda.EsCampoaFiltrar = false;
                atributoaMostrarEnBusqueda.EsCampoaMostrarEnBusqueda = false;
                this._atributosMostrarBusqueda.Add(atributoaMostrarEnBusqueda);
            }


            this.AtributosaMostrarEnBusqueda = _atributosMostrarBusqueda;

            if (GetAtributosCompleted != null)
            {
                GetAtributosCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
            }
        }
        #endregion

        /// <summary>
        /// Flags are only switched on, never off: a saved field with IdCampo 7, EsFiltro true and
        /// EsCampoMostrar false sets just the filter flag on the row whose attribute id is 7, and
        /// flags already on stay on.
        /// </summary>
        public void CargarCamposAMostrar(ObservableCollection<CampoMostrarBusqueda> pCamposMostrar)
        {
            foreach (CampoMostrarBusqueda campoAMostrar in pCamposMostrar)
            {
                foreach (AtributoMostrar atributoMostrar in this._atributosMostrarBusqueda)
                {
                    // Compares the row's nullable attribute id with the saved id, so a row without
                    // an id never matches.
                    if (atributoMostrar.Atributo.mi_IdAtributo == campoAMostrar.IdCampo)
                    {
                        if (campoAMostrar.EsFiltro)
                        {
                            atributoMostrar.EsCampoaFiltrar = true;
                        }
                        if (campoAMostrar.EsCampoMostrar)
                        {
                            atributoMostrar.EsCampoaMostrarEnBusqueda = true;
                        }
                    }

                }
            }
        }

        #region Clase Anidada

        /// <summary>
        /// Wraps one AtributoBE with a display name and two flags; each setter raises
        /// PropertyChanged so bound controls refresh.
        /// </summary>
        public class AtributoMostrar : INotifyPropertyChanged
        {
            #region Atributos de la Clase
            private AtributoBE _atributo;

            private string _nombreAtributo;

            private bool _esCampoaMostrarEnBusqueda;

            private bool _esCampoaFiltrar;

            #endregion

            #region Eventos de la Clase

            public event PropertyChangedEventHandler PropertyChanged;
            #endregion

            #region Propiedades de la clase

            public AtributoBE Atributo
            {
                get { return _atributo; }
                set
                {
                    // A null value is ignored, yet the notification below is still raised.
                    if (value != null)
                    {
                        _atributo = value;
                    }
                    NotifyPropertyChanged("AtributoColumnaBusqueda");
                }
            }

            public string NombreAtributo
            {
                get { return _nombreAtributo; }
                set
                {
                    // A null name is ignored, yet the notification below is still raised.
                    if (value != null)
                    {
                        _nombreAtributo = value;
                    }
                    NotifyPropertyChanged("NombreAtributo");
                }
            }

            public bool EsCampoaMostrarEnBusqueda
            {
                get { return _esCampoaMostrarEnBusqueda; }
                set
                {
                    _esCampoaMostrarEnBusqueda = value;
                    NotifyPropertyChanged("EsCampoaMostrarEnBusqueda");
                }
            }

            public bool EsCampoaFiltrar
            {
                get { return _esCampoaFiltrar; }
                set
                {
                    _esCampoaFiltrar = value;
                    NotifyPropertyChanged("EsCampoaFiltrar");
                }
            }

            private void NotifyPropertyChanged(String info)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(info));
                }
            }
            #endregion


        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Raises PropertyChanged with the given name only when a handler is attached; the name is
        /// passed as given.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
