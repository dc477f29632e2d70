/*
 * Holds one OrigenDeDatos record: the server, database name, login values and notes for a data
 * source tied to a project by IdProyecto. Each property is a direct pass-through to its private
 * field, and the XmlElement attributes name the element each value is written to and read from, so
 * GetOrigenDeDatosBEFromXml can rebuild an instance from XML. Nothing here opens a connection or
 * checks that the settings agree with one another.
 */
namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    /// <summary>
    /// <para>Entidad de negocio que representa la tabla <c>OrigenDeDatos</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlInclude(typeof(OrigenDeDatosBE))]
    public class OrigenDeDatosBE : Elrevio.Framework.Bases.BackEnd.Entity
    {
        private Nullable<int> mi_IdOrigenDeDatos;

        /// <summary>
        /// The project is referenced only by its integer id; no project object is held or loaded
        /// here.
        /// </summary>
        private Nullable<int> mi_IdProyecto;

        private string msz_Servidor;

        /// <summary>
        /// Tri-state flag: null means it was never supplied, so code choosing how to log in must
        /// decide for itself what null means.
        /// </summary>
        private Nullable<bool> mb_UsaSeguridadIntegrada;

        private string msz_Usuario;

        /// <summary>
        /// Stored and returned exactly as given; this class applies no encoding or transformation
        /// to it.
        /// </summary>
        private string msz_Password;

        private string msz_NombreBaseDeDatos;

        private string msz_Observaciones;

        /// <summary>
        /// The XML element names here must stay as they are for XML written earlier to map back
        /// onto these properties.
        /// </summary>
        [XmlElement(ElementName = "IdOrigenDeDatos", DataType = "int")]
        public Nullable<int> IdOrigenDeDatos {
            get {
                return this.mi_IdOrigenDeDatos;
            }
            set {
                this.mi_IdOrigenDeDatos = value;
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

        [XmlElement(ElementName = "Servidor", DataType = "string")]
        public string Servidor {
            get {
                return this.msz_Servidor;
            }
            set {
                this.msz_Servidor = value;
            }
        }
        /// <summary>
        /// Representa el campo <c>Usa Seguridad Integrada</c>.
        /// </summary>
        [XmlElement(ElementName = "UsaSeguridadIntegrada", DataType = "boolean")]
        public Nullable<bool> UsaSeguridadIntegrada {
            get {
                return this.mb_UsaSeguridadIntegrada;
            }
            set {
                this.mb_UsaSeguridadIntegrada = value;
            }
        }

        [XmlElement(ElementName = "Usuario", DataType = "string")]
        public string Usuario {
            get {
                return this.msz_Usuario;
            }
            set {
                this.msz_Usuario = value;
            }
        }

        [XmlElement(ElementName = "Password", DataType = "string")]
        public string Password {
            get {
                return this.msz_Password;
            }
            set {
                this.msz_Password = value;
            }
        }

        [XmlElement(ElementName = "NombreBaseDeDatos", DataType = "string")]
        public string NombreBaseDeDatos {
            get {
                return this.msz_NombreBaseDeDatos;
            }
            set {
                this.msz_NombreBaseDeDatos = value;
            }
        }

        [XmlElement(ElementName = "Observaciones", DataType = "string")]
        public string Observaciones {
            get {
                return this.msz_Observaciones;
            }
            set {
                this.msz_Observaciones = value;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the parsed object is not an OrigenDeDatosBE; a
        /// null result passes through the cast as null.
        /// </summary>
        public static OrigenDeDatosBE GetOrigenDeDatosBEFromXml(string pXml)
        {
            return ((OrigenDeDatosBE)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(OrigenDeDatosBE), pXml)));
        }
    }
}
