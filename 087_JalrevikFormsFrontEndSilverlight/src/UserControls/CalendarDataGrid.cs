/*
 * Holds the settings for each kind of form control, such as calendar, combo, text box, search,
 * grid, label and section, plus a column, an attachment and the form itself. Each class is plain
 * state. Its System.ComponentModel attributes give each property a display name and a description
 * that can be read from metadata. The only logic is the KEY getter shared by seven of these
 * classes: it creates a Guid on the first read and returns that same value afterwards. The last
 * three classes each wrap one configuration object so it can be exposed as a single property.
 */
using System;
using System.ComponentModel;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;

namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls
{
    /// <summary>
    /// Calendar control settings. KEY, OrigenDatos and AtributoCampo use explicit backing fields
    /// and the rest are auto-properties. Nothing here ties the mapped attribute to the chosen data
    /// source, so the two can be set independently and need not match.
    /// </summary>
    public class CalendarProperties
    {
        private AtributoBE _atributoBE;
        private OrigenDeDatosTablaBE _origenDatosTabla;
        private Guid _key;

        /// <summary>
        /// ReadOnlyAttribute only marks the property as read-only in metadata for tools that honour
        /// it. Code can still call the setter, for example to restore a stored identifier.
        /// </summary>
        [DisplayName("calendarKEY")]
        [Description("Identificador")]
        [ReadOnly(true)]
        public Guid KEY
        {
            // The identifier is created lazily. On a new instance the first read stores a fresh
            // Guid, and every later read returns that same value. So reading KEY twice gives equal
            // results, while two separate instances get different keys.
            get
            {
                // The field still holding the default Guid is treated as "not yet assigned".
                // Assigning Guid.Empty through the setter therefore makes the next read generate a
                // brand new key rather than return the assigned value.
                if (_key == Guid.Empty)
                {
                    _key = Guid.NewGuid();
                }
                return _key;
            }
            set
            {
                // The setter stores the value without checks, which lets a previously saved key
                // replace the generated one. Any read before that assignment will already have
                // produced and stored a different key.
                _key = value;
            }
        }

        [DisplayName("calendarOrigendedatos")]
        [Description("Establece el origen de datos")]
        public OrigenDeDatosTablaBE OrigenDatos
        {
            get
            {
                return _origenDatosTabla;
            }
            set
            {
                _origenDatosTabla = value;
            }
        }

        [DisplayName("calendarAtributoCampo")]
        [TypeConverter("Datetime")]
        [Description("Establece el atributo o campo a mapear")]
        public AtributoBE AtributoCampo
        {
            get
            {
                return _atributoBE;
            }
            set
            {
                _atributoBE = value;
            }
        }

        /// <summary>
        /// Auto-properties start at their defaults until assigned: null for the string and the
        /// reference types, false for SoloLectura and Requerido.
        /// </summary>
        [DisplayName("calendarDescripcion")]
        [Description("Descripción a mostrar en la etiqueta del control")]
        public string Descripcion { get; set; }

        [DisplayName("calendarSoloLectura")]
        [Description("Establece si el control es de solo lectura")]
        public bool SoloLectura { get; set; }

        [DisplayName("calendarRequerido")]
        [Description("Establece si el control es requerido")]
        public bool Requerido { get; set; }

        [DisplayName("calendarValidaciones")]
        [Description("Establece las validaciones que se efecturaran al control")]
        public Validacion Validaciones { get; set; }

        [DisplayName("calendarComentario")]
        [Description("Comentario del control")]
        public ComentarioEntity ComentarioConfig { get; set; }

        [DisplayName("calendarDefaultValue")]
        [Description("Valor por defecto")]
        public string DefaultValue { get; set; }

        [DisplayName("calendarVisibilidad")]
        [Description("Establece una dependencia de visualizacion basada en un control lista")]
        public Visibilidad VisibilidadCondicionada { get; set; }

    }

    /// <summary>
    /// Column settings with no identifier. AnchoPorcentaje is a plain int with no range check here,
    /// so it starts at 0 and accepts negative values or values above 100 without complaint.
    /// </summary>
    public class ColumnProperties
    {
        [DisplayName("columnDescripcion")]
        [Description("Descripcion de la columna")]
        public string Descripcion { get; set; }

        [DisplayName("columnAncho")]
        [Description("Ancho de la columna")]
        public int AnchoPorcentaje { get; set; }
    }

    /// <summary>
    /// Combo control settings. KEY, OrigenDatos and AtributoCampo follow the same backing-field
    /// pattern as the calendar settings. It adds ConfiguracionLista and Ordenamiento for the list
    /// contents and their order, and has no DefaultValue property.
    /// </summary>
    public class ComboProperties
    {
        private AtributoBE _atributoBE;
        private OrigenDeDatosTablaBE _origenDatosTabla;
        private Guid _key;

        [DisplayName("comboKEY")]
        [Description("Identificador")]
        [ReadOnly(true)]
        public Guid KEY
        {
            // Same lazy identifier rule as the other KEY getters: a fresh Guid is created on the
            // first read while unset, and the same value is returned after that.
            get
            {
                if (_key == Guid.Empty)
                {
                    _key = Guid.NewGuid();
                }
                return _key;
            }
            set
            {
                _key = value;
            }
        }

        [DisplayName("comboOrigendedatos")]
        [Description("Establece el origen de datos")]
        public OrigenDeDatosTablaBE OrigenDatos
        {
            get
            {
                return _origenDatosTabla;
            }
            set
            {
                _origenDatosTabla = value;
            }
        }

        [DisplayName("comboCampo")]
        [Description("Establece el atributo o campo a mapear")]
        public AtributoBE AtributoCampo
        {
            get
            {
                return _atributoBE;
            }
            set
            {
                _atributoBE = value;
            }
        }

        [DisplayName("comboDescripcion")]
        [Description("Descripción a mostrar en la etiqueta del control")]
        public string Descripcion { get; set; }

        [DisplayName("comboConfigurarlista")]
        [Description("Establece las configuracion que se efecturaran al control")]
        public ConfiguracionCombo ConfiguracionLista { get; set; }

        [DisplayName("comboSoloLectura")]
        [Description("Establece si el control es de solo lectura")]
        public bool SoloLectura { get; set; }

        [DisplayName("comboRequerido")]
        [Description("Establece si el control es requerido")]
        public bool Requerido { get; set; }

        [DisplayName("comboValidaciones")]
        [Description("Establece las validaciones que se efecturaran al control")]
        public Validacion Validaciones { get; set; }

        [DisplayName("comboComentario")]
        [Description("Comentario del control")]
        public ComentarioEntity ComentarioConfig { get; set; }

        [DisplayName("comboVisibilidad")]
        [Description("Establece una dependencia de visualizacion basada en un control lista")]
        public Visibilidad VisibilidadCondicionada { get; set; }

        [DisplayName("comboOrdenamiento")]
        [Description("Ordenamiento de los elementos")]
        public TipoOrdenamiento Ordenamiento { get; set; }
    }

    /// <summary>
    /// Attachment settings carry only a label text, with no identifier or data binding.
    /// </summary>
    public class AttachProperties
    {
        [DisplayName("AdjuntoDescipcion")]
        [Description("Descripción a mostrar en la etiqueta del control")]
        public string Descripcion { get; set; }
    }

    /// <summary>
    /// Form-level settings. Name and Titulo are separate strings with different display names, so
    /// setting one does not fill in the other.
    /// </summary>
    public class FormularioProperties
    {
        [DisplayName("formularioDescripcion")]
        [Description("Titulo del Conector")]
        public string Name { get; set; }

        [DisplayName("formularioTitulo")]
        [Description("Título de la pantalla")]
        public string Titulo { get; set; }
    }

    /// <summary>
    /// Grid settings. The grid has no data source or mapped attribute of its own here; its
    /// configuration is held inside GrillaConfigEntity.
    /// </summary>
    public class GridProperties
    {
        private Guid _key;

        [DisplayName("grillaKEY")]
        [Description("Identificador")]
        [ReadOnly(true)]
        public Guid KEY
        {
            // Same lazy identifier rule: the first read on an unset instance stores a new Guid,
            // and later reads reuse it.
            get
            {
                if (_key == Guid.Empty)
                {
                    _key = Guid.NewGuid();
                }
                return _key;
            }
            set
            {
                _key = value;
            }
        }

        [DisplayName("grillaConfiguracion")]
        [Description("Establece la configuracion del control")]
        public GrillaConfigEntity Configuracion { get; set; }

        /// <summary>
        /// ReadOnly(false) explicitly marks the comment as editable in metadata, which is the same
        /// as leaving the attribute off.
        /// </summary>
        [DisplayName("grillaComentario")]
        [Description("Nombre de la grilla")]
        [ReadOnly(false)]
        public ComentarioEntity ComentarioConfig { get; set; }

        [DisplayName("grillaVisibilidad")]
        [Description("Establece una dependencia de visualizacion basada en un control lista")]
        public Visibilidad VisibilidadCondicionada { get; set; }
    }

    /// <summary>
    /// Label settings: an identifier, the text to display and the conditional visibility rule, with
    /// no data binding.
    /// </summary>
    public class LabelProperties
    {
        private Guid _key;

        [DisplayName("labelKEY")]
        [Description("Identificador")]
        [ReadOnly(true)]
        public Guid KEY
        {
            // The first read on an unset instance generates and stores the identifier, and later
            // reads return it unchanged.
            get
            {
                if (_key == Guid.Empty)
                {
                    _key = Guid.NewGuid();
                }
                return _key;
            }
            set
            {
                _key = value;
            }
        }

        [DisplayName("labelDescripcion")]
        [Description("Descripción a mostrar en la etiqueta del control")]
        public string Descripcion { get; set; }

        [DisplayName("labelVisibilidad")]
        [Description("Establece una dependencia de visualizacion basada en un control lista")]
        public Visibilidad VisibilidadCondicionada { get; set; }
    }

    /// <summary>
    /// Search control settings. Unlike the calendar and text box settings it has no SoloLectura
    /// flag. Its search configuration is wrapped in BusquedaConfigEntity rather than exposed
    /// directly.
    /// </summary>
    public class SearchProperties
    {
        private AtributoBE _atributoBE;
        private OrigenDeDatosTablaBE _origenDatosTabla;
        private Guid _key;

        [DisplayName("searchKEY")]
        [Description("Identificador")]
        [ReadOnly(true)]
        public Guid KEY
        {
            // Lazy identifier as in the other classes: the key is generated on the first read
            // while unset and stays stable afterwards unless overwritten.
            get
            {
                if (_key == Guid.Empty)
                {
                    _key = Guid.NewGuid();
                }
                return _key;
            }
            set
            {
                _key = value;
            }
        }

        [DisplayName("searchOrigendedatos")]
        [Description("Establece el origen de datos")]
        public OrigenDeDatosTablaBE OrigenDatos
        {
            get
            {
                return _origenDatosTabla;
            }
            set
            {
                _origenDatosTabla = value;
            }
        }

        [DisplayName("searchAtributoCampo")]
        [Description("Establece el atributo o campo a mapear")]
        public AtributoBE AtributoCampo
        {
            get
            {
                return _atributoBE;
            }
            set
            {
                _atributoBE = value;
            }
        }

        [DisplayName("searchDescripcion")]
        [Description("Descripción a mostrar en la etiqueta del control")]
        public string Descripcion { get; set; }

        [DisplayName("searchRequerido")]
        [Description("Establece si el control es requerido")]
        public bool Requerido { get; set; }

        /// <summary>
        /// Configuracion is null until assigned, and the wrapped Busqueda inside it can also be
        /// null, so readers have two levels to check.
        /// </summary>
        [DisplayName("searchConfiguracion")]
        [Description("Establece las validaciones que se efecturaran al control")]
        public BusquedaConfigEntity Configuracion { get; set; }

        [DisplayName("searchValidaciones")]
        [Description("Establece las validaciones que se efecturaran al control")]
        public Validacion Validaciones { get; set; }

        [DisplayName("searchComentario")]
        [Description("Comentario del control")]
        public ComentarioEntity ComentarioConfig { get; set; }

        [DisplayName("searchVisibilidad")]
        [Description("Establece una dependencia de visualizacion basada en un control lista")]
        public Visibilidad VisibilidadCondicionada { get; set; }

    }

    /// <summary>
    /// Section settings hold only an identifier and a description.
    /// </summary>
    public class SectionProperties
    {
        private Guid _key;

        [DisplayName("seccionKEY")]
        [Description("Identificador")]
        [ReadOnly(true)]
        public Guid KEY
        {
            // The identifier is generated on the first read while unset and reused after that.
            get
            {
                if (_key == Guid.Empty)
                {
                    _key = Guid.NewGuid();
                }
                return _key;
            }
            set
            {
                _key = value;
            }
        }

        [DisplayName("seccionDescripcion")]
        [Description("Descripción a mostrar en la etiqueta del control")]
        public string Descripcion { get; set; }

    }

    /// <summary>
    /// Text box settings. It has the same source, attribute and validation members as the calendar
    /// settings, plus Multilinea, Formulas and MaxLength.
    /// </summary>
    public class TexboxProperties
    {
        private AtributoBE _atributoBE;
        private OrigenDeDatosTablaBE _origenDatosTabla;
        private Guid _key;

        [DisplayName("textboxKEY")]
        [Description("Identificador")]
        [ReadOnly(true)]
        public Guid KEY
        {
            // Same lazy identifier rule: a Guid is created on the first read when none is stored,
            // and the same value is returned on every later read.
            get
            {
                if (_key == Guid.Empty)
                {
                    _key = Guid.NewGuid();
                }
                return _key;
            }
            set
            {
                _key = value;
            }
        }

        [DisplayName("textboxOrigendedatos")]
        [Description("Establece el origen de datos")]
        public OrigenDeDatosTablaBE OrigenDatos
        {
            get
            {
                return _origenDatosTabla;
            }
            set
            {
                _origenDatosTabla = value;
            }
        }

        [DisplayName("textboxAtributoCampo")]
        [Description("Establece el atributo o campo a mapear")]
        public AtributoBE AtributoCampo
        {
            get
            {
                return _atributoBE;
            }
            set
            {
                _atributoBE = value;
            }
        }

        [DisplayName("textboxDescripcion")]
        [Description("Descripción a mostrar en la etiqueta del control")]
        [DefaultValue(true)]
        public string Descripcion { get; set; }

        [DisplayName("textboxSoloLectura")]
        [Description("Establece si el control es de solo lectura")]
        public bool SoloLectura { get; set; }

        [DisplayName("textboxRequerido")]
        [Description("Establece si el control es requerido")]
        public bool Requerido { get; set; }

        [DisplayName("textboxMultilinea")]
        [Description("Establece si el control es multilinea")]
        public bool Multilinea { get; set; }

        [DisplayName("textboxValidaciones")]
        [Description("Establece las validaciones que se efecturarán al control")]
        public Validacion Validaciones { get; set; }

        [DisplayName("textboxComentario")]
        [Description("Comentario del control")]
        public ComentarioEntity ComentarioConfig { get; set; }

        [DisplayName("textboxVisibilidad")]
        [Description("Establece una dependencia de visualización basada en un control lista")]
        public Visibilidad VisibilidadCondicionada { get; set; }

        [DisplayName("textboxFormula")]
        [Description("Establece una fórmula")]
        public Formula Formulas { get; set; }

        /// <summary>
        /// MaxLength is an int that starts at 0 when not set, and nothing in this class checks or
        /// clamps it.
        /// </summary>
        [DisplayName("textboxMaxLength")]
        [Description("Largo máximo del texto")]
        public int MaxLength { get; set; }
    }

    /// <summary>
    /// Wraps one Busqueda instance so the search settings expose it as a single property.
    /// ConfigBusqueda stays null until assigned.
    /// </summary>
    public class BusquedaConfigEntity
    {
        public Busqueda ConfigBusqueda { get; set; }
    }

    /// <summary>
    /// Wraps the comment text. Several settings classes hold this wrapper rather than the string
    /// itself, so both the wrapper and Comentario may be null.
    /// </summary>
    public class ComentarioEntity
    {
        public string Comentario { get; set; }
    }

    /// <summary>
    /// Wraps one Grilla instance for GridProperties.Configuracion. ConfigGrilla stays null until
    /// assigned.
    /// </summary>
    public class GrillaConfigEntity
    {
        public Grilla ConfigGrilla { get; set; }
    }
}
