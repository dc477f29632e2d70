using System;
using System.Collections.Generic;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// The default value is ListaFija, since it is 0.
    /// </summary>
    [Serializable()]
    public enum TipoLista { ListaFija, ListaDinamica }
    /// <summary>
    /// Clase que determina la configuración de una lista desplegable. Puede ser fija o dinámica.
    /// </summary>
    [Serializable()]
    public class ConfiguracionCombo
    {
        /// <summary>
        /// Both members may be filled, but TipoDeLista on the control decides which one is read.
        /// </summary>
        public List<ListaValoresFijos> ListaFija;
        public ListaValoresDinamicos ListaDinamica;
    }
}
