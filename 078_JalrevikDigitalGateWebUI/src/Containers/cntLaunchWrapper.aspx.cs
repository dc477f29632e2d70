/*
 * Turns an external launch request into a redirect to cntLaunch.aspx. First it asks a
 * SessionManager bound to the loopback address for a new token for the URL's UserID. It seeds
 * Session["Query"] on a first request whose session has none. It then copies each recognised
 * long-named URL parameter into the helper under a short key. Finally it redirects using the
 * helper's encrypted query string plus the token as GUID and ToolId=DG. The one-argument
 * Response.Redirect ends the response, so the page renders nothing.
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
using System.Net;
using System.Net.Sockets;
using JALREVIK.BPMSuite.Utils.Sessions;

namespace Jalrevik.DigitalGate.Web.UI.Containers
{
    public partial class cntLaunchWrapper : System.Web.UI.Page
    {
        Query m_oQuery;

        protected HtmlHead Head1;
        protected HtmlForm form1;

        private string Ip
        {
            get
            {                
                if (Socket.OSSupportsIPv6) return IPAddress.IPv6Loopback.ToString();
                else return IPAddress.Loopback.ToString();
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            string sToken;
            SessionManager theSesionManager = new SessionManager(Ip);

            sToken = string.Empty;
            // The token stays empty when UserID is absent or CreateNewToken returns false. The
            // redirect still happens, carrying an empty GUID value.
            if ((Request.QueryString["UserID"] != null) && (theSesionManager.CreateNewToken(Request.QueryString["UserID"])))
                sToken = theSesionManager.Token;

            // The token goes to the helper here and is also appended as GUID in the redirect URL
            // below.
            QueryStringHelper theQueryStringHelper = new QueryStringHelper(Request.QueryString, sToken);
            
            if (!IsPostBack)
            {
                // A Query already in session survives untouched, even if this request names a
                // different user or language.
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
                        // A LanguageID that is missing or only whitespace falls back to "English".
                        m_oQuery.LanguageID = "English";
                    }

                    Session["Query"] = m_oQuery;
                }
            }

            //Cuando viene por page params, se actualiza
            if (Request.QueryString["OrganizationID"] != null)
                theQueryStringHelper.AddParam("OId", Request.QueryString["OrganizationID"]);
            // Like OrganizationID above, each parameter present in the URL is copied under a short
            // key; for example, ProfileID=7 becomes PId=7. Absent parameters are skipped, so
            // cntLaunch.aspx receives only what the caller sent.
            if (Request.QueryString["OperationalUnitID"] != null)
                theQueryStringHelper.AddParam("UoId", Request.QueryString["OperationalUnitID"]);
            if (Request.QueryString["ProfileID"] != null)
                theQueryStringHelper.AddParam("PId", Request.QueryString["ProfileID"]);
            if (Request.QueryString["UserID"] != null)
                theQueryStringHelper.AddParam("UId", Request.QueryString["UserID"]);
            if (Request.QueryString["LanguageID"] != null)
                theQueryStringHelper.AddParam("Lng", Request.QueryString["LanguageID"]);
            if (Request.QueryString["ActivityDescription"] != null)
                theQueryStringHelper.AddParam("ActDesc", Request.QueryString["ActivityDescription"]);
            if (Request.QueryString["BusinessProcessDescription"] != null)
                theQueryStringHelper.AddParam("PngDesc", Request.QueryString["BusinessProcessDescription"]);
            if (Request.QueryString["NodeKey"] != null)
                theQueryStringHelper.AddParam("NodeKey", Request.QueryString["NodeKey"]);
            if (Request.QueryString["BusinessProcessID"] != null)
                theQueryStringHelper.AddParam("PngId", Request.QueryString["BusinessProcessID"]);
            if (Request.QueryString["VersionID"] != null)
                theQueryStringHelper.AddParam("VersionId", Request.QueryString["VersionID"]);
            // The key read from the URL is spelled "SubProdID", and it is stored as "SubProId".
            if (Request.QueryString["SubProdID"] != null)
                theQueryStringHelper.AddParam("SubProId", Request.QueryString["SubProdID"]);
            if (Request.QueryString["ActivityID"] != null)
                theQueryStringHelper.AddParam("ActId", Request.QueryString["ActivityID"]);
            if (Request.QueryString["InstanceID"] != null)
                theQueryStringHelper.AddParam("InsId", Request.QueryString["InstanceID"]);            
            if (Request.QueryString["FunctionID"] != null)
                theQueryStringHelper.AddParam("FncId", Request.QueryString["FunctionID"]);
            if (Request.QueryString["TrxIDOrigen"] != null)
                theQueryStringHelper.AddParam("TrxIdOrigen", Request.QueryString["TrxIDOrigen"]);


            theSesionManager = null;
            // GUID and ToolId are joined with "&", so they follow whatever GetEncryptedQueryString
            // returns. ToolId here is always "DG". This redirect ends the response, so no code
            // after it runs.
            Response.Redirect("cntLaunch.aspx" + theQueryStringHelper.GetEncryptedQueryString() + "&GUID=" + sToken + "&ToolId=DG");
        }
    }
}
