namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    /// <summary>
    /// <para>Entidad de negocio que representa la tabla <c>H_Proyecto</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlInclude(typeof(H_ProyectoBE))]
    public class H_ProyectoBE : Elrevio.Framework.Bases.BackEnd.Entity
    {
        private Nullable<int> mi_IdProyecto;

        /// <summary>
        /// H_IdProyecto identifies this history row, while IdProyecto points to the project it was
        /// taken from. Many rows can share one IdProyecto.
        /// </summary>
        private Nullable<int> mi_H_IdProyecto;

        private string msz_Nombre;

        private Nullable<System.DateTime> mdt_FechaBack;

        private string msz_Estado;

        /// <summary>
        /// Nullable, so a history row with no version number stays apart from version zero.
        /// </summary>
        private Nullable<int> mi_Version;

        /// <summary>
        /// H_IdProyecto is declared before IdProyecto, so it is written first. Reordering the
        /// properties changes the element order.
        /// </summary>
        [XmlElement(ElementName = "H_IdProyecto", DataType = "int")]
        public Nullable<int> H_IdProyecto {
            get {
                return this.mi_H_IdProyecto;
            }
            set {
                this.mi_H_IdProyecto = value;
            }
        }

        [XmlElement(ElementName = "IdProyecto", DataType = "int")]
        public Nullable<int> IdProyecto {
            get {
                return this.mi_IdProyecto;
            }
            set {
                this.mi_IdProyecto = value;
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
        /// The timestamp is written as an xsd:dateTime. Its time zone handling follows the Kind of
        /// the DateTime value.
        /// </summary>
        [XmlElement(ElementName = "FechaBack", DataType = "dateTime")]
        public Nullable<System.DateTime> FechaBack {
            get {
                return this.mdt_FechaBack;
            }
            set {
                this.mdt_FechaBack = value;
            }
        }

        [XmlElement(ElementName = "Estado", DataType = "string")]
        public string Estado {
            get {
                return this.msz_Estado;
            }
            set {
                this.msz_Estado = value;
            }
        }

        [XmlElement(ElementName = "Version", DataType = "int")]
        public Nullable<int> Version {
            get {
                return this.mi_Version;
            }
            set {
                this.mi_Version = value;
            }
        }

        /// <summary>
        /// The cast throws on a mismatched type, and null is returned as is.
        /// </summary>
        public static H_ProyectoBE GetH_ProyectoBEFromXml(string pXml)
        {
            return ((H_ProyectoBE)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(H_ProyectoBE), pXml)));
        }
    }
}
