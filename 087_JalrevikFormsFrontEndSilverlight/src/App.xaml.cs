/*
 * Hosts the Silverlight application and decides which screen it opens. The constructor loads the
 * string library into a dictionary before Startup fires, so views built at startup can look up
 * text through StringLibraryHelper.GetString. On startup the app registers OnCloseManager with the
 * page, reads TrxId, ActId, IdProyecto and PantallaApertura from the query string into static
 * fields, and sets RootVisual to the view that PantallaApertura names. Outside the debugger, an
 * unhandled exception is sent to the service through ExceptionHelper, marked handled and then
 * shown in the browser.
 */
using System;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Jalrevik.Forms.FrontEnd.Silverlight.Views;
using Jalrevik.Forms.FrontEnd.Helper;
using System.Collections.Generic;
using System.Windows.Browser;
using Jalrevik.Forms.FrontEnd.Silverlight.UserControls;
using System.IO;
using System.Diagnostics;

namespace Jalrevik.Forms.FrontEnd.Silverlight
{
    public partial class App : Application
    {

        /// <summary>
        /// Static, so any code can read them as App.TrxId and so on without holding the App
        /// instance; startup fills them from the query string.
        /// </summary>
        public static long TrxId;
        public static int? IdProyecto;
        public static int? IdProceso;
        public static int ActId;

        /// <summary>
        /// Keys have the form prefix+group+"|"+leaf. GetString returns an empty string for a
        /// missing key, or while this dictionary is null or empty.
        /// </summary>
        private Dictionary<string, string> _stringLibraryDictionary;
        public Dictionary<string, string> StringLibraryDictionary
        {
            get
            {
                return _stringLibraryDictionary;
            }
            set
            {
                _stringLibraryDictionary = value;
            }
        }

        /// <summary>
        /// This is the single instance that page script reaches under the name "OnCloseManager"
        /// once Application_Startup has registered it.
        /// </summary>
        private Helper.OnCloseManager onCloseManager = new Helper.OnCloseManager();

        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            // The dictionary is loaded here, before InitializeComponent and before Startup, so
            // string lookups made while views are built already find their entries.
            CargarStringLibraryDictionary();

            InitializeComponent();
        }

        /// <summary>
        /// Ejecuta el método CerrarPagina de la página HTML contenedora
        /// de este XAP
        /// </summary>
        public static void CerrarPagina()
        {
            // Calls the global script function "ClosePage" on the hosting page's window.
            HtmlPage.Window.Invoke("ClosePage");
        }

