/*
 * Fetches a data-source table or view through one asynchronous service call. The service's
 * completion arguments are relayed unchanged to GetOrigenDeDatosTablaVistaByParamCompleted, so
 * subscribers must check e for errors and cancellation.
 */
using System;
using System.Windows;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;

namespace Jalrevik.Forms.FrontEnd.Silverlight.Models
{
    public class OrigenDeDatosTablaVistaModel
    {
        
        #region Obtener un Origen de datos con relaciones relacionadas
        public event EventHandler<GetOrigenDeDatosTablaVistaByParamCompletedEventArgs> GetOrigenDeDatosTablaVistaByParamCompleted;

        public void GetOrigenDeDatosTablaVistaByParam(OrigenDeDatosTablaVistaBE pOrigenDeDatosTablaVistaBE)
        {
            SingleServiceClient oClient = new SingleServiceClient(true);
            GetOrigenDeDatosTablaVistaByParamRequest o = new GetOrigenDeDatosTablaVistaByParamRequest();
            // Only the table/view object is sent, with no TrxId.
            o.OrigenDeDatosTablaVista = pOrigenDeDatosTablaVistaBE;
            oClient.GetOrigenDeDatosTablaVistaByParamCompleted += new EventHandler<GetOrigenDeDatosTablaVistaByParamCompletedEventArgs>(oClient_GetOrigenDeDatosTablaVistaByParamCompleted);
            oClient.GetOrigenDeDatosTablaVistaByParamAsync(o);
        }
        private void oClient_GetOrigenDeDatosTablaVistaByParamCompleted(object sender, GetOrigenDeDatosTablaVistaByParamCompletedEventArgs e)
        {
            // The event is raised only if someone subscribed, and the sender becomes this model
            // rather than the client.
            if (GetOrigenDeDatosTablaVistaByParamCompleted != null)
            {
                GetOrigenDeDatosTablaVistaByParamCompleted(this, e);
            }
        }
        #endregion
    }
}
