namespace Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher {
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ActividadBE", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE")]
    public partial class ActividadBE : Entity {
        
        private System.Collections.ObjectModel.ObservableCollection<string> AtributosConErrork__BackingFieldField;
        
        private System.Nullable<bool> mi_Estadok__BackingFieldField;
        
        private System.Nullable<int> mi_IdActividadField;
        
        private System.Nullable<int> mi_IdActividadJalrevikField;
        
        private System.Nullable<int> mi_IdFormularioField;
        
        private System.Nullable<int> mi_IdProcesoField;
        
        private string msz_DescripcionActividadJalrevikField;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<AtributosConError>k__BackingField", IsRequired=true)]
        public System.Collections.ObjectModel.ObservableCollection<string> AtributosConErrork__BackingField {
            get {
                return this.AtributosConErrork__BackingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.AtributosConErrork__BackingFieldField, value) != true)) {
                    this.AtributosConErrork__BackingFieldField = value;
                    this.RaisePropertyChanged("AtributosConErrork__BackingField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<mi_Estado>k__BackingField", IsRequired=true)]
        public System.Nullable<bool> mi_Estadok__BackingField {
            get {
                return this.mi_Estadok__BackingFieldField;
            }
            set {
                if ((this.mi_Estadok__BackingFieldField.Equals(value) != true)) {
                    this.mi_Estadok__BackingFieldField = value;
                    this.RaisePropertyChanged("mi_Estadok__BackingField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> mi_IdActividad {
            get {
                return this.mi_IdActividadField;
            }
            set {
                if ((this.mi_IdActividadField.Equals(value) != true)) {
                    this.mi_IdActividadField = value;
                    this.RaisePropertyChanged("mi_IdActividad");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> mi_IdActividadJalrevik {
            get {
                return this.mi_IdActividadJalrevikField;
            }
            set {
                if ((this.mi_IdActividadJalrevikField.Equals(value) != true)) {
                    this.mi_IdActividadJalrevikField = value;
                    this.RaisePropertyChanged("mi_IdActividadJalrevik");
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
        public System.Nullable<int> mi_IdProceso {
            get {
                return this.mi_IdProcesoField;
            }
            set {
                if ((this.mi_IdProcesoField.Equals(value) != true)) {
                    this.mi_IdProcesoField = value;
                    this.RaisePropertyChanged("mi_IdProceso");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string msz_DescripcionActividadJalrevik {
            get {
                return this.msz_DescripcionActividadJalrevikField;
            }
            set {
                if ((object.ReferenceEquals(this.msz_DescripcionActividadJalrevikField, value) != true)) {
                    this.msz_DescripcionActividadJalrevikField = value;
                    this.RaisePropertyChanged("msz_DescripcionActividadJalrevik");
                }
            }
        }
    }
}
