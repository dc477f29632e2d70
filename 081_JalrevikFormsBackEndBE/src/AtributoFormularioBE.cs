namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    /// <summary>
    /// <para>Entidad de negocio que representa la tabla <c>AtributoFormulario</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlInclude(typeof(AtributoFormularioBE))]
    public class AtributoFormularioBE : Elrevio.Framework.Bases.BackEnd.Entity
    {
        /// <summary>
        /// Nullable keys let a link between an attribute and a form be built up before its ids are
        /// known.
        /// </summary>
        private Nullable<int> mi_IdAtributo;

        private Nullable<int> mi_IdFormulario;

        private string msz_Nombre;

        [XmlElement(ElementName = "IdAtributo", DataType = "int")]
        public Nullable<int> IdAtributo {
            get {
                return this.mi_IdAtributo;
            }
            set {
                this.mi_IdAtributo = value;
            }
        }

        [XmlElement(ElementName = "IdFormulario", DataType = "int")]
        public Nullable<int> IdFormulario {
            get {
                return this.mi_IdFormulario;
            }
            set {
                this.mi_IdFormulario = value;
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

        /// <summary>
        /// The cast throws if the XML yields another entity type, and null passes through
        /// unchanged. Callers must expect either outcome.
        /// </summary>
        public static AtributoFormularioBE GetAtributoFormularioBEFromXml(string pXml)
        {
            return ((AtributoFormularioBE)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(AtributoFormularioBE), pXml)));
        }
    }
}
