// The rest of the PESI (ValmeRo engine) service reference whose request/response classes are in
// ObpiESIRequestResponse.cs and client in PESIClient.cs: the contract, its base message and enums,
// written after the same service's proxy in 113 (DaltaLio.ValmeRo).
namespace Jalrevik.Forms.BackEnd.BC.TorvaTraReference
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    /// <summary>
    /// ConfigurationName is the contract name that an endpoint in the configuration must declare
    /// for a client of this interface to find it.
    /// </summary>
    [ServiceContract(ConfigurationName = "TorvaTraReference.IPESI")]
    public interface IPESI
    {
        /// <summary>
        /// InvokeESB passes the request as a plain string and returns the reply as a string; the
        /// message types below take no part in it.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/IPESI/InvokeESB", ReplyAction = "http://tempuri.org/IPESI/InvokeESBResponse")]
        string InvokeESB(string request);

        /// <summary>
        /// Invoke takes and returns the base type, and the KnownType list on that type is what lets
        /// the concrete request and response classes travel through this signature.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/IPESI/Invoke", ReplyAction = "http://tempuri.org/IPESI/InvokeResponse")]
        RequestResponseBase Invoke(RequestResponseBase request);
    }

    /// <summary>
    /// Without a KnownType entry, a derived instance sent through Invoke fails to serialize and a
    /// received derived element can't be read, so each new message class needs its own entry here.
    /// </summary>
    [DataContract(Name = "RequestResponseBase", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Services.ValmeRo")]
    [KnownType(typeof(InvokeSimpleResponse))]
    [KnownType(typeof(InvokeSimpleRequest))]
    [KnownType(typeof(InvokeResponse))]
    [KnownType(typeof(InvokeRequest))]
    [Serializable]
    public class RequestResponseBase : IExtensibleDataObject, INotifyPropertyChanged
    {
        /// <summary>
        /// ExtensionData keeps elements this class doesn't declare, so they survive a read and
        /// write round trip through DataContractSerializer; the field is kept out of binary
        /// serialization.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;

        /// <summary>
        /// OptionalField lets binary deserialization accept a stream without this field, which
        /// leaves it at 0 (ActivityEnd).
        /// </summary>
        [OptionalField]
        private PESIInvokeMethodName MethodNameField;

        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
        }

        [DataMember]
        public PESIInvokeMethodName MethodName
        {
            get { return this.MethodNameField; }
            set
            {
                // The event fires only on a change. On a new object MethodName is already
                // ActivityEnd, so setting ActivityEnd raises nothing, while setting PackageGetOne
                // raises the event once.
                if (!this.MethodNameField.Equals(value))
                {
                    this.MethodNameField = value;
                    this.RaisePropertyChanged("MethodName");
                }
            }
        }

        /// <summary>
        /// The field: target keeps event subscribers out of the binary serialization of the
        /// message.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call can't cause a null reference.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// With EnumMember each value travels as its name, not its number, so renaming a member breaks
    /// the exchange while renumbering leaves the wire unchanged.
    /// </summary>
    [DataContract(Name = "PESI.InvokeMethodName", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Services.ValmeRo.Services")]
    public enum PESIInvokeMethodName
    {
        [EnumMember] ActivityEnd = 0,
        [EnumMember] AttributeGetValue = 1,
        [EnumMember] AttributeGetValueEx = 2,
        [EnumMember] AttributeGetContentType = 3,
        [EnumMember] AttributeSetValue = 4,
        [EnumMember] AttributeSetValueEx = 5,
        [EnumMember] InstanceDelOne = 6,
        [EnumMember] InstanceLockUnlock = 7,
        [EnumMember] PackageDelOne = 8,
        [EnumMember] PackageGetOne = 9,
    }

    /// <summary>
    /// A data contract copy of System.Messaging's priority enum, declared under that namespace's
    /// contract namespace so that the service's values map to it by name.
    /// </summary>
    [DataContract(Name = "MessagePriority", Namespace = "http://schemas.datacontract.org/2004/07/System.Messaging")]
    public enum MessagePriority : int
    {
        [EnumMember] Lowest = 0,
        [EnumMember] VeryLow = 1,
        [EnumMember] Low = 2,
        [EnumMember] Normal = 3,
        [EnumMember] AboveNormal = 4,
        [EnumMember] High = 5,
        [EnumMember] VeryHigh = 6,
        [EnumMember] Highest = 7,
    }
}

namespace Jalrevik.Forms.BackEnd.BusinessEntities
{
    using System;
    using System.Runtime.Serialization;
    using Jalrevik.Forms.BackEnd.BC.TorvaTraReference;

    /// <summary>
    /// Client copy of the engine's queued transaction envelope (054 JalrevikCQ), as the PESI
    /// InvokeRequest/InvokeResponse carry it.
    /// </summary>
    [DataContract(Name = "JalrevikCQ", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Services.BPService.Entities")]
    [Serializable]
    public class JalrevikCQ
    {
        /// <summary>
        /// No member sets an Order, so DataContractSerializer writes each class's members in
        /// alphabetical order (Guid, PcqAttachmentsDocuments, PcqDate, through TrxIdExt), not in
        /// declaration order.
        /// </summary>
        [DataMember] public int TrxId { get; set; }
        [DataMember] public string Guid { get; set; }
        [DataMember] public string PcqType { get; set; }
        [DataMember] public DateTime PcqDate { get; set; }
        [DataMember] public Definition PcqDefinition { get; set; }
        [DataMember] public MessagePriority PcqPriority { get; set; }
        [DataMember] public bool PcqAttachmentsDocuments { get; set; }
        [DataMember] public int TrxIdExt { get; set; }

        /// <summary>
        /// Nested classes get dotted contract names, here JalrevikCQ.Definition, and the service's
        /// names must match them for the definition to be read.
        /// </summary>
        [DataContract(Name = "JalrevikCQ.Definition", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Services.BPService.Entities")]
        [Serializable]
        public class Definition
        {
            [DataMember] public int PngInsId { get; set; }
            [DataMember] public int PngId { get; set; }
            [DataMember] public int SubProId { get; set; }
            [DataMember] public int ActId { get; set; }
            [DataMember] public int InsId { get; set; }
            [DataMember] public string InsIdOrigin { get; set; }
            [DataMember] public string UsrId { get; set; }
            [DataMember] public Attribute[] Attributes { get; set; }
            [DataMember] public int TrxIdExt { get; set; }

            [DataContract(Name = "JalrevikCQ.Definition.Attribute", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Services.BPService.Entities")]
            [Serializable]
            public class Attribute
            {
                [DataMember] public string AtrId { get; set; }
                [DataMember] public string AtrValue { get; set; }
                /// <summary>
                /// ExtendedValue carries binary content together with its content type; the
                /// serializer writes the byte array base64-encoded.
                /// </summary>
                [DataMember] public ExtendedValue AtrExtendedValue { get; set; }

                [DataContract(Name = "JalrevikCQ.Definition.Attribute.ExtendedValue", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Services.BPService.Entities")]
                [Serializable]
                public class ExtendedValue
                {
                    [DataMember] public string ContentType { get; set; }
                    [DataMember] public byte[] Data { get; set; }
                }
            }
        }
    }
}