        /// <summary>
        /// Carga en el diccionario la cadenas de texto que se usarán en la aplicación
        /// Formato final del diccionario:
        /// Ej: { vwConfigurarDiccionarioDeDatos|Instancia , Instancia }
        /// </summary>
        private void CargarStringLibraryDictionary()
        {
            // The XML file is read with a forward-only reader in three nested levels: an element
            // with attributes opens a group, each of its child elements names a section, and each
            // grandchild element is one entry whose text is the value.
            using (XmlReader loXmlReader = XmlReader.Create("Resources/StringLibrary.xml"))
            {
                _stringLibraryDictionary = new Dictionary<string, string>();

                string lszElementName = null;
                string lszKey = string.Empty;

                // MoveToContent stops on the root element and the next Read moves past it, so the
                // root itself never opens a group, even if it has attributes.
                loXmlReader.MoveToContent();

                while (loXmlReader.Read())
                {
                    // Only elements that carry attributes open a group. An element without
                    // attributes is passed over, and the loop goes on to examine its children.
                    if (loXmlReader.NodeType == XmlNodeType.Element && loXmlReader.HasAttributes)
                    {
                        // A missing or empty "key" attribute gives an empty prefix, so the entry
                        // keys then start with the section name.
                        if (!string.IsNullOrEmpty(loXmlReader.GetAttribute("key")))
                        {
                            lszKey = loXmlReader.GetAttribute("key");
                        }
                        else
                        {
                            lszKey = string.Empty;
                        }

                        //elemento padre
                        string lszElementParent = loXmlReader.Name;
                        //Luego del elemento padre solo quedan elementos de texto
                        while (loXmlReader.Read())
                        {
                            // Reaching the end tag of the group element closes the group, and the
                            // outer loop resumes after it.
                            if (loXmlReader.NodeType == XmlNodeType.EndElement && loXmlReader.Name == lszElementParent)
                                break;

                            if (loXmlReader.NodeType == XmlNodeType.Element)
                            {
                                lszElementName = loXmlReader.Name;
                                // Example: key="vw" on the group and a section named
                                // ConfigurarDiccionarioDeDatos give
                                // "vwConfigurarDiccionarioDeDatos".
                                string lszElementKey = lszKey + lszElementName;

                                //para este punto hay elementos de texto
                                while (loXmlReader.Read())
                                {
                                    if (loXmlReader.NodeType == XmlNodeType.EndElement && loXmlReader.Name == lszElementName)
                                        break;

                                    if (loXmlReader.NodeType == XmlNodeType.Element)
                                    {
                                        // Continuing that example, a leaf element Instancia adds
                                        // "|Instancia", which makes the key
                                        // "vwConfigurarDiccionarioDeDatos|Instancia".
                                        string lszKeyForDictionary = lszElementKey + "|" + loXmlReader.Name;
                                        // Read advances from the leaf's start tag onto its text
                                        // node, and that node's Value becomes the entry's string.
                                        string lszValueForDictionary = (loXmlReader.Read()) ? loXmlReader.Value : string.Empty;

                                        // When the same key appears twice, the first value is kept
                                        // and later ones are ignored, so Add never throws on a
                                        // duplicate.
                                        if (!_stringLibraryDictionary.ContainsKey(lszKeyForDictionary))
                                        {
                                            _stringLibraryDictionary.Add(lszKeyForDictionary, lszValueForDictionary);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Registers the close manager so the page's closing handler can ask the current view
        /// whether changes are pending, then reads parameters and picks the first screen.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            /// Se registra el manejador de eventos OnCloseManager para que el
            /// método Close() - menejador del evento Closing de la página del XAP - pueda
            /// interceptar los controles utilizados en el XAP
            HtmlPage.RegisterScriptableObject("OnCloseManager", onCloseManager);

            // TrxId must be present and numeric, because long.Parse throws on a missing or
            // non-numeric value.
            TrxId = long.Parse(HtmlPage.Document.QueryString["TrxId"]);

            string lszPantallaApertura = HtmlPage.Document.QueryString["PantallaApertura"];
            string lszUserLogin = string.Empty;

            if (HtmlPage.Document.QueryString.Keys.Contains("ActId"))
            {
                // TryParse leaves ActId at 0 when the value is not an integer.
                int.TryParse(HtmlPage.Document.QueryString["ActId"], out ActId);
            }

            int lnIdProyecto = 0;
            if (HtmlPage.Document.QueryString.Keys.Contains("IdProyecto"))
            {
                int.TryParse(HtmlPage.Document.QueryString["IdProyecto"], out lnIdProyecto);

                // IdProyecto stays null unless the value parses to a positive number. "7" gives 7,
                // while "0" or "abc" leaves it null.
                if (lnIdProyecto > 0)
                {
                    IdProyecto = lnIdProyecto;
                }
            }

            // En estos momentos el initParameters no se está utilizando, sé deja por si alguien lo
            // requiere en un futuro
            if (e.InitParams != null)
            {
                foreach (var loItem in e.InitParams)
                {
                    // Each init parameter becomes an application resource under the same key.
                    this.Resources.Add(loItem.Key, loItem.Value);
                }
            }

            // The value is compared exactly, case included. A value that is missing or unknown
            // leaves RootVisual unset, so no screen is shown. Note that "DiseniarFormulario" is
            // spelled without ñ while its view class uses it.
            switch (lszPantallaApertura)
            {
                case "IniciarProyecto":
                    this.RootVisual = new IniciarProyectoView();
                    break;

                case "AdjuntarProceso":
                    this.RootVisual = new AdjuntarProcesoView();
                    break;

                case "ConfigurarOrigenDeDatos":
                    this.RootVisual = new ConfigurarOrigenDeDatosView();
                    break;

                case "ConfigurarDiccionarioDeDatos":
                    this.RootVisual = new ConfigurarDiccionarioDeDatosView();                    
                    break;

                case "DiseniarFormulario":
                    this.RootVisual = new DiseñarFormularioView();
                    break;

                case "GenerarDeploy":
                    this.RootVisual = new GenerarDeployView();
                    break;

                case "FinalizarProyecto":
                    this.RootVisual = new FinalizarProyectoView();
                    break;

                case "ActualizarProceso":
                    this.RootVisual = new ActualizarProcesoView();
                    break;

                case "RegenerarBackEnd":
                    this.RootVisual = new RegenerarBackEndView();
                    break;

                case "RegenerarFrontEnd":
                    this.RootVisual = new RegenerarFrontEndView();
                    break;
            }
        }

        private void Application_Exit(object sender, EventArgs e)
        {

        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception using
            // the browser's exception mechanism. On IE this will display it a yellow alert 
            // icon in the status bar and Firefox will display a script error.
            if (!Debugger.IsAttached)
            {
                // ReportException starts an asynchronous service call and swallows its own errors,
                // so reporting cannot throw here.
                ExceptionHelper.ReportException(e.ExceptionObject, "UnhandledException");
                // Marking the exception handled keeps the plug-in running. The browser message is
                // queued on the dispatcher so it is shown after this handler returns.
                e.Handled = true;
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string lszMessage = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Backslashes are doubled first so that the \n sequences added afterwards are not
                // doubled. Double quotes become single quotes so they cannot end the script
                // string, and \r\n is replaced before \n so a Windows line break turns into one
                // escape. Example: a"b, CRLF, c becomes a'b\nc.
                lszMessage = lszMessage.Replace("\\", "\\\\").Replace('"', '\'').Replace("\r\n", @"\n").Replace("\n", @"\n").Replace("\r", @"\n");

                // The alert shows the message to the user. The thrown script Error then also
                // reports it through the browser's own script-error mechanism.
                HtmlPage.Window.Eval("alert(\"Se ha producido un error en Jalrevik Forms: " + lszMessage + ". Contáctese con un administrador.\");throw new Error(\"Detalle del error: " + lszMessage + "\");");
            }
            catch (Exception)
            {
                // Si se produce un error aquí no hacer nada
            }
        }
    }
}
