/*
 * Holds one process record for editing and sends it to a ProcesoModel to be loaded or saved. Each
 * bindable property reads and writes a field of the shared ProcesoBE and raises its own change
 * notification. GetProceso and Guardar pass that same record to the model. The handlers subscribed
 * in the constructor copy any loaded data back into it, then re-raise the outcome as this class's
 * bool events: (false, true) for success and (false, false) for failure.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Jalrevik.Forms.FrontEnd.Silverlight.Models;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;


namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    public class DatosProcesoViewModel : INotifyPropertyChanged
    {
        #region Variables Privadas
        private ProcesoModel _model;
        /// <summary>
        /// The record that every field property reads and writes. It is created in the constructor
        /// and replaced only through Proceso.
        /// </summary>
        private ProcesoBE _procesoBE;
        
        #endregion
        
        #region Eventos
        public event RoutedPropertyChangedEventHandler<bool> AddNewProcesoCompleted;
        public event RoutedPropertyChangedEventHandler<bool> AddNewProcesoNotCompleted;
        public event RoutedPropertyChangedEventHandler<bool> GetProcesoCompleted;
        #endregion

        #region Propiedades
        /// <summary>
        /// Replacing the record raises only "Proceso". The field properties then read from the new
        /// object, but no notification is raised for them individually.
        /// </summary>
        public ProcesoBE Proceso
        {
            get { return _procesoBE; }
            set
            {
                _procesoBE = value;
                NotifyPropertyChanged("Proceso");
            }
        }

        /// <summary>
        /// Every field property reaches into _procesoBE, so a null Proceso makes both get and set
        /// fail.
        /// </summary>
        public int? IdProceso
        {
            get { return _procesoBE.mi_IdProceso; }
            set { _procesoBE.mi_IdProceso = value; NotifyPropertyChanged("IdProceso"); }
        }

        public int? IdProyecto
        {
            get { return _procesoBE.mi_IdProyecto; }
            set { _procesoBE.mi_IdProyecto = value; NotifyPropertyChanged("IdProyecto"); }
        }
        
        public string Nombre
        {
            get{ return _procesoBE.msz_Nombre;}
            set
            {
                // A null or empty name throws before the field is written, so the record keeps its
                // previous name and no notification is raised. The exception goes back to whoever
                // assigned the value, such as a binding.
                if (string.IsNullOrEmpty(value))
                {
                    throw new Exception("El nombre es requerido.");
                }
                else
                {
                    _procesoBE.msz_Nombre = value;
                }
                NotifyPropertyChanged("Nombre");
            }
        }
        
        public string Descripcion
        {
            get { return _procesoBE.msz_Descripcion; }
            set { _procesoBE.msz_Descripcion = value; NotifyPropertyChanged("Descripcion"); }
        }

        public byte[] Definicion
        {
            get { return _procesoBE.mobj_Definicion; }
            set { _procesoBE.mobj_Definicion = value; NotifyPropertyChanged("Definicion"); }
        }

        public string NombreArchivo
        {
            get { return _procesoBE.msz_NombreArchivo; }
            set
            {
                // Same rule as Nombre: an empty file name is rejected and the stored one is left
                // unchanged.
                if (string.IsNullOrEmpty(value))
                {
                    throw new Exception("Debe seleccionar un archivo de proceso.");
                }
                else
                {
                    _procesoBE.msz_NombreArchivo = value;
                }
                NotifyPropertyChanged("NombreArchivo");
            }
        }
        
        #endregion

        #region Constructores

        public DatosProcesoViewModel()
        {
            _model = new ProcesoModel();
            _procesoBE = new ProcesoBE();
           
            // The model's completion events are the only way results of GetProceso and Guardar
            // reach this class.
            _model.AddNewProcesoCompleted += new RoutedPropertyChangedEventHandler<ProcesoBE>(_model_AddNewProcesoCompleted);
            _model.GetProcesosByParamCompleted += new RoutedPropertyChangedEventHandler<ProcesoBE>(_model_GetProcesosByParamCompleted);
            _model.AddNewProcesoNotCompleted += new RoutedPropertyChangedEventHandler<bool>(_model_AddNewProcesoNotCompleted);
        }

       

        #endregion

        #region Eventos del Modelo
        void _model_AddNewProcesoNotCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // The model's own arguments are discarded, and failure is reported as old and new
            // values both false.
            AddNewProcesoNotCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, false));
        }

        void _model_GetProcesosByParamCompleted(object sender, RoutedPropertyChangedEventArgs<ProcesoBE> e)
        {
            // The loaded record is copied field by field into the existing _procesoBE through the
            // setters, so each field raises its own notification. If the loaded name or file name
            // is empty, its setter throws after the earlier fields have already been overwritten,
            // and GetProcesoCompleted is not raised.
            ProcesoBE l_Proceso = e.NewValue;
            IdProceso = l_Proceso.mi_IdProceso;
            IdProyecto = l_Proceso.mi_IdProyecto;
            Definicion = l_Proceso.mobj_Definicion;
            Descripcion = l_Proceso.msz_Descripcion;
            Nombre = l_Proceso.msz_Nombre;
            NombreArchivo = l_Proceso.msz_NombreArchivo;

            GetProcesoCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
        }

        void _model_AddNewProcesoCompleted(object sender, RoutedPropertyChangedEventArgs<ProcesoBE> e)
        {
           
            AddNewProcesoCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
        }

        #endregion

        #region Invoke Modelo

        public void GetProceso()
        {
            // The current record goes to the model with whatever identifiers it holds at the time
            // of the call.
            _model.GetOneProceso(_procesoBE);
        }

        public void Guardar()
        {
            // The same object that the bindings edit is passed to the model, not a copy made here.
            _model.AddNewProceso(_procesoBE);
        }

        #endregion

        #region Eventos

        public event PropertyChangedEventHandler PropertyChanged;
       
        #endregion

        #region Metodos Privados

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
