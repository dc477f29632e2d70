/*
 * Lists the nine control kinds, one per concrete Control subclass, and is stored in
 * Control.TipoDeControl.
 */
using System;

namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    [Serializable()]
    public enum TipoControl
    {
        TextBox,
        Label,
        SelectorFecha,
        Combo,
        Grilla,
        Busqueda,
        ArchivoAdjunto,
        ComboMultiSelect,
        CheckBox
    }
}
