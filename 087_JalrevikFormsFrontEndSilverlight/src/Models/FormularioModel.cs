/*
 * Wraps calls to the forms service: each public method builds a new SingleServiceClient, attaches
 * a private completion handler, fills a request (often stamped with App.TrxId) and starts the
 * asynchronous call. The handler later raises a public event carrying the result as the new value.
 * Subscribe to the matching event before calling, since most handlers raise it without a null
 * check. Most handlers raise nothing for cancelled calls or missing results, and they rethrow
 * service errors. Only the front-end download keeps state in fields, chaining one request per 2 MB
 * chunk until the reported file size is reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using System.Collections.ObjectModel;

namespace Jalrevik.Forms.FrontEnd.Silverlight.Models
{
    /// <summary>
    /// One instance can run several different calls at once, because each call uses its own client.
    /// The download is the exception, since DownloadFrontEnd resets the shared fields that its
    /// chunk handler reads.
    /// </summary>
    public class FormularioModel
    {
        #region Variables

        #region Variables para el metodo Descargar FrontEnd
        /// <summary>
        /// Se almacenará el objeto serializado en la web
        /// </summary>
        List<byte> _file;
        /// <summary>
        /// Cantidad de bytes que se va a transferir a la vez
        /// </summary>
        const int _BufferSize = 2 * 1024 * 1024; // 2 MB
        /// <summary>
        /// Lleva un control en cuál parte del objeto serializado se quedó la comunicación
        /// </summary>
        long _Offset;

        /// <summary>
        /// Variable que almacena la solicitud BE de negocio para el proceso de petición de partes
        /// </summary>
        private ProyectoBE _ProyectoBE;

        /// <summary>
        /// Variable que almacena la solicitud definición para formulario 
        /// </summary>
        private FormularioDef _Formulario;
        #endregion

        #region Eventos para llamar en los Servicios

        #region Eventos para Obtener Expresiones Regulares
        /// <summary>
        /// Evento que se disparar al terminar el llamado al metodo 'GetRegularsExpressionsByParam'
        /// </summary>
        public event RoutedPropertyChangedEventHandler<ObservableCollection<ExpresionRegularBE>> GetAllExpresionesRegularesCompleted;
        #endregion Eventos para Obtener Expresiones Regulares

        #region Eventos para Obtener un Formulario por IdProceso
        /// <summary>
        /// Raised only when the process has at least one form; an empty list from the service
        /// produces no event at all.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<ObservableCollection<FormularioBE>> GetFormulariosByIdProcesoCompleted;
        #endregion

        #region Eventos para obtener la definición de un formulario
        /// <summary>
        /// Raised with a null sender and the definition as NewValue; a null definition produces no
        /// event.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<FormularioDef> GetFormDefinitionCompleted;
        #endregion

        #region Eventos para actualizar un formulario
        /// <summary>
        /// Carries the FormularioBE returned by the service, not the FormularioDef that was sent.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<FormularioBE> SaveFormularioCompleted;
        #endregion

        #region Eventos para descarga el Front End
        /// <summary>
        /// Receives the concatenated bytes of every chunk once the offset reaches the file size
        /// reported by the server.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<byte[]> DownloadDeployCompleted;
        #endregion

        #region Eventos para obtener la URL del Formulario
        /// <summary>
        /// Unlike the other result events here, this one is raised with this model as sender.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<string> GetUrlPReviweFormCompleted;
        #endregion


        #endregion

        #endregion

        #region Metodos

        #region Obtener la definición del formulario para el Front End
        /// <summary>
        /// Método que obtiene la definción del formulario por IdFormulario
        /// </summary>
        /// <param name="pIdFormulario"></param>
        public void GetFormDefinition(int pIdFormulario)
        {
            // A fresh client per call means the handler below is attached once, to a client used
            // only for this request, so subscriptions do not pile up across repeated calls.
            SingleServiceClient oClient = new SingleServiceClient(true);
            GetFormularioDefinitionByIdFormularioRequest o = new GetFormularioDefinitionByIdFormularioRequest();
            oClient.GetFormularioDefinitionByIdFormularioCompleted += new EventHandler<GetFormularioDefinitionByIdFormularioCompletedEventArgs>(oClient_GetFormularioDefinitionByIdFormularioCompleted);
            o.TrxId = App.TrxId;
            o.IdFormulario = pIdFormulario;

            // Returns at once; the definition arrives later through GetFormDefinitionCompleted.
            oClient.GetFormularioDefinitionByIdFormularioAsync(o);
        }
        #endregion

        #region Obtener un Formulario por Id Proceso
        /// <summary>
        /// Método que retorna la lista de formularios según parametros definidos en GetFormularioByIdProceso
        /// </summary>
        public void GetFormulariosByIdProceso(int pIdProceso, bool pConEstadoFinalizado)
        {
            SingleServiceClient oClient = new SingleServiceClient(true);
            GetFormularioByIdProcesoRequest o = new GetFormularioByIdProcesoRequest();
            oClient.GetFormularioByIdProcesoCompleted += new EventHandler<GetFormularioByIdProcesoCompletedEventArgs>(oClient_GetFormularioByIdProcesoCompleted);
            o.TrxId = App.TrxId;
            o.IdProceso = pIdProceso;
            // Passed through unchanged; which forms it includes or leaves out is decided by the
            // service.
            o.EsEstadoFinalizado = pConEstadoFinalizado;

            oClient.GetFormularioByIdProcesoAsync(o);
        }
        #endregion

        #region Actualizar un Formulario

        /// <summary>
        /// Método que sirve para actualizar un formulario
        /// </summary>
        /// <param name="pIdActividad"></param>
        /// <param name="pIdFormulario"></param>
        /// <param name="poProyectoBE"></param>
        /// <param name="pFormDef"></param>
        /// <param name="pFinalizado"></param>
        public void SaveFormulario(int? pIdActividad, int? pIdFormulario, ProyectoBE poProyectoBE, FormularioDef pFormDef, bool pFinalizado, bool pEsNuevoFormulario, bool pEsReutilizarFormulario, Boolean pEsRealizarActivityend)
        {
            SingleServiceClient oClient = new SingleServiceClient(true);
            SaveFormularioRequest o = new SaveFormularioRequest();
            oClient.SaveFormularioCompleted += new EventHandler<SaveFormularioCompletedEventArgs>(oClient_SaveFormularioCompleted);
            o.TrxId = App.TrxId;
            o.IdFormulario = pIdFormulario;
            o.IdActividad = pIdActividad;
            o.Formulario = pFormDef;
            o.Finalizado = pFinalizado;
            o.EsNuevoFormulario = pEsNuevoFormulario;
            o.EsReutilizarFormulario = pEsReutilizarFormulario;
            // poProyectoBE is dereferenced here, so it must not be null; only its id and name are
            // sent, not the whole object.
            o.IdProyecto = poProyectoBE.mi_IdProyecto;
            o.NombreProyecto = poProyectoBE.msz_Nombre;
            o.esRealizarActivityEnd = pEsRealizarActivityend;

            oClient.SaveFormularioAsync(o);
        }

        #endregion

        #region Realizar descargar del Front End
        /// <summary>
        /// Método que hace la descarga del archivo serializado del Front End dependiendo del proyecto y del formulario
        /// </summary>
        /// <param name="poProyectoBE"></param>
        /// <param name="poFormulario"></param>
        public void DownloadFrontEnd(ProyectoBE poProyectoBE, FormularioDef poFormulario)
        {
            SingleServiceClient oClient = new SingleServiceClient(true);

            // A chain still running on this instance shares these fields, so start only one
            // download at a time per model.
            _file = new List<byte>();
            _Offset = 0;
            // Kept in fields because the chunk handler must rebuild the same request for each
            // following offset.
            _ProyectoBE = poProyectoBE;
            _Formulario = poFormulario;

            DownloadFrontEndChunkRequest request = new DownloadFrontEndChunkRequest();
            request.Proyecto = poProyectoBE;
            request.Formulario = poFormulario;
            request.BufferSize = _BufferSize;
            request.Offset = _Offset;

            oClient.DownloadFrontEndChunkCompleted += new EventHandler<DownloadFrontEndChunkCompletedEventArgs>(OClient_DownloadFrontEndChunkCompleted);
            oClient.DownloadFrontEndChunkAsync(request);


        }

        /// <summary>
        /// Drives the download as a chain of callbacks rather than a loop. Each completed chunk is
        /// appended, and then either the next request is issued or the whole file is delivered.
        /// </summary>
        private void OClient_DownloadFrontEndChunkCompleted(object sender, DownloadFrontEndChunkCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                // Errors are rethrown from the callback, and the bytes gathered so far are never
                // delivered.
                if (e.Error != null) throw e.Error;
                // A null result or chunk ends the chain without raising DownloadDeployCompleted,
                // so the caller gets no signal.
                if (e.Result != null && e.Result.Chunk != null)
                {
                    _file.AddRange(e.Result.Chunk);
                    // The offset grows by the full buffer size, not by the chunk length. Example:
                    // FileSize 5,242,880 gives requests at offsets 0, 2,097,152 and 4,194,304.
                    // After the third chunk the offset is 6,291,456, so the chain ends.
                    _Offset += _BufferSize;

                    // FileSize is read from each response; a size of 0 stops after the first
                    // chunk.
                    if (_Offset < e.Result.FileSize)
                    {
                        // Each follow-up request gets its own client and subscribes this same
                        // method again.
                        SingleServiceClient oClient = new SingleServiceClient(true);
                        DownloadFrontEndChunkRequest request = new DownloadFrontEndChunkRequest();
                        request.Proyecto = _ProyectoBE;
                        request.Formulario = _Formulario;
                        request.BufferSize = _BufferSize;
                        request.Offset = _Offset;
                        oClient.DownloadFrontEndChunkCompleted += new EventHandler<DownloadFrontEndChunkCompletedEventArgs>(OClient_DownloadFrontEndChunkCompleted);
                        oClient.DownloadFrontEndChunkAsync(request);
                    }
                    else
                    {
                        // Invoked without a null check, so DownloadDeployCompleted must be
                        // attached before DownloadFrontEnd is called.
                        DownloadDeployCompleted(this, new RoutedPropertyChangedEventArgs<byte[]>(null, _file.ToArray()));
                    }
                }

            }
        }
        #endregion
        #endregion

        #region Obtener todas las expresiones regulares del servicio
        /// <summary>
        /// Metodo que obtiene el listado de expresiones regulares.
        /// </summary>
        public void GetAllRegularExpressions()
        {
            SingleServiceClient oClient = new SingleServiceClient(true);
            // The request is sent with no fields set, not even TrxId.
            GetRegularsExpressionsByParamRequest o = new GetRegularsExpressionsByParamRequest();
            oClient.GetRegularsExpressionsByParamCompleted += new EventHandler<GetRegularsExpressionsByParamCompletedEventArgs>(oClient_GetRegularsExpressionsByParamCompleted);
            oClient.GetRegularsExpressionsByParamAsync(o);
        }
        #endregion

        #region Obtener la URL del Preview que muestra los formularios del objeto que tenemos
        /// <summary>
        /// Método que obtiene la URL que muestra la previsualización del formulario
        /// </summary>
        public void GetUrlPreviewForm(ProyectoBE poProyectoBE, FormularioDef poFormulario)
        {
            SingleServiceClient oClient = new SingleServiceClient(true);

            // No TrxId is sent; only the project and form identify the preview.
            GetUrlPreviewFormRequest request = new GetUrlPreviewFormRequest();
            request.Proyecto = poProyectoBE;
            request.Formulario = poFormulario;
            oClient.GetUrlPreviewFormCompleted += new EventHandler<GetUrlPreviewFormCompletedEventArgs>(oClient_GetUrlPreviewFormCompleted);
            oClient.GetUrlPreviewFormAsync(request);
        }
        #endregion



        #region Cancelar Actividad
        /// <summary>
        /// Evento para cancelar la actividad
        /// </summary>
        public event EventHandler<ActivityCancelCompletedEventArgs> FormularioModelCanceled;
       
        /// <summary>
        /// Metodo para consumir el servicio actividad cancel
        /// </summary>
        public void ActivityCancel()
        {
            SingleServiceClient oClient = new SingleServiceClient(true);
            ActivityCancelRequest o = new ActivityCancelRequest();
            // Only the transaction id is sent, so the activity being cancelled is whatever
            // App.TrxId currently names.
            o.TrxId = App.TrxId;
            oClient.ActivityCancelCompleted += new EventHandler<ActivityCancelCompletedEventArgs>(oClient_ActivityCancelCompleted);
            oClient.ActivityCancelAsync(o);
        }

        /// <summary>
        /// Forwards the service arguments with the client as sender, so errors and cancellation
        /// reach subscribers inside e instead of being thrown. With no subscriber nothing happens.
        /// </summary>
        private void oClient_ActivityCancelCompleted(object sender, ActivityCancelCompletedEventArgs e)
        {
            if (FormularioModelCanceled != null)
            {
                FormularioModelCanceled(sender, e);
            }
        }
        #endregion

        #region Eventos Controles

        #region Evento que se lanza cuando termina el servicio que llama las expresiones regulares, luego de cargar la pagina
        /// <summary>
        /// The sender passed on is null, not this model.
        /// </summary>
        private void oClient_GetRegularsExpressionsByParamCompleted(object sender, GetRegularsExpressionsByParamCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // An empty list is treated like no result: no event and no error.
                if (!e.Cancelled && e.Result != null && e.Result.ListaExpresionesRegulares != null
                    && e.Result.ListaExpresionesRegulares.Count > 0)
                {
                    GetAllExpresionesRegularesCompleted(null, 
                        new RoutedPropertyChangedEventArgs<ObservableCollection<ExpresionRegularBE>>(null,
                            e.Result.ListaExpresionesRegulares));
                }
            }
            else
            {
                // Rethrown from the callback because this model has no error event to report it
                // through.
                throw e.Error;
            }
        }
        #endregion
        #region Evento que se lanza cuando termina obtener el formulario
        private void oClient_GetFormularioByIdProcesoCompleted(object sender, GetFormularioByIdProcesoCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // Same rule as the expressions handler: zero forms means no event.
                if (!e.Cancelled && e.Result != null && e.Result.Formularios != null && e.Result.Formularios.Count > 0)
                {
                    GetFormulariosByIdProcesoCompleted(null, new RoutedPropertyChangedEventArgs<ObservableCollection<FormularioBE>>(null, e.Result.Formularios));
                }
            }
            else
            {
                throw e.Error;
            }
        }
        #endregion
        #region Evento que se lanza cuando trae la definición del formulario
        /// <summary>
        /// Método que se lanza cuando termina la obtención de la definción del Formulario por su Id
        /// </summary>
        private void oClient_GetFormularioDefinitionByIdFormularioCompleted(object sender, GetFormularioDefinitionByIdFormularioCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (!e.Cancelled && e.Result != null && e.Result.DefinicionFormulario != null)
                {
                    // Raised without a null check, so GetFormDefinitionCompleted must be
                    // subscribed first.
                    GetFormDefinitionCompleted(null, new RoutedPropertyChangedEventArgs<FormularioDef>(null, e.Result.DefinicionFormulario));
                }
            }
            else
            {
                throw e.Error;
            }
        }
        #endregion
        #region Evento que se lanza cuando termina de salvar un formulario
        /// <summary>
        /// Método que se lanza cuando termina el salvado de un Formulario
        /// </summary>
        private void oClient_SaveFormularioCompleted(object sender, SaveFormularioCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (!e.Cancelled && e.Result != null && e.Result.Formulario != null)
                {
                    // Raised without a null check, so SaveFormularioCompleted must be subscribed
                    // before SaveFormulario.
                    SaveFormularioCompleted(null, new RoutedPropertyChangedEventArgs<FormularioBE>(null, e.Result.Formulario));
                }
            }
            else
            {
                throw e.Error;
            }
        }
        #endregion

        #region Evento que se lanza cuando termina de obtener la URL del Formulario del Formulario
        /// <summary>
        /// Método para capturar la URL del Formulario dependiendo del Proyecto actual
        /// </summary>
        private void oClient_GetUrlPreviewFormCompleted(object sender, GetUrlPreviewFormCompletedEventArgs e)
        {
            // Cancellation is checked before the error here, so a cancelled call is ignored even
            // if it also failed.
            if (!e.Cancelled)
            {
                if (e.Error != null)
                    throw e.Error;
                // A null URL raises nothing, while an empty string is passed on.
                if (e.Result != null && e.Result.urlPreview != null)
                {
                    GetUrlPReviweFormCompleted(this, new RoutedPropertyChangedEventArgs<string>(null, e.Result.urlPreview));
                }
            }
        }
        #endregion
        #endregion
    }
}
