namespace Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Formula", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefinicion")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FormulaControles))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FormulaValorFijo))]
    public class Formula : object, System.ComponentModel.INotifyPropertyChanged {
        private TipoFormula TipoDeFormulaField;

        /// <remarks/>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public TipoFormula TipoDeFormula {
            get {
                return this.TipoDeFormulaField;
            }
            set {
                if ((this.TipoDeFormulaField.Equals(value) != true)) {
                    this.TipoDeFormulaField = value;
                    this.RaisePropertyChanged("TipoDeFormula");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfiguracionCombo", Namespace="http://schemas.datacontract.org/2004/07/Jalrevik.Forms.BackEnd.BE.FormDefinicion")]
    public class ConfiguracionCombo : object, System.ComponentModel.INotifyPropertyChanged {
        private ListaValoresDinamicos ListaDinamicaField;
        
        private System.Collections.ObjectModel.ObservableCollection<ListaValoresFijos> ListaFijaField;

        /// <remarks/>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ListaValoresDinamicos ListaDinamica {
            get {
                return this.ListaDinamicaField;
            }
            set {
                if ((object.ReferenceEquals(this.ListaDinamicaField, value) != true)) {
                    this.ListaDinamicaField = value;
                    this.RaisePropertyChanged("ListaDinamica");
                }
            }
        }
        
        /// <remarks/>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Collections.ObjectModel.ObservableCollection<ListaValoresFijos> ListaFija {
            get {
                return this.ListaFijaField;
            }
            set {
                if ((object.ReferenceEquals(this.ListaFijaField, value) != true)) {
                    this.ListaFijaField = value;
                    this.RaisePropertyChanged("ListaFija");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
