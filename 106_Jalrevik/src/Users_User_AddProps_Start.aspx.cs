/*
 * Checks that the profile in the query-string "PId" has the "USRSEC"/"UsrExtProp" right, sending
 * it to the access-denied page when the result is "0" or empty. Otherwise it forwards the request
 * to the profile property editor with the same query string plus ModeEdit=USER.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jalrevik.Common.WebControls;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.ProfRights;

public class Users_User_AddProps_Start : ObneDex
{
    #region controls
    protected HtmlForm form1;
    protected Panel pnlFilter;
    #endregion

    #region methods
    protected void Page_Load(object sender, EventArgs e)
    {
        QueryStringHelper objParams = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
        Engine objEngine = new Engine();

        if (objEngine.USR_RGT_RgtGetAccessByPrf(objParams.GetParam("PId"), "USRSEC", "UsrExtProp") == "0" || String.IsNullOrEmpty(objEngine.USR_RGT_RgtGetAccessByPrf(objParams.GetParam("PId"), "USRSEC", "UsrExtProp")))
        {
            Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);
        }
        objEngine = null;

        // This redirect ends the response, so the page renders no content of its own.
        Response.Redirect("../../../Profiles/Profile/ProfAddProps/ProfAddProps.aspx?" + Request["QUERY_STRING"] + String.Format("&ModeEdit={0}", "USER"));
    }
    #endregion
}
