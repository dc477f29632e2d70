using System;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion.Validaciones
{
    /// <summary>
    /// Clase que valida un campo comparando su contenido con otro de una tabla.
    /// </summary>
    [Serializable()]
    public class ValidacionComparacion : Validacion
    {
        /// <summary>
        /// Operador is free text, not an enum, so any string is accepted during deserialization.
        /// </summary>
        public string Valor;
        public TipoDeComparacion TipoComparacion;
        public string Operador;
        public TipoDeDato TipoDato;
        /// <summary>
        /// The table and field members apply only when TipoComparacion points to a database field
        /// or attribute.
        /// </summary>
        public int? IdOrigenDatosTabla;
        public string OrigenDatosTabla;
        public int? IdAtributoCampo;
        public string AtributoCampo;
    }
}
