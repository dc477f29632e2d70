/*
 * Sets up the page that hosts the activity documentation part. Every load points the part's header
 * image at the logo under the page's current theme. A new Query is built only on a first,
 * non-postback request whose session holds no "Query". It is filled from the UserID and LanguageID
 * URL parameters and stored in session.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.DigitalGate.Web.UI.WebParts.Base;
using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using JALREVIK.BPMSuite.Utils.Sessions;
using CustomControls;

namespace Jalrevik.DigitalGate.Web.UI.Containers
{
    public partial class cntActivityDocumentation : pageBase
    {
        Query m_oQuery;

        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected ScriptManager scrManager;
        protected UpdatePanel udpInbox;
        protected Jalrevik.DigitalGate.Web.UI.WebParts.activityDocumentationPart ActivityDocumentationPart;

        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on postbacks too. If GetApplicationPath returned "/dg/" and the theme were
            // "Blue", the image would be "/dg/App_Themes/Blue/Images/jalrevikLogo.gif".
            ActivityDocumentationPart.HeaderImage = string.Format("{0}App_Themes/{1}/Images/jalrevikLogo.gif", Helper.GetApplicationPath(), this.Page.Theme);

            QueryStringHelper theQueryStringHelper = new QueryStringHelper(Request.QueryString);

            if (!IsPostBack)
            {
                // A Query already in session is kept as it is, even if this URL names another user
                // or language.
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
                        // A LanguageID that is missing or only whitespace, such as " ", falls back
                        // to "English".
                        m_oQuery.LanguageID = "English";
                    }
                    Session["Query"] = m_oQuery;
                }
            }
        }
    }
}
