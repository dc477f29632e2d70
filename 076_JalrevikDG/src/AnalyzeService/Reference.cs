// Client proxy of the Analyze service (125 ServiceInterface.Analyze.ServiceContracts.IAnalyzeService), written from the service's own contract as a service
// reference would generate it (operations, message and data contracts with their wire names).
namespace Jalrevik.DG.AnalyzeService {

    /// <summary>
    /// ConfigurationName is what the client endpoint's contract attribute in configuration must
    /// name. The Namespace and every Action string must equal the service's own, or the service
    /// does not dispatch the call.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/", ConfigurationName="AnalyzeService.IAnalyzeService")]
    public interface IAnalyzeService {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAnalyzeService/JobGetPath", ReplyAction="http://tempuri.org/IAnalyzeService/JobGetPathResponse")]
        JobGetResponse JobGetPath(JobGetRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAnalyzeService/CatalogsTreeViewGet", ReplyAction="http://tempuri.org/IAnalyzeService/CatalogsTreeViewGetResponse")]
        CatalogsTreeViewGetResponse CatalogsTreeViewGet(CatalogsTreeViewGetRequest request);

    }

    /// <summary>
    /// Wrapped: the body is one JobGetRequest element in the tempuri namespace, holding the parts
    /// below.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="JobGetRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class JobGetRequest {
        /// <summary>
        /// Order, not declaration order, sets where each part sits in the body, and the service
        /// reads the parts in that sequence. Renumbering a part moves it on the wire.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public int JobId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string LanguageId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public JobTypes JobType;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public string OrgId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public string UoId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public string ProfId;
    }

    /// <summary>
    /// A part the reply does not carry keeps its default: null for Path, 0 for State and Value,
    /// DateTime.MinValue for LastUpdated.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="JobGetResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class JobGetResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.DateTime LastUpdated;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string Path;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public int State;
        /// <summary>
        /// Value is a float, about seven significant digits. For example, 16777217 comes back as
        /// 16777216.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public float Value;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CatalogsTreeViewGetRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class CatalogsTreeViewGetRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public CatalogTypes CatalogType;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string LanguageId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string OrgId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public string UoId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public string ProfId;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="CatalogsTreeViewGetResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class CatalogsTreeViewGetResponse {
        /// <summary>
        /// Null when the reply has no Catalogs element. An element with no children gives an empty
        /// array instead.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public Catalog[] Catalogs;
    }

    /// <summary>
    /// With EnumMember the wire carries the Value string, not the number. A value with no member,
    /// such as (JobTypes)5, fails to serialize, and a string the service sends that matches no
    /// member fails to deserialize.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="JobTypes", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.Analyze.DataContracts")]
    public enum JobTypes {
        /// <summary>
        /// The Value must match the service's string character for character, spelling included.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value="ANALIZE")]
        ANALIZE = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value="SENSOR")]
        SENSOR = 1,
    }

    /// <summary>
    /// Same wire strings as JobTypes, but a separate type. A cast between the two maps by number,
    /// so SENSOR stays SENSOR only while both keep the value 1.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="CatalogTypes", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.Analyze.DataContracts")]
    public enum CatalogTypes {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="ANALIZE")]
        ANALIZE = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value="SENSOR")]
        SENSOR = 1,
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Catalog", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.Analyze.DataContracts")]
    public partial class Catalog {
        /// <summary>
        /// Data members are written in Order sequence. Element names and the contract namespace
        /// decide which ones the client reads back.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int CatId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Description { get; set; }
        /// <summary>
        /// MenuItem nests itself through MenuItems, so the tree has no fixed depth. Code walking it
        /// must stop on null arrays.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public MenuItem[] MenuItems { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MenuItem", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.Analyze.DataContracts")]
    public partial class MenuItem {
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string Key { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Description { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string OrgId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string UoId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string PrfId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public MenuTypes MenuType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public MenuItem[] MenuItems { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public JobCatalog[] JobsCatalog { get; set; }
    }

    /// <summary>
    /// The wire strings are "MenuJob" and "MenuItem". This MenuItem member is unrelated to the
    /// MenuItem class.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="MenuTypes", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.Analyze.DataContracts")]
    public enum MenuTypes {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="MenuJob")]
        MenuJob = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value="MenuItem")]
        MenuItem = 1,
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="JobCatalog", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.Analyze.DataContracts")]
    public partial class JobCatalog {
        /// <summary>
        /// Order starts at 1 here. Only relative order counts, so JobCatalogId is still written
        /// first.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int JobCatalogId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string Description { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public int JobId { get; set; }
    }

}
