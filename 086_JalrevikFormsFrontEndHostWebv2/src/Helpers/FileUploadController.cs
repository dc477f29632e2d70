/*
 * Web API actions that move process files and project deploy artifacts between the browser and the
 * back end. Uploads read a multipart file plus form fields and hand the bytes to SingleService.
 * Downloads either ask that service for bytes or read files whose paths DeployBC builds, and wrap
 * the result as an attachment. Each action creates its own service client, so nothing but the
 * static logger is shared across calls. When nothing is found, the download actions still answer
 * 200, only with no body.
 */
namespace Jalrevik.Forms.FrontEnd.Host.Web.v2.Helpers
{
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Reflection;
    using System.Web;
    using System.IO;
    using System.Web.Http;
    using log4net;
    using Jalrevik.Forms.BackEnd.SVC.ServiceImplementation;
    using Jalrevik.Forms.BackEnd.SVC.MessageContracts;
    using System.Net.Http.Headers;
    using Jalrevik.Forms.BackEnd.BE;
    using System.ComponentModel.DataAnnotations;
    using System.Text;
    using System.Linq;

    /// <summary>
    /// Class file for implement ApiController
    /// </summary>
    public class FileUploadController : ApiController
    {
        // Variable declarations.
        private static readonly ILog m_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        // Add a Process with form FileUpload subbmit 
        [HttpPost]
        public int AdjuntarProceso()
        {
            // Without a part named FileToUpload the action returns 0, which callers read as
            // failure; a successful call returns the process id from the service.
            if (HttpContext.Current.Request.Files["FileToUpload"] != null)
            {
                HttpPostedFile postedFile = HttpContext.Current.Request.Files["FileToUpload"];
                byte[] imageData = new byte[0];
                var fileName = HttpContext.Current.Request.Form["FileName"];
                var projectId = HttpContext.Current.Request.Form["ProjectId"];
                var processId = HttpContext.Current.Request.Form["ProcessId"];
                // ProcessId is optional: empty or non-numeric text leaves auxIdProceso at 0, and
                // that 0 is what goes to the service as IdProceso.
                int auxIdProceso = 0;
                if (!string.IsNullOrEmpty(processId))
                {
                    int.TryParse(processId, out auxIdProceso);
                }
                
                
                // FileName must be non-null and contain a dot; only the text before the first dot
                // becomes the name, so "alta.bpmn" gives "alta", and a name with no dot makes the
                // second index throw.
                var auxName = fileName.Split('.')[0];
                var auxExt = fileName.Split('.')[1];
                                
                //-----------------------------------
                //Read from the POSTED FILE.
                //----------------------------------
                if (postedFile.FileName.Trim().Length > 0 && postedFile.ContentLength > 0)
                {
                    // An upload with a blank name or no content skips this block, so the empty
                    // array created above is saved as the definition.
                    using (BinaryReader binaryReader = new BinaryReader(postedFile.InputStream))
                    {
                        imageData = new byte[postedFile.ContentLength];
                        binaryReader.Read(imageData, 0, imageData.Length);
                    }
                }
                //-----------------------------------
                // Save to DB
                //-----------------------------------
                var oClient = new Jalrevik.Forms.BackEnd.SVC.ServiceImplementation.SingleService();
                var arg1 = new AddNewProcesoRequest();
                var resObj = new AddNewProcesoResponse();

                {
                    arg1.TrxId = 0; //no necesita
                    // ProjectId is parsed with int.Parse, so a missing or non-numeric value throws
                    // here instead of defaulting like ProcessId; the name before the dot fills
                    // both Nombre and Descripcion, while NombreArchivo keeps the full file name.
                    arg1.Proceso = new ProcesoBE()
                    {
                        Definicion = imageData,
                        Descripcion = auxName,
                        IdProyecto = int.Parse(projectId),
                        Nombre = auxName,
                        NombreArchivo = fileName,
                        IdProceso =auxIdProceso
                    };
                }

                var idProceso = oClient.SincronizeProceso(arg1);

                // Value requires the response to carry a Proceso with an id; a null id there
                // throws InvalidOperationException.
                return idProceso.Proceso.IdProceso.Value;//success
            
            }
            return 0;//failed
        }

