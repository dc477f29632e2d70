using System;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Web.UI;
using System.Web.UI.WebControls;
using Smo = Microsoft.SqlServer.Management.Smo;
using Jalrevik;
using System.Threading;

using Deployer.BE;
using System.Xml.Serialization;
using System.Xml;
using Elrevio.LorneZa.Helpers.Compression;
using System.Web.Services;
using System.Web.Services.Protocols;
using Deployer.BC.Jalrevik.JalrevikSync;
using Deployer.BC.Jalrevik;
using System.ServiceModel;

namespace Deployer.BC.Jalrevik.JalrevikSync
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "EngineSoapBinding", Namespace = "http://tempuri.org/wsdl/")]
    public class Jalrevik2001BP : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        private System.Threading.SendOrPostCallback BusinessProcessAddOperationCompleted;

        private System.Threading.SendOrPostCallback BusinessProcessDelOperationCompleted;

        private System.Threading.SendOrPostCallback BusinessProcessGetAllOperationCompleted;

        private System.Threading.SendOrPostCallback BusinessProcessGetAll45OperationCompleted;

        private System.Threading.SendOrPostCallback BusinessProcessGetNewVersionIdOperationCompleted;

        private System.Threading.SendOrPostCallback BusinessProcessGetOneOperationCompleted;

        private System.Threading.SendOrPostCallback BusinessProcessGetOneAllVersionsOperationCompleted;

        private System.Threading.SendOrPostCallback BusinessProcessSetActiveOperationCompleted;

        private System.Threading.SendOrPostCallback BusinessProcessUpdateOperationCompleted;

        private System.Threading.SendOrPostCallback BusinessProcessGetNewPngIdOperationCompleted;

        private System.Threading.SendOrPostCallback BusinessProcessUpdateNewVersionOperationCompleted;

        private System.Threading.SendOrPostCallback ConnectOperationCompleted;

        private System.Threading.SendOrPostCallback ConnectorsCategoriesGetAllNodeOperationCompleted;

        private System.Threading.SendOrPostCallback ConnectorsFunctionsGetAllOperationCompleted;

        private System.Threading.SendOrPostCallback ConnectorsFunctionsGetOneOperationCompleted;

        private System.Threading.SendOrPostCallback ConnectorsTypesGetAllNodeOperationCompleted;

        private System.Threading.SendOrPostCallback DisConnectOperationCompleted;

        private System.Threading.SendOrPostCallback OrganizationsGetAllOperationCompleted;

        
        public Jalrevik2001BP(string pszJalrevikSoapPortUrl)
        {            
            this.Url = string.Format("{0}/BPDSync/Jalrevik2001BP.ASP", pszJalrevikSoapPortUrl);
        }

        public event BusinessProcessAddCompletedEventHandler BusinessProcessAddCompleted;

        public event BusinessProcessDelCompletedEventHandler BusinessProcessDelCompleted;

        public event BusinessProcessGetAllCompletedEventHandler BusinessProcessGetAllCompleted;

        public event BusinessProcessGetAll45CompletedEventHandler BusinessProcessGetAll45Completed;

        public event BusinessProcessGetNewVersionIdCompletedEventHandler BusinessProcessGetNewVersionIdCompleted;

        public event BusinessProcessGetOneCompletedEventHandler BusinessProcessGetOneCompleted;

        public event BusinessProcessGetOneAllVersionsCompletedEventHandler BusinessProcessGetOneAllVersionsCompleted;

        public event BusinessProcessSetActiveCompletedEventHandler BusinessProcessSetActiveCompleted;

        public event BusinessProcessUpdateCompletedEventHandler BusinessProcessUpdateCompleted;

        public event BusinessProcessGetNewPngIdCompletedEventHandler BusinessProcessGetNewPngIdCompleted;

        public event BusinessProcessUpdateNewVersionCompletedEventHandler BusinessProcessUpdateNewVersionCompleted;

        public event ConnectCompletedEventHandler ConnectCompleted;

        public event ConnectorsCategoriesGetAllNodeCompletedEventHandler ConnectorsCategoriesGetAllNodeCompleted;

        public event ConnectorsFunctionsGetAllCompletedEventHandler ConnectorsFunctionsGetAllCompleted;

        public event ConnectorsFunctionsGetOneCompletedEventHandler ConnectorsFunctionsGetOneCompleted;

        public event ConnectorsTypesGetAllNodeCompletedEventHandler ConnectorsTypesGetAllNodeCompleted;

        public event DisConnectCompletedEventHandler DisConnectCompleted;

        public event OrganizationsGetAllCompletedEventHandler OrganizationsGetAllCompleted;    
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://tempuri.org/action/Engine.BusinessProcessAdd", RequestNamespace = "http://tempuri.org/message/", ResponseNamespace = "http://tempuri.org/message/")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public string BusinessProcessAdd(string pUsrId, string pUsrPwd, int pPngId, int pVersionId, string pPngDescription, string pPngDefinition, string pServerId, int pVersionActive)
        {
            object[] results = this.Invoke("BusinessProcessAdd", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pVersionId,
                        pPngDescription,
                        pPngDefinition,
                        pServerId.ToLower(),
                        pVersionActive});
            return ((string)(results[0]));
        }

        
        public System.IAsyncResult BeginBusinessProcessAdd(string pUsrId, string pUsrPwd, int pPngId, int pVersionId, string pPngDescription, string pPngDefinition, string pServerId, int pVersionActive, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("BusinessProcessAdd", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pVersionId,
                        pPngDescription,
                        pPngDefinition,
                        pServerId,
                        pVersionActive}, callback, asyncState);
        }

        
        public string EndBusinessProcessAdd(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void BusinessProcessAddAsync(string pUsrId, string pUsrPwd, int pPngId, int pVersionId, string pPngDescription, string pPngDefinition, string pServerId, int pVersionActive)
        {
            this.BusinessProcessAddAsync(pUsrId, pUsrPwd, pPngId, pVersionId, pPngDescription, pPngDefinition, pServerId, pVersionActive, null);
        }

        
        public void BusinessProcessAddAsync(string pUsrId, string pUsrPwd, int pPngId, int pVersionId, string pPngDescription, string pPngDefinition, string pServerId, int pVersionActive, object userState)
        {
            if ((this.BusinessProcessAddOperationCompleted == null))
            {
                this.BusinessProcessAddOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBusinessProcessAddOperationCompleted);
            }
            this.InvokeAsync("BusinessProcessAdd", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pVersionId,
                        pPngDescription,
                        pPngDefinition,
                        pServerId,
                        pVersionActive}, this.BusinessProcessAddOperationCompleted, userState);
        }

        private void OnBusinessProcessAddOperationCompleted(object arg)
        {
            if ((this.BusinessProcessAddCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BusinessProcessAddCompleted(this, new BusinessProcessAddCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://tempuri.org/action/Engine.BusinessProcessDel", RequestNamespace = "http://tempuri.org/message/", ResponseNamespace = "http://tempuri.org/message/")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public string BusinessProcessDel(string pUsrId, string pUsrPwd, int pPngId, int pVersionId)
        {
            object[] results = this.Invoke("BusinessProcessDel", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pVersionId});
            return ((string)(results[0]));
        }

        
        public System.IAsyncResult BeginBusinessProcessDel(string pUsrId, string pUsrPwd, int pPngId, int pVersionId, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("BusinessProcessDel", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pVersionId}, callback, asyncState);
        }

        
        public string EndBusinessProcessDel(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void BusinessProcessDelAsync(string pUsrId, string pUsrPwd, int pPngId, int pVersionId)
        {
            this.BusinessProcessDelAsync(pUsrId, pUsrPwd, pPngId, pVersionId, null);
        }

        
        public void BusinessProcessDelAsync(string pUsrId, string pUsrPwd, int pPngId, int pVersionId, object userState)
        {
            if ((this.BusinessProcessDelOperationCompleted == null))
            {
                this.BusinessProcessDelOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBusinessProcessDelOperationCompleted);
            }
            this.InvokeAsync("BusinessProcessDel", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pVersionId}, this.BusinessProcessDelOperationCompleted, userState);
        }

        private void OnBusinessProcessDelOperationCompleted(object arg)
        {
            if ((this.BusinessProcessDelCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BusinessProcessDelCompleted(this, new BusinessProcessDelCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://tempuri.org/action/Engine.BusinessProcessGetAll", RequestNamespace = "http://tempuri.org/message/", ResponseNamespace = "http://tempuri.org/message/")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public string BusinessProcessGetAll(string pUsrId, string pUsrPwd, string pServerId)
        {
            object[] results = this.Invoke("BusinessProcessGetAll", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pServerId});
            return ((string)(results[0]));
        }

        
        public System.IAsyncResult BeginBusinessProcessGetAll(string pUsrId, string pUsrPwd, string pServerId, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("BusinessProcessGetAll", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pServerId}, callback, asyncState);
        }

        
        public string EndBusinessProcessGetAll(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void BusinessProcessGetAllAsync(string pUsrId, string pUsrPwd, string pServerId)
        {
            this.BusinessProcessGetAllAsync(pUsrId, pUsrPwd, pServerId, null);
        }

        
        public void BusinessProcessGetAllAsync(string pUsrId, string pUsrPwd, string pServerId, object userState)
        {
            if ((this.BusinessProcessGetAllOperationCompleted == null))
            {
                this.BusinessProcessGetAllOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBusinessProcessGetAllOperationCompleted);
            }
            this.InvokeAsync("BusinessProcessGetAll", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pServerId}, this.BusinessProcessGetAllOperationCompleted, userState);
        }

        private void OnBusinessProcessGetAllOperationCompleted(object arg)
        {
            if ((this.BusinessProcessGetAllCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BusinessProcessGetAllCompleted(this, new BusinessProcessGetAllCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://tempuri.org/action/Engine.BusinessProcessGetAll45", RequestNamespace = "http://tempuri.org/message/", ResponseNamespace = "http://tempuri.org/message/")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public string BusinessProcessGetAll45(string pUsrId, string pUsrPwd, string pServerId)
        {
            object[] results = this.Invoke("BusinessProcessGetAll45", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pServerId});
            return ((string)(results[0]));
        }

        
        public System.IAsyncResult BeginBusinessProcessGetAll45(string pUsrId, string pUsrPwd, string pServerId, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("BusinessProcessGetAll45", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pServerId}, callback, asyncState);
        }

        
        public string EndBusinessProcessGetAll45(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void BusinessProcessGetAll45Async(string pUsrId, string pUsrPwd, string pServerId)
        {
            this.BusinessProcessGetAll45Async(pUsrId, pUsrPwd, pServerId, null);
        }

        
        public void BusinessProcessGetAll45Async(string pUsrId, string pUsrPwd, string pServerId, object userState)
        {
            if ((this.BusinessProcessGetAll45OperationCompleted == null))
            {
                this.BusinessProcessGetAll45OperationCompleted = new System.Threading.SendOrPostCallback(this.OnBusinessProcessGetAll45OperationCompleted);
            }
            this.InvokeAsync("BusinessProcessGetAll45", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pServerId}, this.BusinessProcessGetAll45OperationCompleted, userState);
        }

        private void OnBusinessProcessGetAll45OperationCompleted(object arg)
        {
            if ((this.BusinessProcessGetAll45Completed != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BusinessProcessGetAll45Completed(this, new BusinessProcessGetAll45CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://tempuri.org/action/Engine.BusinessProcessGetNewVersionId", RequestNamespace = "http://tempuri.org/message/", ResponseNamespace = "http://tempuri.org/message/")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public string BusinessProcessGetNewVersionId(string pUsrId, string pUsrPwd, int pPngId)
        {
            object[] results = this.Invoke("BusinessProcessGetNewVersionId", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId});
            return ((string)(results[0]));
        }

        
        public System.IAsyncResult BeginBusinessProcessGetNewVersionId(string pUsrId, string pUsrPwd, int pPngId, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("BusinessProcessGetNewVersionId", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId}, callback, asyncState);
        }

        
        public string EndBusinessProcessGetNewVersionId(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void BusinessProcessGetNewVersionIdAsync(string pUsrId, string pUsrPwd, int pPngId)
        {
            this.BusinessProcessGetNewVersionIdAsync(pUsrId, pUsrPwd, pPngId, null);
        }

        
        public void BusinessProcessGetNewVersionIdAsync(string pUsrId, string pUsrPwd, int pPngId, object userState)
        {
            if ((this.BusinessProcessGetNewVersionIdOperationCompleted == null))
            {
                this.BusinessProcessGetNewVersionIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBusinessProcessGetNewVersionIdOperationCompleted);
            }
            this.InvokeAsync("BusinessProcessGetNewVersionId", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId}, this.BusinessProcessGetNewVersionIdOperationCompleted, userState);
        }

        private void OnBusinessProcessGetNewVersionIdOperationCompleted(object arg)
        {
            if ((this.BusinessProcessGetNewVersionIdCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BusinessProcessGetNewVersionIdCompleted(this, new BusinessProcessGetNewVersionIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://tempuri.org/action/Engine.BusinessProcessGetOne", RequestNamespace = "http://tempuri.org/message/", ResponseNamespace = "http://tempuri.org/message/")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public string BusinessProcessGetOne(string pUsrId, string pUsrPwd, int pPngId, int pVersionId, string pServerId)
        {
            object[] results = this.Invoke("BusinessProcessGetOne", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pVersionId,
                        pServerId});
            return ((string)(results[0]));
        }

        
        public System.IAsyncResult BeginBusinessProcessGetOne(string pUsrId, string pUsrPwd, int pPngId, int pVersionId, string pServerId, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("BusinessProcessGetOne", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pVersionId,
                        pServerId}, callback, asyncState);
        }

        
        public string EndBusinessProcessGetOne(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void BusinessProcessGetOneAsync(string pUsrId, string pUsrPwd, int pPngId, int pVersionId, string pServerId)
        {
            this.BusinessProcessGetOneAsync(pUsrId, pUsrPwd, pPngId, pVersionId, pServerId, null);
        }

        
        public void BusinessProcessGetOneAsync(string pUsrId, string pUsrPwd, int pPngId, int pVersionId, string pServerId, object userState)
        {
            if ((this.BusinessProcessGetOneOperationCompleted == null))
            {
                this.BusinessProcessGetOneOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBusinessProcessGetOneOperationCompleted);
            }
            this.InvokeAsync("BusinessProcessGetOne", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pVersionId,
                        pServerId}, this.BusinessProcessGetOneOperationCompleted, userState);
        }

        private void OnBusinessProcessGetOneOperationCompleted(object arg)
        {
            if ((this.BusinessProcessGetOneCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BusinessProcessGetOneCompleted(this, new BusinessProcessGetOneCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://tempuri.org/action/Engine.BusinessProcessGetOneAllVersions", RequestNamespace = "http://tempuri.org/message/", ResponseNamespace = "http://tempuri.org/message/")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public string BusinessProcessGetOneAllVersions(string pUsrId, string pUsrPwd, int pPngId, string pServerId)
        {
            object[] results = this.Invoke("BusinessProcessGetOneAllVersions", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pServerId});
            return ((string)(results[0]));
        }

        
        public System.IAsyncResult BeginBusinessProcessGetOneAllVersions(string pUsrId, string pUsrPwd, int pPngId, string pServerId, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("BusinessProcessGetOneAllVersions", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pServerId}, callback, asyncState);
        }

        
        public string EndBusinessProcessGetOneAllVersions(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void BusinessProcessGetOneAllVersionsAsync(string pUsrId, string pUsrPwd, int pPngId, string pServerId)
        {
            this.BusinessProcessGetOneAllVersionsAsync(pUsrId, pUsrPwd, pPngId, pServerId, null);
        }

        
        public void BusinessProcessGetOneAllVersionsAsync(string pUsrId, string pUsrPwd, int pPngId, string pServerId, object userState)
        {
            if ((this.BusinessProcessGetOneAllVersionsOperationCompleted == null))
            {
                this.BusinessProcessGetOneAllVersionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBusinessProcessGetOneAllVersionsOperationCompleted);
            }
            this.InvokeAsync("BusinessProcessGetOneAllVersions", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pServerId}, this.BusinessProcessGetOneAllVersionsOperationCompleted, userState);
        }

        private void OnBusinessProcessGetOneAllVersionsOperationCompleted(object arg)
        {
            if ((this.BusinessProcessGetOneAllVersionsCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BusinessProcessGetOneAllVersionsCompleted(this, new BusinessProcessGetOneAllVersionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://tempuri.org/action/Engine.BusinessProcessSetActive", RequestNamespace = "http://tempuri.org/message/", ResponseNamespace = "http://tempuri.org/message/")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public string BusinessProcessSetActive(string pUsrId, string pUsrPwd, int pPngId, int pVersionId, int pVersionActive)
        {
            object[] results = this.Invoke("BusinessProcessSetActive", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pVersionId,
                        pVersionActive});
            return ((string)(results[0]));
        }

        
        public System.IAsyncResult BeginBusinessProcessSetActive(string pUsrId, string pUsrPwd, int pPngId, int pVersionId, int pVersionActive, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("BusinessProcessSetActive", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pVersionId,
                        pVersionActive}, callback, asyncState);
        }

        
        public string EndBusinessProcessSetActive(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void BusinessProcessSetActiveAsync(string pUsrId, string pUsrPwd, int pPngId, int pVersionId, int pVersionActive)
        {
            this.BusinessProcessSetActiveAsync(pUsrId, pUsrPwd, pPngId, pVersionId, pVersionActive, null);
        }

        
        public void BusinessProcessSetActiveAsync(string pUsrId, string pUsrPwd, int pPngId, int pVersionId, int pVersionActive, object userState)
        {
            if ((this.BusinessProcessSetActiveOperationCompleted == null))
            {
                this.BusinessProcessSetActiveOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBusinessProcessSetActiveOperationCompleted);
            }
            this.InvokeAsync("BusinessProcessSetActive", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pVersionId,
                        pVersionActive}, this.BusinessProcessSetActiveOperationCompleted, userState);
        }

        private void OnBusinessProcessSetActiveOperationCompleted(object arg)
        {
            if ((this.BusinessProcessSetActiveCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BusinessProcessSetActiveCompleted(this, new BusinessProcessSetActiveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://tempuri.org/action/Engine.BusinessProcessUpdate", RequestNamespace = "http://tempuri.org/message/", ResponseNamespace = "http://tempuri.org/message/")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public string BusinessProcessUpdate(string pUsrId, string pUsrPwd, int pPngId, string pPngDescription, string pPngDefinition, int pVersionId, string pServerId, int pVersionActive)
        {
            object[] results = this.Invoke("BusinessProcessUpdate", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pPngDescription,
                        pPngDefinition,
                        pVersionId,
                        pServerId,
                        pVersionActive});
            return ((string)(results[0]));
        }

        
        public System.IAsyncResult BeginBusinessProcessUpdate(string pUsrId, string pUsrPwd, int pPngId, string pPngDescription, string pPngDefinition, int pVersionId, string pServerId, int pVersionActive, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("BusinessProcessUpdate", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pPngDescription,
                        pPngDefinition,
                        pVersionId,
                        pServerId,
                        pVersionActive}, callback, asyncState);
        }

        
        public string EndBusinessProcessUpdate(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void BusinessProcessUpdateAsync(string pUsrId, string pUsrPwd, int pPngId, string pPngDescription, string pPngDefinition, int pVersionId, string pServerId, int pVersionActive)
        {
            this.BusinessProcessUpdateAsync(pUsrId, pUsrPwd, pPngId, pPngDescription, pPngDefinition, pVersionId, pServerId, pVersionActive, null);
        }

        
        public void BusinessProcessUpdateAsync(string pUsrId, string pUsrPwd, int pPngId, string pPngDescription, string pPngDefinition, int pVersionId, string pServerId, int pVersionActive, object userState)
        {
            if ((this.BusinessProcessUpdateOperationCompleted == null))
            {
                this.BusinessProcessUpdateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBusinessProcessUpdateOperationCompleted);
            }
            this.InvokeAsync("BusinessProcessUpdate", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pPngDescription,
                        pPngDefinition,
                        pVersionId,
                        pServerId,
                        pVersionActive}, this.BusinessProcessUpdateOperationCompleted, userState);
        }

        private void OnBusinessProcessUpdateOperationCompleted(object arg)
        {
            if ((this.BusinessProcessUpdateCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BusinessProcessUpdateCompleted(this, new BusinessProcessUpdateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://tempuri.org/action/Engine.BusinessProcessGetNewPngId", RequestNamespace = "http://tempuri.org/message/", ResponseNamespace = "http://tempuri.org/message/")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public string BusinessProcessGetNewPngId(string pUsrId, string pUsrPwd)
        {
            object[] results = this.Invoke("BusinessProcessGetNewPngId", new object[] {
                        pUsrId,
                        pUsrPwd});
            return ((string)(results[0]));
        }

        
        public System.IAsyncResult BeginBusinessProcessGetNewPngId(string pUsrId, string pUsrPwd, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("BusinessProcessGetNewPngId", new object[] {
                        pUsrId,
                        pUsrPwd}, callback, asyncState);
        }

        
        public string EndBusinessProcessGetNewPngId(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void BusinessProcessGetNewPngIdAsync(string pUsrId, string pUsrPwd)
        {
            this.BusinessProcessGetNewPngIdAsync(pUsrId, pUsrPwd, null);
        }

        
        public void BusinessProcessGetNewPngIdAsync(string pUsrId, string pUsrPwd, object userState)
        {
            if ((this.BusinessProcessGetNewPngIdOperationCompleted == null))
            {
                this.BusinessProcessGetNewPngIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBusinessProcessGetNewPngIdOperationCompleted);
            }
            this.InvokeAsync("BusinessProcessGetNewPngId", new object[] {
                        pUsrId,
                        pUsrPwd}, this.BusinessProcessGetNewPngIdOperationCompleted, userState);
        }

        private void OnBusinessProcessGetNewPngIdOperationCompleted(object arg)
        {
            if ((this.BusinessProcessGetNewPngIdCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BusinessProcessGetNewPngIdCompleted(this, new BusinessProcessGetNewPngIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://tempuri.org/action/Engine.BusinessProcessUpdateNewVersion", RequestNamespace = "http://tempuri.org/message/", ResponseNamespace = "http://tempuri.org/message/")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public string BusinessProcessUpdateNewVersion(string pUsrId, string pUsrPwd, int pPngId, string pPngDescription, string pPngDefinition, int pVersionId, string pServerId, int pVersionActive)
        {
            object[] results = this.Invoke("BusinessProcessUpdateNewVersion", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pPngDescription,
                        pPngDefinition,
                        pVersionId,
                        pServerId,
                        pVersionActive});
            return ((string)(results[0]));
        }
        
        
        public System.IAsyncResult BeginBusinessProcessUpdateNewVersion(string pUsrId, string pUsrPwd, int pPngId, string pPngDescription, string pPngDefinition, int pVersionId, string pServerId, int pVersionActive, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("BusinessProcessUpdateNewVersion", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pPngDescription,
                        pPngDefinition,
                        pVersionId,
                        pServerId,
                        pVersionActive}, callback, asyncState);
        }
        
        
        public string EndBusinessProcessUpdateNewVersion(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void BusinessProcessUpdateNewVersionAsync(string pUsrId, string pUsrPwd, int pPngId, string pPngDescription, string pPngDefinition, int pVersionId, string pServerId, int pVersionActive)
        {
            this.BusinessProcessUpdateNewVersionAsync(pUsrId, pUsrPwd, pPngId, pPngDescription, pPngDefinition, pVersionId, pServerId, pVersionActive, null);
        }
        
        
        public void BusinessProcessUpdateNewVersionAsync(string pUsrId, string pUsrPwd, int pPngId, string pPngDescription, string pPngDefinition, int pVersionId, string pServerId, int pVersionActive, object userState)
        {
            if ((this.BusinessProcessUpdateNewVersionOperationCompleted == null))
            {
                this.BusinessProcessUpdateNewVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBusinessProcessUpdateNewVersionOperationCompleted);
            }
            this.InvokeAsync("BusinessProcessUpdateNewVersion", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pPngId,
                        pPngDescription,
                        pPngDefinition,
                        pVersionId,
                        pServerId,
                        pVersionActive}, this.BusinessProcessUpdateNewVersionOperationCompleted, userState);
        }
        
        private void OnBusinessProcessUpdateNewVersionOperationCompleted(object arg)
        {
            if ((this.BusinessProcessUpdateNewVersionCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BusinessProcessUpdateNewVersionCompleted(this, new BusinessProcessUpdateNewVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://tempuri.org/action/Engine.Connect", RequestNamespace = "http://tempuri.org/message/", ResponseNamespace = "http://tempuri.org/message/")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public string Connect(string pUsrId, string pUsrPwd)
        {
            object[] results = this.Invoke("Connect", new object[] {
                        pUsrId,
                        pUsrPwd});
            return ((string)(results[0]));
        }
        
        
        public System.IAsyncResult BeginConnect(string pUsrId, string pUsrPwd, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("Connect", new object[] {
                        pUsrId,
                        pUsrPwd}, callback, asyncState);
        }
        
        
        public string EndConnect(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void ConnectAsync(string pUsrId, string pUsrPwd)
        {
            this.ConnectAsync(pUsrId, pUsrPwd, null);
        }
        
        
        public void ConnectAsync(string pUsrId, string pUsrPwd, object userState)
        {
            if ((this.ConnectOperationCompleted == null))
            {
                this.ConnectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConnectOperationCompleted);
            }
            this.InvokeAsync("Connect", new object[] {
                        pUsrId,
                        pUsrPwd}, this.ConnectOperationCompleted, userState);
        }
        
        private void OnConnectOperationCompleted(object arg)
        {
            if ((this.ConnectCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConnectCompleted(this, new ConnectCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://tempuri.org/action/Engine.ConnectorsCategoriesGetAllNode", RequestNamespace = "http://tempuri.org/message/", ResponseNamespace = "http://tempuri.org/message/")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public string ConnectorsCategoriesGetAllNode(string pUsrId, string pUsrPwd)
        {
            object[] results = this.Invoke("ConnectorsCategoriesGetAllNode", new object[] {
                        pUsrId,
                        pUsrPwd});
            return ((string)(results[0]));
        }
        
        
        public System.IAsyncResult BeginConnectorsCategoriesGetAllNode(string pUsrId, string pUsrPwd, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("ConnectorsCategoriesGetAllNode", new object[] {
                        pUsrId,
                        pUsrPwd}, callback, asyncState);
        }
        
        
        public string EndConnectorsCategoriesGetAllNode(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void ConnectorsCategoriesGetAllNodeAsync(string pUsrId, string pUsrPwd)
        {
            this.ConnectorsCategoriesGetAllNodeAsync(pUsrId, pUsrPwd, null);
        }
        
        
        public void ConnectorsCategoriesGetAllNodeAsync(string pUsrId, string pUsrPwd, object userState)
        {
            if ((this.ConnectorsCategoriesGetAllNodeOperationCompleted == null))
            {
                this.ConnectorsCategoriesGetAllNodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConnectorsCategoriesGetAllNodeOperationCompleted);
            }
            this.InvokeAsync("ConnectorsCategoriesGetAllNode", new object[] {
                        pUsrId,
                        pUsrPwd}, this.ConnectorsCategoriesGetAllNodeOperationCompleted, userState);
        }
        
        private void OnConnectorsCategoriesGetAllNodeOperationCompleted(object arg)
        {
            if ((this.ConnectorsCategoriesGetAllNodeCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConnectorsCategoriesGetAllNodeCompleted(this, new ConnectorsCategoriesGetAllNodeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://tempuri.org/action/Engine.ConnectorsFunctionsGetAll", RequestNamespace = "http://tempuri.org/message/", ResponseNamespace = "http://tempuri.org/message/")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public string ConnectorsFunctionsGetAll(string pUsrId, string pUsrPwd)
        {
            object[] results = this.Invoke("ConnectorsFunctionsGetAll", new object[] {
                        pUsrId,
                        pUsrPwd});
            return ((string)(results[0]));
        }
        
        
        public System.IAsyncResult BeginConnectorsFunctionsGetAll(string pUsrId, string pUsrPwd, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("ConnectorsFunctionsGetAll", new object[] {
                        pUsrId,
                        pUsrPwd}, callback, asyncState);
        }
        
        
        public string EndConnectorsFunctionsGetAll(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void ConnectorsFunctionsGetAllAsync(string pUsrId, string pUsrPwd)
        {
            this.ConnectorsFunctionsGetAllAsync(pUsrId, pUsrPwd, null);
        }
        
        
        public void ConnectorsFunctionsGetAllAsync(string pUsrId, string pUsrPwd, object userState)
        {
            if ((this.ConnectorsFunctionsGetAllOperationCompleted == null))
            {
                this.ConnectorsFunctionsGetAllOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConnectorsFunctionsGetAllOperationCompleted);
            }
            this.InvokeAsync("ConnectorsFunctionsGetAll", new object[] {
                        pUsrId,
                        pUsrPwd}, this.ConnectorsFunctionsGetAllOperationCompleted, userState);
        }
        
        private void OnConnectorsFunctionsGetAllOperationCompleted(object arg)
        {
            if ((this.ConnectorsFunctionsGetAllCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConnectorsFunctionsGetAllCompleted(this, new ConnectorsFunctionsGetAllCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://tempuri.org/action/Engine.ConnectorsFunctionsGetOne", RequestNamespace = "http://tempuri.org/message/", ResponseNamespace = "http://tempuri.org/message/")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public string ConnectorsFunctionsGetOne(string pUsrId, string pUsrPwd, int pFncId)
        {
            object[] results = this.Invoke("ConnectorsFunctionsGetOne", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pFncId});
            return ((string)(results[0]));
        }

        
        public System.IAsyncResult BeginConnectorsFunctionsGetOne(string pUsrId, string pUsrPwd, int pFncId, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("ConnectorsFunctionsGetOne", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pFncId}, callback, asyncState);
        }

        
        public string EndConnectorsFunctionsGetOne(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void ConnectorsFunctionsGetOneAsync(string pUsrId, string pUsrPwd, int pFncId)
        {
            this.ConnectorsFunctionsGetOneAsync(pUsrId, pUsrPwd, pFncId, null);
        }

        
        public void ConnectorsFunctionsGetOneAsync(string pUsrId, string pUsrPwd, int pFncId, object userState)
        {
            if ((this.ConnectorsFunctionsGetOneOperationCompleted == null))
            {
                this.ConnectorsFunctionsGetOneOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConnectorsFunctionsGetOneOperationCompleted);
            }
            this.InvokeAsync("ConnectorsFunctionsGetOne", new object[] {
                        pUsrId,
                        pUsrPwd,
                        pFncId}, this.ConnectorsFunctionsGetOneOperationCompleted, userState);
        }

        private void OnConnectorsFunctionsGetOneOperationCompleted(object arg)
        {
            if ((this.ConnectorsFunctionsGetOneCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConnectorsFunctionsGetOneCompleted(this, new ConnectorsFunctionsGetOneCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://tempuri.org/action/Engine.ConnectorsTypesGetAllNode", RequestNamespace = "http://tempuri.org/message/", ResponseNamespace = "http://tempuri.org/message/")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public string ConnectorsTypesGetAllNode(string pUsrId, string pUsrPwd)
        {
            object[] results = this.Invoke("ConnectorsTypesGetAllNode", new object[] {
                        pUsrId,
                        pUsrPwd});
            return ((string)(results[0]));
        }

        
        public System.IAsyncResult BeginConnectorsTypesGetAllNode(string pUsrId, string pUsrPwd, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("ConnectorsTypesGetAllNode", new object[] {
                        pUsrId,
                        pUsrPwd}, callback, asyncState);
        }

        
        public string EndConnectorsTypesGetAllNode(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void ConnectorsTypesGetAllNodeAsync(string pUsrId, string pUsrPwd)
        {
            this.ConnectorsTypesGetAllNodeAsync(pUsrId, pUsrPwd, null);
        }

        
        public void ConnectorsTypesGetAllNodeAsync(string pUsrId, string pUsrPwd, object userState)
        {
            if ((this.ConnectorsTypesGetAllNodeOperationCompleted == null))
            {
                this.ConnectorsTypesGetAllNodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConnectorsTypesGetAllNodeOperationCompleted);
            }
            this.InvokeAsync("ConnectorsTypesGetAllNode", new object[] {
                        pUsrId,
                        pUsrPwd}, this.ConnectorsTypesGetAllNodeOperationCompleted, userState);
        }

        private void OnConnectorsTypesGetAllNodeOperationCompleted(object arg)
        {
            if ((this.ConnectorsTypesGetAllNodeCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConnectorsTypesGetAllNodeCompleted(this, new ConnectorsTypesGetAllNodeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://tempuri.org/action/Engine.DisConnect", RequestNamespace = "http://tempuri.org/message/", ResponseNamespace = "http://tempuri.org/message/")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public string DisConnect(string pUsrId, string pUsrPwd)
        {
            object[] results = this.Invoke("DisConnect", new object[] {
                        pUsrId,
                        pUsrPwd});
            return ((string)(results[0]));
        }

        
        public System.IAsyncResult BeginDisConnect(string pUsrId, string pUsrPwd, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("DisConnect", new object[] {
                        pUsrId,
                        pUsrPwd}, callback, asyncState);
        }

        
        public string EndDisConnect(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void DisConnectAsync(string pUsrId, string pUsrPwd)
        {
            this.DisConnectAsync(pUsrId, pUsrPwd, null);
        }

        
        public void DisConnectAsync(string pUsrId, string pUsrPwd, object userState)
        {
            if ((this.DisConnectOperationCompleted == null))
            {
                this.DisConnectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDisConnectOperationCompleted);
            }
            this.InvokeAsync("DisConnect", new object[] {
                        pUsrId,
                        pUsrPwd}, this.DisConnectOperationCompleted, userState);
        }

        private void OnDisConnectOperationCompleted(object arg)
        {
            if ((this.DisConnectCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DisConnectCompleted(this, new DisConnectCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://tempuri.org/action/Engine.OrganizationsGetAll", RequestNamespace = "http://tempuri.org/message/", ResponseNamespace = "http://tempuri.org/message/")]
        [return: System.Xml.Serialization.SoapElementAttribute("Result")]
        public string OrganizationsGetAll(string pUsrId, string pUsrPwd)
        {
            object[] results = this.Invoke("OrganizationsGetAll", new object[] {
                        pUsrId,
                        pUsrPwd});
            return ((string)(results[0]));
        }

        
        public System.IAsyncResult BeginOrganizationsGetAll(string pUsrId, string pUsrPwd, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("OrganizationsGetAll", new object[] {
                        pUsrId,
                        pUsrPwd}, callback, asyncState);
        }
        
        
        public string EndOrganizationsGetAll(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void OrganizationsGetAllAsync(string pUsrId, string pUsrPwd)
        {
            this.OrganizationsGetAllAsync(pUsrId, pUsrPwd, null);
        }
        
        
        public void OrganizationsGetAllAsync(string pUsrId, string pUsrPwd, object userState)
        {
            if ((this.OrganizationsGetAllOperationCompleted == null))
            {
                this.OrganizationsGetAllOperationCompleted = new System.Threading.SendOrPostCallback(this.OnOrganizationsGetAllOperationCompleted);
            }
            this.InvokeAsync("OrganizationsGetAll", new object[] {
                        pUsrId,
                        pUsrPwd}, this.OrganizationsGetAllOperationCompleted, userState);
        }
        
        private void OnOrganizationsGetAllOperationCompleted(object arg)
        {
            if ((this.OrganizationsGetAllCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.OrganizationsGetAllCompleted(this, new OrganizationsGetAllCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }
    }
}
#pragma warning restore 1591
