/*
 * Edits the connection settings of a data source, lists the databases on the given server, saves
 * the settings for a project and process, and loads projects whose state is "Finalizado". Each
 * request method hands an OrigenDeDatosBE built from the current properties to an
 * OrigenDeDatosModel and sets IsBusy. The model's completion and error handlers clear IsBusy again
 * and re-raise the result as this class's events. The finished-project list is fetched directly
 * through a SingleServiceClient. Deploy downloads go through a separate ProyectoModel.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Jalrevik.Forms.FrontEnd.Enums;
using Jalrevik.Forms.FrontEnd.Exceptions;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using Jalrevik.Forms.FrontEnd.Silverlight.Models;
using Jalrevik.Forms.FrontEnd.Silverlight.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.Enums;
using Jalrevik.Forms.FrontEnd.Silverlight.UserControls;
using Jalrevik.Forms.FrontEnd.Helper;
using System.Windows.Controls;

namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    public class RegenerarBackEndViewModel : INotifyPropertyChanged
    {

        #region Variables Privadas

        private OrigenDeDatosModel _model;
        private ObservableCollection<string> _basesDeDatos;
        private string szProveedor;
        private string szServidor;
        private string szUsuario;
        private string szPassword;
        private string szNombreBaseDeDatos;
        private string szObservaciones;
        private string szNombreProyecto;
        private bool bUsaUsuarioContrasena;
        /// <summary>
        /// IsBusy also switches off validation of NombreBaseDeDatos, so the database name may be
        /// cleared while a request is in flight.
        /// </summary>
        private bool bIsBusy;
        private int? iIdProyecto;
        private int? iIdProceso;
        private ProyectoModel _proyectoModel;
        /// <summary>
        /// Deploy and IdProceso store their values without raising PropertyChanged, so bound views
        /// do not see changes to them.
        /// </summary>
        private byte[] _deploy;
        private ObservableCollection<ProyectoBE> _proyectos;
        private ProyectoBE _proyecto;

        public event RoutedPropertyChangedEventHandler<string> OnErrorViewModel;
        public event RoutedPropertyChangedEventHandler<bool> ActivityCancelCompleted;
        public event RoutedPropertyChangedEventHandler<bool> UpdateOrigenDeDatosCompleted;
        public event RoutedPropertyChangedEventHandler<ObservableCollection<ProyectoBE>> GetAllProyectosCompleted;
        #endregion

        #region Propiedades

        public byte[] Deploy
        {
            get { return _deploy; }
            set { _deploy = value;}
        }
        /// <summary>
        /// DownloadDeploy uses whichever ProyectoModel is stored here. Replacing it redirects later
        /// downloads.
        /// </summary>
        public ProyectoModel ProyectoModel
        {
            get { return _proyectoModel; }
            set 
            {
                _proyectoModel = value;
                NotifyPropertyChanged("ProyectoModel");
            
            }
        }
        public ProyectoBE Proyecto
        {
            get { return _proyecto;}
            set { _proyecto = value; NotifyPropertyChanged("Proyecto");}
        }

        public ObservableCollection<ProyectoBE> Proyectos
        { 
            get{ return _proyectos;}
            set{ _proyectos = value; NotifyPropertyChanged("Proyectos");}
        
        }
        public ObservableCollection<string> BasesDeDatos
        {
            get { return _basesDeDatos; }
            set
            {
                _basesDeDatos = value;
                NotifyPropertyChanged("BasesDeDatos");
            }
        }

        public string Proveedor
        {
            get { return szProveedor; }
            set { szProveedor = value; NotifyPropertyChanged("Proveedor"); }
        }

        public string Servidor
        {
            get { return szServidor; }
            set
            {
                // A value that is empty after trimming is rejected with the localized message, and
                // the previous server is kept.
                if (value.Trim() == string.Empty)
                    throw new Exception(StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorServidor"));
                else
                    szServidor = value;
                NotifyPropertyChanged("Servidor");
            }
        }

        public string Usuario
        {
            get { return szUsuario; }
            set
            {
                // The user name is required only while UsaUsuarioContrasena is true. With
                // integrated security any value, including empty, is accepted.
                if (bUsaUsuarioContrasena == true && value.Trim() == string.Empty)
                    throw new Exception(StringLibraryHelper.GetString("vwConfigurarOrigenDeDatos|errorUsuario"));
                else
                    szUsuario = value;
                NotifyPropertyChanged("Usuario");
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
            get { return szNombreBaseDeDatos; }
            set
            {
                // Validation runs only when not busy. While IsBusy is true, null or blank values
                // are stored, which lets the name be cleared while the list of databases is
                // reloading.
                if (IsBusy == false)
                {
                    if (value == null || value.Trim() == string.Empty)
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

        public string NombreProyecto
        {
            get { return szNombreProyecto; }
            set
            {
                szNombreProyecto = value;
                NotifyPropertyChanged("NombreProyecto");
            }
        }

        /// <summary>
        /// UpdateOrigenDeDatos reads IdProceso.Value, so it must be set before that call; an empty
        /// nullable throws InvalidOperationException there.
        /// </summary>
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

        public RegenerarBackEndViewModel()
        {
            _model = new OrigenDeDatosModel();

            // The defaults are SQL Server with user and password. IsBusy starts true, so
            // NombreBaseDeDatos is not validated until a model callback clears the flag.
            Proveedor = "Microsoft SQL Server";
            UsaUsuarioContrasena = true;
            IsBusy = true;

            // The model's completion and error events are the only places where IsBusy is set back
            // to false.
            _model.GetBasesDeDatosCompleted += new RoutedPropertyChangedEventHandler<ObservableCollection<string>>(OnGetBasesDeDatosCompleted);
            _model.UpdateOrigenDeDatosCompleted += new RoutedPropertyChangedEventHandler<bool>(OnUpdateOrigenDeDatosCompleted);
            _model.CancelActivityCompleted += new RoutedEventHandler(OnCancelActivityCompleted);
            _model.OnError += new RoutedPropertyChangedEventHandler<string>(OnError);
            _proyectoModel = new ProyectoModel();
        }

        #endregion

        #region Metodos Publicos

        public void GetBasesDeDatos()
        {
            // The selected database is cleared on the field itself, so the NombreBaseDeDatos
            // validation and notification are both skipped and the new request is built without a
            // database name.
            szNombreBaseDeDatos = null;
            OrigenDeDatosBE l_OrigenDeDatosBE = SetOrigenDeDatos();
            _model.GetBasesDeDatos(l_OrigenDeDatosBE);
            // IsBusy is raised after the request is handed to the model. A completion handler
            // clears it once the answer arrives.
            IsBusy = true;
        }

        public void UpdateOrigenDeDatos()
        {
            OrigenDeDatosBE l_OrigenDeDatosBE = SetOrigenDeDatos();
            // The settings are saved together with the project name and the process id.
            _model.UpdateOrigenDeDatos(l_OrigenDeDatosBE, NombreProyecto, IdProceso.Value);
            IsBusy = true;
        }

        public void ActivityCancel()
        {
            _model.CancelActivity();
            IsBusy = true;
        }

        #endregion

        #region Metodos Privados

        private void OnGetBasesDeDatosCompleted(object sender, RoutedPropertyChangedEventArgs<ObservableCollection<string>> e)
        {
            // A null list keeps the previously loaded databases. IsBusy is cleared in either case.
            if (e.NewValue != null)
            {
                BasesDeDatos = e.NewValue;
            }

            IsBusy = false;
        }

        private void OnUpdateOrigenDeDatosCompleted(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            IsBusy = false;
            if (UpdateOrigenDeDatosCompleted != null)
                UpdateOrigenDeDatosCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
        }

        private void OnCancelActivityCompleted(object sender, RoutedEventArgs e)
        {
            IsBusy = false;
            if (ActivityCancelCompleted != null)
                ActivityCancelCompleted(null, new RoutedPropertyChangedEventArgs<bool>(false, true));
        }

        private void OnError(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            // The model's old and new values are forwarded unchanged. Listeners are notified
            // before IsBusy is cleared.
            OnErrorViewModel(this, new RoutedPropertyChangedEventArgs<string>(e.OldValue, e.NewValue));
            IsBusy = false;
        }

        private OrigenDeDatosBE SetOrigenDeDatos()
        {
            OrigenDeDatosBE l_OrigenDeDatosBE = new OrigenDeDatosBE();

            l_OrigenDeDatosBE.mi_IdProyecto = IdProyecto;
            l_OrigenDeDatosBE.msz_Servidor = Servidor;
            // The flag is the inverse of the checkbox. For example, UsaUsuarioContrasena = true
            // gives mb_UsaSeguridadIntegrada = false, and user and password are copied. Otherwise
            // both are sent as null.
            l_OrigenDeDatosBE.mb_UsaSeguridadIntegrada = !UsaUsuarioContrasena;
            if (l_OrigenDeDatosBE.mb_UsaSeguridadIntegrada == false)
            {
                l_OrigenDeDatosBE.msz_Usuario = Usuario;
                l_OrigenDeDatosBE.msz_Password = Password;
            }
            else
            {
                l_OrigenDeDatosBE.msz_Usuario = null;
                l_OrigenDeDatosBE.msz_Password = null;
            }
            // Values are read through the getters, so no setter validation runs here; whatever is
            // stored at that moment is sent.
            l_OrigenDeDatosBE.msz_NombreBaseDeDatos = NombreBaseDeDatos;
            l_OrigenDeDatosBE.msz_Observaciones = Observaciones;
            return l_OrigenDeDatosBE;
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
        #region Servicios Proyectos
        public void CargarProyectosFinalizados()
        {
            // A new client and a new handler subscription are created on every call, so repeated
            // calls do not share one proxy.
            SingleServiceClient proxyClient = new SingleServiceClient(true);
            GetProyectoByParamRequest request = new GetProyectoByParamRequest();

            proxyClient.GetProyectoByParamCompleted += oClient_GetAllProyectos;

            // The query sample has only msz_Estado set, to select projects in the "Finalizado"
            // state.
            request.Proyecto = new ProyectoBE();
            request.Proyecto.msz_Estado = "Finalizado";

            proxyClient.GetProyectoByParamAsync(request);
        }
        private void oClient_GetAllProyectos(object sender, GetProyectoByParamCompletedEventArgs e)
        {
            // If the call is cancelled, or the result or its list is null, no event is raised but
            // IsBusy is still cleared. On error, IsBusy is cleared and the SERVERERROR code is
            // passed to OnErrorViewModel, or the original error is thrown when nothing is attached.
            // GetAllProyectosCompleted is raised without a null check.
            if (e.Error == null)
            {
                if (!e.Cancelled)
                {
                    if (e.Result != null)
                    {
                        if (e.Result.Proyectos != null)
                        {

                            // The old value is null and the new value is the returned list.
                            GetAllProyectosCompleted(null, new RoutedPropertyChangedEventArgs<ObservableCollection<ProyectoBE>>(null, e.Result.Proyectos));

                        }
                    }
                }
            }
            else
            {
                IsBusy = false;
                if (OnErrorViewModel != null)
                {
                    OnErrorViewModel(this, new RoutedPropertyChangedEventArgs<string>(null, "SERVERERROR"));
                    return;
                }
                throw new Exception("Se produjo un error al obtener los proyectos", e.Error);
            }
            IsBusy = false;
        }

        #endregion

        public void DownloadDeploy()
        {
            // The currently selected Proyecto is passed to the model, and IsBusy is set after the
            // request is started.
            _proyectoModel.DownloadDeploy(Proyecto);
            IsBusy = true;
        }

     
    }
}
