using System;

namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion.Formulas
{
    /// <summary>
    /// Permite armar una formula con un valor fijo (A. Key operador N)
    /// </summary>
    public class FormulaValorFijo : Formula
    {
        /// <summary>
        /// Result is A Operador Valor. For example, A = 10 with Multiplicacion and Valor 1.5 gives
        /// 15.
        /// </summary>
        public Guid SeccionA_Key;
        public Guid ControlA_Key;
        public TipoDeOperador Operador;
        public decimal Valor;
    }
}
