namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    
    /// <summary>
    /// <para>Representa la colección de objetos del tipo <see cref="ProyectoBE" />.</para>
    /// <para>Entidad de negocio que representa la tabla <c>Proyecto</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlRootAttribute("ProyectoList")]
    public class ProyectoList : Elrevio.Framework.Bases.BackEnd.Entities<ProyectoBE>
    {
        /// <summary>
        /// Rebuilds the list from XML whose root is "ProyectoList". A returned object of another
        /// type throws at the cast, while null is returned as null.
        /// </summary>
        public static ProyectoList GetProyectoListFromXml(string pXml)
        {
            // Parsing is done by the shared base Entity, so its rules apply to this list as they
            // do to the others.
            return ((ProyectoList)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(ProyectoList), pXml)));
        }
    }
}
