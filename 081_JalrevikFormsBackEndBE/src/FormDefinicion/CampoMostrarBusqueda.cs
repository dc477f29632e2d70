using System;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// Clase serializable que guarda la configuración de los campos a mostrar, filtrar u ordenar en una grilla.
    /// </summary>
    [Serializable()]
    public class CampoMostrarBusqueda
    {
        /// <summary>
        /// IdCampo and NombreCampo identify the same field by id and by name, and both are
        /// serialized.
        /// </summary>
        public string NombreCampo;
        public int IdCampo;
        /// <summary>
        /// A field can be a filter, a displayed column, both, or neither.
        /// </summary>
        public bool EsFiltro;
        public bool EsCampoMostrar;
        public string TipoDato;
    }
}
