using System;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// Lista desplegable fija.
    /// </summary>
    [Serializable()]
    public class ListaValoresFijos
    {
        /// <summary>
        /// Texto is shown to the user, and Valor is the value stored.
        /// </summary>
        public string Texto;
        public string Valor;
    }
}
