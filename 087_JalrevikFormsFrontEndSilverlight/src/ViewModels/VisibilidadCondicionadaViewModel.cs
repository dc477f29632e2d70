/*
 * Supplies the choices for a conditional-visibility rule: the sections in
 * ControlVisibilityDependency, then the controls of one picked section, plus the selected section,
 * the selected control and a text value. ObtenerSecciones fills Secciones, and ObtenerComboBox,
 * given a section id as text, fills ComboBoxes. Each of the two builds a new collection and
 * assigns it, so bound views are notified. The source collection starts empty in the constructor
 * and is filled from outside, so calls made before that produce empty lists.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Collections.ObjectModel;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;

namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    public class VisibilidadCondicionadaViewModel : INotifyPropertyChanged
    {

        /***********************
         * Datos privados
         ***********************/
        #region Datos Privados

        private ObservableCollection<SeccionesDef> _secciones;
        /// <summary>
        /// Rebuilt by ObtenerComboBox, and its entries come from every control of the chosen
        /// section, with no filtering by control type.
        /// </summary>
        private ObservableCollection<ComboBoxesDef> _comboboxes;
        private SeccionesDef _seccionSelected;
        private ComboBoxesDef _comboBoxSelected;
        private string _valorSelected;

        #endregion

        /***********************
         * Datos públicos
         ***********************/
        #region Datos Públicos
        /// <summary>
        ///  Guarda las secciones con los controles que se van a poder seleccionar
        ///  para la visibilidad condicionada.
        /// </summary>
        public ObservableCollection<Seccion> ControlVisibilityDependency { get; set; }
        #endregion

        /**************************
         * Propiedades públicas
         *************************/
        #region Propiedades Públicas

        public SeccionesDef SeccionSelected
        {
            get
            {
                return _seccionSelected;
            }
            set
            {
                // This is a reference comparison because SeccionesDef has no equality operator, so
                // a different instance with the same id still notifies.
                if (_seccionSelected != value)
                {
                    _seccionSelected = value;
                    NotifyPropertyChanged("SeccionSelected");
                }
            }
        }

        public ComboBoxesDef ComboBoxSelected
        {
            get
            {
                return _comboBoxSelected;
            }
            set
            {
                if (_comboBoxSelected != value)
                {
                    _comboBoxSelected = value;
                    NotifyPropertyChanged("ComboBoxSelected");
                }

            }
        }

        public ObservableCollection<SeccionesDef> Secciones
        {
            get
            {
                return _secciones;
            }
            set
            {
                // Each ObtenerSecciones call assigns a new collection, so this test passes and the
                // view rebinds.
                if (_secciones != value)
                {
                    _secciones = value;
                    NotifyPropertyChanged("Secciones");
                }
            }
        }

        public ObservableCollection<ComboBoxesDef> ComboBoxes
        {
            get
            {
                return _comboboxes;
            }
            set
            {
                if (_comboboxes != value)
                {
                    _comboboxes = value;
                    NotifyPropertyChanged("ComboBoxes");
                }
            }
        }

        public string ValorSelected
        {
            get
            {
                return _valorSelected;
            }
            set
            {
                // Unlike the other setters this one has no change check: a null is ignored, but
                // PropertyChanged fires on every assignment, null included.
                _valorSelected = (value == null) ? _valorSelected : value;
                NotifyPropertyChanged("ValorSelected");
            }
        }
        #endregion

        #region Constructores
        public VisibilidadCondicionadaViewModel()
        {
            // Created here so ObtenerSecciones and ObtenerComboBox never iterate a null
            // collection; until it is filled, both produce empty lists.
            ControlVisibilityDependency = new ObservableCollection<Seccion>();
        }
        #endregion

        /**************************
         * Propiedades y Atributos
         *************************/
        #region Propiedades y Atributos
        public class SeccionesDef : INotifyPropertyChanged
        {
            private Guid _idSeccion;
            public Guid IdSeccion
            {
                get { return _idSeccion; }
                // Notifies on every assignment, even when the Guid is unchanged.
                set { _idSeccion = value; NotifyPropertyChanged("IdSeccion"); }
            }

            private string _nombreSeccion;
            public string NombreSeccion
            {
                get { return _nombreSeccion; }
                // A null keeps the previous name but still raises PropertyChanged.
                set { _nombreSeccion = (value == null) ? _nombreSeccion : value; NotifyPropertyChanged("NombreSeccion"); }
            }

            public event PropertyChangedEventHandler PropertyChanged;

            private void NotifyPropertyChanged(String info)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(info));
                }
            }
        }

        public class ComboBoxesDef : INotifyPropertyChanged
        {
            private Guid _idComboBox;
            public Guid IdComboBox
            {
                get { return _idComboBox; }
                set { _idComboBox = value; NotifyPropertyChanged("IdComboBox"); }

            }

            private string _nombreComboBox;
            public string NombreComboBox
            {
                get { return _nombreComboBox; }
                // Same rule as NombreSeccion: a null keeps the old name but still notifies.
                set { _nombreComboBox = (value == null) ? _nombreComboBox : value; NotifyPropertyChanged("NombreComboBox"); }
            }


            private Guid _keyComboBox;
            public Guid KeyComboBox
            {
                get { return _keyComboBox; }
                set { _keyComboBox = value; NotifyPropertyChanged("KeyComboBox"); }
            }

            public event PropertyChangedEventHandler PropertyChanged;

            private void NotifyPropertyChanged(String info)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(info));
                }
            }
        }
        #endregion
        /// <summary>
        /// Trae las secciones correspondiente al combo de visibilidad condicionada
        /// </summary>
        public void ObtenerSecciones()
        {
            ObservableCollection<SeccionesDef> lstSecciones = new ObservableCollection<SeccionesDef>();
            // Copies only the key and name, keeping the order of ControlVisibilityDependency.
            foreach (Seccion s in ControlVisibilityDependency)
            {
                SeccionesDef seccion = new SeccionesDef
                {
                    IdSeccion = s.Key,
                    NombreSeccion = s.Nombre
                };

                lstSecciones.Add(seccion);
            }

            Secciones = lstSecciones;

        }

        /// <summary>
        /// Trae los controles correspondiente al combo de visibilidad condicionada
        /// </summary>
        public void ObtenerComboBox(string pSeccion)
        {
            ObservableCollection<ComboBoxesDef> lstCombos = new ObservableCollection<ComboBoxesDef>();
            // pSeccion must be Guid text, such as an IdSeccion from Secciones; a null or a bad
            // format throws, and ComboBoxes stays as it was.
            Guid idSeccion = new Guid(pSeccion);

            // All sections with a matching key are scanned, so duplicate keys would add their
            // controls one after another.
            foreach (Seccion s in ControlVisibilityDependency)
            {
                // Busco la sección correspondiente
                if (s.Key == idSeccion)
                {
                    /***
                     * hay un error cuando el valor era null! esto sucedia si la seccion no se mostraba en ningun tab
                     * */
                    if (s.Columnas == null)
                    {
                        // Breaks out of the loop over all sections, so no later section is looked
                        // at, and ComboBoxes gets what was gathered so far, normally an empty
                        // list.
                        break;
                    }

                    foreach (var columna in s.Columnas)
                    foreach (Control c in columna.Controles)
                    {
                        // Every column of the section is read in order. IdComboBox and KeyComboBox
                        // both take c.Key, so the two are always equal for these entries.
                        ComboBoxesDef combo = new ComboBoxesDef
                        {
                            IdComboBox = c.Key,
                            NombreComboBox = c.Nombre,
                            KeyComboBox = c.Key
                        };

                        lstCombos.Add(combo);
                    }   
                }
            }

            // Assigned even if no section matched, so an unknown id leaves an empty choice list.
            ComboBoxes = lstCombos;
        }


        #region Implementación de INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Used by every setter of the outer class; nothing is raised when no handler is attached.
        /// </summary>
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
