using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Jalrevik.Forms.FrontEnd.Helper;
using Jalrevik.Forms.FrontEnd.Silverlight.ViewModels;
using Jalrevik.Forms.FrontEnd.Silverlight.Enums;

using System.IO;

namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls
{
    public partial class UC_DatosProceso : UserControl
    {
        /// <summary>
        /// View model shared with the XAML bindings through DataContext; the panel forwards the
        /// model's completion events to its own events.
        /// </summary>
        public ViewModels.DatosProcesoViewModel _viewModel;

        //These event needed for children windows (DialogWindow) because they not call events, so
        //use events in this way, the parent window receive the event and fires the contaires event
        public event RoutedPropertyChangedEventHandler<Boolean> GuardarProcesoNotCompleted;
        /// <summary>
        /// Raised with NewValue true after the view model reports that the new process was added;
        /// NewValue is false on the not-completed event.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Boolean> GuardarProcesoCompleted;

        public event RoutedPropertyChangedEventHandler<Boolean> CargarUserControlCompleted;

        public UC_DatosProceso()
        {

            
            // InitializeComponent must run first so the named controls exist before the view model
            // and bindings are attached.
            InitializeComponent();
            this._viewModel = new DatosProcesoViewModel();

            //when command execute, have events completed
            this._viewModel.AddNewProcesoNotCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_AddNewProcesoNotCompleted);
            this._viewModel.AddNewProcesoCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_AddNewProcesoCompleted);
            this._viewModel.GetProcesoCompleted += new RoutedPropertyChangedEventHandler<bool>(_viewModel_GetProcesoCompleted);

            // Set after the handlers are hooked so that Proceso.Nombre and NombreArchivo bind to
            // this view model.
            this.DataContext = _viewModel;
        }

        #region Propiedades de la UC para usar en el cliente

        /// <summary>
        /// Esta propiedad es para enlazar el modo de apertura del control,
        /// Si es consulta o ingreso de datos..
        /// </summary>
        public UC_DatosProceso_ModoApertura ModoApertura
        {
            get;
            set;
        }

        /// <summary>
        /// Oculta el titulo de Datos que es parte del UserControl.
        /// </summary>
        public Boolean esOcultarTitulo
        {
            get;
            set;
        }

        /// <summary>
        /// Contiene el id del proyecto en el cual se guardara el proceso
        /// </summary>
        public Int32 IdProyecto
        {
            get;
            set;
        }
        #endregion

        #region Metodos & eventos

        /// <summary>
        /// Configuration waits for Loaded so that ModoApertura and esOcultarTitulo, set by the host
        /// after construction, are already in place.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.Configurar();
        }


        #region eventos de comando del viewmodel
        /// <summary>
        /// Lets the host know the process data has arrived; sender is passed as null, so handlers
        /// must not rely on it.
        /// </summary>
        void _viewModel_GetProcesoCompleted(object sender, RoutedPropertyChangedEventArgs<Boolean> e)
        {
            if (CargarUserControlCompleted != null)
            {
                CargarUserControlCompleted(null, new RoutedPropertyChangedEventArgs<bool>(true, true));
            }
        }

        void _viewModel_AddNewProcesoCompleted(object sender, RoutedPropertyChangedEventArgs<Boolean> e)
        {
            if (GuardarProcesoCompleted != null)
                GuardarProcesoCompleted(null 
                    , new RoutedPropertyChangedEventArgs<bool>(false, true));
        }

        void _viewModel_AddNewProcesoNotCompleted(object sender, RoutedPropertyChangedEventArgs<Boolean> e)
        {
            if (GuardarProcesoNotCompleted != null)
                GuardarProcesoNotCompleted(null
                    , new RoutedPropertyChangedEventArgs<bool>(false, false));
        }



        #endregion

        #region eventos internos de la interfaz

        private void lnkAdjuntar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Byte[] vector;
                OpenFileDialog openFileDialog = new OpenFileDialog();
                // The filter order matters: index 1 is BPMN (.pbpx) and index 2 is Petri (.pbp);
                // the download handler chooses between the same two extensions.
                openFileDialog.Filter = "Procesos de BPMN|*.pbpx|Procesos de Petri|*.pbp";

                // ShowDialog returns false when the user cancels, so nothing is read or changed in
                // that case.
                if (openFileDialog.ShowDialog().Value)
                {
                    FileStream stream;
                    stream = openFileDialog.File.OpenRead();

                    // The whole file is buffered in memory; going through Int32.Parse, a length
                    // above Int32.MaxValue throws instead of being truncated.
                    vector = new Byte[stream.Length];
                    // A single Read call is trusted to fill the buffer; the returned count is not
                    // checked.
                    stream.Read(vector, 0, Int32.Parse(stream.Length.ToString()));

                    // Definicion and NombreArchivo are set before the content check, so a file
                    // without the marker is still attached and only triggers a warning.
                    this._viewModel.Definicion = vector;
                    this._viewModel.NombreArchivo = openFileDialog.File.Name;

                    // The bytes are decoded as UTF-8 only to look for the "DataFilesUpload"
                    // marker; it is a warning and does not stop the attach.
                    if (!System.Text.Encoding.UTF8.GetString(vector, 0, vector.Length).Contains("DataFilesUpload"))
                    {
                        MessageBox.Show(StringLibraryHelper.GetString("ucDatosProceso|msgProcesoSinAdjunto")
                                        , StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteAdvertencia")
                                        , MessageBoxButton.OK);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Writes the stored Definicion back to a file of the user's choice, using the extension of
        /// NombreArchivo.
        /// </summary>
        private void lnkDescargarProceso_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveFileDialog guardar = new SaveFileDialog();

                // Only a last extension of "pbp" (any case) picks the Petri filter; anything else,
                // including a name with no dot, falls back to BPMN.
                if( String.Equals(this._viewModel.NombreArchivo.Split('.').Last(),"pbp", StringComparison.OrdinalIgnoreCase))
                {
                    guardar.Filter = "Procesos de Petri|*.pbp";
                }
                else
                {
                   guardar.Filter = "Procesos de BPMN|*.pbpx";
                }

                if (guardar.ShowDialog().Value)
                {
                    using (Stream outStream = guardar.OpenFile())
                    {
                        // Definicion must be non-null here; it is written in full in a single
                        // call.
                        outStream.Write(this._viewModel.Definicion, 0, this._viewModel.Definicion.Length);
                        outStream.Close();

                        //Message Box para indicar que termino ok la descarga.
                        MessageBox.Show(StringLibraryHelper.GetString("ucDatosProceso|msgProcesoDescargado")
                                        , StringLibraryHelper.GetString("glMensajesGenericos|TituloVentanaEmergenteInformacion")
                                        , MessageBoxButton.OK
                        );
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

        }
        #endregion

        #endregion

        #region Metodos internos

        /// <summary>
        /// Hace la configuracion necesaria para el control, basado en las
        /// variables que recibe
        /// </summary>
        private void Configurar()
        {
            // A ModoApertura value not listed below leaves the controls as they are declared in
            // the XAML.
            switch (this.ModoApertura)
            {
                case UC_DatosProceso_ModoApertura.ConsultaSinDescarga:

                    txtNombre.IsReadOnly = true;
                    txtNombre.IsTabStop = false;
                    txtDescripcion.IsReadOnly = true;
                    txtDescripcion.IsTabStop = false;

                    lnkAdjuntarArchivo.Visibility = Visibility.Collapsed;
                    lblProcesoAdjunto.Visibility = Visibility.Collapsed;
                    lnkDescargarArchivo.Visibility = Visibility.Collapsed;
                    txtNombreArchivo.Visibility = Visibility.Collapsed;

                    // A fixed height fits the two visible rows once the attachment row is
                    // collapsed.
                    this.Height = 60;
                    // This also clears the label texts, but the localized label texts are
                    // reassigned after the switch, so only the red asterisks stay empty.
                    this.OcultarIconosRequeridos();
                    break;

                case UC_DatosProceso_ModoApertura.IngresoDatos:
                  
                    txtNombre.IsReadOnly = false;
                    txtDescripcion.IsReadOnly = false;

                    lnkAdjuntarArchivo.Visibility = Visibility.Visible;
                    lblProcesoAdjunto.Visibility = Visibility.Visible;
                    lnkDescargarArchivo.Visibility = Visibility.Collapsed;
                    
                    break;

                case UC_DatosProceso_ModoApertura.ConsultaYDescargaProceso:

                    txtNombre.IsReadOnly = true;
                    txtNombre.IsTabStop = false;
                    txtDescripcion.IsReadOnly = true;
                    txtDescripcion.IsTabStop = false;

                    lnkAdjuntarArchivo.Visibility = Visibility.Collapsed;
                    lblProcesoAdjunto.Visibility = Visibility.Visible;
                    lnkDescargarArchivo.Visibility = Visibility.Visible;
                    OcultarIconosRequeridos();

                    break;
            }

            //Configuracion de las label y el titulo
            //Buscar los mensajes de las label en el string resource
            //Estan emparejados con los names(x:Name) de label del control
            //con los keys del string resource del siguiente modulo.
            runNombreProceso.Text = StringLibraryHelper.GetString("ucDatosProceso|lblNombre");
            runProcesoAdjunto.Text = StringLibraryHelper.GetString("ucDatosProceso|lblProcesoAdjunto");

            if (esOcultarTitulo)
            {
                this.lblTitulo.Visibility = Visibility.Collapsed;
                // Collapsing the label is not enough; the Auto row keeps its margin, so the height
                // is forced to zero.
                this.LayoutRoot.RowDefinitions[0].Height = new GridLength(0);
            }
        }

        /// <summary>
        /// Oculta la cruz del validador del control.
        /// Utilizada por la propiedad Configuracion, y requerida cuando es necesario ocultarla.
        /// </summary>
        private void OcultarIconosRequeridos()
        {
            //Todos los textos correspondientes a la cruz de requerido pasan a "" (vacio)
            runNombreProceso.Text = "";
            runProcesoAdjunto.Text = "";
            runRequeridoNombre.Text = "";
            runRequeridoProcesoAdjunto.Text = "";
        }

        /// <summary>
        /// Metodo que llama a la funcion de la vista para realizar la validacion de los textbox 
        /// </summary>
        private Boolean IsValidationOk()
        {
            ((TextBox)txtNombre).GetBindingExpression(TextBox.TextProperty).UpdateSource();
            ((TextBox)txtNombreArchivo).GetBindingExpression(TextBox.TextProperty).UpdateSource();

            // The checks run in screen order, so focus goes to the first invalid field and the
            // rest are not checked.
            if (Validation.GetHasError(txtNombre))
            {
                txtNombre.Focus();
                return false;
            }
            if (Validation.GetHasError(txtNombreArchivo))
            {
                txtNombreArchivo.Focus();
                return false;
            }
                

            return true;
        }

        public void CargarUserControl()
        {
            _viewModel.GetProceso();
        }

        /// <summary>
        /// Metodo que va a ser llamado desde el cliente para hacer la grabacion del proceso
        /// </summary>
        /// <returns>Devolvera falso si la validacion no es correcta, ademas de cambiar el foco.
        /// Devolvera true si la validacion es correcta y la ejecucion del comando se realiza sin inconvenientes.
        /// </returns>
        public Boolean Guardar()
        {
            // Returns true once the save has been requested, not when it finishes; the outcome
            // comes later through GuardarProcesoCompleted or GuardarProcesoNotCompleted.
            if (IsValidationOk())
            {
                _viewModel.Guardar();
                return true;
            }
            else
                return false;

        }

        internal void BorrarDatosProceso()
        {
            // Replacing the whole ProcesoBE instance clears the bound fields without resetting
            // each property.
            _viewModel.Proceso = new ServiceDispatcher.ProcesoBE();
        }

        #endregion
    }
}
