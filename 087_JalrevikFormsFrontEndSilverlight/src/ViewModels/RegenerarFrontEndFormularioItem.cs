/*
 * Builds a single node of a form-design tree. The node shows an icon, a label made from a
 * localized control-type name plus the caller's text, and the typed property object of that
 * control. The constructor uses the control type to choose the cast of the property object, the
 * 16x16 image under ../Images/16x16/ and the resource key for the type name. It shortens long
 * caller text before composing the label. Child nodes passed to the constructor are placed in
 * Items. ControlLabel, ControlProperties, ControlIcon and Items raise PropertyChanged when set.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Jalrevik.Forms.FrontEnd.Silverlight.Enums;
using Jalrevik.Forms.FrontEnd.Silverlight.UserControls;
using Jalrevik.Forms.FrontEnd.Silverlight.Helper;
using Jalrevik.Forms.FrontEnd.Helper;
using System.Windows.Media;

namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{

    public class RegenerarFrontEndFormularioItem : INotifyPropertyChanged
    {
        #region Propiedades

        private string _controlLabel;

        public string ControlLabel
        {
            get { return _controlLabel; }
            set
            {
                _controlLabel = value;
                NotifyPropertyChanged("ControlLabel");
            }
        }

        private bool _AdjuntoLabel;

        public bool AdjuntoLabel
        {
            get { return _AdjuntoLabel; }
            set
            {
                _AdjuntoLabel = value;
                NotifyPropertyChanged("AdjuntoLabel");
            }
        }

        /// <summary>
        /// ControlType is a plain auto-property, so changing it raises no notification and does not
        /// update the icon or the label.
        /// </summary>
        public DiseñarFormulario_TipoControl ControlType { get; set; }

        private object _controlProperties;

        public object ControlProperties
        {
            get { return _controlProperties; }
            set
            {
                _controlProperties = value;
                // After construction, assigning a TexboxProperties replaces the label with its
                // Descripcion alone, without the type-name prefix.
                if (_controlProperties is TexboxProperties)
                {
                    ControlLabel = ((TexboxProperties)_controlProperties).Descripcion;
                }
                NotifyPropertyChanged("ControlProperties");
            }
        }

        private ImageSource _imageSource;

        public ImageSource ControlIcon
        {
            get { return _imageSource; }
            set
            {
                _imageSource = value;
                NotifyPropertyChanged("ControlIcon");

            }
        }

        private ObservableCollection<FormularioItem> _items;

        public ObservableCollection<FormularioItem> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                NotifyPropertyChanged("Items");
            }
        }

        #endregion

        #region Constructores

        public RegenerarFrontEndFormularioItem(string pControlLabel, DiseñarFormulario_TipoControl pControlType, object pControlProperties, params FormularioItem[] pmyItems)
        {
            string l_NombreControl = string.Empty;
            ControlType = pControlType;
            // Each case casts the properties to the class that matches the control type, so a
            // mismatched object throws InvalidCastException. A type with no case leaves the
            // properties and icon unset and the type name empty, which gives a label such as ":
            // Nombre".
            switch (pControlType)
            {
                case DiseñarFormulario_TipoControl.Formulario:
                    ControlProperties = (FormularioProperties)pControlProperties;
                    ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "Formulario.png"), UriKind.Relative));
                    l_NombreControl = StringLibraryHelper.GetString("vwDiseñarFormularioView|Formulario");
                    break;
                case DiseñarFormulario_TipoControl.Seccion:
                    ControlProperties = (SectionProperties)pControlProperties;
                    ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "Seccion.png"), UriKind.Relative));
                    l_NombreControl = StringLibraryHelper.GetString("vwDiseñarFormularioView|Seccion");
                    break;
                case DiseñarFormulario_TipoControl.Adjunto:
                    ControlProperties = (SectionProperties)pControlProperties;
                    ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "Adjunto.png"), UriKind.Relative));
                    l_NombreControl = StringLibraryHelper.GetString("vwDiseñarFormularioView|Adjunto");
                    break;
                case DiseñarFormulario_TipoControl.Columna:
                    ControlProperties = (ColumnProperties)pControlProperties;
                    ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "Columna.png"), UriKind.Relative));
                    l_NombreControl = StringLibraryHelper.GetString("vwDiseñarFormularioView|Columna");
                    break;
                case DiseñarFormulario_TipoControl.CajaTexto:
                    ControlProperties = (TexboxProperties)pControlProperties;
                    ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "ControlCajaTexto.png"), UriKind.Relative));
                    // This label, like the one set through ControlProperties, is overwritten by
                    // the composed label after the switch.
                    ControlLabel = ((TexboxProperties)pControlProperties).Descripcion;
                    l_NombreControl = StringLibraryHelper.GetString("vwDiseñarFormularioView|CajaTexto");
                    break;
                case DiseñarFormulario_TipoControl.Etiqueta:
                    ControlProperties = (LabelProperties)pControlProperties;
                    ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "Etiqueta.png"), UriKind.Relative));
                    l_NombreControl = StringLibraryHelper.GetString("vwDiseñarFormularioView|Etiqueta");
                    break;
                case DiseñarFormulario_TipoControl.Calendario:
                    ControlProperties = (CalendarProperties)pControlProperties;
                    ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "Calendario.png"), UriKind.Relative));
                    l_NombreControl = StringLibraryHelper.GetString("vwDiseñarFormularioView|Calendario");
                    break;
                case DiseñarFormulario_TipoControl.Grilla:
                    ControlProperties = (GridProperties)pControlProperties;
                    ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "ControlGrilla.png"), UriKind.Relative));
                    l_NombreControl = StringLibraryHelper.GetString("vwDiseñarFormularioView|Grilla");
                    break;
                case DiseñarFormulario_TipoControl.ControlBusqueda:
                    ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "ControlBusqueda.png"), UriKind.Relative));
                    ControlProperties = (SearchProperties)pControlProperties;
                    l_NombreControl = StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlBusqueda");
                    break;
                case DiseñarFormulario_TipoControl.AdjuntoPorItem:
                    ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "Adjunto.png"), UriKind.Relative));
                    ControlProperties = (UploadFileProperties)pControlProperties;
                    l_NombreControl = StringLibraryHelper.GetString("vwDiseñarFormularioView|CrtlUploadFile");
                    break;
                case DiseñarFormulario_TipoControl.ListaDesplegable:
                    ControlProperties = (ComboProperties)pControlProperties;
                    ControlIcon = new BitmapImage(new Uri(string.Format("../Images/16x16/{0}", "ControlCombo.png"), UriKind.Relative));
                    ControlLabel = ((ComboProperties)pControlProperties).Descripcion;
                    l_NombreControl = StringLibraryHelper.GetString("vwDiseñarFormularioView|ListaDesplegable");
                    break;
            }

            // Text longer than 20 characters is cut to 17 characters plus "...". For example,
            // "DatosPersonalesDelCliente" (25 characters) becomes "DatosPersonalesDe...", while a
            // 20-character text is kept as is. pControlLabel must not be null, because its Length
            // is read here.
            if (pControlLabel.Length > 20)
                pControlLabel = String.Format("{0}...", pControlLabel.Substring(0, 17));

            // The final label always has the form "<type name>: <text>", whatever the switch
            // assigned earlier.
            ControlLabel = String.Format("{0}: {1}", l_NombreControl, pControlLabel);

            // The child list starts with the items passed in. It is assigned to the field directly, so no
            // notification fires during construction.
            _items = new ObservableCollection<FormularioItem>();
            // The params array is null only when a caller passes null explicitly. With no items
            // given, the list starts empty.
            if (pmyItems != null)
                foreach (FormularioItem l_Item in pmyItems)
                    _items.Add(l_Item);
        }

        #endregion

        #region Eventos

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Metodos Privados

        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }

}
