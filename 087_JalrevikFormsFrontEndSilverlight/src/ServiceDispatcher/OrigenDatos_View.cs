namespace Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrigenDeDatosBE", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE")]
    public partial class OrigenDeDatosBE : Entity {
        
        private System.Nullable<bool> mb_UsaSeguridadIntegradaField;
        
        private System.Nullable<int> mi_IdOrigenDeDatosField;
        
        private System.Nullable<int> mi_IdProyectoField;
        
        private string msz_NombreBaseDeDatosField;
        
        private string msz_ObservacionesField;
        
        private string msz_PasswordField;
        
        private string msz_ServidorField;
        
        private string msz_UsuarioField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> mb_UsaSeguridadIntegrada {
            get {
                return this.mb_UsaSeguridadIntegradaField;
            }
            set {
                if ((this.mb_UsaSeguridadIntegradaField.Equals(value) != true)) {
                    this.mb_UsaSeguridadIntegradaField = value;
                    this.RaisePropertyChanged("mb_UsaSeguridadIntegrada");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> mi_IdOrigenDeDatos {
            get {
                return this.mi_IdOrigenDeDatosField;
            }
            set {
                if ((this.mi_IdOrigenDeDatosField.Equals(value) != true)) {
                    this.mi_IdOrigenDeDatosField = value;
                    this.RaisePropertyChanged("mi_IdOrigenDeDatos");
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
        public string msz_NombreBaseDeDatos {
            get {
                return this.msz_NombreBaseDeDatosField;
            }
            set {
                if ((object.ReferenceEquals(this.msz_NombreBaseDeDatosField, value) != true)) {
                    this.msz_NombreBaseDeDatosField = value;
                    this.RaisePropertyChanged("msz_NombreBaseDeDatos");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string msz_Observaciones {
            get {
                return this.msz_ObservacionesField;
            }
            set {
                if ((object.ReferenceEquals(this.msz_ObservacionesField, value) != true)) {
                    this.msz_ObservacionesField = value;
                    this.RaisePropertyChanged("msz_Observaciones");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string msz_Password {
            get {
                return this.msz_PasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.msz_PasswordField, value) != true)) {
                    this.msz_PasswordField = value;
                    this.RaisePropertyChanged("msz_Password");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string msz_Servidor {
            get {
                return this.msz_ServidorField;
            }
            set {
                if ((object.ReferenceEquals(this.msz_ServidorField, value) != true)) {
                    this.msz_ServidorField = value;
                    this.RaisePropertyChanged("msz_Servidor");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string msz_Usuario {
            get {
                return this.msz_UsuarioField;
            }
            set {
                if ((object.ReferenceEquals(this.msz_UsuarioField, value) != true)) {
                    this.msz_UsuarioField = value;
                    this.RaisePropertyChanged("msz_Usuario");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrigenDeDatosTablaBE", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE")]
    public partial class OrigenDeDatosTablaBE : Entity {
        
        private System.Nullable<int> mi_IdOrigenDeDatosField;
        
        private System.Nullable<int> mi_IdOrigenDeDatosTablaField;
        
        private string msz_NombreTablaField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> mi_IdOrigenDeDatos {
            get {
                return this.mi_IdOrigenDeDatosField;
            }
            set {
                if ((this.mi_IdOrigenDeDatosField.Equals(value) != true)) {
                    this.mi_IdOrigenDeDatosField = value;
                    this.RaisePropertyChanged("mi_IdOrigenDeDatos");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> mi_IdOrigenDeDatosTabla {
            get {
                return this.mi_IdOrigenDeDatosTablaField;
            }
            set {
                if ((this.mi_IdOrigenDeDatosTablaField.Equals(value) != true)) {
                    this.mi_IdOrigenDeDatosTablaField = value;
                    this.RaisePropertyChanged("mi_IdOrigenDeDatosTabla");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string msz_NombreTabla {
            get {
                return this.msz_NombreTablaField;
            }
            set {
                if ((object.ReferenceEquals(this.msz_NombreTablaField, value) != true)) {
                    this.msz_NombreTablaField = value;
                    this.RaisePropertyChanged("msz_NombreTabla");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrigenDeDatosTablaVistaBE", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE")]
    public partial class OrigenDeDatosTablaVistaBE : Entity {
        
        private System.Nullable<OrigenDeDatosTipoEnum> m_OrigenDeDatosTipoField;
        
        private System.Nullable<int> mi_IdOrigenDeDatosField;
        
        private System.Nullable<int> mi_IdOrigenDeDatosTablaVistaField;
        
        private string msz_NombreField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<OrigenDeDatosTipoEnum> m_OrigenDeDatosTipo {
            get {
                return this.m_OrigenDeDatosTipoField;
            }
            set {
                if ((this.m_OrigenDeDatosTipoField.Equals(value) != true)) {
                    this.m_OrigenDeDatosTipoField = value;
                    this.RaisePropertyChanged("m_OrigenDeDatosTipo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> mi_IdOrigenDeDatos {
            get {
                return this.mi_IdOrigenDeDatosField;
            }
            set {
                if ((this.mi_IdOrigenDeDatosField.Equals(value) != true)) {
                    this.mi_IdOrigenDeDatosField = value;
                    this.RaisePropertyChanged("mi_IdOrigenDeDatos");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> mi_IdOrigenDeDatosTablaVista {
            get {
                return this.mi_IdOrigenDeDatosTablaVistaField;
            }
            set {
                if ((this.mi_IdOrigenDeDatosTablaVistaField.Equals(value) != true)) {
                    this.mi_IdOrigenDeDatosTablaVistaField = value;
                    this.RaisePropertyChanged("mi_IdOrigenDeDatosTablaVista");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AtributoBE", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE")]
    public partial class AtributoBE : Entity {
        
        private System.Nullable<bool> mb_EsClavePrimariaField;
        
        private System.Nullable<bool> mb_IdentidadField;
        
        private System.Nullable<bool> mb_PermiteNuloField;
        
        private System.Nullable<int> mi_IdAtributoField;
        
        private System.Nullable<int> mi_IdAtributoRelacionadoField;
        
        private System.Nullable<int> mi_IdOrigenDeDatosTablaField;
        
        private System.Nullable<int> mi_IdOrigenDeDatosVistaField;
        
        private System.Nullable<int> mi_IdProcesoField;
        
        private string msz_DefaultValueField;
        
        private string msz_NombreField;
        
        private string msz_TipoAtributoField;
        
        private string msz_TipoDeDatoField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> mb_EsClavePrimaria {
            get {
                return this.mb_EsClavePrimariaField;
            }
            set {
                if ((this.mb_EsClavePrimariaField.Equals(value) != true)) {
                    this.mb_EsClavePrimariaField = value;
                    this.RaisePropertyChanged("mb_EsClavePrimaria");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> mb_Identidad {
            get {
                return this.mb_IdentidadField;
            }
            set {
                if ((this.mb_IdentidadField.Equals(value) != true)) {
                    this.mb_IdentidadField = value;
                    this.RaisePropertyChanged("mb_Identidad");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> mb_PermiteNulo {
            get {
                return this.mb_PermiteNuloField;
            }
            set {
                if ((this.mb_PermiteNuloField.Equals(value) != true)) {
                    this.mb_PermiteNuloField = value;
                    this.RaisePropertyChanged("mb_PermiteNulo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> mi_IdAtributo {
            get {
                return this.mi_IdAtributoField;
            }
            set {
                if ((this.mi_IdAtributoField.Equals(value) != true)) {
                    this.mi_IdAtributoField = value;
                    this.RaisePropertyChanged("mi_IdAtributo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> mi_IdAtributoRelacionado {
            get {
                return this.mi_IdAtributoRelacionadoField;
            }
            set {
                if ((this.mi_IdAtributoRelacionadoField.Equals(value) != true)) {
                    this.mi_IdAtributoRelacionadoField = value;
                    this.RaisePropertyChanged("mi_IdAtributoRelacionado");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> mi_IdOrigenDeDatosTabla {
            get {
                return this.mi_IdOrigenDeDatosTablaField;
            }
            set {
                if ((this.mi_IdOrigenDeDatosTablaField.Equals(value) != true)) {
                    this.mi_IdOrigenDeDatosTablaField = value;
                    this.RaisePropertyChanged("mi_IdOrigenDeDatosTabla");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> mi_IdOrigenDeDatosVista {
            get {
                return this.mi_IdOrigenDeDatosVistaField;
            }
            set {
                if ((this.mi_IdOrigenDeDatosVistaField.Equals(value) != true)) {
                    this.mi_IdOrigenDeDatosVistaField = value;
                    this.RaisePropertyChanged("mi_IdOrigenDeDatosVista");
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
        public string msz_DefaultValue {
            get {
                return this.msz_DefaultValueField;
            }
            set {
                if ((object.ReferenceEquals(this.msz_DefaultValueField, value) != true)) {
                    this.msz_DefaultValueField = value;
                    this.RaisePropertyChanged("msz_DefaultValue");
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
        public string msz_TipoAtributo {
            get {
                return this.msz_TipoAtributoField;
            }
            set {
                if ((object.ReferenceEquals(this.msz_TipoAtributoField, value) != true)) {
                    this.msz_TipoAtributoField = value;
                    this.RaisePropertyChanged("msz_TipoAtributo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string msz_TipoDeDato {
            get {
                return this.msz_TipoDeDatoField;
            }
            set {
                if ((object.ReferenceEquals(this.msz_TipoDeDatoField, value) != true)) {
                    this.msz_TipoDeDatoField = value;
                    this.RaisePropertyChanged("msz_TipoDeDato");
                }
            }
        }
    }
}
