/*
 * Project entity built on the framework Entity base and moved to and from XML. Each property
 * passes straight through to its private backing field, while XmlElement fixes the element name
 * and the XML Schema type written for it. The id, the dates and the flag are nullable, so a value
 * that was never set stays null and does not turn into 0, false or DateTime.MinValue.
 * GetProyectoBEFromXml is the way to rebuild an instance from such XML.
 */
using System;
using System.Xml.Serialization;

using Elrevio.Framework.Bases.BackEnd;

namespace Jalrevik.Forms.BackEnd.BE
{
    [XmlInclude(typeof(ProyectoBE))]
    [Serializable()]
    public class ProyectoBE : Entity
    {
        #region declaracion de atributos
        private int? mi_IdProyecto;
        private String msz_Nombre;
        private DateTime? mdt_FechaInicio;
        private DateTime? mdt_FechaFinEstimada;
        private DateTime? mdt_FechaFin;
        private String msz_Responsable;
        private String msz_Estado;
        private Boolean? mb_EsApp;
        #endregion
        #region Get/Set

        [XmlElement(ElementName = "IdProyecto", DataType = "int")]
        public int? IdProyecto
        {
            get { return mi_IdProyecto; }
            set { mi_IdProyecto = value; }
        }

        [XmlElement(ElementName = "Nombre", DataType = "string")]
        public String Nombre
        {
            get { return msz_Nombre; }
            set { msz_Nombre = value; }
        }

        /// <summary>
        /// The dateTime schema type keeps both the date and the time of day. The same holds for
        /// FechaFinEstimada and FechaFin.
        /// </summary>
        [XmlElement(ElementName = "FechaInicio", DataType = "dateTime")]
        public DateTime? FechaInicio
        {
            get { return mdt_FechaInicio; }
            set { mdt_FechaInicio = value; }
        }

        [XmlElement(ElementName = "FechaFinEstimada", DataType = "dateTime")]
        public DateTime? FechaFinEstimada
        {
            get { return mdt_FechaFinEstimada; }
            set { mdt_FechaFinEstimada = value; }
        }

        [XmlElement(ElementName = "FechaFin", DataType = "dateTime")]
        public DateTime? FechaFin
        {
            get { return mdt_FechaFin; }
            set { mdt_FechaFin = value; }
        }

        [XmlElement(ElementName = "Responsable", DataType = "string")]
        public String Responsable
        {
            get { return msz_Responsable; }
            set { msz_Responsable = value; }
        }

        [XmlElement(ElementName = "Estado", DataType = "string")]
        public String Estado
        {
            get { return msz_Estado; }
            set { msz_Estado = value; }
        }

        /// <summary>
        /// The boolean schema type is written as true or false.
        /// </summary>
        [XmlElement(ElementName = "EsApp", DataType = "boolean")]
        public Boolean? EsApp
        {
            get { return mb_EsApp; }
            set { mb_EsApp = value; }
        }
        #endregion
        #region Metodos Staticos
        /// <summary>
        /// Hands parsing to the base Entity helper with this type and casts the returned object
        /// back. A null result passes through as null, while an object of another type makes the
        /// cast throw InvalidCastException.
        /// </summary>
        public static ProyectoBE GetProyectoBEFromXml(String pXml)
        {
            return (ProyectoBE)Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(ProyectoBE), pXml);
        }
        #endregion
    }
}
