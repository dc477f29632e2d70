namespace Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FormularioBE", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE")]
    public partial class FormularioBE : Entity {
        
        private System.Nullable<bool> mb_FinalizadoField;
        
        private System.Nullable<int> mi_IdFormularioField;
        
        private string msz_DefinicionField;
        
        private string msz_NombreField;
        
        private string msz_TituloField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> mb_Finalizado {
            get {
                return this.mb_FinalizadoField;
            }
            set {
                if ((this.mb_FinalizadoField.Equals(value) != true)) {
                    this.mb_FinalizadoField = value;
                    this.RaisePropertyChanged("mb_Finalizado");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> mi_IdFormulario {
            get {
                return this.mi_IdFormularioField;
            }
            set {
                if ((this.mi_IdFormularioField.Equals(value) != true)) {
                    this.mi_IdFormularioField = value;
                    this.RaisePropertyChanged("mi_IdFormulario");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string msz_Definicion {
            get {
                return this.msz_DefinicionField;
            }
            set {
                if ((object.ReferenceEquals(this.msz_DefinicionField, value) != true)) {
                    this.msz_DefinicionField = value;
                    this.RaisePropertyChanged("msz_Definicion");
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string msz_Titulo {
            get {
                return this.msz_TituloField;
            }
            set {
                if ((object.ReferenceEquals(this.msz_TituloField, value) != true)) {
                    this.msz_TituloField = value;
                    this.RaisePropertyChanged("msz_Titulo");
                }
            }
        }
    }
}
