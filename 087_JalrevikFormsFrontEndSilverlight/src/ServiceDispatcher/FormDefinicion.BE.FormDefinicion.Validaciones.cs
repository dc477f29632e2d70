namespace Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidacionComparacion", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefin" +
        "icion.Validaciones")]
    public partial class ValidacionComparacion : Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.Validacion {
        
        private string AtributoCampoField;
        
        private System.Nullable<int> IdAtributoCampoField;
        
        private System.Nullable<int> IdOrigenDatosTablaField;
        
        private string OperadorField;
        
        private string OrigenDatosTablaField;
        
        private Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.TipoDeComparacion TipoComparacionField;
        
        private Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.TipoDeDato TipoDatoField;
        
        private string ValorField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string AtributoCampo {
            get {
                return this.AtributoCampoField;
            }
            set {
                if ((object.ReferenceEquals(this.AtributoCampoField, value) != true)) {
                    this.AtributoCampoField = value;
                    this.RaisePropertyChanged("AtributoCampo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> IdAtributoCampo {
            get {
                return this.IdAtributoCampoField;
            }
            set {
                if ((this.IdAtributoCampoField.Equals(value) != true)) {
                    this.IdAtributoCampoField = value;
                    this.RaisePropertyChanged("IdAtributoCampo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> IdOrigenDatosTabla {
            get {
                return this.IdOrigenDatosTablaField;
            }
            set {
                if ((this.IdOrigenDatosTablaField.Equals(value) != true)) {
                    this.IdOrigenDatosTablaField = value;
                    this.RaisePropertyChanged("IdOrigenDatosTabla");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Operador {
            get {
                return this.OperadorField;
            }
            set {
                if ((object.ReferenceEquals(this.OperadorField, value) != true)) {
                    this.OperadorField = value;
                    this.RaisePropertyChanged("Operador");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string OrigenDatosTabla {
            get {
                return this.OrigenDatosTablaField;
            }
            set {
                if ((object.ReferenceEquals(this.OrigenDatosTablaField, value) != true)) {
                    this.OrigenDatosTablaField = value;
                    this.RaisePropertyChanged("OrigenDatosTabla");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.TipoDeComparacion TipoComparacion {
            get {
                return this.TipoComparacionField;
            }
            set {
                if ((this.TipoComparacionField.Equals(value) != true)) {
                    this.TipoComparacionField = value;
                    this.RaisePropertyChanged("TipoComparacion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.TipoDeDato TipoDato {
            get {
                return this.TipoDatoField;
            }
            set {
                if ((this.TipoDatoField.Equals(value) != true)) {
                    this.TipoDatoField = value;
                    this.RaisePropertyChanged("TipoDato");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Valor {
            get {
                return this.ValorField;
            }
            set {
                if ((object.ReferenceEquals(this.ValorField, value) != true)) {
                    this.ValorField = value;
                    this.RaisePropertyChanged("Valor");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidacionExpresionRegular", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefin" +
        "icion.Validaciones")]
    public partial class ValidacionExpresionRegular : Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.Validacion {
        
        private string ExpresionField;
        
        private int IdExpresionRegularField;
        
        private string NombreField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Expresion {
            get {
                return this.ExpresionField;
            }
            set {
                if ((object.ReferenceEquals(this.ExpresionField, value) != true)) {
                    this.ExpresionField = value;
                    this.RaisePropertyChanged("Expresion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int IdExpresionRegular {
            get {
                return this.IdExpresionRegularField;
            }
            set {
                if ((this.IdExpresionRegularField.Equals(value) != true)) {
                    this.IdExpresionRegularField = value;
                    this.RaisePropertyChanged("IdExpresionRegular");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Nombre {
            get {
                return this.NombreField;
            }
            set {
                if ((object.ReferenceEquals(this.NombreField, value) != true)) {
                    this.NombreField = value;
                    this.RaisePropertyChanged("Nombre");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidacionRango", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefin" +
        "icion.Validaciones")]
    public partial class ValidacionRango : Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.Validacion {
        
        private string AtributoCampoMaximoField;
        
        private string AtributoCampoMinimoField;
        
        private System.Nullable<int> IdAtributoCampoMaximoField;
        
        private System.Nullable<int> IdAtributoCampoMinimoField;
        
        private System.Nullable<int> IdOrigenDatosTablaMaximoField;
        
        private System.Nullable<int> IdOrigenDatosTablaMinimoField;
        
        private string OrigenDatosTablaMaximoField;
        
        private string OrigenDatosTablaMinimoField;
        
        private Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.TipoDeComparacion TipoComparacionValorMaximoField;
        
        private Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.TipoDeComparacion TipoComparacionValorMinimoField;
        
        private Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.TipoDeDato TipoDatoField;
        
        private string ValorMaximoField;
        
        private string ValorMinimoField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string AtributoCampoMaximo {
            get {
                return this.AtributoCampoMaximoField;
            }
            set {
                if ((object.ReferenceEquals(this.AtributoCampoMaximoField, value) != true)) {
                    this.AtributoCampoMaximoField = value;
                    this.RaisePropertyChanged("AtributoCampoMaximo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string AtributoCampoMinimo {
            get {
                return this.AtributoCampoMinimoField;
            }
            set {
                if ((object.ReferenceEquals(this.AtributoCampoMinimoField, value) != true)) {
                    this.AtributoCampoMinimoField = value;
                    this.RaisePropertyChanged("AtributoCampoMinimo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> IdAtributoCampoMaximo {
            get {
                return this.IdAtributoCampoMaximoField;
            }
            set {
                if ((this.IdAtributoCampoMaximoField.Equals(value) != true)) {
                    this.IdAtributoCampoMaximoField = value;
                    this.RaisePropertyChanged("IdAtributoCampoMaximo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> IdAtributoCampoMinimo {
            get {
                return this.IdAtributoCampoMinimoField;
            }
            set {
                if ((this.IdAtributoCampoMinimoField.Equals(value) != true)) {
                    this.IdAtributoCampoMinimoField = value;
                    this.RaisePropertyChanged("IdAtributoCampoMinimo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> IdOrigenDatosTablaMaximo {
            get {
                return this.IdOrigenDatosTablaMaximoField;
            }
            set {
                if ((this.IdOrigenDatosTablaMaximoField.Equals(value) != true)) {
                    this.IdOrigenDatosTablaMaximoField = value;
                    this.RaisePropertyChanged("IdOrigenDatosTablaMaximo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> IdOrigenDatosTablaMinimo {
            get {
                return this.IdOrigenDatosTablaMinimoField;
            }
            set {
                if ((this.IdOrigenDatosTablaMinimoField.Equals(value) != true)) {
                    this.IdOrigenDatosTablaMinimoField = value;
                    this.RaisePropertyChanged("IdOrigenDatosTablaMinimo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string OrigenDatosTablaMaximo {
            get {
                return this.OrigenDatosTablaMaximoField;
            }
            set {
                if ((object.ReferenceEquals(this.OrigenDatosTablaMaximoField, value) != true)) {
                    this.OrigenDatosTablaMaximoField = value;
                    this.RaisePropertyChanged("OrigenDatosTablaMaximo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string OrigenDatosTablaMinimo {
            get {
                return this.OrigenDatosTablaMinimoField;
            }
            set {
                if ((object.ReferenceEquals(this.OrigenDatosTablaMinimoField, value) != true)) {
                    this.OrigenDatosTablaMinimoField = value;
                    this.RaisePropertyChanged("OrigenDatosTablaMinimo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.TipoDeComparacion TipoComparacionValorMaximo {
            get {
                return this.TipoComparacionValorMaximoField;
            }
            set {
                if ((this.TipoComparacionValorMaximoField.Equals(value) != true)) {
                    this.TipoComparacionValorMaximoField = value;
                    this.RaisePropertyChanged("TipoComparacionValorMaximo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.TipoDeComparacion TipoComparacionValorMinimo {
            get {
                return this.TipoComparacionValorMinimoField;
            }
            set {
                if ((this.TipoComparacionValorMinimoField.Equals(value) != true)) {
                    this.TipoComparacionValorMinimoField = value;
                    this.RaisePropertyChanged("TipoComparacionValorMinimo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher.TipoDeDato TipoDato {
            get {
                return this.TipoDatoField;
            }
            set {
                if ((this.TipoDatoField.Equals(value) != true)) {
                    this.TipoDatoField = value;
                    this.RaisePropertyChanged("TipoDato");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ValorMaximo {
            get {
                return this.ValorMaximoField;
            }
            set {
                if ((object.ReferenceEquals(this.ValorMaximoField, value) != true)) {
                    this.ValorMaximoField = value;
                    this.RaisePropertyChanged("ValorMaximo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ValorMinimo {
            get {
                return this.ValorMinimoField;
            }
            set {
                if ((object.ReferenceEquals(this.ValorMinimoField, value) != true)) {
                    this.ValorMinimoField = value;
                    this.RaisePropertyChanged("ValorMinimo");
                }
            }
        }
    }
}
