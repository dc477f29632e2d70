namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    /// <summary>
    /// <para>Entidad de negocio que representa la tabla <c>OrigenDeDatosVista</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlInclude(typeof(OrigenDeDatosVistaBE))]
    public class OrigenDeDatosVistaBE : Elrevio.Framework.Bases.BackEnd.Entity
    {
        private Nullable<int> mi_IdOrigenDeDatosVista;

        /// <summary>
        /// Links the view to its data source by id only. The data source is not loaded alongside
        /// it.
        /// </summary>
        private Nullable<int> mi_IdOrigenDeDatos;

        private string msz_NombreVista;

        [XmlElement(ElementName = "IdOrigenDeDatosVista", DataType = "int")]
        public Nullable<int> IdOrigenDeDatosVista {
            get {
                return this.mi_IdOrigenDeDatosVista;
            }
            set {
                this.mi_IdOrigenDeDatosVista = value;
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

        [XmlElement(ElementName = "NombreVista", DataType = "string")]
        public string NombreVista {
            get {
                return this.msz_NombreVista;
            }
            set {
                this.msz_NombreVista = value;
            }
        }

        /// <summary>
        /// The cast throws on a mismatched type, and a null result is returned unchanged.
        /// </summary>
        public static OrigenDeDatosVistaBE GetOrigenDeDatosVistaBEFromXml(string pXml)
        {
            return ((OrigenDeDatosVistaBE)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(OrigenDeDatosVistaBE), pXml)));
        }
    }
}
