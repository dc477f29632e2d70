using System;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    ///  Clase que permite setear una lista desplegable dinámica con valores de una tabla ajena al formulario.
    /// </summary>
    [Serializable()]
    public class ListaValoresDinamicos
    {
        /// <summary>
        /// Rows come from Tabla, using CampoMostrar for display and CampoValor for the stored
        /// value.
        /// </summary>
        public int IdTabla;
        public string Tabla;
        public int IdCampoMostrar;
        public string CampoMostrar;
        public int IdCampoValor;
        public string CampoValor;
        /// <summary>
        /// A parent combo, found by its section Key and combo Key, filters this list through
        /// CampoFiltro for cascading lists.
        /// </summary>
        public Guid ParentSeccionKey;
        public Guid ParentComboKey;
        public int IdCampoFiltro;
        public string CampoFiltro;
    }
}
