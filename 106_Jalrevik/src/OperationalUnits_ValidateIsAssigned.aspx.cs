/*
 * Writes the result of GetStateOrgsIsAssigned for the trimmed UoId query parameter as the whole
 * uncached response; a request without UoId throws on ToString before any output.
 */
using System;
using Jalrevik.UoInterface;

public partial class OperationalUnits_ValidateIsAssigned : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Engine mEngine;
        String strUoId = Request.QueryString["UoId"].ToString();

        Response.Clear();
        Response.AddHeader("pragma", "no-cache");
        Response.CacheControl = "Private";
        Response.Expires = 0;
                
        mEngine = new Engine();
        
        Response.Write(mEngine.GetStateOrgsIsAssigned(strUoId.Trim()));

        mEngine = null;
    }
}
