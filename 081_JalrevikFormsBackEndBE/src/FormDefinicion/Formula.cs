/*
 * Abstract base for a TextBox formula. XmlInclude and KnownType let both serializers round-trip
 * FormulaControles and FormulaValorFijo through a Formula-typed field.
 */
using System;
using System.Xml.Serialization;

namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    [Serializable()]
    [XmlInclude(typeof(Formulas.FormulaControles))]
    [XmlInclude(typeof(Formulas.FormulaValorFijo))]
    [System.Runtime.Serialization.KnownType(typeof(Formulas.FormulaControles))]
    [System.Runtime.Serialization.KnownType(typeof(Formulas.FormulaValorFijo))]
    public abstract class Formula
    {
        public TipoFormula TipoDeFormula;
    }
}
