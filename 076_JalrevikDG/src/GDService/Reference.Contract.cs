// Client proxy of the GeneralDomain service (129 ServiceInterface.GeneralDomain.ServiceContracts.IGDService: the contract and the types that Reference.cs lacks), written from the service's own contract as a service
// reference would generate it (operations, message and data contracts with their wire names).
namespace Jalrevik.DG.GDService {

    /// <summary>
    /// This is the contract the ClientProxyHelper channels are built on. ConfigurationName must
    /// equal the contract name given in the client endpoint configuration, or WCF cannot find the
    /// endpoint.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/", ConfigurationName="GDService.IGDService")]
    public interface IGDService {
        /// <summary>
        /// Returns the session token that every later operation takes, plus the user's defaults.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGDService/Login", ReplyAction="http://tempuri.org/IGDService/LoginResponse")]
        LoginResponse Login(LoginRequest request);

        /// <summary>
        /// Takes the same LoginRequest and returns the same LoginResponse as Login; only the Action
        /// header tells the service which operation is meant.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGDService/LoginWindowsSecurityWithLanguage", ReplyAction="http://tempuri.org/IGDService/LoginWindowsSecurityWithLanguageResponse")]
        LoginResponse LoginWindowsSecurityWithLanguage(LoginRequest request);

        /// <summary>
        /// Answers with a three-level tree: organizations, their operational units, and the
        /// profiles of each unit.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGDService/GetOrgUoProf", ReplyAction="http://tempuri.org/IGDService/GetOrgUoProfResponse")]
        GetOrgUoProfResponse GetOrgUoProf(GetOrgUoProfRequest request);

        /// <summary>
        /// The three AddProp operations each answer with one string, AddPropValue or
        /// DefaultAddPropValue.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGDService/AddPropPrfGetOne", ReplyAction="http://tempuri.org/IGDService/AddPropPrfGetOneResponse")]
        AddPropPrfGetOneResponse AddPropPrfGetOne(AddPropPrfGetOneRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGDService/AddPropDefGetOne", ReplyAction="http://tempuri.org/IGDService/AddPropDefGetOneResponse")]
        AddPropDefGetOneResponse AddPropDefGetOne(AddPropDefGetOneRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGDService/AddPropUsrGetOne", ReplyAction="http://tempuri.org/IGDService/AddPropUsrGetOneResponse")]
        AddPropUsrGetOneResponse AddPropUsrGetOne(AddPropUsrGetOneRequest request);

        /// <summary>
        /// Answers with one string, RightDefaultValue.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGDService/RightDefGetOne", ReplyAction="http://tempuri.org/IGDService/RightDefGetOneResponse")]
        RightDefGetOneResponse RightDefGetOne(RightDefGetOneRequest request);

        /// <summary>
        /// AccountController calls this right after Login; the User it returns carries the picture
        /// bytes that become HasPicture.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGDService/UsrGetOneUser", ReplyAction="http://tempuri.org/IGDService/UsrGetOneUserResponse")]
        UsrGetOneUserResponse UsrGetOneUser(UsrGetOneUserRequest request);

        /// <summary>
        /// The reply body is empty, so success shows only as the absence of a fault.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGDService/UsrChangePassword", ReplyAction="http://tempuri.org/IGDService/UsrChangePasswordResponse")]
        UsrChangePasswordResponse UsrChangePassword(UsrChangePasswordRequest request);

    }

    /// <summary>
    /// A wrapped message: the public fields become child elements of a LoginRequest element, in the
    /// sequence their Order values give.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="LoginRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class LoginRequest {
        /// <summary>
        /// With Order 0 the password element comes before the user id on the wire.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string UsrPwd;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
    }

    /// <summary>
    /// SessionToken is read first and User second; AccountController uses both.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="LoginResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class LoginResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        /// <summary>
        /// Only the User's DefaultLanguage.LanguageId is read by AccountController; the other
        /// defaults travel along unused there.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public UserInfo User;
    }

