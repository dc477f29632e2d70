/*
 * Defines the WCF message contracts (System.ServiceModel) for a business-process service. Each
 * request pairs with a response: inbox listing, counts and filters, process, profile and activity
 * documentation, activity and instance info, the instance viewer, transaction ids, trace text, the
 * tree view, instance lock and unlock, and fetching a package. Every request derives from
 * OrgUoProfRequestBase, AuthenticatedRequestBase or RequestBase, and every response from
 * ResponseBase. The inherited OrgId, UoId, ProfId, UsrId and LanguageId appear in the descriptions
 * but are declared in those base types. The only behaviour is the GetDescripcion text overrides
 * and the constructors that pre-create nested collections; the plain classes form the nested
 * payloads.
 */
using BusinessEntities.Common;
using ServiceInterface.Common.MessageContracts;
using ServiceInterface.BusinessProcess.DataContracts.ActivityInfo;
using ServiceInterface.BusinessProcess.DataContracts.Function;
using ServiceInterface.BusinessProcess.DataContracts.Inbox;
using System.Collections.Generic;
using System.ServiceModel;
using System;
using ServiceInterface.BusinessProcess.DataContracts.InstanceInfo;
using ServiceInterface.BusinessProcess.DataContracts.TreeView;
using ServiceInterface.BusinessProcess.DataContracts.InstancesViewerInfo;
using ServiceInterface.BusinessProcess.DataContracts;

namespace ServiceInterface.BusinessProcess.MessageContracts
{
    /// <summary>
    /// Paired with GetInboxFiltersResponse, which returns a list of InstanceFilter for the scope
    /// given by these ids plus the inherited organization, unit and profile fields.
    /// </summary>
    [MessageContract]
    public class GetInboxFiltersRequest : OrgUoProfRequestBase
    {
        /// <summary>
        /// Request types start their own body members at Order 10 and responses at 0. Order fixes a
        /// member's position in the serialized body, so client and service must be built from the
        /// same Order values.
        /// </summary>
        [MessageBodyMember(Order = 10)]
        public int PngId { get; set; }

        [MessageBodyMember(Order = 11)]
        public int VersionId { get; set; }

        [MessageBodyMember(Order = 12)]
        public int SubProId { get; set; }

        [MessageBodyMember(Order = 13)]
        public int ActId { get; set; }

        [MessageBodyMember(Order = 14)]
        public string InboxUsrId { get; set; }

        /// <summary>
        /// NodeKey shares Order 14 with InboxUsrId, so Order alone does not decide which of the two
        /// comes first in the body.
        /// </summary>
        [MessageBodyMember(Order = 14)]
        public string NodeKey { get; set; }


        /// <summary>
        /// string.Format fills placeholders by argument index, so InboxUsrId, declared before
        /// NodeKey, is printed last as {9}. A null string argument prints as empty text, not as
        /// null.
        /// </summary>
        public override string GetDescripcion()
        {
            return string.Format("PngId: {0} - VersionId: {1} - OrgId: {2} - UoID: {3} - PrfId: {4} - UsrId: {5} - SubProId: {6} - ActId: {7} - NodeKey: {8} - InboxUsrId: {9}", PngId, VersionId, OrgId, UoId, ProfId, UsrId, SubProId, ActId, NodeKey, InboxUsrId);
        }
    }

    [MessageContract]
    public class GetInboxFiltersResponse : ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public List<InstanceFilter> InstanceFilters { get; set; }

