/*
 * Abstract base for every form control. Each concrete control subclass adds its own settings on
 * top of these shared fields, and a Columna keeps its controls in a list typed as Control.
 * XmlInclude lets XmlSerializer write and read those subclasses through the base type, and
 * KnownType does the same for DataContractSerializer. A new subclass needs an entry in both lists,
 * or it cannot round-trip when held through a Control-typed field.
 */
using System;
using System.Xml.Serialization;
namespace Jalrevik.Forms.BackEnd.BE.FormDefinicion
{
    /// <summary>
    /// Control genérico del Formulario. Las propiedades son las mínimas para poder diseñar una sección de un Formulario.
    /// </summary>
    [Serializable()]
    [XmlInclude(typeof(Busqueda))]
    [XmlInclude(typeof(Combo))]
    [XmlInclude(typeof(ArchivoAdjunto))]
    [XmlInclude(typeof(Grilla))]
    [XmlInclude(typeof(Label))]
    [XmlInclude(typeof(SelectorFecha))]
    [XmlInclude(typeof(TextBox))]
    [XmlInclude(typeof(Validaciones.ValidacionComparacion))]
    [XmlInclude(typeof(Validaciones.ValidacionExpresionRegular))]
    [XmlInclude(typeof(Validaciones.ValidacionRango))]
    [XmlInclude(typeof(ComboMultiSelect))]
    [XmlInclude(typeof(CheckBox))]

    [System.Runtime.Serialization.KnownType(typeof(Busqueda))]
    [System.Runtime.Serialization.KnownType(typeof(Combo))]
    [System.Runtime.Serialization.KnownType(typeof(ArchivoAdjunto))]
    [System.Runtime.Serialization.KnownType(typeof(Grilla))]
    [System.Runtime.Serialization.KnownType(typeof(Label))]
    [System.Runtime.Serialization.KnownType(typeof(SelectorFecha))]
    [System.Runtime.Serialization.KnownType(typeof(TextBox))]
    [System.Runtime.Serialization.KnownType(typeof(ComboMultiSelect))]
    [System.Runtime.Serialization.KnownType(typeof(CheckBox))]
    public abstract class Control
    {
        public string Nombre;
        public string Comentario;
        public OrigenDeDatos OrigenDatos;
        public Validacion ValidacionControl;
        /// <summary>
        /// States the kind of control as a value. TipoControl has one member for each control
        /// subclass registered above.
        /// </summary>
        public TipoControl TipoDeControl;
        public string DefaultValue;
        public Visibilidad VisibilidadCondicionada;
        public Guid Key;
        public bool InsideGrid;
    }
}