    /// <summary>
    /// Session token, user and language select the data; PngId and VersionId narrow it further.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetOrgUoProfRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetOrgUoProfRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        /// <summary>
        /// Nullable, so a request may carry no value for PngId or VersionId.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public System.Nullable<int> PngId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public System.Nullable<int> VersionId;
    }

    /// <summary>
    /// The whole tree arrives as one OrgUoProf body member.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetOrgUoProfResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetOrgUoProfResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public OrgUoProf OrgUoProf;
    }

    /// <summary>
    /// One string body member; it stays null if the reply holds no value.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddPropPrfGetOneResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class AddPropPrfGetOneResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string AddPropValue;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="AddPropDefGetOneResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class AddPropDefGetOneResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string DefaultAddPropValue;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="AddPropUsrGetOneResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class AddPropUsrGetOneResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string AddPropValue;
    }

    /// <summary>
    /// One string, the default value of the right asked for.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="RightDefGetOneResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class RightDefGetOneResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string RightDefaultValue;
    }

    /// <summary>
    /// Wraps one User data contract.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="UsrGetOneUserResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UsrGetOneUserResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public User User;
    }

    /// <summary>
    /// No body members at all.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="UsrChangePasswordResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UsrChangePasswordResponse {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="UserInfo", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.GeneralDomain.DataContracts")]
    public partial class UserInfo {
        /// <summary>
        /// These members have no Order, so DataContractSerializer sorts them by name:
        /// DefaultLanguage, DefaultOperationalUnit, DefaultOrganization, DefaultProfile.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Profile DefaultProfile { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OperationalUnit DefaultOperationalUnit { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Organization DefaultOrganization { get; set; }
        /// <summary>
        /// AccountController dereferences this without a null check, so the reply must include it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Language DefaultLanguage { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OrgUoProf", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.GeneralDomain.DataContracts.OrgUoProf")]
    public partial class OrgUoProf {
        /// <summary>
        /// The top level of the tree; each element pairs an Organization with its units.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public OrganizationUo[] Organizations { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="User", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.GeneralDomain.DataContracts")]
    public partial class User {
        /// <summary>
        /// These members have no Order and are sorted by ordinal name on the wire. For example,
        /// UsrDate, UsrDateUtc and UsrDefinition come first, and UsrPicContentType, UsrPicture and
        /// UsrPwd come last.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UsrId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UsrPwd { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UsrFirstName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UsrLastName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UsrGender { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UsrEMail { get; set; }
        /// <summary>
        /// A byte array is sent as base64 text; null or empty means no picture for HasPicture.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] UsrPicture { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UsrPicContentType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] UsrDefinition { get; set; }
        /// <summary>
        /// The DateTime members are not nullable, so a missing element leaves default(DateTime)
        /// after reading.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime UsrDate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime UsrDateUtc { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime UsrLastUpdate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime UsrLastUpdateUtc { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Profile", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.GeneralDomain.DataContracts")]
    public partial class Profile {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OperationalUnit", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.GeneralDomain.DataContracts")]
    public partial class OperationalUnit {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Organization", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.GeneralDomain.DataContracts")]
    public partial class Organization {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Language", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.GeneralDomain.DataContracts")]
    public partial class Language {
        /// <summary>
        /// The language id string, such as "Spanish" or "English", that CultureHelper maps to a
        /// culture.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string LanguageId { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OrganizationUo", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.GeneralDomain.DataContracts.OrgUoProf")]
    public partial class OrganizationUo {
        /// <summary>
        /// The organization of this branch, as the same Organization type that UserInfo uses.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public Organization Organization { get; set; }
        /// <summary>
        /// Each unit of the organization, together with its own profile list.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public OperationalUnitProf[] OperationalUnits { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="OperationalUnitProf", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.GeneralDomain.DataContracts.OrgUoProf")]
    public partial class OperationalUnitProf {
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public OperationalUnit OperationalUnit { get; set; }
        /// <summary>
        /// Description of the organization and unit pair, separate from the unit's own Description.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string OrgUoDescription { get; set; }
        /// <summary>
        /// The profiles available in this unit.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public Prof[] Profiles { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Prof", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.GeneralDomain.DataContracts.OrgUoProf")]
    public partial class Prof {
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public Profile Profile { get; set; }
        /// <summary>
        /// Marks which profile is the default within its unit.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool Default { get; set; }
    }

}
