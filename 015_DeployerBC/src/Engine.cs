/*
 * Deploys a packaged forms solution to an IIS server, a SQL Server database and a Jalrevik process
 * server, and also lists IIS sites and Jalrevik organizations. AutoDeploy first validates the
 * definition and probes the databases and remote services. It then runs the steps enabled in the
 * definition in a fixed order: copy the api, web and pwa folders, rewrite their configuration,
 * create the IIS pool and applications, run SQL scripts, register connectors and synchronize one
 * process. Each step records its own result in a SummaryBE. Connectors from one step are injected
 * into the process XML in the next, and the resulting process id goes back into the pwa
 * Web.config.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.AccessControl;
using System.ServiceModel;
using System.Web;
using System.Xml;
using Deployer.BC.Jalrevik2001Cnn;
using Deployer.BC.JalrevikPBRESI;
using Deployer.BC.Jalrevik.JalrevikSync;
using Deployer.BE;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.Web.Administration;
using Newtonsoft.Json;
using Jalrevik.Forms.Utils.Encrypter;
using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using Elrevio.LorneZa.Helpers.Compression;

namespace Deployer.BC
{
    public class Engine
    {
        #region Constants
        /// <summary>
        /// Subfolder names under the target folder and, with the same names, the IIS application
        /// paths under the new virtual directory. The API URL is built from FOLDERAPI and web
        /// connector URLs from FOLDERWEB, so renaming a constant moves files, apps and URLs
        /// together.
        /// </summary>
        private const string FOLDERWEB = "web";
        private const string FOLDERPWA = "pwa";
        private const string FOLDERAPI = "api";
        #endregion
        // Under Mono, once System.Web.Services has made a SOAP call, ConfigurationManager reads
        // ASP.NET's configuration in place of the program's: the program's settings are taken first.
        private static readonly System.Collections.Specialized.NameValueCollection AppSettings = ConfigurationManager.AppSettings;

        #region Public methods

        #region AutoDeploy
        /// <summary>
        /// Runs a full or partial deployment described by pDefinition and returns per-step status
        /// flags and messages. All validation and connectivity checks come first and throw, so
        /// nothing is copied or created unless they pass. After that, each step enabled in
        /// pDefinition.Steps runs inside its own try: a failure only marks that step in the
        /// summary, and later steps still run. The method also writes both connection strings back
        /// into pDefinition without a Provider keyword.
        /// </summary>
        public static SummaryBE AutoDeploy(DefinitionBE pDefinition)
        {
            #region Data vars
            string vPublishFolderPath;
            string vPublishFolderPathPWA;
            string vPublishFolderPathAPI;
            string vTargetFolderPath;
            string vScriptsFolderPath;
            string vProcessFolderPath;
            string vAppPool;
            string vParentVirtualDirectory;
            // Stays an empty list when the connector step is off or fails, so process
            // synchronization then runs with no connectors to inject.
            List<ActivityConnectorBE> vActivities = new List<ActivityConnectorBE>();
            // Zero means no process was synchronized; only a positive id is written into the pwa
            // Web.config after the sync step.
            int vPngId = 0;
            #endregion

            // Flags for disabled steps keep the SummaryBE defaults; only enabled steps assign
            // their flag and message.
            SummaryBE vSummary = new SummaryBE();

            #region Definition validations
            // A missing Jalrevik section fails here, before any database connection is tried.
            if (pDefinition == null || pDefinition.Jalrevik == null)
            {
                throw new Exception("Debe establecer la definición completa de la implementación a realizar");
            }
            #region DataBase definition
            if (pDefinition.DataBase == null)
            {
                throw new Exception("Debe establecer la definición de la base de datos");
            }
            if (String.IsNullOrWhiteSpace(pDefinition.DataBase.ConnectionStringDecrypted))
            {
                throw new Exception("Debe establecer la cadena de conexión a la base de datos que será utilizada una vez implementada la solución");
            }
            if (String.IsNullOrWhiteSpace(pDefinition.DataBase.ConnectionStringDecryptedWithElevatedPrivilegesForDeploy))
            {
                throw new Exception("Debe establecer la cadena de conexión a la base de datos que será utilizada para generar los objetos necesarios del deploy");
            }
            #endregion
            #region DataBase connection validation
            // The Provider keyword, as found in OLE DB style strings, is removed because
            // SqlConnection rejects keywords it does not know. The cleaned strings are written
            // back into the definition, so the probes, the API Web.config and the SQL scripts all
            // use the form without it. Removing an absent key does nothing.
            DbConnectionStringBuilder vCnnStringBuilder = new DbConnectionStringBuilder();
            vCnnStringBuilder.ConnectionString = pDefinition.DataBase.ConnectionStringDecrypted;
            vCnnStringBuilder.Remove("Provider");
            pDefinition.DataBase.ConnectionStringDecrypted = vCnnStringBuilder.ConnectionString;
            DbConnectionStringBuilder vCnnStringBuilderElevated = new DbConnectionStringBuilder();
            vCnnStringBuilderElevated.ConnectionString = pDefinition.DataBase.ConnectionStringDecryptedWithElevatedPrivilegesForDeploy;
            vCnnStringBuilderElevated.Remove("Provider");
            pDefinition.DataBase.ConnectionStringDecryptedWithElevatedPrivilegesForDeploy = vCnnStringBuilderElevated.ConnectionString;
            // Opens and closes a connection only to prove the string works. The empty-message
            // exception and any open failure are wrapped, so the message names the runtime
            // connection and carries the original reason.
            try
            {
                using (SqlConnection vConn = new SqlConnection(pDefinition.DataBase.ConnectionStringDecrypted))
                {
                    vConn.Open();
                    if (vConn.State != ConnectionState.Open)
                    {
                        throw new Exception(String.Empty);
                    }
                    vConn.Close();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error al intentar conectarse a la base de datos destino.\n\r" + ex.Message);
            }
            // Same probe for the elevated string, which is the one RunSqlFiles later uses to
            // create database objects.
            try
            {
                using (SqlConnection vConn = new SqlConnection(pDefinition.DataBase.ConnectionStringDecryptedWithElevatedPrivilegesForDeploy))
                {
                    vConn.Open();
                    if (vConn.State != ConnectionState.Open)
                    {
                        throw new Exception(String.Empty);
                    }
                    vConn.Close();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error al intentar conectarse a la base de datos destino con permisos elevados.\n\r" + ex.Message);
            }
            #endregion
            #region Jalrevik definition
            if (pDefinition.Jalrevik == null)
            {
                throw new Exception("Debe establecer la definición de Jalrevik");
            }
            if (String.IsNullOrWhiteSpace(pDefinition.Jalrevik.ServerName))
            {
                throw new Exception("Debe establecer el nombre público del servidor de Jalrevik");
            }
            if (String.IsNullOrWhiteSpace(pDefinition.Jalrevik.SyncUserId))
            {
                throw new Exception("Debe establecer el Id de Usuario de Jalrevik para sincronizar");
            }
            if (String.IsNullOrWhiteSpace(pDefinition.Jalrevik.SyncUserPassword))
            {
                throw new Exception("Debe establecer el Password del Usuario de Jalrevik para sincronizar");
            }
            if (String.IsNullOrWhiteSpace(pDefinition.Jalrevik.ExistingOrgId))
            {
                throw new Exception("Debe establecer un Id de Organización (OrgId) existente para sincronizar el proceso");
            }
            if (String.IsNullOrWhiteSpace(pDefinition.Jalrevik.ExistingOrgDescription))
            {
                throw new Exception("Debe establecer una Descripción de Organización existente para sincronizar el proceso");
            }
            if (String.IsNullOrWhiteSpace(pDefinition.Jalrevik.ExistingUoId))
            {
                throw new Exception("Debe establecer un Id de Unidad Organizacional (UoId) existente para sincronizar el proceso");
            }
            #endregion

            #region Check JalrevikService and BPService credentials and url
            // A false result from Connect and any exception from it are collapsed into one
            // message, and the underlying error is not kept. The URL is built from the
            // JalrevikSoapPortUrl template.
            Jalrevik.JalrevikSync.Engine vPecSyncEng = new Jalrevik.JalrevikSync.Engine();
            #region JalrevikService validation
            try
            {
                if (!vPecSyncEng.Connect(pDefinition.Jalrevik.SyncUserId, pDefinition.Jalrevik.SyncUserPassword, GetJalrevikSoapPortUrl(pDefinition.Jalrevik.ServerName)))
                {
                    throw new WebException();
                }
            }
            catch
            {
                throw new Exception("No se puede realizar conexión con los servicios de Jalrevik, verifique los datos ingresados de Jalrevik");
            }
            #endregion

            // Only a Process folder holding a .pbpx (BPMN) file needs the companion diagram file
            // and a reachable BPMN service. Directory.GetFiles throws if the Process folder is
            // missing, which ends AutoDeploy before any step runs. The service probe repeats for
            // each .pbpx found, although the sync step later handles at most one process file.
            var vRootExecutablePath = Path.Combine(Directory.GetParent(Directory.GetCurrentDirectory()).FullName, "Process");
            if (!String.IsNullOrWhiteSpace(vRootExecutablePath))
            {
                var vFiles = Directory.GetFiles(vRootExecutablePath);
                if (vFiles != null && vFiles.Length > 0)
                {
                    foreach (var vPathFile in vFiles)
                    {
                        // The extension check is case-insensitive. A '.pbpx.diagram' file ends in
                        // '.diagram', so it is not matched here itself.
                        if (vPathFile.Trim().ToLower().EndsWith(".pbpx"))
                        {
                            if (!File.Exists(String.Format("{0}.diagram", vPathFile)))
                            {
                                throw new Exception(String.Format("No se ha incluido el archivo '{0}.diagram' correspondiente al diagrama del proceso BPMN (*.pbpx.diagram)", vPathFile));
                            }
                            #region BPService validation
                            if (!ConnectToBPMNService(pDefinition.Jalrevik.SyncUserId, pDefinition.Jalrevik.SyncUserPassword, pDefinition.Jalrevik.ServerName))
                            {
                                throw new Exception(String.Format("No se ha podido realizar conexión con el servicio '{0}', verifique la conexión y las credenciales proporcionadas.", GetBPMNServiceUrl(pDefinition.Jalrevik.ServerName)));
                            }
                            #endregion
                        }
                    }
                }
            }
            #endregion

            #region WebSite definition
            // Website and PWA fields are validated only after the remote services were contacted,
            // so a definition missing them still makes those connection attempts first.
            if (pDefinition.WebSite == null)
            {
                throw new Exception("Debe establecer la definición del sitio web");
            }
            if (String.IsNullOrWhiteSpace(pDefinition.WebSite.TargetFolderPath))
            {
                throw new Exception("Debe establecer la ruta física destino en donde se desea implementar el sitio");
            }
            if (String.IsNullOrWhiteSpace(pDefinition.WebSite.ExistingWebSiteName))
            {
                throw new Exception("Debe establecer el nombre de un sitio web ya existente");
            }
            if (String.IsNullOrWhiteSpace(pDefinition.WebSite.NewVirtualDirectoryName))
            {
                throw new Exception("Debe establecer el nombre del nuevo directorio virtual a crear");
            }
            if (String.IsNullOrWhiteSpace(pDefinition.WebSite.Host))
            {
                throw new Exception("Debe establecer el host a través del cual se accederá a los formularios");
            }
            #endregion
            #region PWA definition
            if (pDefinition.PWA == null)
            {
                throw new Exception("Debe establecer la definición de la app");
            }
            if (String.IsNullOrWhiteSpace(pDefinition.PWA.ShortName))
            {
                throw new Exception("Debe establecer el nombre de la app a implementar");
            }
            // The length is counted after trimming: ' MyFormsApp ' has 10 characters and passes,
            // while a 12-character name throws. SetManifestPwa later writes the untrimmed value.
            if (pDefinition.PWA.ShortName.Trim().Length > 11)
            {
                throw new Exception("El nombre de la app no puede superar los 11 caracteres de longitud");
            }
            #endregion
            #endregion

            // Returning inside this try means the summary only comes back when no exception
            // escaped. The bare rethrow at the end passes on anything thrown outside the per-step
            // handlers, such as a null Steps, with its stack trace intact.
            try
            {
                #region Folders info
                // Layout is relative to the parent of the current directory. With current
                // directory R\Scripts, the root is R, and the package folders are R\Publish,
                // R\PublishPWA, R\PublishAPI, R\BackEnd\SP and R\Process. Connectors.json is read
                // from R\Scripts itself.
                var vRootPath = Directory.GetParent(Directory.GetCurrentDirectory()).FullName;
                vPublishFolderPath = Path.Combine(vRootPath, "Publish");
                vPublishFolderPathPWA = Path.Combine(vRootPath, "PublishPWA");
                vPublishFolderPathAPI = Path.Combine(vRootPath, "PublishAPI");
                vTargetFolderPath = Path.Combine(vRootPath, "BackEnd\\SP");
                vProcessFolderPath = Path.Combine(vRootPath, "Process");
                vScriptsFolderPath = Directory.GetCurrentDirectory();
                #endregion

                #region Copiar archivos en destino
                // The three copies have separate handlers, so a failure in one folder does not
                // stop the others. Each failure clears the status and appends its message with no
                // separator, so two failures produce one run-on message.
                if (pDefinition.Steps.CopiarArchivosEnDestino)
                {
                    vSummary.CopyFilesToTargetPathStatus = true;

                    try
                    {
                        CopyPublishFolder(vPublishFolderPathAPI, Path.Combine(pDefinition.WebSite.TargetFolderPath, FOLDERAPI));
                    }
                    catch (Exception ex)
                    {
                        vSummary.CopyFilesToTargetPathStatus = false;
                        vSummary.CopyFilesToTargetPathMessage += ex.Message;
                    }
                    try
                    {
                        CopyPublishFolder(vPublishFolderPath, Path.Combine(pDefinition.WebSite.TargetFolderPath, FOLDERWEB));
                        // These deletions remove precompilation markers and compiled global files
                        // from the copied web folder. File.Delete does not throw when a file is
                        // absent, but it does when its folder is missing, and that lands in the
                        // catch below.
                        File.Delete(Path.Combine(pDefinition.WebSite.TargetFolderPath, FOLDERWEB, "PrecompiledApp.config"));
                        File.Delete(Path.Combine(pDefinition.WebSite.TargetFolderPath, FOLDERWEB, "bin\\App_global.asax.compiled"));
                        File.Delete(Path.Combine(pDefinition.WebSite.TargetFolderPath, FOLDERWEB, "bin\\App_global.asax.dll"));
                        File.Delete(Path.Combine(pDefinition.WebSite.TargetFolderPath, FOLDERWEB, "bin\\App_GlobalResources.compiled"));
                        File.Delete(Path.Combine(pDefinition.WebSite.TargetFolderPath, FOLDERWEB, "bin\\App_GlobalResources.dll"));
                    }
                    catch (Exception ex)
                    {
                        vSummary.CopyFilesToTargetPathStatus = false;
                        vSummary.CopyFilesToTargetPathMessage += ex.Message;
                    }
                    try
                    {
                        CopyPublishFolder(vPublishFolderPathPWA, Path.Combine(pDefinition.WebSite.TargetFolderPath, FOLDERPWA));
                    }
                    catch (Exception ex)
                    {
                        vSummary.CopyFilesToTargetPathStatus = false;
                        vSummary.CopyFilesToTargetPathMessage += ex.Message;
                    }
                }
                #endregion

                #region Configuración de archivos web.config
                // All four rewrites share one handler: if the API config fails, the web, PWA and
                // manifest edits are skipped, and the status reflects only the first error. The
                // files are edited in the target folders, so they must already be there from this
                // run's copy step or an earlier one.
                if (pDefinition.Steps.ActualizacionWebConfig)
                {
                    try
                    {
                        // The API gets the runtime (non-elevated) connection string, encrypted,
                        // plus the Jalrevik SOAP URL in its service endpoints.
                        SetWebConfigApi(Path.Combine(pDefinition.WebSite.TargetFolderPath, FOLDERAPI), pDefinition.DataBase.ConnectionStringDecrypted, pDefinition.Jalrevik.ServerName);
                        // Web and PWA clients get the same API URL: host H and directory D give
                        // 'H/D/api'. SetWebConfigWeb adds a trailing slash, while SetWebConfigPwa
                        // stores the URL as given.
                        SetWebConfigWeb(Path.Combine(pDefinition.WebSite.TargetFolderPath, FOLDERWEB), String.Format("{0}/{1}/{2}", pDefinition.WebSite.Host, pDefinition.WebSite.NewVirtualDirectoryName, FOLDERAPI));
                        // Passing null for the process id leaves PngId and VersionId untouched;
                        // they are filled after the sync step.
                        SetWebConfigPwa(Path.Combine(pDefinition.WebSite.TargetFolderPath, FOLDERPWA), String.Format("{0}/{1}/{2}", pDefinition.WebSite.Host, pDefinition.WebSite.NewVirtualDirectoryName, FOLDERAPI), null);
                        SetManifestPwa(Path.Combine(pDefinition.WebSite.TargetFolderPath, FOLDERPWA), pDefinition.PWA.ShortName);

                        vSummary.WebConfigStatus = true;
                    }
                    catch (Exception ex)
                    {
                        vSummary.WebConfigStatus = false;
                        vSummary.WebConfigMessage = ex.Message;
                    }
                }
                #endregion

                #region Crear aplicación web
                // The pool is created first because each application is assigned to it. The
                // returned virtual directory path, such as '/Forms', is the parent for the api,
                // web and pwa applications. A permission failure in one application throws, and
                // the later applications are not created in this run.
                if (pDefinition.Steps.CreacionAplicacionWeb)
                {
                    try
                    {
                        // Returns the pool name even when the pool already existed, so reruns
                        // reuse it.
                        vAppPool = CreateAppPool(pDefinition.WebSite.NewVirtualDirectoryName);
                        vParentVirtualDirectory = CreateVirtualDirectory(pDefinition.WebSite.ExistingWebSiteName, pDefinition.WebSite.NewVirtualDirectoryName, pDefinition.WebSite.TargetFolderPath);
                        CreateAppWeb_Api(pDefinition.WebSite.ExistingWebSiteName, vParentVirtualDirectory, String.Format("{0}\\{1}", pDefinition.WebSite.TargetFolderPath, FOLDERAPI), vAppPool);
                        CreateAppWeb_Web(pDefinition.WebSite.ExistingWebSiteName, vParentVirtualDirectory, String.Format("{0}\\{1}", pDefinition.WebSite.TargetFolderPath, FOLDERWEB), vAppPool);
                        CreateAppWeb_Pwa(pDefinition.WebSite.ExistingWebSiteName, vParentVirtualDirectory, String.Format("{0}\\{1}", pDefinition.WebSite.TargetFolderPath, FOLDERPWA), vAppPool);

                        vSummary.CreateWebSiteStatus = true;
                    }
                    catch (Exception ex)
                    {
                        vSummary.CreateWebSiteStatus = false;
                        vSummary.CreateWebSiteMessage = ex.Message;
                    }
                }
                #endregion

                #region Crear estructura de datos de Formularios (FOR)
                // Scripts run with the elevated connection. SMO's ExecutionFailureException
                // carries the SQL error in its InnerException, so that message is preferred for
                // the summary.
                if (pDefinition.Steps.EjecucionScriptsBaseDeDatos)
                {
                    try
                    {
                        RunSqlFiles(pDefinition.DataBase.ConnectionStringDecryptedWithElevatedPrivilegesForDeploy, vTargetFolderPath);
                        vSummary.RunDataBaseScriptStatus = true;
                    }
                    catch (ExecutionFailureException ex)
                    {
                        vSummary.RunDataBaseScriptStatus = false;
                        vSummary.RunDataBaseScriptMessage = ex.InnerException != null ? ex.InnerException.Message : ex.Message;

                    }
                    catch (Exception ex)
                    {
                        vSummary.RunDataBaseScriptStatus = false;
                        vSummary.RunDataBaseScriptMessage = ex.Message;
                    }
                }
                #endregion

                #region Crear conectores
                // The returned list carries each connector's new id and BP node XML, which the
                // sync step injects into the process.
                if (pDefinition.Steps.CreacionConectores)
                {
                    try
                    {
                        vActivities = CreateConnectors(pDefinition.Jalrevik.SyncUserId, pDefinition.Jalrevik.SyncUserPassword,
                                            pDefinition.Jalrevik.ServerName, vScriptsFolderPath, pDefinition.WebSite);
                        vSummary.CreateConnectorsStatus = true;
                    }
                    catch (Exception ex)
                    {
                        vSummary.CreateConnectorsStatus = false;
                        vSummary.CreateConnectorsMessage = ex.Message;
                    }
                }
                #endregion

                #region Sincronizar proceso
                // The sync result is recorded by the first handler. The PngId write below runs
                // even after a sync failure, but vPngId is then still zero, because it is only
                // assigned when SyncProcess returns, so nothing is written.
                if (pDefinition.Steps.SincronizacionProceso)
                {
                    try
                    {
                        vPngId = SyncProcess(pDefinition.Jalrevik.SyncUserId, pDefinition.Jalrevik.SyncUserPassword,
                                    pDefinition.Jalrevik.ServerName, pDefinition.Jalrevik.ExistingOrgId, pDefinition.Jalrevik.ExistingOrgDescription,
                                    pDefinition.Jalrevik.ExistingUoId, vProcessFolderPath, vActivities);
                        vSummary.SyncProcessStatus = true;
                    }
                    catch (Exception ex)
                    {
                        vSummary.SyncProcessStatus = false;
                        vSummary.SyncProcessMessage = ex.Message;
                    }

                    // A failure writing the PngId overwrites the web config status and message set
                    // earlier, even if that step succeeded or was disabled.
                    try
                    {
                        if (vPngId > 0)
                        {
                            SetWebConfigPwa(Path.Combine(pDefinition.WebSite.TargetFolderPath, FOLDERPWA), null, vPngId.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        vSummary.WebConfigStatus = false;
                        vSummary.WebConfigMessage = ex.Message;
                    }
                }
                #endregion
                return vSummary;
            }
            catch
            {
                throw;
            }
        }
        #endregion
        #region Get Web Sites
        /// <summary>
        /// Retorna la lista de sitios web existentes dentro del servidor web
        /// </summary>
        /// <returns>Una lista con las descripciones de los sitios</returns>
        public static List<string> GetWebSitesExisting()
        {
            // A server with no sites yields an empty list rather than an exception. Only a failure
            // while reading the IIS configuration is reported as no site found, and the original
            // error is dropped.
            List<string> vSites = new List<string>();
            try
            {
                ServerManager vServerManager = new ServerManager();
                foreach (Site vWebSite in vServerManager.Sites)
                {
                    vSites.Add(vWebSite.Name);
                }
            }
            catch
            {
                throw new Exception("No se ha encontrado ningún sitio web creado dentro del servidor web");
            }

            return vSites;
        }
        #endregion
        #region Get Jalrevik Organizations
        /// <summary>
        /// Obtiene la lista de organizaciones y UOs de Jalrevik según el servidor especificado 
        /// y las credenciales del administrador de sincronización.
        /// </summary>
        /// <param name="pServerName">Nombre público del servidor de Jalrevik donde se encuentra el proceso</param>
        /// <param name="pUserId">Identificador de usuario 'administrador de sincronización' de Jalrevik</param>
        /// <param name="pPassword">Contraseña de usuario 'administrador de sincronización' de Jalrevik</param>
        public static List<OrganizationUoBE> GetJalrevikOrganizations(string pServerName, string pUserId, string pPassword)
        {
            #region Validations
            if (string.IsNullOrWhiteSpace(pServerName))
            {
                throw new Exception("Debe ingresar el nombre público del servidor de Jalrevik");
            }
            if (string.IsNullOrWhiteSpace(pUserId))
            {
                throw new Exception("Debe ingresar un usuario de servicios de Jalrevik con permisos suficientes para integrarse");
            }
            if (string.IsNullOrWhiteSpace(pPassword))
            {
                throw new Exception("Debe ingresar la contraseña del usuario de Jalrevik");
            }
            #endregion
            // Connect is called first so that bad credentials or an unreachable server give their
            // own message. The same user, password and URL are then passed again to
            // GetOrganizations.
            var vJalrevikServicesEngine = new Jalrevik.JalrevikSync.Engine();
            string vSoapUrl = GetJalrevikSoapPortUrl(pServerName);
            if (!vJalrevikServicesEngine.Connect(pUserId, pPassword, vSoapUrl))
            {
                throw new Exception("No se puede realizar conexión con los servicios de Jalrevik, verifique las credenciales ingresadas");
            }
            return vJalrevikServicesEngine.GetOrganizations(pUserId, pPassword, vSoapUrl);
        }
        #endregion
        #endregion

        #region Private methods

        #region Set web.config
        /// <summary>
        /// Actualiza los archivos web.config de la solución implementada
        /// </summary>
        private static void SetWebConfigApi(string pPublishFolderPath, string pConnectionStringDecrypted,
                                            string pJalrevikServerName)
        {
            #region Vars
            string vKey;
            string vConnectionStringKey = "ConnectionStringKey";
            string vWebConfigPath = String.Format("{0}\\Web.config", pPublishFolderPath);
            XmlDocument vWebConfigXml;
            XmlNode vConnectionStringsXmlNode;
            XmlNode vConnectionStringXmlNode;
            XmlNode vAppSettingsXmlNode;
            XmlNode vEncrioptionKeyXmlNode;
            string vConnectionStringEncrypted;
            #endregion

            // Encrypts the connection string with the EncriptionKey setting from the deployer's
            // own configuration. The key returned through vKey is stored in the API's appSettings
            // as CnnKeyEncripted. pPublishFolderPath is passed to the encrypter as well.
            vConnectionStringEncrypted = CnnStringProvider.EncryptCnnString(pConnectionStringDecrypted, AppSettings["EncriptionKey"], pPublishFolderPath, out vKey);

            vWebConfigXml = new XmlDocument();
            // Clearing the resolver keeps Load from fetching external DTDs or entities referenced
            // by the file; every XmlDocument in this class is set up the same way.
            vWebConfigXml.XmlResolver = null;
            vWebConfigXml.Load(vWebConfigPath);

            // Connection string
            vConnectionStringsXmlNode = vWebConfigXml.SelectSingleNode("//connectionStrings");
            // A missing connectionStrings section is appended under the configuration root.
            if (vConnectionStringsXmlNode == null)
            {
                vConnectionStringsXmlNode = vWebConfigXml.SelectSingleNode("/configuration")
                                                         .AppendChild(vWebConfigXml.CreateNode(XmlNodeType.Element, "connectionStrings", string.Empty));
            }
            // Entry choice: the one named ConnectionStringKey, else the first existing add entry
            // whatever its name, else a new empty entry. With the second choice the entry keeps
            // its own name, and only its connectionString and providerName change.
            vConnectionStringXmlNode = vWebConfigXml.SelectSingleNode(String.Format("//connectionStrings/add[@name='{0}']", vConnectionStringKey));
            if (vConnectionStringXmlNode == null)
            {
                vConnectionStringXmlNode = vWebConfigXml.SelectSingleNode("//connectionStrings/add");
                if (vConnectionStringXmlNode == null)
                {
                    vConnectionStringXmlNode = vConnectionStringsXmlNode.AppendChild(vWebConfigXml.CreateNode(XmlNodeType.Element, "add", string.Empty));
                }
            }
            // Key Encryption
            vAppSettingsXmlNode = vWebConfigXml.SelectSingleNode("//appSettings");
            if (vAppSettingsXmlNode == null)
            {
                vAppSettingsXmlNode = vWebConfigXml.SelectSingleNode("/configuration")
                                                         .AppendChild(vWebConfigXml.CreateNode(XmlNodeType.Element, "appSettings", string.Empty));
            }
            // Same three-way choice for the key entry, except that a fallback to the first
            // appSettings entry renames it to CnnKeyEncripted and replaces its value, so that
            // entry's former setting is gone from the file.
            vEncrioptionKeyXmlNode = vWebConfigXml.SelectSingleNode("//appSettings/add[@key='CnnKeyEncripted']");
            if (vEncrioptionKeyXmlNode == null)
            {
                vEncrioptionKeyXmlNode = vWebConfigXml.SelectSingleNode("//appSettings/add");
                if (vEncrioptionKeyXmlNode == null)
                {
                    vEncrioptionKeyXmlNode = vAppSettingsXmlNode.AppendChild(vWebConfigXml.CreateNode(XmlNodeType.Element, "add", string.Empty));
                }
            }
            if (vEncrioptionKeyXmlNode.Attributes["key"] == null)
            {
                vEncrioptionKeyXmlNode.Attributes.Append(vWebConfigXml.CreateAttribute("key"));
                vEncrioptionKeyXmlNode.Attributes["key"].Value = "CnnKeyEncripted";
            }
            else
            {
                vEncrioptionKeyXmlNode.Attributes["key"].Value = "CnnKeyEncripted";
            }
            if (vEncrioptionKeyXmlNode.Attributes["value"] == null)
            {
                vEncrioptionKeyXmlNode.Attributes.Append(vWebConfigXml.CreateAttribute("value"));
                vEncrioptionKeyXmlNode.Attributes["value"].Value = vKey;
            }
            else
            {
                vEncrioptionKeyXmlNode.Attributes["value"].Value = vKey;
            }
            if (vConnectionStringXmlNode.Attributes["name"] == null)
            {
                vConnectionStringXmlNode.Attributes.Append(vWebConfigXml.CreateAttribute("name"));
                vConnectionStringXmlNode.Attributes["name"].Value = vConnectionStringKey;
            }
            else
            {
                // An existing name is kept; reassigning the local does not alter the XML.
                vConnectionStringKey = vConnectionStringXmlNode.Attributes["name"].Value;
            }
            if (vConnectionStringXmlNode.Attributes["connectionString"] == null)
            {
                vConnectionStringXmlNode.Attributes.Append(vWebConfigXml.CreateAttribute("connectionString"));
            }
            vConnectionStringXmlNode.Attributes["connectionString"].Value = vConnectionStringEncrypted;
            if (vConnectionStringXmlNode.Attributes["providerName"] == null)
            {
                vConnectionStringXmlNode.Attributes.Append(vWebConfigXml.CreateAttribute("providerName"));
            }
            // providerName is always forced to the SqlClient provider, matching the Provider-free
            // string built in AutoDeploy.
            vConnectionStringXmlNode.Attributes["providerName"].Value = "System.Data.SqlClient";
            // Setup Servicemodel Jalrevik Url
            XmlNodeList serviceModel = vWebConfigXml.SelectNodes("//system.serviceModel/client/endpoint");
            if(serviceModel != null)
            {
                foreach(XmlNode node in serviceModel)
                {
                    if(node != null && node.Attributes["address"] != null)
                    {
                        // Only addresses containing the [JalrevikSoapPortUrl] placeholder change.
                        // Once it is replaced the placeholder is gone, so rerunning this step over
                        // configured files leaves endpoints as they are until the files are copied
                        // again.
                        node.Attributes["address"].Value = node.Attributes["address"].Value.Replace("[JalrevikSoapPortUrl]", GetJalrevikSoapPortUrl(pJalrevikServerName));
                    }
                }
            }
            #region Save
            vWebConfigXml.Save(vWebConfigPath);
            #endregion
        }
        /// <summary>
        /// Writes the API base URL into the web application's appSettings under 'APIUrl'. With a
        /// null URL the content is unchanged but the file is still saved. The fallback to the first
        /// appSettings entry renames that entry, as in SetWebConfigApi.
        /// </summary>
        private static void SetWebConfigWeb(string pPublishFolderPath, string pApiUrl)
        {
            #region Vars
            string vWebConfigPath = String.Format("{0}\\Web.config", pPublishFolderPath);
            XmlDocument vWebConfigXml;
            XmlNode vAppSettingsXmlNode;
            #endregion

            vWebConfigXml = new XmlDocument();
            vWebConfigXml.XmlResolver = null;
            vWebConfigXml.Load(vWebConfigPath);

            vAppSettingsXmlNode = vWebConfigXml.SelectSingleNode("//appSettings");
            if (pApiUrl != null)
            {
                // Ensures one trailing slash: 'H/D/api' becomes 'H/D/api/', and a URL already
                // ending in '/' is left alone.
                if (!(pApiUrl.EndsWith("/")))
                {
                    pApiUrl = pApiUrl + "/";
                }
                XmlNode vApiUrlXmlNode = vWebConfigXml.SelectSingleNode("//appSettings/add[@key='APIUrl']");
                if (vApiUrlXmlNode == null)
                {
                    vApiUrlXmlNode = vWebConfigXml.SelectSingleNode("//appSettings/add");
                    if (vApiUrlXmlNode == null)
                    {
                        vApiUrlXmlNode = vAppSettingsXmlNode.AppendChild(vWebConfigXml.CreateNode(XmlNodeType.Element, "add", string.Empty));
                    }
                }
                if (vApiUrlXmlNode.Attributes["key"] == null)
                {
                    vApiUrlXmlNode.Attributes.Append(vWebConfigXml.CreateAttribute("key"));
                    vApiUrlXmlNode.Attributes["key"].Value = "APIUrl";
                }
                else
                {
                    vApiUrlXmlNode.Attributes["key"].Value = "APIUrl";
                }
                if (vApiUrlXmlNode.Attributes["value"] == null)
                {
                    vApiUrlXmlNode.Attributes.Append(vWebConfigXml.CreateAttribute("value"));
                    vApiUrlXmlNode.Attributes["value"].Value = pApiUrl;
                }
                else
                {
                    vApiUrlXmlNode.Attributes["value"].Value = pApiUrl;
                }
            }
            #region Save
            vWebConfigXml.Save(vWebConfigPath);
            #endregion
        }
        /// <summary>
        /// Updates the PWA's appSettings in two independent parts: 'ApiUrl' when pApiUrl is given,
        /// and 'PngId' plus 'VersionId' when pPngId is given. AutoDeploy calls it once for each
        /// part, so each call leaves the other part's entries as they are. The key is 'ApiUrl' here
        /// but 'APIUrl' in SetWebConfigWeb, and XPath matching is case-sensitive.
        /// </summary>
        private static void SetWebConfigPwa(string pPublishFolderPath, string pApiUrl, string pPngId)
        {
            #region Vars
            string vWebConfigPath = String.Format("{0}\\Web.config", pPublishFolderPath);
            XmlDocument vWebConfigXml;
            XmlNode vAppSettingsXmlNode;
            #endregion
            vWebConfigXml = new XmlDocument();
            vWebConfigXml.XmlResolver = null;
            vWebConfigXml.Load(vWebConfigPath);
            vAppSettingsXmlNode = vWebConfigXml.SelectSingleNode("//appSettings");
            if (pApiUrl != null)
            {
                XmlNode vApiUrlXmlNode = vWebConfigXml.SelectSingleNode("//appSettings/add[@key='ApiUrl']");
                if (vApiUrlXmlNode == null)
                {
                    // The fallback takes over the first appSettings entry; the PngId and VersionId
                    // fallbacks below pass over the entries this method writes.
                    vApiUrlXmlNode = vWebConfigXml.SelectSingleNode("//appSettings/add");
                    if (vApiUrlXmlNode == null)
                    {
                        vApiUrlXmlNode = vAppSettingsXmlNode.AppendChild(vWebConfigXml.CreateNode(XmlNodeType.Element, "add", string.Empty));
                    }
                }
                if (vApiUrlXmlNode.Attributes["key"] == null)
                {
                    vApiUrlXmlNode.Attributes.Append(vWebConfigXml.CreateAttribute("key"));
                    vApiUrlXmlNode.Attributes["key"].Value = "ApiUrl";
                }
                else
                {
                    vApiUrlXmlNode.Attributes["key"].Value = "ApiUrl";
                }
                if (vApiUrlXmlNode.Attributes["value"] == null)
                {
                    vApiUrlXmlNode.Attributes.Append(vWebConfigXml.CreateAttribute("value"));
                    vApiUrlXmlNode.Attributes["value"].Value = pApiUrl;
                }
                else
                {
                    vApiUrlXmlNode.Attributes["value"].Value = pApiUrl;
                }
            }
            // Example: pPngId '42' writes PngId=42 and resets VersionId to 1, the same version
            // number SyncBPMNProcess registers for the process.
            if (pPngId != null)
            {
                XmlNode vPngIdXmlNode = vWebConfigXml.SelectSingleNode("//appSettings/add[@key='PngId']");
                if (vPngIdXmlNode == null)
                {
                    vPngIdXmlNode = vWebConfigXml.SelectSingleNode("//appSettings/add[not(@key='ApiUrl')]");
                    if (vPngIdXmlNode == null)
                    {
                        vPngIdXmlNode = vAppSettingsXmlNode.AppendChild(vWebConfigXml.CreateNode(XmlNodeType.Element, "add", string.Empty));
                    }
                }
                if (vPngIdXmlNode.Attributes["key"] == null)
                {
                    vPngIdXmlNode.Attributes.Append(vWebConfigXml.CreateAttribute("key"));
                    vPngIdXmlNode.Attributes["key"].Value = "PngId";
                }
                else
                {
                    vPngIdXmlNode.Attributes["key"].Value = "PngId";
                }
                if (vPngIdXmlNode.Attributes["value"] == null)
                {
                    vPngIdXmlNode.Attributes.Append(vWebConfigXml.CreateAttribute("value"));
                    vPngIdXmlNode.Attributes["value"].Value = pPngId;
                }
                else
                {
                    vPngIdXmlNode.Attributes["value"].Value = pPngId;
                }
                XmlNode vVersionIdXmlNode = vWebConfigXml.SelectSingleNode("//appSettings/add[@key='VersionId']");
                if (vVersionIdXmlNode == null)
                {
                    vVersionIdXmlNode = vWebConfigXml.SelectSingleNode("//appSettings/add[not(@key='ApiUrl') and not(@key='PngId')]");
                    if (vVersionIdXmlNode == null)
                    {
                        vVersionIdXmlNode = vAppSettingsXmlNode.AppendChild(vWebConfigXml.CreateNode(XmlNodeType.Element, "add", string.Empty));
                    }
                }
                if (vVersionIdXmlNode.Attributes["key"] == null)
                {
                    vVersionIdXmlNode.Attributes.Append(vWebConfigXml.CreateAttribute("key"));
                    vVersionIdXmlNode.Attributes["key"].Value = "VersionId";
                }
                else
                {
                    vVersionIdXmlNode.Attributes["key"].Value = "VersionId";
                }
                if (vVersionIdXmlNode.Attributes["value"] == null)
                {
                    vVersionIdXmlNode.Attributes.Append(vWebConfigXml.CreateAttribute("value"));
                    vVersionIdXmlNode.Attributes["value"].Value = "1"; //1 is the default version value
                }
                else
                {
                    vVersionIdXmlNode.Attributes["value"].Value = "1"; //1 is the default version value
                }
            }
            #region Save
            vWebConfigXml.Save(vWebConfigPath);
            #endregion
        }

        /// <summary>
        /// Sets both name and short_name of the PWA manifest to the app name. A missing or blank
        /// manifest.json is skipped without error. Properties absent from the JSON object are added
        /// by the dynamic assignment, and the file is rewritten indented, so its former formatting
        /// is not kept.
        /// </summary>
        private static void SetManifestPwa(string pPublishFolderPath, string pShortName)
        {
            #region Vars
            string vManifestPath = Path.Combine(pPublishFolderPath, "manifest.json");
            #endregion
            if (File.Exists(vManifestPath))
            {
                string vManifestContent = File.ReadAllText(vManifestPath);
                if (!string.IsNullOrWhiteSpace(vManifestContent))
                {
                    dynamic vManifestJson = JsonConvert.DeserializeObject(vManifestContent);
                    if (vManifestJson != null)
                    {
                        vManifestJson.short_name = pShortName;
                        vManifestJson.name = pShortName;
                        File.WriteAllText(vManifestPath, JsonConvert.SerializeObject(vManifestJson, Newtonsoft.Json.Formatting.Indented));
                    }
                }
            }
        }
        #endregion

        #region Copy publish folders
        /// <summary>
        /// Mirrors a publish folder into the target by swapping the source prefix in each path:
        /// with source S and target T, S\bin\a.dll is copied to T\bin\a.dll. Directories are
        /// created first so every file copy has its folder. Existing files are overwritten, and
        /// files present only in the target are left in place.
        /// </summary>
        private static void CopyPublishFolder(string pPublishFolderPath, string pTargetFolderPath)
        {
            foreach (string dirPath in Directory.GetDirectories(pPublishFolderPath, "*", SearchOption.AllDirectories))
            {
                if (!(Directory.Exists(dirPath.Replace(pPublishFolderPath, pTargetFolderPath))))
                {
                    Directory.CreateDirectory(dirPath.Replace(pPublishFolderPath, pTargetFolderPath));
                }
            }
            foreach (string newPath in Directory.GetFiles(pPublishFolderPath, "*.*", SearchOption.AllDirectories))
            {
                File.Copy(newPath, newPath.Replace(pPublishFolderPath, pTargetFolderPath), true);
            }
        }
        #endregion

        #region Create Web Applications
        /// <summary>
        /// Example: directory name 'Forms' gives the pool 'Forms AppPool'. A new pool uses the .NET
        /// 4 runtime in integrated mode; an existing pool is returned as is, without those settings
        /// being reapplied.
        /// </summary>
        private static string CreateAppPool(string pNewVirtualDirectoryName)
        {
            ServerManager vServerManager = new ServerManager();
            string vAppPoolName = String.Format("{0} AppPool", pNewVirtualDirectoryName);
            if (vServerManager.ApplicationPools[vAppPoolName] == null)
            {
                ApplicationPool vAppPool = vServerManager.ApplicationPools.Add(vAppPoolName);
                vAppPool.ManagedRuntimeVersion = "v4.0";
                vAppPool.ManagedPipelineMode = ManagedPipelineMode.Integrated;
                vServerManager.CommitChanges();
            }

            return vAppPoolName;
        }
        /// <summary>
        /// Adds '/name' under the site's application at index 0, pointing at the target folder
        /// root, and returns that path. An existing virtual directory at that path is reused even
        /// if it points elsewhere. When the site is not found, nothing is created and '/' is
        /// returned; the CreateAppWeb methods then find no site either and do nothing.
        /// </summary>
        private static string CreateVirtualDirectory(string pWebSiteName, string pNewVirtualDirectoryName, string pTargetFolderPath)
        {
            ServerManager vServerManager = new ServerManager();
            Site vWebSite = vServerManager.Sites[pWebSiteName];
            string vNewVirtualDirectoryVirtualPath = "/";
            if (vWebSite != null)
            {
                vNewVirtualDirectoryVirtualPath = String.Format("/{0}", pNewVirtualDirectoryName);
                if (vWebSite.Applications[0].VirtualDirectories[vNewVirtualDirectoryVirtualPath] == null)
                {
                    //Create virtual directory
                    if (vWebSite.Applications[0].VirtualDirectories.Add(vNewVirtualDirectoryVirtualPath, pTargetFolderPath) != null)
                    {
                        vServerManager.CommitChanges();
                    }
                }
            }

            //Return virtual parent directory
            return vNewVirtualDirectoryVirtualPath;
        }
        /// <summary>
        /// Creates the application '&lt;parent&gt;/api' on the given pool and grants write access
        /// to its folder. An application already at that path is left untouched, so neither its
        /// pool nor its folder permissions change. CreateAppWeb_Web and CreateAppWeb_Pwa follow the
        /// same steps for 'web' and 'pwa'.
        /// </summary>
        private static void CreateAppWeb_Api(string pWebSiteName, string pParentVirtualDirectoryVirtualPath, string pTargetFolderPath, string pAppPoolName)
        {
            ServerManager vServerManager = new ServerManager();
            Site vWebSite = vServerManager.Sites[pWebSiteName];
            if (vWebSite != null)
            {
                string vNewAppVirtualPath = String.Format("{0}/{1}", pParentVirtualDirectoryVirtualPath, FOLDERAPI);
                if (vWebSite.Applications[vNewAppVirtualPath] == null)
                {
                    Microsoft.Web.Administration.Application vNewApp = vWebSite.Applications.Add(vNewAppVirtualPath, pTargetFolderPath);
                    if (vNewApp != null)
                    {
                        vNewApp.ApplicationPoolName = pAppPoolName;
                        vServerManager.CommitChanges();
                        // The permission step runs after CommitChanges, so when it fails the
                        // application already exists. The exception states this and reaches
                        // AutoDeploy, which then does not create the remaining applications.
                        try
                        {
                            SetFolderPermission(pTargetFolderPath);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("La aplicación web 'api' se ha creado correctamente, pero no se han podido asignar los permisos necesarios para grabar archivos de log.\n\r(" + ex.Message + ")");
                        }
                    }
                }
            }
        }
        private static void CreateAppWeb_Web(string pWebSiteName, string pParentVirtualDirectoryVirtualPath, string pTargetFolderPath, string pAppPoolName)
        {
            ServerManager vServerManager = new ServerManager();
            Site vWebSite = vServerManager.Sites[pWebSiteName];
            if (vWebSite != null)
            {
                string vNewAppVirtualPath = String.Format("{0}/{1}", pParentVirtualDirectoryVirtualPath, FOLDERWEB);
                if (vWebSite.Applications[vNewAppVirtualPath] == null)
                {
                    Microsoft.Web.Administration.Application vNewApp = vWebSite.Applications.Add(vNewAppVirtualPath, pTargetFolderPath);
                    if (vNewApp != null)
                    {
                        vNewApp.ApplicationPoolName = pAppPoolName;
                        vServerManager.CommitChanges();
                        try
                        {
                            SetFolderPermission(pTargetFolderPath);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("La aplicación web 'web' se ha creado correctamente, pero no se han podido asignar los permisos necesarios para grabar archivos de log.\n\r(" + ex.Message + ")");
                        }
                    }
                }
            }
        }
        private static void CreateAppWeb_Pwa(string pWebSiteName, string pParentVirtualDirectoryVirtualPath, string pTargetFolderPath, string pAppPoolName)
        {
            ServerManager vServerManager = new ServerManager();
            Site vWebSite = vServerManager.Sites[pWebSiteName];
            if (vWebSite != null)
            {
                string vNewAppVirtualPath = String.Format("{0}/{1}", pParentVirtualDirectoryVirtualPath, FOLDERPWA);
                if (vWebSite.Applications[vNewAppVirtualPath] == null)
                {
                    Microsoft.Web.Administration.Application vNewApp = vWebSite.Applications.Add(vNewAppVirtualPath, pTargetFolderPath);
                    if (vNewApp != null)
                    {
                        vNewApp.ApplicationPoolName = pAppPoolName;
                        vServerManager.CommitChanges();
                        try
                        {
                            SetFolderPermission(pTargetFolderPath);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("La aplicación web 'pwa' se ha creado correctamente, pero no se han podido asignar los permisos necesarios para grabar archivos de log.\n\r(" + ex.Message + ")");
                        }
                    }
                }
            }
        }
        #endregion

        #region Crear estructura de datos
        /// <summary>
        /// Runs Adjuntos.sql and then FullScript.sql from the given folder, if present, on one SMO
        /// connection. SMO's ExecuteNonQuery splits a script on GO batch separators, which a plain
        /// SqlCommand would not. Missing files are skipped silently, so with neither file the step
        /// still reports success. If Adjuntos.sql fails, FullScript.sql is not run.
        /// </summary>
        private static void RunSqlFiles(string pConnectionStringDecryptedWithElevatedPrivilegesForDeploy, string pSqlFilesPath)
        {
            using (SqlConnection vConn = new SqlConnection(pConnectionStringDecryptedWithElevatedPrivilegesForDeploy))
            {
                vConn.Open();
                Microsoft.SqlServer.Management.Smo.Server vSv = new Microsoft.SqlServer.Management.Smo.Server(new Microsoft.SqlServer.Management.Common.ServerConnection(vConn));

                string vInitDbScriptFilePath = String.Format("{0}\\Adjuntos.sql", pSqlFilesPath);
                if (File.Exists(vInitDbScriptFilePath))
                {
                    string vScript = File.ReadAllText(vInitDbScriptFilePath);
                    vSv.ConnectionContext.ExecuteNonQuery(vScript);
                }
                string vDbScriptFilePath = String.Format("{0}\\FullScript.sql", pSqlFilesPath);
                if (File.Exists(vDbScriptFilePath))
                {
                    string vScript = File.ReadAllText(vDbScriptFilePath);
                    vSv.ConnectionContext.ExecuteNonQuery(vScript);
                }
                vConn.Close();
            }
        }
        #endregion

        #region Crear conectores
        /// <summary>
        /// Registers one Jalrevik function for each entry of Connectors.json and returns the
        /// entries with ConnectorId and ConnectorBPNodeDefinition filled. For each entry,
        /// FncAddFncIdGet creates the function and returns its id, and GetOneNode fetches its
        /// default definition XML. The Definition node is then rewritten and sent back with
        /// UpdateDefinition, and a BP function node is built from BPFunctionNodeTemplate.xml. A
        /// blank folder, missing file or empty JSON array returns an empty list without contacting
        /// the service.
        /// </summary>
        private static List<ActivityConnectorBE> CreateConnectors(string pUsrIdSyncAdmin, string pUsrPasswordSyncAdmin,
                                    string pJalrevikServerName, string pConnectorsFilePath, WebSite pWebSite)
        {
            List<ActivityConnectorBE> vActivities = new List<ActivityConnectorBE>();
            if (!String.IsNullOrWhiteSpace(pConnectorsFilePath))
            {
                string vConnectorsFileName = String.Format("{0}\\Connectors.json", pConnectorsFilePath);
                if (File.Exists(vConnectorsFileName))
                {
                    #region Deserializar conectores
                    vActivities = JsonConvert.DeserializeObject<List<ActivityConnectorBE>>(File.ReadAllText(vConnectorsFileName));
                    #endregion
                    if (vActivities != null && vActivities.Any())
                    {
                        BasicHttpBinding vBinding = new BasicHttpBinding();
                        // The connector service sits under the SOAP port URL: template result U
                        // gives U/CnnSync/Jalrevik2001Cnn.ASP. One proxy is opened for all entries
                        // and closed after the loop.
                        EndpointAddress vEndPointAddress = new EndpointAddress(String.Format("{0}/CnnSync/Jalrevik2001Cnn.ASP", GetJalrevikSoapPortUrl(pJalrevikServerName)));
                        DateTime vDte = DateTime.Now;
                        // One timestamp is taken for the whole batch, so every function created in
                        // this call gets the same remarks. Day comes first; day, month, hour and
                        // minute are zero-padded, and the year is written in full.
                        string vLnkRemarks = String.Format("Fecha de creación: {0}/{1}/{2} {3}:{4}", vDte.Day.ToString("00"), vDte.Month.ToString("00"), vDte.Year.ToString(), vDte.Hour.ToString("00"), vDte.Minute.ToString("00"));
                        EngineSoapPortClient vProxy = new EngineSoapPortClient(vBinding, vEndPointAddress);
                        vProxy.Open();
                        foreach (ActivityConnectorBE actDef in vActivities)
                        {
                            string vFncType;

                            // Web connectors become "Asp" functions that open a page; mobile ones
                            // become "JalrevikMobile" functions whose Url holds the ConnectorPage
                            // value as is.
                            if (!actDef.IsMobile)
                            {
                                vFncType = "Asp";
                            }
                            else
                            {
                                vFncType = "JalrevikMobile";
                            }

                            // Each function is created under the sync user with the category
                            // 'Jalrevik Forms Implementador', the same text placed in the
                            // template's Category below.
                            FncAddFncIdGetRequest pReq = new FncAddFncIdGetRequest(pUsrIdSyncAdmin, pUsrPasswordSyncAdmin, actDef.ConnectorDescription, vFncType, vLnkRemarks, string.Empty, "Jalrevik Forms Implementador", 1, string.Empty, string.Empty);
                            FncAddFncIdGetResponse pResp = vProxy.FncAddFncIdGet(pReq);
                            if (pResp != null)
                            {
                                int vFncId = pResp.Result;
                                // The id is stored even if the definition cannot be read next. In
                                // that case ConnectorBPNodeDefinition stays empty, and the sync
                                // step skips this connector.
                                actDef.ConnectorId = vFncId;
                                GetOneNodeResponse vGetResp = vProxy.GetOneNode(new GetOneNodeRequest(pUsrIdSyncAdmin, pUsrPasswordSyncAdmin, vFncId));
                                if (vGetResp != null && !(string.IsNullOrWhiteSpace(vGetResp.Result)))
                                {
                                    #region Recuperar definición base de conector
                                    XmlDocument vDoc = new XmlDocument();
                                    vDoc.XmlResolver = null;
                                    vDoc.LoadXml(vGetResp.Result);
                                    #endregion

                                    #region Construcción de la definición genérica del conecor
                                    // //Function/Definition
                                    //    <Url></Url>
                                    //    <OpenInNewWindow></OpenInNewWindow>
                                    //    <AddTrxId></AddTrxId>
                                    //    <UseSecureTrxId></UseSecureTrxId>
                                    //    <AddQueryString></AddQueryString>
                                    // //endFunction/Definition
                                    // Setear conceptos base
                                    vDoc.SelectSingleNode("//Definition/Url").InnerText = string.Empty;
                                    // Each value is cleared and then set as a CDATA child, and
                                    // OpenInNewWindow is 0 for both kinds. Url, OpenInNewWindow
                                    // and AddTrxId are expected in the fetched XML, while
                                    // UseSecureTrxId and AddQueryString are created when missing.
                                    vDoc.SelectSingleNode("//Definition/OpenInNewWindow").InnerText = string.Empty;
                                    vDoc.SelectSingleNode("//Definition/OpenInNewWindow").AppendChild(vDoc.CreateCDataSection("0"));
                                    // Setear valores sólo si es no si el conector es mobile
                                    if (!actDef.IsMobile)
                                    {
                                        // Url
                                        vDoc.SelectSingleNode("//Definition/Url").AppendChild(vDoc.CreateCDataSection(String.Format("{0}/{1}/{2}/{3}", pWebSite.Host, pWebSite.NewVirtualDirectoryName, FOLDERWEB, actDef.ConnectorPage)));
                                        // AddTrxId
                                        vDoc.SelectSingleNode("//Definition/AddTrxId").InnerText = string.Empty;
                                        // For a web connector, the Url written just above joins
                                        // host H, directory D and page P as 'H/D/web/P'. AddTrxId,
                                        // UseSecureTrxId and AddQueryString are each set to 1.
                                        vDoc.SelectSingleNode("//Definition/AddTrxId").AppendChild(vDoc.CreateCDataSection("1"));
                                        // UseSecureTrxId
                                        if (vDoc.SelectSingleNode("//Definition/UseSecureTrxId") == null)
                                        {
                                            vDoc.SelectSingleNode("//Definition").AppendChild(vDoc.CreateNode(XmlNodeType.Element, "UseSecureTrxId", string.Empty));
                                        }
                                        vDoc.SelectSingleNode("//Definition/UseSecureTrxId").InnerText = string.Empty;
                                        vDoc.SelectSingleNode("//Definition/UseSecureTrxId").AppendChild(vDoc.CreateCDataSection("1"));
                                        // AddQueryString
                                        if (vDoc.SelectSingleNode("//Definition/AddQueryString") == null)
                                        {
                                            vDoc.SelectSingleNode("//Definition").AppendChild(vDoc.CreateNode(XmlNodeType.Element, "AddQueryString", string.Empty));
                                        }
                                        vDoc.SelectSingleNode("//Definition/AddQueryString").InnerText = string.Empty;
                                        vDoc.SelectSingleNode("//Definition/AddQueryString").AppendChild(vDoc.CreateCDataSection("1"));
                                    }
                                    // Si es mobile, el conector corresponde al pk de la definición
                                    else
                                    {
                                        vDoc.SelectSingleNode("//Definition/Url").AppendChild(vDoc.CreateCDataSection(actDef.ConnectorPage));
                                    }
                                    #endregion

                                    // Only the Function element of the fetched document is sent
                                    // back, as its outer XML.
                                    vProxy.UpdateDefinition(new UpdateDefinitionRequest(pUsrIdSyncAdmin, pUsrPasswordSyncAdmin, vFncId, vDoc.SelectSingleNode("//Function").OuterXml));

                                    #region Crear BPNodeDefinition de la función
                                    XmlDocument vBPFunctionNodeTemplate = new XmlDocument();
                                    vBPFunctionNodeTemplate.XmlResolver = null;
                                    // The template is loaded by relative path, so it resolves
                                    // against the current directory, the same folder that holds
                                    // Connectors.json. Each Replace fills one placeholder inside
                                    // the element's text and keeps any text around it; Version is
                                    // filled with an empty string.
                                    vBPFunctionNodeTemplate.Load("BPFunctionNodeTemplate.xml");
                                    vBPFunctionNodeTemplate.SelectSingleNode("//Function/Properties/Id").InnerText = vBPFunctionNodeTemplate.SelectSingleNode("//Function/Properties/Id").InnerText.Replace("#FunctionId#", vFncId.ToString());
                                    vBPFunctionNodeTemplate.SelectSingleNode("//Function/Properties/Description").InnerText = vBPFunctionNodeTemplate.SelectSingleNode("//Function/Properties/Description").InnerText.Replace("#FunctionDescription#", actDef.ConnectorDescription);
                                    vBPFunctionNodeTemplate.SelectSingleNode("//Function/Properties/TypeId").InnerText = vBPFunctionNodeTemplate.SelectSingleNode("//Function/Properties/TypeId").InnerText.Replace("#FunctionType#", vFncType);
                                    vBPFunctionNodeTemplate.SelectSingleNode("//Function/Properties/Remarks").InnerText = vBPFunctionNodeTemplate.SelectSingleNode("//Function/Properties/Remarks").InnerText.Replace("#FunctionRemarks#", vLnkRemarks);
                                    vBPFunctionNodeTemplate.SelectSingleNode("//Function/Properties/Version").InnerText = vBPFunctionNodeTemplate.SelectSingleNode("//Function/Properties/Version").InnerText.Replace("#FunctionVersion#", String.Empty);
                                    vBPFunctionNodeTemplate.SelectSingleNode("//Function/Properties/Category").InnerText = vBPFunctionNodeTemplate.SelectSingleNode("//Function/Properties/Category").InnerText.Replace("#FunctionCategory#", "Jalrevik Forms Implementador");
                                    // Mobile functions get Default set to 0; web functions keep
                                    // whatever Default the template holds.
                                    if (actDef.IsMobile)
                                    {
                                        vBPFunctionNodeTemplate.SelectSingleNode("//Function/Properties/Default").InnerText = "0";
                                    }
                                    #endregion

                                    // This XML string is what SyncProcess and SyncBPMNProcess
                                    // append under the matching activity's Functions node.
                                    actDef.ConnectorBPNodeDefinition = vBPFunctionNodeTemplate.SelectSingleNode("//Function").OuterXml;
                                }
                            }
                        }
                        vProxy.Close();
                    }
                }
            }
            return vActivities;
        }
        #endregion

        #region Create and sync Process
        /// <summary>
        /// Synchronizes the first file in the folder whose name ends in .pbp or .pbpx, in the order
        /// Directory.GetFiles returns them, and returns its new process id. It returns 0 when the
        /// folder is blank or has no such file. A .pbp file is handled here through the
        /// JalrevikSync engine, and a .pbpx file goes to SyncBPMNProcess. Files such as
        /// '.pbpx.diagram' match neither ending and are passed over.
        /// </summary>
        private static int SyncProcess(string pUsrIdSyncAdmin, string pUsrPasswordSyncAdmin,
                                        string pJalrevikServerName,
                                        string pOrgId, string pOrgDescription, string pUoId,
                                        string pProcessFilePath, List<ActivityConnectorBE> pActividades)
        {
            int vPngId = 0;
            if (!String.IsNullOrWhiteSpace(pProcessFilePath))
            {
                string[] vFiles = Directory.GetFiles(pProcessFilePath);
                if (vFiles != null && vFiles.Length > 0)
                {
                    foreach (string vPathFile in vFiles)
                    {
                        if (vPathFile.Trim().ToLower().EndsWith(".pbp"))
                        {
                            #region Completar nodos de los conectores
                            // For .pbp files, connectors are injected only when there are
                            // activities; with none, the file is neither cleaned nor saved, unlike
                            // the .pbpx path, which always clears the Functions nodes.
                            if (pActividades != null && pActividades.Any())
                            {
                                XmlDocument vProcessXmlDefinition = new XmlDocument();
                                vProcessXmlDefinition.XmlResolver = null;
                                vProcessXmlDefinition.Load(vPathFile);
                                #region Clean connector nodes
                                // All Functions lists are emptied before injection, so rerunning a
                                // deployment does not accumulate connector nodes from earlier
                                // runs.
                                foreach (XmlNode vFunctionNode in vProcessXmlDefinition.SelectNodes("//MenuItems/MenuItem/BusinessProcessProperties/Functions"))
                                {
                                    vFunctionNode.InnerXml = string.Empty;
                                }
                                #endregion
                                foreach (ActivityConnectorBE actDef in pActividades)
                                {
                                    if (actDef != null && !String.IsNullOrWhiteSpace(actDef.ConnectorBPNodeDefinition))
                                    {
                                        // The XPath selects the Functions under each
                                        // BusinessProcessProperties whose ActId child equals the
                                        // activity id; for example, ActId 'A7' matches
                                        // <ActId>A7</ActId>. Several connectors for one activity
                                        // are appended in list order, and a connector whose id
                                        // matches no node adds nothing.
                                        foreach (XmlNode vFunctionNode in vProcessXmlDefinition.SelectNodes(String.Format("//MenuItems/MenuItem/BusinessProcessProperties[ActId='{0}']/Functions", actDef.ActivityId)))
                                        {
                                            vFunctionNode.InnerXml = vFunctionNode.InnerXml + actDef.ConnectorBPNodeDefinition;
                                        }
                                    }
                                }
                                // The process file in the package is overwritten with the injected
                                // connectors before it is sent to the server.
                                vProcessXmlDefinition.Save(vPathFile);
                            }
                            #endregion

                            string vSrvId = GetJalrevikSoapPortUrl(pJalrevikServerName);
                            Jalrevik.JalrevikSync.Engine vProxy = new Jalrevik.JalrevikSync.Engine();
                            // A fresh process id is requested first, and the id returned by
                            // SyncProcess replaces it as the value kept.
                            vPngId = vProxy.CreatePngId(pUsrIdSyncAdmin, pUsrPasswordSyncAdmin, vSrvId);
                            vPngId = vProxy.SyncProcess(pOrgId, pUoId, pOrgDescription,
                                                        vPngId, pUsrIdSyncAdmin, pUsrPasswordSyncAdmin, vSrvId,
                                                        vPathFile);
                            break;
                        }
                        if (vPathFile.Trim().ToLower().EndsWith(".pbpx"))
                        {
                            vPngId = SyncBPMNProcess(pUsrIdSyncAdmin, pUsrPasswordSyncAdmin,
                                                        pJalrevikServerName, pOrgId, pOrgDescription, pUoId,
                                                        vPathFile, pActividades);
                            break;
                        }
                    }
                }
            }
            return vPngId;
        }
        /// <summary>
        /// Publishes a BPMN process through the BPMN service and returns its new process id, or 0
        /// when the .pbpx or its .diagram file is missing. The process XML kept in the pbpx
        /// document's last child, in its pBPScheme attribute, is loaded, connectors are injected, a
        /// new id is obtained and sync info is stamped in. BusinessProcessAdd,
        /// BusinessProcessBPMNAdd and one BusinessRulesStateAdd per rule state follow, and finally
        /// the updated XML is stored back into the pbpx file.
        /// </summary>
        private static int SyncBPMNProcess(string pUsrIdSyncAdmin, string pUsrPasswordSyncAdmin,
                             string pJalrevikServerName,
                             string pOrgId, string pOrgDescription, string pUoId,
                             string pPbpxFilePath, List<ActivityConnectorBE> pActividades)
        {
            int vPngId = 0;
            string vPathFileDiag = String.Format("{0}.diagram", pPbpxFilePath);
            if (!File.Exists(pPbpxFilePath) || !File.Exists(vPathFileDiag))
            {
                return vPngId;
            }
            else
            {
                int vVersionId = 1;
                string vPngDescription = string.Empty;
                BasicHttpBinding vBinding = new BasicHttpBinding();
                EndpointAddress vEndPointAddress = new EndpointAddress(GetBPMNServiceUrl(pJalrevikServerName));
                PBRESIClient vProxy = new PBRESIClient(vBinding, vEndPointAddress);
                XmlDocument vProcessXmlDefinitionDiag = new XmlDocument();
                vProcessXmlDefinitionDiag.XmlResolver = null;
                vProcessXmlDefinitionDiag.Load(vPathFileDiag);
                XmlDocument vProcessPbpxXmlDefinition = new XmlDocument();
                vProcessPbpxXmlDefinition.XmlResolver = null;
                vProcessPbpxXmlDefinition.Load(pPbpxFilePath);
                XmlDocument vProcessXmlDefinition = new XmlDocument();
                vProcessXmlDefinition.XmlResolver = null;
                try
                {
                    // This method saves pBPScheme HTML-encoded, and XmlDocument escapes it once
                    // more on save. After reloading, the attribute still holds escaped markup that
                    // LoadXml rejects, so the fallback HTML-decodes it. Plain XML in the attribute
                    // loads on the first try.
                    vProcessXmlDefinition.LoadXml(vProcessPbpxXmlDefinition.LastChild.Attributes["pBPScheme"].Value);
                }
                catch
                {
                    vProcessXmlDefinition.LoadXml(HttpUtility.HtmlDecode(vProcessPbpxXmlDefinition.LastChild.Attributes["pBPScheme"].Value));
                }

                #region Clean connector nodes
                // Unlike the .pbp path, Functions nodes are always emptied, so with no connectors
                // the published process has no functions on any activity.
                foreach (XmlNode vFunctionNode in vProcessXmlDefinition.SelectNodes("//MenuItems/MenuItem/BusinessProcessProperties/Functions"))
                {
                    vFunctionNode.InnerXml = string.Empty;
                }
                #endregion

                #region Add connector nodes
                if (pActividades != null && pActividades.Any())
                {
                    foreach (ActivityConnectorBE actDef in pActividades)
                    {
                        if (actDef != null && !String.IsNullOrWhiteSpace(actDef.ConnectorBPNodeDefinition))
                        {
                            foreach (XmlNode vFunctionNode in vProcessXmlDefinition.SelectNodes(String.Format("//MenuItems/MenuItem/BusinessProcessProperties[ActId='{0}']/Functions", actDef.ActivityId)))
                            {
                                vFunctionNode.InnerXml = vFunctionNode.InnerXml + actDef.ConnectorBPNodeDefinition;
                            }
                        }
                    }
                }
                #endregion

                #region Search PngDescription (Language cero es default)
                // The XPath is relative to the document, so it matches only when the root element
                // is BPDefinition. The first language flagged Default = 1 gives the process name;
                // if none is flagged, the name stays empty.
                foreach (XmlNode vLanguageNode in vProcessXmlDefinition.SelectNodes("BPDefinition/JalrevikBPEngine/BusinessProcess/Properties/Description/Languages/Language"))
                {
                    if (vLanguageNode.SelectSingleNode("Default").InnerText == "1")
                    {
                        vPngDescription = vLanguageNode.SelectSingleNode("Description").InnerText;
                        break;
                    }
                }
                #endregion
                // The proxy is opened once for the id request and all later Invoke and BPMN calls,
                // and closed after the rule states.
                vProxy.Open();

                #region Get new Pngid
                ParamList vPl = new ParamList();
                InvokeRequest vReq = new InvokeRequest();
                vReq.MethodName = "BPDSynchronization|BusinessProcessGetNewPngId";
                vPl.Add("UsrId", pUsrIdSyncAdmin);
                vPl.Add("UsrPwd", pUsrPasswordSyncAdmin);
                vReq.ParamList = vPl.ToString();
                // Parameters travel as a ParamList serialized to text, with the method named as
                // 'component|method'. The result is parsed as an int, so a non-numeric reply
                // throws FormatException, which AutoDeploy records as a sync failure.
                vPngId = int.Parse(((InvokeResponse)vProxy.Invoke(vReq)).Result);
                #endregion

                #region Process sync info
                Jalrevik.JalrevikSync.Engine vPecSync = new Jalrevik.JalrevikSync.Engine();
                // The process document is passed by ref together with the new id, server URL,
                // organization and unit. Its Synchronize/Servers node is read further down for the
                // pbpx serversInfo attribute.
                vPecSync.UpdateSyncInfo(ref vProcessXmlDefinition, vPngId, GetJalrevikSoapPortUrl(pJalrevikServerName), pUsrIdSyncAdmin, pUsrPasswordSyncAdmin, pOrgId, pUoId, pOrgDescription);
                #endregion

                #region Add BusinessProcess node (main process)
                ParamList vPlAddPng = new ParamList();
                InvokeRequest vReqAddPng = new InvokeRequest();
                vReqAddPng.MethodName = "BPDSynchronization|BusinessProcessAdd";
                vPlAddPng.Add("UsrId", pUsrIdSyncAdmin);
                vPlAddPng.Add("UsrPwd", pUsrPasswordSyncAdmin);
                vPlAddPng.Add("PngId", vPngId);
                vPlAddPng.Add("VersionId", vVersionId);
                vPlAddPng.Add("PngDescription", vPngDescription);
                // The definition is compressed with CompressionHelper. ServerId is the SOAP port
                // URL lower-cased, and the process is registered with version 1 as the active
                // version.
                string vPbdDeflated = CompressionHelper.Compress(vProcessXmlDefinition.OuterXml);
                vPlAddPng.Add("PngDefinition", vPbdDeflated);
                vPlAddPng.Add("ServerId", GetJalrevikSoapPortUrl(pJalrevikServerName).ToLower());
                vPlAddPng.Add("VersionActive", 1);
                vReqAddPng.ParamList = vPlAddPng.ToString();
                vProxy.Invoke(vReqAddPng);
                #endregion

                #region Save each pengId/versionId process interconnection (already added)
                // serversInfo holds the HTML-encoded Servers node, replacing any previous value or
                // creating the attribute.
                if (vProcessPbpxXmlDefinition.LastChild.Attributes["serversInfo"] != null)
                {
                    vProcessPbpxXmlDefinition.LastChild.Attributes["serversInfo"].Value = HttpUtility.HtmlEncode(vProcessXmlDefinition.SelectSingleNode("//JalrevikBPEngine/BusinessProcess/Properties/Synchronize/Servers").OuterXml);
                }
                else
                {
                    XmlAttribute vAttribute = vProcessPbpxXmlDefinition.CreateAttribute("serversInfo");
                    vAttribute.Value = HttpUtility.HtmlEncode(vProcessXmlDefinition.SelectSingleNode("//JalrevikBPEngine/BusinessProcess/Properties/Synchronize/Servers").OuterXml);
                    vProcessPbpxXmlDefinition.LastChild.Attributes.Append(vAttribute);
                }
                #endregion

                #region Build BusinessProcessBPMNDefinition
                #region Forzar 'pBPScheme' de definición original y guardar versión wa en nodo del PBPX
                // A copy of the pbpx is made with pBPScheme emptied, so the BPMN record carries
                // the wrapper and its attributes without the process XML already sent to
                // BusinessProcessAdd. The original document keeps pBPScheme for the final save.
                XmlDocument vProcessPbpxBPEngine = new XmlDocument();
                vProcessPbpxBPEngine.XmlResolver = null;
                vProcessPbpxBPEngine.LoadXml(vProcessPbpxXmlDefinition.OuterXml);
                vProcessPbpxBPEngine.LastChild.Attributes["pBPScheme"].Value = String.Empty;
                #endregion

                BusinessProcessBPMNDefinition vBusinessProcessBPMNDefinition = new BusinessProcessBPMNDefinition();
                // Empty GUIDs for both net ids and LevelNet 0 describe a single top-level net with
                // no parent; the array sent holds only this one entry.
                vBusinessProcessBPMNDefinition.NetId = Guid.Empty.ToString();
                vBusinessProcessBPMNDefinition.ParentNetId = Guid.Empty.ToString();
                vBusinessProcessBPMNDefinition.PbpxDefinition = CompressionHelper.Compress(vProcessPbpxBPEngine.OuterXml);
                vBusinessProcessBPMNDefinition.PbpxDefinitionDiag = CompressionHelper.Compress(vProcessXmlDefinitionDiag.OuterXml);
                vBusinessProcessBPMNDefinition.ProcessName = vPngDescription;
                // startLinksSubPro is passed through as is, or as an empty string when the
                // attribute is absent.
                if (vProcessPbpxBPEngine.LastChild.Attributes["startLinksSubPro"] != null)
                {
                    vBusinessProcessBPMNDefinition.StartLinks = vProcessPbpxBPEngine.LastChild.Attributes["startLinksSubPro"].Value;
                }
                else
                {
                    vBusinessProcessBPMNDefinition.StartLinks = string.Empty;
                }
                vBusinessProcessBPMNDefinition.LevelNet = 0;
                #endregion

                #region Build array with the process definition
                List<BusinessProcessBPMNDefinition> vSubProcesses = new List<BusinessProcessBPMNDefinition>();
                vSubProcesses.Add(vBusinessProcessBPMNDefinition);
                #endregion
                #region Save BPMN BusinessProcess (process definition file)
                BusinessProcessBPMNAddRequest vBpmnReq = new BusinessProcessBPMNAddRequest();
                vBpmnReq.PngId = vPngId;
                vBpmnReq.VersionId = vVersionId;
                vBpmnReq.SubProcesses = vSubProcesses.ToArray();
                vProxy.BusinessProcessBPMNAdd(vBpmnReq);
                #endregion

                #region Add Process BRStates
                if (vProcessPbpxBPEngine.LastChild.Attributes["bRulesStates"] != null)
                {
                    #region Add
                    // bRulesStates holds '|'-separated entries of the form 'BrId^SstId'. Example:
                    // '3^7|4^9|' sends two requests, (BrId 3, SstId 7) and (BrId 4, SstId 9), and
                    // the empty piece after the final '|' is skipped. Each request uses the new
                    // PngId, version 1 and ProdId 0.
                    foreach (string vBRState in vProcessPbpxBPEngine.LastChild.Attributes["bRulesStates"].Value.Split('|'))
                    {
                        if (vBRState != "")
                        {
                            string[] vRBStateDetail = vBRState.Split('^');
                            if (vRBStateDetail.Length > 0)
                            {
                                InvokeRequest vReqBRState = new InvokeRequest();
                                vReqBRState.MethodName = "BPDSynchronization|BusinessRulesStateAdd";
                                ParamList vPlBRState = new ParamList();
                                vPlBRState.Add("BrId", int.Parse(vRBStateDetail[0]));
                                vPlBRState.Add("PngId", vPngId);
                                vPlBRState.Add("ProdId", 0);
                                vPlBRState.Add("VersionId", vVersionId);
                                vPlBRState.Add("SstId", int.Parse(vRBStateDetail[1]));
                                vReqBRState.ParamList = vPlBRState.ToString();
                                vProxy.Invoke(vReqBRState);
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    #region Default value
                    // Without the attribute, a single state with BrId 0 and SstId 0 is registered.
                    InvokeRequest vReqBRState = new InvokeRequest();
                    vReqBRState.MethodName = "BPDSynchronization|BusinessRulesStateAdd";
                    ParamList vPlBRState = new ParamList();
                    vPlBRState.Add("BrId", 0);
                    vPlBRState.Add("PngId", vPngId);
                    vPlBRState.Add("ProdId", 0);
                    vPlBRState.Add("VersionId", vVersionId);
                    vPlBRState.Add("SstId", 0);
                    vReqBRState.ParamList = vPlBRState.ToString();
                    vProxy.Invoke(vReqBRState);
                    #endregion
                }
                #endregion
                vProxy.Close();

                #region Set pbpx
                // The updated XML, with connectors and sync info, is written back HTML-encoded
                // into the package's pbpx. This is why the load near the top needs its decoding
                // fallback on the next run.
                vProcessPbpxXmlDefinition.LastChild.Attributes["pBPScheme"].Value = HttpUtility.HtmlEncode(vProcessXmlDefinition.OuterXml);
                vProcessPbpxXmlDefinition.Save(pPbpxFilePath);
                #endregion

                return vPngId;
            }
        }
        #endregion

        #region Miscelaneous methods
        /// <summary>
        /// The setting holds a URL template in which "[JalrevikServerName]" is replaced by the given
        /// server name.
        /// </summary>
        private static string GetJalrevikSoapPortUrl(string pJalrevikServerName)
        {
            // AppSettings returns null for a missing key, and Replace then throws
            // NullReferenceException. Each Jalrevik SOAP URL built in this class comes from here.
            return AppSettings["JalrevikSoapPortUrl"].Replace("[JalrevikServerName]", pJalrevikServerName);
        }
        /// <summary>
        /// Same substitution for the BPMN service URL, taken from the BPMNServiceUrl setting and
        /// used by the connection probe and by SyncBPMNProcess.
        /// </summary>
        private static string GetBPMNServiceUrl(string pJalrevikServerName)
        {
            return AppSettings["BPMNServiceUrl"].Replace("[JalrevikServerName]", pJalrevikServerName);
        }
        /// <summary>
        /// Verifica si es posible realizar conexión con el servicio de BPMN optenido a través del servidor Jalrevik
        /// </summary>
        /// <param name="pUser">Usuario generado para realizar transacciones en BPWS</param>
        /// <param name="pPassword">Password del usuario</param>
        /// <param name="pJalrevikServerName">Nombre público del servidor de Jalrevik</param>
        /// <returns>True si la conexión es exitosa, caso contrario, False</returns>
        private static bool ConnectToBPMNService(string pUser, string pPassword, string pJalrevikServerName)
        {
            // Success means only that Open and the Connect invoke raised no exception; the reply
            // content is not inspected. Any exception, whatever its cause, returns false.
            bool vConnectionSuccess = true;
            BasicHttpBinding vBinding = new BasicHttpBinding();
            EndpointAddress vEndPointAddress = new EndpointAddress(GetBPMNServiceUrl(pJalrevikServerName));
            PBRESIClient vProxy = new PBRESIClient(vBinding, vEndPointAddress);
            InvokeRequest vReq = new InvokeRequest();
            vReq.MethodName = "BPDSynchronization|Connect";
            ParamList vPl = new ParamList();
            vPl.Add("UsrId", pUser);
            vPl.Add("UsrPwd", pPassword);
            vReq.ParamList = vPl.ToString();
            try
            {
                vProxy.Open();
                vProxy.Invoke(vReq);
                vProxy.Close();
            }
            catch
            {
                vConnectionSuccess = false;
            }
            return vConnectionSuccess;
        }
        #endregion

        /// <summary>
        /// Grants the web server write access on a folder; a folder that does not exist is left
        /// alone.
        /// </summary>
        private static void SetFolderPermission(string pTargetFolderPath)
        {
            DirectoryInfo vDInfo = new DirectoryInfo(pTargetFolderPath);
            // Mono has no Windows ACLs (GetAccessControl throws PlatformNotSupportedException):
            // there the folder's group, the web server's, gets the write right instead.
            if (vDInfo.Exists && Environment.OSVersion.Platform == PlatformID.Unix)
            {
                new Mono.Unix.UnixDirectoryInfo(vDInfo.FullName).FileAccessPermissions |= Mono.Unix.FileAccessPermissions.GroupWrite;
            }
            else if (vDInfo.Exists)
            {
                DirectorySecurity vDirectorySecurity = vDInfo.GetAccessControl();
                // The rule lets the local IIS_IUSRS group write files, attributes and extended
                // attributes. It is added to the folder's existing ACL rather than replacing it,
                // and other rights are not changed.
                vDirectorySecurity.AddAccessRule(new FileSystemAccessRule(@".\IIS_IUSRS",
                                    FileSystemRights.Write | FileSystemRights.WriteAttributes |
                                    FileSystemRights.WriteExtendedAttributes, AccessControlType.Allow));
                vDInfo.SetAccessControl(vDirectorySecurity);
            }
        }
        #endregion
    }
}
