namespace Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Grilla", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefin" +
        "icion")]
    public partial class Grilla : Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.Control {
        
        private string AtrIdField;
        
        private string CampoKeyField;
        
        private System.Collections.ObjectModel.ObservableCollection<Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.CampoMostrarGrilla> CamposMostrarEnGrillaField;
        
        private string DestTableCampoKeyField;
        
        private string DestTableNameField;
        
        private int IdTablaField;
        
        private System.Collections.ObjectModel.ObservableCollection<Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.Seccion> SeccionesField;
        
        private string TablaField;
        
        private bool TablaDestinoAltasField;
        
        private bool TablaDestinoBajasField;
        
        private bool TablaDestinoModificacionesField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string AtrId {
            get {
                return this.AtrIdField;
            }
            set {
                if ((object.ReferenceEquals(this.AtrIdField, value) != true)) {
                    this.AtrIdField = value;
                    this.RaisePropertyChanged("AtrId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string CampoKey {
            get {
                return this.CampoKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.CampoKeyField, value) != true)) {
                    this.CampoKeyField = value;
                    this.RaisePropertyChanged("CampoKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Collections.ObjectModel.ObservableCollection<Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.CampoMostrarGrilla> CamposMostrarEnGrilla {
            get {
                return this.CamposMostrarEnGrillaField;
            }
            set {
                if ((object.ReferenceEquals(this.CamposMostrarEnGrillaField, value) != true)) {
                    this.CamposMostrarEnGrillaField = value;
                    this.RaisePropertyChanged("CamposMostrarEnGrilla");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string DestTableCampoKey {
            get {
                return this.DestTableCampoKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.DestTableCampoKeyField, value) != true)) {
                    this.DestTableCampoKeyField = value;
                    this.RaisePropertyChanged("DestTableCampoKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string DestTableName {
            get {
                return this.DestTableNameField;
            }
            set {
                if ((object.ReferenceEquals(this.DestTableNameField, value) != true)) {
                    this.DestTableNameField = value;
                    this.RaisePropertyChanged("DestTableName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int IdTabla {
            get {
                return this.IdTablaField;
            }
            set {
                if ((this.IdTablaField.Equals(value) != true)) {
                    this.IdTablaField = value;
                    this.RaisePropertyChanged("IdTabla");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Collections.ObjectModel.ObservableCollection<Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.Seccion> Secciones {
            get {
                return this.SeccionesField;
            }
            set {
                if ((object.ReferenceEquals(this.SeccionesField, value) != true)) {
                    this.SeccionesField = value;
                    this.RaisePropertyChanged("Secciones");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Tabla {
            get {
                return this.TablaField;
            }
            set {
                if ((object.ReferenceEquals(this.TablaField, value) != true)) {
                    this.TablaField = value;
                    this.RaisePropertyChanged("Tabla");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool TablaDestinoAltas {
            get {
                return this.TablaDestinoAltasField;
            }
            set {
                if ((this.TablaDestinoAltasField.Equals(value) != true)) {
                    this.TablaDestinoAltasField = value;
                    this.RaisePropertyChanged("TablaDestinoAltas");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool TablaDestinoBajas {
            get {
                return this.TablaDestinoBajasField;
            }
            set {
                if ((this.TablaDestinoBajasField.Equals(value) != true)) {
                    this.TablaDestinoBajasField = value;
                    this.RaisePropertyChanged("TablaDestinoBajas");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool TablaDestinoModificaciones {
            get {
                return this.TablaDestinoModificacionesField;
            }
            set {
                if ((this.TablaDestinoModificacionesField.Equals(value) != true)) {
                    this.TablaDestinoModificacionesField = value;
                    this.RaisePropertyChanged("TablaDestinoModificaciones");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ComboMultiSelect", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefin" +
        "icion")]
    public partial class ComboMultiSelect : Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.Control {
        
        private Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ConfiguracionCombo ConfiguracionListaField;
        
        private string DescripcionField;
        
        private Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.DestinoDeDatos DestinoDatosField;
        
        private Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.TipoOrdenamiento OrdenamientoField;
        
        private bool RequeridoField;
        
        private bool SoloLecturaField;
        
        private Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.TipoLista TipoDeListaField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.ConfiguracionCombo ConfiguracionLista {
            get {
                return this.ConfiguracionListaField;
            }
            set {
                if ((object.ReferenceEquals(this.ConfiguracionListaField, value) != true)) {
                    this.ConfiguracionListaField = value;
                    this.RaisePropertyChanged("ConfiguracionLista");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Descripcion {
            get {
                return this.DescripcionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescripcionField, value) != true)) {
                    this.DescripcionField = value;
                    this.RaisePropertyChanged("Descripcion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.DestinoDeDatos DestinoDatos {
            get {
                return this.DestinoDatosField;
            }
            set {
                if ((object.ReferenceEquals(this.DestinoDatosField, value) != true)) {
                    this.DestinoDatosField = value;
                    this.RaisePropertyChanged("DestinoDatos");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.TipoOrdenamiento Ordenamiento {
            get {
                return this.OrdenamientoField;
            }
            set {
                if ((this.OrdenamientoField.Equals(value) != true)) {
                    this.OrdenamientoField = value;
                    this.RaisePropertyChanged("Ordenamiento");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool Requerido {
            get {
                return this.RequeridoField;
            }
            set {
                if ((this.RequeridoField.Equals(value) != true)) {
                    this.RequeridoField = value;
                    this.RaisePropertyChanged("Requerido");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool SoloLectura {
            get {
                return this.SoloLecturaField;
            }
            set {
                if ((this.SoloLecturaField.Equals(value) != true)) {
                    this.SoloLecturaField = value;
                    this.RaisePropertyChanged("SoloLectura");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.TipoLista TipoDeLista {
            get {
                return this.TipoDeListaField;
            }
            set {
                if ((this.TipoDeListaField.Equals(value) != true)) {
                    this.TipoDeListaField = value;
                    this.RaisePropertyChanged("TipoDeLista");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CheckBox", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefin" +
        "icion")]
    public partial class CheckBox : Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.Control {
        
        private string DescripcionField;
        
        private bool RequeridoField;
        
        private bool SoloLecturaField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Descripcion {
            get {
                return this.DescripcionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescripcionField, value) != true)) {
                    this.DescripcionField = value;
                    this.RaisePropertyChanged("Descripcion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool Requerido {
            get {
                return this.RequeridoField;
            }
            set {
                if ((this.RequeridoField.Equals(value) != true)) {
                    this.RequeridoField = value;
                    this.RaisePropertyChanged("Requerido");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool SoloLectura {
            get {
                return this.SoloLecturaField;
            }
            set {
                if ((this.SoloLecturaField.Equals(value) != true)) {
                    this.SoloLecturaField = value;
                    this.RaisePropertyChanged("SoloLectura");
                }
            }
        }
    }
}
