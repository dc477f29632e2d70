using System;

namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion.Validaciones
{
    /// <summary>
    /// Clase que valida un control y determina el mínimo y máximo rango de datos con un valor fijo o bien multiplicado por una constante dada.
    /// </summary>
    [Serializable()]
    public class ValidacionRango : Validacion
    {
        /// <summary>
        /// Each bound has its own TipoDeComparacion. With PorValorFijo, ValorMinimo or ValorMaximo
        /// holds the value as text, parsed using TipoDato.
        /// </summary>
        public TipoDeDato TipoDato;
        public TipoDeComparacion TipoComparacionValorMinimo;
        public TipoDeComparacion TipoComparacionValorMaximo;
        public string ValorMinimo;
        public string ValorMaximo;
        /// <summary>
        /// The Minimo and Maximo table and field pairs are used only when their bound compares by
        /// database field or attribute.
        /// </summary>
        public int? IdOrigenDatosTablaMinimo;
        public string OrigenDatosTablaMinimo;
        public int? IdAtributoCampoMinimo;
        public string AtributoCampoMinimo;
        public int? IdOrigenDatosTablaMaximo;
        public string OrigenDatosTablaMaximo;
        public int? IdAtributoCampoMaximo;
        public string AtributoCampoMaximo;
    }
}