        // Download a process 
        [HttpGet]
        public HttpResponseMessage DescargarProceso(int idProceso)
        {
            try
            {
                // The response is created up front with status 200, so a lookup that finds nothing
                // returns 200 with no content.
                var response = new HttpResponseMessage(HttpStatusCode.OK);
                var oClient = new Jalrevik.Forms.BackEnd.SVC.ServiceImplementation.SingleService();
                var arg1 = new GetProcesoByParamRequest();
                var res = new GetProcesoByParamResponse();
                
                {
                    arg1.Proceso = new ProcesoBE()
                    {
                        IdProceso = idProceso
                   };
                }

                res = oClient.GetProcesoByParam(arg1);

                // Only the first matching process is sent; its Definicion bytes become an
                // octet-stream attachment named by its escaped NombreArchivo.
                if(res != null && res.Procesos.Any()){
                    var ms = new MemoryStream(res.Procesos[0].Definicion);
                    response.Content = new StreamContent(ms);
                    response.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                    response.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") { FileName = Uri.EscapeDataString(res.Procesos[0].NombreArchivo) };  //archivo
                    // Lets browser script on another origin read Content-Disposition, and so the
                    // download file name, which CORS hides by default.
                    response.Content.Headers.Add("Access-Control-Expose-Headers", "Content-Disposition");
                }
                
                return response;
            }
            catch (Exception ex)
            {
                // Errors are logged and rethrown, so the framework turns them into its own error
                // response.
                m_log.Error(ex);
                throw ex;
            }
        }


        // Download application 
        [HttpGet]
        public HttpResponseMessage DescargarAplicacion(string sidproyecto, string proyectname)
        {
            try
            {
                var response = new HttpResponseMessage(HttpStatusCode.OK);
                var oClient = new Jalrevik.Forms.BackEnd.SVC.ServiceImplementation.SingleService();
                var arg1 = new DownloadDeployRequest();                
                int idProyecto;
                // A non-numeric sidproyecto leaves idProyecto at 0, which is still sent to the
                // service; no check on it is made here.
                int.TryParse(sidproyecto, out idProyecto);

                {
                    arg1.Proyecto = new ProyectoBE()
                    {
                        IdProyecto = idProyecto,
                        Nombre = proyectname
                    };
                }

                // Whatever byte array the service returns is sent as a zip named proyectname plus
                // .zip; a null response or null Deploy leaves a 200 with no body.
                DownloadDeployResponse resObjdeploy = oClient.GenerateAllFrontEndAndDownloadDeploy(arg1);
                if(resObjdeploy != null && resObjdeploy.Deploy != null){
                    var ms = new MemoryStream(resObjdeploy.Deploy);
                    response.Content = new StreamContent(ms);
                    response.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                    response.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") { FileName = Uri.EscapeDataString(proyectname+ ".zip") };  //deploy zip
                    response.Content.Headers.Add("Access-Control-Expose-Headers", "Content-Disposition");
                }
                
                return response;
            }
            catch (Exception ex)
            {
                // Unlike the other actions, failures here are not rethrown: the exception message
                // goes back as a 500 whose body is labeled text/xml in UTF-8, with a CodePage
                // header of 65001.
                var response = new HttpResponseMessage(HttpStatusCode.InternalServerError);
                response.Content = new StringContent(ex.Message.ToString());
                response.Content.Headers.ContentType = new MediaTypeHeaderValue("text/xml");
                response.Content.Headers.ContentType.CharSet = Encoding.UTF8.HeaderName;
                response.Content.Headers.Add("CodePage", Encoding.UTF8.CodePage.ToString());
                m_log.Error(ex);
                return response;
            }
        }

