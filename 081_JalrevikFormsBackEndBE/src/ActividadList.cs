namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    
    /// <summary>
    /// <para>Representa la colección de objetos del tipo <see cref="ActividadBE" />.</para>
    /// <para>Entidad de negocio que representa la tabla <c>Actividad</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlRootAttribute("ActividadList")]
    public class ActividadList : Elrevio.Framework.Bases.BackEnd.Entities<ActividadBE>
    {
        /// <summary>
        /// Rebuilds a whole list from its XML text. The root element is expected to be
        /// "ActividadList", as set on the class. The result is cast straight to this type, so any
        /// other returned type throws instead of giving null.
        /// </summary>
        public static ActividadList GetActividadListFromXml(string pXml)
        {
            // A null result from the base parser passes through the cast as null, so callers must
            // check it.
            return ((ActividadList)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(ActividadList), pXml)));
        }
    }
}
