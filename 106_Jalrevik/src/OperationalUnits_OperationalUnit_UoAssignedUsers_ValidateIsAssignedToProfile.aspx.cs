/*
 * Reads OrgId, UoId and UsrId from the query string and writes the result of
 * GetStateProfileIsAssignedByUserUoOrg as the whole response, cleared and marked private with
 * immediate expiry so each call returns fresh output. A missing parameter throws on ToString
 * before anything is written.
 */
using System;
using System.Web.UI;
using Jalrevik.UoUsers;

public partial class OperationalUnits_OperationalUnit_UoAssignedUsers_ValidateIsAssignedToProfile : Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Engine mEngine;
        String strOrgId = Request.QueryString["OrgId"].ToString();
        String strUoId = Request.QueryString["UoId"].ToString();
        String strUsrId = Request.QueryString["UsrId"].ToString();
        
        Response.Clear();
        Response.AddHeader("pragma", "no-cache");
        Response.CacheControl = "Private";
        Response.Expires = 0;
                
        mEngine = new Engine();
        
        Response.Write(mEngine.GetStateProfileIsAssignedByUserUoOrg(strOrgId, strUoId, strUsrId));

        mEngine = null;
    }    
}
