namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    
    /// <summary>
    /// <para>Representa la colección de objetos del tipo <see cref="OrigenDeDatosVistaBE" />.</para>
    /// <para>Entidad de negocio que representa la tabla <c>OrigenDeDatosVista</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlRootAttribute("OrigenDeDatosVistaList")]
    public class OrigenDeDatosVistaList : Elrevio.Framework.Bases.BackEnd.Entities<OrigenDeDatosVistaBE>
    {
        /// <summary>
        /// Rebuilds the list from XML whose root is "OrigenDeDatosVistaList". Any other returned
        /// type throws at the cast, and null passes through as null.
        /// </summary>
        public static OrigenDeDatosVistaList GetOrigenDeDatosVistaListFromXml(string pXml)
        {
            return ((OrigenDeDatosVistaList)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(OrigenDeDatosVistaList), pXml)));
        }
    }
}
