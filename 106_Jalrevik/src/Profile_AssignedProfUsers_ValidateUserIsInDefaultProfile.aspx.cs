/*
 * Reads the OrgId, UoId, ProfId and UsrId query parameters, then writes back, uncached, whatever
 * the profile-user engine reports about the user being in the default profile.
 */
using Jalrevik.ProfUsers;
using System;
using System.Web.UI;
public class Profiles_Profile_AssignedProfUsers_ValidateUserIsInDefaultProfile : Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        String str_OrgId;
        // A missing or empty parameter becomes an empty string rather than null, so the later Trim
        // calls and the engine never receive null.
        if (!string.IsNullOrEmpty(Request.QueryString["OrgId"]))
        {
            str_OrgId = Request.QueryString["OrgId"].Trim();
        }
        else
        {
            str_OrgId = string.Empty;
        }
        String str_UoId;
        if (!string.IsNullOrEmpty(Request.QueryString["UoId"]))
        {
            str_UoId = Request.QueryString["UoId"].Trim();
        }
        else
        {
            str_UoId = string.Empty;
        }
        String str_ProfId;
        if (!string.IsNullOrEmpty(Request.QueryString["ProfId"]))
        {
            str_ProfId = Request.QueryString["ProfId"].Trim();
        }
        else
        {
            str_ProfId = string.Empty;
        }
        String str_UsrId;
        if (!string.IsNullOrEmpty(Request.QueryString["UsrId"]))
        {
            str_UsrId = Request.QueryString["UsrId"].Trim();
        }
        else
        {
            str_UsrId = string.Empty;
        }
        // Clearing discards any page output written so far, and the headers keep browsers and
        // shared caches from storing the answer.
        Response.Clear();
        Response.AddHeader("pragma", "no-cache");
        Response.CacheControl = "Private";
        Response.Expires = 0;
        Engine prfusrEngine = new Engine();
        Response.Write(prfusrEngine.GetUserIsInDefaultProfile(str_OrgId.Trim(), str_UoId.Trim(), str_ProfId.Trim(), str_UsrId.Trim()));
        prfusrEngine = null;
    }
}
