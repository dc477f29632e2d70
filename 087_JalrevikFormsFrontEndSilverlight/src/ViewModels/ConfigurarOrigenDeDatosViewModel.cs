/*
 * Holds the connection settings for a new data source, validates them in property setters, and
 * passes requests and their outcomes between a view and OrigenDeDatosModel. Each public method
 * builds an OrigenDeDatosBE from the current properties, starts an asynchronous model call and
 * sets IsBusy. The matching completion handler clears IsBusy and, where a view event exists,
 * raises it. Model errors reach the view through OnErrorViewModel. The setters for server, user
 * and database name throw with a localized message when the value is blank.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Jalrevik.Forms.FrontEnd.Silverlight.Models;
using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;

namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    public class ConfigurarOrigenDeDatosViewModel : INotifyPropertyChanged
    {
        #region Eventos

        /// <summary>
        /// Raised with the old and new values received from the model's OnError.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<string> OnErrorViewModel;
        public event RoutedPropertyChangedEventHandler<bool> ActivityCancelCompleted;
        public event RoutedPropertyChangedEventHandler<bool> AddNewOrigenDeDatosCompleted;

        #endregion

        #region Propiedades Públicas

        public ObservableCollection<string> BasesDeDatos
        {
            get { return _basesDeDatos; }
            set
            {
                // Setters here do not compare values, so PropertyChanged is raised even when the
                // same value is assigned again.
                _basesDeDatos = value;
                NotifyPropertyChanged("BasesDeDatos");
            }
        }

        public string Proveedor
        {
            get { return szProveedor; }
            set
            {
                szProveedor = value;
                NotifyPropertyChanged("Proveedor");
            }
        }

        public string Servidor
        {
            get
            {
                return szServidor;
            }
            set
            {
                // Blank input throws and leaves the stored value unchanged; the message text is
                // looked up through StringLibraryHelper by key.
                if (value.Trim() == String.Empty)
                    throw new Exception(StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorServidor"));
                else
                {
                    szServidor = value;
                    NotifyPropertyChanged("Servidor");
                }
            }
        }

        public string Usuario
        {
            get
            {
                return szUsuario;
            }
            set
            {
                // A user name is required only while user/password authentication is selected;
                // with integrated security an empty value is accepted.
                if (UsaUsuarioContrasena && value.Trim() == String.Empty)
                    throw new Exception(StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorUsuario"));
                else
                {
                    szUsuario = value;
                    NotifyPropertyChanged("Usuario");
                }
            }
        }

        public string Password
        {
            get { return szPassword; }
            set
            {
                szPassword = value;
                NotifyPropertyChanged("Password");
            }
        }

        public string NombreBaseDeDatos
        {
            get
            {
                return szNombreBaseDeDatos;
            }
            set
            {
                // While a call is running, null or blank values are accepted, so the name can be
                // cleared during a load without an exception.
                if (!IsBusy)
                {
                    if (value == null || value.Trim() == String.Empty)
                        throw new Exception(StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorBaseDeDatos"));
                }

                szNombreBaseDeDatos = value;
                NotifyPropertyChanged("NombreBaseDeDatos");
            }
        }

        public bool UsaUsuarioContrasena
        {
            get { return bUsaUsuarioContrasena; }
            set
            {
                bUsaUsuarioContrasena = value;
                NotifyPropertyChanged("UsaUsuarioContrasena");
            }
        }

        public string Observaciones
        {
            get { return szObservaciones; }
            set
            {
                szObservaciones = value;
                NotifyPropertyChanged("Observaciones");
            }
        }

        public bool IsBusy
        {
            get { return bIsBusy; }
            set
            {
                bIsBusy = value;
                NotifyPropertyChanged("IsBusy");
            }
        }

        public int? IdProyecto
        {
            get { return iIdProyecto; }
            set
            {
                iIdProyecto = value;
                NotifyPropertyChanged("IdProyecto");
            }
        }

        /// <summary>
        /// Unlike most properties here, NombreProyecto and IdProceso raise no PropertyChanged.
        /// </summary>
        public string NombreProyecto
        {
            get { return szNombreProyecto; }
            set
            {
                szNombreProyecto = value;
            }
        }

        public int? IdProceso
        {
            get { return iIdProceso; }
            set
            {
                iIdProceso = value;
            }
        }

        #endregion

        #region Constructores

        public ConfigurarOrigenDeDatosViewModel()
        {
            _model = new OrigenDeDatosModel();

            Proveedor = "Microsoft SQL Server";
            UsaUsuarioContrasena = true;

            // Starts busy; the first completion or error handler clears it.
            IsBusy = true;

            // Handlers are wired once here and stay attached for the life of the instance.
            _model.GetBasesDeDatosCompleted += new RoutedPropertyChangedEventHandler<System.Collections.ObjectModel.ObservableCollection<string>>(OnGetBasesDeDatosCompleted);
            _model.AddNewOrigenDeDatosCompleted += new RoutedPropertyChangedEventHandler<bool>(OnAddNewOrigenDeDatosCompleted);
            _model.CancelActivityCompleted += new RoutedEventHandler(OnCancelActivityCompleted);
            _model.OnError += new RoutedPropertyChangedEventHandler<string>(OnError);
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// GetBasesDeDatos
        /// </summary>
        public void GetBasesDeDatos()
        {
            // The field is cleared directly, bypassing the setter's validation and notification,
            // so the request carries no database name.
            szNombreBaseDeDatos = null;
            OrigenDeDatosBE datos = SetOrigenDeDatos();
            _model.GetBasesDeDatos(datos);

            // Marked busy after the call starts; the completion or error handler clears it.
            IsBusy = true;
        }

        /// <summary>
        /// AddNewOrigenDeDatos
        /// </summary>
        public void AddNewOrigenDeDatos()
        {
            OrigenDeDatosBE origenDeDatosBE = SetOrigenDeDatos();
            // IdProceso must have a value, or the cast throws before any request is sent.
            _model.AddNewOrigenDeDatos(origenDeDatosBE, NombreProyecto, (int)IdProceso, true);

            IsBusy = true;
        }

        /// <summary>
        /// CancelActivity
        /// </summary>
        public void ActivityCancel()
        {
            _model.CancelActivity();

            IsBusy = true;
        }

        #endregion
        
        #region Eventos de _model

        private void OnGetBasesDeDatosCompleted(object sender, RoutedPropertyChangedEventArgs<ObservableCollection<string>> e)
        {
            // A null list keeps the previously loaded database names.
            if (e.NewValue != null)
                BasesDeDatos = e.NewValue;

            IsBusy = false;
        }

        private void OnAddNewOrigenDeDatosCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            IsBusy = false;

            // The view gets a null sender and a fixed false/true pair; the model's own value is
            // not passed on.
            if (AddNewOrigenDeDatosCompleted != null)
                AddNewOrigenDeDatosCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
        }

        private void OnCancelActivityCompleted(object sender, RoutedEventArgs e)
        {
            IsBusy = false;

            // Same fixed false/true pair and null sender as for adding a data source.
            if (ActivityCancelCompleted != null)
                ActivityCancelCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
        }

        private void OnError(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            if (OnErrorViewModel != null)
                OnErrorViewModel(this, new RoutedPropertyChangedEventArgs<string>(e.OldValue, e.NewValue));
            // Busy is cleared only after the view's error listeners have run.
            IsBusy = false;
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Creamos el objeto base de datos a partir de las propiedades del ViewModel
        /// </summary>
        /// <returns></returns>
        private OrigenDeDatosBE SetOrigenDeDatos()
        {
            OrigenDeDatosBE origenDeDatosBE = new OrigenDeDatosBE();
            origenDeDatosBE.mi_IdProyecto = IdProyecto;
            origenDeDatosBE.msz_Servidor = Servidor;
            // Integrated security is the inverse of UsaUsuarioContrasena. For example, with
            // UsaUsuarioContrasena false, mb_UsaSeguridadIntegrada is true and user and password
            // are sent as null whatever the fields hold.
            origenDeDatosBE.mb_UsaSeguridadIntegrada = !UsaUsuarioContrasena;

            if (origenDeDatosBE.mb_UsaSeguridadIntegrada == false)
            {
                origenDeDatosBE.msz_Usuario = Usuario;
                origenDeDatosBE.msz_Password = Password;
            }
            else
            {
                origenDeDatosBE.msz_Usuario = null;
                origenDeDatosBE.msz_Password = null;
            }
            
            // Read through the property; it is null right after GetBasesDeDatos until a database
            // is chosen.
            origenDeDatosBE.msz_NombreBaseDeDatos = NombreBaseDeDatos;
            origenDeDatosBE.msz_Observaciones = Observaciones;

            return origenDeDatosBE;
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        #endregion

        #region Miembros Privados

        /// <summary>
        /// Single model instance whose events are subscribed in the constructor.
        /// </summary>
        private OrigenDeDatosModel _model;
        private ObservableCollection<string>  _basesDeDatos;

        private string szProveedor;
        private string szServidor;
        private string szUsuario;
        private string szPassword;
        private string szNombreBaseDeDatos;
        private string szObservaciones;
        private string szNombreProyecto;

        bool bUsaUsuarioContrasena;
        bool bIsBusy;

        private int? iIdProyecto;
        private int? iIdProceso;

        #endregion
    }
}
