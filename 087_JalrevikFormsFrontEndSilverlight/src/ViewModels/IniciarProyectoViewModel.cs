using System;
using System.Windows;
using Jalrevik.Forms.FrontEnd.Silverlight.Models;

namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    /// <summary>
    /// Relays completion of the model's cancel call to the view through ActivityCancelCompleted.
    /// </summary>
    public class IniciarProyectoViewModel:System.ComponentModel.INotifyPropertyChanged
    {

        private ProyectoModel _model;

        public IniciarProyectoViewModel()
        {
             _model = new ProyectoModel();

             // Subscribed once in the constructor, so each instance has exactly one handler on its
             // own model.
             _model.CancelActivityCompleted += OnCancelActivityCompleted;
        }

        public event RoutedPropertyChangedEventHandler<bool> ActivityCancelCompleted;
        public void ActivityCancel()
        {
            _model.CancelActivity();
        }

        void OnCancelActivityCompleted(object sender, RoutedEventArgs e)
        {
            // Raised only as a completion signal: sender null, old false, new true, whatever the
            // outcome, since the handler never reads e. The null check skips raising when nobody
            // listens.
            if (ActivityCancelCompleted != null)
                ActivityCancelCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
        }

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
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}
