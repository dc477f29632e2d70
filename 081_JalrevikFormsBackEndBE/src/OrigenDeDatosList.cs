namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    
    /// <summary>
    /// <para>Representa la colección de objetos del tipo <see cref="OrigenDeDatosBE" />.</para>
    /// <para>Entidad de negocio que representa la tabla <c>OrigenDeDatos</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlRootAttribute("OrigenDeDatosList")]
    public class OrigenDeDatosList : Elrevio.Framework.Bases.BackEnd.Entities<OrigenDeDatosBE>
    {
        /// <summary>
        /// Rebuilds the list from XML whose root is "OrigenDeDatosList". Any other returned type
        /// throws at the cast, and null passes through as null.
        /// </summary>
        public static OrigenDeDatosList GetOrigenDeDatosListFromXml(string pXml)
        {
            return ((OrigenDeDatosList)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(OrigenDeDatosList), pXml)));
        }
    }
}
