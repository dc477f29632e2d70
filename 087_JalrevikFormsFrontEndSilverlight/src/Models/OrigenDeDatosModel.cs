/*
 * Wraps the data-source service calls in the same request-and-event style: each method creates a
 * client, attaches a private handler and starts the asynchronous call, and the handler raises a
 * public event. Errors are not thrown. Instead LanzarError routes them into a code on the OnError
 * event, so OnError must be subscribed before any call that can fail. GetOrigenDeDatosByParam is
 * the exception, forwarding the raw completion arguments, error included, to its subscriber.
 */
using System;
using System.Windows;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using System.Collections.ObjectModel;


namespace Jalrevik.Forms.FrontEnd.Silverlight.Models
{
    public class OrigenDeDatosModel
    {
        #region Obtener las bases de datos

        /// <summary>
        /// Evento que se lanza cuando se finaliza la consulta de las bases de datos
        /// </summary>
        public event RoutedPropertyChangedEventHandler<ObservableCollection<string>> GetBasesDeDatosCompleted;

        
        /// <summary>
        /// Obtiene las bases de datos del OD seleccionado
        /// </summary>
        /// <param name="pOrigenDeDatosBE"></param>
        public void GetBasesDeDatos(OrigenDeDatosBE pOrigenDeDatosBE)
        {
            // A client per call keeps each handler attached to a single request.
            SingleServiceClient oClient = new SingleServiceClient(true);
            GetBasesDeDatosRequest o = new GetBasesDeDatosRequest();
            // Only the data source is sent, with no TrxId.
            o.OrigenDeDatos = pOrigenDeDatosBE;
            oClient.GetBasesDeDatosCompleted += new EventHandler<GetBasesDeDatosCompletedEventArgs>(oClient_GetBasesDeDatosCompleted);
            oClient.GetBasesDeDatosAsync(o);
        }

        private void oClient_GetBasesDeDatosCompleted(object sender, GetBasesDeDatosCompletedEventArgs e)
        {
            // A cancelled call raises neither the result event nor OnError.
            if (!e.Cancelled)
            {
                if (e.Error != null)
                {
                    // The return keeps the result event from firing after an error has been
                    // reported.
                    LanzarError(e.Error);
                    return;

                }

                // A null list raises nothing, but an empty list is still raised, unlike the form
                // model's list handlers.
                if (e.Result != null && e.Result.BasesDeDatos != null)
                    this.GetBasesDeDatosCompleted(this, new RoutedPropertyChangedEventArgs<ObservableCollection<string>>(null, e.Result.BasesDeDatos));
            }
        }

        #endregion

        #region Añadir un origen de datos

        /// <summary>
        /// Evento que se lanza cuando se finaliza la adicion del origen de datos
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> AddNewOrigenDeDatosCompleted;

        /// <summary>
        /// Añade un origen de datos nuevo
        /// </summary>
        /// <param name="pOrigenDeDatosBE"></param>
        /// <param name="pbSendTrxId"></param>
        public void AddNewOrigenDeDatos(OrigenDeDatosBE pOrigenDeDatosBE, string pszNombreProyecto, int piIdProceso, Boolean pbSendTrxId)
        {
            SingleServiceClient oClient = new SingleServiceClient(true);
            AddNewOrigenDeDatosRequest o = new AddNewOrigenDeDatosRequest();
            o.OrigenDeDatos = pOrigenDeDatosBE;
            o.IdProceso = piIdProceso;
            o.NombreProyecto = pszNombreProyecto;


            // When pbSendTrxId is false, TrxId is left unset on the request.
            if (pbSendTrxId)
                o.TrxId = App.TrxId;

            oClient.AddNewOrigenDeDatosCompleted += new EventHandler<AddNewOrigenDeDatosCompletedEventArgs>(oClient_AddNewOrigenDeDatosCompleted);
            oClient.AddNewOrigenDeDatosAsync(o);
        }

        private void oClient_AddNewOrigenDeDatosCompleted(object sender, AddNewOrigenDeDatosCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                if (e.Error != null)
                {
                    LanzarError(e.Error);
                    return;

                }

                // Always reports true, with false as the old value, once no error occurred; the
                // response body is not inspected.
                this.AddNewOrigenDeDatosCompleted(this, new RoutedPropertyChangedEventArgs<bool>(false, true));
            }
        }

        #endregion

        #region Actualizar un origen de datos

        /// <summary>
        /// Evento que se lanza cuando finaliza la actualización del origen de datos
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> UpdateOrigenDeDatosCompleted;

