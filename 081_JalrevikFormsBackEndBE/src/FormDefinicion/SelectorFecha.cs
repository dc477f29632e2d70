using System;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// Hora stores only a time, and FechaHora stores both a date and a time.
    /// </summary>
    [Serializable()]
    public enum FormatoFecha { Fecha, FechaHora, Hora }
    /// <summary>
    /// Control selector de fecha, hora o Fecha y Hora.
    /// </summary>
    public class SelectorFecha : Control
    {
        /// <summary>
        /// SelectorFecha has no [Serializable] attribute, unlike its siblings; XmlSerializer does
        /// not require it.
        /// </summary>
        public string Descripcion;
        public bool SoloLectura;
        public bool Requerido;
        public FormatoFecha Formato;
    }
}
