namespace Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher {
    using System;
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProyectoBE", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE")]
    public partial class ProyectoBE : Entity {
        
        private System.Nullable<bool> mb_EsAppField;
        
        private System.Nullable<System.DateTime> mdt_FechaFinField;
        
        private System.Nullable<System.DateTime> mdt_FechaFinEstimadaField;
        
        private System.Nullable<System.DateTime> mdt_FechaInicioField;
        
        private System.Nullable<int> mi_IdProyectoField;
        
        private string msz_EstadoField;
        
        private string msz_NombreField;
        
        private string msz_ResponsableField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> mb_EsApp {
            get {
                return this.mb_EsAppField;
            }
            set {
                if ((this.mb_EsAppField.Equals(value) != true)) {
                    this.mb_EsAppField = value;
                    this.RaisePropertyChanged("mb_EsApp");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<System.DateTime> mdt_FechaFin {
            get {
                return this.mdt_FechaFinField;
            }
            set {
                if ((this.mdt_FechaFinField.Equals(value) != true)) {
                    this.mdt_FechaFinField = value;
                    this.RaisePropertyChanged("mdt_FechaFin");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<System.DateTime> mdt_FechaFinEstimada {
            get {
                return this.mdt_FechaFinEstimadaField;
            }
            set {
                if ((this.mdt_FechaFinEstimadaField.Equals(value) != true)) {
                    this.mdt_FechaFinEstimadaField = value;
                    this.RaisePropertyChanged("mdt_FechaFinEstimada");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<System.DateTime> mdt_FechaInicio {
            get {
                return this.mdt_FechaInicioField;
            }
            set {
                if ((this.mdt_FechaInicioField.Equals(value) != true)) {
                    this.mdt_FechaInicioField = value;
                    this.RaisePropertyChanged("mdt_FechaInicio");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> mi_IdProyecto {
            get {
                return this.mi_IdProyectoField;
            }
            set {
                if ((this.mi_IdProyectoField.Equals(value) != true)) {
                    this.mi_IdProyectoField = value;
                    this.RaisePropertyChanged("mi_IdProyecto");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string msz_Estado {
            get {
                return this.msz_EstadoField;
            }
            set {
                if ((object.ReferenceEquals(this.msz_EstadoField, value) != true)) {
                    this.msz_EstadoField = value;
                    this.RaisePropertyChanged("msz_Estado");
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
        public string msz_Responsable {
            get {
                return this.msz_ResponsableField;
            }
            set {
                if ((object.ReferenceEquals(this.msz_ResponsableField, value) != true)) {
                    this.msz_ResponsableField = value;
                    this.RaisePropertyChanged("msz_Responsable");
                }
            }
        }
    }
}
