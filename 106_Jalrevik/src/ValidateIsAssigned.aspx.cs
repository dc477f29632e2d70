/*
 * Writes the assigned-state value the profile engine returns for the ProfId query parameter as the
 * whole response body, with caching disabled.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JALREVIK.BPMSuite.Utils.Sessions;

public class Profiles_ValidateIsAssigned : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing ProfId parameter throws here, before any output is written.
        string profileId = Request.QueryString["ProfId"].ToString();

        Response.Clear();

        Response.AddHeader("pragma", "no-cache");
        Response.CacheControl = "Private";
        Response.Expires = 0;

        Jalrevik.ProfInterface.Engine objProfInterface = new Jalrevik.ProfInterface.Engine();

        Response.Write(objProfInterface.GetStateProfileIsAssigned(profileId.Trim()));

        objProfInterface = null;
    }
}
