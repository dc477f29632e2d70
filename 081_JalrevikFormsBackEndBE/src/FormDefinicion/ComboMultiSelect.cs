using System;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// Control combo de selección múltiple. Los valores elegidos se guardan según el destino de datos.
    /// </summary>
    [Serializable()]
    public class ComboMultiSelect : Control
    {
        /// <summary>
        /// DestinoDatos describes the table the multiple chosen values are saved to, beside the
        /// usual OrigenDatos.
        /// </summary>
        public DestinoDeDatos DestinoDatos;
        public string Descripcion;
        public TipoLista TipoDeLista;
        public ConfiguracionCombo ConfiguracionLista;
        public bool SoloLectura;
        public bool Requerido;
        public TipoOrdenamiento Ordenamiento;
    }
}
