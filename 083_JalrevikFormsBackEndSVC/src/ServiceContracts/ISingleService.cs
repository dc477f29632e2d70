/*
 * Declares the WCF contract that clients use to reach the form back end: operations for projects,
 * processes, data sources, attributes, forms, deploy downloads and error reporting. Each operation
 * takes one request message and returns either a response message or nothing. The ServiceKnownType
 * list lets the serializer read and write the listed concrete control, validation and formula
 * types wherever the messages declare only their base types. Only the operations marked with
 * FaultContract declare ServiceException as a typed fault that clients can catch.
 */
using Jalrevik.Forms.BackEnd.SVC.Faults;
using Jalrevik.Forms.BackEnd.SVC.MessageContracts;
using System.ServiceModel;
using Jalrevik.Forms.BackEnd.BE.FormDefinicion;
using Jalrevik.Forms.BackEnd.BE.FormDefinicion.Validaciones;

namespace Jalrevik.Forms.BackEnd.SVC.ServiceContracts
{
    /// <summary>
    /// Every concrete type that can travel in place of a declared base type must be registered
    /// here, or serializing a message that contains it fails. The list applies to every operation
    /// of the contract, not just one.
    /// </summary>
    [ServiceContract()]
    [ServiceKnownType(typeof(TextBox))]
    [ServiceKnownType(typeof(Label))]
    [ServiceKnownType(typeof(Combo))]
    [ServiceKnownType(typeof(SelectorFecha))]
    [ServiceKnownType(typeof(Busqueda))]
    [ServiceKnownType(typeof(ArchivoAdjunto))]
    [ServiceKnownType(typeof(ValidacionComparacion))]
    [ServiceKnownType(typeof(ValidacionExpresionRegular))]
    [ServiceKnownType(typeof(ValidacionRango))]
    [ServiceKnownType(typeof(Grilla))]
    [ServiceKnownType(typeof(CampoMostrarGrilla))]
    [ServiceKnownType(typeof(BE.FormDefinicion.Formulas.FormulaControles))]
    [ServiceKnownType(typeof(BE.FormDefinicion.Formulas.FormulaValorFijo))]
    [ServiceKnownType(typeof(ComboMultiSelect))]
    [ServiceKnownType(typeof(BE.FormDefinicion.CheckBox))]
    public interface ISingleService
    {
        /// <summary>
        /// None of the void operations is marked IsOneWay, so the client still waits for the reply
        /// and still receives any fault the call raises.
        /// </summary>
        [OperationContract]
        void ActivityCancel(ActivityCancelRequest poRequest);

        /// <summary>
        /// Because ServiceException is declared as fault detail, a FaultException of
        /// ServiceException thrown by the implementation reaches the client as a typed fault.
        /// Operations without this declaration cannot send it to the client as a typed fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceException))]
        AddNewProyectoResponse AddNewProyecto(AddNewProyectoRequest poRequest);

        [OperationContract]
        GetVersionesResponse H_GetVersiones(GetVersionesRequest poRequest);

        [OperationContract]
        void H_GenerarBackUp(GenerarBackUpRequest poRequest);

        [OperationContract]
        void H_RestaurarBackUp(RestaurarBackUpRequest poRequest);

        [OperationContract]
        void EliminarProyecto(EliminarProyectoRequest poRequest);

        [OperationContract]
        GetProyectoByParamResponse GetProyectoByParam(GetProyectoByParamRequest poRequest);

        [OperationContract]
        void FinalizarProyecto(FinalizarProyectoRequest poRequest);


        [OperationContract]
        AddNewProcesoResponse AddNewProceso(AddNewProcesoRequest poRequest);

        [OperationContract]
        GetProcesoByParamResponse GetProcesoByParam(GetProcesoByParamRequest poRequest);

        /// <summary>
        /// Of the data source operations, only these three declare the ServiceException fault; the
        /// lookups by parameter below do not.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceException))]
        GetBasesDeDatosResponse GetBasesDeDatos(GetBasesDeDatosRequest poRequest);

        [OperationContract]
        [FaultContract(typeof(ServiceException))]
        void AddNewOrigenDeDatos(AddNewOrigenDeDatosRequest poRequest);

        [OperationContract]
        [FaultContract(typeof(ServiceException))]
        void UpdateOrigenDeDatos(UpdateOrigenDeDatosRequest poRequest);

        [OperationContract]
        GetOrigenDeDatosByParamResponse GetOrigenDeDatosByParam(GetOrigenDeDatosByParamRequest poRequest);

        [OperationContract]
        GetOrigenDeDatosTablaByParamResponse GetOrigenDeDatosTablaByParam(GetOrigenDeDatosTablaByParamRequest poRequest);

        [OperationContract]
        GetOrigenDeDatosTablaVistaByParamResponse GetOrigenDeDatosTablaVistaByParam(GetOrigenDeDatosTablaVistaByParamRequest poRequest);

        [OperationContract]
        GetAtributoByParamResponse GetAtributoByParam(GetAtributoByParamRequest poRequest);


        [OperationContract]
        void UpdateBatchAtributo(UpdateBatchAtributoRequest poRequest);

        [OperationContract]
        SaveFormularioResponse SaveFormulario(SaveFormularioRequest poRequest);



        /// <summary>
        /// The deploy chunk operation and the front-end chunk operation share
        /// DownloadDeployChunkResponse. The two whole-download operations share
        /// DownloadDeployResponse. A change to either response type therefore affects both download
        /// paths.
        /// </summary>
        [OperationContract()]
        [FaultContract(typeof(ServiceException))]
        DownloadDeployChunkResponse DownloadDeployChunk(DownloadDeployChunkRequest poRequest);

        [OperationContract()]
        DownloadDeployResponse DownloadDeploy(DownloadDeployRequest poRequest);

        /// <summary>
        /// Unlike DownloadDeployChunk, this operation declares no fault contract, so a
        /// ServiceException cannot reach its callers as a typed fault.
        /// </summary>
        [OperationContract()]
        DownloadDeployChunkResponse DownloadFrontEndChunk(DownloadFrontEndChunkRequest poRequest);

        [OperationContract()]
        DownloadDeployResponse DownloadFrontEnd(DownloadFrontEndRequest poRequest);

        [OperationContract]
        void UpdateEstadoProyecto(UpdateEstadoProyectoRequest poRequest);
        [OperationContract]
        void ConfirmarDeploy(ConfirmarDeployRequest poRequest);

        [OperationContract]
        GetRegularsExpressionsByParamResponse GetRegularsExpressionsByParam(GetRegularsExpressionsByParamRequest poRequest);

        [OperationContract]
        GetActividadByParamResponse GetActividadByParam(GetActividadByParamRequest poRequest);

        [OperationContract]
        GetFormularioByIdProcesoResponse GetFormularioByIdProceso(GetFormularioByIdProcesoRequest poRequest);
       
        [OperationContract]
        GetFormularioDefinitionByIdFormularioResponse GetFormularioDefinitionByIdFormulario(GetFormularioDefinitionByIdFormularioRequest poRequest);

        [OperationContract]
        GetUrlPreviewFormResponse GetUrlPreviewForm(GetUrlPreviewFormRequest poRequest);

        /// <summary>
        /// This operation declares no fault contract either, so a failure while reporting reaches
        /// the client only as an untyped fault.
        /// </summary>
        [OperationContract]
        void ReportException(ReportExceptionRequest poRequest);
    }
}
