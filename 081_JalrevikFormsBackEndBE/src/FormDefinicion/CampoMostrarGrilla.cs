using System;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// Clase serializable que guarda la configuración de los campos a mostrar, filtrar u ordenar en una grilla.
    /// </summary>
    [Serializable()]
    public class CampoMostrarGrilla
    {
        /// <summary>
        /// Same shape as CampoMostrarBusqueda plus EsTotalizador, which marks a grid column for
        /// totals.
        /// </summary>
        public string NombreCampo;
        public int IdCampo;
        public bool EsFiltro;
        public bool EsCampoMostrar;
        public bool EsTotalizador;
        public string TipoDato;
    }
}
