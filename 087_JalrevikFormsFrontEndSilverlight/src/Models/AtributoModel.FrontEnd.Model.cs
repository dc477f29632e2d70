/*
 * Fetches attribute records through SingleServiceClient, keeps the latest unfiltered reply in one
 * static collection that all instances share, and reports results through events rather than
 * return values. The table and view lookups answer from that collection synchronously when it can
 * serve the request. Otherwise they ask the service by process and filter the reply when it
 * arrives. Every call creates its own client and subscribes its handler to that client, so
 * repeated calls do not stack handlers. Batch update and cancel send App.TrxId and report their
 * completion through their own events.
 */
using System;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using System.Collections.ObjectModel;
using System.Linq;

namespace Jalrevik.Forms.FrontEnd.Silverlight.Models
{
    public class AtributoModel
    {
        /// <summary>
        /// Raised both for service replies and for answers built from the cache; in the cache case
        /// it fires synchronously, inside the calling method, before that method returns.
        /// </summary>
        public event EventHandler<GetAtributoByParamCompletedEventArgs> GetAtributoByParamCompleted;

        /// <summary>
        /// Null until a successful reply is stored or after ClearAtributosCache; the filter methods
        /// read it directly, so they run only after a cache test or an assignment.
        /// </summary>
        private static ObservableCollection<AtributoBE> _atributosCache;

        /// <summary>
        /// Clearing drops the shared collection, so later calls request the attributes again.
        /// </summary>
        public void ClearAtributosCache()
        {
            _atributosCache = null;
        }


        /// <summary>
        /// Sends the given object to the service unchanged as the filter; the handler stores the
        /// whole reply as the cache and passes it on unfiltered.
        /// </summary>
        public void GetAtributoByParam(AtributoBE pAtributoBE)
        {
            SingleServiceClient oClient = new SingleServiceClient(true);
            GetAtributoByParamRequest oRequest = new GetAtributoByParamRequest
            {
                Atributo = pAtributoBE
            };
            oClient.GetAtributoByParamCompleted += new EventHandler<GetAtributoByParamCompletedEventArgs>(oClient_GetAtributoByParamCompleted);
            oClient.GetAtributoByParamAsync(oRequest);
        }


        /// <summary>
        /// Obtiene la lista de atributos de un tipo y origen de dato específico, aprovechando el
        /// caché siempre y cuando la filtración se realice por IdProceso.
        /// </summary>
        /// <param name="pAtributoBE">Debe contener los valoes para filtrar la lista de atributos. 
        /// No espera que el IdOrigenDeDatos sea null, dependiendo del tipo de origen de datos a filtra.</param>
        public void GetAllAtributesByProcesoByOrigenDatosTabla(AtributoBE pAtributoBE)
        {
            // A cache holding attributes of the requested process, or any cache when no process
            // is named, is served without a service call. The cache is static, so it is shared by
            // every AtributoModel instance.
            if (_atributosCache != null && (pAtributoBE.mi_IdProceso == null || _atributosCache.Any(p => p.mi_IdProceso == pAtributoBE.mi_IdProceso)))
            {
                // The response wraps the cache only so that event arguments can be built; its list
                // is replaced by a filtered copy two steps later.
                GetAtributoByParamResponse oResponse = new GetAtributoByParamResponse
                {
                    Atributos = _atributosCache
                };

                // The arguments are results, error, cancelled and user state; Result reads the
                // first results element, so it returns oResponse.
                GetAtributoByParamCompletedEventArgs oCompletedArgs = new GetAtributoByParamCompletedEventArgs(new object[] { oResponse }, null, false, null);

                // Example: the cache holds process 5, and the request has mi_IdProceso 5 and
                // mi_IdOrigenDeDatosTabla 3; subscribers get a new collection of the cached
                // attributes of table 3 whose msz_TipoDeDato is not "No soportado".
                oCompletedArgs.Result.Atributos = FiltrarAtributosPorIdTabla(pAtributoBE);

                // The return sits inside this subscriber check, so with no subscriber the method
                // goes on to call the service even when the cache could answer.
                if (GetAtributoByParamCompleted != null)
                {
                    GetAtributoByParamCompleted(this, oCompletedArgs);
                    return;
                }
            }

            SingleServiceClient oClient = new SingleServiceClient(true);

            // Only the process id is sent, so the reply covers every table and view of the
            // process. If the cache holds process 5 and the request names 7, this path runs and
            // the list for 7 replaces the cache.
            GetAtributoByParamRequest oRequest = new GetAtributoByParamRequest
            {
                Atributo = new AtributoBE
                {
                    mi_IdProceso = pAtributoBE.mi_IdProceso
                }
            };

            // The lambda captures pAtributoBE, so the reply is filtered with this request's table,
            // type and process values when it arrives.
            oClient.GetAtributoByParamCompleted += CompletarConFiltro(() => FiltrarAtributosPorIdTabla(pAtributoBE));
            oClient.GetAtributoByParamAsync(oRequest);
        }