        /// <summary>
        /// Actualiza un origen de datos
        /// </summary>
        /// <param name="pOrigenDeDatosBE"></param>
        public void UpdateOrigenDeDatos(OrigenDeDatosBE pOrigenDeDatosBE, string pszNombreProyecto, int piIdProceso)
        {
            SingleServiceClient oClient = new SingleServiceClient(true);
            UpdateOrigenDeDatosRequest o = new UpdateOrigenDeDatosRequest();
            // Unlike AddNewOrigenDeDatos, the update never sends a TrxId.
            o.OrigenDeDatos = pOrigenDeDatosBE;
            o.IdProceso = piIdProceso;
            o.NombreProyecto = pszNombreProyecto;
            oClient.UpdateOrigenDeDatosCompleted += new EventHandler<UpdateOrigenDeDatosCompletedEventArgs>(oClient_UpdateOrigenDeDatosCompleted);
            oClient.UpdateOrigenDeDatosAsync(o);
        }

        private void oClient_UpdateOrigenDeDatosCompleted(object sender, UpdateOrigenDeDatosCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                if (e.Error != null)
                {
                    LanzarError(e.Error);
                    return;

                }

                // Same fixed true value as the add handler; success here only means the call
                // returned no error.
                this.UpdateOrigenDeDatosCompleted(this, new RoutedPropertyChangedEventArgs<bool>(false, true));
            }
        }

        #endregion

        #region Cancelar Actividad

        /// <summary>
        /// Evento que se lanza cuando finaliza la cancelación de la actividad
        /// </summary>
        public event RoutedEventHandler CancelActivityCompleted;

        /// <summary>
        /// Cancela la actividad actual
        /// </summary>
        public void CancelActivity()
        {
            SingleServiceClient oClient = new SingleServiceClient(true);
            ActivityCancelRequest o = new ActivityCancelRequest();
            // The activity to cancel is identified only by the current App.TrxId.
            o.TrxId = App.TrxId;
            oClient.ActivityCancelCompleted += new EventHandler<ActivityCancelCompletedEventArgs>(oClient_ActivityCancelCompleted);
            oClient.ActivityCancelAsync(o);
        }

        private void oClient_ActivityCancelCompleted(object sender, ActivityCancelCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                if (e.Error != null)
                {
                    LanzarError(e.Error);
                    return;

                }

                // RoutedEventArgs carries no data; reaching this line means the cancel call
                // finished without error. CancelActivityCompleted must already be subscribed.
                CancelActivityCompleted(this, new RoutedEventArgs());
            }
        }


        #endregion

        #region Metodo para capturar las excepciones

        /// <summary>
        /// Gestiona los mensajes de excepción
        /// </summary>
        /// <param name="pError"></param>
        private void LanzarError(System.Exception pError)
        {
            // A service fault carrying ServiceException yields its Detail.Code. Any other
            // exception yields the fixed code SERVERERROR, so subscribers only ever see codes.
            if (pError is System.ServiceModel.FaultException<ServiceException>)
                this.OnError(this, new RoutedPropertyChangedEventArgs<string>(null, ((System.ServiceModel.FaultException<ServiceException>)pError).Detail.Code));
            else
                this.OnError(this, new RoutedPropertyChangedEventArgs<string>(null, "SERVERERROR"));

        }

        /// <summary>
        /// LanzarError invokes this without a null check.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<string> OnError;

        #endregion

        #region Obtener un Origen de datos con relaciones relacionadas
        /// <summary>
        /// Permite obtener un Origen de datos con sus relaciones
        /// </summary>
        /// <param name="pOrigenDeDatosBE"></param>
        public void GetOrigenDeDatosByParam(OrigenDeDatosBE pOrigenDeDatosBE)
        {
            SingleServiceClient oClient = new SingleServiceClient(true);
            GetOrigenDeDatosByParamRequest o = new GetOrigenDeDatosByParamRequest();
            // No TrxId is sent; the data source alone selects what is returned.
            o.OrigenDeDatos = pOrigenDeDatosBE;
            oClient.GetOrigenDeDatosByParamCompleted += new EventHandler<GetOrigenDeDatosByParamCompletedEventArgs>(oClient_GetOrigenDeDatosByParamCompleted);
            oClient.GetOrigenDeDatosByParamAsync(o);
        }
        /// <summary>
        /// Evento que se lanza cuando se finaliza el servicio de obtener un Origen de datos incluyendo sus relaciones
        /// </summary>
        public event EventHandler<GetOrigenDeDatosByParamCompletedEventArgs> GetOrigenDeDatosByParamCompleted;

        /// <summary>
        /// No cancel, error or null checks: subscribers must inspect e.Error and e.Cancelled
        /// themselves, and the event must be subscribed beforehand. The client, not this model, is
        /// passed as sender.
        /// </summary>
        private void oClient_GetOrigenDeDatosByParamCompleted(object sender, GetOrigenDeDatosByParamCompletedEventArgs e)
        {
            this.GetOrigenDeDatosByParamCompleted(sender, e);
        }
        #endregion

    }
}
