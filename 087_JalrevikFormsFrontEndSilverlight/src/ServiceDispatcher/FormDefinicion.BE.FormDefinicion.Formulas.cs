namespace Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FormulaControles", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefin" +
        "icion.Formulas")]
    public partial class FormulaControles : Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.Formula {
        
        private System.Guid ControlA_KeyField;
        
        private System.Guid ControlB_KeyField;
        
        private Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.TipoDeOperador OperadorField;
        
        private System.Guid SeccionA_KeyField;
        
        private System.Guid SeccionB_KeyField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ControlA_Key {
            get {
                return this.ControlA_KeyField;
            }
            set {
                if ((this.ControlA_KeyField.Equals(value) != true)) {
                    this.ControlA_KeyField = value;
                    this.RaisePropertyChanged("ControlA_Key");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ControlB_Key {
            get {
                return this.ControlB_KeyField;
            }
            set {
                if ((this.ControlB_KeyField.Equals(value) != true)) {
                    this.ControlB_KeyField = value;
                    this.RaisePropertyChanged("ControlB_Key");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.TipoDeOperador Operador {
            get {
                return this.OperadorField;
            }
            set {
                if ((this.OperadorField.Equals(value) != true)) {
                    this.OperadorField = value;
                    this.RaisePropertyChanged("Operador");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid SeccionA_Key {
            get {
                return this.SeccionA_KeyField;
            }
            set {
                if ((this.SeccionA_KeyField.Equals(value) != true)) {
                    this.SeccionA_KeyField = value;
                    this.RaisePropertyChanged("SeccionA_Key");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid SeccionB_Key {
            get {
                return this.SeccionB_KeyField;
            }
            set {
                if ((this.SeccionB_KeyField.Equals(value) != true)) {
                    this.SeccionB_KeyField = value;
                    this.RaisePropertyChanged("SeccionB_Key");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FormulaValorFijo", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefin" +
        "icion.Formulas")]
    public partial class FormulaValorFijo : Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.Formula {
        
        private System.Guid ControlA_KeyField;
        
        private Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.TipoDeOperador OperadorField;
        
        private System.Guid SeccionA_KeyField;
        
        private decimal ValorField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ControlA_Key {
            get {
                return this.ControlA_KeyField;
            }
            set {
                if ((this.ControlA_KeyField.Equals(value) != true)) {
                    this.ControlA_KeyField = value;
                    this.RaisePropertyChanged("ControlA_Key");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.TipoDeOperador Operador {
            get {
                return this.OperadorField;
            }
            set {
                if ((this.OperadorField.Equals(value) != true)) {
                    this.OperadorField = value;
                    this.RaisePropertyChanged("Operador");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid SeccionA_Key {
            get {
                return this.SeccionA_KeyField;
            }
            set {
                if ((this.SeccionA_KeyField.Equals(value) != true)) {
                    this.SeccionA_KeyField = value;
                    this.RaisePropertyChanged("SeccionA_Key");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Valor {
            get {
                return this.ValorField;
            }
            set {
                if ((this.ValorField.Equals(value) != true)) {
                    this.ValorField = value;
                    this.RaisePropertyChanged("Valor");
                }
            }
        }
    }
}
