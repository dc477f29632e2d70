// Client proxy of the BusinessProcess service (127 ServiceInterface.BusinessProcess.ServiceContracts.IBPService: the contract and the types that Reference.cs lacks), written from the service's own contract as a service
// reference would generate it (operations, message and data contracts with their wire names).
namespace Jalrevik.DG.BPService {

    /// <summary>
    /// The client and the service agree only on these strings. Each Action is the SOAP action
    /// header that WCF matches on the service side to pick an operation, and each ReplyAction is
    /// the header the reply must carry. Editing any of them stops that operation from dispatching
    /// against the running service. ConfigurationName is the value a client endpoint in
    /// configuration must give as its contract, so a channel or ClientBase built on this interface
    /// can find its binding and address.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/", ConfigurationName="BPService.IBPService")]
    public interface IBPService {
        /// <summary>
        /// Sends a GetTreeViewRequest and gets back a single TreeView. The TreeView holds the
        /// user's business processes and, per delegate, that delegate's business processes.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetTreeView", ReplyAction="http://tempuri.org/IBPService/GetTreeViewResponse")]
        GetTreeViewResponse GetTreeView(GetTreeViewRequest request);

        /// <summary>
        /// Looks up one function by the integer FunctionId in GetFunctionRequest and returns it
        /// inside GetFunctionResponse.Function.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetFunction", ReplyAction="http://tempuri.org/IBPService/GetFunctionResponse")]
        GetFunctionResponse GetFunction(GetFunctionRequest request);

        /// <summary>
        /// Reads one activity, identified by PngId, VersionId and ActId together, and returns its
        /// description, documentation, owning process and profiles as an ActivityInfo.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetActivityInfo", ReplyAction="http://tempuri.org/IBPService/GetActivityInfoResponse")]
        GetActivityInfoResponse GetActivityInfo(GetActivityInfoRequest request);

        /// <summary>
        /// Returns instance data as an InstancesInfo, which is a wrapper whose only member is a
        /// list of Instance objects.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetInstanceInfo", ReplyAction="http://tempuri.org/IBPService/GetInstanceInfoResponse")]
        GetInstanceInfoResponse GetInstanceInfo(GetInstanceInfoRequest request);

        /// <summary>
        /// Takes the large GetNewTrxIdRequest and answers with a plain long TrxId.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetNewTrxId", ReplyAction="http://tempuri.org/IBPService/GetNewTrxIdResponse")]
        GetNewTrxIdResponse GetNewTrxId(GetNewTrxIdRequest request);

        /// <summary>
        /// Takes the same request type as GetNewTrxId, so the request body XML is identical and
        /// only the Action header tells the two apart. The reply carries a nullable Guid instead of
        /// a long.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetNewTrxIdSecure", ReplyAction="http://tempuri.org/IBPService/GetNewTrxIdSecureResponse")]
        GetNewTrxIdSecureResponse GetNewTrxIdSecure(GetNewTrxIdRequest request);

        /// <summary>
        /// Returns a single Inbox, which holds a properties block plus a list of instances. Paging
        /// and filtering are driven by the request fields.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetInbox", ReplyAction="http://tempuri.org/IBPService/GetInboxResponse")]
        GetInboxResponse GetInbox(GetInboxRequest request);

        /// <summary>
        /// Returns an InstanceViewer, a list of Inbox objects. One call can therefore yield several
        /// inboxes, whereas GetInbox yields one.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetInboxAll", ReplyAction="http://tempuri.org/IBPService/GetInboxAllResponse")]
        GetInboxAllResponse GetInboxAll(GetInboxAllRequest request);

