// Client proxy of the BAM service (126 ServiceInterface.BAM.ServiceContracts.IBAMService), written from the service's own contract as a service
// reference would generate it (operations, message and data contracts with their wire names).
namespace Jalrevik.DG.BAMService {

    /// <summary>
    /// ConfigurationName must match the contract named by the client endpoint in configuration. The
    /// Namespace and Action strings must equal the service's, or calls are not dispatched.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/", ConfigurationName="BAMService.IBAMService")]
    public interface IBAMService {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBAMService/GetAllKpi", ReplyAction="http://tempuri.org/IBAMService/GetAllKpiResponse")]
        GetAllKpiResponse GetAllKpi(GetAllKpiRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBAMService/GetAllValuesKpi", ReplyAction="http://tempuri.org/IBAMService/GetAllValuesKpiResponse")]
        GetAllValuesKpiResponse GetAllValuesKpi(GetAllValuesKpiRequest request);

    }

    /// <summary>
    /// Wrapped: one GetAllKpiRequest element whose parts follow the Order numbers below.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllKpiRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllKpiRequest {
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
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllKpiResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllKpiResponse {
        /// <summary>
        /// Null when the reply has no KpiList element. An element with no children gives an empty
        /// array, so callers must handle both.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public KpiBasicDef[] KpiList;
    }

    /// <summary>
    /// Parts 0 to 5 are the same caller parts as GetAllKpiRequest. The KPI and the date window
    /// follow from Order 6 on.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllValuesKpiRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllValuesKpiRequest {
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
        public int KpiId;
        /// <summary>
        /// Typed KpiGraphicType, which carries no DataContract, so the member name is sent rather
        /// than the number.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public KpiGraphicType GraphicType;
        /// <summary>
        /// DateTime is written according to its Kind: Utc gets a Z, Local an offset, Unspecified
        /// neither. The same clock value can therefore reach the service as different instants.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=8)]
        public System.DateTime DateFrom;
        /// <summary>
        /// Serialized the same way as DateFrom. Nothing here checks that DateTo is later than
        /// DateFrom.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=9)]
        public System.DateTime DateTo;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=10)]
        public int CantidadMediciones;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllValuesKpiResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllValuesKpiResponse {
        /// <summary>
        /// Null when the reply carries no KpiValues element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public KpiValues KpiValues;
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="KpiBasicDef", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BAM.DataContracts")]
    public partial class KpiBasicDef {
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int KpiId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Name { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public KpiType Type { get; set; }
        /// <summary>
        /// Holds one Id, Name and Enabled triple per KpiGraphicType member. A new graphic type
        /// needs a new triple here, matching the service.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public KpiSelectedGraphics SelectedGraphics { get; set; }
        /// <summary>
        /// Null or empty when the service sends no ranges. An array with no children deserializes
        /// as empty, not null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public KpiValueRange[] ValueRanges { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public KpiSchedule Schedule { get; set; }
    }

    /// <summary>
    /// Without a DataContract, the serializer sends member names ("RealTime", "Historical",
    /// "Mobile"). The numbers never reach the wire, but renaming a member changes what is sent.
    /// </summary>
    public enum KpiGraphicType {
        RealTime = 0,
        Historical = 1,
        Mobile = 2,
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="KpiValues", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BAM.DataContracts")]
    public partial class KpiValues {
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int KpiId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Name { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public KpiValue[] Values { get; set; }
        /// <summary>
        /// Each KpiGraphic names its graphic type in Type, using the same member names as
        /// KpiGraphicType.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public KpiGraphic[] GraphicsSelected { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public KpiSchedule Schedule { get; set; }
    }

    /// <summary>
    /// The wire strings are the EnumMember Values. Any other value fails serialization.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="KpiType", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BAM.DataContracts")]
    public enum KpiType {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="Jalrevik")]
        Jalrevik = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value="External_Stored_Procedure")]
        External_Stored_Procedure = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value="External_Query")]
        External_Query = 2,
        [System.Runtime.Serialization.EnumMemberAttribute(Value="Web_Service")]
        Web_Service = 3,
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="KpiSelectedGraphics", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BAM.DataContracts")]
    public partial class KpiSelectedGraphics {
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string RealTimeId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string RealTimeName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool RealTimeEnabled { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string HistoricalId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string HistoricalName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool HistoricalEnabled { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public string MobileId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public string MobileName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public bool MobileEnabled { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="KpiValueRange", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BAM.DataContracts")]
    public partial class KpiValueRange {
        /// <summary>
        /// Min and Max are plain ints. Nothing here orders them or keeps the ranges of different
        /// KpiValueTypes from overlapping.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public KpiValueType Type { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int Min { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int Max { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="KpiSchedule", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BAM.DataContracts")]
    public partial class KpiSchedule {
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool Active { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public KpiIntervalType IntervalType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int Value { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="KpiValue", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BAM.DataContracts")]
    public partial class KpiValue {
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public System.DateTime ValueDate { get; set; }
        /// <summary>
        /// Result is a float, so it keeps about seven significant digits. For example, 1234567.8
        /// arrives as 1234567.75.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public float Result { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int ValueCount { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="KpiGraphic", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BAM.DataContracts")]
    public partial class KpiGraphic {
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string Id { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Name { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public KpiGraphicType Type { get; set; }
    }

    /// <summary>
    /// The wire strings are "Normal", "Alert" and "Critical". A value from the service outside
    /// these fails deserialization of the whole reply.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="KpiValueType", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BAM.DataContracts")]
    public enum KpiValueType {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="Normal")]
        Normal = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value="Alert")]
        Alert = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value="Critical")]
        Critical = 2,
    }

    /// <summary>
    /// Only these four interval strings are accepted. A cast value beyond Week cannot be
    /// serialized.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="KpiIntervalType", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.BAM.DataContracts")]
    public enum KpiIntervalType {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="Minute")]
        Minute = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value="Hour")]
        Hour = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value="Day")]
        Day = 2,
        [System.Runtime.Serialization.EnumMemberAttribute(Value="Week")]
        Week = 3,
    }

}
