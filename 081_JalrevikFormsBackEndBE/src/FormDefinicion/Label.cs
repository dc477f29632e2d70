using System;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// Control label. Solamente para anotaciones en el Formulario.
    /// </summary>
    [Serializable()]
    public class Label : Control
    {
        /// <summary>
        /// A Label has no Requerido or SoloLectura because it holds no input.
        /// </summary>
        public string Descripcion;
    }
}
