using System;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// Control para subir archivos adjuntos en un Formulario.
    /// </summary>
    [Serializable()]
    public class ArchivoAdjunto : Control
    {
        /// <summary>
        /// IdTabla and Tabla name the target table, and IdCampo and Campo name its column, each by
        /// id and by name.
        /// </summary>
        public bool Requerido;
        public int IdTabla;
        public string Tabla;
        public int IdCampo;
        public string Campo;
    }
}
