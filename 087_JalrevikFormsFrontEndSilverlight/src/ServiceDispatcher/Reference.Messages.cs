#pragma warning disable 1591

namespace Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddNewOrigenDeDatosRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddNewOrigenDeDatosRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int IdProceso;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string NombreProyecto;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.OrigenDeDatosBE OrigenDeDatos;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public long TrxId;
        
        public AddNewOrigenDeDatosRequest() {
        }
        
        public AddNewOrigenDeDatosRequest(int IdProceso, string NombreProyecto, Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.OrigenDeDatosBE OrigenDeDatos, long TrxId) {
            this.IdProceso = IdProceso;
            this.NombreProyecto = NombreProyecto;
            this.OrigenDeDatos = OrigenDeDatos;
            this.TrxId = TrxId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateOrigenDeDatosRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UpdateOrigenDeDatosRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int IdProceso;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string NombreProyecto;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.OrigenDeDatosBE OrigenDeDatos;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public long TrxId;
        
        public UpdateOrigenDeDatosRequest() {
        }
        
        public UpdateOrigenDeDatosRequest(int IdProceso, string NombreProyecto, Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.OrigenDeDatosBE OrigenDeDatos, long TrxId) {
            this.IdProceso = IdProceso;
            this.NombreProyecto = NombreProyecto;
            this.OrigenDeDatos = OrigenDeDatos;
            this.TrxId = TrxId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetOrigenDeDatosByParamRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetOrigenDeDatosByParamRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.OrigenDeDatosBE OrigenDeDatos;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public long TrxId;
        
        public GetOrigenDeDatosByParamRequest() {
        }
        
        public GetOrigenDeDatosByParamRequest(Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.OrigenDeDatosBE OrigenDeDatos, long TrxId) {
            this.OrigenDeDatos = OrigenDeDatos;
            this.TrxId = TrxId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetOrigenDeDatosTablaByParamRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetOrigenDeDatosTablaByParamRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.OrigenDeDatosTablaBE OrigenDeDatosTabla;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public long TrxId;
        
        public GetOrigenDeDatosTablaByParamRequest() {
        }
        
        public GetOrigenDeDatosTablaByParamRequest(Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.OrigenDeDatosTablaBE OrigenDeDatosTabla, long TrxId) {
            this.OrigenDeDatosTabla = OrigenDeDatosTabla;
            this.TrxId = TrxId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetOrigenDeDatosTablaVistaByParamRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetOrigenDeDatosTablaVistaByParamRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.OrigenDeDatosTablaVistaBE OrigenDeDatosTablaVista;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public long TrxId;
        
        public GetOrigenDeDatosTablaVistaByParamRequest() {
        }
        
        public GetOrigenDeDatosTablaVistaByParamRequest(Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.OrigenDeDatosTablaVistaBE OrigenDeDatosTablaVista, long TrxId) {
            this.OrigenDeDatosTablaVista = OrigenDeDatosTablaVista;
            this.TrxId = TrxId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAtributoByParamRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetAtributoByParamRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.AtributoBE Atributo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public long TrxId;
        
        public GetAtributoByParamRequest() {
        }
        
        public GetAtributoByParamRequest(Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.AtributoBE Atributo, long TrxId) {
            this.Atributo = Atributo;
            this.TrxId = TrxId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveFormularioRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SaveFormularioRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Nullable<bool> EsNuevoFormulario;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.Nullable<bool> EsReutilizarFormulario;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public bool Finalizado;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.FormularioDef Formulario;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public System.Nullable<int> IdActividad;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public System.Nullable<int> IdFormulario;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public System.Nullable<int> IdProyecto;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public string NombreProyecto;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=8)]
        public long TrxId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=9)]
        public bool esRealizarActivityEnd;
        
        public SaveFormularioRequest() {
        }
        
        public SaveFormularioRequest(System.Nullable<bool> EsNuevoFormulario, System.Nullable<bool> EsReutilizarFormulario, bool Finalizado, Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.FormularioDef Formulario, System.Nullable<int> IdActividad, System.Nullable<int> IdFormulario, System.Nullable<int> IdProyecto, string NombreProyecto, long TrxId, bool esRealizarActivityEnd) {
            this.EsNuevoFormulario = EsNuevoFormulario;
            this.EsReutilizarFormulario = EsReutilizarFormulario;
            this.Finalizado = Finalizado;
            this.Formulario = Formulario;
            this.IdActividad = IdActividad;
            this.IdFormulario = IdFormulario;
            this.IdProyecto = IdProyecto;
            this.NombreProyecto = NombreProyecto;
            this.TrxId = TrxId;
            this.esRealizarActivityEnd = esRealizarActivityEnd;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DownloadDeployChunkRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DownloadDeployChunkRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int BufferSize;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public long Offset;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ProyectoBE Proyecto;
        
        public DownloadDeployChunkRequest() {
        }
        
        public DownloadDeployChunkRequest(int BufferSize, long Offset, Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ProyectoBE Proyecto) {
            this.BufferSize = BufferSize;
            this.Offset = Offset;
            this.Proyecto = Proyecto;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DownloadDeployChunkResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DownloadDeployChunkResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public byte[] Chunk;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public long FileSize;
        
        public DownloadDeployChunkResponse() {
        }
        
        public DownloadDeployChunkResponse(byte[] Chunk, long FileSize) {
            this.Chunk = Chunk;
            this.FileSize = FileSize;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DownloadFrontEndChunkRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DownloadFrontEndChunkRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int BufferSize;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.FormularioDef Formulario;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public long Offset;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ProyectoBE Proyecto;
        
        public DownloadFrontEndChunkRequest() {
        }
        
        public DownloadFrontEndChunkRequest(int BufferSize, Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.FormularioDef Formulario, long Offset, Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ProyectoBE Proyecto) {
            this.BufferSize = BufferSize;
            this.Formulario = Formulario;
            this.Offset = Offset;
            this.Proyecto = Proyecto;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DownloadFrontEndRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DownloadFrontEndRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.FormularioDef Formulario;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ProyectoBE Proyecto;
        
        public DownloadFrontEndRequest() {
        }
        
        public DownloadFrontEndRequest(Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.FormularioDef Formulario, Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ProyectoBE Proyecto) {
            this.Formulario = Formulario;
            this.Proyecto = Proyecto;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetActividadByParamRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetActividadByParamRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ActividadBE Actividad;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public long TrxId;
        
        public GetActividadByParamRequest() {
        }
        
        public GetActividadByParamRequest(Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ActividadBE Actividad, long TrxId) {
            this.Actividad = Actividad;
            this.TrxId = TrxId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFormularioByIdProcesoRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetFormularioByIdProcesoRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool EsEstadoFinalizado;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public int IdProceso;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public long TrxId;
        
        public GetFormularioByIdProcesoRequest() {
        }
        
        public GetFormularioByIdProcesoRequest(bool EsEstadoFinalizado, int IdProceso, long TrxId) {
            this.EsEstadoFinalizado = EsEstadoFinalizado;
            this.IdProceso = IdProceso;
            this.TrxId = TrxId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFormularioDefinitionByIdFormularioRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetFormularioDefinitionByIdFormularioRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int IdFormulario;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public long TrxId;
        
        public GetFormularioDefinitionByIdFormularioRequest() {
        }
        
        public GetFormularioDefinitionByIdFormularioRequest(int IdFormulario, long TrxId) {
            this.IdFormulario = IdFormulario;
            this.TrxId = TrxId;
        }
    }
}

#pragma warning restore 1591