        // Download last zip Deploy on JalrevikGenesys server
        [HttpGet]
        public HttpResponseMessage DescargarUltimoZip(string sidproyecto, string proyectname)
        {
            try
            {
                var response = new HttpResponseMessage(HttpStatusCode.OK);
                int idProyecto;
                int.TryParse(sidproyecto, out idProyecto);
                var result = new UltimoGenerado();
                // Both a positive parsed id and a non-blank name are required; otherwise, or if
                // the built path has no file, the action answers 200 with no body.
                if (idProyecto > 0 && !string.IsNullOrWhiteSpace(proyectname))
                {
                    // Generate Zip nameProyect and object 
                    string fName = Jalrevik.Forms.BackEnd.BC.DeployBC.GenerarFilePath(idProyecto, proyectname);

                    if(File.Exists(fName))
                    {
                        // The file is streamed from disk rather than loaded into memory; the
                        // stream is handed to StreamContent and not closed here.
                        Stream responseStream = File.OpenRead(fName);
                        response.Content = new StreamContent(responseStream);
                        response.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                        response.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") { FileName = Uri.EscapeDataString(proyectname+ ".zip") };  //deploy zip
                        response.Content.Headers.Add("Access-Control-Expose-Headers", "Content-Disposition");
                    }
                }
                
                return response;
            }
            catch (Exception ex)
            {
                m_log.Error(ex);
                throw ex;
            }
        }

        // download Last Log on JalrevikGenesys server
        [HttpGet]
        public HttpResponseMessage DescargarUltimoLog(string sidproyecto, int archivo)
        {
            try
            {
                var response = new HttpResponseMessage(HttpStatusCode.OK);
                int idProyecto;
                int.TryParse(sidproyecto, out idProyecto);
                var result = new UltimoGenerado();
                string fileName = "log.txt";
                // Only a positive id is checked here; for a non-positive id the action answers 200
                // with no body, while a missing file throws and so surfaces as an error.
                if (idProyecto > 0)
                {
                    // Generate Log file name of project  
                    string fName = Jalrevik.Forms.BackEnd.BC.DeployBC.GenerarArchivoLog(idProyecto, archivo);

                    if(File.Exists(fName))
                    {
                        // archivo selects only the download name: 2, 3 and 4 map to
                        // log_FrontEnd.txt, log_API.log and log_PWA.log, and any other value keeps
                        // log.txt; the path itself comes from GenerarArchivoLog with the same
                        // number.
                        switch (archivo)
                        {
                            case 2:
                                fileName = "log_FrontEnd.txt";
                                break;
                            case 3:
                                fileName = "log_API.log";
                                break;
                            case 4:
                                fileName = "log_PWA.log";
                                break;
                        }
                        string filecontent = "";
                        // The whole log is read into a string and returned as a UTF-8 attachment
                        // labeled text/xml, with the same headers the deploy error path uses.
                        filecontent = File.ReadAllText(fName);
                        response.Content = new StringContent(filecontent);
                        response.Content.Headers.ContentType = new MediaTypeHeaderValue("text/xml");
                        response.Content.Headers.ContentType.CharSet = Encoding.UTF8.HeaderName;
                        response.Content.Headers.Add("CodePage", Encoding.UTF8.CodePage.ToString());
                        response.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") { FileName = Uri.EscapeDataString(fileName) };  //log
                        response.Content.Headers.Add("Access-Control-Expose-Headers", "Content-Disposition");
                    }
                    else{
                        // This is caught just below, logged and rethrown, so the caller sees a
                        // server error rather than a 200.
                        throw new Exception("Archivo no encontrado");
                    }
                }
                
                return response;
            }
            catch (Exception ex)
            {
                m_log.Error(ex);
                throw ex;
            }
        }

    }
}
