/*
 * Data contracts for the designer service's calls: a base class with change notification that
 * carries MethodName and can travel as InvokeRequest or InvokeResponse, plus a BPMN add request
 * that lists its subprocess definitions.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Deployer.BC.JalrevikPBRESI
{
    // Data contracts of the designer service (047 IPBRESI) that its client here sends and reads,
    // as 047 declares them (namespace of JALREVIK.BPMSuite.Designer.Services.QuaroRex).

    [DataContract(Name = "RequestResponseBase", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Designer.Services.QuaroRex")]
    [KnownType(typeof(InvokeRequest))]
    [KnownType(typeof(InvokeResponse))]
    [Serializable]
    public class RequestResponseBase : INotifyPropertyChanged
    {
        /// <summary>
        /// OptionalField lets binary deserialization of data without this field leave it null
        /// instead of failing.
        /// </summary>
        [OptionalField]
        private string MethodNameField;

        [DataMember]
        public string MethodName
        {
            get { return this.MethodNameField; }
            set
            {
                // This compares references, so an equal but distinct string is still stored and
                // raises the event; only the same instance, or null over null, is skipped.
                if (!object.ReferenceEquals(this.MethodNameField, value))
                {
                    this.MethodNameField = value;
                    this.RaisePropertyChanged("MethodName");
                }
            }
        }

        /// <summary>
        /// field: NonSerialized keeps the event's subscribers out of the binary serialized state;
        /// otherwise the delegate field and its targets would be serialized with the object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the handler to a local means a subscriber removed on another thread between
            // the null check and the call cannot leave it null.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// This class does not derive from RequestResponseBase, so it has no MethodName and no change
    /// notification.
    /// </summary>
    [DataContract(Name = "BusinessProcessBPMNAddRequest", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Designer.Services.QuaroRex")]
    [Serializable]
    public class BusinessProcessBPMNAddRequest
    {
        [DataMember] public int PngId { get; set; }
        [DataMember] public int VersionId { get; set; }
        [DataMember] public BusinessProcessBPMNDefinition[] SubProcesses { get; set; }
    }

    /// <summary>
    /// The class declares no members, so a caller learns nothing from the reply except that the
    /// call completed.
    /// </summary>
    [DataContract(Name = "BusinessProcessBPMNAddResponse", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Designer.Services.QuaroRex")]
    [Serializable]
    public class BusinessProcessBPMNAddResponse
    {
    }

    [DataContract(Name = "BusinessProcessBPMNDefinition", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Designer.Services.QuaroRex")]
    [Serializable]
    public class BusinessProcessBPMNDefinition
    {
        [DataMember] public string NetId { get; set; }
        [DataMember] public string ParentNetId { get; set; }
        [DataMember] public string PbpxDefinition { get; set; }
        [DataMember] public string PbpxDefinitionDiag { get; set; }
        [DataMember] public string StartLinks { get; set; }
        [DataMember] public string ProcessName { get; set; }
        [DataMember] public int LevelNet { get; set; }
    }
}
