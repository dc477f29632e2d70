/*
 * Fetches data-source tables from the service and keeps the last successful result in static
 * fields shared by every instance. A request whose parameter matches the last successful one,
 * field by field, is answered at once from fresh copies of the cached rows. Otherwise the service
 * is called. On completion a lambda records the parameter copy, and the handler rebuilds the cache
 * before passing the result on. Callers attach to GetOrigenDeDatosTablaByParamCompleted before
 * calling GetOrigenDeDatosTablaByParam, since the result only arrives through that event.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.ServiceModel;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;

namespace Jalrevik.Forms.FrontEnd.Silverlight.Models
{
    public class OrigenDeDatosTablaModel
    {
        /// <summary>
        /// Rows of the last successful response, shared by all instances; null until the first
        /// success, and left as is when a later call fails.
        /// </summary>
        private static ObservableCollection<OrigenDeDatosTablaBE> _tablasCache;
        /// <summary>
        /// Copy of the parameter that produced _tablasCache; MismosParametros compares it with each
        /// new request to decide whether the cache can answer.
        /// </summary>
        private static OrigenDeDatosTablaBE _tablasCacheParam;

        public event EventHandler<GetOrigenDeDatosTablaByParamCompletedEventArgs> GetOrigenDeDatosTablaByParamCompleted;

        public void GetOrigenDeDatosTablaByParam(OrigenDeDatosTablaBE pOrigenDeDatosTablaBE)
        {
            // The cache is used only when the request parameter matches the one of the last
            // successful call.
            if (_tablasCache != null && MismosParametros(_tablasCacheParam, pOrigenDeDatosTablaBE))
            {
                GetOrigenDeDatosTablaByParamResponse newResult = new GetOrigenDeDatosTablaByParamResponse();
                newResult.OrigenDeDatosTablas = new ObservableCollection<ServiceDispatcher.OrigenDeDatosTablaBE>();
                // Each cached row is copied into a new object and a new collection, so a
                // subscriber that edits the returned rows does not change the cache.
                foreach (var item in _tablasCache)
                {
                    Silverlight.ServiceDispatcher.OrigenDeDatosTablaBE newBdTabla = new ServiceDispatcher.OrigenDeDatosTablaBE();
                    newBdTabla.mi_IdOrigenDeDatos = item.mi_IdOrigenDeDatos;
                    newBdTabla.mi_IdOrigenDeDatosTabla = item.mi_IdOrigenDeDatosTabla;
                    newBdTabla.msz_NombreTabla = item.msz_NombreTabla;

                    newResult.OrigenDeDatosTablas.Add(newBdTabla);
                }
                // Built like a completed service result (no error, not cancelled, no user state),
                // so subscribers handle the cached and remote paths the same way.
                GetOrigenDeDatosTablaByParamCompletedEventArgs newEvento = new GetOrigenDeDatosTablaByParamCompletedEventArgs(
                    new object[] { newResult },
                               null,
                               false,
                               null);

                // With no subscriber this return is skipped, and the method falls through to the
                // service call below.
                if (GetOrigenDeDatosTablaByParamCompleted != null)
                {
                    GetOrigenDeDatosTablaByParamCompleted(this, newEvento);
                    return;
                }
            }

            SingleServiceClient oClient = new SingleServiceClient(true);
            GetOrigenDeDatosTablaByParamRequest oRequest = new GetOrigenDeDatosTablaByParamRequest();

            //Se llena los valores en las propiedades necesarias
            oRequest.OrigenDeDatosTabla = pOrigenDeDatosTablaBE;

            // Copied now so that later edits by the caller to pOrigenDeDatosTablaBE don't alter
            // the key stored for the cache.
            OrigenDeDatosTablaBE oParam = CopiarParametro(pOrigenDeDatosTablaBE);
            // Registered before the main handler and guarded by the same error test, so a success
            // stores the key together with the rebuilt list, and a failure keeps the old key and
            // old list together.
            oClient.GetOrigenDeDatosTablaByParamCompleted += (s, ev) => { if (ev.Error == null) _tablasCacheParam = oParam; };
            oClient.GetOrigenDeDatosTablaByParamCompleted += new EventHandler<GetOrigenDeDatosTablaByParamCompletedEventArgs>(oClient_GetOrigenDeDatosTablaByParamCompleted);
            oClient.GetOrigenDeDatosTablaByParamAsync(oRequest);
        }

        private void oClient_GetOrigenDeDatosTablaByParamCompleted(object sender, GetOrigenDeDatosTablaByParamCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // The service rows are copied, so the cache shares no objects with the result
                // passed on to subscribers below.
                _tablasCache = new ObservableCollection<OrigenDeDatosTablaBE>();
                foreach (var item in e.Result.OrigenDeDatosTablas)
                {
                    OrigenDeDatosTablaBE newBdTabla = new OrigenDeDatosTablaBE();
                    newBdTabla.mi_IdOrigenDeDatos = item.mi_IdOrigenDeDatos;
                    newBdTabla.mi_IdOrigenDeDatosTabla = item.mi_IdOrigenDeDatosTabla;
                    newBdTabla.msz_NombreTabla = item.msz_NombreTabla;

                    _tablasCache.Add(newBdTabla);
                }
            }
            // Raised on success and on failure alike; subscribers check e.Error before reading
            // e.Result.
            if (GetOrigenDeDatosTablaByParamCompleted != null) GetOrigenDeDatosTablaByParamCompleted(this, e);
        }

        /// <summary>
        /// Copies the three fields the comparison uses; a null parameter stays null.
        /// </summary>
        private static OrigenDeDatosTablaBE CopiarParametro(OrigenDeDatosTablaBE p)
        {
            if (p == null) return null;
            OrigenDeDatosTablaBE copia = new OrigenDeDatosTablaBE();
            copia.mi_IdOrigenDeDatos = p.mi_IdOrigenDeDatos;
            copia.mi_IdOrigenDeDatosTabla = p.mi_IdOrigenDeDatosTabla;
            copia.msz_NombreTabla = p.msz_NombreTabla;
            return copia;
        }

        /// <summary>
        /// Matches field by field with object.Equals, so two distinct instances with equal ids and
        /// table name count as the same request; e.g. ids 3 and 7 with name "T" on both sides gives
        /// true.
        /// </summary>
        private static bool MismosParametros(OrigenDeDatosTablaBE a, OrigenDeDatosTablaBE b)
        {
            // Two nulls match; a null against a non-null instance does not.
            if (a == null || b == null) return a == b;
            return Equals(a.mi_IdOrigenDeDatos, b.mi_IdOrigenDeDatos)
                && Equals(a.mi_IdOrigenDeDatosTabla, b.mi_IdOrigenDeDatosTabla)
                && Equals(a.msz_NombreTabla, b.msz_NombreTabla);
        }
    }
}
