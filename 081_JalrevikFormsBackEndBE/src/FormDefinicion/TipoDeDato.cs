/*
 * Tells comparison and range validations how to read their string values.
 */
using System;

namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{ 
    [Serializable()]
    public enum TipoDeDato { Alfanumerico, Numerico, Fecha }
}
