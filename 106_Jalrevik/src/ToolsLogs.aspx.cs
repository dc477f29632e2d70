/*
 * Acts only as a redirect. After checking the caller's profile for the ADSI right, it forwards to
 * the user logs page. It adds a Return parameter with the value "Tools" to the encrypted query
 * string and appends GUID and ToolId=USR.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools;
using Jalrevik.UsrInterface;
using Jalrevik.ProfRights;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.Common.WebControls;

public partial class ToolsLogs : ObneDex
{
    #region Metodos de la clase
    protected void Page_Load(object sender, EventArgs e)
    {
        QueryStringHelper helper = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
        Jalrevik.ProfRights.Engine objRgt = new Jalrevik.ProfRights.Engine();
        // Access is denied when the value for the profile is "0", null or empty; the redirect with
        // true ends the request there.
        if ((objRgt.USR_RGT_RgtGetAccessByPrf(helper.GetParam("PId"), "USR", "ADSI") == "0") ||
            (string.IsNullOrEmpty(objRgt.USR_RGT_RgtGetAccessByPrf(helper.GetParam("PId"), "USR", "ADSI"))))
        {
                //*** REDIRECCIONO A LA PAGINA DE ACCESO DENEGADO.
                Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + this.Request["QUERY_STRING"], true);
        }
        objRgt = null; 
    
        string IdSvc = string.Empty;

        QueryStringHelper oQueryString1 = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);

        // HtmlDecode and Trim leave "Tools" unchanged, so the value added is exactly "Tools".
        oQueryString1.AddParam("Return", Server.HtmlDecode("Tools").Trim());
        // Redirect without a second argument ends the request, so nothing is rendered for this
        // page.
        Response.Redirect("../../Users/User/Logs/StartUsrLogs.aspx" + oQueryString1.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=USR");
    }

    #endregion
}
