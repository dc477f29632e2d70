namespace Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher {
    using System.Diagnostics;
    using System.Windows;
    using System;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SingleServiceClient : System.ServiceModel.ClientBase<ISingleService>, ISingleService {
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginActivityCancelDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndActivityCancelDelegate;
        
        private System.Threading.SendOrPostCallback onActivityCancelCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginAddNewProyectoDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndAddNewProyectoDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewProyectoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginH_GetVersionesDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndH_GetVersionesDelegate;
        
        private System.Threading.SendOrPostCallback onH_GetVersionesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginH_GenerarBackUpDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndH_GenerarBackUpDelegate;
        
        private System.Threading.SendOrPostCallback onH_GenerarBackUpCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginH_RestaurarBackUpDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndH_RestaurarBackUpDelegate;
        
        private System.Threading.SendOrPostCallback onH_RestaurarBackUpCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginEliminarProyectoDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndEliminarProyectoDelegate;
        
        private System.Threading.SendOrPostCallback onEliminarProyectoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginGetProyectoByParamDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndGetProyectoByParamDelegate;
        
        private System.Threading.SendOrPostCallback onGetProyectoByParamCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginFinalizarProyectoDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndFinalizarProyectoDelegate;
        
        private System.Threading.SendOrPostCallback onFinalizarProyectoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginAddNewProcesoDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndAddNewProcesoDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewProcesoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginGetProcesoByParamDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndGetProcesoByParamDelegate;
        
        private System.Threading.SendOrPostCallback onGetProcesoByParamCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginGetBasesDeDatosDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndGetBasesDeDatosDelegate;
        
        private System.Threading.SendOrPostCallback onGetBasesDeDatosCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginAddNewOrigenDeDatosDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndAddNewOrigenDeDatosDelegate;
        
        private System.Threading.SendOrPostCallback onAddNewOrigenDeDatosCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginUpdateOrigenDeDatosDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndUpdateOrigenDeDatosDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateOrigenDeDatosCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginGetOrigenDeDatosByParamDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndGetOrigenDeDatosByParamDelegate;
        
        private System.Threading.SendOrPostCallback onGetOrigenDeDatosByParamCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginGetOrigenDeDatosTablaByParamDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndGetOrigenDeDatosTablaByParamDelegate;
        
        private System.Threading.SendOrPostCallback onGetOrigenDeDatosTablaByParamCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginGetOrigenDeDatosTablaVistaByParamDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndGetOrigenDeDatosTablaVistaByParamDelegate;
        
        private System.Threading.SendOrPostCallback onGetOrigenDeDatosTablaVistaByParamCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginGetAtributoByParamDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndGetAtributoByParamDelegate;
        
        private System.Threading.SendOrPostCallback onGetAtributoByParamCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginUpdateBatchAtributoDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndUpdateBatchAtributoDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateBatchAtributoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginSaveFormularioDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndSaveFormularioDelegate;
        
        private System.Threading.SendOrPostCallback onSaveFormularioCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginDownloadDeployChunkDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndDownloadDeployChunkDelegate;
        
        private System.Threading.SendOrPostCallback onDownloadDeployChunkCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginDownloadDeployDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndDownloadDeployDelegate;
        
        private System.Threading.SendOrPostCallback onDownloadDeployCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginDownloadFrontEndChunkDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndDownloadFrontEndChunkDelegate;
        
        private System.Threading.SendOrPostCallback onDownloadFrontEndChunkCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginDownloadFrontEndDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndDownloadFrontEndDelegate;
        
        private System.Threading.SendOrPostCallback onDownloadFrontEndCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginUpdateEstadoProyectoDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndUpdateEstadoProyectoDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateEstadoProyectoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginConfirmarDeployDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndConfirmarDeployDelegate;
        
        private System.Threading.SendOrPostCallback onConfirmarDeployCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginGetRegularsExpressionsByParamDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndGetRegularsExpressionsByParamDelegate;
        
        private System.Threading.SendOrPostCallback onGetRegularsExpressionsByParamCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginGetActividadByParamDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndGetActividadByParamDelegate;
        
        private System.Threading.SendOrPostCallback onGetActividadByParamCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginGetFormularioByIdProcesoDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndGetFormularioByIdProcesoDelegate;
        
        private System.Threading.SendOrPostCallback onGetFormularioByIdProcesoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginGetFormularioDefinitionByIdFormularioDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndGetFormularioDefinitionByIdFormularioDelegate;
        
        private System.Threading.SendOrPostCallback onGetFormularioDefinitionByIdFormularioCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginGetUrlPreviewFormDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndGetUrlPreviewFormDelegate;
        
        private System.Threading.SendOrPostCallback onGetUrlPreviewFormCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginReportExceptionDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndReportExceptionDelegate;
        
        private System.Threading.SendOrPostCallback onReportExceptionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        /// <remarks/>
        public SingleServiceClient() {
        }
        
        /// <remarks/>
        public SingleServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public SingleServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public SingleServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public SingleServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("No se puede establecer el objeto CookieContainer. Asegúrese de que el enlace "+
                            "contiene un objeto HttpCookieContainerBindingElement.");
                }
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<ActivityCancelCompletedEventArgs> ActivityCancelCompleted;
        
        /// <remarks/>
        public event System.EventHandler<AddNewProyectoCompletedEventArgs> AddNewProyectoCompleted;
        
        /// <remarks/>
        public event System.EventHandler<H_GetVersionesCompletedEventArgs> H_GetVersionesCompleted;
        
        /// <remarks/>
        public event System.EventHandler<H_GenerarBackUpCompletedEventArgs> H_GenerarBackUpCompleted;
        
        /// <remarks/>
        public event System.EventHandler<H_RestaurarBackUpCompletedEventArgs> H_RestaurarBackUpCompleted;
        
        /// <remarks/>
        public event System.EventHandler<EliminarProyectoCompletedEventArgs> EliminarProyectoCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetProyectoByParamCompletedEventArgs> GetProyectoByParamCompleted;
        
        /// <remarks/>
        public event System.EventHandler<FinalizarProyectoCompletedEventArgs> FinalizarProyectoCompleted;
        
        /// <remarks/>
        public event System.EventHandler<AddNewProcesoCompletedEventArgs> AddNewProcesoCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetProcesoByParamCompletedEventArgs> GetProcesoByParamCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetBasesDeDatosCompletedEventArgs> GetBasesDeDatosCompleted;
        
        /// <remarks/>
        public event System.EventHandler<AddNewOrigenDeDatosCompletedEventArgs> AddNewOrigenDeDatosCompleted;
        
        /// <remarks/>
        public event System.EventHandler<UpdateOrigenDeDatosCompletedEventArgs> UpdateOrigenDeDatosCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetOrigenDeDatosByParamCompletedEventArgs> GetOrigenDeDatosByParamCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetOrigenDeDatosTablaByParamCompletedEventArgs> GetOrigenDeDatosTablaByParamCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetOrigenDeDatosTablaVistaByParamCompletedEventArgs> GetOrigenDeDatosTablaVistaByParamCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetAtributoByParamCompletedEventArgs> GetAtributoByParamCompleted;
        
        /// <remarks/>
        public event System.EventHandler<UpdateBatchAtributoCompletedEventArgs> UpdateBatchAtributoCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SaveFormularioCompletedEventArgs> SaveFormularioCompleted;
        
        /// <remarks/>
        public event System.EventHandler<DownloadDeployChunkCompletedEventArgs> DownloadDeployChunkCompleted;
        
        /// <remarks/>
        public event System.EventHandler<DownloadDeployCompletedEventArgs> DownloadDeployCompleted;
        
        /// <remarks/>
        public event System.EventHandler<DownloadFrontEndChunkCompletedEventArgs> DownloadFrontEndChunkCompleted;
        
        /// <remarks/>
        public event System.EventHandler<DownloadFrontEndCompletedEventArgs> DownloadFrontEndCompleted;
        
        /// <remarks/>
        public event System.EventHandler<UpdateEstadoProyectoCompletedEventArgs> UpdateEstadoProyectoCompleted;
        
        /// <remarks/>
        public event System.EventHandler<ConfirmarDeployCompletedEventArgs> ConfirmarDeployCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetRegularsExpressionsByParamCompletedEventArgs> GetRegularsExpressionsByParamCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetActividadByParamCompletedEventArgs> GetActividadByParamCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetFormularioByIdProcesoCompletedEventArgs> GetFormularioByIdProcesoCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetFormularioDefinitionByIdFormularioCompletedEventArgs> GetFormularioDefinitionByIdFormularioCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetUrlPreviewFormCompletedEventArgs> GetUrlPreviewFormCompleted;
        
        /// <remarks/>
        public event System.EventHandler<ReportExceptionCompletedEventArgs> ReportExceptionCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginActivityCancel(ActivityCancelRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginActivityCancel(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ActivityCancelResponse ISingleService.EndActivityCancel(System.IAsyncResult result) {
            return base.Channel.EndActivityCancel(result);
        }
        
        private System.IAsyncResult OnBeginActivityCancel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ActivityCancelRequest request = ((ActivityCancelRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginActivityCancel(request, callback, asyncState);
        }
        
        private object[] OnEndActivityCancel(System.IAsyncResult result) {
            ActivityCancelResponse retVal = ((ISingleService)(this)).EndActivityCancel(result);
            return new object[] {
                    retVal};
        }
        
        private void OnActivityCancelCompleted(object state) {
            if ((this.ActivityCancelCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ActivityCancelCompleted(this, new ActivityCancelCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ActivityCancelAsync(ActivityCancelRequest request) {
            this.ActivityCancelAsync(request, null);
        }
        
        /// <remarks/>
        public void ActivityCancelAsync(ActivityCancelRequest request, object userState) {
            if ((this.onBeginActivityCancelDelegate == null)) {
                this.onBeginActivityCancelDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginActivityCancel);
            }
            if ((this.onEndActivityCancelDelegate == null)) {
                this.onEndActivityCancelDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndActivityCancel);
            }
            if ((this.onActivityCancelCompletedDelegate == null)) {
                this.onActivityCancelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnActivityCancelCompleted);
            }
            base.InvokeAsync(this.onBeginActivityCancelDelegate, new object[] {
                        request}, this.onEndActivityCancelDelegate, this.onActivityCancelCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginAddNewProyecto(AddNewProyectoRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNewProyecto(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddNewProyectoResponse ISingleService.EndAddNewProyecto(System.IAsyncResult result) {
            return base.Channel.EndAddNewProyecto(result);
        }
        
        private System.IAsyncResult OnBeginAddNewProyecto(object[] inValues, System.AsyncCallback callback, object asyncState) {
            AddNewProyectoRequest request = ((AddNewProyectoRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginAddNewProyecto(request, callback, asyncState);
        }
        
        private object[] OnEndAddNewProyecto(System.IAsyncResult result) {
            AddNewProyectoResponse retVal = ((ISingleService)(this)).EndAddNewProyecto(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddNewProyectoCompleted(object state) {
            if ((this.AddNewProyectoCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddNewProyectoCompleted(this, new AddNewProyectoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddNewProyectoAsync(AddNewProyectoRequest request) {
            this.AddNewProyectoAsync(request, null);
        }
        
        /// <remarks/>
        public void AddNewProyectoAsync(AddNewProyectoRequest request, object userState) {
            if ((this.onBeginAddNewProyectoDelegate == null)) {
                this.onBeginAddNewProyectoDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginAddNewProyecto);
            }
            if ((this.onEndAddNewProyectoDelegate == null)) {
                this.onEndAddNewProyectoDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndAddNewProyecto);
            }
            if ((this.onAddNewProyectoCompletedDelegate == null)) {
                this.onAddNewProyectoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewProyectoCompleted);
            }
            base.InvokeAsync(this.onBeginAddNewProyectoDelegate, new object[] {
                        request}, this.onEndAddNewProyectoDelegate, this.onAddNewProyectoCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginH_GetVersiones(GetVersionesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginH_GetVersiones(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVersionesResponse ISingleService.EndH_GetVersiones(System.IAsyncResult result) {
            return base.Channel.EndH_GetVersiones(result);
        }
        
        private System.IAsyncResult OnBeginH_GetVersiones(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetVersionesRequest request = ((GetVersionesRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginH_GetVersiones(request, callback, asyncState);
        }
        
        private object[] OnEndH_GetVersiones(System.IAsyncResult result) {
            GetVersionesResponse retVal = ((ISingleService)(this)).EndH_GetVersiones(result);
            return new object[] {
                    retVal};
        }
        
        private void OnH_GetVersionesCompleted(object state) {
            if ((this.H_GetVersionesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.H_GetVersionesCompleted(this, new H_GetVersionesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void H_GetVersionesAsync(GetVersionesRequest request) {
            this.H_GetVersionesAsync(request, null);
        }
        
        /// <remarks/>
        public void H_GetVersionesAsync(GetVersionesRequest request, object userState) {
            if ((this.onBeginH_GetVersionesDelegate == null)) {
                this.onBeginH_GetVersionesDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginH_GetVersiones);
            }
            if ((this.onEndH_GetVersionesDelegate == null)) {
                this.onEndH_GetVersionesDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndH_GetVersiones);
            }
            if ((this.onH_GetVersionesCompletedDelegate == null)) {
                this.onH_GetVersionesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnH_GetVersionesCompleted);
            }
            base.InvokeAsync(this.onBeginH_GetVersionesDelegate, new object[] {
                        request}, this.onEndH_GetVersionesDelegate, this.onH_GetVersionesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginH_GenerarBackUp(GenerarBackUpRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginH_GenerarBackUp(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        H_GenerarBackUpResponse ISingleService.EndH_GenerarBackUp(System.IAsyncResult result) {
            return base.Channel.EndH_GenerarBackUp(result);
        }
        
        private System.IAsyncResult OnBeginH_GenerarBackUp(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GenerarBackUpRequest request = ((GenerarBackUpRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginH_GenerarBackUp(request, callback, asyncState);
        }
        
        private object[] OnEndH_GenerarBackUp(System.IAsyncResult result) {
            H_GenerarBackUpResponse retVal = ((ISingleService)(this)).EndH_GenerarBackUp(result);
            return new object[] {
                    retVal};
        }
        
        private void OnH_GenerarBackUpCompleted(object state) {
            if ((this.H_GenerarBackUpCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.H_GenerarBackUpCompleted(this, new H_GenerarBackUpCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void H_GenerarBackUpAsync(GenerarBackUpRequest request) {
            this.H_GenerarBackUpAsync(request, null);
        }
        
        /// <remarks/>
        public void H_GenerarBackUpAsync(GenerarBackUpRequest request, object userState) {
            if ((this.onBeginH_GenerarBackUpDelegate == null)) {
                this.onBeginH_GenerarBackUpDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginH_GenerarBackUp);
            }
            if ((this.onEndH_GenerarBackUpDelegate == null)) {
                this.onEndH_GenerarBackUpDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndH_GenerarBackUp);
            }
            if ((this.onH_GenerarBackUpCompletedDelegate == null)) {
                this.onH_GenerarBackUpCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnH_GenerarBackUpCompleted);
            }
            base.InvokeAsync(this.onBeginH_GenerarBackUpDelegate, new object[] {
                        request}, this.onEndH_GenerarBackUpDelegate, this.onH_GenerarBackUpCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginH_RestaurarBackUp(RestaurarBackUpRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginH_RestaurarBackUp(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        H_RestaurarBackUpResponse ISingleService.EndH_RestaurarBackUp(System.IAsyncResult result) {
            return base.Channel.EndH_RestaurarBackUp(result);
        }
        
        private System.IAsyncResult OnBeginH_RestaurarBackUp(object[] inValues, System.AsyncCallback callback, object asyncState) {
            RestaurarBackUpRequest request = ((RestaurarBackUpRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginH_RestaurarBackUp(request, callback, asyncState);
        }
        
        private object[] OnEndH_RestaurarBackUp(System.IAsyncResult result) {
            H_RestaurarBackUpResponse retVal = ((ISingleService)(this)).EndH_RestaurarBackUp(result);
            return new object[] {
                    retVal};
        }
        
        private void OnH_RestaurarBackUpCompleted(object state) {
            if ((this.H_RestaurarBackUpCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.H_RestaurarBackUpCompleted(this, new H_RestaurarBackUpCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void H_RestaurarBackUpAsync(RestaurarBackUpRequest request) {
            this.H_RestaurarBackUpAsync(request, null);
        }
        
        /// <remarks/>
        public void H_RestaurarBackUpAsync(RestaurarBackUpRequest request, object userState) {
            if ((this.onBeginH_RestaurarBackUpDelegate == null)) {
                this.onBeginH_RestaurarBackUpDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginH_RestaurarBackUp);
            }
            if ((this.onEndH_RestaurarBackUpDelegate == null)) {
                this.onEndH_RestaurarBackUpDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndH_RestaurarBackUp);
            }
            if ((this.onH_RestaurarBackUpCompletedDelegate == null)) {
                this.onH_RestaurarBackUpCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnH_RestaurarBackUpCompleted);
            }
            base.InvokeAsync(this.onBeginH_RestaurarBackUpDelegate, new object[] {
                        request}, this.onEndH_RestaurarBackUpDelegate, this.onH_RestaurarBackUpCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginEliminarProyecto(EliminarProyectoRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEliminarProyecto(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EliminarProyectoResponse ISingleService.EndEliminarProyecto(System.IAsyncResult result) {
            return base.Channel.EndEliminarProyecto(result);
        }
        
        private System.IAsyncResult OnBeginEliminarProyecto(object[] inValues, System.AsyncCallback callback, object asyncState) {
            EliminarProyectoRequest request = ((EliminarProyectoRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginEliminarProyecto(request, callback, asyncState);
        }
        
        private object[] OnEndEliminarProyecto(System.IAsyncResult result) {
            EliminarProyectoResponse retVal = ((ISingleService)(this)).EndEliminarProyecto(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEliminarProyectoCompleted(object state) {
            if ((this.EliminarProyectoCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EliminarProyectoCompleted(this, new EliminarProyectoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void EliminarProyectoAsync(EliminarProyectoRequest request) {
            this.EliminarProyectoAsync(request, null);
        }
        
        /// <remarks/>
        public void EliminarProyectoAsync(EliminarProyectoRequest request, object userState) {
            if ((this.onBeginEliminarProyectoDelegate == null)) {
                this.onBeginEliminarProyectoDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginEliminarProyecto);
            }
            if ((this.onEndEliminarProyectoDelegate == null)) {
                this.onEndEliminarProyectoDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndEliminarProyecto);
            }
            if ((this.onEliminarProyectoCompletedDelegate == null)) {
                this.onEliminarProyectoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEliminarProyectoCompleted);
            }
            base.InvokeAsync(this.onBeginEliminarProyectoDelegate, new object[] {
                        request}, this.onEndEliminarProyectoDelegate, this.onEliminarProyectoCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginGetProyectoByParam(GetProyectoByParamRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProyectoByParam(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetProyectoByParamResponse ISingleService.EndGetProyectoByParam(System.IAsyncResult result) {
            return base.Channel.EndGetProyectoByParam(result);
        }
        
        private System.IAsyncResult OnBeginGetProyectoByParam(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetProyectoByParamRequest request = ((GetProyectoByParamRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginGetProyectoByParam(request, callback, asyncState);
        }
        
        private object[] OnEndGetProyectoByParam(System.IAsyncResult result) {
            GetProyectoByParamResponse retVal = ((ISingleService)(this)).EndGetProyectoByParam(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetProyectoByParamCompleted(object state) {
            if ((this.GetProyectoByParamCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetProyectoByParamCompleted(this, new GetProyectoByParamCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetProyectoByParamAsync(GetProyectoByParamRequest request) {
            this.GetProyectoByParamAsync(request, null);
        }
        
        /// <remarks/>
        public void GetProyectoByParamAsync(GetProyectoByParamRequest request, object userState) {
            if ((this.onBeginGetProyectoByParamDelegate == null)) {
                this.onBeginGetProyectoByParamDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginGetProyectoByParam);
            }
            if ((this.onEndGetProyectoByParamDelegate == null)) {
                this.onEndGetProyectoByParamDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndGetProyectoByParam);
            }
            if ((this.onGetProyectoByParamCompletedDelegate == null)) {
                this.onGetProyectoByParamCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProyectoByParamCompleted);
            }
            base.InvokeAsync(this.onBeginGetProyectoByParamDelegate, new object[] {
                        request}, this.onEndGetProyectoByParamDelegate, this.onGetProyectoByParamCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginFinalizarProyecto(FinalizarProyectoRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginFinalizarProyecto(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FinalizarProyectoResponse ISingleService.EndFinalizarProyecto(System.IAsyncResult result) {
            return base.Channel.EndFinalizarProyecto(result);
        }
        
        private System.IAsyncResult OnBeginFinalizarProyecto(object[] inValues, System.AsyncCallback callback, object asyncState) {
            FinalizarProyectoRequest request = ((FinalizarProyectoRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginFinalizarProyecto(request, callback, asyncState);
        }
        
        private object[] OnEndFinalizarProyecto(System.IAsyncResult result) {
            FinalizarProyectoResponse retVal = ((ISingleService)(this)).EndFinalizarProyecto(result);
            return new object[] {
                    retVal};
        }
        
        private void OnFinalizarProyectoCompleted(object state) {
            if ((this.FinalizarProyectoCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.FinalizarProyectoCompleted(this, new FinalizarProyectoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void FinalizarProyectoAsync(FinalizarProyectoRequest request) {
            this.FinalizarProyectoAsync(request, null);
        }
        
        /// <remarks/>
        public void FinalizarProyectoAsync(FinalizarProyectoRequest request, object userState) {
            if ((this.onBeginFinalizarProyectoDelegate == null)) {
                this.onBeginFinalizarProyectoDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginFinalizarProyecto);
            }
            if ((this.onEndFinalizarProyectoDelegate == null)) {
                this.onEndFinalizarProyectoDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndFinalizarProyecto);
            }
            if ((this.onFinalizarProyectoCompletedDelegate == null)) {
                this.onFinalizarProyectoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnFinalizarProyectoCompleted);
            }
            base.InvokeAsync(this.onBeginFinalizarProyectoDelegate, new object[] {
                        request}, this.onEndFinalizarProyectoDelegate, this.onFinalizarProyectoCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginAddNewProceso(AddNewProcesoRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNewProceso(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddNewProcesoResponse ISingleService.EndAddNewProceso(System.IAsyncResult result) {
            return base.Channel.EndAddNewProceso(result);
        }
        
        private System.IAsyncResult OnBeginAddNewProceso(object[] inValues, System.AsyncCallback callback, object asyncState) {
            AddNewProcesoRequest request = ((AddNewProcesoRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginAddNewProceso(request, callback, asyncState);
        }
        
        private object[] OnEndAddNewProceso(System.IAsyncResult result) {
            AddNewProcesoResponse retVal = ((ISingleService)(this)).EndAddNewProceso(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddNewProcesoCompleted(object state) {
            if ((this.AddNewProcesoCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddNewProcesoCompleted(this, new AddNewProcesoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddNewProcesoAsync(AddNewProcesoRequest request) {
            this.AddNewProcesoAsync(request, null);
        }
        
        /// <remarks/>
        public void AddNewProcesoAsync(AddNewProcesoRequest request, object userState) {
            if ((this.onBeginAddNewProcesoDelegate == null)) {
                this.onBeginAddNewProcesoDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginAddNewProceso);
            }
            if ((this.onEndAddNewProcesoDelegate == null)) {
                this.onEndAddNewProcesoDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndAddNewProceso);
            }
            if ((this.onAddNewProcesoCompletedDelegate == null)) {
                this.onAddNewProcesoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewProcesoCompleted);
            }
            base.InvokeAsync(this.onBeginAddNewProcesoDelegate, new object[] {
                        request}, this.onEndAddNewProcesoDelegate, this.onAddNewProcesoCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginGetProcesoByParam(GetProcesoByParamRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProcesoByParam(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetProcesoByParamResponse ISingleService.EndGetProcesoByParam(System.IAsyncResult result) {
            return base.Channel.EndGetProcesoByParam(result);
        }
        
        private System.IAsyncResult OnBeginGetProcesoByParam(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetProcesoByParamRequest request = ((GetProcesoByParamRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginGetProcesoByParam(request, callback, asyncState);
        }
        
        private object[] OnEndGetProcesoByParam(System.IAsyncResult result) {
            GetProcesoByParamResponse retVal = ((ISingleService)(this)).EndGetProcesoByParam(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetProcesoByParamCompleted(object state) {
            if ((this.GetProcesoByParamCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetProcesoByParamCompleted(this, new GetProcesoByParamCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetProcesoByParamAsync(GetProcesoByParamRequest request) {
            this.GetProcesoByParamAsync(request, null);
        }
        
        /// <remarks/>
        public void GetProcesoByParamAsync(GetProcesoByParamRequest request, object userState) {
            if ((this.onBeginGetProcesoByParamDelegate == null)) {
                this.onBeginGetProcesoByParamDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginGetProcesoByParam);
            }
            if ((this.onEndGetProcesoByParamDelegate == null)) {
                this.onEndGetProcesoByParamDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndGetProcesoByParam);
            }
            if ((this.onGetProcesoByParamCompletedDelegate == null)) {
                this.onGetProcesoByParamCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProcesoByParamCompleted);
            }
            base.InvokeAsync(this.onBeginGetProcesoByParamDelegate, new object[] {
                        request}, this.onEndGetProcesoByParamDelegate, this.onGetProcesoByParamCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginGetBasesDeDatos(GetBasesDeDatosRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBasesDeDatos(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetBasesDeDatosResponse ISingleService.EndGetBasesDeDatos(System.IAsyncResult result) {
            return base.Channel.EndGetBasesDeDatos(result);
        }
        
        private System.IAsyncResult OnBeginGetBasesDeDatos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetBasesDeDatosRequest request = ((GetBasesDeDatosRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginGetBasesDeDatos(request, callback, asyncState);
        }
        
        private object[] OnEndGetBasesDeDatos(System.IAsyncResult result) {
            GetBasesDeDatosResponse retVal = ((ISingleService)(this)).EndGetBasesDeDatos(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetBasesDeDatosCompleted(object state) {
            if ((this.GetBasesDeDatosCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetBasesDeDatosCompleted(this, new GetBasesDeDatosCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetBasesDeDatosAsync(GetBasesDeDatosRequest request) {
            this.GetBasesDeDatosAsync(request, null);
        }
        
        /// <remarks/>
        public void GetBasesDeDatosAsync(GetBasesDeDatosRequest request, object userState) {
            if ((this.onBeginGetBasesDeDatosDelegate == null)) {
                this.onBeginGetBasesDeDatosDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginGetBasesDeDatos);
            }
            if ((this.onEndGetBasesDeDatosDelegate == null)) {
                this.onEndGetBasesDeDatosDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndGetBasesDeDatos);
            }
            if ((this.onGetBasesDeDatosCompletedDelegate == null)) {
                this.onGetBasesDeDatosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBasesDeDatosCompleted);
            }
            base.InvokeAsync(this.onBeginGetBasesDeDatosDelegate, new object[] {
                        request}, this.onEndGetBasesDeDatosDelegate, this.onGetBasesDeDatosCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginAddNewOrigenDeDatos(AddNewOrigenDeDatosRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNewOrigenDeDatos(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddNewOrigenDeDatosResponse ISingleService.EndAddNewOrigenDeDatos(System.IAsyncResult result) {
            return base.Channel.EndAddNewOrigenDeDatos(result);
        }
        
        private System.IAsyncResult OnBeginAddNewOrigenDeDatos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            AddNewOrigenDeDatosRequest request = ((AddNewOrigenDeDatosRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginAddNewOrigenDeDatos(request, callback, asyncState);
        }
        
        private object[] OnEndAddNewOrigenDeDatos(System.IAsyncResult result) {
            AddNewOrigenDeDatosResponse retVal = ((ISingleService)(this)).EndAddNewOrigenDeDatos(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddNewOrigenDeDatosCompleted(object state) {
            if ((this.AddNewOrigenDeDatosCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddNewOrigenDeDatosCompleted(this, new AddNewOrigenDeDatosCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddNewOrigenDeDatosAsync(AddNewOrigenDeDatosRequest request) {
            this.AddNewOrigenDeDatosAsync(request, null);
        }
        
        /// <remarks/>
        public void AddNewOrigenDeDatosAsync(AddNewOrigenDeDatosRequest request, object userState) {
            if ((this.onBeginAddNewOrigenDeDatosDelegate == null)) {
                this.onBeginAddNewOrigenDeDatosDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginAddNewOrigenDeDatos);
            }
            if ((this.onEndAddNewOrigenDeDatosDelegate == null)) {
                this.onEndAddNewOrigenDeDatosDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndAddNewOrigenDeDatos);
            }
            if ((this.onAddNewOrigenDeDatosCompletedDelegate == null)) {
                this.onAddNewOrigenDeDatosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNewOrigenDeDatosCompleted);
            }
            base.InvokeAsync(this.onBeginAddNewOrigenDeDatosDelegate, new object[] {
                        request}, this.onEndAddNewOrigenDeDatosDelegate, this.onAddNewOrigenDeDatosCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginUpdateOrigenDeDatos(UpdateOrigenDeDatosRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateOrigenDeDatos(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateOrigenDeDatosResponse ISingleService.EndUpdateOrigenDeDatos(System.IAsyncResult result) {
            return base.Channel.EndUpdateOrigenDeDatos(result);
        }
        
        private System.IAsyncResult OnBeginUpdateOrigenDeDatos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            UpdateOrigenDeDatosRequest request = ((UpdateOrigenDeDatosRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginUpdateOrigenDeDatos(request, callback, asyncState);
        }
        
        private object[] OnEndUpdateOrigenDeDatos(System.IAsyncResult result) {
            UpdateOrigenDeDatosResponse retVal = ((ISingleService)(this)).EndUpdateOrigenDeDatos(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateOrigenDeDatosCompleted(object state) {
            if ((this.UpdateOrigenDeDatosCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateOrigenDeDatosCompleted(this, new UpdateOrigenDeDatosCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateOrigenDeDatosAsync(UpdateOrigenDeDatosRequest request) {
            this.UpdateOrigenDeDatosAsync(request, null);
        }
        
        /// <remarks/>
        public void UpdateOrigenDeDatosAsync(UpdateOrigenDeDatosRequest request, object userState) {
            if ((this.onBeginUpdateOrigenDeDatosDelegate == null)) {
                this.onBeginUpdateOrigenDeDatosDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginUpdateOrigenDeDatos);
            }
            if ((this.onEndUpdateOrigenDeDatosDelegate == null)) {
                this.onEndUpdateOrigenDeDatosDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndUpdateOrigenDeDatos);
            }
            if ((this.onUpdateOrigenDeDatosCompletedDelegate == null)) {
                this.onUpdateOrigenDeDatosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateOrigenDeDatosCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateOrigenDeDatosDelegate, new object[] {
                        request}, this.onEndUpdateOrigenDeDatosDelegate, this.onUpdateOrigenDeDatosCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginGetOrigenDeDatosByParam(GetOrigenDeDatosByParamRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOrigenDeDatosByParam(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetOrigenDeDatosByParamResponse ISingleService.EndGetOrigenDeDatosByParam(System.IAsyncResult result) {
            return base.Channel.EndGetOrigenDeDatosByParam(result);
        }
        
        private System.IAsyncResult OnBeginGetOrigenDeDatosByParam(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetOrigenDeDatosByParamRequest request = ((GetOrigenDeDatosByParamRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginGetOrigenDeDatosByParam(request, callback, asyncState);
        }
        
        private object[] OnEndGetOrigenDeDatosByParam(System.IAsyncResult result) {
            GetOrigenDeDatosByParamResponse retVal = ((ISingleService)(this)).EndGetOrigenDeDatosByParam(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetOrigenDeDatosByParamCompleted(object state) {
            if ((this.GetOrigenDeDatosByParamCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetOrigenDeDatosByParamCompleted(this, new GetOrigenDeDatosByParamCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetOrigenDeDatosByParamAsync(GetOrigenDeDatosByParamRequest request) {
            this.GetOrigenDeDatosByParamAsync(request, null);
        }
        
        /// <remarks/>
        public void GetOrigenDeDatosByParamAsync(GetOrigenDeDatosByParamRequest request, object userState) {
            if ((this.onBeginGetOrigenDeDatosByParamDelegate == null)) {
                this.onBeginGetOrigenDeDatosByParamDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginGetOrigenDeDatosByParam);
            }
            if ((this.onEndGetOrigenDeDatosByParamDelegate == null)) {
                this.onEndGetOrigenDeDatosByParamDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndGetOrigenDeDatosByParam);
            }
            if ((this.onGetOrigenDeDatosByParamCompletedDelegate == null)) {
                this.onGetOrigenDeDatosByParamCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOrigenDeDatosByParamCompleted);
            }
            base.InvokeAsync(this.onBeginGetOrigenDeDatosByParamDelegate, new object[] {
                        request}, this.onEndGetOrigenDeDatosByParamDelegate, this.onGetOrigenDeDatosByParamCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginGetOrigenDeDatosTablaByParam(GetOrigenDeDatosTablaByParamRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOrigenDeDatosTablaByParam(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetOrigenDeDatosTablaByParamResponse ISingleService.EndGetOrigenDeDatosTablaByParam(System.IAsyncResult result) {
            return base.Channel.EndGetOrigenDeDatosTablaByParam(result);
        }
        
        private System.IAsyncResult OnBeginGetOrigenDeDatosTablaByParam(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetOrigenDeDatosTablaByParamRequest request = ((GetOrigenDeDatosTablaByParamRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginGetOrigenDeDatosTablaByParam(request, callback, asyncState);
        }
        
        private object[] OnEndGetOrigenDeDatosTablaByParam(System.IAsyncResult result) {
            GetOrigenDeDatosTablaByParamResponse retVal = ((ISingleService)(this)).EndGetOrigenDeDatosTablaByParam(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetOrigenDeDatosTablaByParamCompleted(object state) {
            if ((this.GetOrigenDeDatosTablaByParamCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetOrigenDeDatosTablaByParamCompleted(this, new GetOrigenDeDatosTablaByParamCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetOrigenDeDatosTablaByParamAsync(GetOrigenDeDatosTablaByParamRequest request) {
            this.GetOrigenDeDatosTablaByParamAsync(request, null);
        }
        
        /// <remarks/>
        public void GetOrigenDeDatosTablaByParamAsync(GetOrigenDeDatosTablaByParamRequest request, object userState) {
            if ((this.onBeginGetOrigenDeDatosTablaByParamDelegate == null)) {
                this.onBeginGetOrigenDeDatosTablaByParamDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginGetOrigenDeDatosTablaByParam);
            }
            if ((this.onEndGetOrigenDeDatosTablaByParamDelegate == null)) {
                this.onEndGetOrigenDeDatosTablaByParamDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndGetOrigenDeDatosTablaByParam);
            }
            if ((this.onGetOrigenDeDatosTablaByParamCompletedDelegate == null)) {
                this.onGetOrigenDeDatosTablaByParamCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOrigenDeDatosTablaByParamCompleted);
            }
            base.InvokeAsync(this.onBeginGetOrigenDeDatosTablaByParamDelegate, new object[] {
                        request}, this.onEndGetOrigenDeDatosTablaByParamDelegate, this.onGetOrigenDeDatosTablaByParamCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginGetOrigenDeDatosTablaVistaByParam(GetOrigenDeDatosTablaVistaByParamRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOrigenDeDatosTablaVistaByParam(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetOrigenDeDatosTablaVistaByParamResponse ISingleService.EndGetOrigenDeDatosTablaVistaByParam(System.IAsyncResult result) {
            return base.Channel.EndGetOrigenDeDatosTablaVistaByParam(result);
        }
        
        private System.IAsyncResult OnBeginGetOrigenDeDatosTablaVistaByParam(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetOrigenDeDatosTablaVistaByParamRequest request = ((GetOrigenDeDatosTablaVistaByParamRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginGetOrigenDeDatosTablaVistaByParam(request, callback, asyncState);
        }
        
        private object[] OnEndGetOrigenDeDatosTablaVistaByParam(System.IAsyncResult result) {
            GetOrigenDeDatosTablaVistaByParamResponse retVal = ((ISingleService)(this)).EndGetOrigenDeDatosTablaVistaByParam(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetOrigenDeDatosTablaVistaByParamCompleted(object state) {
            if ((this.GetOrigenDeDatosTablaVistaByParamCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetOrigenDeDatosTablaVistaByParamCompleted(this, new GetOrigenDeDatosTablaVistaByParamCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetOrigenDeDatosTablaVistaByParamAsync(GetOrigenDeDatosTablaVistaByParamRequest request) {
            this.GetOrigenDeDatosTablaVistaByParamAsync(request, null);
        }
        
        /// <remarks/>
        public void GetOrigenDeDatosTablaVistaByParamAsync(GetOrigenDeDatosTablaVistaByParamRequest request, object userState) {
            if ((this.onBeginGetOrigenDeDatosTablaVistaByParamDelegate == null)) {
                this.onBeginGetOrigenDeDatosTablaVistaByParamDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginGetOrigenDeDatosTablaVistaByParam);
            }
            if ((this.onEndGetOrigenDeDatosTablaVistaByParamDelegate == null)) {
                this.onEndGetOrigenDeDatosTablaVistaByParamDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndGetOrigenDeDatosTablaVistaByParam);
            }
            if ((this.onGetOrigenDeDatosTablaVistaByParamCompletedDelegate == null)) {
                this.onGetOrigenDeDatosTablaVistaByParamCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOrigenDeDatosTablaVistaByParamCompleted);
            }
            base.InvokeAsync(this.onBeginGetOrigenDeDatosTablaVistaByParamDelegate, new object[] {
                        request}, this.onEndGetOrigenDeDatosTablaVistaByParamDelegate, this.onGetOrigenDeDatosTablaVistaByParamCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginGetAtributoByParam(GetAtributoByParamRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAtributoByParam(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAtributoByParamResponse ISingleService.EndGetAtributoByParam(System.IAsyncResult result) {
            return base.Channel.EndGetAtributoByParam(result);
        }
        
        private System.IAsyncResult OnBeginGetAtributoByParam(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetAtributoByParamRequest request = ((GetAtributoByParamRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginGetAtributoByParam(request, callback, asyncState);
        }
        
        private object[] OnEndGetAtributoByParam(System.IAsyncResult result) {
            GetAtributoByParamResponse retVal = ((ISingleService)(this)).EndGetAtributoByParam(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAtributoByParamCompleted(object state) {
            if ((this.GetAtributoByParamCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetAtributoByParamCompleted(this, new GetAtributoByParamCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetAtributoByParamAsync(GetAtributoByParamRequest request) {
            this.GetAtributoByParamAsync(request, null);
        }
        
        /// <remarks/>
        public void GetAtributoByParamAsync(GetAtributoByParamRequest request, object userState) {
            if ((this.onBeginGetAtributoByParamDelegate == null)) {
                this.onBeginGetAtributoByParamDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginGetAtributoByParam);
            }
            if ((this.onEndGetAtributoByParamDelegate == null)) {
                this.onEndGetAtributoByParamDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndGetAtributoByParam);
            }
            if ((this.onGetAtributoByParamCompletedDelegate == null)) {
                this.onGetAtributoByParamCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAtributoByParamCompleted);
            }
            base.InvokeAsync(this.onBeginGetAtributoByParamDelegate, new object[] {
                        request}, this.onEndGetAtributoByParamDelegate, this.onGetAtributoByParamCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginUpdateBatchAtributo(UpdateBatchAtributoRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateBatchAtributo(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateBatchAtributoResponse ISingleService.EndUpdateBatchAtributo(System.IAsyncResult result) {
            return base.Channel.EndUpdateBatchAtributo(result);
        }
        
        private System.IAsyncResult OnBeginUpdateBatchAtributo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            UpdateBatchAtributoRequest request = ((UpdateBatchAtributoRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginUpdateBatchAtributo(request, callback, asyncState);
        }
        
        private object[] OnEndUpdateBatchAtributo(System.IAsyncResult result) {
            UpdateBatchAtributoResponse retVal = ((ISingleService)(this)).EndUpdateBatchAtributo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateBatchAtributoCompleted(object state) {
            if ((this.UpdateBatchAtributoCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateBatchAtributoCompleted(this, new UpdateBatchAtributoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateBatchAtributoAsync(UpdateBatchAtributoRequest request) {
            this.UpdateBatchAtributoAsync(request, null);
        }
        
        /// <remarks/>
        public void UpdateBatchAtributoAsync(UpdateBatchAtributoRequest request, object userState) {
            if ((this.onBeginUpdateBatchAtributoDelegate == null)) {
                this.onBeginUpdateBatchAtributoDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginUpdateBatchAtributo);
            }
            if ((this.onEndUpdateBatchAtributoDelegate == null)) {
                this.onEndUpdateBatchAtributoDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndUpdateBatchAtributo);
            }
            if ((this.onUpdateBatchAtributoCompletedDelegate == null)) {
                this.onUpdateBatchAtributoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateBatchAtributoCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateBatchAtributoDelegate, new object[] {
                        request}, this.onEndUpdateBatchAtributoDelegate, this.onUpdateBatchAtributoCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginSaveFormulario(SaveFormularioRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveFormulario(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SaveFormularioResponse ISingleService.EndSaveFormulario(System.IAsyncResult result) {
            return base.Channel.EndSaveFormulario(result);
        }
        
        private System.IAsyncResult OnBeginSaveFormulario(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SaveFormularioRequest request = ((SaveFormularioRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginSaveFormulario(request, callback, asyncState);
        }
        
        private object[] OnEndSaveFormulario(System.IAsyncResult result) {
            SaveFormularioResponse retVal = ((ISingleService)(this)).EndSaveFormulario(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSaveFormularioCompleted(object state) {
            if ((this.SaveFormularioCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SaveFormularioCompleted(this, new SaveFormularioCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SaveFormularioAsync(SaveFormularioRequest request) {
            this.SaveFormularioAsync(request, null);
        }
        
        /// <remarks/>
        public void SaveFormularioAsync(SaveFormularioRequest request, object userState) {
            if ((this.onBeginSaveFormularioDelegate == null)) {
                this.onBeginSaveFormularioDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginSaveFormulario);
            }
            if ((this.onEndSaveFormularioDelegate == null)) {
                this.onEndSaveFormularioDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndSaveFormulario);
            }
            if ((this.onSaveFormularioCompletedDelegate == null)) {
                this.onSaveFormularioCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveFormularioCompleted);
            }
            base.InvokeAsync(this.onBeginSaveFormularioDelegate, new object[] {
                        request}, this.onEndSaveFormularioDelegate, this.onSaveFormularioCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginDownloadDeployChunk(DownloadDeployChunkRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDownloadDeployChunk(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DownloadDeployChunkResponse ISingleService.EndDownloadDeployChunk(System.IAsyncResult result) {
            return base.Channel.EndDownloadDeployChunk(result);
        }
        
        private System.IAsyncResult OnBeginDownloadDeployChunk(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DownloadDeployChunkRequest request = ((DownloadDeployChunkRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginDownloadDeployChunk(request, callback, asyncState);
        }
        
        private object[] OnEndDownloadDeployChunk(System.IAsyncResult result) {
            DownloadDeployChunkResponse retVal = ((ISingleService)(this)).EndDownloadDeployChunk(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDownloadDeployChunkCompleted(object state) {
            if ((this.DownloadDeployChunkCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DownloadDeployChunkCompleted(this, new DownloadDeployChunkCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DownloadDeployChunkAsync(DownloadDeployChunkRequest request) {
            this.DownloadDeployChunkAsync(request, null);
        }
        
        /// <remarks/>
        public void DownloadDeployChunkAsync(DownloadDeployChunkRequest request, object userState) {
            if ((this.onBeginDownloadDeployChunkDelegate == null)) {
                this.onBeginDownloadDeployChunkDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginDownloadDeployChunk);
            }
            if ((this.onEndDownloadDeployChunkDelegate == null)) {
                this.onEndDownloadDeployChunkDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndDownloadDeployChunk);
            }
            if ((this.onDownloadDeployChunkCompletedDelegate == null)) {
                this.onDownloadDeployChunkCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDownloadDeployChunkCompleted);
            }
            base.InvokeAsync(this.onBeginDownloadDeployChunkDelegate, new object[] {
                        request}, this.onEndDownloadDeployChunkDelegate, this.onDownloadDeployChunkCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginDownloadDeploy(DownloadDeployRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDownloadDeploy(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DownloadDeployResponse ISingleService.EndDownloadDeploy(System.IAsyncResult result) {
            return base.Channel.EndDownloadDeploy(result);
        }
        
        private System.IAsyncResult OnBeginDownloadDeploy(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DownloadDeployRequest request = ((DownloadDeployRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginDownloadDeploy(request, callback, asyncState);
        }
        
        private object[] OnEndDownloadDeploy(System.IAsyncResult result) {
            DownloadDeployResponse retVal = ((ISingleService)(this)).EndDownloadDeploy(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDownloadDeployCompleted(object state) {
            if ((this.DownloadDeployCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DownloadDeployCompleted(this, new DownloadDeployCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DownloadDeployAsync(DownloadDeployRequest request) {
            this.DownloadDeployAsync(request, null);
        }
        
        /// <remarks/>
        public void DownloadDeployAsync(DownloadDeployRequest request, object userState) {
            if ((this.onBeginDownloadDeployDelegate == null)) {
                this.onBeginDownloadDeployDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginDownloadDeploy);
            }
            if ((this.onEndDownloadDeployDelegate == null)) {
                this.onEndDownloadDeployDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndDownloadDeploy);
            }
            if ((this.onDownloadDeployCompletedDelegate == null)) {
                this.onDownloadDeployCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDownloadDeployCompleted);
            }
            base.InvokeAsync(this.onBeginDownloadDeployDelegate, new object[] {
                        request}, this.onEndDownloadDeployDelegate, this.onDownloadDeployCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginDownloadFrontEndChunk(DownloadFrontEndChunkRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDownloadFrontEndChunk(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DownloadDeployChunkResponse ISingleService.EndDownloadFrontEndChunk(System.IAsyncResult result) {
            return base.Channel.EndDownloadFrontEndChunk(result);
        }
        
        private System.IAsyncResult OnBeginDownloadFrontEndChunk(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DownloadFrontEndChunkRequest request = ((DownloadFrontEndChunkRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginDownloadFrontEndChunk(request, callback, asyncState);
        }
        
        private object[] OnEndDownloadFrontEndChunk(System.IAsyncResult result) {
            DownloadDeployChunkResponse retVal = ((ISingleService)(this)).EndDownloadFrontEndChunk(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDownloadFrontEndChunkCompleted(object state) {
            if ((this.DownloadFrontEndChunkCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DownloadFrontEndChunkCompleted(this, new DownloadFrontEndChunkCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DownloadFrontEndChunkAsync(DownloadFrontEndChunkRequest request) {
            this.DownloadFrontEndChunkAsync(request, null);
        }
        
        /// <remarks/>
        public void DownloadFrontEndChunkAsync(DownloadFrontEndChunkRequest request, object userState) {
            if ((this.onBeginDownloadFrontEndChunkDelegate == null)) {
                this.onBeginDownloadFrontEndChunkDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginDownloadFrontEndChunk);
            }
            if ((this.onEndDownloadFrontEndChunkDelegate == null)) {
                this.onEndDownloadFrontEndChunkDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndDownloadFrontEndChunk);
            }
            if ((this.onDownloadFrontEndChunkCompletedDelegate == null)) {
                this.onDownloadFrontEndChunkCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDownloadFrontEndChunkCompleted);
            }
            base.InvokeAsync(this.onBeginDownloadFrontEndChunkDelegate, new object[] {
                        request}, this.onEndDownloadFrontEndChunkDelegate, this.onDownloadFrontEndChunkCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginDownloadFrontEnd(DownloadFrontEndRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDownloadFrontEnd(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DownloadDeployResponse ISingleService.EndDownloadFrontEnd(System.IAsyncResult result) {
            return base.Channel.EndDownloadFrontEnd(result);
        }
        
        private System.IAsyncResult OnBeginDownloadFrontEnd(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DownloadFrontEndRequest request = ((DownloadFrontEndRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginDownloadFrontEnd(request, callback, asyncState);
        }
        
        private object[] OnEndDownloadFrontEnd(System.IAsyncResult result) {
            DownloadDeployResponse retVal = ((ISingleService)(this)).EndDownloadFrontEnd(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDownloadFrontEndCompleted(object state) {
            if ((this.DownloadFrontEndCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DownloadFrontEndCompleted(this, new DownloadFrontEndCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DownloadFrontEndAsync(DownloadFrontEndRequest request) {
            this.DownloadFrontEndAsync(request, null);
        }
        
        /// <remarks/>
        public void DownloadFrontEndAsync(DownloadFrontEndRequest request, object userState) {
            if ((this.onBeginDownloadFrontEndDelegate == null)) {
                this.onBeginDownloadFrontEndDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginDownloadFrontEnd);
            }
            if ((this.onEndDownloadFrontEndDelegate == null)) {
                this.onEndDownloadFrontEndDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndDownloadFrontEnd);
            }
            if ((this.onDownloadFrontEndCompletedDelegate == null)) {
                this.onDownloadFrontEndCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDownloadFrontEndCompleted);
            }
            base.InvokeAsync(this.onBeginDownloadFrontEndDelegate, new object[] {
                        request}, this.onEndDownloadFrontEndDelegate, this.onDownloadFrontEndCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginUpdateEstadoProyecto(UpdateEstadoProyectoRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateEstadoProyecto(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateEstadoProyectoResponse ISingleService.EndUpdateEstadoProyecto(System.IAsyncResult result) {
            return base.Channel.EndUpdateEstadoProyecto(result);
        }
        
        private System.IAsyncResult OnBeginUpdateEstadoProyecto(object[] inValues, System.AsyncCallback callback, object asyncState) {
            UpdateEstadoProyectoRequest request = ((UpdateEstadoProyectoRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginUpdateEstadoProyecto(request, callback, asyncState);
        }
        
        private object[] OnEndUpdateEstadoProyecto(System.IAsyncResult result) {
            UpdateEstadoProyectoResponse retVal = ((ISingleService)(this)).EndUpdateEstadoProyecto(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateEstadoProyectoCompleted(object state) {
            if ((this.UpdateEstadoProyectoCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateEstadoProyectoCompleted(this, new UpdateEstadoProyectoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateEstadoProyectoAsync(UpdateEstadoProyectoRequest request) {
            this.UpdateEstadoProyectoAsync(request, null);
        }
        
        /// <remarks/>
        public void UpdateEstadoProyectoAsync(UpdateEstadoProyectoRequest request, object userState) {
            if ((this.onBeginUpdateEstadoProyectoDelegate == null)) {
                this.onBeginUpdateEstadoProyectoDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginUpdateEstadoProyecto);
            }
            if ((this.onEndUpdateEstadoProyectoDelegate == null)) {
                this.onEndUpdateEstadoProyectoDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndUpdateEstadoProyecto);
            }
            if ((this.onUpdateEstadoProyectoCompletedDelegate == null)) {
                this.onUpdateEstadoProyectoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateEstadoProyectoCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateEstadoProyectoDelegate, new object[] {
                        request}, this.onEndUpdateEstadoProyectoDelegate, this.onUpdateEstadoProyectoCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginConfirmarDeploy(ConfirmarDeployRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginConfirmarDeploy(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConfirmarDeployResponse ISingleService.EndConfirmarDeploy(System.IAsyncResult result) {
            return base.Channel.EndConfirmarDeploy(result);
        }
        
        private System.IAsyncResult OnBeginConfirmarDeploy(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ConfirmarDeployRequest request = ((ConfirmarDeployRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginConfirmarDeploy(request, callback, asyncState);
        }
        
        private object[] OnEndConfirmarDeploy(System.IAsyncResult result) {
            ConfirmarDeployResponse retVal = ((ISingleService)(this)).EndConfirmarDeploy(result);
            return new object[] {
                    retVal};
        }
        
        private void OnConfirmarDeployCompleted(object state) {
            if ((this.ConfirmarDeployCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ConfirmarDeployCompleted(this, new ConfirmarDeployCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ConfirmarDeployAsync(ConfirmarDeployRequest request) {
            this.ConfirmarDeployAsync(request, null);
        }
        
        /// <remarks/>
        public void ConfirmarDeployAsync(ConfirmarDeployRequest request, object userState) {
            if ((this.onBeginConfirmarDeployDelegate == null)) {
                this.onBeginConfirmarDeployDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginConfirmarDeploy);
            }
            if ((this.onEndConfirmarDeployDelegate == null)) {
                this.onEndConfirmarDeployDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndConfirmarDeploy);
            }
            if ((this.onConfirmarDeployCompletedDelegate == null)) {
                this.onConfirmarDeployCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnConfirmarDeployCompleted);
            }
            base.InvokeAsync(this.onBeginConfirmarDeployDelegate, new object[] {
                        request}, this.onEndConfirmarDeployDelegate, this.onConfirmarDeployCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginGetRegularsExpressionsByParam(GetRegularsExpressionsByParamRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRegularsExpressionsByParam(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRegularsExpressionsByParamResponse ISingleService.EndGetRegularsExpressionsByParam(System.IAsyncResult result) {
            return base.Channel.EndGetRegularsExpressionsByParam(result);
        }
        
        private System.IAsyncResult OnBeginGetRegularsExpressionsByParam(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetRegularsExpressionsByParamRequest request = ((GetRegularsExpressionsByParamRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginGetRegularsExpressionsByParam(request, callback, asyncState);
        }
        
        private object[] OnEndGetRegularsExpressionsByParam(System.IAsyncResult result) {
            GetRegularsExpressionsByParamResponse retVal = ((ISingleService)(this)).EndGetRegularsExpressionsByParam(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetRegularsExpressionsByParamCompleted(object state) {
            if ((this.GetRegularsExpressionsByParamCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetRegularsExpressionsByParamCompleted(this, new GetRegularsExpressionsByParamCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetRegularsExpressionsByParamAsync(GetRegularsExpressionsByParamRequest request) {
            this.GetRegularsExpressionsByParamAsync(request, null);
        }
        
        /// <remarks/>
        public void GetRegularsExpressionsByParamAsync(GetRegularsExpressionsByParamRequest request, object userState) {
            if ((this.onBeginGetRegularsExpressionsByParamDelegate == null)) {
                this.onBeginGetRegularsExpressionsByParamDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginGetRegularsExpressionsByParam);
            }
            if ((this.onEndGetRegularsExpressionsByParamDelegate == null)) {
                this.onEndGetRegularsExpressionsByParamDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndGetRegularsExpressionsByParam);
            }
            if ((this.onGetRegularsExpressionsByParamCompletedDelegate == null)) {
                this.onGetRegularsExpressionsByParamCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRegularsExpressionsByParamCompleted);
            }
            base.InvokeAsync(this.onBeginGetRegularsExpressionsByParamDelegate, new object[] {
                        request}, this.onEndGetRegularsExpressionsByParamDelegate, this.onGetRegularsExpressionsByParamCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginGetActividadByParam(GetActividadByParamRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetActividadByParam(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetActividadByParamResponse ISingleService.EndGetActividadByParam(System.IAsyncResult result) {
            return base.Channel.EndGetActividadByParam(result);
        }
        
        private System.IAsyncResult OnBeginGetActividadByParam(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetActividadByParamRequest request = ((GetActividadByParamRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginGetActividadByParam(request, callback, asyncState);
        }
        
        private object[] OnEndGetActividadByParam(System.IAsyncResult result) {
            GetActividadByParamResponse retVal = ((ISingleService)(this)).EndGetActividadByParam(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetActividadByParamCompleted(object state) {
            if ((this.GetActividadByParamCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetActividadByParamCompleted(this, new GetActividadByParamCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetActividadByParamAsync(GetActividadByParamRequest request) {
            this.GetActividadByParamAsync(request, null);
        }
        
        /// <remarks/>
        public void GetActividadByParamAsync(GetActividadByParamRequest request, object userState) {
            if ((this.onBeginGetActividadByParamDelegate == null)) {
                this.onBeginGetActividadByParamDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginGetActividadByParam);
            }
            if ((this.onEndGetActividadByParamDelegate == null)) {
                this.onEndGetActividadByParamDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndGetActividadByParam);
            }
            if ((this.onGetActividadByParamCompletedDelegate == null)) {
                this.onGetActividadByParamCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetActividadByParamCompleted);
            }
            base.InvokeAsync(this.onBeginGetActividadByParamDelegate, new object[] {
                        request}, this.onEndGetActividadByParamDelegate, this.onGetActividadByParamCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginGetFormularioByIdProceso(GetFormularioByIdProcesoRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFormularioByIdProceso(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetFormularioByIdProcesoResponse ISingleService.EndGetFormularioByIdProceso(System.IAsyncResult result) {
            return base.Channel.EndGetFormularioByIdProceso(result);
        }
        
        private System.IAsyncResult OnBeginGetFormularioByIdProceso(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetFormularioByIdProcesoRequest request = ((GetFormularioByIdProcesoRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginGetFormularioByIdProceso(request, callback, asyncState);
        }
        
        private object[] OnEndGetFormularioByIdProceso(System.IAsyncResult result) {
            GetFormularioByIdProcesoResponse retVal = ((ISingleService)(this)).EndGetFormularioByIdProceso(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetFormularioByIdProcesoCompleted(object state) {
            if ((this.GetFormularioByIdProcesoCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetFormularioByIdProcesoCompleted(this, new GetFormularioByIdProcesoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetFormularioByIdProcesoAsync(GetFormularioByIdProcesoRequest request) {
            this.GetFormularioByIdProcesoAsync(request, null);
        }
        
        /// <remarks/>
        public void GetFormularioByIdProcesoAsync(GetFormularioByIdProcesoRequest request, object userState) {
            if ((this.onBeginGetFormularioByIdProcesoDelegate == null)) {
                this.onBeginGetFormularioByIdProcesoDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginGetFormularioByIdProceso);
            }
            if ((this.onEndGetFormularioByIdProcesoDelegate == null)) {
                this.onEndGetFormularioByIdProcesoDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndGetFormularioByIdProceso);
            }
            if ((this.onGetFormularioByIdProcesoCompletedDelegate == null)) {
                this.onGetFormularioByIdProcesoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFormularioByIdProcesoCompleted);
            }
            base.InvokeAsync(this.onBeginGetFormularioByIdProcesoDelegate, new object[] {
                        request}, this.onEndGetFormularioByIdProcesoDelegate, this.onGetFormularioByIdProcesoCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginGetFormularioDefinitionByIdFormulario(GetFormularioDefinitionByIdFormularioRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFormularioDefinitionByIdFormulario(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetFormularioDefinitionByIdFormularioResponse ISingleService.EndGetFormularioDefinitionByIdFormulario(System.IAsyncResult result) {
            return base.Channel.EndGetFormularioDefinitionByIdFormulario(result);
        }
        
        private System.IAsyncResult OnBeginGetFormularioDefinitionByIdFormulario(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetFormularioDefinitionByIdFormularioRequest request = ((GetFormularioDefinitionByIdFormularioRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginGetFormularioDefinitionByIdFormulario(request, callback, asyncState);
        }
        
        private object[] OnEndGetFormularioDefinitionByIdFormulario(System.IAsyncResult result) {
            GetFormularioDefinitionByIdFormularioResponse retVal = ((ISingleService)(this)).EndGetFormularioDefinitionByIdFormulario(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetFormularioDefinitionByIdFormularioCompleted(object state) {
            if ((this.GetFormularioDefinitionByIdFormularioCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetFormularioDefinitionByIdFormularioCompleted(this, new GetFormularioDefinitionByIdFormularioCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetFormularioDefinitionByIdFormularioAsync(GetFormularioDefinitionByIdFormularioRequest request) {
            this.GetFormularioDefinitionByIdFormularioAsync(request, null);
        }
        
        /// <remarks/>
        public void GetFormularioDefinitionByIdFormularioAsync(GetFormularioDefinitionByIdFormularioRequest request, object userState) {
            if ((this.onBeginGetFormularioDefinitionByIdFormularioDelegate == null)) {
                this.onBeginGetFormularioDefinitionByIdFormularioDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginGetFormularioDefinitionByIdFormulario);
            }
            if ((this.onEndGetFormularioDefinitionByIdFormularioDelegate == null)) {
                this.onEndGetFormularioDefinitionByIdFormularioDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndGetFormularioDefinitionByIdFormulario);
            }
            if ((this.onGetFormularioDefinitionByIdFormularioCompletedDelegate == null)) {
                this.onGetFormularioDefinitionByIdFormularioCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFormularioDefinitionByIdFormularioCompleted);
            }
            base.InvokeAsync(this.onBeginGetFormularioDefinitionByIdFormularioDelegate, new object[] {
                        request}, this.onEndGetFormularioDefinitionByIdFormularioDelegate, this.onGetFormularioDefinitionByIdFormularioCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginGetUrlPreviewForm(GetUrlPreviewFormRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUrlPreviewForm(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetUrlPreviewFormResponse ISingleService.EndGetUrlPreviewForm(System.IAsyncResult result) {
            return base.Channel.EndGetUrlPreviewForm(result);
        }
        
        private System.IAsyncResult OnBeginGetUrlPreviewForm(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetUrlPreviewFormRequest request = ((GetUrlPreviewFormRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginGetUrlPreviewForm(request, callback, asyncState);
        }
        
        private object[] OnEndGetUrlPreviewForm(System.IAsyncResult result) {
            GetUrlPreviewFormResponse retVal = ((ISingleService)(this)).EndGetUrlPreviewForm(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUrlPreviewFormCompleted(object state) {
            if ((this.GetUrlPreviewFormCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetUrlPreviewFormCompleted(this, new GetUrlPreviewFormCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetUrlPreviewFormAsync(GetUrlPreviewFormRequest request) {
            this.GetUrlPreviewFormAsync(request, null);
        }
        
        /// <remarks/>
        public void GetUrlPreviewFormAsync(GetUrlPreviewFormRequest request, object userState) {
            if ((this.onBeginGetUrlPreviewFormDelegate == null)) {
                this.onBeginGetUrlPreviewFormDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginGetUrlPreviewForm);
            }
            if ((this.onEndGetUrlPreviewFormDelegate == null)) {
                this.onEndGetUrlPreviewFormDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndGetUrlPreviewForm);
            }
            if ((this.onGetUrlPreviewFormCompletedDelegate == null)) {
                this.onGetUrlPreviewFormCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUrlPreviewFormCompleted);
            }
            base.InvokeAsync(this.onBeginGetUrlPreviewFormDelegate, new object[] {
                        request}, this.onEndGetUrlPreviewFormDelegate, this.onGetUrlPreviewFormCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISingleService.BeginReportException(ReportExceptionRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReportException(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReportExceptionResponse ISingleService.EndReportException(System.IAsyncResult result) {
            return base.Channel.EndReportException(result);
        }
        
        private System.IAsyncResult OnBeginReportException(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ReportExceptionRequest request = ((ReportExceptionRequest)(inValues[0]));
            return ((ISingleService)(this)).BeginReportException(request, callback, asyncState);
        }
        
        private object[] OnEndReportException(System.IAsyncResult result) {
            ReportExceptionResponse retVal = ((ISingleService)(this)).EndReportException(result);
            return new object[] {
                    retVal};
        }
        
        private void OnReportExceptionCompleted(object state) {
            if ((this.ReportExceptionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ReportExceptionCompleted(this, new ReportExceptionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ReportExceptionAsync(ReportExceptionRequest request) {
            this.ReportExceptionAsync(request, null);
        }
        
        /// <remarks/>
        public void ReportExceptionAsync(ReportExceptionRequest request, object userState) {
            if ((this.onBeginReportExceptionDelegate == null)) {
                this.onBeginReportExceptionDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginReportException);
            }
            if ((this.onEndReportExceptionDelegate == null)) {
                this.onEndReportExceptionDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndReportException);
            }
            if ((this.onReportExceptionCompletedDelegate == null)) {
                this.onReportExceptionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnReportExceptionCompleted);
            }
            base.InvokeAsync(this.onBeginReportExceptionDelegate, new object[] {
                        request}, this.onEndReportExceptionDelegate, this.onReportExceptionCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        /// <remarks/>
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        /// <remarks/>
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<ISingleService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<ISingleService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override ISingleService CreateChannel() {
            return new SingleServiceClientChannel(this);
        }
        
        private class SingleServiceClientChannel : System.ServiceModel.ClientBase<ISingleService>.ChannelBase<ISingleService>, ISingleService {
            
            public SingleServiceClientChannel(System.ServiceModel.ClientBase<ISingleService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginActivityCancel(ActivityCancelRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("ActivityCancel", _args, callback, asyncState);
                return _result;
            }
            
            public ActivityCancelResponse EndActivityCancel(System.IAsyncResult result) {
                object[] _args = new object[0];
                ActivityCancelResponse _result = ((ActivityCancelResponse)(base.EndInvoke("ActivityCancel", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddNewProyecto(AddNewProyectoRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("AddNewProyecto", _args, callback, asyncState);
                return _result;
            }
            
            public AddNewProyectoResponse EndAddNewProyecto(System.IAsyncResult result) {
                object[] _args = new object[0];
                AddNewProyectoResponse _result = ((AddNewProyectoResponse)(base.EndInvoke("AddNewProyecto", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginH_GetVersiones(GetVersionesRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("H_GetVersiones", _args, callback, asyncState);
                return _result;
            }
            
            public GetVersionesResponse EndH_GetVersiones(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetVersionesResponse _result = ((GetVersionesResponse)(base.EndInvoke("H_GetVersiones", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginH_GenerarBackUp(GenerarBackUpRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("H_GenerarBackUp", _args, callback, asyncState);
                return _result;
            }
            
            public H_GenerarBackUpResponse EndH_GenerarBackUp(System.IAsyncResult result) {
                object[] _args = new object[0];
                H_GenerarBackUpResponse _result = ((H_GenerarBackUpResponse)(base.EndInvoke("H_GenerarBackUp", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginH_RestaurarBackUp(RestaurarBackUpRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("H_RestaurarBackUp", _args, callback, asyncState);
                return _result;
            }
            
            public H_RestaurarBackUpResponse EndH_RestaurarBackUp(System.IAsyncResult result) {
                object[] _args = new object[0];
                H_RestaurarBackUpResponse _result = ((H_RestaurarBackUpResponse)(base.EndInvoke("H_RestaurarBackUp", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEliminarProyecto(EliminarProyectoRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("EliminarProyecto", _args, callback, asyncState);
                return _result;
            }
            
            public EliminarProyectoResponse EndEliminarProyecto(System.IAsyncResult result) {
                object[] _args = new object[0];
                EliminarProyectoResponse _result = ((EliminarProyectoResponse)(base.EndInvoke("EliminarProyecto", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetProyectoByParam(GetProyectoByParamRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetProyectoByParam", _args, callback, asyncState);
                return _result;
            }
            
            public GetProyectoByParamResponse EndGetProyectoByParam(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetProyectoByParamResponse _result = ((GetProyectoByParamResponse)(base.EndInvoke("GetProyectoByParam", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginFinalizarProyecto(FinalizarProyectoRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("FinalizarProyecto", _args, callback, asyncState);
                return _result;
            }
            
            public FinalizarProyectoResponse EndFinalizarProyecto(System.IAsyncResult result) {
                object[] _args = new object[0];
                FinalizarProyectoResponse _result = ((FinalizarProyectoResponse)(base.EndInvoke("FinalizarProyecto", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddNewProceso(AddNewProcesoRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("AddNewProceso", _args, callback, asyncState);
                return _result;
            }
            
            public AddNewProcesoResponse EndAddNewProceso(System.IAsyncResult result) {
                object[] _args = new object[0];
                AddNewProcesoResponse _result = ((AddNewProcesoResponse)(base.EndInvoke("AddNewProceso", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetProcesoByParam(GetProcesoByParamRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetProcesoByParam", _args, callback, asyncState);
                return _result;
            }
            
            public GetProcesoByParamResponse EndGetProcesoByParam(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetProcesoByParamResponse _result = ((GetProcesoByParamResponse)(base.EndInvoke("GetProcesoByParam", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetBasesDeDatos(GetBasesDeDatosRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetBasesDeDatos", _args, callback, asyncState);
                return _result;
            }
            
            public GetBasesDeDatosResponse EndGetBasesDeDatos(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetBasesDeDatosResponse _result = ((GetBasesDeDatosResponse)(base.EndInvoke("GetBasesDeDatos", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddNewOrigenDeDatos(AddNewOrigenDeDatosRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("AddNewOrigenDeDatos", _args, callback, asyncState);
                return _result;
            }
            
            public AddNewOrigenDeDatosResponse EndAddNewOrigenDeDatos(System.IAsyncResult result) {
                object[] _args = new object[0];
                AddNewOrigenDeDatosResponse _result = ((AddNewOrigenDeDatosResponse)(base.EndInvoke("AddNewOrigenDeDatos", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateOrigenDeDatos(UpdateOrigenDeDatosRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("UpdateOrigenDeDatos", _args, callback, asyncState);
                return _result;
            }
            
            public UpdateOrigenDeDatosResponse EndUpdateOrigenDeDatos(System.IAsyncResult result) {
                object[] _args = new object[0];
                UpdateOrigenDeDatosResponse _result = ((UpdateOrigenDeDatosResponse)(base.EndInvoke("UpdateOrigenDeDatos", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetOrigenDeDatosByParam(GetOrigenDeDatosByParamRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetOrigenDeDatosByParam", _args, callback, asyncState);
                return _result;
            }
            
            public GetOrigenDeDatosByParamResponse EndGetOrigenDeDatosByParam(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetOrigenDeDatosByParamResponse _result = ((GetOrigenDeDatosByParamResponse)(base.EndInvoke("GetOrigenDeDatosByParam", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetOrigenDeDatosTablaByParam(GetOrigenDeDatosTablaByParamRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetOrigenDeDatosTablaByParam", _args, callback, asyncState);
                return _result;
            }
            
            public GetOrigenDeDatosTablaByParamResponse EndGetOrigenDeDatosTablaByParam(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetOrigenDeDatosTablaByParamResponse _result = ((GetOrigenDeDatosTablaByParamResponse)(base.EndInvoke("GetOrigenDeDatosTablaByParam", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetOrigenDeDatosTablaVistaByParam(GetOrigenDeDatosTablaVistaByParamRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetOrigenDeDatosTablaVistaByParam", _args, callback, asyncState);
                return _result;
            }
            
            public GetOrigenDeDatosTablaVistaByParamResponse EndGetOrigenDeDatosTablaVistaByParam(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetOrigenDeDatosTablaVistaByParamResponse _result = ((GetOrigenDeDatosTablaVistaByParamResponse)(base.EndInvoke("GetOrigenDeDatosTablaVistaByParam", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetAtributoByParam(GetAtributoByParamRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetAtributoByParam", _args, callback, asyncState);
                return _result;
            }
            
            public GetAtributoByParamResponse EndGetAtributoByParam(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetAtributoByParamResponse _result = ((GetAtributoByParamResponse)(base.EndInvoke("GetAtributoByParam", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateBatchAtributo(UpdateBatchAtributoRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("UpdateBatchAtributo", _args, callback, asyncState);
                return _result;
            }
            
            public UpdateBatchAtributoResponse EndUpdateBatchAtributo(System.IAsyncResult result) {
                object[] _args = new object[0];
                UpdateBatchAtributoResponse _result = ((UpdateBatchAtributoResponse)(base.EndInvoke("UpdateBatchAtributo", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSaveFormulario(SaveFormularioRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("SaveFormulario", _args, callback, asyncState);
                return _result;
            }
            
            public SaveFormularioResponse EndSaveFormulario(System.IAsyncResult result) {
                object[] _args = new object[0];
                SaveFormularioResponse _result = ((SaveFormularioResponse)(base.EndInvoke("SaveFormulario", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginDownloadDeployChunk(DownloadDeployChunkRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("DownloadDeployChunk", _args, callback, asyncState);
                return _result;
            }
            
            public DownloadDeployChunkResponse EndDownloadDeployChunk(System.IAsyncResult result) {
                object[] _args = new object[0];
                DownloadDeployChunkResponse _result = ((DownloadDeployChunkResponse)(base.EndInvoke("DownloadDeployChunk", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginDownloadDeploy(DownloadDeployRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("DownloadDeploy", _args, callback, asyncState);
                return _result;
            }
            
            public DownloadDeployResponse EndDownloadDeploy(System.IAsyncResult result) {
                object[] _args = new object[0];
                DownloadDeployResponse _result = ((DownloadDeployResponse)(base.EndInvoke("DownloadDeploy", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginDownloadFrontEndChunk(DownloadFrontEndChunkRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("DownloadFrontEndChunk", _args, callback, asyncState);
                return _result;
            }
            
            public DownloadDeployChunkResponse EndDownloadFrontEndChunk(System.IAsyncResult result) {
                object[] _args = new object[0];
                DownloadDeployChunkResponse _result = ((DownloadDeployChunkResponse)(base.EndInvoke("DownloadFrontEndChunk", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginDownloadFrontEnd(DownloadFrontEndRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("DownloadFrontEnd", _args, callback, asyncState);
                return _result;
            }
            
            public DownloadDeployResponse EndDownloadFrontEnd(System.IAsyncResult result) {
                object[] _args = new object[0];
                DownloadDeployResponse _result = ((DownloadDeployResponse)(base.EndInvoke("DownloadFrontEnd", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateEstadoProyecto(UpdateEstadoProyectoRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("UpdateEstadoProyecto", _args, callback, asyncState);
                return _result;
            }
            
            public UpdateEstadoProyectoResponse EndUpdateEstadoProyecto(System.IAsyncResult result) {
                object[] _args = new object[0];
                UpdateEstadoProyectoResponse _result = ((UpdateEstadoProyectoResponse)(base.EndInvoke("UpdateEstadoProyecto", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginConfirmarDeploy(ConfirmarDeployRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("ConfirmarDeploy", _args, callback, asyncState);
                return _result;
            }
            
            public ConfirmarDeployResponse EndConfirmarDeploy(System.IAsyncResult result) {
                object[] _args = new object[0];
                ConfirmarDeployResponse _result = ((ConfirmarDeployResponse)(base.EndInvoke("ConfirmarDeploy", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetRegularsExpressionsByParam(GetRegularsExpressionsByParamRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetRegularsExpressionsByParam", _args, callback, asyncState);
                return _result;
            }
            
            public GetRegularsExpressionsByParamResponse EndGetRegularsExpressionsByParam(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetRegularsExpressionsByParamResponse _result = ((GetRegularsExpressionsByParamResponse)(base.EndInvoke("GetRegularsExpressionsByParam", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetActividadByParam(GetActividadByParamRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetActividadByParam", _args, callback, asyncState);
                return _result;
            }
            
            public GetActividadByParamResponse EndGetActividadByParam(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetActividadByParamResponse _result = ((GetActividadByParamResponse)(base.EndInvoke("GetActividadByParam", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetFormularioByIdProceso(GetFormularioByIdProcesoRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetFormularioByIdProceso", _args, callback, asyncState);
                return _result;
            }
            
            public GetFormularioByIdProcesoResponse EndGetFormularioByIdProceso(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetFormularioByIdProcesoResponse _result = ((GetFormularioByIdProcesoResponse)(base.EndInvoke("GetFormularioByIdProceso", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetFormularioDefinitionByIdFormulario(GetFormularioDefinitionByIdFormularioRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetFormularioDefinitionByIdFormulario", _args, callback, asyncState);
                return _result;
            }
            
            public GetFormularioDefinitionByIdFormularioResponse EndGetFormularioDefinitionByIdFormulario(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetFormularioDefinitionByIdFormularioResponse _result = ((GetFormularioDefinitionByIdFormularioResponse)(base.EndInvoke("GetFormularioDefinitionByIdFormulario", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetUrlPreviewForm(GetUrlPreviewFormRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetUrlPreviewForm", _args, callback, asyncState);
                return _result;
            }
            
            public GetUrlPreviewFormResponse EndGetUrlPreviewForm(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetUrlPreviewFormResponse _result = ((GetUrlPreviewFormResponse)(base.EndInvoke("GetUrlPreviewForm", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginReportException(ReportExceptionRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("ReportException", _args, callback, asyncState);
                return _result;
            }
            
            public ReportExceptionResponse EndReportException(System.IAsyncResult result) {
                object[] _args = new object[0];
                ReportExceptionResponse _result = ((ReportExceptionResponse)(base.EndInvoke("ReportException", _args, result)));
                return _result;
            }
        }
        
        public SingleServiceClient(bool pbUseServiceUri) : 
                this() {
            if (pbUseServiceUri) {
                string serviceUri; object o;
                o = Application.Current.Resources["ServiceUri"];
                if (o != null) {
                    serviceUri = o.ToString().Trim();
                    base.Endpoint.Address = new System.ServiceModel.EndpointAddress(serviceUri);
                }
            }
        }
    }
}