        public void GetAllAtributesByProcesoByOrigenDatosVista(AtributoBE pAtributoBE)
        {
            // Same cache test as the table lookup; a request served here gets the view filter
            // instead.
            if (_atributosCache != null && (pAtributoBE.mi_IdProceso == null || _atributosCache.Any(p => p.mi_IdProceso == pAtributoBE.mi_IdProceso)))
            {
                GetAtributoByParamResponse oResponse = new GetAtributoByParamResponse
                {
                    Atributos = _atributosCache
                };

                GetAtributoByParamCompletedEventArgs oCompletedArgs = new GetAtributoByParamCompletedEventArgs(new object[] { oResponse }, null, false, null);

                oCompletedArgs.Result.Atributos = FiltrarAtributosPorIdVista(pAtributoBE);

                if (GetAtributoByParamCompleted != null)
                {
                    GetAtributoByParamCompleted(this, oCompletedArgs);
                    return;
                }
            }

            SingleServiceClient oClient = new SingleServiceClient(true);

            GetAtributoByParamRequest oRequest = new GetAtributoByParamRequest
            {
                Atributo = new AtributoBE
                {
                    mi_IdProceso = pAtributoBE.mi_IdProceso
                }
            };

            // The view filter is captured with this request, as in the table lookup.
            oClient.GetAtributoByParamCompleted += CompletarConFiltro(() => FiltrarAtributosPorIdVista(pAtributoBE));
            oClient.GetAtributoByParamAsync(oRequest);
        }


        /// <summary>
        /// The service's whole list for the process replaces the cache; the subscribers get it
        /// through pFiltrar, the table or view filter of the request.
        /// </summary>
        private EventHandler<GetAtributoByParamCompletedEventArgs> CompletarConFiltro(Func<ObservableCollection<AtributoBE>> pFiltrar)
        {
            // A new handler is built for each call, so each reply is filtered with its own
            // request. On error the cache is kept and the arguments pass through unchanged.
            return (s, e) =>
            {
                if (e.Error == null)
                {
                    _atributosCache = e.Result.Atributos;
                    e.Result.Atributos = pFiltrar();
                }
                if (GetAtributoByParamCompleted != null)
                    GetAtributoByParamCompleted(s, e);
            };
        }


        void oClient_GetAtributoByParamCompleted(object sender, GetAtributoByParamCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // The whole unfiltered list from the service replaces the cache. The event below
                // still passes the service result as is; table and view lookups apply their
                // filter in CompletarConFiltro.
                _atributosCache = e.Result.Atributos;
            }

            if (GetAtributoByParamCompleted != null)
                GetAtributoByParamCompleted(sender, e);
        }


