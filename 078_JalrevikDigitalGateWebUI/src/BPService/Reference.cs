/*
 * Declares the data-contract enums and the service contract that a client uses to call a
 * business-process service through WCF. The four enums travel inside request and response
 * messages. The IBPService interface lists ten operations, and each one takes one request message
 * object and returns one response message object. Serialization depends on each contract's Name
 * and Namespace, and on each member's name, matching what the service expects, so none of them can
 * be renamed on one side only.
 */
namespace Jalrevik.DigitalGate.Web.UI.BPService {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <summary>
    /// A bare EnumMemberAttribute writes the member's name to the message, not its number, so
    /// Decimal travels as the text Decimal. The explicit int values matter only inside this
    /// process.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="InstanceConvertType", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess" +
        ".DataContracts.Inbox")]
    public enum InstanceConvertType : int {
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Numeric = 0,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Decimal = 1,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        String = 2,
    }

    /// <summary>
    /// MenuItemType sits in the TreeView contract namespace, unlike the Inbox namespace of the
    /// other enums. The namespace is part of the type's identity on the wire, so changing it would
    /// stop the service from matching this type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="MenuItemType", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess" +
        ".DataContracts.TreeView")]
    public enum MenuItemType : int {
        
        /// <summary>
        /// Initial_Activity keeps its underscore, because the member name is the serialized value.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Initial_Activity = 0,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Activity = 1,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        MenuItem = 2,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        AppNet = 3,
    }

    /// <summary>
    /// Values jump from 0 to 2, so no member has the number 1. Casting 1 to BPModeSearch gives an
    /// unnamed value, and the serializer rejects enum values that lack an EnumMemberAttribute, so
    /// sending it would fail.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="BPModeSearch", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BusinessProcess.Da" +
        "taContracts.Inbox")]
    public enum BPModeSearch : int {
        
        /// <summary>
        /// NoAplica is the zero value, so a BPModeSearch field that is never set holds NoAplica.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        NoAplica = 0,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        VistaFiltro = 2,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        BuscarEnPerfiles = 3,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        BuscarEnProcesoDeNegocio = 4,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        JalrevikParaHoy = 5,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        JalrevikParaHoyExtendido = 6,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        FullSearch = 7,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        FullSearchOnlyHistoric = 8,
    }

    /// <summary>
    /// Operators are serialized by their names as written, so HigherOrEqual travels as that text,
    /// and the service must use the same spellings.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="InstanceEvalOperatorType", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.Busin" +
        "essProcess.DataContracts.Inbox")]
    public enum InstanceEvalOperatorType : int {
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Equal = 0,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Major = 1,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Minor = 2,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        HigherOrEqual = 3,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        LessOrEqual = 4,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Unlike = 5,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Like = 6,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        LikeRight = 7,
        
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        LikeLeft = 8,
        
        /// <summary>
        /// In is the highest value, 9. Any operator added after it needs its own
        /// EnumMemberAttribute, or it cannot be serialized.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        In = 9,
    }

    /// <summary>
    /// An endpoint entry in the application's configuration must give the contract name
    /// BPService.IBPService for a client of this interface to find its binding and address.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(ConfigurationName="BPService.IBPService")]
    public interface IBPService {
        
        /// <summary>
        /// The Action string labels the outgoing request, and ReplyAction labels the reply the
        /// client expects. Both must match the service's contract, or the call is not dispatched.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetTreeView", ReplyAction="http://tempuri.org/IBPService/GetTreeViewResponse")]
        GetTreeViewResponse GetTreeView(GetTreeViewRequest request);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetFunction", ReplyAction="http://tempuri.org/IBPService/GetFunctionResponse")]
        GetFunctionResponse GetFunction(GetFunctionRequest request);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetActivityInfo", ReplyAction="http://tempuri.org/IBPService/GetActivityInfoResponse")]
        GetActivityInfoResponse GetActivityInfo(GetActivityInfoRequest request);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetInstanceInfo", ReplyAction="http://tempuri.org/IBPService/GetInstanceInfoResponse")]
        GetInstanceInfoResponse GetInstanceInfo(GetInstanceInfoRequest request);
        
        /// <summary>
        /// Input and output are wrapped in message objects, so adding a parameter means changing
        /// GetNewTrxIdRequest, not this signature.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetNewTrxId", ReplyAction="http://tempuri.org/IBPService/GetNewTrxIdResponse")]
        GetNewTrxIdResponse GetNewTrxId(GetNewTrxIdRequest request);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetInbox", ReplyAction="http://tempuri.org/IBPService/GetInboxResponse")]
        GetInboxResponse GetInbox(GetInboxRequest request);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetInboxAll", ReplyAction="http://tempuri.org/IBPService/GetInboxAllResponse")]
        GetInboxAllResponse GetInboxAll(GetInboxAllRequest request);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetInstanceViewer", ReplyAction="http://tempuri.org/IBPService/GetInstanceViewerResponse")]
        GetInstanceViewerResponse GetInstanceViewer(GetInstanceViewerRequest request);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/GetInstanceCount", ReplyAction="http://tempuri.org/IBPService/GetInstanceCountResponse")]
        GetInstanceCountResponse GetInstanceCount(GetInstanceCountRequest request);
        
        /// <summary>
        /// A method added to this interface becomes part of the contract only if it carries its own
        /// OperationContractAttribute.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBPService/PackageGetOne", ReplyAction="http://tempuri.org/IBPService/PackageGetOneResponse")]
        PackageGetOneResponse PackageGetOne(PackageGetOneRequest request);
    }
}
