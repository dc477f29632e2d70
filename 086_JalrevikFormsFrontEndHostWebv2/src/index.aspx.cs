/*
 * Identifies the logged-in user from a transaction id and offers static page methods that list,
 * restore, version and delete projects through a SingleService back end. Page_Load reads the TrxId
 * from the query string, looks up the user id and profile for it, sets EsAdministrador and stores
 * the user id and raw TrxId in page controls. Each page method takes a transaction id as a string
 * argument and looks up the profile or user id for it again. Restore and delete require the
 * administrator profile, while creating a version only needs a known user. Page methods return
 * JSON text or status strings and log then rethrow failures, while Page_Load failures redirect to
 * the error page.
 */
namespace Jalrevik.Forms.FrontEnd.Host.Web.v2
{
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalrevik.Forms.BackEnd.SVC.ServiceImplementation;
using Jalrevik.Forms.BackEnd.BC;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Web.Http;
using System.Web.Script.Serialization;
using System.Net.Http;
using System.Net.Http.Headers;
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.SVC.MessageContracts;

public partial class Default : System.Web.UI.Page
{
	//used for logging
	private static readonly ILog m_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    
	/// <summary>
	/// Set to true in Page_Load only when the profile for the TrxId upper-cases to "ADMINISTRADOR",
	/// so "Administrador" also counts; otherwise it stays false.
	/// </summary>
	public bool EsAdministrador { get; set; }

	protected void Page_Load(object sender, EventArgs e)
	{
		try
		{

			#region PARAMETERS VALIDATION

			// Validate the TrxId
			var strTrxId = Request.QueryString["TrxId"];
			long trxId;
            // A missing or non-numeric TrxId leaves trxId at 0, and 0 is still passed to the
            // attribute lookup.
            long.TryParse(strTrxId, out trxId);

			var loguedUserid = TorvaTraBC.AttributeGetValue(trxId, "LoguedUsrId");

			// A blank user id means the transaction is not recognised, so the request is sent to
			// the error page with the TRXIDNOTVALID resource key.
			if (string.IsNullOrWhiteSpace(loguedUserid))
			{
                RedirectToErrorPage(true, "TRXIDNOTVALID", false);
				// The redirect is made with endResponse false, so execution would continue without
				// this return and fill the controls for an unknown transaction.
				return;
			}
            var usrPrf = TorvaTraBC.AttributeGetValue(trxId, "PrfId");

            if (usrPrf.ToUpper() == "ADMINISTRADOR")
            {
                this.EsAdministrador = true;
            }

            this.txtUsId.Value = loguedUserid;
            // Stores the query string text as received rather than the parsed number.
            this.txtTrxId.Value = strTrxId;
			#endregion


		}
		catch (Exception ex)
		{
			m_log.Error(ex);
			// Any exception, including one from the attribute lookups, is logged and becomes a
			// redirect with the UNEXPECTED resource key.
			RedirectToErrorPage(true, "UNEXPECTED", false);
		}
	}

    // Get Proyectos in OBPI DataBase (apps, plus finalizados) using webservices
    private static GetProyectoByParamResponse GetProyectos(Jalrevik.Forms.BackEnd.SVC.ServiceImplementation.SingleService oClient)
    {
        // Runs two queries, one for app projects and one for non-app projects in the "Finalizado"
        // state.
        var resDevelopment = oClient.GetProyectoByParam(new GetProyectoByParamRequest()
        {
            Proyecto = new Jalrevik.Forms.BackEnd.BE.ProyectoBE()
            {
                EsApp = true
            }
        });

        var resFinalizado = oClient.GetProyectoByParam(new GetProyectoByParamRequest()
        {
            Proyecto = new Jalrevik.Forms.BackEnd.BE.ProyectoBE()
            {
                EsApp = false,
                Estado = "Finalizado"
            }
        });

        // When both responses have lists, the finished projects are appended to the app list and
        // the first response object is returned holding both sets.
        if (resDevelopment != null && resFinalizado != null && resDevelopment.Proyectos != null && resFinalizado.Proyectos != null)
        {
            resDevelopment.Proyectos.AddRange(resFinalizado.Proyectos);
            return resDevelopment;
        }

        if (resDevelopment != null && resDevelopment.Proyectos != null)
        {
            return resDevelopment;
        }

        // Reached when the first response or its list is null, so the result can itself be null or
        // have a null list.
        return resFinalizado;
    }

    // Get n version of using the webservice from the OBPI database H_ project table 
    private static GetVersionesResponse GetVersiones(Jalrevik.Forms.BackEnd.SVC.ServiceImplementation.SingleService oClient, int pIdProyecto)
    {
        var request = new GetVersionesRequest();
        request.IdProyecto = pIdProyecto;
        return oClient.H_GetVersiones(request);
    }


    protected void RedirectToErrorPage(bool valueIsKey, string value, bool endResponse)
    {
        // valueIsKey chooses which Error page query parameter carries value; (true, "UNEXPECTED")
        // puts UNEXPECTED under the resource-key parameter, false puts it under the message
        // parameter.
        var param = valueIsKey ? string.Format("?{0}={1}", global::Jalrevik.Forms.FrontEnd.Host.Web.v2.Error.Error.QUERY_STRING_RESOURCE_KEY, value): string.Format("?{0}={1}", global::Jalrevik.Forms.FrontEnd.Host.Web.v2.Error.Error.QUERY_STRING_MESSAGE, value);
        Response.Redirect("~/v2/Error/Error.aspx" + param, endResponse);
    }
    // Get Proyectos in OBPI DataBase 
    [System.Web.Services.WebMethod]
    public static string GetProyectos()
    {
        try
        {
            var resObj = GetProyectos(new Jalrevik.Forms.BackEnd.SVC.ServiceImplementation.SingleService());
            // Orders projects by IdProyecto descending, so the highest id comes first; a null
            // response or list throws here and is logged and rethrown.
            return new JavaScriptSerializer().Serialize(
                    resObj.Proyectos.OrderByDescending(p => p.IdProyecto)
            );
        }
        catch (Exception ex)
        {
            m_log.Error(ex);
            throw ex;
        }
    }

