using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace DaltaLio.ValmeRo
{
    /// <summary>
    /// RequestResponseBase
    /// </summary>
    [DebuggerStepThrough()]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Serializable()]
    [DataContract(Name="RequestResponseBase", Namespace="http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Services.ValmeRo")]
    [KnownType(typeof(InvokeSimpleResponse))]
    [KnownType(typeof(InvokeSimpleRequest))]
    [KnownType(typeof(InvokeResponse))]
    [KnownType(typeof(InvokeRequest))]
    internal class RequestResponseBase: object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized()]
        private ExtensionDataObject extensionDataField;
        
        [OptionalField()]
        private PESIInvokeMethodName MethodNameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
       }
            set {
                this.extensionDataField = value;
         }
        }

        [DataMember()]
        internal PESIInvokeMethodName MethodName {
            get {
                return this.MethodNameField;
            }
            set {
                if ((this.MethodNameField.Equals(value) != true)) {
                    this.MethodNameField = value;
                    this.RaisePropertyChanged("MethodName");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
