/*
 * Kind stored in Validacion.TipoDeValidacion; SinValidacion is zero, the default.
 */
using System;

namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    [Serializable()]
    public enum TipoValidacion { SinValidacion, PorComparacion, PorRango, PorExpresionRegular }
}
