namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    /// <summary>
    /// <para>Entidad de negocio que representa la tabla <c>Formulario</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlInclude(typeof(FormularioBE))]
    public class FormularioBE : Elrevio.Framework.Bases.BackEnd.Entity
    {
        private Nullable<int> mi_IdFormulario;

        private string msz_Nombre;

        private string msz_Titulo;

        /// <summary>
        /// The form definition is carried as plain text. XML markup inside it is escaped when it is
        /// written, so it comes back as the same string.
        /// </summary>
        private string msz_Definicion;

        /// <summary>
        /// Nullable, so a form with no stated finish flag stays apart from one marked as not
        /// finished.
        /// </summary>
        private Nullable<bool> mb_Finalizado;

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

        [XmlElement(ElementName = "Titulo", DataType = "string")]
        public string Titulo {
            get {
                return this.msz_Titulo;
            }
            set {
                this.msz_Titulo = value;
            }
        }

        [XmlElement(ElementName = "Definicion", DataType = "string")]
        public string Definicion {
            get {
                return this.msz_Definicion;
            }
            set {
                this.msz_Definicion = value;
            }
        }
        /// <summary>
        /// Representa el campo <c>Finalizado</c>.
        /// </summary>
        [XmlElement(ElementName = "Finalizado", DataType = "boolean")]
        public Nullable<bool> Finalizado {
            get {
                return this.mb_Finalizado;
            }
            set {
                this.mb_Finalizado = value;
            }
        }

        /// <summary>
        /// The cast throws if the XML does not yield a FormularioBE, and a null result passes
        /// through unchanged.
        /// </summary>
        public static FormularioBE GetFormularioBEFromXml(string pXml)
        {
            return ((FormularioBE)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(FormularioBE), pXml)));
        }
    }
}
