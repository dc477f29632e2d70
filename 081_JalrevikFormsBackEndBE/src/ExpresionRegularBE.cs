namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    /// <summary>
    /// <para>Entidad de negocio que representa la tabla <c>ExpresionRegular</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlInclude(typeof(ExpresionRegularBE))]
    public class ExpresionRegularBE : Elrevio.Framework.Bases.BackEnd.Entity
    {
        private Nullable<int> mi_IdExpresionRegular;

        private string msz_Nombre;

        /// <summary>
        /// The pattern is stored as raw text and is not compiled or checked here. An invalid
        /// pattern shows up only when someone uses it.
        /// </summary>
        private string msz_Expresion;

        [XmlElement(ElementName = "IdExpresionRegular", DataType = "int")]
        public Nullable<int> IdExpresionRegular {
            get {
                return this.mi_IdExpresionRegular;
            }
            set {
                this.mi_IdExpresionRegular = value;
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

        [XmlElement(ElementName = "Expresion", DataType = "string")]
        public string Expresion {
            get {
                return this.msz_Expresion;
            }
            set {
                this.msz_Expresion = value;
            }
        }

        /// <summary>
        /// The cast throws on a mismatched type from the parser, and null passes through. The XML
        /// root must describe one regular expression.
        /// </summary>
        public static ExpresionRegularBE GetExpresionRegularBEFromXml(string pXml)
        {
            return ((ExpresionRegularBE)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(ExpresionRegularBE), pXml)));
        }
    }
}
