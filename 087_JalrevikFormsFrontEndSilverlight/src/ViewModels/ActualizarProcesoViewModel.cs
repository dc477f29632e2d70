/*
 * Wraps a ProyectoModel to cancel an activity and passes the model's completion on as this view
 * model's own ActivityCancelCompleted event. The constructor subscribes to the model once, so each
 * completion the model reports raises ActivityCancelCompleted with old value false and new value
 * true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ServiceModel;
using Jalrevik.Forms.FrontEnd.Silverlight.Models;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using Jalrevik.Forms.FrontEnd.Helper;
using System.ComponentModel;


namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    public class ActualizarProcesoViewModel : INotifyPropertyChanged
    {
        private ProyectoModel _model;
        
        public event RoutedPropertyChangedEventHandler<Boolean> ActivityCancelCompleted;

        public ActualizarProcesoViewModel()
        {
            _model                      = new ProyectoModel();
            _model.CancelActivityCompleted += OnCancelActivityCompleted;
        }
        
        public void ActivityCancel()
        {
            _model.CancelActivity();
        }

        private void OnCancelActivityCompleted(object sender, RoutedEventArgs e)
        {
            if (ActivityCancelCompleted != null)
            {
                // Handlers get a null sender and fixed false-to-true values, so the event carries
                // no result from the model, only the fact that it finished.
                ActivityCancelCompleted(null, new RoutedPropertyChangedEventArgs<Boolean>(false, true));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
