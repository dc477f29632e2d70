namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    /// <summary>
    /// <para>Entidad de negocio que representa la tabla <c>OrigenDeDatosTabla</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlInclude(typeof(OrigenDeDatosTablaBE))]
    public class OrigenDeDatosTablaBE : Elrevio.Framework.Bases.BackEnd.Entity
    {
        private Nullable<int> mi_IdOrigenDeDatosTabla;

        /// <summary>
        /// Links the table to its data source by id only. The data source is not loaded alongside
        /// it.
        /// </summary>
        private Nullable<int> mi_IdOrigenDeDatos;

        private string msz_NombreTabla;

        [XmlElement(ElementName = "IdOrigenDeDatosTabla", DataType = "int")]
        public Nullable<int> IdOrigenDeDatosTabla {
            get {
                return this.mi_IdOrigenDeDatosTabla;
            }
            set {
                this.mi_IdOrigenDeDatosTabla = value;
            }
        }

        [XmlElement(ElementName = "IdOrigenDeDatos", DataType = "int")]
        public Nullable<int> IdOrigenDeDatos {
            get {
                return this.mi_IdOrigenDeDatos;
            }
            set {
                this.mi_IdOrigenDeDatos = value;
            }
        }

        [XmlElement(ElementName = "NombreTabla", DataType = "string")]
        public string NombreTabla {
            get {
                return this.msz_NombreTabla;
            }
            set {
                this.msz_NombreTabla = value;
            }
        }

        /// <summary>
        /// The cast throws on a mismatched type, and null passes through. The XML root must
        /// describe one table entry.
        /// </summary>
        public static OrigenDeDatosTablaBE GetOrigenDeDatosTablaBEFromXml(string pXml)
        {
            return ((OrigenDeDatosTablaBE)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(OrigenDeDatosTablaBE), pXml)));
        }
    }
}
