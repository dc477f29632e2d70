/*
 * Builds the nodes of a form designer tree. Each FormularioItem pairs a control type with its
 * properties object, a 16x16 icon and a display label, and keeps its child nodes in an observable
 * Items collection, so forms, sections, columns and controls nest inside one another. The
 * constructor does all setup in one pass: from the control type it picks the properties cast, the
 * icon and the title key, then adds any children passed in, then builds the label as "title:
 * name". Every setter except ControlType raises PropertyChanged, so bound views refresh when a
 * node is edited.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;
using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.Enums;
using Jalrevik.Forms.FrontEnd.Silverlight.UserControls;

namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    /// <summary>
    /// A node keeps no reference to its parent, so the tree can only be walked downward through
    /// Items.
    /// </summary>
    public class FormularioItem : INotifyPropertyChanged
    {
        private string _controlLabel;
        private bool _EvitaHacerActivityEnd;
        private bool _CompatibilidadMobile;
        private bool _AdjuntoLabel;
        private object _controlProperties;
        private ImageSource _imageSource;
        private ObservableCollection<FormularioItem> _items;

        /// <summary>
        /// This auto-property raises no change notification. Reassigning it after construction
        /// neither updates bindings nor recomputes the icon, title or properties cast that the
        /// constructor chose from it.
        /// </summary>
        public DiseñarFormulario_TipoControl ControlType { get; set; }

        public string ControlLabel
        {
            get
            {
                return this._controlLabel;
            }
            set
            {
                this._controlLabel = value;
                NotifyPropertyChanged("ControlLabel");
            }
        }

        public bool EvitaHacerActivityEnd
        {
            get
            {
                return this._EvitaHacerActivityEnd;
            }
            set
            {
                this._EvitaHacerActivityEnd = value;
                NotifyPropertyChanged("EvitaHacerActivityEnd");
            }
        }

        public bool CompatibilidadMobile
        {
            get
            {
                return this._CompatibilidadMobile;
            }
            set
            {
                this._CompatibilidadMobile = value;
                NotifyPropertyChanged("CompatibilidadMobile");
            }
        }

        public bool AdjuntoLabel
        {
            get
            {
                return this._AdjuntoLabel;
            }
            set
            {
                this._AdjuntoLabel = value;
                NotifyPropertyChanged("AdjuntoLabel");
            }
        }

        public object ControlProperties
        {
            get
            {
                return this._controlProperties;
            }
            set
            {
                this._controlProperties = value;
                
                // Assigning a TexboxProperties replaces the label with its bare Descripcion and
                // drops the "title: name" form the constructor builds; any other properties type
                // leaves the label as it is. ControlLabel raises its own notification before
                // ControlProperties does.
                if (this._controlProperties is TexboxProperties)
                {
                    ControlLabel = ((TexboxProperties)this._controlProperties).Descripcion;
                }
                NotifyPropertyChanged("ControlProperties");
            }
        }

        public ImageSource ControlIcon
        {
            get
            {
                return this._imageSource;
            }
            set
            {
                this._imageSource = value;
                NotifyPropertyChanged("ControlIcon");
            }
        }

        public ObservableCollection<FormularioItem> Items
        {
            get
            {
                return this._items;
            }
            set
            {
                this._items = value;
                NotifyPropertyChanged("Items");
            }
        }

        /// <summary>
        /// pControlProperties must be the properties class that matches pControlType, or the cast
        /// in the switch throws InvalidCastException. pControlLabel must not be null, because its
        /// Length is read for truncation.
        /// </summary>
        public FormularioItem(string pControlLabel, DiseñarFormulario_TipoControl pControlType, Object pControlProperties, params FormularioItem[] pmyItems)
        {
            String szTitle = string.Empty;

            this.ControlType = pControlType;

            // Each case casts the properties object, loads the type's icon from a relative path
            // and looks up the title by a "vwDiseñarFormularioView|" key. A control type with no
            // case leaves ControlProperties and ControlIcon null and the title empty, so the label
            // comes out as ": name".
            switch (pControlType)
            {
                case DiseñarFormulario_TipoControl.Formulario:
                    this.ControlProperties = (FormularioProperties)pControlProperties;
                    this.ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "Formulario.png"), UriKind.Relative));
                    szTitle = StringLibraryHelper.GetString("vwDiseñarFormularioView|Formulario");
                    break;

                case DiseñarFormulario_TipoControl.Seccion:
                    this.ControlProperties = (SectionProperties)pControlProperties;
                    this.ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "Seccion.png"), UriKind.Relative));
                    szTitle = StringLibraryHelper.GetString("vwDiseñarFormularioView|Seccion");
                    break;

                case DiseñarFormulario_TipoControl.Adjunto:
                    // Adjunto nodes carry SectionProperties, the same as Seccion nodes, and share
                    // Adjunto.png with AdjuntoPorItem.
                    this.ControlProperties = (SectionProperties)pControlProperties;
                    this.ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "Adjunto.png"), UriKind.Relative));
                    szTitle = StringLibraryHelper.GetString("vwDiseñarFormularioView|Adjunto");
                    break;

                case DiseñarFormulario_TipoControl.Columna:
                    this.ControlProperties = (ColumnProperties)pControlProperties;
                    this.ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "Columna.png"), UriKind.Relative));
                    szTitle = StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna");
                    break;

                case DiseñarFormulario_TipoControl.CajaTexto:
                    this.ControlProperties = (TexboxProperties)pControlProperties;
                    this.ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "ControlCajaTexto.png"), UriKind.Relative));
                    // The ControlProperties setter call just above has already copied Descripcion
                    // into the label, and the "title: name" label built at the end of the
                    // constructor replaces it again. Descripcion is read directly here, so a null
                    // properties object throws NullReferenceException.
                    this.ControlLabel = ((TexboxProperties)pControlProperties).Descripcion;
                    szTitle = StringLibraryHelper.GetString("vwDiseñarFormularioView|CajaTexto");
                    break;

                case DiseñarFormulario_TipoControl.Etiqueta:
                    this.ControlProperties = (LabelProperties)pControlProperties;
                    this.ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "Etiqueta.png"), UriKind.Relative));
                    szTitle = StringLibraryHelper.GetString("vwDiseñarFormularioView|Etiqueta");
                    break;

                case DiseñarFormulario_TipoControl.Calendario:
                    this.ControlProperties = (CalendarProperties)pControlProperties;
                    this.ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "Calendario.png"), UriKind.Relative));
                    szTitle = StringLibraryHelper.GetString("vwDiseñarFormularioView|Calendario");
                    break;

                case DiseñarFormulario_TipoControl.Grilla:
                    this.ControlProperties = (GridProperties)pControlProperties;
                    this.ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "ControlGrilla.png"), UriKind.Relative));
                    szTitle = StringLibraryHelper.GetString("vwDiseñarFormularioView|Grilla");
                    break;
                case DiseñarFormulario_TipoControl.ControlBusqueda:
                    this.ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "ControlBusqueda.png"), UriKind.Relative));
                    this.ControlProperties = (SearchProperties)pControlProperties;
                    szTitle = StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlBusqueda");
                    break;
                // This reuses the Adjunto icon, but it expects UploadFileProperties and has its
                // own title key.
                case DiseñarFormulario_TipoControl.AdjuntoPorItem:
                    this.ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "Adjunto.png"), UriKind.Relative));
                    this.ControlProperties = (UploadFileProperties)pControlProperties;
                    szTitle = StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlUploadFile");
                    break;
                case DiseñarFormulario_TipoControl.ListaDesplegable:
                    this.ControlProperties = (ComboProperties)pControlProperties;
                    this.ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "ControlCombo.png"), UriKind.Relative));
                    // As with the text box, Descripcion is read directly, so a null
                    // ComboProperties throws here, and the label set here is replaced at the end
                    // of the constructor.
                    this.ControlLabel = ((ComboProperties)pControlProperties).Descripcion;
                    szTitle = StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegable");
                    break;
                // Multi-select lists share ControlCombo.png with single-select lists; only the
                // properties type and the title key differ.
                case DiseñarFormulario_TipoControl.ListaDesplegableMultiSeleccion:
                    this.ControlProperties = (ComboMultiSelectProperties)pControlProperties;
                    this.ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "ControlCombo.png"), UriKind.Relative));
                    this.ControlLabel = ((ComboMultiSelectProperties)pControlProperties).Descripcion;
                    szTitle = StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegableMultiSeleccion");
                    break;

                case DiseñarFormulario_TipoControl.CheckBox:
                    this.ControlProperties = (CheckBoxProperties)pControlProperties;
                    this.ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "CheckBox.png"), UriKind.Relative));
                    this.ControlLabel = ((CheckBoxProperties)pControlProperties).Descripcion;
                    szTitle = StringLibraryHelper.GetString("vwDiseñarFormularioView|CheckBox");
                    break;
            }
            // Children start with the nodes passed in pmyItems.
            this._items = new ObservableCollection<FormularioItem>();
            // A params array is empty, not null, when no children are given; null arrives only if
            // a caller passes null explicitly, and then the node starts with no children. Children
            // are added to the field directly, so no Items notification is raised here.
            if (pmyItems != null)
            {
                foreach (FormularioItem item in pmyItems)
                {
                    this._items.Add(item);
                }
            }

            // Names longer than 20 characters are cut to 17 characters plus "...", which keeps 20
            // in total. A 25-character name becomes its first 17 characters followed by "...", and
            // a name of exactly 20 is kept whole.
            if (pControlLabel.Length > 20)
            {
                pControlLabel = string.Format("{0}...", pControlLabel.Substring(0, 17));
            }
            // This sets the final label for every control type and overwrites any Descripcion
            // label set in the switch. For example, a title T and the name "Total" give "T:
            // Total".
            this.ControlLabel = string.Format("{0}: {1}", szTitle, pControlLabel);

            
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Handlers can only attach after construction, so the notifications raised while the
        /// constructor runs reach no one.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            // When no handler is attached the event is null, and this check skips raising it to
            // avoid a NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}
