namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    
    /// <summary>
    /// <para>Representa la colección de objetos del tipo <see cref="AtributoFormularioBE" />.</para>
    /// <para>Entidad de negocio que representa la tabla <c>AtributoFormulario</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlRootAttribute("AtributoFormularioList")]
    public class AtributoFormularioList : Elrevio.Framework.Bases.BackEnd.Entities<AtributoFormularioBE>
    {
        /// <summary>
        /// Rebuilds the list from XML whose root is "AtributoFormularioList". Any other returned
        /// type throws at the cast, and a null result passes through as null.
        /// </summary>
        public static AtributoFormularioList GetAtributoFormularioListFromXml(string pXml)
        {
            return ((AtributoFormularioList)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(AtributoFormularioList), pXml)));
        }
    }
}