    // Get n version of versions of proyecto using the webservice from the OBPI database H_ project table 
    [System.Web.Services.WebMethod]
    public static string GetVersiones(string sidproyecto)
    {
        int idproyecto;
        // Non-numeric text leaves idproyecto at 0, which is still sent as the project id.
        int.TryParse(sidproyecto, out idproyecto);
        try
        {
            var resObj = GetVersiones(new Jalrevik.Forms.BackEnd.SVC.ServiceImplementation.SingleService(), idproyecto);
            // Orders the versions by H_IdProyecto descending, newest id first.
            return new JavaScriptSerializer().Serialize(
                    resObj.H_Proyectos.OrderByDescending(p => p.H_IdProyecto)
            );
        }
        catch (Exception ex)
        {
            m_log.Error(ex);
            throw ex;
        }
    }

    // restore proyecto version  using the webservice from the OBPI database H_ project table 
    // backs up the current proyecto first, then restores the chosen version
    [System.Web.Services.WebMethod]
    public static string RestaurarVersion(string sh_idproject, string sidproyecto, string strxid)
    {

        try
        {
            int h_idproject;
            int.TryParse(sh_idproject, out h_idproject);
            int idproyecto;
            int.TryParse(sidproyecto, out idproyecto);
            long trxId;
            long.TryParse(strxid, out trxId);
            var usrPrf = TorvaTraBC.AttributeGetValue(trxId, "PrfId");

            // Problems with the transaction or profile come back as plain message strings instead
            // of exceptions; "OK" means both service calls returned.
            if (string.IsNullOrWhiteSpace(usrPrf))
            {
                return "Trxid no válido";
            }

            if (usrPrf.ToUpper() != "ADMINISTRADOR")
            {
                return "Ud no cuenta con permisos necesarios";
            }

            var oClient = new Jalrevik.Forms.BackEnd.SVC.ServiceImplementation.SingleService();
            var request1 = new GenerarBackUpRequest();
            request1.IdProyecto = idproyecto;
            // The current project is backed up before the restore, so its state is kept before the
            // chosen version replaces it; an exception here stops the method before anything is
            // restored.
            oClient.H_GenerarBackUp(request1);

            var request2 = new RestaurarBackUpRequest();
            request2.H_IdProyecto = h_idproject;
            // h_idproject names the saved version to restore, while idproyecto named the project
            // backed up above.
            oClient.H_RestaurarBackUp(request2);
            
            return "OK";

        }
        catch (Exception ex)
        {
            m_log.Error(ex);
            throw ex;
        }
    }


    // create a new version for the proyecto using the webservice from the OBPI database H_ project table 
    [System.Web.Services.WebMethod]
    public static string CrearNuevaVersion(string sh_idproject, string strxid)
    {
        try
        {
            int h_idproject;
            int.TryParse(sh_idproject, out h_idproject);
            long trxId;
            long.TryParse(strxid, out trxId);
            // Only the user id is needed here; it is sent as Responsable of the new version.
            var loguedUserid = TorvaTraBC.AttributeGetValue(trxId, "LoguedUsrId");

            if (string.IsNullOrWhiteSpace(loguedUserid))
            {
                return "Trxid no válido";
            }

            var oClient = new Jalrevik.Forms.BackEnd.SVC.ServiceImplementation.SingleService();
            var request = new CrearNuevaVersionRequest();
            request.H_IdProyecto = h_idproject;
            request.Responsable = loguedUserid;
            // The service response is ignored; returning without an exception is taken as success.
            oClient.H_CrearNuevaVersion(request);

            return "OK";
        }
        catch (Exception ex)
        {
            m_log.Error(ex);
            throw ex;
        }
    }

    // delete the proyecto using the webservice from the OBPI database H_ project table 
    [System.Web.Services.WebMethod]
    public static string EliminarProyecto(string sidproject, string strxid)
    {
        try
        {
            int idproyecto;
            int.TryParse(sidproject, out idproyecto);
            int trxId;
            int.TryParse(strxid, out trxId);
            var usrPrf = TorvaTraBC.AttributeGetValue(trxId, "PrfId");

            if (string.IsNullOrWhiteSpace(usrPrf))
            {
                return "Trxid no válido";
            }

            // Same case-insensitive administrator check as in RestaurarVersion.
            if (usrPrf.ToUpper() != "ADMINISTRADOR")
            {
                return "Ud no cuenta con permisos necesarios";
            }

            var oClient = new Jalrevik.Forms.BackEnd.SVC.ServiceImplementation.SingleService();
            var request = new EliminarProyectoRequest();
            request.IdProyecto = idproyecto;
            // The response is not inspected; "OK" is returned once the call completes without an
            // exception.
            oClient.EliminarProyecto(request);
            
            return "OK";
        }
        catch (Exception ex)
        {
            m_log.Error(ex);
            throw ex;
        }
    }
}
}
