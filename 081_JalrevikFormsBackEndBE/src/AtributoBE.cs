/*
 * Holds one Atributo record as a set of nullable values, each mapped by attribute to a named XML
 * element so the object can be written as XML and rebuilt with GetAtributoBEFromXml. Every
 * property reads or writes exactly one private field with no checks or conversion, so whatever a
 * caller or the XML supplies is stored unchanged. Links to a process, a table or view data source
 * and another attribute are kept as plain integer ids, not object references. Nullable types let
 * any column be absent, which is not the same as zero, an empty string or false.
 */
namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    /// <summary>
    /// <para>Entidad de negocio que representa la tabla <c>Atributo</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlInclude(typeof(AtributoBE))]
    public class AtributoBE : Elrevio.Framework.Bases.BackEnd.Entity
    {
        /// <summary>
        /// A new instance starts with every Nullable field null and every string field null, so
        /// code reading these values must handle null before using them.
        /// </summary>
        private Nullable<int> mi_IdAtributo;

        private Nullable<int> mi_IdProceso;

        /// <summary>
        /// This id and the view id below are independent: both may be set or both left null, and
        /// this class does not check them against each other.
        /// </summary>
        private Nullable<int> mi_IdOrigenDeDatosTabla;

        private Nullable<int> mi_IdOrigenDeDatosVista;

        /// <summary>
        /// Holds another record's id as a plain number; nothing here loads or validates the record
        /// it refers to.
        /// </summary>
        private Nullable<int> mi_IdAtributoRelacionado;

        private string msz_Nombre;

        private string msz_TipoAtributo;

        private string msz_TipoDeDato;

        /// <summary>
        /// Kept as text whatever TipoDeDato says, so any parsing into the declared data type
        /// happens outside this class.
        /// </summary>
        private string msz_DefaultValue;

        /// <summary>
        /// These three flags are tri-state: null means the value was never supplied, which callers
        /// must not treat as false without deciding so themselves.
        /// </summary>
        private Nullable<bool> mb_EsClavePrimaria;

        private Nullable<bool> mb_Identidad;

        private Nullable<bool> mb_PermiteNulo;

        /// <summary>
        /// The ElementName, not the C# property name, is what appears in the XML; renaming a
        /// property is harmless, but changing an ElementName stops existing XML from filling that
        /// property when read back.
        /// </summary>
        [XmlElement(ElementName = "IdAtributo", DataType = "int")]
        public Nullable<int> IdAtributo {
            get {
                return this.mi_IdAtributo;
            }
            set {
                this.mi_IdAtributo = value;
            }
        }

        [XmlElement(ElementName = "IdProceso", DataType = "int")]
        public Nullable<int> IdProceso {
            get {
                return this.mi_IdProceso;
            }
            set {
                this.mi_IdProceso = value;
            }
        }

        [XmlElement(ElementName = "IdOrigenDeDatosTabla", DataType = "int")]
        public Nullable<int> IdOrigenDeDatosTabla {
            get {
                return this.mi_IdOrigenDeDatosTabla;
            }
            set {
                this.mi_IdOrigenDeDatosTabla = value;
            }
        }

        [XmlElement(ElementName = "IdOrigenDeDatosVista", DataType = "int")]
        public Nullable<int> IdOrigenDeDatosVista {
            get {
                return this.mi_IdOrigenDeDatosVista;
            }
            set {
                this.mi_IdOrigenDeDatosVista = value;
            }
        }

        [XmlElement(ElementName = "IdAtributoRelacionado", DataType = "int")]
        public Nullable<int> IdAtributoRelacionado {
            get {
                return this.mi_IdAtributoRelacionado;
            }
            set {
                this.mi_IdAtributoRelacionado = value;
            }
        }

        [XmlElement(ElementName = "Nombre", DataType = "string")]
        public string Nombre {
            get {
                return this.msz_Nombre;
            }
            set {
                this.msz_Nombre = value;
            }
        }

        [XmlElement(ElementName = "TipoAtributo", DataType = "string")]
        public string TipoAtributo {
            get {
                return this.msz_TipoAtributo;
            }
            set {
                this.msz_TipoAtributo = value;
            }
        }

        [XmlElement(ElementName = "TipoDeDato", DataType = "string")]
        public string TipoDeDato {
            get {
                return this.msz_TipoDeDato;
            }
            set {
                this.msz_TipoDeDato = value;
            }
        }
        /// <summary>
        /// Representa el campo <c>Es Clave Primaria</c>.
        /// </summary>
        [XmlElement(ElementName = "EsClavePrimaria", DataType = "boolean")]
        public Nullable<bool> EsClavePrimaria {
            get {
                return this.mb_EsClavePrimaria;
            }
            set {
                this.mb_EsClavePrimaria = value;
            }
        }
        /// <summary>
        /// Representa el campo <c>Identidad</c>.
        /// </summary>
        [XmlElement(ElementName = "Identidad", DataType = "boolean")]
        public Nullable<bool> Identidad {
            get {
                return this.mb_Identidad;
            }
            set {
                this.mb_Identidad = value;
            }
        }

        /// <summary>
        /// Representa el campo <c>Permite Nulo</c>.
        /// </summary>
        [XmlElement(ElementName = "PermiteNulo", DataType = "boolean")]
        public Nullable<bool> PermiteNulo
        {
            get
            {
                return this.mb_PermiteNulo;
            }
            set
            {
                this.mb_PermiteNulo = value;
            }
        }

        [XmlElement(ElementName = "DefaultValue", DataType = "string")]
        public string DefaultValue
        {
            get
            {
                return this.msz_DefaultValue;
            }
            set
            {
                this.msz_DefaultValue = value;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the parsed object is not an AtributoBE; a null
        /// result passes through the cast as null.
        /// </summary>
        public static AtributoBE GetAtributoBEFromXml(string pXml)
        {
            return ((AtributoBE)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(AtributoBE), pXml)));
        }
    }
}
