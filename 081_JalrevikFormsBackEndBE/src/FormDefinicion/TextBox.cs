using System;
using System.Xml.Serialization;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// Control de texto. Tiene varias propiedades para poder configurarlo: Requerido, SoloLectura, MultíLinea, Formula, MaxLength.
    /// </summary>
    [Serializable()]
    [XmlInclude(typeof(Formulas.FormulaValorFijo))]
    [XmlInclude(typeof(Formulas.FormulaControles))]
    public class TextBox : Control
    {
        public string Descripcion;
        public bool SoloLectura;
        public bool Requerido;
        public bool MultiLinea;
        /// <summary>
        /// Formula may be null, or its TipoDeFormula may be SinFormular.
        /// </summary>
        public Formula Formula;
        /// <summary>
        /// MaxLength is stored as an int, with no range enforced here.
        /// </summary>
        public int MaxLength;
    }
}
