// Client types of the business-process service (127, contract IBPService) that Reference.cs
// names: the message contracts of its operations, the inbox data contracts and the client class.
// They carry the members the portal uses, with the service's names, orders and namespaces; the
// operations the portal never calls keep empty messages.
namespace Jalrevik.DigitalGate.Web.UI.BPService {
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    /// <summary>
    /// Root of the inbox request messages: UsrId and LanguageId lead the body of every request that
    /// derives from it. Body members of base and derived classes are placed together by their Order
    /// values, so a new member needs a number that fits the service's layout, not simply the next
    /// free one.
    /// </summary>
    [MessageContract]
    public abstract class RequestBase {
        [MessageBodyMember(Order = 0)]
        public string UsrId { get; set; }
        [MessageBodyMember(Order = 1)]
        public string LanguageId { get; set; }
    }

    /// <summary>
    /// SessionToken takes Order 0, the same number as UsrId in the base, so the numbers alone don't
    /// separate the two; keep both as they are so the body keeps the layout the service reads.
    /// </summary>
    [MessageContract]
    public abstract class AuthenticatedRequestBase : RequestBase {
        [MessageBodyMember(Order = 0)]
        public string SessionToken { get; set; }
    }

    /// <summary>
    /// Orders 5 to 7 sit above the authenticated base members and below 10, where the inbox
    /// requests start numbering their own members.
    /// </summary>
    [MessageContract]
    public abstract class OrgUoProfRequestBase : AuthenticatedRequestBase {
        [MessageBodyMember(Order = 5)]
        public string OrgId { get; set; }
        [MessageBodyMember(Order = 6)]
        public string UoId { get; set; }
        [MessageBodyMember(Order = 7)]
        public string ProfId { get; set; }
    }

    /// <summary>
    /// Unset members still travel: ints go as 0, bools as false, and strings or lists as nil
    /// elements. A caller therefore sets each value its query relies on, rather than leaving a
    /// default to stand for an absent value.
    /// </summary>
    [MessageContract]
    public class GetInboxRequest : OrgUoProfRequestBase {
        [MessageBodyMember(Order = 10)] public int PngId { get; set; }
        [MessageBodyMember(Order = 11)] public int VersionId { get; set; }
        [MessageBodyMember(Order = 12)] public int SubProId { get; set; }
        [MessageBodyMember(Order = 13)] public int ActId { get; set; }
        [MessageBodyMember(Order = 14)] public string NodeKey { get; set; }
        /// <summary>
        /// A null list goes as a nil element and an empty list as an element with no entries, so
        /// the two are distinct values on the wire.
        /// </summary>
        [MessageBodyMember(Order = 15)] public List<InstanceFilter> InstanceFilters { get; set; }
        [MessageBodyMember(Order = 16)] public bool OverrideExistingFilters { get; set; }
        [MessageBodyMember(Order = 17)] public int PaginateRowsByPage { get; set; }
        [MessageBodyMember(Order = 18)] public int PaginateCurrentPage { get; set; }
        [MessageBodyMember(Order = 19)] public int InsId { get; set; }
        [MessageBodyMember(Order = 20)] public string InsWhere { get; set; }
        [MessageBodyMember(Order = 21)] public int InsOrder { get; set; }
        [MessageBodyMember(Order = 22)] public bool LastPage { get; set; }
        [MessageBodyMember(Order = 23)] public int ISPAState { get; set; }
    }

    [MessageContract]
    public class GetInboxResponse {
        [MessageBodyMember(Order = 0)] public Inbox Inbox { get; set; }
    }

    /// <summary>
    /// Orders skip 13, 15 to 17 and 19. Only their relative order places the elements, so the gaps
    /// change nothing on the wire, and renumbering keeps the layout only if that order holds.
    /// </summary>
    [MessageContract]
    public class GetInboxAllRequest : OrgUoProfRequestBase {
        [MessageBodyMember(Order = 10)] public int PngId { get; set; }
        [MessageBodyMember(Order = 11)] public int VersionId { get; set; }
        [MessageBodyMember(Order = 12)] public List<InstanceFilter> InstanceFilters { get; set; }
        [MessageBodyMember(Order = 14)] public int PaginateRowsByPage { get; set; }
        [MessageBodyMember(Order = 18)] public BPModeSearch ModeSearch { get; set; }
        [MessageBodyMember(Order = 20)] public int ISPAState { get; set; }
    }

    [MessageContract]
    public class GetInboxAllResponse {
        /// <summary>
        /// The reply wraps the inboxes in an InstanceViewer, where GetInbox returns a single Inbox.
        /// </summary>
        [MessageBodyMember(Order = 0)] public InstanceViewer InstanceViewer { get; set; }
    }

