namespace Jalrevik.Forms.BackEnd.BE
{
    using System;
    using System.Xml.Serialization;
    using Elrevio.Framework.Bases.BackEnd;
    
    
    /// <summary>
    /// <para>Representa la colección de objetos del tipo <see cref="ProcesoBE" />.</para>
    /// <para>Entidad de negocio que representa la tabla <c>Proceso</c></para>.
    /// </summary>
    /// <remarks>
    /// Este código fue generado a partir de una plantilla. Los cambios manuales en
    /// este archivo se perderán si se vuelve a generar el código. Los cambios manuales
    /// en los archivos generados pueden causar un comportamiento incorrecto de la
    /// aplicación.
    /// </remarks>
    [Serializable()]
    [XmlRootAttribute("ProcesoList")]
    public class ProcesoList : Elrevio.Framework.Bases.BackEnd.Entities<ProcesoBE>
    {
        /// <summary>
        /// Rebuilds the list from XML whose root is "ProcesoList". Any other returned type throws
        /// at the cast, and null passes through as null.
        /// </summary>
        public static ProcesoList GetProcesoListFromXml(string pXml)
        {
            return ((ProcesoList)(Elrevio.Framework.Bases.BackEnd.Entity.GetObjectFromXml(typeof(ProcesoList), pXml)));
        }
    }
}
