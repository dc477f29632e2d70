namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    /// <summary>
    /// <para>Entidad de negocio que representa la tabla <c>Proceso</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlInclude(typeof(ProcesoBE))]
    public class ProcesoBE : Elrevio.Framework.Bases.BackEnd.Entity
    {
        private Nullable<int> mi_IdProceso;

        private Nullable<int> mi_IdProyecto;

        private string msz_Nombre;

        private string msz_Descripcion;

        private byte[] mobj_Definicion;

        /// <summary>
        /// Holds the file name that goes with Definicion. Nothing here keeps the name and the bytes
        /// in step.
        /// </summary>
        private string msz_NombreArchivo;

        [XmlElement(ElementName = "IdProceso", DataType = "int")]
        public Nullable<int> IdProceso {
            get {
                return this.mi_IdProceso;
            }
            set {
                this.mi_IdProceso = value;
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

        [XmlElement(ElementName = "Descripcion", DataType = "string")]
        public string Descripcion {
            get {
                return this.msz_Descripcion;
            }
            set {
                this.msz_Descripcion = value;
            }
        }

        /// <summary>
        /// The binary definition is written as base64 text. For example, the three bytes 1, 2, 3
        /// become "AQID". A null array writes no element.
        /// </summary>
        [XmlElement("Definicion", DataType="base64Binary")]
        public byte[] Definicion {
            get {
                return this.mobj_Definicion;
            }
            set {
                this.mobj_Definicion = value;
            }
        }

        [XmlElement(ElementName = "NombreArchivo", DataType = "string")]
        public string NombreArchivo {
            get {
                return this.msz_NombreArchivo;
            }
            set {
                this.msz_NombreArchivo = value;
            }
        }

        /// <summary>
        /// The cast throws if the XML yields another entity, and null passes through. The XML root
        /// must describe a single process.
        /// </summary>
        public static ProcesoBE GetProcesoBEFromXml(string pXml)
        {
            return ((ProcesoBE)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(ProcesoBE), pXml)));
        }
    }
}