    [MessageContract] public class GetTreeViewRequest { }
    [MessageContract] public class GetTreeViewResponse { }
    [MessageContract] public class GetFunctionRequest { }
    [MessageContract] public class GetFunctionResponse { }
    [MessageContract] public class GetActivityInfoRequest { }
    [MessageContract] public class GetActivityInfoResponse { }
    [MessageContract] public class GetInstanceInfoRequest { }
    [MessageContract] public class GetInstanceInfoResponse { }
    [MessageContract] public class GetNewTrxIdRequest { }
    [MessageContract] public class GetNewTrxIdResponse { }
    [MessageContract] public class GetInstanceViewerRequest { }
    [MessageContract] public class GetInstanceViewerResponse { }
    [MessageContract] public class GetInstanceCountRequest { }
    [MessageContract] public class GetInstanceCountResponse { }
    [MessageContract] public class PackageGetOneRequest { }
    [MessageContract] public class PackageGetOneResponse { }

    /// <summary>
    /// The inbox data contracts take their Name and Namespace from the service. On read, the
    /// serializer skips an element whose name or namespace doesn't match a member, which leaves
    /// that member null or default.
    /// </summary>
    [DataContract(Name = "InstanceFilter", Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public class InstanceFilter {
        [DataMember(Order = 0)] public string AttributeId { get; set; }
        [DataMember(Order = 1)] public string AttributeValue { get; set; }
        [DataMember(Order = 2)] public InstanceEvalOperatorType EvalType { get; set; }
        [DataMember(Order = 3)] public InstanceConvertType ConvertType { get; set; }
    }

    [DataContract(Name = "Inbox", Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public class Inbox {
        [DataMember(Order = 0)] public InboxProperties Properties { get; set; }
        [DataMember(Order = 1)] public List<InboxInstance> Instances { get; set; }
    }

    /// <summary>
    /// Orders jump from 5 to 8 and from 10 to 12; the serializer sorts by these numbers, so the
    /// jumps reserve nothing.
    /// </summary>
    [DataContract(Name = "InboxProperties", Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public class InboxProperties {
        [DataMember(Order = 0)] public int PngId { get; set; }
        [DataMember(Order = 1)] public int VersionId { get; set; }
        [DataMember(Order = 2)] public string PngDescription { get; set; }
        [DataMember(Order = 3)] public int SubProId { get; set; }
        [DataMember(Order = 4)] public int ActId { get; set; }
        [DataMember(Order = 5)] public string ActDescription { get; set; }
        [DataMember(Order = 8)] public string OrgId { get; set; }
        [DataMember(Order = 9)] public string UoId { get; set; }
        [DataMember(Order = 10)] public string PrfId { get; set; }
        [DataMember(Order = 12)] public InboxConfig Config { get; set; }
    }

    [DataContract(Name = "InboxConfig", Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public class InboxConfig {
        [DataMember(Order = 0)] public bool FromIsVisible { get; set; }
        [DataMember(Order = 1)] public bool StartedIsVisible { get; set; }
        [DataMember(Order = 2)] public bool DueIsVisible { get; set; }
        [DataMember(Order = 3)] public bool InstanceIsVisible { get; set; }
    }

    [DataContract(Name = "InboxInstance", Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public class InboxInstance {
        [DataMember(Order = 0)] public int InsId { get; set; }
        [DataMember(Order = 1)] public string Description { get; set; }
        [DataMember(Order = 3)] public int SubProId { get; set; }
        [DataMember(Order = 4)] public UserProperties From { get; set; }
        /// <summary>
        /// Started is a non-nullable DateTime, so a missing element leaves default(DateTime);
        /// DueLog is nullable and stays null instead.
        /// </summary>
        [DataMember(Order = 5)] public DateTime Started { get; set; }
        [DataMember(Order = 7)] public DateTime? DueLog { get; set; }
        [DataMember(Order = 9)] public List<InboxAttribute> Attributes { get; set; }
        [DataMember(Order = 11)] public bool Locked { get; set; }
    }

    [DataContract(Name = "UserProperties", Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public class UserProperties {
        [DataMember(Order = 1)] public string FirstName { get; set; }
        [DataMember(Order = 2)] public string LastName { get; set; }
        [DataMember(Order = 4)] public string Email { get; set; }
    }

    [DataContract(Name = "InboxAttribute", Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public class InboxAttribute {
        [DataMember(Order = 0)] public string Id { get; set; }
        [DataMember(Order = 1)] public string Value { get; set; }
    }

    [DataContract(Name = "InstanceViewer", Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.DataContracts.Inbox")]
    public class InstanceViewer {
        /// <summary>
        /// Inboxes is the only member; a nil or missing element reads back as null, so a caller
        /// checks it before iterating.
        /// </summary>
        [DataMember(Order = 0)] public List<Inbox> Inboxes { get; set; }
    }

    /// <summary>Calls the service through the endpoint configured for contract "BPService.IBPService".</summary>
    public class BPServiceClient : ClientBase<IBPService> {
        /// <summary>
        /// Each wrapper hands the request to the channel and returns its reply, and a failed call
        /// throws to the caller. Nothing here closes the client, so the code that creates it closes
        /// or aborts it, as ClientProxyHelper does for its channels.
        /// </summary>
        public GetInboxResponse GetInbox(GetInboxRequest request) {
            return base.Channel.GetInbox(request);
        }

        public GetInboxAllResponse GetInboxAll(GetInboxAllRequest request) {
            return base.Channel.GetInboxAll(request);
        }
    }
}
