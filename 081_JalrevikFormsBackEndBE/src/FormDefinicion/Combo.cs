using System;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// Control combo para el diseño del Formulario
    /// </summary>
    [Serializable()]
    public class Combo : Control
    {
        /// <summary>
        /// TipoDeLista selects which part of ConfiguracionLista applies: the fixed list or the
        /// dynamic one.
        /// </summary>
        public string Descripcion;
        public TipoLista TipoDeLista;
        public ConfiguracionCombo ConfiguracionLista;
        public bool SoloLectura;
        public bool Requerido;
        public TipoOrdenamiento Ordenamiento;
    }
}