        /// <summary>
        /// Returns a deep chain of wrappers: ViewInstances holds InboxsView, which holds a list of
        /// InboxView; each InboxView holds an InstancesView, which holds a list of InstanceView.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetInstanceViewer", ReplyAction="http://tempuri.org/IBPService/GetInstanceViewerResponse")]
        GetInstanceViewerResponse GetInstanceViewer(GetInstanceViewerRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetInstanceCount", ReplyAction="http://tempuri.org/IBPService/GetInstanceCountResponse")]
        GetInstanceCountResponse GetInstanceCount(GetInstanceCountRequest request);

        /// <summary>
        /// PackageGetOne, PackageGetOneSecure and PackageGetOneWithToken all reply with
        /// PackageGetOneResponse. The reply body is therefore the same wrapper element whichever of
        /// the three was called, and only ReplyAction differs.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/PackageGetOne", ReplyAction="http://tempuri.org/IBPService/PackageGetOneResponse")]
        PackageGetOneResponse PackageGetOne(PackageGetOneRequest request);

        /// <summary>
        /// Same reply type as PackageGetOne. A change to PackageGetOneResponse or Package alters
        /// all three package operations at once.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/PackageGetOneSecure", ReplyAction="http://tempuri.org/IBPService/PackageGetOneSecureResponse")]
        PackageGetOneResponse PackageGetOneSecure(PackageGetOneSecureRequest request);

        /// <summary>
        /// The third operation sharing PackageGetOneResponse. Only the request type and the action
        /// strings differ from the other two.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/PackageGetOneWithToken", ReplyAction="http://tempuri.org/IBPService/PackageGetOneWithTokenResponse")]
        PackageGetOneResponse PackageGetOneWithToken(PackageGetOneTokenRequest request);

        /// <summary>
        /// The reply body's only member is a string named dummy, so this message returns no lock
        /// state to the caller.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/InstanceLockUnLock", ReplyAction="http://tempuri.org/IBPService/InstanceLockUnLockResponse")]
        InstanceLockUnLockResponse InstanceLockUnLock(InstanceLockUnLockRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetActivityFilters", ReplyAction="http://tempuri.org/IBPService/GetActivityFiltersResponse")]
        GetActivityFiltersResponse GetActivityFilters(GetActivityFiltersRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetTraceText", ReplyAction="http://tempuri.org/IBPService/GetTraceTextResponse")]
        GetTraceTextResponse GetTraceText(GetTraceTextRequest request);

        /// <summary>
        /// Replies with a single Description string, the same shape as the activity and process
        /// documentation replies.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetProfileDocumentation", ReplyAction="http://tempuri.org/IBPService/GetProfileDocumentationResponse")]
        GetProfileDocumentationResponse GetProfileDocumentation(GetProfileDocumentationRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetActivityDocumentation", ReplyAction="http://tempuri.org/IBPService/GetActivityDocumentationResponse")]
        GetActivityDocumentationResponse GetActivityDocumentation(GetActivityDocumentationRequest request);

        /// <summary>
        /// This and the two operations above have reply types with the same single Description
        /// member. Only the wrapper element name distinguishes them on the wire.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetProcessDocumentation", ReplyAction="http://tempuri.org/IBPService/GetProcessDocumentationResponse")]
        GetProcessDocumentationResponse GetProcessDocumentation(GetProcessDocumentationRequest request);

        /// <summary>
        /// Replies with one int named Cantidad.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetInboxCant", ReplyAction="http://tempuri.org/IBPService/GetInboxCantResponse")]
        GetInboxCantResponse GetInboxCant(GetInboxCantRequest request);

    }

    /// <summary>
    /// IsWrapped=true places every body member inside one element named GetTreeViewRequest in the
    /// tempuri namespace. Each public field becomes a child element with the field's own name,
    /// written in Order sequence, so renaming a field or renumbering Order changes the XML the
    /// service must parse.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetTreeViewRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTreeViewRequest {
        /// <summary>
        /// Every request contract in this namespace starts with SessionToken at Order 0, UsrId at 1
        /// and LanguageId at 2. Shared code can fill those three the same way for each call.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        /// <summary>
        /// Plain strings with no default, so a request built without setting them sends null
        /// values.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        /// <summary>
        /// OrgId, UoId and ProfId follow the language at Orders 3 to 5. The same three appear in
        /// the same slots in GetNewTrxIdRequest, GetInboxRequest and GetInboxAllRequest.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string OrgId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string UoId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public string ProfId;
    }

    /// <summary>
    /// The reply wrapper's single member is the TreeView data contract. A null TreeView field is
    /// what a caller sees if the reply carries no tree.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetTreeViewResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTreeViewResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public TreeView TreeView;
    }

    /// <summary>
    /// The only message contract here that declares constructors. The others are filled through
    /// object initializers.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFunctionRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetFunctionRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        /// <summary>
        /// Declared as int here, while GetNewTrxIdRequest carries its FunctionId as long.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public int FunctionId;
        /// <summary>
        /// Declaring the four-argument constructor below removes the compiler's implicit
        /// parameterless one. This empty constructor restores it, so `new GetFunctionRequest { ...
        /// }` and default construction keep compiling.
        /// </summary>
        public GetFunctionRequest() { }
        /// <summary>
        /// Parameters share the field names exactly. The constructor relies on the `this.`
        /// qualifier to write the fields.
        /// </summary>
        public GetFunctionRequest(string SessionToken, string UsrId, string LanguageId, int FunctionId) {
            // Without `this.` on the left, each assignment would copy the parameter onto itself
            // and leave the field at null or 0.
            this.SessionToken = SessionToken;
            this.UsrId = UsrId;
            this.LanguageId = LanguageId;
            this.FunctionId = FunctionId;
        }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFunctionResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetFunctionResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public Function Function;
    }

    /// <summary>
    /// Identifies an activity through three integers (PngId, VersionId, ActId) that follow the
    /// common session, user and language members.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetActivityInfoRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetActivityInfoRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        /// <summary>
        /// PngId and VersionId are int here; GetNewTrxIdRequest and Package carry the same names as
        /// long.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public int PngId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public int VersionId;
        /// <summary>
        /// ActId is the last body member at Order 5. A new member would need Order 6 or higher to
        /// keep the existing order intact.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public int ActId;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetActivityInfoResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetActivityInfoResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public ActivityInfo Activity;
    }

