/*
 * Turns a forms project into a deployable package. It generates entity (BE), data-access (DAC) and
 * API controller sources from a SQL Server database's tables and views. It copies a _Template
 * solution into a per-project folder under the configured deploy path, fills namespace
 * placeholders, and registers new files in the .csproj files. GenerarZip then puts a SQLite copy
 * of the project's data into the API folder, builds the front end, API and PWA with MSBuild into
 * Publish folders, and zips the whole project folder. The generation, copy and packaging steps all
 * find their folder through GetProjectFolderPath, so callers must pass the same project id and
 * name throughout. Generation and template copying must come before GenerarZip, since packaging
 * only registers and builds what is already on disk.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml.Linq;
using System.IO.Compression;
using System.Text.RegularExpressions;

using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.DAC;
using System.Diagnostics;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

using Elrevio.Framework.DataBase;
using Microsoft.Practices.RepositoryFactory.SchemaDiscovery;
using Elrevio.Framework.HelperFunctions;
using Microsoft.Build.Evaluation;
using Microsoft.Build.Logging;
using Microsoft.VisualBasic.FileIO;
using System.ServiceModel;
using Elrevio.Framework.Bases.BackEnd;
using Jalrevik.Forms.BackEnd.BC.BackCodeGenerator.CustomCode;
using Jalrevik.Forms.BackEnd.BC.BackCodeGenerator.Templates;
using Xceed.Words.NET;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using test = System.Data;
using Jalrevik.Forms.BackEnd.BC.Helpers;
using Jalrevik.Forms.BackEnd.BE.FormDefinicion;
using Microsoft.Build.Framework;
using System.Dynamic;
using Newtonsoft.Json;

namespace Jalrevik.Forms.BackEnd.BC
{
    /// <summary>
    /// All members are static and every path comes from AppSettings keys (DeployFolderPath,
    /// LogFilePath, LogFileName, UrlPreviewFront and the Namespace* keys). Two calls for the same
    /// project id and name therefore work on one shared folder on disk.
    /// </summary>
    public class DeployBC
    {
        #region Constants

        // Project Folder Name -> ProjectNumber - ProjectName
        const string PROJECTFOLDERNAME = "{0} - {1}";
        // Deploy template folder name -> _Template
        const string TEMPLATEFOLDERNAME = "_Template";
        // Deploy template frontend solution path -> FrontEnd\JalrevikForms.WebApplication.csproj
        const string TEMPLATEFRONTENDSOLUTIONPATH = @"\FrontEnd\JalrevikForms.WebApplication.csproj";
        // Deploy template PWA path -> PWA\JalrevikForms.PWA.csproj
        const string TEMPLATEPWAPROJECTPATH = @"\PWA\JalrevikForms.PWA.csproj";
        // Deploy template api path -> BackEnd\API\API.csproj
        const string TEMPLATEAPIPROJECTPATH = @"\BackEnd\API\API.csproj";
        // Instructivo name
        const string NOMBRE_INSTRUCTIVO = "Instructivo Despliegue - JALREVIK Forms.docx";
        // Placeholder to replace the solution directory
        const string SOLUTION_DIRECTORY = "SOLUTION_DIRECTORY";
        // Generated project folder
        const string PUBLISH_MSBUILD_DIRECTORY = @"\FrontEnd\obj\Release\Package\PackageTmp";
        // Moved folder to publish the Front End project
        const string PUBLISH_DIRECTORY = @"\Publish";
        // Moved folder to publish the PWA project
        const string PUBLISH_DIRECTORY_PWA = @"\PublishPWA";
        // Moved folder to publish the API project
        const string PUBLISH_DIRECTORY_API = @"\PublishAPI";
        // Release project path
        const string RELEASE_PROJECT_PATH = @"\FrontEnd\obj\Release\";
        // PWA project path
        const string RELEASE_PROJECT_PATH_PWA = @"\PWA\obj\Release\";
        // API project path
        const string RELEASE_PROJECT_PATH_API = @"\BackEnd\API\obj\Release\";
        // Belongs to component Business Entities
        const string BECOMPONENT = "BE";
        // Belongs to component Data Access Component 
        const string DACCOMPONENT = "DAC";
        // Belongs to component Service Controller
        const string APICOMPONENT = "API\\Controllers";

        #endregion

        /// <summary>
        /// Selects which Namespace* AppSettings key GetNamespace reads. The resulting names go into
        /// generated code and replace template placeholders.
        /// </summary>
        public enum Namespace
        {
            BackEndBC,
            BackEndBE,
            BackEndDAC,
            FrontEnd,
            ServiceReference,
            TorvaTraHelper,
            PWA
        }

        /// <summary>
        /// Construye el back end de BE y DAC
        /// </summary>
        /// <param name="pOrigenDeDatos"></param>
        /// <param name="pszNombreProyecto"></param>
        public static void GenerarBackEnd(OrigenDeDatosBE pOrigenDeDatos, string pszNombreProyecto, int piIdProceso)
        {
            // metaData reads the database named by NombreBaseDeDatos. LoadTables lists the tables,
            // and each table's columns are filled inside the loop, just before that table is
            // handed to the templates.
            Metadata metaData;
            // The catalog is appended to the data source's connection string, for example the base
            // string followed by ';Initial Catalog=Ventas'. The same string is passed to
            // GetBEClassDefinition for every table.
            string szConnectionString = string.Format("{0};Initial Catalog={1}", EsquemaBC.GetConnectionString(pOrigenDeDatos), pOrigenDeDatos.NombreBaseDeDatos);
            metaData = new Metadata(szConnectionString);
            metaData.LoadTables();
            
            //Se crea el Folder donde se deployará el proyecto
            string szProyectoFolderPath = GetProjectFolderPath(pOrigenDeDatos.IdProyecto.Value, pszNombreProyecto);
            
            // The BE template is read once from Templates\TemplateBE.sql beside the running
            // assembly and reused for each table. Replace returns a new string on each pass, so
            // the template text itself is never altered between tables.
            string szTablasSqlCode = System.IO.File.ReadAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Templates\TemplateBE.sql"));

            foreach ( Elrevio.Framework.DataBase.DataEntities.Table toTable in metaData.Tables) 
            {
                metaData.Table_FillColumns(toTable);
                                
                // Example: table 'Clientes' with a BE namespace setting of 'X.BE' turns
                // #TableName# into Clientes, #Namespace# into X.BE and #ClassSuffix# into BE. The
                // result then goes to DeployDAC.GetBEClassDefinition along with the connection
                // string.
                string szClassCode = szTablasSqlCode.Replace("#TableName#", toTable.Name)
                                        .Replace("#Namespace#", GetNamespace(Namespace.BackEndBE))
                                        .Replace("#ClassSuffix#", BECOMPONENT);

                szClassCode = DeployDAC.GetBEClassDefinition(szConnectionString, szClassCode);

                // Writes {project}\BackEnd\BE\ClientesBE.cs. A table named 'Order Detail' becomes
                // OrderDetailBE.cs, because GenerarArchivo strips spaces from the entity name.
                GenerarArchivo(toTable.Name, szClassCode, BECOMPONENT, szProyectoFolderPath);

                TemplateDAC oDACTemplate = new TemplateDAC(new DACModel(toTable, DACCOMPONENT, BECOMPONENT));

                // The DAC source is built from the same table object, with its columns already
                // filled, and lands in BackEnd\DAC as {Table}DAC.cs.
                GenerarArchivo(toTable.Name, oDACTemplate.TransformText(), DACCOMPONENT, szProyectoFolderPath);

                TemplateAPIController oTemplateASMX = new TemplateAPIController(new ModelAPIController(toTable, null));

                // The 'Controller' suffix matters here because APICOMPONENT contains a backslash.
                // Without it the file name would end in 'API\Controllers.cs' and point into a
                // subfolder. With it, table Clientes gives
                // BackEnd\API\Controllers\ClientesController.cs.
                GenerarArchivo(toTable.Name, oTemplateASMX.TransformText(), APICOMPONENT, szProyectoFolderPath,"Controller");
            }           


            // Only attributes of type 'Jalrevik' for the given process are collected. A null list
            // simply leaves laAtributos empty.
            AtributoList loListAtributosJalrevik = AtributoBC.GetByParam(new AtributoBE() { IdProceso = piIdProceso, TipoAtributo = "Jalrevik" });
            List<string> laAtributos = new List<string>();

            if (loListAtributosJalrevik != null)
            {
                foreach (AtributoBE loAtributo in loListAtributosJalrevik)
                {
                    laAtributos.Add(loAtributo.Nombre);
                }
            }

            TemplateJalrevikAttributesBE oJalrevikAttbTemplate = new TemplateJalrevikAttributesBE(new JalrevikAttributesBEModel(laAtributos.ToArray(), BECOMPONENT));
            // The file name is 'JalrevikAttributes' plus the BE suffix, giving
            // BackEnd\BE\JalrevikAttributesBE.cs. It is rewritten on every run, from an empty name
            // array when the process has no such attributes.
            GenerarArchivo("JalrevikAttributes", oJalrevikAttbTemplate.TransformText(), BECOMPONENT, szProyectoFolderPath);
        }

        /// <summary>
        /// Construye el back end de BE y DAC de vistas
        /// </summary>
        /// <param name="pOrigenDeDatos"></param>
        /// <param name="pszNombreProyecto"></param>
        public static void GenerarBackEndVistas(OrigenDeDatosBE pOrigenDeDatos, string pszNombreProyecto, int piIdProceso, List<Microsoft.Practices.RepositoryFactory.SchemaDiscovery.ObjectModel.Base.View> pLstVistas)
        {
            // Views get the same BE, DAC and controller files as tables, but no metadata is loaded
            // and no attributes file is written. The view objects arrive already described in
            // pLstVistas.
            string szConnectionString = string.Format("{0};Initial Catalog={1}", EsquemaBC.GetConnectionString(pOrigenDeDatos), pOrigenDeDatos.NombreBaseDeDatos);

            //Se crea el Folder donde se deployará el proyecto
            string szProyectoFolderPath = GetProjectFolderPath(pOrigenDeDatos.IdProyecto.Value, pszNombreProyecto);
             
            string szTablasSqlCode = System.IO.File.ReadAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Templates\TemplateBE.sql"));
                       
            // A null view list writes nothing. The connection string and the BE template read
            // above are still built first, so the template file must still be readable.
            if (pLstVistas != null)
            { 
                foreach (Microsoft.Practices.RepositoryFactory.SchemaDiscovery.ObjectModel.Base.View loVista in pLstVistas)
                {
                    string szClassCode = szTablasSqlCode.Replace("#TableName#", loVista.Name)
                                        .Replace("#Namespace#", GetNamespace(Namespace.BackEndBE))
                                        .Replace("#ClassSuffix#", BECOMPONENT);

                    szClassCode = DeployDAC.GetBEClassDefinition(szConnectionString, szClassCode);

                    GenerarArchivo(loVista.Name, szClassCode, BECOMPONENT, szProyectoFolderPath);

                    // Views use their own DAC template and model. The controller template is
                    // shared with tables: it receives the view as its second argument and leaves
                    // the table null.
                    TemplateDACVistas oDACTemplate = new TemplateDACVistas(new DACModelView(loVista, DACCOMPONENT, BECOMPONENT));

                    GenerarArchivo(loVista.Name, oDACTemplate.TransformText(), DACCOMPONENT, szProyectoFolderPath);

                    TemplateAPIController oTemplateASMX = new TemplateAPIController(new ModelAPIController(null, loVista));

                    GenerarArchivo(loVista.Name, oTemplateASMX.TransformText(), APICOMPONENT, szProyectoFolderPath, "Controller");
                }
            }
        }

        /// <summary>
        /// Generate log file path
        /// </summary>
        /// <param name="idproject">Project ID</param>
        /// <param name="archivo">1:  FrontEnd</param>
        /// <param name="archivo">2:  Orchestation</param>
        /// <param name="archivo">3:  API</param>
        /// <param name="archivo">4:  PWA</param>
        /// <returns>String path</returns>
        public static string GenerarArchivoLog(int idproject, int archivo)
        {
            // Builds {LogFilePath}\{idproject}\{file}, the same folders and file names the
            // Publish* methods give their MSBuild error logs. This lets a caller open the log of a
            // given build step. Example: LogFilePath 'C:\Logs', project 12 and archivo 3 give
            // 'C:\Logs\12\JalrevikForms_PublishAPI.log'.
            string szLogFolderPath = ConfigurationManager.AppSettings["LogFilePath"];
            string szLogFileName = "";
            // Values 1, 2 and any number other than 3 or 4 all use the LogFileName setting, which
            // is the file PublishProject writes for the front-end build.
            switch (archivo)
            {
                case 2:
                    szLogFileName = ConfigurationManager.AppSettings["LogFileName"];
                    break;

                case 3:
                    szLogFileName = "JalrevikForms_PublishAPI.log";
                    break;

                case 4:
                    szLogFileName = "JalrevikForms_PublishPWA.log";
                    break;

                default:
                    szLogFileName = ConfigurationManager.AppSettings["LogFileName"];
                    break;
            }
            // The LogFilePath setting must be present, since EndsWith is called on it directly.
            // Asking for a path also creates the project's log folder if it is absent, even before
            // any log has been written.
            if (!szLogFolderPath.EndsWith(@"\"))
            {
                szLogFolderPath = szLogFolderPath + @"\";
            }
            szLogFolderPath = Path.Combine(szLogFolderPath, idproject.ToString());
            if (!Directory.Exists(szLogFolderPath))
            {
                Directory.CreateDirectory(szLogFolderPath);
            }
            if (!szLogFolderPath.EndsWith(@"\"))
            {
                szLogFolderPath = szLogFolderPath + @"\";
            }
            return Path.Combine(szLogFolderPath, szLogFileName);
        }

        /// <summary>
        /// Genera los archivos de clases y clases servicio
        /// </summary>
        /// <param name="pszEntityName"></param>
        /// <param name="pszEntityCode"></param>
        /// <param name="pszComponent"></param>
        private static void GenerarArchivo(string pszEntityName, string pszEntityCode, string pszComponent, string pszProjectFolderPath, string pszFileSufix = null)
        {
            //se busca la caperta del componente donde se guardará la entidad Base
            string szComponentPath = string.Format(@"{0}\BackEnd\{1}", pszProjectFolderPath, pszComponent);

            // CreateDirectory also creates any missing parent folders, so generation does not
            // depend on the template folders already existing in the project.
            if (!Directory.Exists(szComponentPath))
            {
                Directory.CreateDirectory(szComponentPath);
            }

            string lszEntityFilePath;

            // File name rule: entity name without spaces, followed by the suffix, or by the
            // component when no suffix is given. ('Order Detail', 'DAC') gives OrderDetailDAC.cs;
            // ('Clientes', 'API\Controllers', 'Controller') gives ClientesController.cs.
            if (string.IsNullOrEmpty(pszFileSufix))
            {
                lszEntityFilePath = string.Format(@"{0}\{1}{2}.cs", szComponentPath, pszEntityName.Replace(" ", string.Empty), pszComponent);
            }
            else
            {
                lszEntityFilePath = string.Format(@"{0}\{1}{2}.cs", szComponentPath, pszEntityName.Replace(" ", string.Empty), pszFileSufix);
            }
            
            // Overwrites any existing file and writes the text as UTF-16 (Encoding.Unicode) with a
            // byte-order mark. A read-only target would make the write fail; RemoveAttributes is
            // what clears that flag across a project folder.
            System.IO.File.WriteAllText(lszEntityFilePath, pszEntityCode, Encoding.Unicode);
        }

        /// <summary>
        /// Copia el contenido del folder _Template al folder del proyecto creado
        /// y hace los cambios necesarios para la publicación del proyecto
        /// </summary>
        /// <param name="pOrigenDeDatos">Origende de datos del cual se sacará la información del Folder</param>
        public static void CopiarTemplate(OrigenDeDatosBE pOrigenDeDatos, string pszNombreProyecto)
        {
            //Se crea el Folder donde se deployará el proyecto
            string szProyectoFolderPath = GetProjectFolderPath(pOrigenDeDatos.IdProyecto.Value, pszNombreProyecto);

            // Clears the read-only flag on every existing file so the overwriting copies and
            // placeholder rewrites below can replace them. RemoveAttributes enumerates the project
            // folder, so that folder must already exist here.
            RemoveAttributes(szProyectoFolderPath);

            // The template lives in {DeployFolderPath}_Template. If it is missing nothing is
            // copied, but the namespace replacements and project registrations below still run
            // against whatever the project folder holds.
            DirectoryInfo oDeployFolder = new DirectoryInfo(GetDeployFolderPath() + TEMPLATEFOLDERNAME);

            if (oDeployFolder.Exists)
            {
                foreach (DirectoryInfo oDirectory in oDeployFolder.EnumerateDirectories())
                {
                    // Every template folder except packages is copied over the project with
                    // overwrite on, so regenerated projects get fresh template files back,
                    // placeholders included. packages is copied only when the project has no
                    // packages folder at all, so an existing one is left as is.
                    if (oDirectory.Name != "packages") // Si es diferente de packages copia toda la carpeta
                    {
                        FileSystem.CopyDirectory(oDirectory.FullName, szProyectoFolderPath + @"\" + oDirectory.Name, true);
                    }
                    else if (!FileSystem.DirectoryExists(szProyectoFolderPath + @"\" + oDirectory.Name)) // Si es packages revisa si ya existe
                    {
                        FileSystem.CopyDirectory(oDirectory.FullName, szProyectoFolderPath + @"\" + oDirectory.Name, true);
                    }
                }

                // Top-level files of the template folder are always copied into the project root,
                // overwriting the previous ones.
                foreach (FileInfo oFile in oDeployFolder.GetFiles())
                {
                    oFile.CopyTo(System.IO.Path.Combine(szProyectoFolderPath, oFile.Name), true);
                }
            }

            //Cambio de namespace en App_Code
            string szNamespaceBackEndBE = GetNamespace(Namespace.BackEndBE);
            string szNamespaceBackEndDAC = GetNamespace(Namespace.BackEndDAC);
            string szNamespaceFrontEnd = GetNamespace(Namespace.FrontEnd);
            string szNamespaceServiceReference =GetNamespace(Namespace.ServiceReference);

            // Placeholders are swapped only after the copy, which restores them. Each call
            // rewrites every file of that name anywhere under the project folder, so two files
            // named RouteConfig.cs in different subprojects would both get the front-end
            // namespace. A second run without a fresh copy finds no tokens left and changes
            // nothing.
            ReplaceNamespaces(szProyectoFolderPath, "AdjuntosBE.cs", "[NAMESPACE]", szNamespaceBackEndBE);
            // The token pairs do not overlap: '[NAMESPACE]' is not a substring of '[NAMESPACE_BE]'
            // because of its closing bracket. The order of pairs inside ReplaceNamespaces
            // therefore does not change the result.
            ReplaceNamespaces(szProyectoFolderPath, "AdjuntosDAC.cs", "[NAMESPACE_BE]", szNamespaceBackEndBE, "[NAMESPACE]", szNamespaceBackEndDAC);
            ReplaceNamespaces(szProyectoFolderPath, "RouteConfig.cs", "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(szProyectoFolderPath, "GlobalFiltersConfig.cs", "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(szProyectoFolderPath, "XFrameOptionsAllowFromConfigFilter.cs", "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(szProyectoFolderPath, "_AttachmentsController.cs", "[NAMESPACE_BE]", szNamespaceBackEndBE, "[NAMESPACE_DAC]", szNamespaceBackEndDAC, "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(szProyectoFolderPath, "_BaseController.cs", "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(szProyectoFolderPath, "TorvaTraHelper.cs", "[NAMESPACE]", szNamespaceFrontEnd, "[NAMESPACE_SERVICEREFERENCE]", szNamespaceServiceReference);
            ReplaceNamespaces(szProyectoFolderPath, "_BaseViewModel.cs", "[NAMESPACE_BE]", szNamespaceBackEndBE, "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(szProyectoFolderPath, "TransactionCompletedViewModel.cs", "[NAMESPACE]", szNamespaceFrontEnd);
            // These three files are searched only under FrontEnd\Views, so a web.config elsewhere
            // in the project keeps its text. That folder must exist, since Directory.GetFiles
            // throws on a missing folder.
            ReplaceNamespaces(Path.Combine(szProyectoFolderPath, "FrontEnd", "Views"), "Error.cshtml", "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(Path.Combine(szProyectoFolderPath, "FrontEnd", "Views"), "TransactionCompleted.cshtml", "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(Path.Combine(szProyectoFolderPath, "FrontEnd", "Views"), "web.config", "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(szProyectoFolderPath, "Global.asax", "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(szProyectoFolderPath, "Global.asax.cs", "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(szProyectoFolderPath, "Reference.cs", "[NAMESPACE]", szNamespaceServiceReference);

            // Last, the BE and DAC project files get Compile entries for every .cs file in their
            // folders, and the API project for every .cs file in Controllers. This covers sources
            // already written by GenerarBackEnd and GenerarBackEndVistas.
            AgregarArchivosBackEnd(szProyectoFolderPath, @"\BackEnd\DAC\DAC.csproj");
            AgregarArchivosBackEnd(szProyectoFolderPath, @"\BackEnd\BE\BE.csproj");
            AgregarArchivosBackEnd(szProyectoFolderPath, TEMPLATEAPIPROJECTPATH, "Controllers");
        }

        /// <summary>
        /// Copies only what the project is missing and makes no placeholder changes.
        /// AgregarCambiosAlTemplate does the namespace step separately, and .csproj registration
        /// happens later in GenerarZip.
        /// </summary>
        public static void CopiarTemplateSinCambios(OrigenDeDatosBE pOrigenDeDatos, string pszNombreProyecto)
        {
            //Se crea el Folder donde se deployará el proyecto
            string szProyectoFolderPath = GetProjectFolderPath(pOrigenDeDatos.IdProyecto.Value, pszNombreProyecto);

            // A failure to clear attributes is ignored here, for example when the project folder
            // does not exist yet. The copies below then create the project folder from scratch.
            try
            {
                RemoveAttributes(szProyectoFolderPath);
            }
            catch { }

            DirectoryInfo oDeployFolder = new DirectoryInfo(GetDeployFolderPath() + TEMPLATEFOLDERNAME);

            if (oDeployFolder.Exists)
            {
                foreach (DirectoryInfo oDirectory in oDeployFolder.EnumerateDirectories())
                {
                    // Unlike CopiarTemplate, an existing project folder is never overwritten: a
                    // template folder is copied only when the project lacks it, so edits already
                    // made in the project survive.
                    if (oDirectory.Name != "packages") // Si es diferente de packages copia toda la carpeta
                    {
                        if (!FileSystem.DirectoryExists(szProyectoFolderPath + @"\" + oDirectory.Name))
                        {
                            FileSystem.CopyDirectory(oDirectory.FullName, szProyectoFolderPath + @"\" + oDirectory.Name, true);
                        }
                    }
                    else // Si es packages
                    {
                        // packages is merged one package folder at a time. Each subfolder missing
                        // from {project}\packages is copied in; existing ones are left untouched.
                        foreach (DirectoryInfo oDirectorySub in oDirectory.EnumerateDirectories())
                        {
                            string ruta = szProyectoFolderPath + @"\packages\" + oDirectorySub.Name;

                            if (!FileSystem.DirectoryExists(ruta))
                            {
                                FileSystem.CopyDirectory(oDirectorySub.FullName, ruta, true);
                            }
                        }
                    }
                }

                // Top-level template files are still overwritten, even in this variant that leaves
                // existing folders alone.
                foreach (FileInfo oFile in oDeployFolder.GetFiles())
                {
                    oFile.CopyTo(System.IO.Path.Combine(szProyectoFolderPath, oFile.Name), true);
                }
            }
        }

        /// <summary>
        /// Runs the same namespace replacements as CopiarTemplate without copying anything or
        /// touching .csproj files. Clearing read-only flags first lets File.CreateText recreate the
        /// files, and the project folder must exist for RemoveAttributes to enumerate it. Replaced
        /// tokens are gone afterwards, so running it twice gives the same result as running it
        /// once.
        /// </summary>
        public static void AgregarCambiosAlTemplate(OrigenDeDatosBE pOrigenDeDatos, string pszNombreProyecto)
        {
            //Se crea el Folder donde se deployará el proyecto
            string szProyectoFolderPath = GetProjectFolderPath(pOrigenDeDatos.IdProyecto.Value, pszNombreProyecto);

            RemoveAttributes(szProyectoFolderPath);
            
            string szNamespaceBackEndBE = GetNamespace(Namespace.BackEndBE);
            string szNamespaceBackEndDAC = GetNamespace(Namespace.BackEndDAC);
            string szNamespaceFrontEnd = GetNamespace(Namespace.FrontEnd);
            string szNamespaceServiceReference = GetNamespace(Namespace.ServiceReference);

            ReplaceNamespaces(szProyectoFolderPath, "AdjuntosBE.cs", "[NAMESPACE]", szNamespaceBackEndBE);
            ReplaceNamespaces(szProyectoFolderPath, "AdjuntosDAC.cs", "[NAMESPACE_BE]", szNamespaceBackEndBE, "[NAMESPACE]", szNamespaceBackEndDAC);
            ReplaceNamespaces(szProyectoFolderPath, "RouteConfig.cs", "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(szProyectoFolderPath, "GlobalFiltersConfig.cs", "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(szProyectoFolderPath, "XFrameOptionsAllowFromConfigFilter.cs", "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(szProyectoFolderPath, "_AttachmentsController.cs", "[NAMESPACE_BE]", szNamespaceBackEndBE, "[NAMESPACE_DAC]", szNamespaceBackEndDAC, "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(szProyectoFolderPath, "_BaseController.cs", "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(szProyectoFolderPath, "TorvaTraHelper.cs", "[NAMESPACE]", szNamespaceFrontEnd, "[NAMESPACE_SERVICEREFERENCE]", szNamespaceServiceReference);
            ReplaceNamespaces(szProyectoFolderPath, "_BaseViewModel.cs", "[NAMESPACE_BE]", szNamespaceBackEndBE, "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(szProyectoFolderPath, "TransactionCompletedViewModel.cs", "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(Path.Combine(szProyectoFolderPath, "FrontEnd", "Views"), "Error.cshtml", "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(Path.Combine(szProyectoFolderPath, "FrontEnd", "Views"), "TransactionCompleted.cshtml", "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(Path.Combine(szProyectoFolderPath, "FrontEnd", "Views"), "web.config", "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(szProyectoFolderPath, "Global.asax", "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(szProyectoFolderPath, "Global.asax.cs", "[NAMESPACE]", szNamespaceFrontEnd);
            ReplaceNamespaces(szProyectoFolderPath, "Reference.cs", "[NAMESPACE]", szNamespaceServiceReference);
        }

        /// <summary>
        /// Registers in an MSBuild project every .cs file in that project's folder, or in its
        /// pszClassesFolder subfolder, that the project does not list yet, so generated sources get
        /// compiled.
        /// </summary>
        private static void AgregarArchivosBackEnd(string pszProjectFolderPath, string pszProjectName, string pszClassesFolder = null)
        {
            //list contents

            string projFilePath = pszProjectFolderPath + pszProjectName;
            if (File.Exists(projFilePath))
            {
                var descendants = new List<string>();

                // pszProjectName must have the form \Folder\Sub\File.csproj. Splitting
                // @'\BackEnd\DAC\DAC.csproj' on backslash gives '', 'BackEnd', 'DAC',
                // 'DAC.csproj', and the concatenation rebuilds {project}\BackEnd\DAC\. With the
                // API project and classes folder 'Controllers' it becomes
                // {project}\BackEnd\API\Controllers\.
                foreach (string file in Directory.GetFiles(pszProjectFolderPath + pszProjectName.Split('\\')[0] + "\\" + pszProjectName.Split('\\')[1] + "\\" + pszProjectName.Split('\\')[2] + @"\" + (!string.IsNullOrEmpty(pszClassesFolder) ? pszClassesFolder + @"\" : string.Empty)))
                {
                    // Only names whose text after the last dot is 'cs', in any letter case, count.
                    // 'ClientesDAC.cs' is kept; 'DAC.csproj' and 'Web.config' are not.
                    if (file.Split('.')[file.Split('.').Length - 1].ToLower().Equals("cs"))
                    {
                        // The path within the project, from the file's name (under Mono the files found end in "/name").
                        descendants.Add((!string.IsNullOrEmpty(pszClassesFolder) ? pszClassesFolder + @"\" : string.Empty) + Path.GetFileName(file));
                    }
                }

                // Reuses the Project the global collection already holds for this exact path, and
                // loads the file only when none is found.
                Project proj = ProjectCollection.GlobalProjectCollection.LoadedProjects.FirstOrDefault(pr => pr.FullPath == projFilePath);

                if (proj == null)
                    proj = new Project(projFilePath);

                foreach (string item in descendants)
                {
                    // Each name is looked up by evaluated include, such as
                    // 'Controllers\ClientesController.cs'. Only names with no matching item are
                    // added as Compile items, so rerunning adds no duplicates.
                    var projectItems = proj.GetItemsByEvaluatedInclude(item);

                    if (projectItems == null || (projectItems != null && projectItems.Count == 0))
                    {
                        proj.AddItem("Compile", item.ToString());
                    }
                }
                // Save writes the project file back to disk. Unloading the Project removes it from
                // the global collection, so the next call builds a new one from the file.
                proj.Save();
                ProjectCollection.GlobalProjectCollection.UnloadProject(proj);
                // Its XML leaves the collection's cache too: the next load reads the file (a template copied over it keeps an older time).
                ProjectCollection.GlobalProjectCollection.UnloadProject(proj.Xml);
            }
        }

        /// <summary>
        /// Rebuilds the front-end .csproj from the _Template copy and inserts, as raw text, an
        /// entry for each Models, Controllers and view file that the template text does not already
        /// mention. Because it starts from the template each time, the added entries reflect only
        /// the files now on disk.
        /// </summary>
        public static void AgregarArchivosFrontEnd(string pszProjectFolderPath, string pszProjectName)
        {
            string lszContenidoProyecto;
            string lszParteInferiorProyecto;
            string lszParteSuperiorProyecto;
            List<string> lstModels = new List<string>();
            List<string> lstControllers = new List<string>();
            List<ViewDefinition> lstViews = new List<ViewDefinition>();
            
            // Nothing happens when the template project is missing. Otherwise the template
            // overwrites pszProjectFolderPath + pszProjectName, for example {project}\FrontEnd +
            // \JalrevikForms.WebApplication.csproj.
            if (File.Exists(GetDeployFolderPath() + TEMPLATEFOLDERNAME + TEMPLATEFRONTENDSOLUTIONPATH))
            {
                File.Copy(GetDeployFolderPath() + TEMPLATEFOLDERNAME + TEMPLATEFRONTENDSOLUTIONPATH, pszProjectFolderPath + pszProjectName, true);
                try
                {
                    using (StreamReader sr = new StreamReader(pszProjectFolderPath + pszProjectName))
                    {
                        lszContenidoProyecto = sr.ReadToEnd();

                        string oldPath;

                        // The Models, Controllers and Views folders under the front-end folder
                        // must all exist, because Directory.GetFiles and GetDirectories throw on a
                        // missing folder.
                        foreach (string file in Directory.GetFiles(Path.Combine(pszProjectFolderPath, "Models")))
                        {
                            oldPath = Path.GetFileName(file); // the file's name (under Mono the files found end in "/name")

                            // The check is a plain substring search in the project text. A file is
                            // skipped when 'Models\' followed by its name already appears anywhere
                            // in the template, as it does for the template's own entries.
                            if (lszContenidoProyecto.IndexOf(@"Models\" + oldPath) == -1) // Valida si el archivo ya esta incluido anteriormente
                            {
                                lstModels.Add(oldPath);
                            }
                        }

                        foreach (string file in Directory.GetFiles(Path.Combine(pszProjectFolderPath, "Controllers")))
                        {
                            oldPath = Path.GetFileName(file);

                            if (lszContenidoProyecto.IndexOf(@"Controllers\" + oldPath) == -1) // Valida si el archivo ya esta incluido anteriormente
                            {
                                lstControllers.Add(oldPath);
                            }
                        }

                        string[] dirs = Directory.GetDirectories(Path.Combine(pszProjectFolderPath, "Views"));

                        if (dirs.Length > 0)
                        {
                            foreach (var dir in dirs)
                            {
                                string viewFolderName = Path.GetFileName(dir);

                                // Views\Shared is skipped in any letter case, so the layout and
                                // other shared views stay as the template lists them. Only files
                                // directly inside each view folder are taken, not files in deeper
                                // folders.
                                if (viewFolderName.Trim().ToUpper() != "SHARED")
                                {
                                    foreach (string file in Directory.GetFiles(dir))
                                    {
                                        oldPath = Path.GetFileName(file);

                                        if (lszContenidoProyecto.IndexOf(@"Views\" + viewFolderName + @"\" + oldPath) == -1) // Valida si el archivo ya esta incluido anteriormente
                                        {
                                            lstViews.Add(new ViewDefinition { ViewFolderName = viewFolderName, ViewName = oldPath});
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The file is deleted only after the reader has closed. It is rewritten below
                    // from the text kept in memory.
                    File.Delete(pszProjectFolderPath + pszProjectName);

                    int iPosicion;

                    // The insertion point is just after the last '<Content
                    // Include="Views\Shared\_Layout.cshtml" />' in the template, which must
                    // contain that exact text. Example: a new Models\Pedido.cs adds '<Compile
                    // Include="Models\Pedido.cs" />' followed by CRLF right after that tag.
                    iPosicion = lszContenidoProyecto.LastIndexOf("<Content Include=\"Views\\Shared\\_Layout.cshtml\" />") + "<Content Include=\"Views\\Shared\\_Layout.cshtml\" />".Length;
                    lszParteSuperiorProyecto = lszContenidoProyecto.Substring(0, iPosicion);

                    // Models and controllers become Compile items and views become Content items,
                    // inserted in that order: models first, then controllers, then views.
                    foreach (string model in lstModels)
                    {
                        lszParteSuperiorProyecto += @"<Compile Include=""Models\" + model.ToString() + "\" />\r\n";
                    }

                    foreach (string controller in lstControllers)
                    {
                        lszParteSuperiorProyecto += @"<Compile Include=""Controllers\" + controller.ToString() + "\" />\r\n";
                    }

                    foreach (var view in lstViews)
                    {
                        lszParteSuperiorProyecto += @"<Content Include=""Views\" + view.ViewFolderName + @"\" + view.ViewName + "\" />\r\n";
                    }

                    lszParteInferiorProyecto = lszContenidoProyecto.Substring(iPosicion);
                    lszContenidoProyecto = lszParteSuperiorProyecto + lszParteInferiorProyecto;

                    // The text is cut after the AssemblyInfo Compile entry and joined again
                    // unchanged, so the file written is the template plus the inserted lines.
                    iPosicion = lszContenidoProyecto.LastIndexOf(" <Compile Include=\"Properties\\AssemblyInfo.cs\" />") + " <Compile Include=\"Properties\\AssemblyInfo.cs\" />".Length;

                    lszParteSuperiorProyecto = lszContenidoProyecto.Substring(0, iPosicion);
                    lszParteInferiorProyecto = lszContenidoProyecto.Substring(iPosicion);

                    File.WriteAllText(pszProjectFolderPath + pszProjectName, lszParteSuperiorProyecto + lszParteInferiorProyecto);
                }
                catch
                {
                    // Exceptions reach the caller unchanged. An error after the delete above
                    // leaves no .csproj at that path until the next run, and the finally block
                    // only clears the local strings.
                    throw;
                }
                finally 
                {
                    lszParteSuperiorProyecto = null;
                    lszContenidoProyecto = null;
                    lszParteInferiorProyecto = null;
                }
            }
        }

        public static void AddFilesToProject(string pszProjectPath, string pszProjectFile, string pszFilesFolder)
        {
            // Project Path -> \FrontEnd
            // File Folder Path -> \Models
            if (Directory.Exists(pszProjectPath)) 
            {
                // Does nothing unless the project folder, the project file and the files folder
                // all exist. Unlike AgregarArchivosBackEnd, every file in the folder is added as
                // Compile whatever its extension, and the folder name is passed separately, e.g.
                // (@'{project}\BackEnd\API\', 'API.csproj', 'Controllers').
                if (File.Exists(Path.Combine(pszProjectPath, pszProjectFile)) && Directory.Exists(Path.Combine(pszProjectPath, pszFilesFolder)))
                { 
                    // Reuses a Project the global collection already holds for this path;
                    // otherwise the file is loaded.
                    Project proj = ProjectCollection.GlobalProjectCollection.LoadedProjects.FirstOrDefault(pr => pr.FullPath == Path.Combine(pszProjectPath, pszProjectFile));

                    if (proj == null)
                        proj = new Project(Path.Combine(pszProjectPath, pszProjectFile));

                    foreach (string file in Directory.GetFiles(Path.Combine(pszProjectPath, pszFilesFolder)))
                    {
                        // Item names are built relative to the project folder, e.g.
                        // 'Controllers\ClientesController.cs', so they match the includes as
                        // written in the .csproj.
                        string filePath = pszFilesFolder + @"\" + Path.GetFileName(file); // as the template lists them (Mono's Path.Combine joins with "/")

                        var projectItems = proj.GetItemsByEvaluatedInclude(filePath);

                        if (projectItems == null || (projectItems != null && projectItems.Count == 0))
                        {
                            proj.AddItem("Compile", filePath.ToString());
                        }
                    }
                    // Saved and then unloaded, including its XML, so the next call reads the file
                    // from disk again.
                    proj.Save();
                    ProjectCollection.GlobalProjectCollection.UnloadProject(proj);
                    ProjectCollection.GlobalProjectCollection.UnloadProject(proj.Xml);
                }
            }
        }

        /// <summary>
        /// Same raw-text rebuild as AgregarArchivosFrontEnd, applied to the PWA .csproj and without
        /// a Models folder. Afterwards it stamps service-worker.js with the list of form view
        /// folders and a fresh cache name.
        /// </summary>
        public static void AgregarArchivosPWA(string pszProjectFolderPath, string pszProjectName, string pszNombreProyecto)
        {
            string lszContenidoProyecto;
            string lszParteInferiorProyecto;
            string lszParteSuperiorProyecto;
            List<string> lstControllers = new List<string>();
            List<ViewDefinition> lstViews = new List<ViewDefinition>();
            string oldPath;
            string lszViewsHeaders = string.Empty;

            if (File.Exists(GetDeployFolderPath() + TEMPLATEFOLDERNAME + TEMPLATEPWAPROJECTPATH))
            {
                File.Copy(GetDeployFolderPath() + TEMPLATEFOLDERNAME + TEMPLATEPWAPROJECTPATH, pszProjectFolderPath + pszProjectName, true);
                try
                {
                    using (StreamReader sr = new StreamReader(pszProjectFolderPath + pszProjectName))
                    {
                        lszContenidoProyecto = sr.ReadToEnd();

                        foreach (string file in Directory.GetFiles(Path.Combine(pszProjectFolderPath, "Controllers")))
                        {
                            oldPath = Path.GetFileName(file);

                            if (lszContenidoProyecto.IndexOf(@"Controllers\" + oldPath) == -1) // Valida si el archivo ya esta incluido anteriormente
                            {
                                lstControllers.Add(oldPath);
                            }
                        }

                        string[] dirs = Directory.GetDirectories(Path.Combine(pszProjectFolderPath, "Views"));

                        if (dirs.Length > 0)
                        {
                            // Debemos agregar a la vista las carpetas de los formularios
                            
                            foreach (var dir in dirs)
                            {
                                string viewFolderName = Path.GetFileName(dir);

                                // Besides Shared, the Default, Activities and Inbox view folders
                                // are skipped in any letter case. Only per-form folders are
                                // therefore listed as new views and passed on to the service
                                // worker.
                                if (viewFolderName.Trim().ToUpper() != "SHARED"
                                    && viewFolderName.Trim().ToUpper() != "DEFAULT"
                                    && viewFolderName.Trim().ToUpper() != "ACTIVITIES"
                                    && viewFolderName.Trim().ToUpper() != "INBOX")
                                {
                                    foreach (string file in Directory.GetFiles(dir))
                                    {
                                        oldPath = Path.GetFileName(file);

                                        if (lszContenidoProyecto.IndexOf(@"Views\" + viewFolderName + @"\" + oldPath) == -1) // Valida si el archivo ya esta incluido anteriormente
                                        {
                                            lstViews.Add(new ViewDefinition { ViewFolderName = viewFolderName, ViewName = oldPath });
                                            // Adds one quoted entry per new file, trailing comma
                                            // included. Folder Solicitud holding Index.cshtml and
                                            // Detalle.cshtml adds "'Solicitud','Solicitud',".
                                            lszViewsHeaders += string.Format("'{0}',", viewFolderName);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    File.Delete(pszProjectFolderPath + pszProjectName);

                    int iPosicion;

                    iPosicion = lszContenidoProyecto.LastIndexOf("<Content Include=\"Views\\Shared\\_Layout.cshtml\" />") + "<Content Include=\"Views\\Shared\\_Layout.cshtml\" />".Length;
                    lszParteSuperiorProyecto = lszContenidoProyecto.Substring(0, iPosicion);

                    foreach (string controller in lstControllers)
                    {
                        lszParteSuperiorProyecto += @"<Compile Include=""Controllers\" + controller.ToString() + "\" />\r\n";
                    }

                    foreach (var view in lstViews)
                    {
                        lszParteSuperiorProyecto += @"<Content Include=""Views\" + view.ViewFolderName + @"\" + view.ViewName + "\" />\r\n";
                    }

                    lszParteInferiorProyecto = lszContenidoProyecto.Substring(iPosicion);
                    lszContenidoProyecto = lszParteSuperiorProyecto + lszParteInferiorProyecto;

                    iPosicion = lszContenidoProyecto.LastIndexOf(" <Compile Include=\"Properties\\AssemblyInfo.cs\" />") + " <Compile Include=\"Properties\\AssemblyInfo.cs\" />".Length;

                    lszParteSuperiorProyecto = lszContenidoProyecto.Substring(0, iPosicion);
                    lszParteInferiorProyecto = lszContenidoProyecto.Substring(iPosicion);

                    File.WriteAllText(pszProjectFolderPath + pszProjectName, lszParteSuperiorProyecto + lszParteInferiorProyecto);

                    // service-worker.js sits directly in the PWA folder. It is rewritten only when
                    // it exists and has non-blank content.
                    string lServicePath = Path.Combine(pszProjectFolderPath, "service-worker.js");

                    if (File.Exists(lServicePath))
                    {
                        string lServiceContent = File.ReadAllText(lServicePath);

                        if (!string.IsNullOrWhiteSpace(lServiceContent))
                        {
                            // Replace leaves text without the placeholders unchanged, so the file
                            // is stamped only while it still holds them from its template copy.
                            // Each stamping builds a different cache name, e.g. 'Ventas_PWA_v'
                            // followed by a new GUID.
                            lServiceContent = lServiceContent.Replace("#REPLACE_FORM_VIEWS#", lszViewsHeaders);
                            lServiceContent = lServiceContent.Replace("#REPLACE_FORM_CACHE_NAME#", pszNombreProyecto + "_PWA_v" + Guid.NewGuid().ToString());

                            File.WriteAllText(lServicePath, lServiceContent);
                        }
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    lszParteSuperiorProyecto = null;
                    lszContenidoProyecto = null;
                    lszParteInferiorProyecto = null;
                }
            }
        }

        public static byte[] GetDeploy(ProyectoBE poProyectoBE)
        {
            // Returns null when no project or no IdProyecto is given. Otherwise it runs the full
            // GenerarZip pipeline and returns the zip bytes.
            byte[] buffer = null;

            if (poProyectoBE != null)
            {
                if (poProyectoBE.IdProyecto.HasValue)
                {
                    buffer = GenerarZip(poProyectoBE.IdProyecto.Value, poProyectoBE.Nombre);
                }
            }

             
            return buffer;
        }

        public static byte[] GetDeployChunk(ProyectoBE poProyectoBE, long Offset, int BufferSize, string FilePath)
        {
            // Reads one chunk of a file under the deploy folder, such as the zip whose path
            // GenerarFilePath gives. Null means a missing file, a path outside DeployFolderPath,
            // an offset past the end, or a read error.
            if (!File.Exists(FilePath))
                return null;

            if (!IsInsideDeployFolder(FilePath))
                return null;

            long fileLength = (new FileInfo(FilePath)).Length;
            // An offset equal to the file length passes this check and yields an empty array,
            // which marks the end of the file.
            if (Offset > fileLength)
            {
                return null;
            }

            try
            {
                // Creamos el buffer de datos
                byte[] buffer;
                int iBytesRead;
                using (FileStream fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // Ponemos el cursor en el offset
                    fs.Seek(Offset, SeekOrigin.Begin);

                    // Creamos el buffer
                    buffer = new byte[BufferSize];

                    // Leemos la siguiente secuencia
                    iBytesRead = fs.Read(buffer, 0, BufferSize);
                }

                // Ajustamos y devolvemos el contenido
                if (iBytesRead != BufferSize)
                {
                    // A short read, normal for the last chunk, is trimmed to the bytes actually
                    // read. Example: a 10,000-byte file read at offset 8,192 with a 4,096-byte
                    // buffer returns 1,808 bytes.
                    byte[] ToReturn = new byte[iBytesRead];
                    Array.Copy(buffer, ToReturn, iBytesRead);
                    return ToReturn;
                }
                else
                {
                    return buffer;
                }
            }
            catch (Exception)
            {
                // Any exception, such as a negative BufferSize, becomes null, so callers must
                // treat null as failure.
                return null;
            }
        }



        /// <summary>
        /// Generates Instructivo
        /// </summary>
        /// <param name="pIdProyecto"></param>
        /// <param name="pszNombreProyecto"></param>
        public static void GenerarInstructivo(int pIdProyecto, string pszNombreProyecto)
        {
            //Colocar instructivo en la carpeta destino
            DocX document = null;

            // Copies the instruction document from _Template into the project folder, overwriting
            // it, and fills it in place. The copy keeps the source file's attributes, so read-only
            // is cleared before DocX opens the file for saving.
            string szInstructivoFilePath = System.IO.Path.Combine(GetDeployFolderPath() + TEMPLATEFOLDERNAME, NOMBRE_INSTRUCTIVO);
            string szInstructivoPath = Path.Combine(GetProjectFolderPath(pIdProyecto, pszNombreProyecto), NOMBRE_INSTRUCTIVO);

            File.Copy(szInstructivoFilePath, szInstructivoPath, true);

            FileInfo oFileInfo = new FileInfo(szInstructivoPath);
            oFileInfo.Attributes = oFileInfo.Attributes & ~FileAttributes.ReadOnly;

            document = DocX.Load(szInstructivoPath);

            ProcesoBE loFilter = new ProcesoBE();

            loFilter.IdProyecto = pIdProyecto;

            List<ProcesoBE> lstProcesos = ProcesoBC.GetByParam(loFilter);

            // [NombreProceso] is replaced with the file name of the first process found for the
            // project. When there is no process, the placeholder stays in the document.
            if (lstProcesos.Count > 0)
            {
                document.ReplaceText("[NombreProceso]", lstProcesos[0].NombreArchivo, false, RegexOptions.None);
            }

            // Get the first table in the document.
            Xceed.Words.NET.Table oTableInstructivo = null;
            // The document must contain at least one table. Rows are appended to the first one,
            // one per row of the 'Table' table returned for the project.
            oTableInstructivo = document.Tables[0];

            DataSet dsActividadesInfo= FormularioBC.GetByIdProyecto(pIdProyecto);
            string fileName = string.Empty;

            foreach (DataRow row in dsActividadesInfo.Tables["Table"].Rows)
            {
                // Add a new row and return it as a Row.
                Row r = oTableInstructivo.InsertRow();
                // Alignment, set cell 0 (of row 'r') to be Center Aligned.
                r.Cells[0].Paragraphs[0].Alignment = Alignment.center;
                // Insert some text into cell 0 when it's placed into the Table.
                r.Cells[0].Paragraphs[0].InsertText(row["Actividad"].ToString(), false);

                //Datos formulario
                if(row["Formulario"] != null)
                {
                    // Insert some text into cell 1 when it's placed into the Table.
                    r.Cells[1].Paragraphs[0].InsertText(row["Formulario"].ToString(), false);

                    // Third-cell name: the form name without spaces or hyphens, then IdFormulario,
                    // then invalid file-name characters removed; 'Alta - Cliente' with id 15 gives
                    // 'AltaCliente15'. For names of 30 characters or fewer this matches the
                    // ConnectorPage built by GenerarDefinicionConectores, which cuts longer names
                    // to 30 first.
                    fileName = MakeValidFileName(row["Formulario"].ToString().Replace(" ", string.Empty).Replace("-", string.Empty) + row["IdFormulario"].ToString());

                     r.Cells[2].Paragraphs[0].InsertText(fileName, false);
                }
            }
            // Save writes to the copy in the project folder; the document in _Template is never
            // modified.
            document.Save();
            document.Dispose();
        }

        /// <summary>
        /// Genera archivo con las definiciones de navegación para movilizar las actividades
        /// que tengan Jalrevik ya creado y que uno de sus formularios sea compatible con Mobile
        /// </summary>
        /// <param name="pIdProyecto">Id_Proyecto</param>
        /// <param name="pszNombreProyecto">Nombre_Proyecto</param>
        public static void GenerarDefinicionConectores(int pIdProyecto, string pszNombreProyecto)
        {
            // Builds Connectors.json. For each form row, every activity of that form with an
            // IdActividadJalrevik gets an entry linking it to the form's page. A second entry with
            // IsMobile true is added when the form's definition is mobile-compatible.
            DataSet dsInfoFormularios = FormularioBC.GetByIdProyecto(pIdProyecto);
            
            List<dynamic> lobjNavigationDefinition = new List<dynamic>();

            foreach (DataRow loRow in dsInfoFormularios.Tables["Table"].Rows)
            {
                int? piIdFormulario;
                string szNombreFormulario;
                bool lbEsCompatibleMobile = false;

                // Rows missing either the form id or the form name are skipped. The id column must
                // hold an int, since it is cast directly to int?.
                if ((loRow["IdFormulario"] != DBNull.Value) 
                    && (loRow["Formulario"] != DBNull.Value))
                {
                    piIdFormulario = (int?)loRow["IdFormulario"];
                    szNombreFormulario = loRow["Formulario"].ToString();
                    // Compatibility is looked up once per form and applied to all of that form's
                    // activities.
                    lbEsCompatibleMobile = HasMobileCompatibility((int)piIdFormulario);

                    ActividadList lActividadList = ActividadBC.GetByParam(new ActividadBE { IdFormulario = piIdFormulario });

                    if (lActividadList != null)
                    {
                        foreach (ActividadBE loActividadBE in lActividadList)
                        {
                            if (loActividadBE != null)
                            {
                                if (loActividadBE.IdActividadJalrevik.HasValue)
                                {
                                    dynamic poRelacionConectorGenerico = new ExpandoObject();

                                    poRelacionConectorGenerico.ActivityId = loActividadBE.IdActividadJalrevik.Value;
                                    poRelacionConectorGenerico.ConnectorDescription = szNombreFormulario;
                                    poRelacionConectorGenerico.IsMobile = false;

                                    // ConnectorPage: invalid file-name characters removed, cut to
                                    // 30 characters, spaces and hyphens dropped, id appended. For
                                    // 'Solicitud de Vacaciones - Personal Administrativo' with id
                                    // 15, the first 30 characters are 'Solicitud de Vacaciones -
                                    // Pers', giving 'SolicituddeVacacionesPers15'. A name that is
                                    // blank after cleaning is kept as is, with no id.
                                    String lNombreArchivo = MakeValidFileName(szNombreFormulario);

                                    if (!String.IsNullOrWhiteSpace(lNombreArchivo))
                                    {
                                        if (lNombreArchivo.Length > 30)
                                        {
                                            lNombreArchivo = lNombreArchivo.Substring(0, 30);
                                        }
                                        lNombreArchivo = lNombreArchivo.Replace(" ", string.Empty).Replace("-", string.Empty) + piIdFormulario;
                                    }

                                    poRelacionConectorGenerico.ConnectorPage = lNombreArchivo;

                                    lobjNavigationDefinition.Add(poRelacionConectorGenerico);

                                    // Creamos definiciones movil
                                    if (lbEsCompatibleMobile)
                                    {
                                        // The mobile entry repeats the generic one field for field
                                        // except IsMobile, so each compatible activity appears
                                        // twice in the file.
                                        dynamic poRelacionConectorMobile = new ExpandoObject();

                                        poRelacionConectorMobile.ActivityId = loActividadBE.IdActividadJalrevik.Value;
                                        poRelacionConectorMobile.ConnectorDescription = szNombreFormulario;
                                        poRelacionConectorMobile.IsMobile = true;

                                        String lNombreArchivoMobile = MakeValidFileName(szNombreFormulario);

                                        if (!String.IsNullOrWhiteSpace(lNombreArchivoMobile))
                                        {
                                            if (lNombreArchivoMobile.Length > 30)
                                            {
                                                lNombreArchivoMobile = lNombreArchivoMobile.Substring(0, 30);
                                            }
                                            lNombreArchivoMobile = lNombreArchivoMobile.Replace(" ", string.Empty).Replace("-", string.Empty) + piIdFormulario;
                                        }

                                        poRelacionConectorMobile.ConnectorPage = lNombreArchivoMobile;

                                        lobjNavigationDefinition.Add(poRelacionConectorMobile);
                                    }
                                }
                            }
                        }
                    }                    
                }
            }

            // The file is written only when at least one entry exists. A project with no linked
            // activities therefore leaves any earlier Connectors.json in place.
            if (lobjNavigationDefinition != null)
            {
                if (lobjNavigationDefinition.Count > 0)
                {
                    string szNavigationDefinitionFolderPath = Path.Combine(GetProjectFolderPath(pIdProyecto, pszNombreProyecto), "Deploy Tool");
                    
                    if (!Directory.Exists(szNavigationDefinitionFolderPath))
                    {
                        Directory.CreateDirectory(szNavigationDefinitionFolderPath);
                    }

                    // Output is an indented JSON array of objects with ActivityId,
                    // ConnectorDescription, IsMobile and ConnectorPage. It goes to
                    // {project}\Deploy Tool\Connectors.json and overwrites any previous file.
                    System.IO.File.WriteAllText(string.Format(@"{0}\Connectors.json", szNavigationDefinitionFolderPath), JsonConvert.SerializeObject(lobjNavigationDefinition,Newtonsoft.Json.Formatting.Indented));
                }
            }
        }

        public static string MakeValidFileName(string name)
        {
            // Builds a regex character class from the platform's invalid file-name characters,
            // escaped for regex use, and deletes every run of them; on Windows 'Alta: Cliente?'
            // becomes 'Alta Cliente'. Spaces and hyphens are kept, and a null name makes
            // Regex.Replace throw.
            string invalidChars = Regex.Escape(new string(System.IO.Path.GetInvalidFileNameChars()));
            string invalidRegStr = string.Format(@"[{0}]+", invalidChars);

            return Regex.Replace(name, invalidRegStr, "");
        }

        /// <summary>
        /// Pairs a view folder with a file name found under Views. The .csproj rebuilds turn each
        /// pair into a 'Views\Folder\File' Content entry.
        /// </summary>
        internal class ViewDefinition
        {
            public string ViewFolderName { get; set; }
            public string ViewName { get; set; }
        }

        /// <summary>
        /// Generar la carpeta que se debe de enviar al IIS con toda la estructura del proyecto
        /// </summary>
        /// <param name="pIdProyecto"></param>
        /// <param name="pszNombreProyecto"></param>
        /// <returns></returns>
        private static byte[] GenerarZip(int piIdProyecto, string pszNombreProyecto)
        {
            // Full packaging pipeline in a fixed order: register new files in each .csproj, place
            // the SQLite copy of the project's data in the API, build and publish the front end,
            // API and PWA, then zip the project folder. Each build step throws on failure, so a
            // failed build stops the pipeline before any zip is written.
            string szDeployFolderPath = GetDeployFolderPath();
            string szPackageFilePath;

            string szProyectoFolderPath = GetProjectFolderPath(piIdProyecto, pszNombreProyecto);

            #region Copiar Archivos en csproj

            //Included added files
            AgregarArchivosFrontEnd(szProyectoFolderPath + @"\FrontEnd", @"\JalrevikForms.WebApplication.csproj");
            // BE and DAC registration runs again here so that files written after CopiarTemplate
            // are picked up; files already listed are skipped.
            AgregarArchivosBackEnd(szProyectoFolderPath, @"\BackEnd\DAC\DAC.csproj");
            AgregarArchivosBackEnd(szProyectoFolderPath, @"\BackEnd\BE\BE.csproj");

            // API Files
            AddFilesToProject(Path.Combine(szProyectoFolderPath, @"BackEnd\API\"), @"API.csproj", "Controllers");

            // The PWA rebuild also stamps service-worker.js with the project name and the view
            // list.
            AgregarArchivosPWA(szProyectoFolderPath + @"\PWA", @"\JalrevikForms.PWA.csproj", pszNombreProyecto);

            #endregion

            #region Preparar Base de datos

            //Move SQLite database
            String loApiPath = Path.Combine(szProyectoFolderPath, @"BackEnd\API\db");

            if (!Directory.Exists(loApiPath))
            {
                Directory.CreateDirectory(loApiPath);
            }

            SqlServerToSqlite loSqlConverter = new SqlServerToSqlite();
            // The converter returns a temporary SQLite file. It is copied into BackEnd\API\db as
            // forms.sqlite3, replacing any previous one, and the temporary file is then deleted.
            string lSqliteDBFilePath = loSqlConverter.CopySqlServerRowsToSQLiteDB(piIdProyecto);

            File.Copy(lSqliteDBFilePath,Path.Combine(loApiPath, @"forms.sqlite3"), true);

            File.Delete(lSqliteDBFilePath);

            #endregion

            #region Publicar Proyecto Front End

            // Publishing runs front end, then API, then PWA. Each leaves its site in \Publish,
            // \PublishAPI or \PublishPWA inside the project folder, so all three end up in the
            // zip.
            PublishProject(piIdProyecto, szProyectoFolderPath);

            #endregion

            #region Publicar Proyecto Web API

            PublishProjectAPI(piIdProyecto, szProyectoFolderPath);

            #endregion

            #region Publicar Proyecto Front End PWA

            PublishProjectPWA(piIdProyecto, szProyectoFolderPath);

            #endregion

            // Same path GenerarFilePath returns: {DeployFolderPath}{id} - {name}.zip, e.g.
            // 'D:\Deploy\7 - Ventas.zip'. It sits next to the project folder rather than inside
            // it, so the zip does not include itself.
            szPackageFilePath = string.Format("{0}{1} - {2}.zip", szDeployFolderPath, piIdProyecto, pszNombreProyecto);

            using (ZipOutputStream oZip = new ZipOutputStream(File.Create(szPackageFilePath)))
            {
                // Level 9 is SharpZipLib's highest compression level.
                oZip.SetLevel(9);
                string lszCurrenfolder = szProyectoFolderPath;
                // One leading backslash is removed before walking the tree. Root and current
                // folder start out equal, so entry names begin with just the project name.
                if (lszCurrenfolder.StartsWith(@"\"))
                {
                    lszCurrenfolder = lszCurrenfolder.Remove(0, 1);
                }
                ZipFolder(lszCurrenfolder, lszCurrenfolder, oZip,pszNombreProyecto);
                // Finish writes the zip's central directory, so the file is complete on disk
                // before FileToArray reads it back.
                oZip.Finish();
                oZip.Close();
            }
            

            // The whole zip is loaded into memory. The file also stays on disk, where
            // GetDeployChunk can serve it in pieces.
            return FileToArray(szPackageFilePath);
        }

        /// <summary>
        /// Build the Web Deploy File Path
        /// </summary>
        /// <param name="piIdProyecto">Project ID</param>
        /// <param name="pszNombreProyecto">Project Name</param>
        /// <returns>File Path String</returns>
        public static string GenerarFilePath(int? piIdProyecto, string pszNombreProyecto)
        {
            // Must produce the same name GenerarZip writes. A null id formats as empty text,
            // giving '{DeployFolderPath} - {name}.zip'.
            string szDeployFolderPath = GetDeployFolderPath();
            return string.Format("{0}{1} - {2}.zip", szDeployFolderPath, piIdProyecto, pszNombreProyecto);
        }

        private static bool HasMobileCompatibility(int pIdFormulario)
        {
            // False unless a form with that id exists and has a non-blank Definicion. Otherwise
            // the definition is deserialized as FormularioDef and its CompatibilidadMobile flag is
            // returned.
            bool respuesta = false;
            
            FormularioList lFormularioList = FormularioBC.GetByParam(new FormularioBE
            {
                IdFormulario = pIdFormulario
            });

            if ((lFormularioList != null) && (lFormularioList.Count > 0))
            {
                FormularioBE oDefinicionBase = lFormularioList.FirstOrDefault();

                if ((oDefinicionBase != null) && (!string.IsNullOrWhiteSpace(oDefinicionBase.Definicion)))
                {
                    respuesta = SerializationHelpers.DeserializeObject<FormularioDef>(oDefinicionBase.Definicion).CompatibilidadMobile;                
                }
            }
            
            return respuesta;
        }



        /// <summary>
        /// Abre el proyecto de VS y los publica en la carpeta Publish del Proyecto
        /// </summary>
        /// <param name="pszProjectFolderPath"></param>
        private static void PublishProject(int piIdProyecto, string pszProjectFolderPath)
        {
            // Builds the front-end project with MSBuild in Release into FrontEnd\obj\Release\,
            // copies the published site to {project}\Publish, and deletes the build output. A
            // failed build throws, and any exception is logged through LogFunctions and rethrown.
            FileLogger netLogger = null;

            try
            {
                // The log goes to {LogFilePath}\{id}\{LogFileName}, the path GenerarArchivoLog
                // returns for the front end. Both settings must be present.
                string szLogFilePathFolder = ConfigurationManager.AppSettings["LogFilePath"];
                string szLogFileName = ConfigurationManager.AppSettings["LogFileName"];

                if (!szLogFilePathFolder.EndsWith(@"\"))
                {
                    szLogFilePathFolder = szLogFilePathFolder + @"\";
                }
                szLogFilePathFolder = Path.Combine(szLogFilePathFolder, piIdProyecto.ToString());

                if (!Directory.Exists(szLogFilePathFolder))
                {
                    Directory.CreateDirectory(szLogFilePathFolder);
                }

                if (!szLogFilePathFolder.EndsWith(@"\"))
                {
                    szLogFilePathFolder = szLogFilePathFolder + @"\";
                }

                string szLogFilePath = Path.Combine(szLogFilePathFolder, szLogFileName);

                netLogger = new FileLogger();

                // The 'errorsonly' parameter makes the FileLogger record build errors only, in the
                // file named after 'logfile='.
                netLogger.Parameters = @"logfile=" + szLogFilePath + ";errorsonly";

                // A separate ProjectCollection keeps these global properties away from the global
                // collection that the .csproj helpers use. OutDir, Release, AnyCPU and the absence
                // of debug symbols and related files shape the output that gets copied.
                var pc = new ProjectCollection();

                pc.RegisterLogger(netLogger);
                pc.SetGlobalProperty("OutDir", pszProjectFolderPath + RELEASE_PROJECT_PATH);
                pc.SetGlobalProperty("Configuration", "Release");
                pc.SetGlobalProperty("Platform", "AnyCPU");
                pc.SetGlobalProperty("DebugSymbols", "false");
                pc.SetGlobalProperty("DebugType", "None");
                pc.SetGlobalProperty("AllowedReferenceRelatedFileExtensions", "None");

                // The copy expects the site in
                // OutDir\_PublishedWebsites\JalrevikForms.WebApplication, which is where a web
                // application build with OutDir set places it.
                if (pc.LoadProject(pszProjectFolderPath + TEMPLATEFRONTENDSOLUTIONPATH).Build())
                {
                    DirectoryCopy(pszProjectFolderPath + @"\FrontEnd\obj\Release\_PublishedWebsites\JalrevikForms.WebApplication", pszProjectFolderPath + PUBLISH_DIRECTORY, true);
                    try
                    {
                        // The build output is removed after the copy. A failure to delete it is
                        // ignored, since the site is already in \Publish.
                        Directory.Delete(pszProjectFolderPath + RELEASE_PROJECT_PATH, true);
                    }
                    catch {}
                }
                else
                    throw new System.Exception("Error al generar el proyecto Web");

                // Unregistering the loggers shuts the FileLogger down, which closes its log file.
                pc.UnloadAllProjects();
                pc.UnregisterAllLoggers();
            }
            catch (System.Exception ex)
            {
                try 
                {
                    // Problems while logging are swallowed, so the exception that reaches the
                    // caller is the build or copy error.
                    LogFunctions.WriteLog(ex.Message, "DeployBC", ex.StackTrace, default(LogFunctions.LogMode), EventLogEntryType.Error);
                } catch {}
                throw ex;
            }
            finally
            {
                netLogger = null;
            }

        }

        /// <summary>
        /// Abre el proyecto de VS y los publica en la carpeta Publish del Proyecto
        /// </summary>
        /// <param name="pszProjectFolderPath"></param>
        private static void PublishProjectAPI(int piIdProyecto, string pszProjectFolderPath)
        {            
            // Same build and copy as PublishProject, for BackEnd\API\API.csproj. Output goes under
            // BackEnd\API\obj\Release\, the site is copied from _PublishedWebsites\API to
            // \PublishAPI, and errors go to {LogFilePath}\{id}\JalrevikForms_PublishAPI.log.
            FileLogger netLogger = null;

            try
            {
                string szLogFilePathFolder = ConfigurationManager.AppSettings["LogFilePath"];

                if (!szLogFilePathFolder.EndsWith(@"\"))
                {
                    szLogFilePathFolder = szLogFilePathFolder + @"\";
                }
                szLogFilePathFolder = Path.Combine(szLogFilePathFolder, piIdProyecto.ToString());

                if (!Directory.Exists(szLogFilePathFolder))
                {
                    Directory.CreateDirectory(szLogFilePathFolder);
                }

                if (!szLogFilePathFolder.EndsWith(@"\"))
                {
                    szLogFilePathFolder = szLogFilePathFolder + @"\";
                }

                string szLogFilePath = Path.Combine(szLogFilePathFolder, "JalrevikForms_PublishAPI.log");

                netLogger = new FileLogger();

                netLogger.Parameters = @"logfile=" + szLogFilePath + ";errorsonly";

                var pc = new ProjectCollection();

                pc.RegisterLogger(netLogger);
                pc.SetGlobalProperty("OutDir", pszProjectFolderPath + RELEASE_PROJECT_PATH_API);
                pc.SetGlobalProperty("Configuration", "Release");
                pc.SetGlobalProperty("Platform", "AnyCPU");
                pc.SetGlobalProperty("DebugSymbols", "false");
                pc.SetGlobalProperty("DebugType", "None");
                pc.SetGlobalProperty("AllowedReferenceRelatedFileExtensions", "None");
                
                if (pc.LoadProject(pszProjectFolderPath + TEMPLATEAPIPROJECTPATH).Build())
                {
                    DirectoryCopy(pszProjectFolderPath + @"\BackEnd\API\obj\Release\_PublishedWebsites\API", pszProjectFolderPath + PUBLISH_DIRECTORY_API, true);
                    
                    try
                    {
                        Directory.Delete(pszProjectFolderPath + RELEASE_PROJECT_PATH_API, true);
                    }
                    catch { }
                }
                else
                    throw new System.Exception("Error al generar el proyecto API");

                pc.UnloadAllProjects();
                pc.UnregisterAllLoggers();
            }
            catch (System.Exception ex)
            {
                try
                {
                    LogFunctions.WriteLog(ex.Message, "DeployBC", ex.StackTrace, default(LogFunctions.LogMode), EventLogEntryType.Error);
                }
                catch { }
                // Rethrows the same exception after logging, keeping its original stack trace.
                throw;
            }
            finally
            {
                netLogger = null;
            }
        }

        /// <summary>
        /// Abre el proyecto de VS y los publica en la carpeta Publish del Proyecto
        /// </summary>
        /// <param name="pszProjectFolderPath"></param>
        private static void PublishProjectPWA(int piIdProyecto, string pszProjectFolderPath)
        {
            // Same build and copy as PublishProject, for PWA\JalrevikForms.PWA.csproj. Output goes
            // under PWA\obj\Release\, the site is copied from _PublishedWebsites\JalrevikForms.PWA
            // to \PublishPWA, and errors go to JalrevikForms_PublishPWA.log in the project's log
            // folder.
            FileLogger netLogger = null;

            try
            {
                string szLogFilePathFolder = ConfigurationManager.AppSettings["LogFilePath"];

                if (!szLogFilePathFolder.EndsWith(@"\"))
                {
                    szLogFilePathFolder = szLogFilePathFolder + @"\";
                }
                szLogFilePathFolder = Path.Combine(szLogFilePathFolder, piIdProyecto.ToString());

                if (!Directory.Exists(szLogFilePathFolder))
                {
                    Directory.CreateDirectory(szLogFilePathFolder);
                }

                if (!szLogFilePathFolder.EndsWith(@"\"))
                {
                    szLogFilePathFolder = szLogFilePathFolder + @"\";
                }

                string szLogFilePath = Path.Combine(szLogFilePathFolder, "JalrevikForms_PublishPWA.log");

                netLogger = new FileLogger();

                netLogger.Parameters = @"logfile=" + szLogFilePath + ";errorsonly";

                var pc = new ProjectCollection();

                pc.RegisterLogger(netLogger);
                pc.SetGlobalProperty("OutDir", pszProjectFolderPath + RELEASE_PROJECT_PATH_PWA);
                pc.SetGlobalProperty("Configuration", "Release");
                pc.SetGlobalProperty("Platform", "AnyCPU");
                pc.SetGlobalProperty("DebugSymbols", "false");
                pc.SetGlobalProperty("DebugType", "None");
                pc.SetGlobalProperty("AllowedReferenceRelatedFileExtensions", "None");

                if (pc.LoadProject(pszProjectFolderPath + TEMPLATEPWAPROJECTPATH).Build())
                {
                    DirectoryCopy(pszProjectFolderPath + @"\PWA\obj\Release\_PublishedWebsites\JalrevikForms.PWA", pszProjectFolderPath + PUBLISH_DIRECTORY_PWA, true);
                    try
                    {
                        Directory.Delete(pszProjectFolderPath + RELEASE_PROJECT_PATH_PWA, true);
                    }
                    catch { }
                }
                else
                    throw new System.Exception("Error al generar el proyecto PWA");

                pc.UnloadAllProjects();
                pc.UnregisterAllLoggers();
            }
            catch (System.Exception ex)
            {
                try
                {
                    LogFunctions.WriteLog(ex.Message, "DeployBC", ex.StackTrace, default(LogFunctions.LogMode), EventLogEntryType.Error);
                }
                catch { }
                throw;
            }
            finally
            {
                netLogger = null;
            }
        }

        /// <summary>
        /// Copia el contenido de un Folder a un Nuevo Folder
        /// </summary>
        /// <param name="sourceDirName"></param>
        /// <param name="destDirName"></param>
        /// <param name="copySubDirs"></param>
        private static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            // Recursive copy that overwrites existing files and creates target folders as needed.
            // With copySubDirs false, only the top-level files are copied.
            DirectoryInfo[] dirs = dir.GetDirectories();
            
            if (!dir.Exists)
            {
                LogFunctions.WriteLog("El directorio de publicación no pudo ser encontrado. Consulte los posibles errores de MsBuild", "DeployBC", "DirectoryCopy", default(LogFunctions.LogMode), EventLogEntryType.Error);
                return;
            }

            // If the destination directory doesn't exist, create it.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                file.CopyTo(System.IO.Path.Combine(destDirName, file.Name), true);
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    // Each subfolder is copied to the same relative place, e.g. source bin\roslyn
                    // to {dest}\bin\roslyn.
                    DirectoryCopy(subdir.FullName, System.IO.Path.Combine(destDirName, subdir.Name), copySubDirs);
                }
            }
        }
        
        /// <summary>
        /// Cuando el Page Developer incluye la información de código se incluye como namespace el nombre de la solución
        /// por lo tanto en el web.config se hicieron referencia los namespace con [SOLUTION_DIRECTORY]
        /// el cual se reemplaza por el Nombre de la solución
        /// </summary>
        /// <param name="pszProjectFolderPath"></param>
        private static void ReplaceNamespaces(string pszProjectFolderPath, string szFileName, string szOldValue, string szNewValue, string szOldValue2 = "", string szNewValue2 = "", string szOldValue3 = "", string szNewValue3 = "")
        {
            // Rewrites every file named szFileName anywhere under the folder, replacing up to
            // three token pairs in order; a pair whose old value is blank is skipped. Each file is
            // read whole, its read-only flag cleared, then recreated through File.CreateText,
            // which writes UTF-8.
            var files = Directory.GetFiles(pszProjectFolderPath, szFileName, System.IO.SearchOption.AllDirectories);
            if (files.Length >0)
            {
                foreach (string szPath in files)
                {
                    string contenido;

                    using (StreamReader sr = System.IO.File.OpenText(szPath))
                    {
                        contenido = sr.ReadToEnd();
                        sr.Close();
                    }

                    System.IO.FileInfo archivo = new System.IO.FileInfo(szPath);
                    archivo.Attributes = archivo.Attributes & ~FileAttributes.ReadOnly;

                    using (StreamWriter sw = System.IO.File.CreateText(szPath))
                    {
                        string lszContenido = contenido.Replace(szOldValue, szNewValue);

                        if (!string.IsNullOrWhiteSpace(szOldValue2))
                        {
                            lszContenido = lszContenido.Replace(szOldValue2, szNewValue2);
                        }

                        if (!string.IsNullOrWhiteSpace(szOldValue3))
                        {
                            lszContenido = lszContenido.Replace(szOldValue3, szNewValue3);
                        }
                        
                        sw.Write(lszContenido);
                        sw.Close();
                    }
                }
            }
        }

        #region Funciones Comunes/Private

        /// <summary>
        /// Obtener la ruta completa de la solución
        /// </summary>
        /// <param name="piIdProyecto">Identificador del proyecto</param>
        /// <param name="pszNombreProyecto">Nombre del proyecto</param>
        /// <returns>VisualStudio solución</returns>
        public static string GetProjectFolderPath(int piIdProyecto, string pszNombreProyecto)
        {
            // {DeployFolderPath}{id} - {name}: with DeployFolderPath 'D:\Deploy' and project 7
            // 'Ventas' the folder is 'D:\Deploy\7 - Ventas'. Every generation, copy and packaging
            // step goes through this method, so the id and name must match across calls.
            return string.Format(GetDeployFolderPath() + PROJECTFOLDERNAME, piIdProyecto, pszNombreProyecto);
        }

        /// <summary>
        /// Obtener la ruta completa de la solución
        /// </summary>
        /// <param name="piIdProyecto">Identificador del proyecto</param>
        /// <param name="pszNombreProyecto">Nombre del proyecto</param>
        /// <returns>VisualStudio solución</returns>
        private static string GetPreviewUrlPath(int piIdProyecto, string pszNombreProyecto)
        {
            // URL form of the project folder: the UrlPreviewFront setting with a trailing slash,
            // followed by '7 - Ventas' for project 7 'Ventas'. The space is inserted as is.
            return string.Format(GetPreviewUrl() + PROJECTFOLDERNAME, piIdProyecto, pszNombreProyecto);
        }

        public static string GetFullUrlPreview(int piIdProyecto, string pszNombreProyecto)
        {
            // Appends '/FrontEnd', mirroring the FrontEnd folder inside the project folder.
            return string.Format("{0}/FrontEnd", GetPreviewUrlPath(piIdProyecto, pszNombreProyecto));
        }

        /// <summary>
        /// Obtener la ruta del front end
        /// </summary>
        /// <param name="piIdProyecto">Identificador del proyecto</param>
        /// <param name="pszNombreProyecto">Nombre del proyecto</param>
        /// <returns>VisualStudio solución</returns>
        public static string GetFrontEndProjectFolderPath(int piIdProyecto, string pszNombreProyecto)
        {
            // These folder helpers match the template layout inside the project folder: FrontEnd
            // here, BackEnd\API and PWA below.
            return string.Format(@"{0}\FrontEnd", GetProjectFolderPath(piIdProyecto, pszNombreProyecto));
        }

        /// <summary>
        /// Obtener la ruta de la Web API
        /// </summary>
        /// <param name="piIdProyecto"></param>
        /// <param name="pszNombreProyecto"></param>
        /// <returns></returns>
        public static string GetAPIProjectFolderPath(int piIdProyecto, string pszNombreProyecto)
        {
            return string.Format(@"{0}\BackEnd\API", GetProjectFolderPath(piIdProyecto, pszNombreProyecto));
        }

        public static string GetPWAProjectFolderPath(int piIdProyecto, string pszNombreProyecto)
        {
            return string.Format(@"{0}\PWA", GetProjectFolderPath(piIdProyecto, pszNombreProyecto));
        }

        /// <summary>
        /// Obtener la ruta de deploy
        /// </summary>
        /// <returns>Configurado en el APP.CONFIG</returns>
        private static string GetDeployFolderPath()
        {
            // DeployFolderPath must be set. A trailing backslash is added so callers can append
            // names directly, e.g. GetDeployFolderPath() + '_Template'.
            string strdeployfolderpath = ConfigurationManager.AppSettings["DeployFolderPath"];

            if (!strdeployfolderpath.EndsWith(@"\"))
            {
                strdeployfolderpath = strdeployfolderpath + @"\";
            }

            return strdeployfolderpath;
        }

        private static bool IsInsideDeployFolder(string pszFilePath)
        {
            // Both paths go through Path.GetFullPath, which resolves '..' segments, so
            // 'D:\Deploy\..\Other\x.zip' is compared as 'D:\Other\x.zip'. The base gets a trailing
            // separator so 'D:\Deploy2\x.zip' does not count as inside 'D:\Deploy'. The comparison
            // ignores letter case.
            string szBasePath = Path.GetFullPath(GetDeployFolderPath());
            if (!szBasePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                szBasePath = szBasePath + Path.DirectorySeparatorChar;
            }

            string szFullPath = Path.GetFullPath(pszFilePath);

            return szFullPath.StartsWith(szBasePath, StringComparison.OrdinalIgnoreCase);
        }

        private static string GetPreviewUrl()
        {
            // UrlPreviewFront must be set. A trailing '/' is added when missing.
            string strdeployfolderpath = ConfigurationManager.AppSettings["UrlPreviewFront"];

            if (!strdeployfolderpath.EndsWith(@"/"))
            {
                strdeployfolderpath = strdeployfolderpath + @"/";
            }

            return strdeployfolderpath;
        }

        public static void RemoveAttributes(string pszProjectFolderPath)
        {
            // Clears only the read-only flag, keeping hidden or archive flags, on every file at
            // any depth. The folder must exist, or Directory.GetFiles throws.
            string[] fileArray = Directory.GetFiles(pszProjectFolderPath, "*", System.IO.SearchOption.AllDirectories);

            for (int j = 0; j < fileArray.Length; j++)
            {
                System.IO.FileInfo archivo = new System.IO.FileInfo(fileArray[j]);

                archivo.Attributes = archivo.Attributes & ~FileAttributes.ReadOnly;
            }
        }

        /// <summary>
        /// Recursively decend from radix folder and zip-up all files and folders found using the specified compression level.
        /// Folders are included in the zip file.
        /// </summary>
        /// <param name="RootFolder">Radix folder for folders and files</param>
        /// <param name="CurrentFolder">Current folder to zip</param>
        /// <param name="zStream">Output Zip file stream</param>
        /// <param name="pszNombreProyecto">Nombre Proyecto</param>
        private static void ZipFolder(string RootFolder, string CurrentFolder, ZipOutputStream zStream, string pszNombreProyecto)
        {
            // get all the folders that are children of the "current" folder
            var folders = Directory.GetDirectories(CurrentFolder);
            // Depth-first: subfolders are zipped before the files of the current folder, so
            // entries for deeper folders come earlier in the archive.
            foreach (string folder in folders)
            {
                ZipFolder(RootFolder, folder, zStream, pszNombreProyecto);
            }

            // Get a list of all the files in the current folder
            string relativePath = pszNombreProyecto + CurrentFolder.Substring(RootFolder.Length) + "/";
            // Entry prefix: the project name, then the folder's path below the root, then '/'.
            // Root 'D:\Deploy\7 - Ventas', current folder '...\7 - Ventas\FrontEnd' and name
            // 'Ventas' give 'Ventas\FrontEnd/'; at the root the prefix is 'Ventas/'.
            if (relativePath.Length > 1)
            {
                ZipEntry dirEntry;

                dirEntry = new ZipEntry(relativePath) { DateTime = DateTime.Now };
            }

            var files = Directory.GetFiles(CurrentFolder);
            if (files.Length < 1)
            {
                // A folder with no files gets an entry of its own, named with the trailing '/', so
                // empty folders still appear in the zip.
                zStream.PutNextEntry(new ZipEntry(relativePath));
            }
            else
                // Add all the files in the current folder to the zip file
                foreach (string file in files)
                {
                    AddFileToZip(zStream, relativePath, file);
                }
        }

        /// <summary>
        /// Add a file to a Zip File being created.
        /// </summary>
        /// <param name="zStream">The stream of the Zip File being created.</param>
        /// <param name="relativePath">The relative path of the file to be added to the zip file.</param>
        /// <param name="file">The actual file to be added to the zip file.</param>
        private static void AddFileToZip(ZipOutputStream zStream, string relativePath, string file)
        {

            // Padding the output with 4096 bytes
            var buffer = new byte[4096];

            // The entry name is the folder prefix plus the file name, e.g.
            // 'Ventas\FrontEnd/Web.config'. It is stamped with the current time, not the file's
            // own time.
            var fileEntry = new ZipEntry((relativePath.Length > 1 ? relativePath : string.Empty) + Path.GetFileName(file))
            {
                DateTime = DateTime.Now,
            };
            zStream.PutNextEntry(fileEntry);

            using (FileStream fs = File.OpenRead(file))
            {
                int sourceBytes;
                do
                {
                    // Copies in pieces of up to 4,096 bytes until Read returns 0; the final Write
                    // is then given a count of zero.
                    sourceBytes = fs.Read(buffer, 0, buffer.Length);
                    zStream.Write(buffer, 0, sourceBytes);
                } while (sourceBytes > 0);
                fs.Close();
            }

        }

        /// <summary>
        /// Seleccionar el preview del deploy
        /// </summary>
        /// <param name="szFilePath">Ruta del deploy</param>
        /// <returns>Algo del preview</returns>
        private static byte[] FileToArray(string szFilePath)
        {
            // Reads the whole file with a single ReadBytes call sized from the stream length.
            byte[] fileData = null;

            using (FileStream fs = new FileStream(szFilePath, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader br = new BinaryReader(fs))
                {
                    fileData = br.ReadBytes((int)fs.Length);
                    br.Close();
                }
                fs.Close();
            }

            return fileData;
        }

        public static string GetNamespace(Namespace pNamespace)
        {
            // Returns the configured namespace for the chosen part. A missing key gives null, and
            // any value outside the seven enum members gives an empty string.
            string lszNamespace = string.Empty;

            switch (pNamespace)
            {
                case Namespace.BackEndBC:
                    lszNamespace = ConfigurationManager.AppSettings["NamespaceBackEndBC"];
                    break;
                case Namespace.BackEndBE:
                    lszNamespace = ConfigurationManager.AppSettings["NamespaceBackEndBE"];
                    break;
                case Namespace.BackEndDAC:
                    lszNamespace = ConfigurationManager.AppSettings["NamespaceBackEndDAC"];
                    break;
                case Namespace.FrontEnd:
                    lszNamespace = ConfigurationManager.AppSettings["NamespaceFrontEnd"];
                    break;
                case Namespace.PWA:
                    lszNamespace = ConfigurationManager.AppSettings["NamespacePWA"];
                    break;
                case Namespace.ServiceReference:
                    lszNamespace = ConfigurationManager.AppSettings["NamespaceServiceReference"];
                    break;
                case Namespace.TorvaTraHelper:
                    lszNamespace = ConfigurationManager.AppSettings["NamespaceTorvaTraHelper"];
                    break;
            }

            return lszNamespace;
        }

        public static void CopiarRed(int pIdProceso, int pIdProyecto, string pszNombreProyecto)
        {
            // Writes the process's Definicion bytes to {project}\Process\{NombreArchivo},
            // replacing any existing file. The Process folder must already exist, since FileStream
            // does not create folders. Nothing is written when no process matches the id.
            string szProyectoFolderPath = GetProjectFolderPath(pIdProyecto, pszNombreProyecto);

            ProcesoBE loProcesoBE = ProcesoBC.GetProcesoById(pIdProceso);

            if (loProcesoBE != null)
            { 
                using (FileStream loFileStream = new FileStream(string.Format(@"{0}\Process\{1}", szProyectoFolderPath, loProcesoBE.NombreArchivo), FileMode.Create))
                {
                    loFileStream.Write(loProcesoBE.Definicion, 0, loProcesoBE.Definicion.Length);
                    loFileStream.Close();
                }
            }
        }

        #endregion

    }
}
