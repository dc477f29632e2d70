/*
 * Loads regular expressions asynchronously through FormularioModel, holds them in a bindable
 * collection, tracks the selected one and exposes it as a ValidacionExpresionRegular. The
 * constructor subscribes to the model's completion event, ObtenerExpresionesRegulares starts the
 * load, and the completion handler stores the result and then raises this class's own completion
 * event.
 */
using System.Collections.ObjectModel;
using Jalrevik.Forms.FrontEnd.Silverlight.Models;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using Jalrevik.Forms.FrontEnd.Silverlight.Views;
using System.Windows;
using System.ComponentModel;


namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    public class ValidacionesViewModel : INotifyPropertyChanged
    {
        private FormularioModel _model;
        /// <summary>
        /// Raised only after ExpresionesRegulares has been assigned, with old value false and new
        /// value true, so handlers can read the loaded collection.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> GetAllExpresionesRegularesCompleted;
        private ObservableCollection<ExpresionRegularBE> _expresionesRegulares;
        private ExpresionRegularBE _expresionSelected;
         
        #region Public
        public ValidacionesViewModel()
        {
            _model = new FormularioModel(); 
            // Subscribing here, before any load can be requested, ensures every completion reaches
            // the handler below.
            _model.GetAllExpresionesRegularesCompleted += new RoutedPropertyChangedEventHandler<ObservableCollection<ExpresionRegularBE>>(_model_GetAllExpresionesRegularesCompleted);
        }

        public object ControlFormulas { get; set; }
      
        /// <summary>
        /// Rebuilt from ExpresionSelected on every read, so it returns a new object each time; no
        /// PropertyChanged is raised for it here.
        /// </summary>
        public ValidacionExpresionRegular ValidacionExRegSelected
        {
            get { return GetValidacionExprecionRegular(); }          
        }

        public ObservableCollection<ExpresionRegularBE> ExpresionesRegulares
        {
            get
            {
                return _expresionesRegulares;
            }
            set
            {
                _expresionesRegulares = value;
                NotifyPropertyChanged("ExpresionesRegulares");
            }
        }
         public ExpresionRegularBE ExpresionSelected
        {
            get
            {
                return _expresionSelected;
            }
            set
            {
                // Reassigning the same reference raises no notification.
                if (_expresionSelected != value)
                {
                    _expresionSelected = value;
                    NotifyPropertyChanged("ExpresionSelected");
                }
            }
        }
        #endregion
        #region Private methods

        /// <summary>
        /// Only starts the request; the result arrives later through
        /// _model_GetAllExpresionesRegularesCompleted.
        /// </summary>
        public void ObtenerExpresionesRegulares()
        {
            _model.GetAllRegularExpressions();
        }

        void _model_GetAllExpresionesRegularesCompleted(object sender, RoutedPropertyChangedEventArgs<ObservableCollection<ExpresionRegularBE>> e)
        {
            // Going through the setter raises PropertyChanged for ExpresionesRegulares before the
            // completion event fires.
            this.ExpresionesRegulares = e.NewValue;
            if (GetAllExpresionesRegularesCompleted != null)
                GetAllExpresionesRegularesCompleted(this, new RoutedPropertyChangedEventArgs<bool>(false, true));
        }       

        #endregion

        private ValidacionExpresionRegular GetValidacionExprecionRegular()
        {
            var validacion = new ValidacionExpresionRegular();
           
            // With no selection the caller gets null rather than an empty validation.
            if (_expresionSelected == null) return null;

            validacion.Expresion = _expresionSelected.msz_Expresion;
            validacion.Nombre = _expresionSelected.msz_Nombre;
            validacion.IdExpresionRegular = _expresionSelected.mi_IdExpresionRegular.Value;
            return validacion;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string info)
        {
            // With no subscribers nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
