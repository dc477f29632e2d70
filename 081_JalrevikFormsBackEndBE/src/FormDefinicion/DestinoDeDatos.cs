using System;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// Clase serializable para obtener datos de los valores que se guardarán en una tabla en los controles ComboMultiSelect.
    /// </summary>
    [Serializable()]
    public class DestinoDeDatos
    {
        /// <summary>
        /// Nullable IdOrigenDatos means no destination table may be chosen.
        /// </summary>
        public int? IdOrigenDatos;
        public string OrigenDatos;
        /// <summary>
        /// ClaveExterna is the column linking rows back to the parent record, and CampoValor is the
        /// column storing each chosen value.
        /// </summary>
        public int ClaveExternaIdAtributo;
        public string ClaveExternaNombre;
        public string ClaveExternaTipoDeDato;
        public int CampoValorIdAtributo;
        public string CampoValorNombre;
        public string CampoValorTipoDeDato;
    }
}
