/*
 * Abstract base for a control's validation rule, held in Control.ValidacionControl. XmlInclude and
 * KnownType register its three subclasses, so either serializer can write and read the concrete
 * rule through the base-typed field.
 */
using System;
using System.Xml.Serialization;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// Validación genérica de un control del Formulario.
    /// </summary>
    [Serializable()]
    [XmlInclude(typeof(Validaciones.ValidacionComparacion))]
    [XmlInclude(typeof(Validaciones.ValidacionExpresionRegular))]
    [XmlInclude(typeof(Validaciones.ValidacionRango))]
    [System.Runtime.Serialization.KnownType(typeof(Validaciones.ValidacionComparacion))]
    [System.Runtime.Serialization.KnownType(typeof(Validaciones.ValidacionExpresionRegular))]
    [System.Runtime.Serialization.KnownType(typeof(Validaciones.ValidacionRango))]
    public abstract class Validacion
    {
        public TipoValidacion TipoDeValidacion;
    }
}
