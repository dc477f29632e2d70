namespace Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExpresionRegularBE", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE")]
    public partial class ExpresionRegularBE : Entity {
        
        private System.Nullable<int> mi_IdExpresionRegularField;
        
        private string msz_ExpresionField;
        
        private string msz_NombreField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> mi_IdExpresionRegular {
            get {
                return this.mi_IdExpresionRegularField;
            }
            set {
                if ((this.mi_IdExpresionRegularField.Equals(value) != true)) {
                    this.mi_IdExpresionRegularField = value;
                    this.RaisePropertyChanged("mi_IdExpresionRegular");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string msz_Expresion {
            get {
                return this.msz_ExpresionField;
            }
            set {
                if ((object.ReferenceEquals(this.msz_ExpresionField, value) != true)) {
                    this.msz_ExpresionField = value;
                    this.RaisePropertyChanged("msz_Expresion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string msz_Nombre {
            get {
                return this.msz_NombreField;
            }
            set {
                if ((object.ReferenceEquals(this.msz_NombreField, value) != true)) {
                    this.msz_NombreField = value;
                    this.RaisePropertyChanged("msz_Nombre");
                }
            }
        }
    }
}
