using System;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion.Validaciones
{
    /// <summary>
    /// Validación por medio de expresión regular.
    /// </summary>
    [Serializable()]
    public class ValidacionExpresionRegular : Validacion
    {
        /// <summary>
        /// The pattern is stored in Expresion next to its catalog id and Nombre.
        /// </summary>
        public int IdExpresionRegular;
        public string Nombre;
        public string Expresion;
    }
}
