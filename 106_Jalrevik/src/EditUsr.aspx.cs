/*
 * Picks a display culture from the session, translates the page on its first request, shows the
 * requested user ID, and builds a tab menu from an XML tab definition. Page_Init sets m_eCulture,
 * and Page_Load then uses it to localize each tab caption and tooltip. Each tab links to its
 * launch page with the current query string appended. The first tab is loaded into the content
 * frame and marked selected.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jalrevik.UsrInterface;
using JALREVIK.BPMSuite.Utils.Culture;
using System.Xml;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Utils.LogManager;

public partial class Users_User_EditUsr : Jalrevik.Common.WebControls.ObneDex
{
    /// <summary>
    /// Set in Page_Init and read by Page_Load when localizing the menu.
    /// </summary>
    private Cultures m_eCulture;

    #region Event Methods

    protected void Page_Init(object sender, EventArgs e)
    {
        if (this.Session["Lng"] != null)
        {
            // Only the exact value "Spanish" selects Spanish; any other value, or no session
            // value, falls back to English.
            if (this.Session["Lng"].ToString() == "Spanish")
            {
                m_eCulture = Cultures.Spanish;
            }
            else
            {
                m_eCulture = Cultures.English;
            }
        }
        else
        {
            m_eCulture = Cultures.English;
        }
        if (!this.IsPostBack)
        {
            // Translation runs only on the first request, not on postbacks.
            CultureHelper.TranslatePage(m_eCulture, this);
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // When the UsrId parameter is empty, the label keeps its existing text.
        string sUsrID = (new QueryStringHelper(this.Request.QueryString, this.Request["GUID"])).GetParam("UsrId");

        if (!string.IsNullOrEmpty(sUsrID))
        {
            lblIdUser.Text = ": '" + sUsrID + "'";
        }

        // Creation of the navigation menu
        MenuItem oMnuItem;
        XmlNode nodeDef;
        Jalrevik.UsrInterface.Engine oUsrInterface = new Jalrevik.UsrInterface.Engine();

        Jalrevik.UsrSettings.UsersConfig oUserConfig = new Jalrevik.UsrSettings.UsersConfig();
        nodeDef = oUserConfig.UsrTabsGetDefinition();

        if (null != nodeDef)
        {
            foreach (XmlNode nodeTab in nodeDef.ChildNodes)
            {
                // A tab captioned USRVERTICALS is skipped when IsOnlyJalrevikBPMSuiteInstalled
                // returns true; case and surrounding spaces are ignored, so " UsrVerticals "
                // matches.
                if (nodeTab.SelectSingleNode("Caption").InnerText.Trim().ToUpper() == "USRVERTICALS" &&
                    oUsrInterface.IsOnlyJalrevikBPMSuiteInstalled())
                {
                    continue;
                }

                oMnuItem = new MenuItem();

                oMnuItem.Text = "<div class=\"MenuItem\" style='display: inline;' >" +
                                            CultureHelper.GetCustomString(m_eCulture, nodeTab.SelectSingleNode("Caption").InnerText, this) +
                                            "</div>";

                oMnuItem.Value = nodeTab.SelectSingleNode("Caption").InnerText.Trim().ToUpper();

                oMnuItem.ToolTip = CultureHelper.GetCustomString(m_eCulture, nodeTab.SelectSingleNode("Caption").InnerText + "ToolTip", this);

                oMnuItem.NavigateUrl = nodeTab.SelectSingleNode("LaunchPage").InnerText;
                // Appending the query string gives each tab page the same parameters this page
                // received.
                oMnuItem.NavigateUrl = oMnuItem.NavigateUrl + "?" + this.Request["QUERY_STRING"];

                mnuUsr.Items.Add(oMnuItem);
                oMnuItem = null;
            }
        }

        // If no tabs were added, the content frame gets no src and nothing is selected.
        if (mnuUsr.Items.Count > 0)
        {
            // Se carga la primera opcion del menu
            ContentArea.Attributes.Add("src", mnuUsr.Items[0].NavigateUrl);
            mnuUsr.Items[0].Selected = true;
        }
    }

    #endregion
}
