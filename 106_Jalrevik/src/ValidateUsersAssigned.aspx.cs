/*
 * Writes, as the whole uncached response, the organizations engine's user-assignment state for the
 * OrgId and UoId query values.
 */
using System;

public partial class OperationalUnits_OperationalUnit_AssignedOrgs_ValidateUsersAssigned : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Jalrevik.UoOrganizations.Engine ri;
        string vOrgId;
        string vUoId;

        vOrgId = Request.QueryString["OrgId"].ToString();
        vUoId = Request.QueryString["UoId"].ToString();

        // Buffered output is cleared so only the engine's result is sent.
        Response.Clear();
        Response.AddHeader("pragma", "no-cache");
        Response.CacheControl = "Private";
        Response.Expires = 0;
        ri = new Jalrevik.UoOrganizations.Engine();
        Response.Write(ri.GetStateUsersIsAssignedByUoOrg(vOrgId, vUoId));
        ri = null;
    }
}