    /// <summary>
    /// Identifies the request by InsId and ActId, plus a historic-data flag and a profile.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInstanceInfoRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetInstanceInfoRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public int InsId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public int ActId;
        /// <summary>
        /// bool, so an unset field is sent as false rather than omitted.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public bool CheckHistoric;
        /// <summary>
        /// Named ProfileId here, while the other requests use ProfId. The wire element name follows
        /// the field name, so these are two different elements as far as the service is concerned.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public string ProfileId;
    }

    /// <summary>
    /// The member is named Instances but its type is InstancesInfo. The actual list is
    /// InstancesInfo.InstanceInfo.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInstanceInfoResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetInstanceInfoResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public InstancesInfo Instances;
    }

    /// <summary>
    /// Used by both GetNewTrxId and GetNewTrxIdSecure; its WrapperName is fixed, so either call
    /// sends an element named GetNewTrxIdRequest. Fourteen members, Orders 0 to 13.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetNewTrxIdRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetNewTrxIdRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string OrgId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string UoId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public string ProfId;
        /// <summary>
        /// The identifiers from ActId to VersionId are long. Int values held elsewhere, such as
        /// InboxInstance.ActId, convert implicitly when assigned here.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public long ActId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public long InsId;
        /// <summary>
        /// long here against int in GetFunctionRequest. A value above int.MaxValue fits this field
        /// but not that one.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=8)]
        public long FunctionId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=9)]
        public long PkgId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=10)]
        public long PngId;
        /// <summary>
        /// SubProId sits between PngId and VersionId in Order. This differs from the declaration
        /// order of the same names in GetInboxRequest, so members must be matched by name, not by
        /// position.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=11)]
        public long SubProId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=12)]
        public long VersionId;
        /// <summary>
        /// The last member, a bool. An unset field goes out as false.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=13)]
        public bool Blocked;
    }

    /// <summary>
    /// Reply of the non-secure operation, carrying a long identifier.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetNewTrxIdResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetNewTrxIdResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public long TrxId;
    }

    /// <summary>
    /// Reply of GetNewTrxIdSecure. Its TrxId shares the name of the long in GetNewTrxIdResponse but
    /// holds a Guid instead, so the two replies cannot be read through one shared type.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetNewTrxIdSecureResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetNewTrxIdSecureResponse {
        /// <summary>
        /// Nullable: a reply that carries no value leaves this null, so callers must check HasValue
        /// before reading the Guid.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Nullable<System.Guid> TrxId;
    }

    /// <summary>
    /// The widest request here: 22 body members, Orders 0 to 21. It combines identity, the target
    /// process or activity, filtering, paging and instance selection in one message.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInboxRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetInboxRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string OrgId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string UoId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public string ProfId;
        /// <summary>
        /// PngId, VersionId, SubProId and ActId are int here, unlike the long fields of
        /// GetNewTrxIdRequest.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public int PngId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public int VersionId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=8)]
        public int SubProId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=9)]
        public int ActId;
        /// <summary>
        /// NodeKey is a free string sent as given. MenuItem.Key is the other string key in this
        /// namespace.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=10)]
        public string NodeKey;
        /// <summary>
        /// A null list and an empty list are both possible values. Each InstanceFilter carries an
        /// attribute id, a string value and two enums.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=11)]
        public System.Collections.Generic.List<InstanceFilter> InstanceFilters;
        /// <summary>
        /// bool, so leaving it unset sends false with the InstanceFilters list.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=12)]
        public bool OverrideExistingFilters;
        /// <summary>
        /// Paging is carried as two ints. Unset fields send 0 for both the page size and the page
        /// number.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=13)]
        public int PaginateRowsByPage;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=14)]
        public int PaginateCurrentPage;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=15)]
        public int InsId;
        /// <summary>
        /// InsWhere is a raw string passed through untouched. InsOrder next to it is a bare int.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=16)]
        public string InsWhere;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=17)]
        public int InsOrder;
        /// <summary>
        /// LastPage is a bool sent alongside the paging ints. An unset field sends false.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=18)]
        public bool LastPage;
        /// <summary>
        /// int here, while InboxInstance.ISPAState in the reply is a byte. Only values from 0 to
        /// 255 survive a round trip from request to reply.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=19)]
        public int ISPAState;
        /// <summary>
        /// A second list of the same InstanceFilter type, kept separate from InstanceFilters by its
        /// own element name and Order 20.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=20)]
        public System.Collections.Generic.List<InstanceFilter> AdvancedFilters;
        /// <summary>
        /// Nullable, so a request can leave the date null while ISPAState is still sent.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=21)]
        public System.Nullable<System.DateTime> ISPADate;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInboxResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetInboxResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public Inbox Inbox;
    }

    /// <summary>
    /// Starts like GetInboxRequest but its Orders diverge after VersionId: InstanceFilters is at 8
    /// here and 11 there. The two cannot be treated as one shape. It has no SubProId, ActId,
    /// NodeKey or InsId.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInboxAllRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetInboxAllRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string OrgId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string UoId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public string ProfId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public int PngId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public int VersionId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=8)]
        public System.Collections.Generic.List<InstanceFilter> InstanceFilters;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=9)]
        public bool OverrideExistingFilters;
        /// <summary>
        /// Only a page size is sent here. There is no current-page member, unlike GetInboxRequest.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=10)]
        public int PaginateRowsByPage;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=11)]
        public string InsWhere;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=12)]
        public int InsOrder;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=13)]
        public bool LastPage;
        /// <summary>
        /// An enum member. BPModeSearch has no value 1, and leaving this unset sends NoAplica (0).
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=14)]
        public BPModeSearch ModeSearch;
        /// <summary>
        /// UseHistorical is a plain bool and defaults to false when not set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=15)]
        public bool UseHistorical;
        /// <summary>
        /// ISPAState closes the body at Order 16, four positions earlier than in GetInboxRequest.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=16)]
        public int ISPAState;
    }

    /// <summary>
    /// The single member's name and its type name are both InstanceViewer. Its Inboxes list carries
    /// one Inbox per result group.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInboxAllResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetInboxAllResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public InstanceViewer InstanceViewer;
    }

    /// <summary>
    /// Seven members. AttributesParameters reuses the InstanceFilter contract to pass attribute id
    /// and value pairs.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInstanceViewerRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetInstanceViewerRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public int PngId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public int VersionId;
        /// <summary>
        /// Same element type as the inbox filter lists, so EvalType and ConvertType travel with
        /// each entry even where only the id and value matter. When unset they go out as Equal and
        /// Numeric.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public System.Collections.Generic.List<InstanceFilter> AttributesParameters;
        /// <summary>
        /// CheckHistoric is a bool, as in GetInstanceInfoRequest, and defaults to false.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public bool CheckHistoric;
    }

    /// <summary>
    /// The member name ViewInstances differs from its type name InstancesViewer. Code that reads
    /// the reply goes through ViewInstances.InboxsView.Inboxs.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInstanceViewerResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetInstanceViewerResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public InstancesViewer ViewInstances;
    }

    /// <summary>
    /// One reply type shared by all three package operations. Its only member is the same Package
    /// data contract that Function.Package uses.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="PackageGetOneResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class PackageGetOneResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public Package Package;
    }

    /// <summary>
    /// The wrapper holds a single string member named dummy.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="InstanceLockUnLockResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class InstanceLockUnLockResponse {
        /// <summary>
        /// The field name is the element name, so it must stay spelled dummy to match the reply.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string dummy;
    }

    /// <summary>
    /// Identical in shape to the activity and process documentation replies. Each is a separate
    /// class so that its WrapperName matches its own operation.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetProfileDocumentationResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetProfileDocumentationResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string Description;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetActivityDocumentationResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetActivityDocumentationResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string Description;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetProcessDocumentationResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetProcessDocumentationResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string Description;
    }

    /// <summary>
    /// Reply of GetInboxCant with a single int.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInboxCantResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetInboxCantResponse {
        /// <summary>
        /// Cantidad is an int, so it reads 0 when the reply omits it.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int Cantidad;
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="TreeView", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.TreeView")]
    public partial class TreeView {
        /// <summary>
        /// These data contract classes are partial and have no constructors. DataContractSerializer
        /// does not run constructors or field initializers on objects it deserializes, so any
        /// defaults added to another part of a class will not apply to received data. Order fixes
        /// each member's element sequence, and the sequence must match the service's contract for
        /// members to be read back.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public System.Collections.Generic.List<BusinessProcess> BusinessProcesses { get; set; }
        /// <summary>
        /// Delegate here is the class declared in this namespace. It shadows System.Delegate for
        /// unqualified use inside the namespace, so code here that means the framework type must
        /// qualify it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.Collections.Generic.List<Delegate> Delegates { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Function", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Function")]
    public partial class Function {
        /// <summary>
        /// Function lives in the Function data contract namespace. Function1 below has the same
        /// wire Name "Function" in the TreeView namespace, and the two are told apart only by
        /// namespace.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int Id { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Description { get; set; }
        /// <summary>
        /// The property's type is the Type class declared in this namespace, not System.Type.
        /// Within this namespace an unqualified Type always resolves to that class.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public Type Type { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string Category { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string Version { get; set; }
        /// <summary>
        /// The same Package class returned by the PackageGetOne operations, embedded here in a
        /// function.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public Package Package { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public string Vertical { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public string Remarks { get; set; }
        /// <summary>
        /// Definition is a string here, while InstFunction declares its Definition as object.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public string Definition { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ActivityInfo", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.ActivityInfo")]
    public partial class ActivityInfo {
        /// <summary>
        /// ActId is the only identifier returned. The process is described separately through
        /// BpProperties.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int ActId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Description { get; set; }
        /// <summary>
        /// A single Language object (LanguageId plus text), not a list. Only one language's
        /// documentation comes back per call.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public Language Documentation { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public ActivityBpProperties BpProperties { get; set; }
        /// <summary>
        /// Profiles is a list of name and description pairs.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.Collections.Generic.List<ActivityProfile> Profiles { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InstancesInfo", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.InstanceInfo")]
    public partial class InstancesInfo {
        /// <summary>
        /// This member has no Order and is the only member, so the order rules have no effect. The
        /// element is named InstanceInfo after the property.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Instance> InstanceInfo { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InstanceFilter", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public partial class InstanceFilter {
        /// <summary>
        /// The filter value always travels as a string. EvalType and ConvertType are sent beside it
        /// as separate enum elements.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string AttributeId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string AttributeValue { get; set; }
        /// <summary>
        /// An enum property defaults to 0, so a filter built without setting EvalType sends Equal.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public InstanceEvalOperatorType EvalType { get; set; }
        /// <summary>
        /// Likewise defaults to Numeric (0) when not set.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public InstanceConvertType ConvertType { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Inbox", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public partial class Inbox {
        /// <summary>
        /// Properties holds the inbox's header and paging data, and Instances holds the rows.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public InboxProperties Properties { get; set; }
        /// <summary>
        /// One entry per instance. Each entry carries its own attribute list as id and value
        /// strings.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.Collections.Generic.List<InboxInstance> Instances { get; set; }
    }

    /// <summary>
    /// DataContractSerializer writes an enum by member name, not number. Values are not contiguous:
    /// there is no 1, so a value such as (BPModeSearch)1 has no member to write and the serializer
    /// refuses it. Renaming a member changes the text on the wire.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="BPModeSearch", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public enum BPModeSearch {
        /// <summary>
        /// default(BPModeSearch) is this member, so a request that never sets ModeSearch sends
        /// NoAplica.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoAplica = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VistaFiltro = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BuscarEnPerfiles = 3,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BuscarEnProcesoDeNegocio = 4,
        /// <summary>
        /// The names are kept as they appear in the contract. Since the wire carries member names,
        /// they must not be translated or renamed.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JalrevikParaHoy = 5,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JalrevikParaHoyExtendido = 6,
        /// <summary>
        /// FullSearch and FullSearchOnlyHistoric take the two highest values, 7 and 8.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FullSearch = 7,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FullSearchOnlyHistoric = 8,
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InstanceViewer", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public partial class InstanceViewer {
        /// <summary>
        /// Each Inbox has the same shape as the reply of GetInbox.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public System.Collections.Generic.List<Inbox> Inboxes { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InstancesViewer", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.InstancesViewerInfo")]
    public partial class InstancesViewer {
        /// <summary>
        /// No Order is set, and the property name InboxsView becomes the element name exactly as
        /// spelled.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public InboxsView InboxsView { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Package", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Function")]
    public partial class Package {
        /// <summary>
        /// All numeric identifiers here are long, unlike the int ids of the TreeView and Inbox
        /// contracts.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int Id { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Description { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string OrgId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string UoId { get; set; }
        /// <summary>
        /// PrfId here, where the request contracts use ProfId or ProfileId. Each spelling is its
        /// own element name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string PrfId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public string UsrId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public long PngId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public long VersionId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public long SubProId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public long ActId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public long InsId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public long PngInsId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public long FncId { get; set; }
        /// <summary>
        /// TrxId here is a long, matching GetNewTrxIdResponse rather than the Guid of the secure
        /// variant.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public long TrxId { get; set; }
        /// <summary>
        /// LanguageId sits inside the package as well as in each request's common members.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=14)]
        public string LanguageId { get; set; }
        /// <summary>
        /// JalrevikAttributes and DataRiverAttributes have identical member shapes but are distinct
        /// classes. Each list keeps its own element type name on the wire.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public System.Collections.Generic.List<JalrevikAttribute> JalrevikAttributes { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=16)]
        public System.Collections.Generic.List<DataRiverAttribute> DataRiverAttributes { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Attribute", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.MessageContracts")]
    public partial class Attribute {
        /// <summary>
        /// No member of Attribute sets Order. The serializer therefore writes them alphabetically:
        /// AtrDataType, AtrId, AtrInitialValue, AtrSelectValues, Description, VisibleFilterInbox,
        /// not in declaration order. The class name shadows System.Attribute inside this namespace;
        /// the attribute usages in this file are fully qualified, so they still resolve to the
        /// framework types.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AtrId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool VisibleFilterInbox { get; set; }
        /// <summary>
        /// The data type is a bare int code with no enum attached.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AtrDataType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AtrInitialValue { get; set; }
        /// <summary>
        /// A list of value, text and SelfJoin triples.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<BusinessProcessAtrSelectValue> AtrSelectValues { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ActivityTrace", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.MessageContracts")]
    public partial class ActivityTrace {
        /// <summary>
        /// With no Order set, Instances is written before Properties, because members follow
        /// alphabetical order.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PropertiesTrace Properties { get; set; }
        /// <summary>
        /// One InstanceTrace per logged step. Each step carries a user and a list of attribute
        /// values.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<InstanceTrace> Instances { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="BusinessProcess", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.TreeView")]
    public partial class BusinessProcess {
        /// <summary>
        /// Reused in three places: TreeView, each Delegate's list, and
        /// Instance.BusinessProcessData. A change to it affects all three replies.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int PngId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int VersionId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string Description { get; set; }
        /// <summary>
        /// MenuItems is the root of a recursive tree: each MenuItem can contain further MenuItems.
        /// Code that walks it must recurse and allow for null or empty lists at any level.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Collections.Generic.List<MenuItem> MenuItems { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Delegate", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.TreeView")]
    public partial class Delegate {
        /// <summary>
        /// The user fields here mirror UserProperties, but Description comes first and a list of
        /// business processes is added.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string Description { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string UsrId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string FirstName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string LastName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string Gender { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public string Email { get; set; }
        /// <summary>
        /// Delegates contain BusinessProcess objects, which contain MenuItems. Each delegate
        /// therefore carries a full sub-tree of its own.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public System.Collections.Generic.List<BusinessProcess> BusinessProcesses { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Type", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Function")]
    public partial class Type {
        /// <summary>
        /// Id is a string here, while Function1 exposes only a string TypeId.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string Id { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Description { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Language", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.ActivityInfo")]
    public partial class Language {
        /// <summary>
        /// Carries the language code together with its documentation text.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string LanguageId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Documentation { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ActivityBpProperties", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.ActivityInfo")]
    public partial class ActivityBpProperties {
        /// <summary>
        /// BpId is an int and BpName a string. These are the only process details ActivityInfo
        /// returns.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int BpId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string BpName { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ActivityProfile", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.ActivityInfo")]
    public partial class ActivityProfile {
        /// <summary>
        /// PrfNameId is a string identifier paired with a description.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string PrfNameId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string PrfDescription { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Instance", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.InstanceInfo")]
    public partial class Instance {
        /// <summary>
        /// InsId is an int here and a long in GetNewTrxIdRequest and Package.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int InsId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Description { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string UserInt { get; set; }
        /// <summary>
        /// DateInit and DateDue are non-nullable. Each instance always carries both dates, even
        /// where the service has no meaningful value to send.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.DateTime DateInit { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.DateTime DateDue { get; set; }
        /// <summary>
        /// Attributes and AttributesDSG are wrapper objects. The lists sit one level down, in
        /// InstAttributes.Attribute and InstAttributesDSG.AttributeDSG.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public InstAttributes Attributes { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public InstAttributesDSG AttributesDSG { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public BusinessProcess BusinessProcessData { get; set; }
        /// <summary>
        /// The current activity, with its profiles and their functions nested below.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public InstActivity Activity { get; set; }
        /// <summary>
        /// Nullable bool here, while InboxView.FindInHistoric is a plain bool.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public System.Nullable<bool> FindInHistoric { get; set; }
    }

    /// <summary>
    /// Values 0 to 9 are contiguous, but on the wire each member is written by name, so names such
    /// as Major and Minor must stay as they are.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="InstanceEvalOperatorType", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public enum InstanceEvalOperatorType {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Equal = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Major = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Minor = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HigherOrEqual = 3,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LessOrEqual = 4,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unlike = 5,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Like = 6,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LikeRight = 7,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LikeLeft = 8,
        /// <summary>
        /// In is the highest value, 9. Adding a member means choosing a new name and value that the
        /// service also accepts.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        In = 9,
    }

    /// <summary>
    /// The default is Numeric, because it is 0. The member names String, Decimal and DateTime are
    /// only reachable as InstanceConvertType.String and so on, so they do not hide the System
    /// types.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="InstanceConvertType", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public enum InstanceConvertType {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Numeric = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Decimal = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        String = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DateTime = 3,
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InboxProperties", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public partial class InboxProperties {
        /// <summary>
        /// The inbox header: process and version, sub-process, activity, the organisation, unit and
        /// profile scope, and then paging and display settings.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int PngId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int VersionId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string PngDescription { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public int SubProId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int ActId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public string ActDescription { get; set; }
        /// <summary>
        /// ActType and ActExecutionType arrive as strings, not enums.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public string ActType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public string ActExecutionType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public string OrgId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public string UoId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public string PrfId { get; set; }
        /// <summary>
        /// Paging data for the rows returned in Inbox.Instances.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public InboxPagesInfo Pages { get; set; }
        /// <summary>
        /// Visibility flags that decide which inbox columns and buttons are shown.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public InboxConfig Config { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InboxInstance", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public partial class InboxInstance {
        /// <summary>
        /// One inbox row. Identifiers are ints, and From and LockedBy reuse UserProperties.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int InsId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Description { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int ActId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public int SubProId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public UserProperties From { get; set; }
        /// <summary>
        /// Started is a non-nullable DateTime. DueLog, by contrast, is nullable.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public System.DateTime Started { get; set; }
        /// <summary>
        /// Due is a bool here, while PropertiesTrace.Due is a string.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public bool Due { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public System.Nullable<System.DateTime> DueLog { get; set; }
        /// <summary>
        /// A byte, so only 0 to 255 can be carried.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public byte ISPAState { get; set; }
        /// <summary>
        /// Attribute values come as id and value strings and are not typed.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public System.Collections.Generic.List<InboxAttribute> Attributes { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public int PngInsIdMonoInst { get; set; }
        /// <summary>
        /// Locked and LockedBy are sent together. LockedBy is an object reference that can be null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public bool Locked { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public UserProperties LockedBy { get; set; }
        /// <summary>
        /// IsUnRead keeps its mixed capitalisation, because the property name is the element name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public bool IsUnRead { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InboxsView", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.InstancesViewerInfo")]
    public partial class InboxsView {
        /// <summary>
        /// The list property is spelled Inboxs. That spelling is its element name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<InboxView> Inboxs { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="JalrevikAttribute", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Function")]
    public partial class JalrevikAttribute {
        /// <summary>
        /// Id and Value are strings. AtrExtValue optionally adds a binary payload with its content
        /// type.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string Id { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Value { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public AtrExtendedValue AtrExtValue { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="DataRiverAttribute", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Function")]
    public partial class DataRiverAttribute {
        /// <summary>
        /// Same members as JalrevikAttribute but a separate data contract, so its list elements are
        /// named DataRiverAttribute.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string Id { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Value { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public AtrExtendedValue AtrExtValue { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="BusinessProcessAtrSelectValue", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.MessageContracts")]
    public partial class BusinessProcessAtrSelectValue {
        /// <summary>
        /// No Order set, so the members are written alphabetically: SelfJoin, Text, Value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Text { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SelfJoin { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="PropertiesTrace", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.MessageContracts")]
    public partial class PropertiesTrace {
        /// <summary>
        /// No Order set. The serializer writes ActDescription, ActId, Due, DueLog, DueTime,
        /// LockLog, SubProId, UnitDueTime, WorkDays in that sequence.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SubProId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ActId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ActDescription { get; set; }
        /// <summary>
        /// Due, DueLog, LockLog, DueTime and UnitDueTime are all strings. Any parsing into dates or
        /// numbers happens in the code that reads them.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Due { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DueLog { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LockLog { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DueTime { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UnitDueTime { get; set; }
        /// <summary>
        /// A list of WorkDay entries, each with a week position and start and end times as strings.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<WorkDay> WorkDays { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InstanceTrace", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.MessageContracts")]
    public partial class InstanceTrace {
        /// <summary>
        /// Action is a bare int code. No Order is set, so this class's members go on the wire
        /// alphabetically.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Action { get; set; }
        /// <summary>
        /// Date is a non-nullable DateTime, so every trace step carries one.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Date { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SubProId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ActId { get; set; }
        /// <summary>
        /// The user who performed the step. Its e-mail property is spelled EMail, unlike Email in
        /// UserProperties and Delegate.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UsrPropertiesTrace UsrProperties { get; set; }
        /// <summary>
        /// AtrLogs holds the attribute values logged for the step as AtrId and AtrValue strings.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<AttributeTrace> AtrLogs { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MenuItem", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.TreeView")]
    public partial class MenuItem {
        /// <summary>
        /// A node in the tree. Type is an enum, and BusinessProcessProperties carries the filters
        /// and functions that apply to the node.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int MenuItemId { get; set; }
        /// <summary>
        /// Key is a string identifier, kept separate from the int MenuItemId.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Key { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string Description { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string OrgId { get; set; }
        /// <summary>
        /// Spelled UOId here, but UoId in the request contracts and InboxProperties. The element
        /// names differ accordingly.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string UOId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public string PrfId { get; set; }
        /// <summary>
        /// An unset value reads as Initial_Activity (0).
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public MenuItemType Type { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public BPProperties BusinessProcessProperties { get; set; }
        /// <summary>
        /// Child nodes of the same type. Depth is bounded only by the data.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public System.Collections.Generic.List<MenuItem> MenuItems { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InstAttributes", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.InstanceInfo")]
    public partial class InstAttributes {
        /// <summary>
        /// The wrapper's single list property is named Attribute in the singular.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<InstAttribute> Attribute { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InstAttributesDSG", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.InstanceInfo")]
    public partial class InstAttributesDSG {
        /// <summary>
        /// Same wrapper pattern, with its list under AttributeDSG.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<InstAttributeDSG> AttributeDSG { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InstActivity", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.InstanceInfo")]
    public partial class InstActivity {
        /// <summary>
        /// Id and Description describe the activity. The profiles sit in an InstProfiles wrapper.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int Id { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Description { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public InstProfiles Profiles { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InboxPagesInfo", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public partial class InboxPagesInfo {
        /// <summary>
        /// ItemsCount and RecordsCount are separate int members alongside PagesCount, RowsByPage
        /// and CurrentPage.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int ItemsCount { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int PagesCount { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int RowsByPage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public int CurrentPage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int RecordsCount { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InboxConfig", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public partial class InboxConfig {
        /// <summary>
        /// Five bool flags. Each reads false when the reply leaves it out.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool FromIsVisible { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool StartedIsVisible { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool DueIsVisible { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool InstanceIsVisible { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool MonoInstanceButtonIsVisible { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserProperties", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public partial class UserProperties {
        /// <summary>
        /// The user record used for the From and LockedBy fields of InboxInstance.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string UsrId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string FirstName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string LastName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string Gender { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string Email { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InboxAttribute", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public partial class InboxAttribute {
        /// <summary>
        /// An id and value pair of strings.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string Id { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Value { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InboxView", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.InstancesViewerInfo")]
    public partial class InboxView {
        /// <summary>
        /// One viewer group. Instances is a wrapper object whose list is InstancesView.Instance.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public InstancesView Instances { get; set; }
        /// <summary>
        /// A non-nullable bool here, unlike Instance.FindInHistoric.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool FindInHistoric { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AtrExtendedValue", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Function")]
    public partial class AtrExtendedValue {
        /// <summary>
        /// ContentType is a string that describes the bytes in Data.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string ContentType { get; set; }
        /// <summary>
        /// DataContractSerializer writes a byte array as base64 text. Large payloads grow by about
        /// a third on the wire.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public byte[] Data { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="WorkDay", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.MessageContracts")]
    public partial class WorkDay {
        /// <summary>
        /// WeekPosition is an int. The start and end times are strings.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WeekPosition { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StartWorkTime { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EndWorkTime { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UsrPropertiesTrace", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.MessageContracts")]
    public partial class UsrPropertiesTrace {
        /// <summary>
        /// Field names are kept as in the contract. EMail here is a distinct element from Email
        /// elsewhere.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UsrId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Gender { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EMail { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="AttributeTrace", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.MessageContracts")]
    public partial class AttributeTrace {
        /// <summary>
        /// Attribute values logged in a trace step are both strings.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AtrId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AtrValue { get; set; }
    }

    /// <summary>
    /// Contiguous values 0 to 3, written on the wire by name. The member named MenuItem shares its
    /// name with the MenuItem class but lives inside the enum, so the two do not collide.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="MenuItemType", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.TreeView")]
    public enum MenuItemType {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Initial_Activity = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Activity = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MenuItem = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AppNet = 3,
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="BPProperties", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.TreeView")]
    public partial class BPProperties {
        /// <summary>
        /// Carries the sub-process and activity ids of a menu node, together with its filters and
        /// functions.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int SubProId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int ActId { get; set; }
        /// <summary>
        /// Filter, unlike InstanceFilter, holds EvalType as a string.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public System.Collections.Generic.List<Filter> Filters { get; set; }
        /// <summary>
        /// Uses Function1, the TreeView-namespace contract, not the Function class returned by
        /// GetFunction.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Collections.Generic.List<Function1> Functions { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InstAttribute", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.InstanceInfo")]
    public partial class InstAttribute {
        /// <summary>
        /// One instance attribute. It has an optional binary ExtendedValue, which the serializer
        /// writes as base64.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int PngInstanceId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Id { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string Value { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string UserAttribute { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public byte[] ExtendedValue { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InstAttributeDSG", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.InstanceInfo")]
    public partial class InstAttributeDSG {
        /// <summary>
        /// A plain id and value string pair.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string Id { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Value { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InstProfiles", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.InstanceInfo")]
    public partial class InstProfiles {
        /// <summary>
        /// The list property is named Profile in the singular.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<InstProfile> Profile { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InstancesView", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.InstancesViewerInfo")]
    public partial class InstancesView {
        /// <summary>
        /// The list property is named Instance in the singular.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<InstanceView> Instance { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Filter", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.TreeView")]
    public partial class Filter {
        /// <summary>
        /// FilterId is an int, and AttributeId and AttributeValue are strings.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int FilterId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string AttributeId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string AttributeValue { get; set; }
        /// <summary>
        /// EvalType is a string here, not the InstanceEvalOperatorType enum used by InstanceFilter.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string EvalType { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Function", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.TreeView")]
    public partial class Function1 {
        /// <summary>
        /// The class is named Function1 in C#, but its wire Name is Function in the TreeView
        /// namespace. Renaming the class is harmless, but changing the Name or Namespace breaks
        /// matching with the service.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int Id { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Description { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string TypeId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string Remarks { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string Version { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public string Category { get; set; }
        /// <summary>
        /// Default is a bool here, while InstFunction.Default is a short.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public bool Default { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public string VerticalType { get; set; }
        /// <summary>
        /// PkgId is a string here, while FncPackage.PkgId is an int.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public string PkgId { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InstProfile", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.InstanceInfo")]
    public partial class InstProfile {
        /// <summary>
        /// A profile description together with the functions it offers.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string Description { get; set; }
        /// <summary>
        /// The property name is lowercase, and the element on the wire is named functions, so
        /// capitalising it would change the contract.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public InstFunctions functions { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InstanceView", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.InstancesViewerInfo")]
    public partial class InstanceView {
        /// <summary>
        /// Carries a viewer row's identifiers: the instance Id, ActivityId, SubProId, PngId and
        /// VersionId as ints, and the scope as strings.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int Id { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Description { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int ActivityId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public int SubProId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int PngId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public int VersionId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public string OrgId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public string UoId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public string PrfId { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InstFunctions", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.InstanceInfo")]
    public partial class InstFunctions {
        /// <summary>
        /// Wrapper whose list is named Functions.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<InstFunction> Functions { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InstFunction", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.InstanceInfo")]
    public partial class InstFunction {
        /// <summary>
        /// The richest function shape here, with an int Id, a string Key and a nested FncPackage.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int Id { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Description { get; set; }
        /// <summary>
        /// Lowercase type is the element name on the wire and must keep that spelling.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string type { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string Remarks { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string Version { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public string Category { get; set; }
        /// <summary>
        /// Default is a short here, where Function1 uses a bool.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public short Default { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public string TypeVertical { get; set; }
        /// <summary>
        /// Declared as object. The serializer writes type information with whatever value it holds,
        /// and can read back only types it knows.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public object Image { get; set; }
        /// <summary>
        /// Also object. Function.Definition is a string by comparison.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public object Definition { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public string Key { get; set; }
        /// <summary>
        /// A reduced package reference that carries only PkgId.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public FncPackage Package { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="FncPackage", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.InstanceInfo")]
    public partial class FncPackage {
        /// <summary>
        /// The int package id, the only member of this contract.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PkgId { get; set; }
    }

}
