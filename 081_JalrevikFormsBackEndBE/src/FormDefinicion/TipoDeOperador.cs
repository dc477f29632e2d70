/*
 * Arithmetic operator that FormulaControles and FormulaValorFijo apply between operands.
 */
using System;

namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    [Serializable()]
    public enum TipoDeOperador { Suma, Resta, Multiplicacion, Division }
}
