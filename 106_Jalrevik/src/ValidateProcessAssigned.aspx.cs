using System;
using Jalrevik.ProfUo;

/// <summary>
/// Valida si el proceso a eliminar en un sitio o unidad organizacional
/// tiene asociados a usuarios o se toma como referencia en algun
/// proceso en las diferentes areas de procesos.
/// </summary>
public partial class Profiles_Profile_AssignedUos_ValidateProcessAssigned : System.Web.UI.Page
{        
    protected void Page_Load(object sender, EventArgs e)
    {
        Engine objUoI;
        string strOrgId;
        string strUoId;
        string strProfId;
        
        // All three parameters are required: a missing one makes ToString throw. Values are passed
        // on untrimmed.
        strOrgId = Request.QueryString["OrgId"].ToString();
        strUoId = Request.QueryString["UoId"].ToString();
        strProfId = Request.QueryString["ProfId"].ToString();
          
        // Only the engine result is written, marked as private.
        Response.Clear();
        Response.CacheControl = "private";
        
        objUoI = new Engine();

        Response.Write(objUoI.GetStateProcessAssigned(strOrgId, strUoId, strProfId));
    }
}
