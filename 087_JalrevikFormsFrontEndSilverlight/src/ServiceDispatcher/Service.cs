namespace Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddNewProyectoRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class AddNewProyectoRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ProyectoBE Proyecto;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public long TrxId;
        
        public AddNewProyectoRequest() {
        }
        
        public AddNewProyectoRequest(Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ProyectoBE Proyecto, long TrxId) {
            this.Proyecto = Proyecto;
            this.TrxId = TrxId;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVersionesRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetVersionesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int IdProyecto;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public long TrxId;
        
        public GetVersionesRequest() {
        }
        
        public GetVersionesRequest(int IdProyecto, long TrxId) {
            this.IdProyecto = IdProyecto;
            this.TrxId = TrxId;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GenerarBackUpRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GenerarBackUpRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int IdProyecto;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public long TrxId;
        
        public GenerarBackUpRequest() {
        }
        
        public GenerarBackUpRequest(int IdProyecto, long TrxId) {
            this.IdProyecto = IdProyecto;
            this.TrxId = TrxId;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RestaurarBackUpRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class RestaurarBackUpRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int H_IdProyecto;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public long TrxId;
        
        public RestaurarBackUpRequest() {
        }
        
        public RestaurarBackUpRequest(int H_IdProyecto, long TrxId) {
            this.H_IdProyecto = H_IdProyecto;
            this.TrxId = TrxId;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EliminarProyectoRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class EliminarProyectoRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int IdProyecto;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public long TrxId;
        
        public EliminarProyectoRequest() {
        }
        
        public EliminarProyectoRequest(int IdProyecto, long TrxId) {
            this.IdProyecto = IdProyecto;
            this.TrxId = TrxId;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetProyectoByParamRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetProyectoByParamRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ProyectoBE Proyecto;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public long TrxId;
        
        public GetProyectoByParamRequest() {
        }
        
        public GetProyectoByParamRequest(Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ProyectoBE Proyecto, long TrxId) {
            this.Proyecto = Proyecto;
            this.TrxId = TrxId;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FinalizarProyectoRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class FinalizarProyectoRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ProyectoBE Proyecto;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public long TrxId;
        
        public FinalizarProyectoRequest() {
        }
        
        public FinalizarProyectoRequest(Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ProyectoBE Proyecto, long TrxId) {
            this.Proyecto = Proyecto;
            this.TrxId = TrxId;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddNewProcesoRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class AddNewProcesoRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ProcesoBE Proceso;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public long TrxId;
        
        public AddNewProcesoRequest() {
        }
        
        public AddNewProcesoRequest(Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ProcesoBE Proceso, long TrxId) {
            this.Proceso = Proceso;
            this.TrxId = TrxId;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetProcesoByParamRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetProcesoByParamRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ProcesoBE Proceso;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public long TrxId;
        
        public GetProcesoByParamRequest() {
        }
        
        public GetProcesoByParamRequest(Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ProcesoBE Proceso, long TrxId) {
            this.Proceso = Proceso;
            this.TrxId = TrxId;
        }
    }
}
