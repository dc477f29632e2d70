/*
 * Writes the engine's assignment state for the OrgId query value as the response body, or "false"
 * when OrgId is missing or empty.
 */
using System;
using Jalrevik.OrgInterface;

namespace Jalrevik.UsrManager.FrontEnd
{
    public partial class Organizations_ValidateIsAssigned : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Engine oEngine;
            string strOrgId = string.Empty;

            if (!string.IsNullOrEmpty(Request.QueryString["OrgId"]))
            {
                strOrgId = Request.QueryString["OrgId"].ToString().Trim();
            }
            else
            {
                // This early "false" is written before the buffer is cleared and before the
                // no-cache headers are set.
                Response.Write("false");
                return;
            }

            // Clearing drops any output already buffered, so the body holds only the engine
            // result. Caching is turned off so that each call reaches the server.
            Response.Clear();
            // Solicitar al navegador que no realice el caché de dicha página.
            Response.AddHeader("pragma", "no-cache");
            Response.CacheControl = "Private";
            Response.Expires = 0;

            oEngine = new Engine();

            
            Response.Write(oEngine.GetStateUosIsAssigned(strOrgId));

            oEngine = null;
        }
    }
}
