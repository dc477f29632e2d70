/*
 * Wraps three asynchronous service calls for processes (create, fetch by parameter and cancel
 * activity) and turns their completions into events. Each call builds a new SingleServiceClient,
 * stamps the request with App.TrxId, attaches a private completion handler and starts the call.
 * Results reach the caller only through the public events, so subscribers are attached before
 * calling. Errors from cancel and fetch are rethrown inside the completion handler, while a failed
 * create raises AddNewProcesoNotCompleted.
 */
using System;
using System.Windows;
using System.ServiceModel;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;

namespace Jalrevik.Forms.FrontEnd.Silverlight.Models
{
    public class ProcesoModel
    {
        public event RoutedPropertyChangedEventHandler<ProcesoBE> AddNewProcesoCompleted;
        public event RoutedPropertyChangedEventHandler<ProcesoBE> GetProcesosByParamCompleted;
        public event RoutedPropertyChangedEventHandler<bool> AddNewProcesoNotCompleted;
        public event RoutedPropertyChangedEventHandler<string> OnError;
        public event RoutedEventHandler CancelActivityCompleted;

        public void AddNewProceso(ProcesoBE poProceso)
        {
            SingleServiceClient oSSC = new SingleServiceClient(true);
            AddNewProcesoRequest oANPR = new AddNewProcesoRequest();

            oSSC.AddNewProcesoCompleted += new EventHandler<AddNewProcesoCompletedEventArgs>(oClient_AddNewProcesoCompleted);

            oANPR.TrxId = App.TrxId;
            oANPR.Proceso = poProceso;

            oSSC.AddNewProcesoAsync(oANPR);
        }

        /// <summary>
        /// The result arrives through GetProcesosByParamCompleted, carrying a single process.
        /// </summary>
        public void GetOneProceso(ProcesoBE pProcesoBE)
        {
            SingleServiceClient oClient = new SingleServiceClient(true);
            GetProcesoByParamRequest oRequest = new GetProcesoByParamRequest();
            oClient.GetProcesoByParamCompleted += new EventHandler<GetProcesoByParamCompletedEventArgs>(woClient_GetProcesoByParamCompleted);

            //Se llena los valores en las propiedades necesarias
            oRequest.TrxId = App.TrxId;
            oRequest.Proceso = pProcesoBE;

            oClient.GetProcesoByParamAsync(oRequest);
        }

        public void CancelActivity()
        {
            SingleServiceClient oClient = new SingleServiceClient(true);
            ActivityCancelRequest oRequest = new ActivityCancelRequest();
          
            //Se llena los valores en las propiedades necesarias
            oRequest.TrxId = App.TrxId;

            oClient.ActivityCancelCompleted += new EventHandler<ActivityCancelCompletedEventArgs>(oClient_ActivityCancelCompleted);
            oClient.ActivityCancelAsync(oRequest);
        }

        /// <summary>
        /// A cancelled call raises nothing, and an error is rethrown from the callback. Otherwise
        /// CancelActivityCompleted fires; it is invoked without a null check, so a subscriber must
        /// be attached.
        /// </summary>
        private void oClient_ActivityCancelCompleted(object sender, ActivityCancelCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                if (e.Error != null)
                {
                    throw e.Error;
                }

                this.CancelActivityCompleted(this, new RoutedEventArgs());
            }
        }

        /// <summary>
        /// A success with a non-null Proceso raises AddNewProcesoCompleted with a null sender,
        /// OldValue null and the saved process as NewValue. A success that is cancelled or empty
        /// raises nothing. Any error raises AddNewProcesoNotCompleted with false for both values.
        /// </summary>
        private void oClient_AddNewProcesoCompleted(object sender, AddNewProcesoCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (!e.Cancelled && e.Result != null && e.Result.Proceso != null)
                {
                    this.AddNewProcesoCompleted(null, new RoutedPropertyChangedEventArgs<ProcesoBE>(null, e.Result.Proceso));
                }
            }
            else
            {
                    AddNewProcesoNotCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, false));
            }
        }

        /// <summary>
        /// Only the first process of the result list is reported; an empty or null list or a
        /// cancelled call raises nothing, and an error is rethrown from the callback.
        /// </summary>
        private void woClient_GetProcesoByParamCompleted(object sender, GetProcesoByParamCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (!e.Cancelled)
                {
                    if (e.Result != null && e.Result.Procesos != null && e.Result.Procesos.Count > 0)
                    {
                        this.GetProcesosByParamCompleted(null, new RoutedPropertyChangedEventArgs<ProcesoBE>(null, e.Result.Procesos[0]));
                    }
                }
            }
            else
            {
                throw e.Error;
                
            }
        }

        /// <summary>
        /// Maps a service fault to its Detail.Code and any other exception to the fixed code
        /// "SERVERERROR", then raises OnError with the code as NewValue.
        /// </summary>
        private void LanzarError(Exception pError)
        {
            if (pError is FaultException<ServiceException>)
                OnError(this, new RoutedPropertyChangedEventArgs<string>(null, ((FaultException<ServiceException>)pError).Detail.Code));
            else
                OnError(this, new RoutedPropertyChangedEventArgs<string>(null, "SERVERERROR"));
        }
    }
}
