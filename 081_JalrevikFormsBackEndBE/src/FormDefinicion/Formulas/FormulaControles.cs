using System;

namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion.Formulas
{
    /// <summary>
    /// Clase que permite hacer una formula (A. Key operador N) = FormulaA, y (B. Key) operador M) = FormulaB, luego se calcula (FormulaA operador FormulaB)
    /// </summary>
    public class FormulaControles : Formula
    {
        /// <summary>
        /// Each operand is found by its section Key plus its control Key, and the result is A
        /// Operador B.
        /// </summary>
        public Guid SeccionA_Key;
        public Guid ControlA_Key;
        public TipoDeOperador Operador;
        public Guid SeccionB_Key;
        public Guid ControlB_Key;
    }
}
