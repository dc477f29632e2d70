namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    
    /// <summary>
    /// <para>Representa la colección de objetos del tipo <see cref="AtributoBE" />.</para>
    /// <para>Entidad de negocio que representa la tabla <c>Atributo</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlRootAttribute("AtributoList")]
    public class AtributoList : Elrevio.Framework.Bases.BackEnd.Entities<AtributoBE>
    {
        /// <summary>
        /// Rebuilds the list from XML whose root is "AtributoList". A returned object of another
        /// type throws at the cast, while null is returned as null.
        /// </summary>
        public static AtributoList GetAtributoListFromXml(string pXml)
        {
            return ((AtributoList)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(AtributoList), pXml)));
        }
    }
}
