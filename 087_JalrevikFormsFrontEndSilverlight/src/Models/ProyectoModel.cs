/*
 * Client-side model for projects. It issues asynchronous service calls for querying, creating,
 * downloading a deploy package, changing state, confirming a deploy, cancelling an activity and
 * finalizing, and it reports each outcome through events. Every call uses a new
 * SingleServiceClient and a private completion handler, so subscribers are attached to the
 * matching public event before the call. The deploy download is the one stateful path:
 * DownloadDeploy resets _file, _Offset and _ProyectoBE, and the handler keeps requesting 2 MiB
 * chunks until the offset reaches the reported file size.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.ServiceModel;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using Jalrevik.Forms.FrontEnd.Silverlight.Enums;

namespace Jalrevik.Forms.FrontEnd.Silverlight.Models
{
    public class ProyectoModel
    {
        /// <summary>
        /// Bytes of the deploy received so far, in chunk order; replaced at each DownloadDeploy.
        /// </summary>
        private List<byte> _file;
        /// <summary>
        /// Chunk size requested from the service, 2 * 1024 * 1024 = 2,097,152 bytes; also the step
        /// by which _Offset advances.
        /// </summary>
        private const int _BufferSize = 2097152;
        /// <summary>
        /// Offset of the next chunk to request; starts at 0 and grows by _BufferSize per received
        /// chunk.
        /// </summary>
        private long _Offset;
        /// <summary>
        /// Project whose deploy is being downloaded; it is sent again with every follow-up chunk
        /// request.
        /// </summary>
        private ProyectoBE _ProyectoBE;

        public event RoutedPropertyChangedEventHandler<ProyectoBE> AddNewProyectoCompleted;
        public event RoutedPropertyChangedEventHandler<string> AddNewProyectoNotCompleted;
        public event RoutedPropertyChangedEventHandler<ProyectoBE> GetOneProyectoByIdCompleted;
        public event RoutedPropertyChangedEventHandler<byte[]> DownloadDeployCompleted;
        public event RoutedPropertyChangedEventHandler<string> OnError;
        public event RoutedPropertyChangedEventHandler<bool> ConfirmarDeployCompleted;
        public event RoutedEventHandler CancelActivityCompleted;
        public event EventHandler FinalizarProyectoCompleted;
        public event RoutedPropertyChangedEventHandler<ObservableCollection<ProyectoBE>> GetProyectosByParamCompleted;

        /// <summary>
        /// Queries by App.IdProyecto when it is positive; otherwise the filter object goes out with
        /// its id left at its default. The handler chooses the event by result count.
        /// </summary>
        public void GetOneProyectoById()
        {
            SingleServiceClient oClient = new SingleServiceClient(true);
            GetProyectoByParamRequest oRequest = new GetProyectoByParamRequest();
            ProyectoBE pProyectoBE = new ProyectoBE();
            oClient.GetProyectoByParamCompleted += new EventHandler<GetProyectoByParamCompletedEventArgs>(woClient_GetProyectoByParamCompleted);
            //Se llena los valores en las propiedades necesarias
            oRequest.TrxId = App.TrxId;

            // A null or non-positive id fails this lifted comparison, leaving mi_IdProyecto unset.
            if (App.IdProyecto > 0)
            {
                pProyectoBE.mi_IdProyecto = App.IdProyecto ?? 0;
            }
            oRequest.Proyecto = pProyectoBE;

            oClient.GetProyectoByParamAsync(oRequest);
        }

        /// <summary>
        /// Exactly one project raises GetOneProyectoByIdCompleted; two or more raise
        /// GetProyectosByParamCompleted with the whole list; an empty or null list or a cancelled
        /// call raises nothing. An error is replaced by a generic exception thrown in the callback,
        /// so the fault detail is not passed on.
        /// </summary>
        private void woClient_GetProyectoByParamCompleted(object sender, GetProyectoByParamCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (!e.Cancelled)
                {
                    if (e.Result != null && e.Result.Proyectos != null && e.Result.Proyectos.Count == 1)
                    {
                        this.GetOneProyectoByIdCompleted(null, new RoutedPropertyChangedEventArgs<ProyectoBE>(null, e.Result.Proyectos[0]));
                    }
                    else if(e.Result != null && e.Result.Proyectos != null && e.Result.Proyectos.Count > 1)
                    {
                        this.GetProyectosByParamCompleted(null, new RoutedPropertyChangedEventArgs<ObservableCollection<ProyectoBE>>(null, e.Result.Proyectos));
                    }
                }
            }
            else
                throw new Exception("Se produjo un error al obtener los proyectos");
        }

        // Agregado para Consulta de proyectos
        public void GetProyectos()
        {
            SingleServiceClient oClient = new SingleServiceClient(true);
            GetProyectoByParamRequest oRequest = new GetProyectoByParamRequest();
            ProyectoBE pProyectoBE = new ProyectoBE();
            oClient.GetProyectoByParamCompleted += new EventHandler<GetProyectoByParamCompletedEventArgs>(woClient_GetProyectosCompleted);
            //Se llena los valores en las propiedades necesarias
            oRequest.TrxId = 0;
            // The enum name as text is the state value the service receives.
            pProyectoBE.msz_Estado = EstadoProyecto.Iniciado.ToString();

            oRequest.Proyecto = pProyectoBE;

            oClient.GetProyectoByParamAsync(oRequest);
        }

        /// <summary>
        /// Passes the whole list, even an empty one, to GetProyectosByParamCompleted; a cancelled
        /// call or null result raises nothing, and an error is thrown as a generic exception.
        /// </summary>
        private void woClient_GetProyectosCompleted(object sender, GetProyectoByParamCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (!e.Cancelled && e.Result != null && e.Result.Proyectos != null)
                    this.GetProyectosByParamCompleted(null, new RoutedPropertyChangedEventArgs<ObservableCollection<ProyectoBE>>(null, e.Result.Proyectos));
            }
            else
                throw new Exception("Se produjo un error al obtener los proyectos");
        }

        public void AddNewProyectos(ProyectoBE poProyecto)
        {
            SingleServiceClient oSSC = new SingleServiceClient(true);
            AddNewProyectoRequest oANPR = new AddNewProyectoRequest();

            oSSC.AddNewProyectoCompleted += new EventHandler<AddNewProyectoCompletedEventArgs>(oClient_AddNewProyectoCompleted);

            oANPR.TrxId = App.TrxId;
            oANPR.Proyecto = poProyecto;
            // The caller's object is modified: its state is set to Iniciado before sending, so
            // each project created here starts in that state.
            oANPR.Proyecto.msz_Estado = EstadoProyecto.Iniciado.ToString();

            oSSC.AddNewProyectoAsync(oANPR);
        }

        /// <summary>
        /// Starts a chunked download at offset 0; the completion handler chains the remaining
        /// requests and finally raises DownloadDeployCompleted with the whole file.
        /// </summary>
        public void DownloadDeploy(ProyectoBE poProyectoBE)
        {
            SingleServiceClient oSSC = new SingleServiceClient(true);
            DownloadDeployChunkRequest oANPR = new DownloadDeployChunkRequest();

            // Reset so that bytes from an earlier download on this instance are not kept in front
            // of the new file.
            this._file = new List<byte>();

            this._Offset = 0;
            _ProyectoBE = poProyectoBE;
            oANPR.Proyecto = poProyectoBE;
            oANPR.BufferSize = _BufferSize;
            oANPR.Offset = _Offset;

            oSSC.DownloadDeployChunkCompleted += new EventHandler<DownloadDeployChunkCompletedEventArgs>(OClient_DownloadDeployChunkCompleted);
            oSSC.DownloadDeployChunkAsync(oANPR);
        }

        /// <summary>
        /// Each chunk is appended, and the next one is requested with a fresh client until the
        /// offset is no longer below FileSize. Example with FileSize 5,000,000: offsets 0,
        /// 2,097,152 and 4,194,304 are requested. After the third chunk _Offset is 6,291,456, which
        /// is not below 5,000,000, so the collected bytes are raised.
        /// </summary>
        private void OClient_DownloadDeployChunkCompleted(object sender, DownloadDeployChunkCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                if (e.Error != null)
                {
                    LanzarError(e.Error);
                    return;
                }

                // A null result or chunk stops the chain without raising any event.
                if (e.Result != null && e.Result.Chunk != null)
                {
                    _file.AddRange(e.Result.Chunk);
                    // Advances by the requested size rather than the received length, so the chain
                    // relies on each non-final chunk filling the whole buffer.
                    _Offset += _BufferSize;

                    if (_Offset < e.Result.FileSize)
                    {
                        SingleServiceClient oSSC = new SingleServiceClient(true);
                        DownloadDeployChunkRequest oANPR = new DownloadDeployChunkRequest();

                        oANPR.Proyecto = _ProyectoBE;
                        oANPR.BufferSize = _BufferSize;
                        oANPR.Offset = _Offset;

                        oSSC.DownloadDeployChunkCompleted += new EventHandler<DownloadDeployChunkCompletedEventArgs>(OClient_DownloadDeployChunkCompleted);
                        oSSC.DownloadDeployChunkAsync(oANPR);
                    }
                    else
                    {
                        // Raised without a null check; a subscriber must be attached before
                        // DownloadDeploy is called.
                        this.DownloadDeployCompleted(this, new RoutedPropertyChangedEventArgs<byte[]>(null, this._file.ToArray()));
                    }
                }
            }
        }

        /// <summary>
        /// No TrxId is set on this request, and success raises no event; only failures surface,
        /// through OnError.
        /// </summary>
        public void UpdateEstado(ProyectoBE poProyectoBE)
        {
            SingleServiceClient oSSC = new SingleServiceClient(true);
            UpdateEstadoProyectoRequest oANPR = new UpdateEstadoProyectoRequest();

            oANPR.Proyecto = poProyectoBE;

            oSSC.UpdateEstadoProyectoCompleted += new EventHandler<UpdateEstadoProyectoCompletedEventArgs>(oClient_UpdateEstadoProyectoCompleted);
            oSSC.UpdateEstadoProyectoAsync(oANPR);
        }

        /// <summary>
        /// Confirms the deploy for the transaction in App.TrxId; success raises
        /// ConfirmarDeployCompleted.
        /// </summary>
        public void ConfirmarDeploy()
        {
            SingleServiceClient oSSC = new SingleServiceClient(true);
            ConfirmarDeployRequest oANPR = new ConfirmarDeployRequest();
            
            oANPR.TrxId = App.TrxId;

            oSSC.ConfirmarDeployCompleted += new EventHandler<ConfirmarDeployCompletedEventArgs>(oClient_ConfirmarDeployCompleted);
            oSSC.ConfirmarDeployAsync(oANPR);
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
        /// Sends the project together with App.TrxId; completion raises FinalizarProyectoCompleted
        /// only when a subscriber exists.
        /// </summary>
        public void Finalizar(ProyectoBE poProyecto)
        {
            SingleServiceClient oSSC = new SingleServiceClient(true);
            FinalizarProyectoRequest oANPR = new FinalizarProyectoRequest();

            oANPR.Proyecto = poProyecto;
            oANPR.TrxId = App.TrxId;

            oSSC.FinalizarProyectoCompleted += new EventHandler<FinalizarProyectoCompletedEventArgs>(oClient_FinalizarProyectoCompleted);
            oSSC.FinalizarProyectoAsync(oANPR);
        }

        /// <summary>
        /// The error check comes before the cancel check, so a failed call throws from the callback
        /// even when it was cancelled.
        /// </summary>
        void oClient_FinalizarProyectoCompleted(object sender, FinalizarProyectoCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                throw e.Error;
            }

            if (!e.Cancelled)
            {
                if (this.FinalizarProyectoCompleted != null)
                {
                    this.FinalizarProyectoCompleted(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Any non-empty list raises GetOneProyectoByIdCompleted with its first project; an empty
        /// or null list or a cancelled call raises nothing, and an error becomes a generic thrown
        /// exception.
        /// </summary>
        private void oClient_GetProyectoByParamCompleted(object sender, GetProyectoByParamCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (!e.Cancelled)
                {
                    if (e.Result != null && e.Result.Proyectos != null && e.Result.Proyectos.Count > 0)
                    {
                        this.GetOneProyectoByIdCompleted(null, new RoutedPropertyChangedEventArgs<ProyectoBE>(null, e.Result.Proyectos[0]));
                    }
                    else if (e.Result != null && e.Result.Proyectos != null && e.Result.Proyectos.Count > 1)
                    {
                        this.GetProyectosByParamCompleted(null, new RoutedPropertyChangedEventArgs<ObservableCollection<ProyectoBE>>(null, e.Result.Proyectos));
                    }
                }
            }
            else
                throw new Exception("Se produjo un error al obtener los proyectos");
        }

        /// <summary>
        /// Failures split by type: a service fault passes its Detail.Code to
        /// AddNewProyectoNotCompleted, and any other error passes "SERVERERROR". A cancelled or
        /// empty success raises nothing.
        /// </summary>
        private void oClient_AddNewProyectoCompleted(object sender, AddNewProyectoCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                 if (!e.Cancelled && e.Result != null && e.Result.Proyecto != null)
                {
                    this.AddNewProyectoCompleted(null, new RoutedPropertyChangedEventArgs<ProyectoBE>(null, e.Result.Proyecto));
                }
            }
            else if (e.Error is FaultException<ServiceException>)
            {
                AddNewProyectoNotCompleted(null, new RoutedPropertyChangedEventArgs<string>(null, ((FaultException<ServiceException>)e.Error).Detail.Code));
            }
            else
            {
                AddNewProyectoNotCompleted(null, new RoutedPropertyChangedEventArgs<string>(null, "SERVERERROR"));
            }
        }

        /// <summary>
        /// Cancelled calls are ignored and errors go to OnError; a success does nothing further.
        /// </summary>
        private void oClient_UpdateEstadoProyectoCompleted(object sender, UpdateEstadoProyectoCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                if (e.Error != null)
                {
                    LanzarError(e.Error);
                    return;
                }
            }
        }

        /// <summary>
        /// OldValue false and NewValue true signal the confirmation; a cancelled call raises
        /// nothing, and the event is invoked without a null check.
        /// </summary>
        private void oClient_ConfirmarDeployCompleted(object sender, ConfirmarDeployCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                if (e.Error != null)
                {
                    LanzarError(e.Error);
                    return;
                }
                this.ConfirmarDeployCompleted(this, new RoutedPropertyChangedEventArgs<bool>(false, true));
            }
        }

        /// <summary>
        /// Errors go to OnError rather than being thrown; success raises CancelActivityCompleted,
        /// which has no null check and so needs a subscriber.
        /// </summary>
        private void oClient_ActivityCancelCompleted(object sender, ActivityCancelCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                if (e.Error != null)
                {
                    LanzarError(e.Error);
                    return;
                }

                this.CancelActivityCompleted(this, new RoutedEventArgs());
            }
        }

        /// <summary>
        /// Turns a service fault into its Detail.Code and any other exception into "SERVERERROR",
        /// then raises OnError, which is invoked without a null check.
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
