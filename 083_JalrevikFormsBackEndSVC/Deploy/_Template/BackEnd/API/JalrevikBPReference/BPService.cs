// Client contract of the BusinessProcess service (127 IBPService) the forms' API calls, with the wire names of its
// service reference (as 076's BPService reference has them).
namespace JalrevikForms.WebApplication.BackEnd.API.JalrevikBPReference
{
    /// <summary>
    /// ConfigurationName is the contract name that a client endpoint in configuration must use.
    /// Namespace is the base of the action URIs and wrapper elements, so changing either breaks the
    /// match with the service.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://tempuri.org/", ConfigurationName = "JalrevikBPReference.IBPService")]
    public interface IBPService
    {
        /// <summary>
        /// The request goes out with exactly this Action header, and the reply is expected with
        /// ReplyAction. The operation returns the whole response message, so callers read its TrxId
        /// member.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IBPService/GetNewTrxIdSecure", ReplyAction = "http://tempuri.org/IBPService/GetNewTrxIdSecureResponse")]
        GetNewTrxIdSecureResponse GetNewTrxIdSecure(GetNewTrxIdRequest request);
    }

    /// <summary>
    /// IsWrapped makes the body a single GetNewTrxIdRequest element in the tempuri namespace,
    /// holding the members below as child elements.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetNewTrxIdRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetNewTrxIdRequest
    {
        /// <summary>
        /// Order sets each element's position in the wrapper, from 0 to 13 here, and the XML must
        /// keep that sequence to match the service's contract, so members must not be reordered or
        /// renumbered.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public string SessionToken;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public string UsrId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public string LanguageId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public string OrgId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 4)]
        public string UoId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 5)]
        public string ProfId;
        /// <summary>
        /// The members from here on are non-nullable longs, and Blocked is a bool, so an unset
        /// field is still sent, as 0 or false.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 6)]
        public long ActId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 7)]
        public long InsId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 8)]
        public long FunctionId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 9)]
        public long PkgId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 10)]
        public long PngId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 11)]
        public long SubProId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 12)]
        public long VersionId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 13)]
        public bool Blocked;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetNewTrxIdSecureResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetNewTrxIdSecureResponse
    {
        /// <summary>
        /// TrxId is a nullable Guid, so callers check HasValue before using it.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public System.Nullable<System.Guid> TrxId;
    }
}
