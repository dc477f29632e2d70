namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    
    /// <summary>
    /// <para>Representa la colección de objetos del tipo <see cref="H_ProyectoBE" />.</para>
    /// <para>Entidad de negocio que representa la tabla <c>H_Proyecto</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlRootAttribute("H_ProyectoList")]
    public class H_ProyectoList : Elrevio.Framework.Bases.BackEnd.Entities<H_ProyectoBE>
    {
        /// <summary>
        /// Rebuilds the history list from XML whose root is "H_ProyectoList". Any other returned
        /// type throws at the cast, and null passes through as null.
        /// </summary>
        public static H_ProyectoList GetH_ProyectoListFromXml(string pXml)
        {
            return ((H_ProyectoList)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(H_ProyectoList), pXml)));
        }
    }
}