        private ObservableCollection<AtributoBE> FiltrarAtributosPorIdTabla(AtributoBE pAtributoBE)
        {
            ObservableCollection<AtributoBE> alns = new ObservableCollection<AtributoBE>();

            // Without a table id the cache is narrowed by attribute type and process; with one,
            // type and process are ignored and only the table id and a supported data type count.
            if (!pAtributoBE.mi_IdOrigenDeDatosTabla.HasValue)
            {
                foreach (AtributoBE oln in
                    _atributosCache.Where(p =>
                        p.msz_TipoAtributo == pAtributoBE.msz_TipoAtributo &&
                        p.mi_IdProceso == pAtributoBE.mi_IdProceso))
                {
                    alns.Add(oln);
                }
            }
            else
            {
                foreach (AtributoBE oln in
                    _atributosCache.Where(p =>
                        p.mi_IdOrigenDeDatosTabla == pAtributoBE.mi_IdOrigenDeDatosTabla &&
                        p.msz_TipoDeDato != "No soportado"))
                {
                    alns.Add(oln);
                }
            }

            return alns;
        }


        private ObservableCollection<AtributoBE> FiltrarAtributosPorIdVista(AtributoBE pAtributoBE)
        {
            ObservableCollection<AtributoBE> alns = new ObservableCollection<AtributoBE>();
            // Without a view id the result is an empty collection, whereas the table filter falls
            // back to type and process.
            if (pAtributoBE.mi_IdOrigenDeDatosVista.HasValue)
            {
                foreach (AtributoBE oln in
                    _atributosCache.Where(p => p.mi_IdOrigenDeDatosVista == pAtributoBE.mi_IdOrigenDeDatosVista &&
                        p.msz_TipoDeDato != "No soportado"))
                {
                    alns.Add(oln);
                }
            }

            return alns;
        }



        public event EventHandler<AtributoModelUpdatedEventArgs> AtributoModelUpdated;

        /// <summary>
        /// The batch goes out under App.TrxId, the same transaction id that Cancel sends.
        /// </summary>
        public void UpdateBatch(ObservableCollection<AtributoBE> pAtributosBE)
        {
            SingleServiceClient oClient = new SingleServiceClient(true);

            UpdateBatchAtributoRequest oRequest = new UpdateBatchAtributoRequest
            {
                Atributos = pAtributosBE,
                TrxId = App.TrxId
            };
            oClient.UpdateBatchAtributoCompleted += oClient_UpdateBatchAtributoCompleted;
            oClient.UpdateBatchAtributoAsync(oRequest);
        }


        void oClient_UpdateBatchAtributoCompleted(object sender, UpdateBatchAtributoCompletedEventArgs e)
        {
            // Failed remains the result when the call was cancelled.
            AtributoModelUpdateResult resp = AtributoModelUpdateResult.Failed;

            if (!e.Cancelled)
            {
                // An error is rethrown from the completion handler, so AtributoModelUpdated is
                // raised only for a cancelled call or a successful one.
                if (e.Error == null)
                {
                    // No errors
                    resp = AtributoModelUpdateResult.NoError;
                }
                else
                {
                    // Hubo errores
                    throw e.Error;
                }
            }


            if (this.AtributoModelUpdated != null)
                this.AtributoModelUpdated(this, new AtributoModelUpdatedEventArgs(resp));
        }


        public event EventHandler<ActivityCancelCompletedEventArgs> AtributoModelCanceled;
        public void Cancel()
        {
            SingleServiceClient oClient = new SingleServiceClient(true);

            ActivityCancelRequest oRequest = new ActivityCancelRequest
            {
                TrxId = App.TrxId
            };
            // The handler is attached before the async call starts, so the completion cannot be
            // missed.
            oClient.ActivityCancelCompleted += oClient_ActivityCancelCompleted;
            oClient.ActivityCancelAsync(oRequest);
        }


        void oClient_ActivityCancelCompleted(object sender, ActivityCancelCompletedEventArgs e)
        {
            // The service arguments are relayed unchanged, with the service client as the sender
            // rather than this model.
            if (this.AtributoModelCanceled != null)
                this.AtributoModelCanceled(sender, e);
        }
    }
}
