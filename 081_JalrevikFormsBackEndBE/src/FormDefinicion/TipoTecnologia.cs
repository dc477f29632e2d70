/*
 * Technology choice; ASPNET is its only member and the default.
 */
using System;

namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    [Serializable()]
    public enum TipoTecnologia { ASPNET }
}
