/*
 * Kind stored in Formula.TipoDeFormula; SinFormular is zero, the field's default.
 */
using System;

namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    [Serializable()]
    public enum TipoFormula { SinFormular, FormulaControles, FormulaValorFijo }
}
