using System;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{

    /// <summary>
    /// Control CheckBox para el diseño del Formulario
    /// </summary>
    [Serializable()]
    public class CheckBox : Control
    {
        /// <summary>
        /// Read-only and required flags are stored per checkbox, not inherited from Control.
        /// </summary>
        public string Descripcion;
        public bool SoloLectura;
        public bool Requerido;
    }
}
