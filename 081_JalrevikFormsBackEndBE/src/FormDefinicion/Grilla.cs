using System;
using System.Collections.Generic;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// Control de grilla para el diseño de un Formulario. Se hace ABM de registros en otra tabla desde un Form padre por medio de este control. Los controles de la grilla se definen dentro de ella.
    /// </summary>
    [Serializable()]
    public class Grilla : Control
    {
        /// <summary>
        /// A grid edits rows of another table, and its child controls live in Secciones, nested
        /// like a form.
        /// </summary>
        public int IdTabla;
        public string Tabla;
        public List<CampoMostrarGrilla> CamposMostrarEnGrilla;
        /// <summary>
        /// CampoKey is the key in the source table, and DestTableCampoKey is the key in the
        /// destination table.
        /// </summary>
        public string CampoKey;
        public string DestTableName;
        public string DestTableCampoKey;
        public List<Seccion> Secciones;
        public string AtrId;

        /// <summary>
        /// These flags say whether inserts, deletes and updates on the destination table are
        /// allowed.
        /// </summary>
        public bool TablaDestinoAltas;
        public bool TablaDestinoBajas;
        public bool TablaDestinoModificaciones;
    }
}
