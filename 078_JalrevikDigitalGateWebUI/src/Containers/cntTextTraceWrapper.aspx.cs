/*
 * Turns an external text trace request into a redirect to cntTextTrace.aspx, following the same
 * steps as the launch wrapper. It gets a token for the URL's UserID from a SessionManager bound to
 * the loopback address. It seeds Session["Query"] on a first request when none is stored. It
 * copies the listed URL parameters into the helper, and it redirects with the encrypted query
 * string, the token as GUID and ToolId=DG.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Utils.Sessions;

namespace Jalrevik.DigitalGate.Web.UI.Containers
{
    public partial class cntTextTraceWrapper : System.Web.UI.Page
    {
        Query m_oQuery;

        protected HtmlHead Head1;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string sToken;
            SessionManager theSesionManager = new SessionManager(System.Net.Sockets.Socket.OSSupportsIPv6 ? System.Net.IPAddress.IPv6Loopback.ToString() : System.Net.IPAddress.Loopback.ToString());
            
            sToken = string.Empty;
            // Without a UserID, or when CreateNewToken returns false, the token stays empty and
            // the redirect carries an empty GUID.
            if ((Request.QueryString["UserID"] != null) && (theSesionManager.CreateNewToken(Request.QueryString["UserID"])))
                sToken = theSesionManager.Token;   
          
            QueryStringHelper theQueryStringHelper = new QueryStringHelper(Request.QueryString, sToken);
            
            if (!IsPostBack)
            {
                // The session is seeded only when nothing is stored, so an earlier Query stays in
                // place for later requests.
                if (Session["Query"] == null)
                {                    
                    m_oQuery = new Query();
                    m_oQuery.UserID = theQueryStringHelper.GetParam("UserID");
                    // El idioma que e pone es el que el usuario tiene registrado.
                    if (theQueryStringHelper.GetParam("LanguageID") != null && theQueryStringHelper.GetParam("LanguageID").Trim() != string.Empty)
                    {
                        m_oQuery.LanguageID = theQueryStringHelper.GetParam("LanguageID");
                    }
                    else
                    {
                        // A blank LanguageID such as " " trims to empty and so selects "English".
                        m_oQuery.LanguageID = "English";
                    }

                    Session["Query"] = m_oQuery;
                }
            }

            // Each parameter that is present is copied under a short key; for example,
            // OrganizationID=3 becomes OId=3. Missing ones are simply not added.
            if (Request.QueryString["OrganizationID"] != null)
                theQueryStringHelper.AddParam("OId", Request.QueryString["OrganizationID"]);
            if (Request.QueryString["OperationalUnitID"] != null)
                theQueryStringHelper.AddParam("UoId", Request.QueryString["OperationalUnitID"]);
            if (Request.QueryString["ProfileID"] != null)
                theQueryStringHelper.AddParam("PId", Request.QueryString["ProfileID"]);
            if (Request.QueryString["UserID"] != null)
                theQueryStringHelper.AddParam("UId", Request.QueryString["UserID"]);
            if (Request.QueryString["LanguageID"] != null)
                theQueryStringHelper.AddParam("Lng", Request.QueryString["LanguageID"]);


            // TextTrace method is receiving a lowercase PngID parameter instead BusinessProcessID one.
            if (Request.QueryString["BusinessProcessID"] != null)
                theQueryStringHelper.AddParam("PngId", Request.QueryString["BusinessProcessID"]);
            if (Request.QueryString["VersionID"] != null)
                theQueryStringHelper.AddParam("VersionId", Request.QueryString["VersionID"]);
            // The key read here is spelled "SubProID", and it is stored as "SubProId".
            if (Request.QueryString["SubProID"] != null)
                theQueryStringHelper.AddParam("SubProId", Request.QueryString["SubProID"]);
            if (Request.QueryString["ActivityID"] != null)
                theQueryStringHelper.AddParam("ActId", Request.QueryString["ActivityID"]);
            if (Request.QueryString["InstanceID"] != null)
                theQueryStringHelper.AddParam("InsId", Request.QueryString["InstanceID"]);
            if (Request.QueryString["ToolID"] != null)
                theQueryStringHelper.AddParam("ToolId", Request.QueryString["ToolID"]);
            // TextTrace method is not getting NetId and EntityId params.
            if (Request.QueryString["NetID"] != null)
                theQueryStringHelper.AddParam("NetId", Request.QueryString["NetID"]);
            // EntityId and EntityType keep their own names in the helper, unlike the renamed keys
            // above.
            if (Request.QueryString["EntityId"] != null)
                theQueryStringHelper.AddParam("EntityId", Request.QueryString["EntityId"]);
            if (Request.QueryString["EntityType"] != null)
                theQueryStringHelper.AddParam("EntityType", Request.QueryString["EntityType"]);
        
            theSesionManager = null;
            // The GUID and ToolId pairs are joined after the encrypted query string with "&".
            // Response.Redirect then ends the response, so nothing after it runs.
            Response.Redirect("cntTextTrace.aspx" + theQueryStringHelper.GetEncryptedQueryString() + "&GUID=" + sToken + "&ToolId=DG");
        
        }
    }
}
