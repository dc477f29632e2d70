/*
 * Loads the data dictionary setup for one project and process through a chain of asynchronous
 * service calls, lets the user relate attributes, and saves only the relations that changed. The
 * constructor asks for the project's data sources. Each completion handler then starts the next
 * request: from the data source id to its tables, and then to the process attributes. Only the
 * last step raises ConfigurarDiccionarioDeDatosViewModelLoaded with NoError. A failed step raises
 * the same event with Failed and a key naming that step, and the chain stops there. Guardar and
 * Cancelar use the attribute model created during loading.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Generic;

using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using Jalrevik.Forms.FrontEnd.Silverlight.Models;


namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    /// <summary>
    /// ViewModel de la configuración del diccionario de datos
    /// </summary>
    public class ConfigurarDiccionarioDeDatosViewModel : INotifyPropertyChanged
    {
        #region "Miembros Privados"

        /// <summary>
        /// Service models are created along the load chain, so _TablaModel and _AtributoModel stay
        /// null until their step runs.
        /// </summary>
        private OrigenDeDatosModel _OrigenDeDatosModel;
        private OrigenDeDatosTablaModel _TablaModel;
        private AtributoModel _AtributoModel;

        /// <summary>
        /// Id of the first data source returned for the project; set by the first completion
        /// handler and used to request the tables.
        /// </summary>
        private int _IdOrigenDeDatos;
        private int _idProyecto;
        private int _idProceso;

        private ObservableCollection<OrigenDeDatosTablaBE> _Tablas;
        private ObservableCollection<AtributoBE> _Atributos;
        /// <summary>
        /// Snapshot of each attribute's related-attribute id, kept in the same order as Atributos
        /// so Guardar can compare the two by index.
        /// </summary>
        private List<AtributoBE> _AtributosOriginal;
        /// <summary>
        /// Attributes offered as related-attribute choices, headed by a placeholder entry whose id
        /// is null.
        /// </summary>
        private ObservableCollection<AtributoBE> _AtributosRD;
        private ObservableCollection<AtributoBE> _AtributosPorTabla;
        private OrigenDeDatosTablaBE _TablaActual;
        /// <summary>
        /// Display name of the placeholder entry at the head of AtributosRD.
        /// </summary>
        private string _sz_NoAsignado;

        #endregion

        #region "Constructor"

        /// <summary>
        /// Constructor predeterminado
        /// </summary>
        public ConfigurarDiccionarioDeDatosViewModel(int pIdProyecto, int pIdProceso)
        {
            // In design mode nothing is initialized or requested, so all collections and models
            // stay null.
            if (!IsDesignTime)
            {
                _idProyecto = pIdProyecto;
                _idProceso = pIdProceso;

                // Both lists start empty, so a process with no attributes still leaves two lists
                // of equal length for Guardar to compare.
                _Atributos = new ObservableCollection<AtributoBE>();
                _AtributosOriginal = new List<AtributoBE>();
                _sz_NoAsignado = "<no asignado>";
                _OrigenDeDatosModel = new OrigenDeDatosModel();
                _OrigenDeDatosModel.GetOrigenDeDatosByParamCompleted += new EventHandler<GetOrigenDeDatosByParamCompletedEventArgs>(_OrigenDeDatosModel_GetOrigenDeDatosByParamCompleted);

                // Only the project id is set in the filter, so the request asks for the data
                // sources of that project.
                OrigenDeDatosBE origenDeDatosBE = new OrigenDeDatosBE();
                origenDeDatosBE.mi_IdProyecto = _idProyecto;

                // Starts the load chain; the remaining work happens in the completion handlers,
                // not in this constructor.
                _OrigenDeDatosModel.GetOrigenDeDatosByParam(origenDeDatosBE);
            }
        }

        #endregion

        #region "Eventos"

        /// <summary>
        /// On a failed load the event carries a key naming the step: ObteniendoOrigenDeDatos,
        /// ObteniendoOrigenDeDatosTablas or ObteniendoAtributos; Guardado and Cancelado always pass
        /// an empty message.
        /// </summary>
        public event EventHandler<ConfigurarDiccionarioDeDatosViewModelEventArgs> ConfigurarDiccionarioDeDatosViewModelLoaded;
        public event EventHandler<ConfigurarDiccionarioDeDatosViewModelEventArgs> ConfigurarDiccionarioDeDatosViewModelGuardado;
        public event EventHandler<ConfigurarDiccionarioDeDatosViewModelEventArgs> ConfigurarDiccionarioDeDatosViewModelCancelado;

        #endregion

        #region "Eventos de Modelos"

        /// <summary>
        /// Manejador de eventos de GetOrigenDeDatosByParam
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _OrigenDeDatosModel_GetOrigenDeDatosByParamCompleted(object sender, GetOrigenDeDatosByParamCompletedEventArgs e)
        {
            // The conditions short-circuit in order, so Result is read only after cancellation and
            // error are ruled out; a project with no data sources also counts as a failure.
            if (e.Cancelled || e.Error != null || e.Result.OrigenesDeDatos.Count < 1)
            {
                if (ConfigurarDiccionarioDeDatosViewModelLoaded != null)
                {
                    ConfigurarDiccionarioDeDatosViewModelLoaded(this, new ConfigurarDiccionarioDeDatosViewModelEventArgs(ConfigurarDiccionarioDeDatosViewModelResult.Failed,
                                                                                                                         "ObteniendoOrigenDeDatos"));
                }
            }
            else
            {
                // Only the first data source is used when the project has several; its nullable id
                // is unwrapped with Value.
                _IdOrigenDeDatos = e.Result.OrigenesDeDatos[0].mi_IdOrigenDeDatos.Value;
                // Continues the chain; Loaded is not raised at this step.
                ObtenerTablas();
            }
        }

        /// <summary>
        /// Invoca la obtención de las tablas relacionadas con el origen de datos
        /// </summary>
        private void ObtenerTablas()
        {
            OrigenDeDatosTablaBE tablaBE = new OrigenDeDatosTablaBE();

            tablaBE.mi_IdOrigenDeDatos = _IdOrigenDeDatos;

            _TablaModel = new OrigenDeDatosTablaModel();
            // A fresh model and subscription are created each time this runs, which is once per
            // load.
            _TablaModel.GetOrigenDeDatosTablaByParamCompleted += new EventHandler<GetOrigenDeDatosTablaByParamCompletedEventArgs>(_TablaModel_GetOrigenDeDatosTablaByParamCompleted);
            _TablaModel.GetOrigenDeDatosTablaByParam(tablaBE);
        }

        /// <summary>
        /// Manejador de eventos de GetOrigenDeDatosTablaByParam
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _TablaModel_GetOrigenDeDatosTablaByParamCompleted(object sender, GetOrigenDeDatosTablaByParamCompletedEventArgs e)
        {
            if (e.Cancelled || e.Error != null)
            {
                if (ConfigurarDiccionarioDeDatosViewModelLoaded != null)
                {
                    ConfigurarDiccionarioDeDatosViewModelLoaded(this, new ConfigurarDiccionarioDeDatosViewModelEventArgs(ConfigurarDiccionarioDeDatosViewModelResult.Failed,
                                                                                                                         "ObteniendoOrigenDeDatosTablas"));
                }
            }
            else
            {
                // Assigned through the property so bound views are notified.
                Tablas = e.Result.OrigenDeDatosTablas;
                ObtenerAtributos();
            }
        }

        /// <summary>
        /// Obtener los atributos relacionados con el proceso
        /// </summary>
        private void ObtenerAtributos()
        {
            AtributoBE AtributoBE = new AtributoBE();
            // Attributes are requested by process id, not by data source or table;
            // FiltrarAtributos narrows them per table on the client afterwards.
            AtributoBE.mi_IdProceso = _idProceso;

            _AtributoModel = new AtributoModel();
            _AtributoModel.GetAtributoByParamCompleted += new EventHandler<GetAtributoByParamCompletedEventArgs>(_AtributoModel_GetAtributoByParamCompleted);
            _AtributoModel.GetAtributoByParam(AtributoBE);
        }

        /// <summary>
        /// Manejador de eventos de GetAtributoByParam
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _AtributoModel_GetAtributoByParamCompleted(object sender, GetAtributoByParamCompletedEventArgs e)
        {
            if (e.Cancelled || e.Error != null)
            {
                if (ConfigurarDiccionarioDeDatosViewModelLoaded != null)
                {
                    ConfigurarDiccionarioDeDatosViewModelLoaded(this, new ConfigurarDiccionarioDeDatosViewModelEventArgs(ConfigurarDiccionarioDeDatosViewModelResult.Failed,
                                                                                                                         "ObteniendoAtributos"));
                }
            }
            else
            {
                // When the process has no attributes, Atributos and AtributosOriginal stay empty
                // and the load still succeeds.
                if (e.Result.Atributos != null && e.Result.Atributos.Count > 0)
                {
                    // The service's collection replaces the empty one from the constructor, so
                    // bindings see a single change.
                    Atributos = e.Result.Atributos;

                    // Crear un atributo original para des cifrar los cambios luego
                    foreach (AtributoBE att in Atributos)
	                {
                        // Only mi_IdAtributoRelacionado is copied, because Guardar compares just
                        // that field.
                        AtributosOriginal.Add(new AtributoBE{mi_IdAtributoRelacionado = att.mi_IdAtributoRelacionado});
	                }
                }

                // Built after Atributos is filled; when the process has no attributes the list
                // holds only the placeholder.
                ObtenerAtributosRD();

                // Success is reported only after all three requests have completed and the lists
                // are in place.
                if (ConfigurarDiccionarioDeDatosViewModelLoaded != null)
                {
                    ConfigurarDiccionarioDeDatosViewModelLoaded(this, new ConfigurarDiccionarioDeDatosViewModelEventArgs(ConfigurarDiccionarioDeDatosViewModelResult.NoError,
                                                                                                                     ""));
                }
            }
        }

        /// <summary>
        /// Obtener la lista de atributos cuyo proveedor sea el repositorio de datos
        /// </summary>
        private void ObtenerAtributosRD()
        {
            // Only attributes whose type is exactly "Jalrevik" can be chosen as related
            // attributes. The comparison is case-sensitive.
            var query = from c in Atributos
                        where c.msz_TipoAtributo == "Jalrevik"
                        select c;

            // A new collection replaces the old one so the setter raises PropertyChanged.
            AtributosRD = new ObservableCollection<AtributoBE>(query);
            // The placeholder goes first with a null id so it heads the list of choices.
            AtributosRD.Insert(0, new AtributoBE{mi_IdAtributo = null, msz_Nombre = _sz_NoAsignado});
        }

        /// <summary>
        /// Filtra los atributos por tabla
        /// </summary>
        private void FiltrarAtributos()
        {
            // With no current table, the previous AtributosPorTabla list is kept unchanged.
            if (TablaActual != null)
            {
                var query = from c in Atributos
                            where c.mi_IdOrigenDeDatosTabla == TablaActual.mi_IdOrigenDeDatosTabla
                            select c;

                // Rebuilt on every table change with the attributes whose mi_IdOrigenDeDatosTabla
                // equals the current table's id.
                AtributosPorTabla = new ObservableCollection<AtributoBE>(query);
            }
        }

        /// <summary>
        /// Guardar los cambios realizados
        /// </summary>
        public void Guardar()
        {
            // Detectar atributos afectados
            ObservableCollection<AtributoBE> Temp = new ObservableCollection<AtributoBE>();

            // Compares by position, relying on AtributosOriginal having the same length and order
            // as Atributos. For example, with originals [5, null] and current values [5, 7], only
            // the second attribute goes into Temp; null against null counts as unchanged.
            for (int i = 0; i <= Atributos.Count - 1; i++)
            {
                if (Atributos[i].mi_IdAtributoRelacionado != AtributosOriginal[i].mi_IdAtributoRelacionado)
                {
                    Temp.Add(Atributos[i]);
                }
            }

            // Removing before adding keeps exactly one subscription even when Guardar is called
            // several times, because delegates for the same method and target compare equal.
            // _AtributoModel exists only once ObtenerAtributos has run.
            _AtributoModel.AtributoModelUpdated -= new EventHandler<AtributoModelUpdatedEventArgs>(_AtributoModel_AtributoModelUpdated);
            _AtributoModel.AtributoModelUpdated += new EventHandler<AtributoModelUpdatedEventArgs>(_AtributoModel_AtributoModelUpdated);
            // Temp can be empty when nothing changed; it is still sent.
            _AtributoModel.UpdateBatch(Temp);
        }

        private void _AtributoModel_AtributoModelUpdated(object sender, AtributoModelUpdatedEventArgs e)
        {
            if (ConfigurarDiccionarioDeDatosViewModelGuardado != null)
            {
                // A result of zero maps to NoError; any other value maps to Failed.
                if ((int)e.Result == 0)
                {
                    ConfigurarDiccionarioDeDatosViewModelGuardado(this, new ConfigurarDiccionarioDeDatosViewModelEventArgs(ConfigurarDiccionarioDeDatosViewModelResult.NoError,
                                                                                                                         ""));
                }
                else
                {
                    ConfigurarDiccionarioDeDatosViewModelGuardado(this, new ConfigurarDiccionarioDeDatosViewModelEventArgs(ConfigurarDiccionarioDeDatosViewModelResult.Failed,
                                                                                                                         ""));
                }
            }   
        }

        public void Cancelar()
        {
            // Same remove-then-add pattern as in Guardar, so repeated cancels do not stack
            // handlers.
            _AtributoModel.AtributoModelCanceled -= new EventHandler<ActivityCancelCompletedEventArgs>(_AtributoModel_AtributoModelCanceled);
            _AtributoModel.AtributoModelCanceled += new EventHandler<ActivityCancelCompletedEventArgs>(_AtributoModel_AtributoModelCanceled);
            _AtributoModel.Cancel();
        }

        private void _AtributoModel_AtributoModelCanceled(object sender, ActivityCancelCompletedEventArgs e)
        {
            if (ConfigurarDiccionarioDeDatosViewModelCancelado != null)
            {
                // NoError is reported only when the cancel call was neither cancelled nor failed.
                if (!e.Cancelled && e.Error == null)
                {
                    ConfigurarDiccionarioDeDatosViewModelCancelado(this, new ConfigurarDiccionarioDeDatosViewModelEventArgs(ConfigurarDiccionarioDeDatosViewModelResult.NoError,
                                                                                                                             ""));

                }
                else
                {
                    ConfigurarDiccionarioDeDatosViewModelCancelado(this, new ConfigurarDiccionarioDeDatosViewModelEventArgs(ConfigurarDiccionarioDeDatosViewModelResult.Failed,
                                                                                                                             ""));
                }
            }
        }

        #endregion

        #region "Interfase INotifyChanged"

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Shared by every property setter below; does nothing when no one is listening.
        /// </summary>
        protected virtual void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        #endregion

        #region "Propiedades Públicas"

        public ObservableCollection<OrigenDeDatosTablaBE> Tablas
        {
            get { return _Tablas; }
            set
            {
                // Reference comparison: assigning the same collection instance raises no
                // notification.
                if (_Tablas != value)
                {
                    _Tablas = value;
                    OnPropertyChanged("Tablas");
                }
            }
        }

        public ObservableCollection<AtributoBE> Atributos
        {
            get { return _Atributos; }
            set
            {
                if (_Atributos != value)
                {
                    _Atributos = value;
                    OnPropertyChanged("Atributos");
                }
            }
        }

        public List<AtributoBE> AtributosOriginal
        {
            get { return _AtributosOriginal; }
            set
            {
                if (_AtributosOriginal != value)
                {
                    _AtributosOriginal = value;
                    OnPropertyChanged("AtributosOriginal");
                }
            }
        }

        public ObservableCollection<AtributoBE> AtributosPorTabla
        {
            get { return _AtributosPorTabla; }
            set
            {
                if (_AtributosPorTabla != value)
                {
                    _AtributosPorTabla = value;
                    OnPropertyChanged("AtributosPorTabla");
                }
            }
        }

        public ObservableCollection<AtributoBE> AtributosRD
        {
            get { return _AtributosRD; }
            set
            {
                if (_AtributosRD != value)
                {
                    _AtributosRD = value;
                    OnPropertyChanged("AtributosRD");
                }
            }
        }

        public OrigenDeDatosTablaBE TablaActual
        {
            get { return _TablaActual; }
            set
            {
                if (_TablaActual != value)
                {
                    _TablaActual = value;
                    OnPropertyChanged("TablaActual");
                    // Filtering runs after the notification, so AtributosPorTabla is rebuilt each
                    // time the selected table changes.
                    FiltrarAtributos();
                }
            }
        }

        /// <summary>
        /// Determinar si la aplicación se ejecuta en Modo Diseño
        /// </summary>
        public bool IsDesignTime
        {
            get
            {
                // True when there is no application object, or when it is the plain Application
                // type rather than a derived application class.
                return (Application.Current == null || Application.Current.GetType() == typeof(Application));
            }
        }

        #endregion
    }
}
