/*
 * Fetches one activity from the remote service and reports the first match through an event.
 * GetActividadByParam builds the request from the app-wide transaction id and the given criteria,
 * attaches the callback and starts the asynchronous call. The callback raises
 * GetActividadByParamCompleted only when the call succeeded, was not cancelled and returned at
 * least one activity; service errors are rethrown.
 */
using System.Windows;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;

namespace Jalrevik.Forms.FrontEnd.Silverlight.Models
{
    public class ActividadModel
    {
        #region Events

        public event RoutedPropertyChangedEventHandler<ActividadBE> GetActividadByParamCompleted;

        #endregion

        #region Methods

        public void GetActividadByParam(ActividadBE pActividadBE)
        {
            //VARIBALES//
            SingleServiceClient oClient = new SingleServiceClient(true);
            GetActividadByParamRequest oRequest = new GetActividadByParamRequest();
            //FIN//
            //CONFIGURACION//
            oRequest.TrxId = App.TrxId;
            oRequest.Actividad = pActividadBE;

            // A positive App.ActId overrides whatever activity id the caller put in the criteria.
            if (App.ActId > 0)
                pActividadBE.mi_IdActividad = App.ActId;

            // Each call uses a fresh client, so this handler runs only for this request.
            oClient.GetActividadByParamCompleted += oClient_GetActividadByParamCompleted;
            oClient.GetActividadByParamAsync(oRequest);
            //FIN//
        }

        #endregion

        #region InternalCallbacks

        void oClient_GetActividadByParamCompleted(object sender, GetActividadByParamCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A null or empty result list raises no event, so listeners get no reply.
                if (!e.Cancelled && e.Result != null && e.Result.Actividades != null && e.Result.Actividades.Count > 0)
                {
                    // Extra results beyond index 0 are dropped.
                    GetActividadByParamCompleted(null, new RoutedPropertyChangedEventArgs<ActividadBE>(null, e.Result.Actividades[0]));
                }
            }
            else
            {
                throw e.Error;
            }
        }

        #endregion        
    }
}
