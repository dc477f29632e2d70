namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;


    /// <summary>
    /// <para>Entidad de negocio que representa la tabla <c>OrigenDeDatosTablaVista</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlInclude(typeof(OrigenDeDatosTablaVistaBE))]
    public class OrigenDeDatosTablaVistaBE : Elrevio.Framework.Bases.BackEnd.Entity
    {
        /// <summary>
        /// The enum has no XML attribute, but the public property is still serialized, under the
        /// name "OrigenDeDatosTipo". It is declared first, so it is written before the ids.
        /// </summary>
        private Nullable<OrigenDeDatosTipoEnum> m_OrigenDeDatosTipo;

        private Nullable<int> mi_IdOrigenDeDatosTablaVista;

        private Nullable<int> mi_IdOrigenDeDatos;

        private string msz_Nombre;

        /// <summary>
        /// This tells whether Nombre refers to a table or a view. While it is null the entry has no
        /// stated kind.
        /// </summary>
        public Nullable<OrigenDeDatosTipoEnum> OrigenDeDatosTipo
        {
            get { return m_OrigenDeDatosTipo; }
            set { m_OrigenDeDatosTipo = value; }
        }

        [XmlElement(ElementName = "IdOrigenDeDatosTablaVista", DataType = "int")]
        public Nullable<int> IdOrigenDeDatosTablaVista {
            get {
                return this.mi_IdOrigenDeDatosTablaVista;
            }
            set {
                this.mi_IdOrigenDeDatosTablaVista = value;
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
        /// The cast throws if the parsed object is another type, and null passes through unchanged.
        /// </summary>
        public static OrigenDeDatosTablaVistaBE GetOrigenDeDatosTablaVistaBEFromXml(string pXml)
        {
            return ((OrigenDeDatosTablaVistaBE)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(OrigenDeDatosTablaVistaBE), pXml)));
        }
    }
}
