#pragma warning disable 1591

namespace Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TextBox", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefinicion")]
    public class TextBox : Control {
        
        private string DescripcionField;
        
        private Formula FormulaField;
        
        private int MaxLengthField;
        
        private bool MultiLineaField;
        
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
        public Formula Formula {
            get {
                return this.FormulaField;
            }
            set {
                if ((object.ReferenceEquals(this.FormulaField, value) != true)) {
                    this.FormulaField = value;
                    this.RaisePropertyChanged("Formula");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int MaxLength {
            get {
                return this.MaxLengthField;
            }
            set {
                if ((this.MaxLengthField.Equals(value) != true)) {
                    this.MaxLengthField = value;
                    this.RaisePropertyChanged("MaxLength");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool MultiLinea {
            get {
                return this.MultiLineaField;
            }
            set {
                if ((this.MultiLineaField.Equals(value) != true)) {
                    this.MultiLineaField = value;
                    this.RaisePropertyChanged("MultiLinea");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Label", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefinicion" +
        "")]
    public class Label : Control {
        
        private string DescripcionField;
        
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Combo", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefinicion")]
    public class Combo : Control {
        
        private ConfiguracionCombo ConfiguracionListaField;
        
        private string DescripcionField;
        
        private TipoOrdenamiento OrdenamientoField;
        
        private bool RequeridoField;
        
        private bool SoloLecturaField;
        
        private TipoLista TipoDeListaField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ConfiguracionCombo ConfiguracionLista {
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
        public TipoOrdenamiento Ordenamiento {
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
        public TipoLista TipoDeLista {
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelectorFecha", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefinicion")]
    public class SelectorFecha : Control {
        
        private string DescripcionField;
        
        private FormatoFecha FormatoField;
        
        private bool RequeridoField;
        
        private bool SoloLecturaField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FormatoFecha Formato {
            get {
                return this.FormatoField;
            }
            set {
                if ((this.FormatoField.Equals(value) != true)) {
                    this.FormatoField = value;
                    this.RaisePropertyChanged("Formato");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Busqueda", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefinicion")]
    public class Busqueda : Control {
        
        private string CampoFiltroField;
        
        private string CampoMostrarField;
        
        private string CampoValorField;
        
        private System.Collections.ObjectModel.ObservableCollection<CampoMostrarBusqueda> CamposMostrarEnBusquedaField;
        
        private int IdCampoFiltroField;
        
        private int IdCampoMostrarField;
        
        private int IdCampoValorField;
        
        private int IdTablaField;
        
        private bool RequeridoField;
        
        private string TablaField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string CampoFiltro {
            get {
                return this.CampoFiltroField;
            }
            set {
                if ((object.ReferenceEquals(this.CampoFiltroField, value) != true)) {
                    this.CampoFiltroField = value;
                    this.RaisePropertyChanged("CampoFiltro");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string CampoMostrar {
            get {
                return this.CampoMostrarField;
            }
            set {
                if ((object.ReferenceEquals(this.CampoMostrarField, value) != true)) {
                    this.CampoMostrarField = value;
                    this.RaisePropertyChanged("CampoMostrar");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string CampoValor {
            get {
                return this.CampoValorField;
            }
            set {
                if ((object.ReferenceEquals(this.CampoValorField, value) != true)) {
                    this.CampoValorField = value;
                    this.RaisePropertyChanged("CampoValor");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Collections.ObjectModel.ObservableCollection<CampoMostrarBusqueda> CamposMostrarEnBusqueda {
            get {
                return this.CamposMostrarEnBusquedaField;
            }
            set {
                if ((object.ReferenceEquals(this.CamposMostrarEnBusquedaField, value) != true)) {
                    this.CamposMostrarEnBusquedaField = value;
                    this.RaisePropertyChanged("CamposMostrarEnBusqueda");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int IdCampoFiltro {
            get {
                return this.IdCampoFiltroField;
            }
            set {
                if ((this.IdCampoFiltroField.Equals(value) != true)) {
                    this.IdCampoFiltroField = value;
                    this.RaisePropertyChanged("IdCampoFiltro");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int IdCampoMostrar {
            get {
                return this.IdCampoMostrarField;
            }
            set {
                if ((this.IdCampoMostrarField.Equals(value) != true)) {
                    this.IdCampoMostrarField = value;
                    this.RaisePropertyChanged("IdCampoMostrar");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int IdCampoValor {
            get {
                return this.IdCampoValorField;
            }
            set {
                if ((this.IdCampoValorField.Equals(value) != true)) {
                    this.IdCampoValorField = value;
                    this.RaisePropertyChanged("IdCampoValor");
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArchivoAdjunto", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefinicion")]
    public class ArchivoAdjunto : Control {
        
        private string CampoField;
        
        private int IdCampoField;
        
        private int IdTablaField;
        
        private bool RequeridoField;
        
        private string TablaField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Campo {
            get {
                return this.CampoField;
            }
            set {
                if ((object.ReferenceEquals(this.CampoField, value) != true)) {
                    this.CampoField = value;
                    this.RaisePropertyChanged("Campo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int IdCampo {
            get {
                return this.IdCampoField;
            }
            set {
                if ((this.IdCampoField.Equals(value) != true)) {
                    this.IdCampoField = value;
                    this.RaisePropertyChanged("IdCampo");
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
    }
}

#pragma warning restore 1591
