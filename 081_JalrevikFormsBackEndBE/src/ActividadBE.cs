namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    using System.Collections.Generic;
    
    /// <summary>
    /// <para>Entidad de negocio que representa la tabla <c>Actividad</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlInclude(typeof(ActividadBE))]
    public class ActividadBE : Elrevio.Framework.Bases.BackEnd.Entity
    {
        /// <summary>
        /// The fields are nullable so that an element missing from the XML can stay unset rather
        /// than becoming zero.
        /// </summary>
        private Nullable<int> mi_IdActividad;

        private Nullable<int> mi_IdProceso;

        private Nullable<int> mi_IdFormulario;

        private Nullable<int> mi_IdActividadJalrevik;

        private string msz_DescripcionActividadJalrevik;

        /// <summary>
        /// This is a public read/write property, so XmlSerializer also writes it under its own
        /// name. Estado reads and writes the same storage, so when both elements come in, the one
        /// read last wins.
        /// </summary>
        public Nullable<System.Boolean> mi_Estado { get; set; }

        [XmlElement(ElementName = "IdActividad", DataType = "int")]
        public Nullable<int> IdActividad {
            get {
                return this.mi_IdActividad;
            }
            set {
                this.mi_IdActividad = value;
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

        [XmlElement(ElementName = "IdFormulario", DataType = "int")]
        public Nullable<int> IdFormulario {
            get {
                return this.mi_IdFormulario;
            }
            set {
                this.mi_IdFormulario = value;
            }
        }

        [XmlElement(ElementName = "IdActividadJalrevik", DataType = "int")]
        public Nullable<int> IdActividadJalrevik {
            get {
                return this.mi_IdActividadJalrevik;
            }
            set {
                this.mi_IdActividadJalrevik = value;
            }
        }

        [XmlElement(ElementName = "DescripcionActividadJalrevik", DataType = "string")]
        public string DescripcionActividadJalrevik {
            get {
                return this.msz_DescripcionActividadJalrevik;
            }
            set {
                this.msz_DescripcionActividadJalrevik = value;
            }
        }
        /// <summary>
        /// Representa el campo <c>Permite Acceder Muchas Veces, Sin Permitirle Ejecutar Trigger Anteriores De Actividades iguales</c>.
        /// </summary>
        /// <remarks>Campo no nulo</remarks>
        [XmlElement(ElementName = "Estado", DataType = "boolean")]
        public System.Boolean Estado {
            // An unset state reads as true, so a new or partly loaded activity counts as enabled.
            // Once this is set, it is never null again.
            get {
                if ((this.mi_Estado == null)) {
                    return true;
                }
                else {
                    return ((bool)(this.mi_Estado));
                }
            }
            set {
                this.mi_Estado = value;
            }
        }

        /// <summary>
        /// This list has no XML attribute but is public, so it is serialized as its own element. It
        /// starts out null until something assigns it.
        /// </summary>
        public List <string> AtributosConError { get; set; }

        /// <summary>
        /// The XML root must describe a single ActividadBE. A mismatched type throws at the cast.
        /// </summary>
        public static ActividadBE GetActividadBEFromXml(string pXml)
        {
            return ((ActividadBE)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(ActividadBE), pXml)));
        }
    }
}
