using System;
using System.Collections.Generic;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// Control de búsqueda. El usuario busca valores en una pantalla extra para seleccionar un único valor...
    /// </summary>
    [Serializable()]
    public class Busqueda : Control
    {
        /// <summary>
        /// The lookup stores one value: CampoValor is saved, while CampoMostrar is shown to the
        /// user.
        /// </summary>
        public bool Requerido;
        public int IdTabla;
        public string Tabla;
        public int IdCampoMostrar;
        public string CampoMostrar;
        public int IdCampoValor;
        public string CampoValor;
        /// <summary>
        /// CampoFiltro is kept by id and by name, like the other referenced fields.
        /// </summary>
        public int IdCampoFiltro;
        public string CampoFiltro;
        public List<CampoMostrarBusqueda> CamposMostrarEnBusqueda;
    }
}
