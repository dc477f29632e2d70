/*
 * Holds one project record and exposes its fields as bindable properties whose setters check input
 * by throwing exceptions and then raise PropertyChanged. Public methods pass requests to a
 * ProyectoModel, and the constructor subscribes to that model's completion events. The handlers
 * either copy the returned data into this object or simply pass the outcome on through this
 * class's own events. A project loaded by id is copied in through the same property setters, so
 * the validation rules apply to data coming back from the service too.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using Jalrevik.Forms.FrontEnd.Silverlight.Models;
using System.Collections.ObjectModel;
using System.Windows;
using Resources;
using Jalrevik.Forms.FrontEnd.Helper;
using System.Windows.Browser;

namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    public class DatosProyectoViewModel : INotifyPropertyChanged
    {

        #region Atributos

        /// <summary>
        /// Stays null until a GetProyectos reply brings a non-null list.
        /// </summary>
        private ObservableCollection<ProyectoBE> _Proyectos;
        /// <summary>
        /// The single record that all field properties read and write, and the one that Guardar and
        /// Finalizar send to the model.
        /// </summary>
        private ProyectoBE _proyecto;
        private ProyectoModel _model;

        #endregion

        #region Eventos

        /// <summary>
        /// Raised by the load handler with a null sender and arguments (false, true), only after
        /// every field has been copied.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> GetOneProyectoByIdCompleted;

        #region Eventos de Llamada Completada

        public event RoutedPropertyChangedEventHandler<bool> AddNewProyectoCompleted;

        public event RoutedPropertyChangedEventHandler<string> AddNewProyectoNotCompleted;

        #endregion

        public event RoutedPropertyChangedEventHandler<bool> GetProyectosCompleted;

        public event EventHandler CancelarCompleted;

        public event EventHandler FinalizarCompleted;

        #endregion

        #region Constructor
        public DatosProyectoViewModel()
        {
            _proyecto = new ProyectoBE();
            _model = new ProyectoModel();

            // Subscribed once per instance, so every reply the model raises is handled by this
            // view model for as long as both live.
            _model.GetOneProyectoByIdCompleted += new RoutedPropertyChangedEventHandler<ProyectoBE>(_model_GetOneProyectoByIdCompleted);
            _model.AddNewProyectoCompleted += new RoutedPropertyChangedEventHandler<ProyectoBE>(_model_AddNewProyectoCompleted);
            _model.AddNewProyectoNotCompleted += new RoutedPropertyChangedEventHandler<string>(_model_AddNewProyectoNotCompleted);
            _model.GetProyectosByParamCompleted += new RoutedPropertyChangedEventHandler<ObservableCollection<ProyectoBE>>(_model_GetProyectosCompleted);
        }

        #endregion

        #region Propiedades

        /// <summary>
        /// Proyectos property
        /// </summary>
        public ObservableCollection<ProyectoBE> Proyectos
        {
            get { return _Proyectos; }
            set
            {
                _Proyectos = value;
                NotifyPropertyChanged("Proyectos");
            }
        }

        /// <summary>
        /// Current Proyect property
        /// </summary>
        public ProyectoBE CurrentProyect
        {
            get { return _proyecto; }
            // Swaps the backing record without raising PropertyChanged, so bound fields refresh
            // only when their own setters run afterwards.
            set { _proyecto = value; }
        }



        public int? IdProyecto
        {
            get { return _proyecto.mi_IdProyecto; }
            set 
            {
                _proyecto.mi_IdProyecto = value;
                NotifyPropertyChanged("IdProyecto");
            }
        }

        public string Nombre
        {
            get { return _proyecto.msz_Nombre; }
            set
            {

                // A throw leaves the stored name unchanged, and the exception message carries the
                // text to show.
                if (String.IsNullOrEmpty(value))
                {
                    throw new Exception("El Nombre es requerido.");
                }
                // Rejects any of \ / : * ? " < > |, so "Obra/Norte" throws and "Obra Norte" is
                // accepted.
                if (value.Contains("\\") || value.Contains("/") || value.Contains(":") || value.Contains("*") || value.Contains("?") || value.Contains("\"") || value.Contains("<") || value.Contains(">") || value.Contains("|"))
	            {
                    throw new Exception(StringLibraryHelper.GetString("ucDatosProyecto|msgCaracteresNoValidos"));
	            }
                _proyecto.msz_Nombre = value;
                NotifyPropertyChanged("Nombre");
            }
        }

        public DateTime? FechaInicio
        {
            get { return _proyecto.mdt_FechaInicio; }
            set 
            {
                _proyecto.mdt_FechaInicio = value;
                NotifyPropertyChanged("FechaInicio");
            }
        }

        public DateTime? FechaFinEstimada
        {
            get
            {
                return _proyecto.mdt_FechaFinEstimada;
            }
            set
            {
                if (value == null)
                {
                    throw new Exception(String.Format("{0}", StringLibraryHelper.GetString("vwIniciarProyecto|errorFechaFinEstimada")));
                }

                // Comparing nullable dates is false when either side is null, so an end date is
                // accepted whenever FechaInicio is unset; a start one day after the end throws.
                if (value < _proyecto.mdt_FechaInicio)
                {
                    throw new Exception(String.Format("{0}", StringLibraryHelper.GetString("vwIniciarProyecto|errorFechaFinEstimadaMenorFechaInicio")));
                }
         
                    _proyecto.mdt_FechaFinEstimada = value;
                    NotifyPropertyChanged("FechaFinEstimada");
                
                
            }
        }

        public DateTime? FechaFin
        {
            get { return _proyecto.mdt_FechaFin; }
            set
            {
                // The null check runs first, so a cleared field reports the required-date message
                // rather than the ordering error.
                if (value == null)
	            {
                    throw new Exception("La fecha es requerida.");
	            }
                if (value < _proyecto.mdt_FechaInicio)
                {
                    throw new Exception(String.Format("{0}", StringLibraryHelper.GetString("vwIniciarProyecto|errorFechaFinMenorFechaInicio")));
                }  
                _proyecto.mdt_FechaFin = value;
                NotifyPropertyChanged("FechaFin");
            }
        }

        public string Responsable
        {
            get { return _proyecto.msz_Responsable; }
            set
            {
                
                // Both null and "" fail, so a responsable has to be chosen before the record is
                // updated.
                if (String.IsNullOrEmpty(value))
                {
                    throw new Exception("Debe seleccionar un Responsable.");
                }
                _proyecto.msz_Responsable = value;
                NotifyPropertyChanged("Responsable");
            }
        }


        #endregion

        #region Eventos Internos

        private void _model_GetOneProyectoByIdCompleted(object sender, RoutedPropertyChangedEventArgs<ProyectoBE> e)
        {
             
            // CurrentProyect is set first so each following setter writes into the new record;
            // re-assigning its own values then runs validation and raises PropertyChanged for each
            // field. A service record with an empty name, a null estimated end or an empty
            // responsable throws here before the completion event is raised.
            CurrentProyect = e.NewValue;
            IdProyecto = e.NewValue.mi_IdProyecto;
            Nombre = e.NewValue.msz_Nombre;
            FechaInicio = e.NewValue.mdt_FechaInicio;
            FechaFinEstimada = e.NewValue.mdt_FechaFinEstimada;
            // Skipped when null because the FechaFin setter rejects null, which lets an unfinished
            // project load.
            if (e.NewValue.mdt_FechaFin != null)
            {
                FechaFin = e.NewValue.mdt_FechaFin;
            }
            Responsable = e.NewValue.msz_Responsable;
            
            // Disparamos el evento en caso de completada
            GetOneProyectoByIdCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));

            
        }


        /// <summary>
        /// Evento disparado cuando los Proyectos han sido devueltos desde la llamada a Servicio
        /// </summary>
        private void _model_GetProyectosCompleted(Object sender, RoutedPropertyChangedEventArgs<ObservableCollection<ProyectoBE>> e)
        {
            // A null reply keeps the previous list, but the completion event is still raised.
            if (e.NewValue != null)
            {
                Proyectos = e.NewValue;
            }
            GetProyectosCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
        }

        /// <summary>
        /// Evento disparado cuando un Proyecto no se ha podido añadir
        /// </summary>
        private void _model_AddNewProyectoNotCompleted(Object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            // Forwards the model's error text as NewValue with a null OldValue, so subscribers
            // read the message from e.NewValue.
            AddNewProyectoNotCompleted(null, new RoutedPropertyChangedEventArgs<string>(null, e.NewValue));
        }


        /// <summary>
        /// Evento disparado cuando un Proyecto se ha aladido con éxito
        /// </summary>
        private void _model_AddNewProyectoCompleted(Object sender, RoutedPropertyChangedEventArgs<ProyectoBE> e)
        {
            // The saved ProyectoBE returned by the model is not copied back, so CurrentProyect
            // keeps the values that were sent.
            AddNewProyectoCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
        }

        #endregion

        #region Métodos Públicos

        public void GetProyectoById()
        {
            // No id is passed; the model decides which project to fetch, and the result arrives
            // through _model_GetOneProyectoByIdCompleted.
            _model.GetOneProyectoById();
        }
        
        public void GetProyectos()
        {
            _model.GetProyectos();
        }
        public void Guardar()
        {
            // Sends the current record as it stands; the result comes back through
            // AddNewProyectoCompleted or AddNewProyectoNotCompleted.
            _model.AddNewProyectos(_proyecto);
        }

        public void Finalizar()
        {
            // The handler is attached before the call starts, so it is already in place when the
            // model reports completion.
            _model.FinalizarProyectoCompleted += new EventHandler(_model_FinalizarProyectoCompleted);
            _model.Finalizar(_proyecto);
        }

        void _model_FinalizarProyectoCompleted(object sender, EventArgs e)
        {
            // Raised with this view model as the sender, unlike the routed completion events
            // above, which pass null.
            if (FinalizarCompleted != null)
            {
                FinalizarCompleted(this, EventArgs.Empty);
            }
        }

        public void Cancelar()
        {
            // Same pattern as Finalizar: subscribe first, then ask the model to cancel.
            _model.CancelActivityCompleted += new RoutedEventHandler(_model_CancelActivityCompleted);
            _model.CancelActivity();
        }
        void _model_CancelActivityCompleted(object sender, RoutedEventArgs e)
        {
            
            if (CancelarCompleted != null)
            {
                CancelarCompleted(this, EventArgs.Empty);
            }
        }
        #endregion
         
        #region Internals
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name passed must match the property's name exactly, or bindings on that property
        /// will not refresh.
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
