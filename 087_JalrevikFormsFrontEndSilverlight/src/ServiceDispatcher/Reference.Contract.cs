namespace Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FormatoFecha", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefinicion")]
    public enum FormatoFecha : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fecha = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FechaHora = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hora = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrigenDeDatosTipoEnum", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE")]
    public enum OrigenDeDatosTipoEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Tabla = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Vista = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TipoControl", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefinicion")]
    public enum TipoControl : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TextBox = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Label = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SelectorFecha = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Combo = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Grilla = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Busqueda = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ArchivoAdjunto = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ComboMultiSelect = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CheckBox = 8,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TipoDeComparacion", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefinicion")]
    public enum TipoDeComparacion : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PorCampoBaseDatos = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PorAtributoJalrevik = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PorValorFijo = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TipoDeDato", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefinicion")]
    public enum TipoDeDato : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Alfanumerico = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Numerico = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fecha = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TipoDeOperador", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefinicion")]
    public enum TipoDeOperador : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Suma = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Resta = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Multiplicacion = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Division = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TipoFormula", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefinicion")]
    public enum TipoFormula : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SinFormular = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FormulaControles = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FormulaValorFijo = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TipoLista", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefinicion")]
    public enum TipoLista : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListaFija = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListaDinamica = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TipoOrdenamiento", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefinicion")]
    public enum TipoOrdenamiento : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ascendente = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Descendente = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ninguno = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TipoValidacion", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefinicion")]
    public enum TipoValidacion : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SinValidacion = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PorComparacion = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PorRango = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PorExpresionRegular = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceDispatcher.ISingleService")]
    public interface ISingleService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/ActivityCancel", ReplyAction="http://tempuri.org/ISingleService/ActivityCancelResponse")]
        System.IAsyncResult BeginActivityCancel(ActivityCancelRequest request, System.AsyncCallback callback, object asyncState);
        
        ActivityCancelResponse EndActivityCancel(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/AddNewProyecto", ReplyAction="http://tempuri.org/ISingleService/AddNewProyectoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ServiceException), Action="http://tempuri.org/ISingleService/AddNewProyectoServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.SVC.Faults")]
        System.IAsyncResult BeginAddNewProyecto(AddNewProyectoRequest request, System.AsyncCallback callback, object asyncState);
        
        AddNewProyectoResponse EndAddNewProyecto(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/H_GetVersiones", ReplyAction="http://tempuri.org/ISingleService/H_GetVersionesResponse")]
        System.IAsyncResult BeginH_GetVersiones(GetVersionesRequest request, System.AsyncCallback callback, object asyncState);
        
        GetVersionesResponse EndH_GetVersiones(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/H_GenerarBackUp", ReplyAction="http://tempuri.org/ISingleService/H_GenerarBackUpResponse")]
        System.IAsyncResult BeginH_GenerarBackUp(GenerarBackUpRequest request, System.AsyncCallback callback, object asyncState);
        
        H_GenerarBackUpResponse EndH_GenerarBackUp(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/H_RestaurarBackUp", ReplyAction="http://tempuri.org/ISingleService/H_RestaurarBackUpResponse")]
        System.IAsyncResult BeginH_RestaurarBackUp(RestaurarBackUpRequest request, System.AsyncCallback callback, object asyncState);
        
        H_RestaurarBackUpResponse EndH_RestaurarBackUp(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/EliminarProyecto", ReplyAction="http://tempuri.org/ISingleService/EliminarProyectoResponse")]
        System.IAsyncResult BeginEliminarProyecto(EliminarProyectoRequest request, System.AsyncCallback callback, object asyncState);
        
        EliminarProyectoResponse EndEliminarProyecto(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/GetProyectoByParam", ReplyAction="http://tempuri.org/ISingleService/GetProyectoByParamResponse")]
        System.IAsyncResult BeginGetProyectoByParam(GetProyectoByParamRequest request, System.AsyncCallback callback, object asyncState);
        
        GetProyectoByParamResponse EndGetProyectoByParam(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/FinalizarProyecto", ReplyAction="http://tempuri.org/ISingleService/FinalizarProyectoResponse")]
        System.IAsyncResult BeginFinalizarProyecto(FinalizarProyectoRequest request, System.AsyncCallback callback, object asyncState);
        
        FinalizarProyectoResponse EndFinalizarProyecto(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/AddNewProceso", ReplyAction="http://tempuri.org/ISingleService/AddNewProcesoResponse")]
        System.IAsyncResult BeginAddNewProceso(AddNewProcesoRequest request, System.AsyncCallback callback, object asyncState);
        
        AddNewProcesoResponse EndAddNewProceso(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/GetProcesoByParam", ReplyAction="http://tempuri.org/ISingleService/GetProcesoByParamResponse")]
        System.IAsyncResult BeginGetProcesoByParam(GetProcesoByParamRequest request, System.AsyncCallback callback, object asyncState);
        
        GetProcesoByParamResponse EndGetProcesoByParam(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/GetBasesDeDatos", ReplyAction="http://tempuri.org/ISingleService/GetBasesDeDatosResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ServiceException), Action="http://tempuri.org/ISingleService/GetBasesDeDatosServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.SVC.Faults")]
        System.IAsyncResult BeginGetBasesDeDatos(GetBasesDeDatosRequest request, System.AsyncCallback callback, object asyncState);
        
        GetBasesDeDatosResponse EndGetBasesDeDatos(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/AddNewOrigenDeDatos", ReplyAction="http://tempuri.org/ISingleService/AddNewOrigenDeDatosResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ServiceException), Action="http://tempuri.org/ISingleService/AddNewOrigenDeDatosServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.SVC.Faults")]
        System.IAsyncResult BeginAddNewOrigenDeDatos(AddNewOrigenDeDatosRequest request, System.AsyncCallback callback, object asyncState);
        
        AddNewOrigenDeDatosResponse EndAddNewOrigenDeDatos(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/UpdateOrigenDeDatos", ReplyAction="http://tempuri.org/ISingleService/UpdateOrigenDeDatosResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ServiceException), Action="http://tempuri.org/ISingleService/UpdateOrigenDeDatosServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.SVC.Faults")]
        System.IAsyncResult BeginUpdateOrigenDeDatos(UpdateOrigenDeDatosRequest request, System.AsyncCallback callback, object asyncState);
        
        UpdateOrigenDeDatosResponse EndUpdateOrigenDeDatos(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/GetOrigenDeDatosByParam", ReplyAction="http://tempuri.org/ISingleService/GetOrigenDeDatosByParamResponse")]
        System.IAsyncResult BeginGetOrigenDeDatosByParam(GetOrigenDeDatosByParamRequest request, System.AsyncCallback callback, object asyncState);
        
        GetOrigenDeDatosByParamResponse EndGetOrigenDeDatosByParam(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/GetOrigenDeDatosTablaByParam", ReplyAction="http://tempuri.org/ISingleService/GetOrigenDeDatosTablaByParamResponse")]
        System.IAsyncResult BeginGetOrigenDeDatosTablaByParam(GetOrigenDeDatosTablaByParamRequest request, System.AsyncCallback callback, object asyncState);
        
        GetOrigenDeDatosTablaByParamResponse EndGetOrigenDeDatosTablaByParam(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/GetOrigenDeDatosTablaVistaByParam", ReplyAction="http://tempuri.org/ISingleService/GetOrigenDeDatosTablaVistaByParamResponse")]
        System.IAsyncResult BeginGetOrigenDeDatosTablaVistaByParam(GetOrigenDeDatosTablaVistaByParamRequest request, System.AsyncCallback callback, object asyncState);
        
        GetOrigenDeDatosTablaVistaByParamResponse EndGetOrigenDeDatosTablaVistaByParam(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/GetAtributoByParam", ReplyAction="http://tempuri.org/ISingleService/GetAtributoByParamResponse")]
        System.IAsyncResult BeginGetAtributoByParam(GetAtributoByParamRequest request, System.AsyncCallback callback, object asyncState);
        
        GetAtributoByParamResponse EndGetAtributoByParam(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/UpdateBatchAtributo", ReplyAction="http://tempuri.org/ISingleService/UpdateBatchAtributoResponse")]
        System.IAsyncResult BeginUpdateBatchAtributo(UpdateBatchAtributoRequest request, System.AsyncCallback callback, object asyncState);
        
        UpdateBatchAtributoResponse EndUpdateBatchAtributo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/SaveFormulario", ReplyAction="http://tempuri.org/ISingleService/SaveFormularioResponse")]
        System.IAsyncResult BeginSaveFormulario(SaveFormularioRequest request, System.AsyncCallback callback, object asyncState);
        
        SaveFormularioResponse EndSaveFormulario(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/DownloadDeployChunk", ReplyAction="http://tempuri.org/ISingleService/DownloadDeployChunkResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ServiceException), Action="http://tempuri.org/ISingleService/DownloadDeployChunkServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.SVC.Faults")]
        System.IAsyncResult BeginDownloadDeployChunk(DownloadDeployChunkRequest request, System.AsyncCallback callback, object asyncState);
        
        DownloadDeployChunkResponse EndDownloadDeployChunk(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/DownloadDeploy", ReplyAction="http://tempuri.org/ISingleService/DownloadDeployResponse")]
        System.IAsyncResult BeginDownloadDeploy(DownloadDeployRequest request, System.AsyncCallback callback, object asyncState);
        
        DownloadDeployResponse EndDownloadDeploy(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/DownloadFrontEndChunk", ReplyAction="http://tempuri.org/ISingleService/DownloadFrontEndChunkResponse")]
        System.IAsyncResult BeginDownloadFrontEndChunk(DownloadFrontEndChunkRequest request, System.AsyncCallback callback, object asyncState);
        
        DownloadDeployChunkResponse EndDownloadFrontEndChunk(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/DownloadFrontEnd", ReplyAction="http://tempuri.org/ISingleService/DownloadFrontEndResponse")]
        System.IAsyncResult BeginDownloadFrontEnd(DownloadFrontEndRequest request, System.AsyncCallback callback, object asyncState);
        
        DownloadDeployResponse EndDownloadFrontEnd(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/UpdateEstadoProyecto", ReplyAction="http://tempuri.org/ISingleService/UpdateEstadoProyectoResponse")]
        System.IAsyncResult BeginUpdateEstadoProyecto(UpdateEstadoProyectoRequest request, System.AsyncCallback callback, object asyncState);
        
        UpdateEstadoProyectoResponse EndUpdateEstadoProyecto(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/ConfirmarDeploy", ReplyAction="http://tempuri.org/ISingleService/ConfirmarDeployResponse")]
        System.IAsyncResult BeginConfirmarDeploy(ConfirmarDeployRequest request, System.AsyncCallback callback, object asyncState);
        
        ConfirmarDeployResponse EndConfirmarDeploy(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/GetRegularsExpressionsByParam", ReplyAction="http://tempuri.org/ISingleService/GetRegularsExpressionsByParamResponse")]
        System.IAsyncResult BeginGetRegularsExpressionsByParam(GetRegularsExpressionsByParamRequest request, System.AsyncCallback callback, object asyncState);
        
        GetRegularsExpressionsByParamResponse EndGetRegularsExpressionsByParam(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/GetActividadByParam", ReplyAction="http://tempuri.org/ISingleService/GetActividadByParamResponse")]
        System.IAsyncResult BeginGetActividadByParam(GetActividadByParamRequest request, System.AsyncCallback callback, object asyncState);
        
        GetActividadByParamResponse EndGetActividadByParam(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/GetFormularioByIdProceso", ReplyAction="http://tempuri.org/ISingleService/GetFormularioByIdProcesoResponse")]
        System.IAsyncResult BeginGetFormularioByIdProceso(GetFormularioByIdProcesoRequest request, System.AsyncCallback callback, object asyncState);
        
        GetFormularioByIdProcesoResponse EndGetFormularioByIdProceso(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/GetFormularioDefinitionByIdFormulario", ReplyAction="http://tempuri.org/ISingleService/GetFormularioDefinitionByIdFormularioResponse")]
        System.IAsyncResult BeginGetFormularioDefinitionByIdFormulario(GetFormularioDefinitionByIdFormularioRequest request, System.AsyncCallback callback, object asyncState);
        
        GetFormularioDefinitionByIdFormularioResponse EndGetFormularioDefinitionByIdFormulario(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/GetUrlPreviewForm", ReplyAction="http://tempuri.org/ISingleService/GetUrlPreviewFormResponse")]
        System.IAsyncResult BeginGetUrlPreviewForm(GetUrlPreviewFormRequest request, System.AsyncCallback callback, object asyncState);
        
        GetUrlPreviewFormResponse EndGetUrlPreviewForm(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISingleService/ReportException", ReplyAction="http://tempuri.org/ISingleService/ReportExceptionResponse")]
        System.IAsyncResult BeginReportException(ReportExceptionRequest request, System.AsyncCallback callback, object asyncState);
        
        ReportExceptionResponse EndReportException(System.IAsyncResult result);
    }
}
