namespace Jalrevik.Forms.FrontEnd.Silverlight.Enums
{
    /// <summary>
    /// DiseñarFormulario_TipoControl
    /// </summary>
    public enum DiseñarFormulario_TipoControl
    {
        /// <summary>
        /// Formulario
        /// </summary>
        Formulario = 0,
        /// <summary>
        /// Seccion
        /// </summary>
        Seccion = 1,
        /// <summary>
        /// Columna
        /// </summary>
        Columna = 2,
        /// <summary>
        /// CajaTexto
        /// </summary>
        CajaTexto = 3,
        /// <summary>
        /// Etiqueta
        /// </summary>
        Etiqueta = 4,
        /// <summary>
        /// Calendario
        /// </summary>
        Calendario = 5,
        /// <summary>
        /// Grilla
        /// </summary>
        Grilla = 6,
        /// <summary>
        /// ControlBusqueda
        /// </summary>
        ControlBusqueda = 7,
        /// <summary>
        /// ListaDesplegable
        /// </summary>
        ListaDesplegable = 8,
        /// <summary>
        /// Attachment
        /// </summary>
        Adjunto = 9,
        /// <summary>
        /// AttachmentPerItem
        /// </summary>
        AdjuntoPorItem = 10,
        /// <summary>
        /// ListamultiSeleccion
        /// </summary>
        ListaDesplegableMultiSeleccion = 11,
        /// <summary>
        /// Checkbox
        /// </summary>
        CheckBox = 12
    }
}
