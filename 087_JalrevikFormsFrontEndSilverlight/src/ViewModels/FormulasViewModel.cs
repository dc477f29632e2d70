/*
 * Backs a formula editor with two operands: for each operand it builds a list of sections and, for
 * a chosen section, a list of that section's controls, both drawn from the ControlFormulas
 * collection that the caller fills in. ObtenerSecciones and ObtenerControles build a fresh
 * collection on every call and assign it to the chosen operand's property, so a bound view gets a
 * change notification each time. The selected value, sections and controls sit in properties that
 * notify only when the new value differs. Loading regular expressions goes through a
 * FormularioModel created in the constructor. Its completion is relayed as this class's own
 * GetAllExpresionesRegularesCompleted event, which carries only a fixed false/true pair and not
 * the loaded list.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Collections.ObjectModel;
using Jalrevik.Forms.FrontEnd.Silverlight.Models;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;

namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    public class FormulasViewModel : INotifyPropertyChanged
    {
        /***********************
         * Variables privadas
         ***********************/
        private FormularioModel _model;
        private decimal _valorSelected;
        /// <summary>
        /// Operand 1 and operand 2 each keep their own sections list, controls list and selections,
        /// and the Operando argument decides which set a rebuild writes to.
        /// </summary>
        private ObservableCollection<SeccionesDef> _seccionesOperando1;
        private ObservableCollection<ControlesDef> _controlesOperando1;
        private SeccionesDef _seccionOperando1Selected;
        private ControlesDef _controlOperando1Selected;
        private ObservableCollection<SeccionesDef> _seccionesOperando2;
        private ObservableCollection<ControlesDef> _controlesOperando2;
        private SeccionesDef _seccionOperando2Selected;
        private ControlesDef _controlOperando2Selected;

        /***********************
         * Eventos públicos
         ***********************/
        #region Eventos públicos

        public event RoutedPropertyChangedEventHandler<bool> GetAllExpresionesRegularesCompleted;

        #endregion

        /************************
         * Datos públicos
         ***********************/
        #region Datos públicos

        public ObservableCollection<Seccion> ControlFormulas { get; set; }

        #endregion


        /***********************
         * Propiedades públicas
         ***********************/
        #region Propiedades públicas

        public decimal ValorSelected
        {
            get
            {
                return _valorSelected;
            }
            set
            {
                // decimal compares by value, so assigning 1.00 over 1.0 counts as equal and raises
                // no PropertyChanged.
                if (_valorSelected != value)
                {
                    _valorSelected = value;
                    NotifyPropertyChanged("ValorSelected");
                }
            }
        }

        public SeccionesDef SeccionOperando1Selected
        {
            get
            {
                return _seccionOperando1Selected;
            }
            set
            {
                // SeccionesDef defines no equality operator, so this is a reference test: a new
                // object with the same IdSeccion still counts as a change and notifies.
                if (_seccionOperando1Selected != value)
                {
                    _seccionOperando1Selected = value;
                    NotifyPropertyChanged("SeccionOperando1Selected");
                }
            }
        }

        public ControlesDef ControlOperando1Selected
        {
            get
            {
                return _controlOperando1Selected;
            }
            set
            {
                if (_controlOperando1Selected != value)
                {
                    _controlOperando1Selected = value;
                    NotifyPropertyChanged("ControlOperando1Selected");
                }
            }
        }

        public ObservableCollection<SeccionesDef> SeccionesOperando1
        {
            get
            {
                return _seccionesOperando1;
            }
            set
            {
                // Each ObtenerSecciones call builds a new collection, so for those calls this
                // reference check always passes and the view is told to rebind.
                if (_seccionesOperando1 != value)
                {
                    _seccionesOperando1 = value;
                    NotifyPropertyChanged("SeccionesOperando1");
                }
            }
        }

        public ObservableCollection<ControlesDef> ControlesOperando1
        {
            get
            {
                return _controlesOperando1;
            }
            set
            {
                if (_controlesOperando1 != value)
                {
                    _controlesOperando1 = value;
                    NotifyPropertyChanged("ControlesOperando1");
                }
            }
        }

        public SeccionesDef SeccionOperando2Selected
        {
            get
            {
                return _seccionOperando2Selected;
            }
            set
            {
                if (_seccionOperando2Selected != value)
                {
                    _seccionOperando2Selected = value;
                    NotifyPropertyChanged("SeccionOperando2Selected");
                }
            }
        }

        public ControlesDef ControlOperando2Selected
        {
            get
            {
                return _controlOperando2Selected;
            }
            set
            {
                if (_controlOperando2Selected != value)
                {
                    _controlOperando2Selected = value;
                    NotifyPropertyChanged("ControlOperando2Selected");
                }
            }
        }

        public ObservableCollection<SeccionesDef> SeccionesOperando2
        {
            get
            {
                return _seccionesOperando2;
            }
            set
            {
                if (_seccionesOperando2 != value)
                {
                    _seccionesOperando2 = value;
                    NotifyPropertyChanged("SeccionesOperando2");
                }
            }
        }

        public ObservableCollection<ControlesDef> ControlesOperando2
        {
            get
            {
                return _controlesOperando2;
            }
            set
            {
                if (_controlesOperando2 != value)
                {
                    _controlesOperando2 = value;
                    NotifyPropertyChanged("ControlesOperando2");
                }
            }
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
                // Raises PropertyChanged on every assignment, even when the Guid is unchanged,
                // because there is no equality check here.
                set { _idSeccion = value; NotifyPropertyChanged("IdSeccion"); }
            }

            private string _nombreSeccion;
            public string NombreSeccion
            {
                get { return _nombreSeccion; }
                // A null name is ignored and the previous name is kept, yet PropertyChanged is
                // still raised.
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

        public class ControlesDef : INotifyPropertyChanged
        {
            private Guid _idControl;
            public Guid IdControl
            {
                get { return _idControl; }
                set { _idControl = value; NotifyPropertyChanged("IdControl"); }

            }

            private string _nombreControl;
            public string NombreControl
            {
                get { return _nombreControl; }
                // Same rule as NombreSeccion: a null keeps the old name but still notifies.
                set { _nombreControl = (value == null) ? _nombreControl : value; NotifyPropertyChanged("NombreControl"); }
            }


            private Guid _keyControl;
            public Guid KeyControl 
            {
                get { return _keyControl; }
                set { _keyControl = value; NotifyPropertyChanged("KeyControl"); }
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

        #region Enumeradores

        /// <summary>
        /// Picks which operand's lists a rebuild targets; any value other than Operando1 falls to
        /// the operand 2 branch.
        /// </summary>
        public enum Operando
        {
            Operando1,
            Operando2
        }

        #endregion

        /**********************
         * Constructores
         *********************/
        #region Constructores

        public FormulasViewModel()
        {
            // The model is created once per view model and its handler attached here, so every
            // later ObtenerExpresionesRegulares call reports back through this same handler.
            _model = new FormularioModel();
            _model.GetAllExpresionesRegularesCompleted += new RoutedPropertyChangedEventHandler<ObservableCollection<ExpresionRegularBE>>(_model_GetAllExpresionesRegularesCompleted);
        }

        #endregion


        /// <summary>
        /// Trae las secciones correspondiente al combo de expresiones regulares
        /// </summary>
        public void ObtenerSecciones(Operando pOperando)
        {
            // ControlFormulas must be set before this call, because the constructor does not
            // create it and a null collection makes the foreach throw.
            ObservableCollection<SeccionesDef> lstSecciones = new ObservableCollection<SeccionesDef>();
            foreach (Seccion s in ControlFormulas)
            {
                // Only the key and name are copied, and the resulting list keeps the order of
                // ControlFormulas.
                SeccionesDef seccion = new SeccionesDef
                {
                    IdSeccion = s.Key,
                    NombreSeccion = s.Nombre
                };

                lstSecciones.Add(seccion);
            }

            if (pOperando == Operando.Operando1)
            {
                SeccionesOperando1 = lstSecciones;
            }
            else
            {
                SeccionesOperando2 = lstSecciones;
            }
        }

        /// <summary>
        /// Trae los controles correspondiente al combo de expresiones regulares
        /// </summary>
        public void ObtenerControles(string pSeccion, Operando pOperando)
        {
            ObservableCollection<ControlesDef> lstControles = new ObservableCollection<ControlesDef>();
            // pSeccion must be a Guid in text form, such as the IdSeccion of a SeccionesDef; a
            // null string or a bad format throws before any list is assigned.
            Guid idSeccion = new Guid(pSeccion);

            // Every section whose key matches is scanned, so two sections sharing a key would have
            // their controls concatenated in one list.
            foreach (Seccion s in ControlFormulas)
            {
                // Busco la sección correspondiente
                if (s.Key == idSeccion)
                {
                    /***
                     * hay un error cuando el valor era null! esto sucedia si la seccion no se mostraba en ningun tab
                     * */
                    if (s.Columnas == null)
                    {
                        // This break leaves the loop over all sections, not just this one, so the
                        // operand's control list is published with whatever was collected so far,
                        // normally nothing.
                        break;
                    }

                    // Recorremos los controles de la sección
                    foreach (var columna in s.Columnas)
                    foreach (Control c in columna.Controles)
                    {
                        // Every column of the section is read in order. IdControl and KeyControl
                        // both take c.Key, so they are always equal here.
                        ControlesDef control = new ControlesDef
                        {
                            IdControl = c.Key,
                            NombreControl = c.Nombre,
                            KeyControl = c.Key
                        };

                        lstControles.Add(control);
                    }
                }
            }

            // The list is assigned even when no section matched, so an unknown id sets the
            // operand's controls to an empty list.
            if (pOperando == Operando.Operando1)
            {
                ControlesOperando1 = lstControles;
            }
            else
            {
                ControlesOperando2 = lstControles;
            }
        }

        /// <summary>
        /// Llama al servicio para recuperar la lista de todas las expresiones regulares
        /// </summary>
        public void ObtenerExpresionesRegulares()
        {
            // Nothing is returned here; the outcome arrives only through the completion event
            // handled in _model_GetAllExpresionesRegularesCompleted.
            _model.GetAllRegularExpressions();
        }


        #region Events implementation

        private void _model_GetAllExpresionesRegularesCompleted(object sender, RoutedPropertyChangedEventArgs<ObservableCollection<ExpresionRegularBE>> e)
        {
            // The loaded list in e is not passed on; subscribers receive only OldValue false and
            // NewValue true as a completion signal.
            if (GetAllExpresionesRegularesCompleted != null)
            {
                GetAllExpresionesRegularesCompleted(this, new RoutedPropertyChangedEventArgs<bool>(false, true));
            }
        }

        #endregion
        #region metodos

        private ValidacionExpresionRegular GetValidacionExprecionRegular()
        {
            // Returns a new ValidacionExpresionRegular with none of its members set in this
            // method.
            ValidacionExpresionRegular validacion = new ValidacionExpresionRegular();

            return validacion;
        }

        #endregion


        #region Implementación de INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Shared by every setter of the outer class; when no handler is attached, the notification
        /// is skipped.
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
