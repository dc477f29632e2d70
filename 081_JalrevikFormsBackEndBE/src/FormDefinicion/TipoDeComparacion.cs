/*
 * Chooses the source that comparison and range validations check against.
 */
using System;

namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    [Serializable()]
    public enum TipoDeComparacion { PorCampoBaseDatos, PorAtributoJalrevik, PorValorFijo }
}
