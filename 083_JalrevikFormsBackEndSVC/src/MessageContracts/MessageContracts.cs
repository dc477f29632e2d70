/*
 * Each class is one wrapped SOAP message of the service and serializes as a single element named
 * by WrapperName in the tempuri namespace. That element's children are the fields marked
 * MessageBodyMember, in ascending Order. Most requests end with a long TrxId, which is the last
 * element wherever it appears, while the deploy, front-end download, preview and exception-report
 * messages carry none. The proxy builds these same elements, so renaming a wrapper or field,
 * changing its namespace or renumbering Order breaks the exchange even though the code still
 * compiles.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.BE.FormDefinicion;

// Request and response messages of ISingleService, wrapped in http://tempuri.org/ as the
// designer's proxy (087 ServiceDispatcher) sends and reads them; body members in name order.
namespace Jalrevik.Forms.BackEnd.SVC.MessageContracts
{
    /// <summary>
    /// The whole body is the transaction id, and as a non-nullable long it cannot be left out, so
    /// an unset field is sent as 0.
    /// </summary>
    [MessageContract(WrapperName = "ActivityCancelRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class ActivityCancelRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public long TrxId;
    }

    /// <summary>
    /// Sends the new project with its transaction id. Each message is a serialized copy, so the
    /// service's result comes back as a separate ProyectoBE in AddNewProyectoResponse, not in the
    /// instance that was sent.
    /// </summary>
    [MessageContract(WrapperName = "AddNewProyectoRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class AddNewProyectoRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public ProyectoBE Proyecto;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long TrxId;
    }

    /// <summary>
    /// The response's project is a new instance deserialized from the reply, so callers take from
    /// it any value the service set.
    /// </summary>
    [MessageContract(WrapperName = "AddNewProyectoResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class AddNewProyectoResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public ProyectoBE Proyecto;
    }

    /// <summary>
    /// Selects a project by its int id, and the versions come back as H_ProyectoBE items in
    /// GetVersionesResponse.
    /// </summary>
    [MessageContract(WrapperName = "GetVersionesRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetVersionesRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public int IdProyecto;
        /// <summary>
        /// Each request that has TrxId passes it as a long, while entity ids such as IdProyecto are
        /// int.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long TrxId;
    }

    [MessageContract(WrapperName = "GetVersionesResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetVersionesResponse
    {
        /// <summary>
        /// The versions are typed H_ProyectoBE, not ProyectoBE.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public List<H_ProyectoBE> H_Proyectos;
    }

    /// <summary>
    /// This request names the project by IdProyecto, while the restore and new-version requests
    /// below take H_IdProyecto. The element names differ, so each request must use its own.
    /// </summary>
    [MessageContract(WrapperName = "GenerarBackUpRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GenerarBackUpRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public int IdProyecto;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long TrxId;
    }

    [MessageContract(WrapperName = "RestaurarBackUpRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class RestaurarBackUpRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public int H_IdProyecto;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long TrxId;
    }

    /// <summary>
    /// Responsable is a string at Order 1, in its alphabetical place between H_IdProyecto and
    /// TrxId.
    /// </summary>
    [MessageContract(WrapperName = "CrearNuevaVersionRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class CrearNuevaVersionRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public int H_IdProyecto;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string Responsable;
        /// <summary>
        /// TrxId moves to Order 2 here because Responsable takes Order 1.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public long TrxId;
    }

    /// <summary>
    /// Deletes by an int id and, unlike the Get and Add requests, sends no entity, only the key.
    /// </summary>
    [MessageContract(WrapperName = "EliminarProyectoRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class EliminarProyectoRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public int IdProyecto;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long TrxId;
    }

    /// <summary>
    /// Has the same shape as EliminarProyectoRequest but is keyed by IdActividad, and the two are
    /// told apart by their wrapper names.
    /// </summary>
    [MessageContract(WrapperName = "EliminarActividadRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class EliminarActividadRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public int IdActividad;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long TrxId;
    }

    /// <summary>
    /// The ByParam requests send an entity instance as the filter. Here the filter is a ProyectoBE,
    /// and GetProyectoByParamResponse returns a List&lt;ProyectoBE&gt;.
    /// </summary>
    [MessageContract(WrapperName = "GetProyectoByParamRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetProyectoByParamRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public ProyectoBE Proyecto;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long TrxId;
    }

    [MessageContract(WrapperName = "GetProyectoByParamResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetProyectoByParamResponse
    {
        /// <summary>
        /// Proyectos is a plain List&lt;ProyectoBE&gt;, as Procesos below is a
        /// List&lt;ProcesoBE&gt;.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public List<ProyectoBE> Proyectos;
    }

    /// <summary>
    /// Carries the whole ProyectoBE rather than an id.
    /// </summary>
    [MessageContract(WrapperName = "FinalizarProyectoRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class FinalizarProyectoRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public ProyectoBE Proyecto;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long TrxId;
    }

    /// <summary>
    /// Follows the same pattern as the project messages: the request sends a ProcesoBE and
    /// AddNewProcesoResponse returns one.
    /// </summary>
    [MessageContract(WrapperName = "AddNewProcesoRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class AddNewProcesoRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public ProcesoBE Proceso;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long TrxId;
    }

    /// <summary>
    /// The created process comes back as its own ProcesoBE copy.
    /// </summary>
    [MessageContract(WrapperName = "AddNewProcesoResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class AddNewProcesoResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public ProcesoBE Proceso;
    }

    /// <summary>
    /// The filter is a ProcesoBE and the answer is a List&lt;ProcesoBE&gt;.
    /// </summary>
    [MessageContract(WrapperName = "GetProcesoByParamRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetProcesoByParamRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public ProcesoBE Proceso;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long TrxId;
    }

    [MessageContract(WrapperName = "GetProcesoByParamResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetProcesoByParamResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public List<ProcesoBE> Procesos;
    }

    /// <summary>
    /// Takes a whole OrigenDeDatosBE and returns plain strings in BasesDeDatos, a
    /// List&lt;string&gt;.
    /// </summary>
    [MessageContract(WrapperName = "GetBasesDeDatosRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetBasesDeDatosRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public OrigenDeDatosBE OrigenDeDatos;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long TrxId;
    }

    [MessageContract(WrapperName = "GetBasesDeDatosResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetBasesDeDatosResponse
    {
        /// <summary>
        /// Database names come back as plain strings, with no wrapping entity.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public List<string> BasesDeDatos;
    }

    /// <summary>
    /// AddNewOrigenDeDatosRequest and UpdateOrigenDeDatosRequest share one body layout, with
    /// IdProceso, NombreProyecto, OrigenDeDatos and TrxId at Orders 0 to 3. On the wire they differ
    /// only in their wrapper names.
    /// </summary>
    [MessageContract(WrapperName = "AddNewOrigenDeDatosRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class AddNewOrigenDeDatosRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public int IdProceso;
        /// <summary>
        /// A string NombreProyecto travels beside the int IdProceso.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string NombreProyecto;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public OrigenDeDatosBE OrigenDeDatos;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public long TrxId;
    }

    [MessageContract(WrapperName = "UpdateOrigenDeDatosRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class UpdateOrigenDeDatosRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public int IdProceso;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string NombreProyecto;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public OrigenDeDatosBE OrigenDeDatos;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public long TrxId;
    }

    /// <summary>
    /// From here on, every list response uses a named list type such as OrigenDeDatosList or
    /// AtributoList rather than List&lt;T&gt;.
    /// </summary>
    [MessageContract(WrapperName = "GetOrigenDeDatosByParamRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetOrigenDeDatosByParamRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public OrigenDeDatosBE OrigenDeDatos;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long TrxId;
    }

    [MessageContract(WrapperName = "GetOrigenDeDatosByParamResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetOrigenDeDatosByParamResponse
    {
        /// <summary>
        /// The field OrigenesDeDatos is plural while the request's OrigenDeDatos is singular, and
        /// each is matched by its exact element name.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public OrigenDeDatosList OrigenesDeDatos;
    }

    /// <summary>
    /// Filters by an OrigenDeDatosTablaBE, and the response field is OrigenDeDatosTablas.
    /// </summary>
    [MessageContract(WrapperName = "GetOrigenDeDatosTablaByParamRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetOrigenDeDatosTablaByParamRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public OrigenDeDatosTablaBE OrigenDeDatosTabla;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long TrxId;
    }

    [MessageContract(WrapperName = "GetOrigenDeDatosTablaByParamResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetOrigenDeDatosTablaByParamResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public OrigenDeDatosTablaList OrigenDeDatosTablas;
    }

    /// <summary>
    /// Filters by an OrigenDeDatosTablaVistaBE, and the response element is
    /// OrigenDeDatosTablasVistas, with both words plural.
    /// </summary>
    [MessageContract(WrapperName = "GetOrigenDeDatosTablaVistaByParamRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetOrigenDeDatosTablaVistaByParamRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public OrigenDeDatosTablaVistaBE OrigenDeDatosTablaVista;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long TrxId;
    }

    [MessageContract(WrapperName = "GetOrigenDeDatosTablaVistaByParamResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetOrigenDeDatosTablaVistaByParamResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public OrigenDeDatosTablaVistaList OrigenDeDatosTablasVistas;
    }

    /// <summary>
    /// Reads attributes into an AtributoList, using an AtributoBE as the filter.
    /// </summary>
    [MessageContract(WrapperName = "GetAtributoByParamRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetAtributoByParamRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public AtributoBE Atributo;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long TrxId;
    }

    [MessageContract(WrapperName = "GetAtributoByParamResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetAtributoByParamResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public AtributoList Atributos;
    }

    /// <summary>
    /// Sends an AtributoList, the type GetAtributoByParamResponse returns, so attributes read there
    /// can be edited and sent back here as one batch.
    /// </summary>
    [MessageContract(WrapperName = "UpdateBatchAtributoRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class UpdateBatchAtributoRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public AtributoList Atributos;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long TrxId;
    }

    /// <summary>
    /// This is the widest request, with ten members at Orders 0 to 9 sorted by name without regard
    /// to case. That is why esRealizarActivityEnd sits between EsNuevoFormulario and
    /// EsReutilizarFormulario.
    /// </summary>
    [MessageContract(WrapperName = "SaveFormularioRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class SaveFormularioRequest
    {
        /// <summary>
        /// The bool? and int? members may be sent as null, while esRealizarActivityEnd and
        /// Finalizado are plain bools and always carry true or false.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public bool? EsNuevoFormulario;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public bool esRealizarActivityEnd;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public bool? EsReutilizarFormulario;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public bool Finalizado;
        /// <summary>
        /// The form is sent as a FormularioDef, but SaveFormularioResponse returns a FormularioBE,
        /// which is a different type.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 4)]
        public FormularioDef Formulario;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 5)]
        public int? IdActividad;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 6)]
        public int? IdFormulario;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 7)]
        public int? IdProyecto;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 8)]
        public string NombreProyecto;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 9)]
        public long TrxId;
    }

    [MessageContract(WrapperName = "SaveFormularioResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class SaveFormularioResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public FormularioBE Formulario;
    }

    /// <summary>
    /// Offset is a long, so positions beyond int.MaxValue fit, while BufferSize stays an int. The
    /// request sends the project but no TrxId.
    /// </summary>
    [MessageContract(WrapperName = "DownloadDeployChunkRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class DownloadDeployChunkRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public int BufferSize;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long Offset;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public ProyectoBE Proyecto;
    }

    /// <summary>
    /// Each reply repeats FileSize alongside the Chunk bytes, and byte arrays travel base64-encoded
    /// in the XML body.
    /// </summary>
    [MessageContract(WrapperName = "DownloadDeployChunkResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class DownloadDeployChunkResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public byte[] Chunk;
        /// <summary>
        /// FileSize is a long, matching the long Offset.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long FileSize;
    }

    /// <summary>
    /// The single-message alternative returns the whole deploy in one byte[] named Deploy, so its
    /// size is bounded by the binding's message size limits.
    /// </summary>
    [MessageContract(WrapperName = "DownloadDeployRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class DownloadDeployRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public ProyectoBE Proyecto;
    }

    [MessageContract(WrapperName = "DownloadDeployResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class DownloadDeployResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public byte[] Deploy;
    }

    /// <summary>
    /// Has the same chunking members as DownloadDeployChunkRequest plus a FormularioDef, and
    /// because Formulario sorts before Offset it sits at Order 1.
    /// </summary>
    [MessageContract(WrapperName = "DownloadFrontEndChunkRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class DownloadFrontEndChunkRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public int BufferSize;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public FormularioDef Formulario;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public long Offset;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public ProyectoBE Proyecto;
    }

    /// <summary>
    /// Sends the form definition and the project with no transaction id.
    /// </summary>
    [MessageContract(WrapperName = "DownloadFrontEndRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class DownloadFrontEndRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public FormularioDef Formulario;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public ProyectoBE Proyecto;
    }

    /// <summary>
    /// Like FinalizarProyectoRequest, it sends the whole ProyectoBE rather than a state value.
    /// </summary>
    [MessageContract(WrapperName = "UpdateEstadoProyectoRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class UpdateEstadoProyectoRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public ProyectoBE Proyecto;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long TrxId;
    }

    /// <summary>
    /// The body is only the transaction id.
    /// </summary>
    [MessageContract(WrapperName = "ConfirmarDeployRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class ConfirmarDeployRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public long TrxId;
    }

    /// <summary>
    /// Despite ByParam in its name, it has no filter member, and the body is only TrxId.
    /// </summary>
    [MessageContract(WrapperName = "GetRegularsExpressionsByParamRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetRegularsExpressionsByParamRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public long TrxId;
    }

    [MessageContract(WrapperName = "GetRegularsExpressionsByParamResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetRegularsExpressionsByParamResponse
    {
        /// <summary>
        /// ListaExpresionesRegulares is the element name, typed ExpresionRegularList.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public ExpresionRegularList ListaExpresionesRegulares;
    }

    /// <summary>
    /// Filters by an ActividadBE, and the results come back as an ActividadList under Actividades.
    /// </summary>
    [MessageContract(WrapperName = "GetActividadByParamRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetActividadByParamRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public ActividadBE Actividad;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long TrxId;
    }

    [MessageContract(WrapperName = "GetActividadByParamResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetActividadByParamResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public ActividadList Actividades;
    }

    /// <summary>
    /// A bool flag and an int process id travel before TrxId, and the answer is a FormularioList.
    /// </summary>
    [MessageContract(WrapperName = "GetFormularioByIdProcesoRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetFormularioByIdProcesoRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public bool EsEstadoFinalizado;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public int IdProceso;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public long TrxId;
    }

    [MessageContract(WrapperName = "GetFormularioByIdProcesoResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetFormularioByIdProcesoResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public FormularioList Formularios;
    }

    /// <summary>
    /// Asks by int IdFormulario for the FormularioDef, the same type that SaveFormularioRequest,
    /// DownloadFrontEndRequest and GetUrlPreviewFormRequest send.
    /// </summary>
    [MessageContract(WrapperName = "GetFormularioDefinitionByIdFormularioRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetFormularioDefinitionByIdFormularioRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public int IdFormulario;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public long TrxId;
    }

    [MessageContract(WrapperName = "GetFormularioDefinitionByIdFormularioResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetFormularioDefinitionByIdFormularioResponse
    {
        /// <summary>
        /// The reply uses the element name DefinicionFormulario, not Formulario as in the requests.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public FormularioDef DefinicionFormulario;
    }

    /// <summary>
    /// Sends a FormularioDef and a ProyectoBE and gets back one string.
    /// </summary>
    [MessageContract(WrapperName = "GetUrlPreviewFormRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetUrlPreviewFormRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public FormularioDef Formulario;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public ProyectoBE Proyecto;
    }

    [MessageContract(WrapperName = "GetUrlPreviewFormResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetUrlPreviewFormResponse
    {
        /// <summary>
        /// The field is the lower-case urlPreview, and XML names are case-sensitive, so renaming it
        /// to UrlPreview would change the element the proxy reads.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string urlPreview;
    }

    /// <summary>
    /// Carries an exception's Message, Source and StackTrace as three strings, with no transaction
    /// id.
    /// </summary>
    [MessageContract(WrapperName = "ReportExceptionRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class ReportExceptionRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string Message;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string Source;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public string StackTrace;
    }
}
