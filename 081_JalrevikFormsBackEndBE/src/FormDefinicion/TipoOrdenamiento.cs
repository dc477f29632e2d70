/*
 * Sort order for combo lists; Ascendente is zero, the default.
 */
using System;

namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    [Serializable()]
    public enum TipoOrdenamiento { Ascendente, Descendente, Ninguno }
}
