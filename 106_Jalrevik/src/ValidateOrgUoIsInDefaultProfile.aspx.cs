/*
 * Reads three query parameters and writes the result of GetOrgUoIsInDefaultProfile as the entire
 * response body, with caching turned off.
 */
using System;
using Jalrevik.ProfInterface;

/// <summary>
/// Valida si la unidad organizacional del sitio forma parte
/// del perfil por defecto.
/// </summary>
public partial class Profiles_Profile_AssignedUos_ValidateOrgUoIsInDefaultProfile : System.Web.UI.Page
{        
    protected void Page_Load(object sender, EventArgs e)
    {        
        Engine objPfI;

        string strProfId;
        string strOrgId;
        string strUoId;

        // ProfId, OrgId and UoId are each trimmed, and a missing or empty parameter is passed on
        // as an empty string.
        if (!string.IsNullOrEmpty(Request.QueryString["ProfId"]))
        {
            strProfId = Request.QueryString["ProfId"].Trim();
        }
        else
        {
            strProfId = string.Empty;
        }

        if (!string.IsNullOrEmpty(Request.QueryString["OrgId"]))
        {
            strOrgId = Request.QueryString["OrgId"].Trim();
        }
        else
        {
            strOrgId = string.Empty;
        }

        if (!string.IsNullOrEmpty(Request.QueryString["UoId"]))
        {
            strUoId = Request.QueryString["UoId"].Trim();
        }
        else
        {
            strUoId = string.Empty;
        }

        // Clearing the buffer leaves only the engine's result in the body, and the no-cache
        // headers make each request fetch a fresh answer.
        Response.Clear();
        Response.AddHeader("pragma", "no-cache");
        Response.CacheControl = "Private";
        Response.Expires = 0;
  
        objPfI = new Engine();

        Response.Write(objPfI.GetOrgUoIsInDefaultProfile(strProfId, strOrgId, strUoId));

        objPfI = null;
    }
}
