namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    
    /// <summary>
    /// <para>Representa la colección de objetos del tipo <see cref="OrigenDeDatosTablaBE" />.</para>
    /// <para>Entidad de negocio que representa la tabla <c>OrigenDeDatosTabla</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlRootAttribute("OrigenDeDatosTablaList")]
    public class OrigenDeDatosTablaList : Elrevio.Framework.Bases.BackEnd.Entities<OrigenDeDatosTablaBE>
    {
        /// <summary>
        /// Rebuilds the list from XML whose root is "OrigenDeDatosTablaList". A returned object of
        /// another type throws at the cast, and null is returned as null.
        /// </summary>
        public static OrigenDeDatosTablaList GetOrigenDeDatosTablaListFromXml(string pXml)
        {
            return ((OrigenDeDatosTablaList)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(OrigenDeDatosTablaList), pXml)));
        }
    }
}
