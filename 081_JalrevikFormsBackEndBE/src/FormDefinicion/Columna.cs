using System;
using System.Collections.Generic;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// Columna del Formulario. Una Sección tendrá varios de estos objetos que representan las columnas.
    /// </summary>
    [Serializable()]
    public class Columna
    {
        /// <summary>
        /// AnchoPorcentaje is stored as a whole-number percentage of the section width.
        /// </summary>
        public string Nombre;
        public int AnchoPorcentaje;
        /// <summary>
        /// Holds the Control base type, so each concrete control must be listed in XmlInclude on
        /// Control.
        /// </summary>
        public List<Control> Controles;


    }
}
