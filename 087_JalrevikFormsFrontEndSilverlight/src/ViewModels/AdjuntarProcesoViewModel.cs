/*
 * Wraps a ProyectoModel to cancel an activity: ActivityCancel passes the request to the model, and
 * when the model reports completion the view model raises ActivityCancelCompleted for its own
 * listeners.
 */
#region

using System.ComponentModel;
using System.Windows;
using Jalrevik.Forms.FrontEnd.Silverlight.Models;

#endregion

namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    public class AdjuntarProcesoViewModel : INotifyPropertyChanged
    {
        private ProyectoModel _model;

        #region Delegados

        public event RoutedPropertyChangedEventHandler<bool> ActivityCancelCompleted;

        #endregion

        #region Constructor

        public AdjuntarProcesoViewModel()
        {
            _model = new ProyectoModel();
            // Subscribing in the constructor, before any ActivityCancel call can run, means every
            // completion the model reports gets relayed.
            _model.CancelActivityCompleted += OnCancelActivityCompleted;
        }

        #endregion

        public void ActivityCancel()
        {
            _model.CancelActivity();
        }

        private void OnCancelActivityCompleted(object sender, RoutedEventArgs e)
        {
            if (ActivityCancelCompleted != null)
            {
                // The sender is null and the args carry old value false, new value true, so
                // handlers should read NewValue rather than the sender.
                ActivityCancelCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}
