namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    
    /// <summary>
    /// <para>Representa la colección de objetos del tipo <see cref="ExpresionRegularBE" />.</para>
    /// <para>Entidad de negocio que representa la tabla <c>ExpresionRegular</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlRootAttribute("ExpresionRegularList")]
    public class ExpresionRegularList : Elrevio.Framework.Bases.BackEnd.Entities<ExpresionRegularBE>
    {
        /// <summary>
        /// Rebuilds the list from XML whose root is "ExpresionRegularList". Any other returned type
        /// throws at the cast, and null passes through as null.
        /// </summary>
        public static ExpresionRegularList GetExpresionRegularListFromXml(string pXml)
        {
            return ((ExpresionRegularList)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(ExpresionRegularList), pXml)));
        }
    }
}
