/*
 * WCF service contract for the business-process service, in which each operation takes one request
 * message and returns one response message from the MessageContracts namespace. The operations
 * cover the tree view, functions, activity and instance info, transaction ids, inbox queries and
 * counts, package retrieval, instance locking, filters, trace text, and documentation for
 * profiles, activities and processes.
 */
using System.ServiceModel;
using ServiceInterface.BusinessProcess.MessageContracts;

namespace ServiceInterface.BusinessProcess.ServiceContracts
{

    /// <summary>
    /// BP : Business process service
    /// </summary>
    [ServiceContract]
    public interface IBPService
    {
        [OperationContract]
        GetTreeViewResponse GetTreeView(GetTreeViewRequest request);

        [OperationContract]
        GetFunctionResponse GetFunction(GetFunctionRequest request);

        [OperationContract]
        GetActivityInfoResponse GetActivityInfo(GetActivityInfoRequest request);
        
        [OperationContract]
        GetInstanceInfoResponse GetInstanceInfo(GetInstanceInfoRequest request);
        
        /// <summary>
        /// GetNewTrxIdSecure, declared just below, takes this same GetNewTrxIdRequest type but
        /// returns its own response type.
        /// </summary>
        [OperationContract]
        GetNewTrxIdResponse GetNewTrxId(GetNewTrxIdRequest request);
        //secure
        [OperationContract]
        GetNewTrxIdSecureResponse GetNewTrxIdSecure(GetNewTrxIdRequest request);
        
        [OperationContract]
        GetInboxResponse GetInbox(GetInboxRequest request);

        [OperationContract]
        GetInboxAllResponse GetInboxAll(GetInboxAllRequest request);

        [OperationContract]
        GetInstanceViewerResponse GetInstanceViewer(GetInstanceViewerRequest request);

        [OperationContract]
        GetInstanceCountResponse GetInstanceCount(GetInstanceCountRequest request);

        [OperationContract]
        PackageGetOneResponse PackageGetOne(PackageGetOneRequest request);
        /// <summary>
        /// Wrapper CKEY
        /// </summary>
        [OperationContract]
        PackageGetOneResponse PackageGetOneSecure(PackageGetOneSecureRequest request);
        /// <summary>
        /// PackageGetOne, PackageGetOneSecure and this operation all return PackageGetOneResponse
        /// and differ only in the request type they accept.
        /// </summary>
        [OperationContract]
        PackageGetOneResponse PackageGetOneWithToken(PackageGetOneTokenRequest request);

        [OperationContract]
        InstanceLockUnLockResponse InstanceLockUnLock(InstanceLockUnLockRequest request);



        //activity
        [OperationContract]
        GetActivityFiltersResponse GetActivityFilters(GetActivityFiltersRequest request);



        [OperationContract]
        GetTraceTextResponse GetTraceText(GetTraceTextRequest request);


        [OperationContract]
        GetProfileDocumentationResponse GetProfileDocumentation(GetProfileDocumentationRequest request);


        [OperationContract]
        GetActivityDocumentationResponse GetActivityDocumentation(GetActivityDocumentationRequest request);

        [OperationContract]
        GetProcessDocumentationResponse GetProcessDocumentation(GetProcessDocumentationRequest request);



        /// <summary>
        /// This count operation has its own GetInboxCant messages, separate from the
        /// GetInstanceCount messages above.
        /// </summary>
        [OperationContract]
        GetInboxCantResponse GetInboxCant(GetInboxCantRequest request);


        /// <summary>
        /// The operation is named GetInboxInstanceFilters, but its message types are named
        /// GetInboxFilters.
        /// </summary>
        [OperationContract]
        GetInboxFiltersResponse GetInboxInstanceFilters(GetInboxFiltersRequest request);







    }
}
