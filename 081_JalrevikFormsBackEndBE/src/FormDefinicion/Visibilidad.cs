using System;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// Clase que establece la visibilidad de un control si se cumple una condición.
    /// </summary>
    [Serializable()]
    public class Visibilidad
    {
        /// <summary>
        /// The parent combo is found through its section Key and its own Key. The control shows
        /// only when that combo's value equals ValorVisible.
        /// </summary>
        public Guid keySeccionPadre;
        public string NombreSeccionPadre;
        public Guid keyListaDesplegablePadre;
        public string NombreListaDesplegable;
        public string ValorVisible;
    }
}
