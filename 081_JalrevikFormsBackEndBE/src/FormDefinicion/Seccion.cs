using System;
using System.Collections.Generic;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// Sección del Formulario. Representa cada bloque de un Formulario, que a su vez contiene columnas.
    /// </summary>
    [Serializable()]
    public class Seccion
    {
        /// <summary>
        /// Key is the Guid that formulas and visibility rules use to locate a section.
        /// </summary>
        public string Nombre;
        public List<Columna> Columnas;
        public Guid Key;
    }
}
