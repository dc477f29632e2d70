using System;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// Origen de Datos. Indica dónde encontrar el dato para el control.
    /// </summary>
    [Serializable()]
    public class OrigenDeDatos
    {
        /// <summary>
        /// IdOrigenDatos is nullable, so a control may have no bound data source.
        /// </summary>
        public int? IdOrigenDatos;
        public string OrigenDatos;
        /// <summary>
        /// The field is kept both by attribute id and by name, together with its data type text.
        /// </summary>
        public int IdAtributoCampo;
        public string AtributoCampo;
        public string TipoDato;
    }
}