        public override string GetDescripcion()
        {
            return "GetInboxFiltersResponse";
        }
    }

    /// <summary>
    /// Unlike GetNewTrxIdResponse, which carries a long, this response carries an optional Guid.
    /// </summary>
    [MessageContract]
    public class GetNewTrxIdSecureResponse : ResponseBase
    {
        /// <summary>
        /// This is the only body member, so leaving out Order causes no tie.
        /// </summary>
        [MessageBodyMember]
        public Nullable<Guid> TrxId { get; set; }

        public override string GetDescripcion()
        {
            // When TrxId has no value, Nullable<Guid>.ToString() returns an empty string, so the
            // result is just "TrxId: " rather than an exception.
            return string.Format("TrxId: {0}", TrxId.ToString());
        }
    }

    /// <summary>
    /// Names the profile by the string pPrfId, while process and version are ints. The reply is
    /// GetProfileDocumentationResponse with a single Description string.
    /// </summary>
    [MessageContract]
    public class GetProfileDocumentationRequest : AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 10)]
        public int PngId { get; set; }

        [MessageBodyMember(Order = 11)]
        public int VersionId { get; set; }

        [MessageBodyMember(Order = 12)]
        public string pPrfId { get; set; }

        public override string GetDescripcion()
        {
            // LanguageId is not declared here; it comes from AuthenticatedRequestBase.
            return string.Format("PngId: {0} - VersionId: {1} - PrfId: {2} - LanguageId: {3}",
                PngId, VersionId, pPrfId, LanguageId);
        }
    }

    /// <summary>
    /// Same PngId and VersionId pair as the profile documentation request, without a profile id.
    /// </summary>
    [MessageContract]
    public class GetProcessDocumentationRequest : AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 10)]
        public int PngId { get; set; }

        [MessageBodyMember(Order = 11)]
        public int VersionId { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("PngId: {0} - VersionId: {1} - LanguageId: {2}",
                PngId, VersionId, LanguageId);
        }
    }

    /// <summary>
    /// Adds ActId to the process and version pair. The same three ids also make up
    /// GetActivityFiltersRequest and GetActivityInfoRequest.
    /// </summary>
    [MessageContract]
    public class GetActivityDocumentationRequest : AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 10)]
        public int PngId { get; set; }

        [MessageBodyMember(Order = 11)]
        public int VersionId { get; set; }

        [MessageBodyMember(Order = 12)]
        public int ActId { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("PngId: {0} - VersionId: {1} - ActId: {2} - LanguageId: {3}",
                PngId, VersionId, ActId, LanguageId);
        }
    }

    /// <summary>
    /// Each documentation response carries one Description string. Its GetDescripcion returns fixed
    /// text and never the Description content.
    /// </summary>
    [MessageContract]
    public class GetProfileDocumentationResponse : ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public string Description { get; set; }

        public override string GetDescripcion()
        {
            return "GetDescripcion ProfileDocumentation response";
        }

    }

    [MessageContract]
    public class GetProcessDocumentationResponse : ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public string Description { get; set; }

        public override string GetDescripcion()
        {
            return "GetDescripcion ProcessDocumentation response";
        }

    }

    [MessageContract]
    public class GetActivityDocumentationResponse : ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public string Description { get; set; }

        public override string GetDescripcion()
        {
            return "GetDescripcion ActivityDocumentation response";
        }

    }

    /// <summary>
    /// Same body as GetActivityInfoRequest, but the reply is the list of Attribute objects in
    /// GetActivityFiltersResponse.
    /// </summary>
    [MessageContract]
    public class GetActivityFiltersRequest : AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 10)]
        public int PngId { get; set; }

        [MessageBodyMember(Order = 11)]
        public int VersionId { get; set; }

        [MessageBodyMember(Order = 12)]
        public int ActId { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("PngId: {0} - VersionId: {1} - ActId: {2} - LanguageId: {3}",
                PngId, VersionId, ActId, LanguageId);
        }
    }

    [MessageContract]
    public class GetActivityFiltersResponse : ResponseBase
    {
        /// <summary>
        /// Attribute here resolves to the class declared below, not System.Attribute. Types in the
        /// enclosing namespace are found before types brought in by using directives.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public List<Attribute> Attributes { get; set; }

        public override string GetDescripcion()
        {
            return "GetDescripcion ActivityFilters response";
        }

    }

    /// <summary>
    /// One attribute of an activity: id, description, an integer data type code, an initial value
    /// as text, and a list of selectable values. It has no contract attributes, so its public
    /// property names form its serialized shape, and renaming one changes what goes over the wire.
    /// </summary>
    public class Attribute
    {
        public string AtrId { get; set; }

        public string Description { get; set; }

        public bool VisibleFilterInbox { get; set; }

        public int AtrDataType { get; set; }

        public string AtrInitialValue { get; set; }

        public List<BusinessProcessAtrSelectValue> AtrSelectValues { get; set; }
    }

    /// <summary>
    /// One option of an attribute's select list: a Value and its display Text, plus a SelfJoin
    /// string.
    /// </summary>
    public class BusinessProcessAtrSelectValue
    {
        public string Value { get; set; }

        public string Text { get; set; }

        public string SelfJoin { get; set; }
    }

    [MessageContract]
    public class GetActivityInfoRequest : AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 10)]
        public int PngId { get; set; }

        [MessageBodyMember(Order = 11)]
        public int VersionId { get; set; }

        [MessageBodyMember(Order = 12)]
        public int ActId { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("PngId: {0} - VersionId: {1} - ActId: {2} - LanguageId: {3}",
                PngId, VersionId, ActId, LanguageId);
        }
    }

    [MessageContract]
    public class GetActivityInfoResponse : ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public ActivityInfo Activity { get; set; }

        public override string GetDescripcion()
        {
            return "getdescripcion ActivityInfo response";
        }

    }

    /// <summary>
    /// A single FunctionId selects the function. The reply's Function property holds a
    /// DataContracts.Function.Function.
    /// </summary>
    [MessageContract]
    public class GetFunctionRequest : AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 10)]
        public int FunctionId { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("FunctionId: {0}", FunctionId);
        }
    }

    [MessageContract]
    public class GetFunctionResponse : ResponseBase
    {
        /// <summary>
        /// The qualified path names the Function type in the namespace also called Function, and
        /// the property keeps that same name.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public DataContracts.Function.Function Function { get; set; }

        public override string GetDescripcion()
        {
            return "getdescripcion function response";
        }

    }

    /// <summary>
    /// Compared with GetInboxRequest, this request has no SubProId, ActId, NodeKey,
    /// PaginateCurrentPage or InsId. It adds ModeSearch and UseHistorical, and the reply is an
    /// InstanceViewer rather than an Inbox.
    /// </summary>
    [MessageContract]
    public class GetInboxAllRequest : OrgUoProfRequestBase
    {
        [MessageBodyMember(Order = 10)]
        public int PngId { get; set; }

        [MessageBodyMember(Order = 11)]
        public int VersionId { get; set; }

        [MessageBodyMember(Order = 12)]
        public List<InstanceFilter> InstanceFilters { get; set; }

        [MessageBodyMember(Order = 13)]
        public bool OverrideExistingFilters { get; set; }

        [MessageBodyMember(Order = 14)]
        public int PaginateRowsByPage { get; set; }

        [MessageBodyMember(Order = 15)]
        public string InsWhere { get; set; }

        [MessageBodyMember(Order = 16)]
        public int InsOrder { get; set; }

        [MessageBodyMember(Order = 17)]
        public bool LastPage { get; set; }

        [MessageBodyMember(Order = 18)]
        public BPModeSearch ModeSearch { get; set; }

        [MessageBodyMember(Order = 19)]
        public bool UseHistorical { get; set; }

        [MessageBodyMember(Order = 20)]
        public int ISPAState { get; set; }


        /// <summary>
        /// The description holds only scope and identity; filters, paging, where text and search
        /// mode are left out.
        /// </summary>
        public override string GetDescripcion()
        {
            return string.Format("PngId: {0} - VersionId: {1} - OrgId: {2} - UoID: {3} - PrfId: {4} - UsrId: {5} - LanguageId: {6}", PngId, VersionId, OrgId, UoId, ProfId, UsrId, LanguageId);
        }
    }

    [MessageContract]
    public class GetInboxAllResponse : ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public InstanceViewer InstanceViewer { get; set; }

        public override string GetDescripcion()
        {
            return "GetInboxAllResponse";
        }
    }

    /// <summary>
    /// The reply, GetInboxCantResponse, returns the count as the int Cantidad.
    /// </summary>
    [MessageContract]
    public class GetInboxCantRequest : OrgUoProfRequestBase
    {
        [MessageBodyMember(Order = 10)]
        public int PngId { get; set; }

        [MessageBodyMember(Order = 11)]
        public int VersionId { get; set; }

        [MessageBodyMember(Order = 12)]
        public int SubProId { get; set; }

        [MessageBodyMember(Order = 13)]
        public int ActId { get; set; }

        [MessageBodyMember(Order = 14)]
        public List<InstanceFilter> InstanceFilters { get; set; }

        /// <summary>
        /// ISPADue and ISPADate are nullable, so they can be left unset. The int ids cannot; an
        /// unset int is sent as 0.
        /// </summary>
        [MessageBodyMember(Order = 15)]
        public int? ISPADue { get; set; }

        [MessageBodyMember(Order = 16)]
        public DateTime? ISPADate { get; set; }

        public override string GetDescripcion()
        {
            // Only process, version, activity and language are printed. SubProId, the filters and
            // both ISPA values are not.
            return string.Format("PngId: {0} - VersionId: {1} - ActId: {2} - LanguageId: {3}",
                PngId, VersionId, ActId, LanguageId);
        }
    }

    [MessageContract]
    public class GetInboxCantResponse : ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public int Cantidad { get; set; }

        public override string GetDescripcion()
        {
            return "GetDescripcion InboxCant response";
        }

    }

    /// <summary>
    /// The fullest inbox query. It carries the scope down to NodeKey, two filter lists, paging by
    /// rows per page and current page, an InsId, free text InsWhere with an int InsOrder, and flags
    /// for last page and ISPA state.
    /// </summary>
    [MessageContract]
    public class GetInboxRequest : OrgUoProfRequestBase
    {
        [MessageBodyMember(Order = 10)]
        public int PngId { get; set; }

        [MessageBodyMember(Order = 11)]
        public int VersionId { get; set; }

        [MessageBodyMember(Order = 12)]
        public int SubProId { get; set; }

        [MessageBodyMember(Order = 13)]
        public int ActId { get; set; }

        [MessageBodyMember(Order = 14)]
        public string NodeKey { get; set; }

        [MessageBodyMember(Order = 15)]
        public List<InstanceFilter> InstanceFilters { get; set; }

        [MessageBodyMember(Order = 16)]
        public bool OverrideExistingFilters { get; set; }

        [MessageBodyMember(Order = 17)]
        public int PaginateRowsByPage { get; set; }

        [MessageBodyMember(Order = 18)]
        public int PaginateCurrentPage { get; set; }

        [MessageBodyMember(Order = 19)]
        public int InsId { get; set; }

        [MessageBodyMember(Order = 20)]
        public string InsWhere { get; set; }

        [MessageBodyMember(Order = 21)]
        public int InsOrder { get; set; }

        [MessageBodyMember(Order = 22)]
        public bool LastPage { get; set; }

        [MessageBodyMember(Order = 23)]
        public int ISPAState { get; set; }

        /// <summary>
        /// Uses the same InstanceFilter type as InstanceFilters at Order 15, but is a separate list
        /// at Order 24.
        /// </summary>
        [MessageBodyMember(Order = 24)]
        public List<InstanceFilter> AdvancedFilters { get; set; }

        [MessageBodyMember(Order = 25)]
        public DateTime? ISPADate { get; set; }


        public override string GetDescripcion()
        {
            return string.Format("PngId: {0} - VersionId: {1} - OrgId: {2} - UoID: {3} - PrfId: {4} - UsrId: {5} - SubProId: {6} - ActId: {7} - NodeKey: {8} - LanguageId: {9}",
                PngId, VersionId, OrgId, UoId, ProfId, UsrId, SubProId, ActId, NodeKey, LanguageId);
        }
    }

    [MessageContract]
    public class GetInboxResponse : ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public Inbox Inbox { get; set; }

        public override string GetDescripcion()
        {
            return "GetInboxResponse";
        }
    }

    /// <summary>
    /// Its body members at Orders 10 to 17 match GetInboxRequest's first eight members name for
    /// name and type for type. The reply holds two long counts, InstancesCount and PagesCount.
    /// </summary>
    [MessageContract]
    public class GetInstanceCountRequest : OrgUoProfRequestBase
    {
        [MessageBodyMember(Order = 10)]
        public int PngId { get; set; }

        [MessageBodyMember(Order = 11)]
        public int VersionId { get; set; }

        [MessageBodyMember(Order = 12)]
        public int SubProId { get; set; }

        [MessageBodyMember(Order = 13)]
        public int ActId { get; set; }

        [MessageBodyMember(Order = 14)]
        public string NodeKey { get; set; }

        [MessageBodyMember(Order = 15)]
        public List<InstanceFilter> InstanceFilters { get; set; }

        [MessageBodyMember(Order = 16)]
        public bool OverrideExistingFilters { get; set; }

        [MessageBodyMember(Order = 17)]
        public int PaginateRowsByPage { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("PngId: {0} - VersionId: {1} - OrgId: {2} - UoID: {3} - PrfId: {4} - UsrId: {5} - SubProId: {6} - ActId: {7} - NodeKey: {8}",
                PngId, VersionId, OrgId, UoId, ProfId, UsrId, SubProId, ActId, NodeKey);
        }
    }

    [MessageContract]
    public class GetInstanceCountResponse : ResponseBase
    {
        /// <summary>
        /// Both counts are long, although the paging input PaginateRowsByPage is an int.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public long InstancesCount { get; set; }

        [MessageBodyMember(Order = 1)]
        public long PagesCount { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("InstancesCount: {0} - PagesCount: {1}", InstancesCount, PagesCount);
        }
    }

    /// <summary>
    /// Identifies an instance by InsId and ActId, with a CheckHistoric flag and a string ProfileId
    /// of its own.
    /// </summary>
    [MessageContract]
    public class GetInstanceInfoRequest : AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 10)]
        public int InsId { get; set; }

        [MessageBodyMember(Order = 11)]
        public int ActId { get; set; }

        [MessageBodyMember(Order = 12)]
        public bool CheckHistoric { get; set; }

        [MessageBodyMember(Order = 13)]
        public string ProfileId { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("InsId: {0} - ActId: {1} - CheckHistoric: {2} - LanguageId: {3} - ProfileId: {4}",
                InsId, ActId, CheckHistoric, LanguageId, ProfileId);
        }
    }

    [MessageContract]
    public class GetInstanceInfoResponse : ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public InstancesInfo Instances { get; set; }

        public override string GetDescripcion()
        {
            return "getdescripcion InstanceInfo response";
        }

    }

    [MessageContract]
    public class GetInstanceViewerRequest : AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 10)]
        public int PngId { get; set; }

        [MessageBodyMember(Order = 11)]
        public int VersionId { get; set; }

        [MessageBodyMember(Order = 12)]
        public List<InstanceFilter> AttributesParameters { get; set; }

        [MessageBodyMember(Order = 13)]
        public bool CheckHistoric { get; set; }

        public override string GetDescripcion()
        {
            // AttributesParameters is a List, so string.Format prints its ToString(), a type name
            // such as "System.Collections.Generic.List`1[...]", and not the filters themselves. A
            // null list prints as empty.
            return string.Format("PngId: {0} - VersionId: {1} - AttributesPerameters: {2} - CheckHistoric: {3} - LanguageId: {4} ", PngId, VersionId, AttributesParameters, CheckHistoric, LanguageId);
        }

    }

    [MessageContract]
    public class GetInstanceViewerResponse : ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public InstancesViewer ViewInstances { get; set; }

        public override string GetDescripcion()
        {
            return "getdescripcion InstancesViewer response";
        }
    }

    /// <summary>
    /// Every id here is a long, while the other requests use int for the same names.
    /// </summary>
    [MessageContract]
    public class GetNewTrxIdRequest : OrgUoProfRequestBase
    {
        [MessageBodyMember(Order = 10)]
        public long ActId { get; set; }

        [MessageBodyMember(Order = 11)]
        public long InsId { get; set; }

        [MessageBodyMember(Order = 12)]
        public long FunctionId { get; set; }

        [MessageBodyMember(Order = 13)]
        public long PkgId { get; set; }

        [MessageBodyMember(Order = 14)]
        public long PngId { get; set; }

        [MessageBodyMember(Order = 15)]
        public long SubProId { get; set; }

        [MessageBodyMember(Order = 16)]
        public long VersionId { get; set; }

        [MessageBodyMember(Order = 17)]
        public bool Blocked { get; set; }

        public override string GetDescripcion()
        {
            // The labels differ from the property names. PngId is shown as ProcessId, ProfId as
            // ProfileId, UoId as UOperationalId and OrgId as OrganizationId. The inherited OrgId
            // and UoId are slotted in as {4} and {5}, between PkgId and PngId.
            return string.Format("ActivityId: {0} - InstanceId: {1} - FunctionId: {2} - PackageId: {3} - OrganizationId: {4} - UOperationalId: {5} - ProcessId: {6} - VersionId: {7} - ProfileId: {8} - Blocked: {9}",
                ActId, InsId, FunctionId, PkgId, OrgId, UoId, PngId, VersionId, ProfId, Blocked);
        }
    }

    [MessageContract]
    public class GetNewTrxIdResponse : ResponseBase
    {
        /// <summary>
        /// A long TrxId, the same type that PackageGetOneRequest sends.
        /// </summary>
        [MessageBodyMember]
        public long TrxId { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("TrxId: {0}", TrxId.ToString());
        }
    }

    /// <summary>
    /// Narrows the trace to one instance inside a process, version, sub-process and activity.
    /// ApplyOrder and ShowAll are plain flags carried to the service.
    /// </summary>
    [MessageContract]
    public class GetTraceTextRequest : AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 10)]
        public int PngId { get; set; }

        [MessageBodyMember(Order = 11)]
        public int VersionId { get; set; }

        [MessageBodyMember(Order = 12)]
        public int SubProId { get; set; }

        [MessageBodyMember(Order = 13)]
        public int ActId { get; set; }

        [MessageBodyMember(Order = 14)]
        public int InsId { get; set; }

        [MessageBodyMember(Order = 15)]
        public bool ApplyOrder { get; set; }

        [MessageBodyMember(Order = 16)]
        public bool ShowAll { get; set; }

        public override string GetDescripcion()
        {
            // Only PngId, VersionId and InsId are printed; SubProId, ActId and both flags are
            // omitted.
            return string.Format("PngId: {0} - VersionId: {1} - InsId: {2}",
                PngId, VersionId, InsId);
        }

    }

    [MessageContract]
    public class GetTraceTextResponse : ResponseBase
    {
        /// <summary>
        /// A new response starts with an empty Activities list, so callers can Add without a null
        /// check. The public setter can still replace it with null.
        /// </summary>
        public GetTraceTextResponse()
        {
            Activities = new List<ActivityTrace>();
        }

        [MessageBodyMember(Order = 0)]
        public List<ActivityTrace> Activities { get; set; }

        public override string GetDescripcion()
        {
            return "GetTraceTextResponse";
        }
    }

    /// <summary>
    /// One activity's entry in the trace, holding its PropertiesTrace and the list of InstanceTrace
    /// records. The nesting runs GetTraceTextResponse, then ActivityTrace, then PropertiesTrace
    /// with WorkDays, and InstanceTrace with UsrPropertiesTrace and AttributeTrace.
    /// </summary>
    public class ActivityTrace
    {
        public ActivityTrace()
        {
            // Both nested members are created up front, so Properties.WorkDays and Instances are
            // usable on a new object without null checks.
            Properties = new PropertiesTrace();
            Instances = new List<InstanceTrace>();
        }

        public PropertiesTrace Properties { get; set; }

        public List<InstanceTrace> Instances { get; set; }

    }

    public class PropertiesTrace
    {
        public PropertiesTrace()
        {
            WorkDays = new List<WorkDay>();
        }

        public int SubProId { get; set; }

        public int ActId { get; set; }

        public string ActDescription { get; set; }

        /// <summary>
        /// Due, DueLog, LockLog, DueTime and UnitDueTime are held as text; no parsing or unit
        /// conversion happens in these types.
        /// </summary>
        public string Due { get; set; }

        public string DueLog { get; set; }

        public string LockLog { get; set; }

        public string DueTime { get; set; }

        public string UnitDueTime { get; set; }

        public List<WorkDay> WorkDays { get; set; }

    }

    /// <summary>
    /// A single recorded action on an instance: an int Action code, its Date, the user, and the
    /// attribute values logged. It has its own SubProId and ActId, separate from those in
    /// PropertiesTrace.
    /// </summary>
    public class InstanceTrace
    {
        public InstanceTrace()
        {
            // Pre-creating UsrProperties and AtrLogs lets a new record be filled by setting fields
            // and adding entries directly.
            UsrProperties = new UsrPropertiesTrace();
            AtrLogs = new List<AttributeTrace>();
        }

        public int Action { get; set; }

        public DateTime Date { get; set; }

        public int SubProId { get; set; }

        public int ActId { get; set; }

        public UsrPropertiesTrace UsrProperties { get; set; }

        public List<AttributeTrace> AtrLogs { get; set; }
    }

    public class UsrPropertiesTrace
    {
        public string UsrId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Gender { get; set; }

        public string EMail { get; set; }

    }

    public class AttributeTrace
    {
        /// <summary>
        /// An attribute id with its logged value, both kept as strings whatever the attribute's
        /// type.
        /// </summary>
        public string AtrId { get; set; }

        public string AtrValue { get; set; }

    }

    public class WorkDay
    {
        /// <summary>
        /// WeekPosition is an int position within the week. The start and end of the working time
        /// are strings, not TimeSpan values.
        /// </summary>
        public int WeekPosition { get; set; }

        public string StartWorkTime { get; set; }

        public string EndWorkTime { get; set; }
    }

    /// <summary>
    /// Declares no body members of its own; everything it sends comes from OrgUoProfRequestBase.
    /// </summary>
    [MessageContract]
    public class GetTreeViewRequest : OrgUoProfRequestBase
    {
        public override string GetDescripcion()
        {
            return string.Format("OrgId: {0} - UoID: {1} - ProfId: {2} - LanguageId: {3}",
                OrgId, UoId, ProfId, LanguageId);
        }
    }

    [MessageContract]
    public class GetTreeViewResponse : ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public TreeView TreeView { get; set; }

        public override string GetDescripcion()
        {
            return "getdescripcion treeview response";
        }
    }

    [MessageContract]
    public class InstanceLockUnLockRequest : OrgUoProfRequestBase
    {
        /// <summary>
        /// Lock is a bool flag carried with the UsrLock and LockAdditionalData strings. The
        /// instance is located by the full path PngId, VersionId, SubProId, ActId and InsId at
        /// Orders 12 to 16.
        /// </summary>
        [MessageBodyMember(Order = 10)]
        public bool Lock { get; set; }

        [MessageBodyMember(Order = 11)]
        public string UsrLock { get; set; }

        [MessageBodyMember(Order = 12)]
        public int PngId { get; set; }

        [MessageBodyMember(Order = 13)]
        public int VersionId { get; set; }

        [MessageBodyMember(Order = 14)]
        public int SubProId { get; set; }

        [MessageBodyMember(Order = 15)]
        public int ActId { get; set; }

        [MessageBodyMember(Order = 16)]
        public int InsId { get; set; }

        [MessageBodyMember(Order = 17)]
        public string LockAdditionalData { get; set; }

        public override string GetDescripcion()
        {
            // The Lock flag, UsrLock and the process path are not part of the description; only
            // the scope and InsId are.
            return string.Format("OrgId: {0} - UoID: {1} - ProfId: {2} - InsId: {3}",
                OrgId, UoId, ProfId, InsId);
        }
    }

    [MessageContract]
    public class InstanceLockUnLockResponse : ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public string dummy { get; set; }

        public override string GetDescripcion()
        {
            return "InstanceLockUnLockResponse";
        }
    }

    /// <summary>
    /// Derives from RequestBase rather than one of the authenticated bases. Its only body member
    /// sits at Order 0, not 10.
    /// </summary>
    [MessageContract]
    public class PackageGetOneRequest : RequestBase
    {
        [MessageBodyMember(Order = 0)]
        public long TrxId { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("PackageGetOneRequest - TrxId: {0}", TrxId);
        }
    }

    [MessageContract]
    public class PackageGetOneResponse : ResponseBase
    {
        /// <summary>
        /// The single body member holds one Package object.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public Package Package { get; set; }

        public override string GetDescripcion()
        {
            return "PackageGetOne response";
        }
    }
}
