using System;
using System.ComponentModel;
using System.Windows;
using Jalrevik.Forms.FrontEnd.Silverlight.Models;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;

namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    /// <summary>
    /// Drives the download, confirm and cancel steps of a project deploy. All four public events
    /// are raised without a null check, so each needs a subscriber before the matching call is
    /// made.
    /// </summary>
    public class GenerarDeployViewModel : INotifyPropertyChanged 
    {
        /// <summary>
        /// Error codes travel in NewValue of the event args.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<string> OnErrorViewModel;
        public event RoutedEventHandler DownloadDeployCompleted;
        public event RoutedEventHandler ConfirmarDeployCompleted;
        public event RoutedEventHandler ActivityCancelCompleted;
        
        private ProyectoModel _model;
        private byte[] _deploy;

        private int iIdProyecto;
        private String szNombreProyecto;
        private bool bIsBusy;
        private bool bIsDeployDownloaded;
        /// <summary>
        /// Deploy como arrays de bytes
        /// </summary>
        public byte[] Deploy
        {
            get { return _deploy; }
            set { _deploy = value; }
        }
        /// <summary>
        /// Id del proyecto seleccionado
        /// </summary>
        public int IdProyecto
        {
            get { return iIdProyecto; }
            set { iIdProyecto = value; }
        }

        /// <summary>
        /// Combre del proyecto seleccionado
        /// </summary>
        public String NombreProyecto
        {
            get { return szNombreProyecto; }
            set { szNombreProyecto = value; }
        }

        /// <summary>
        /// Flag que indica que hay algun proceso en ejecución de la aplicación
        /// </summary>
        public bool IsBusy
        {
            get { return bIsBusy; }
            set { bIsBusy = value; }
        }

        /// <summary>
        /// Flag que indica que el deploy se ha bajado
        /// </summary>
        public bool IsDeployDownloaded
        {
            get { return bIsDeployDownloaded; }
            set { bIsDeployDownloaded = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public GenerarDeployViewModel()
        {
            // Each instance owns its model and subscribes to the model's events once, here.
            _model = new ProyectoModel();
            IsBusy = false;
            bIsDeployDownloaded = false;
            
            _model.ConfirmarDeployCompleted += OnConfirmarDeployCompleted;
            _model.CancelActivityCompleted += OnCancelActivityCompleted;
            _model.DownloadDeployCompleted += OnDownloadDeployCompleted;
            _model.OnError += OnError;
        }

        /// <summary>
        /// Descarga el deploy
        /// </summary>
        public void DownloadDeploy()
        {

            ProyectoBE oProyecto = SetProyecto();
            _model.DownloadDeploy(oProyecto);
            // IsBusy is cleared only by the completion or error handler.
            IsBusy = true;

        }


        /// <summary>
        /// Actualiza el estado del proyecto
        /// </summary>
        public void ActualizarEstadoProyecto()
        {
            ProyectoBE oProyecto = SetProyecto();
            _model.UpdateEstado(oProyecto);
            // The flag is set as soon as the request is sent, without waiting for a reply.
            // ConfirmarDeploy is gated on this call, not on DownloadDeploy.
            IsDeployDownloaded = true;

        }

        /// <summary>
        /// Confirma activitiy a back
        /// </summary>
        public void ConfirmarDeploy()
        {
            //si anteriormente se ha descargado el deploy, se envia la peticion , sino mostramos error
            if (IsDeployDownloaded)
            {
                // The confirm request carries no project; it is sent with no arguments.
                _model.ConfirmarDeploy();

                IsBusy = true;
            }
            else
                OnErrorViewModel(this,new RoutedPropertyChangedEventArgs<string>(null,"DEPLOYNODESCARGADO"));

        }

        /// <summary>
        /// Cancela activitiy a back
        /// </summary>
        public void ActivityCancel()
        {
            _model.CancelActivity();

            IsBusy = true;
        }


        #region Event Handlers

        /// <summary>
        /// Evento de descarga de deploy
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDownloadDeployCompleted(object sender, RoutedPropertyChangedEventArgs<byte[]> e)
        {
            // A null result leaves Deploy unchanged and raises no completion, but busy is still
            // cleared.
            if (e.NewValue != null) {
                Deploy = e.NewValue;
                // Raised before IsBusy is reset, so handlers still see the view model as busy.
                DownloadDeployCompleted(this, new RoutedEventArgs());
            }
            IsBusy = false;
        }

        /// <summary>
        /// Evento de error en una comunicación por wcf
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnError(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            // The old and new values are forwarded unchanged.
            OnErrorViewModel(this, new RoutedPropertyChangedEventArgs<string>(e.OldValue, e.NewValue));
            IsBusy = false;
        }


        /// <summary>
        /// Evento que se dispara cuando termina la confirmacion a back
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnConfirmarDeployCompleted(object sender, RoutedPropertyChangedEventArgs<Boolean> e)
        {

            // Busy is cleared before the event is raised, so handlers see the view model as idle.
            IsBusy = false;
            ConfirmarDeployCompleted(this, new RoutedEventArgs());
        }

        /// <summary>
        /// Evento que se dispara cuando termina la cancelacion a back
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelActivityCompleted(object sender, RoutedEventArgs e)
        {
            IsBusy = false;
            ActivityCancelCompleted(this, new RoutedEventArgs());
        }

        /// <summary>
        /// Settea un objeto de entidad ProyectoBE con el Id y Nombre del proyecto seleccionado
        /// </summary>
        /// <returns>ProyectoBE</returns>
        private ProyectoBE SetProyecto()
        {
            // A new entity is built on each call from the current IdProyecto and NombreProyecto.
            // Later property changes do not affect requests already sent.
            ProyectoBE oProyecto = new ProyectoBE
            {
                mi_IdProyecto = this.IdProyecto,
                msz_Nombre = this.NombreProyecto
            };
            return oProyecto;
        }

        #endregion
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
