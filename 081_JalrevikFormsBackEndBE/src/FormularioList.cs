namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    
    /// <summary>
    /// <para>Representa la colección de objetos del tipo <see cref="FormularioBE" />.</para>
    /// <para>Entidad de negocio que representa la tabla <c>Formulario</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlRootAttribute("FormularioList")]
    public class FormularioList : Elrevio.Framework.Bases.BackEnd.Entities<FormularioBE>
    {
        /// <summary>
        /// Rebuilds the list from XML whose root is "FormularioList". A returned object of another
        /// type throws at the cast, and null is returned as null.
        /// </summary>
        public static FormularioList GetFormularioListFromXml(string pXml)
        {
            return ((FormularioList)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(FormularioList), pXml)));
        }
    }
}
