/*
 * Renders nothing and instead redirects to an external graphic trace application. When a UserID is
 * present in the query string, it first asks SessionManager for a new token. It then copies each
 * recognised long query parameter into a QueryStringHelper under a short key. Finally it redirects
 * to Start.asp under the base URL held in application state, appending the helper's encrypted
 * query string, the token as GUID, and ToolId=DG. It derives from System.Web.UI.Page rather than
 * pageBase like the other containers.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Utils.Sessions;

namespace Jalrevik.DigitalGate.Web.UI.Containers
{
    public partial class cntGraphicTraceWrapper : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string sToken;
            // The manager is used only to create a token. Its Token property is read only after
            // CreateNewToken returns true.
            SessionManager theSesionManager = new SessionManager();
            
            // Starts empty so the redirect still has a GUID value, possibly blank, when there is
            // no UserID or token creation fails.
            sToken = string.Empty;
            // The null check runs first, so CreateNewToken is never called without a UserID. If it
            // returns false, sToken stays empty and the request still continues to the redirect.
            if ((Request.QueryString["UserID"] != null) && (theSesionManager.CreateNewToken(Request.QueryString["UserID"])))
                sToken = theSesionManager.Token;   
          
            // The helper is seeded with the incoming query string and the token. The AddParam
            // calls below store values under short keys; for example, OrganizationID=5 is added as
            // OId=5.
            QueryStringHelper theQueryStringHelper = new QueryStringHelper(Request.QueryString,sToken);
            
            //Cuando viene por page params, se actualiza
            if (Request.QueryString["OrganizationID"] != null)
                theQueryStringHelper.AddParam("OId", Request.QueryString["OrganizationID"]);
            if (Request.QueryString["OperationalUnitID"] != null)
                theQueryStringHelper.AddParam("UoId", Request.QueryString["OperationalUnitID"]);
            if (Request.QueryString["ProfileID"] != null)
                theQueryStringHelper.AddParam("PId", Request.QueryString["ProfileID"]);
            // UserID is passed on as UId whether or not token creation succeeded.
            if (Request.QueryString["UserID"] != null)
                theQueryStringHelper.AddParam("UId", Request.QueryString["UserID"]);
            if (Request.QueryString["LanguageID"] != null)
                theQueryStringHelper.AddParam("Lng", Request.QueryString["LanguageID"]);            
            if (Request.QueryString["NodeKey"] != null)
                theQueryStringHelper.AddParam("NodeKey", Request.QueryString["NodeKey"]);
            if (Request.QueryString["BusinessProcessID"] != null)
                theQueryStringHelper.AddParam("PngId", Request.QueryString["BusinessProcessID"]);
            if (Request.QueryString["VersionID"] != null)
                theQueryStringHelper.AddParam("VersionId", Request.QueryString["VersionID"]);
            if (Request.QueryString["SubProID"] != null)
                theQueryStringHelper.AddParam("SubProId", Request.QueryString["SubProID"]);
            if (Request.QueryString["ActivityID"] != null)
                theQueryStringHelper.AddParam("ActId", Request.QueryString["ActivityID"]);
            if (Request.QueryString["InstanceID"] != null)
                theQueryStringHelper.AddParam("InsId", Request.QueryString["InstanceID"]);
            // ToolID maps to ToolId here. The redirect URL below also appends its own ToolId=DG
            // after the encrypted part.
            if (Request.QueryString["ToolID"] != null)
                theQueryStringHelper.AddParam("ToolId", Request.QueryString["ToolID"]);
            if (Request.QueryString["OnClickType"] != null)
                theQueryStringHelper.AddParam("OnClickType", Request.QueryString["OnClickType"]);
            if (Request.QueryString["FilterType"] != null)
                theQueryStringHelper.AddParam("FilterType", Request.QueryString["FilterType"]);
            
        
            // Clearing the reference does not affect sToken, which already holds the token string.
            theSesionManager = null;
            // The concatenation inserts no separators. The DGGraphicTrace application value must
            // end with a slash before "Start.asp", and the encrypted query string must begin the
            // query, since "&GUID=" follows it directly. A missing DGGraphicTrace entry makes
            // ToString throw. Response.Redirect with a single argument ends the response, so
            // nothing after this line runs.
            Response.Redirect(Application["DGGraphicTrace"].ToString() + "Start.asp" + theQueryStringHelper.GetEncryptedQueryString() + "&GUID=" + sToken + "&ToolId=DG");
        }
    }
}
