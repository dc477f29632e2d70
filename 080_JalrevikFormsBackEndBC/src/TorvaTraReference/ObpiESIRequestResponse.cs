using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using Jalrevik.Forms.BackEnd.BusinessEntities;

namespace Jalrevik.Forms.BackEnd.BC.TorvaTraReference
{
    [DataContract(Name = "InvokeRequest", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Services.ValmeRo")]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough]
    [Serializable]
    public class InvokeRequest : RequestResponseBase
    {

        [OptionalField()]
        private JalrevikCQ BodyField;

        [DataMember]
        public JalrevikCQ Body
        {
            get
            {
                return this.BodyField;
            }
            set
            {
                if ((object.ReferenceEquals(this.BodyField, value) != true))
                {
                    this.BodyField = value;
                    this.RaisePropertyChanged("Body");
                }
            }
        }
    }

    [DataContract(Name = "InvokeSimpleResponse", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Services.ValmeRo")]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough]
    [Serializable]
    public class InvokeSimpleResponse : RequestResponseBase
    {

        [OptionalField()]
        private string ResultField;

        [OptionalField()]
        private string ResultTypeField;

        [DataMember]
        public string Result
        {
            get
            {
                return this.ResultField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ResultField, value) != true))
                {
                    this.ResultField = value;
                    this.RaisePropertyChanged("Result");
                }
            }
        }

        [DataMember]
        public string ResultType
        {
            get
            {
                return this.ResultTypeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ResultTypeField, value) != true))
                {
                    this.ResultTypeField = value;
                    this.RaisePropertyChanged("ResultType");
                }
            }
        }
    }

    [DataContract(Name = "InvokeResponse", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Services.ValmeRo")]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough]
    [Serializable]
    public class InvokeResponse : RequestResponseBase
    {

        [OptionalField()]
        private JalrevikCQ BodyField;

        [DataMember]
        public JalrevikCQ Body
        {
            get
            {
                return this.BodyField;
            }
            set
            {
                if ((object.ReferenceEquals(this.BodyField, value) != true))
                {
                    this.BodyField = value;
                    this.RaisePropertyChanged("Body");
                }
            }
        }
    }

    [DataContract(Name = "InvokeSimpleRequest", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Services.ValmeRo")]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough]
    [Serializable]
    public class InvokeSimpleRequest : RequestResponseBase
    {

        [OptionalField()]
        private string ParamListField;

        [DataMember]
        public string ParamList
        {
            get
            {
                return this.ParamListField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ParamListField, value) != true))
                {
                    this.ParamListField = value;
                    this.RaisePropertyChanged("ParamList");
                }
            }
        }
    }
}
