/*
 * Shows one operational unit with a tab menu. Page_Init picks the language from the "Lng" session
 * value and translates the page on the first request. Page_Load then uses that language for tab
 * captions. It loads the unit named by the UoId parameter into the label and session. It builds
 * one menu item per configured tab, each linking to its launch page with the current query string,
 * and opens the first tab in the content area.
 */
using Jalrevik.Common.WebControls;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using Jalrevik.UsrSettings;
using JALREVIK.BPMSuite.Common.Entities.UserManagerOperationalUnit;
using Jalrevik.UoInterface;


public partial class OperationalUnits_OperationalUnit_EditUo : ObneDex
{
    #region Private Attributes

    /// <summary>
    /// Set in Page_Init, so it is ready before Page_Load reads it for captions and tooltips.
    /// </summary>
    private Cultures m_eCulture;

    #endregion

    #region Controls

    protected System.Web.UI.HtmlControls.HtmlGenericControl spanUo;
    protected System.Web.UI.WebControls.Label lblUoId;
    protected System.Web.UI.WebControls.Panel pnlActions;
    protected System.Web.UI.HtmlControls.HtmlTable tblUoTabs;
    protected System.Web.UI.HtmlControls.HtmlGenericControl spanActions;
    protected System.Web.UI.WebControls.Menu mnuUo;
    protected System.Web.UI.WebControls.Panel pnlEdit;
    protected System.Web.UI.HtmlControls.HtmlGenericControl ContentArea;

    #endregion


    /// <summary>
    /// Init
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
        #region Language
        if (Session["Lng"] != null)
        {
            // Any other stored value, or no value at all, falls back to English.
            if (Session["Lng"].ToString() == "Spanish")
            {
                m_eCulture = Cultures.Spanish;
            }
            else
            {
                m_eCulture = Cultures.English;
            }
        }
        else
            m_eCulture = Cultures.English;
        #endregion


        #region Cultures
        // Translation runs only on the first request, not on postbacks.
        if (!IsPostBack)
        {
            CultureHelper.TranslatePage(m_eCulture, this);
        }
        #endregion

    }


    /// <summary>
    /// Load event of form 
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {		
        // Parameters are read through the helper built with the GUID request value, not straight
        // from Request.QueryString.
        QueryStringHelper oDGateQueryStrings = new QueryStringHelper(Request.QueryString, Request["GUID"]);
		
		if (!string.IsNullOrEmpty(oDGateQueryStrings.GetParam("UoId")))
		{
			LoadOperationalUnit(oDGateQueryStrings.GetParam("UoId"));
		}
			
        #region Tabs
        OperationalUnitsConfig vSettings = new OperationalUnitsConfig();
        XmlNode UoTabs = vSettings.UoTabsGetDefinition();

        if (!(UoTabs == null))
        {
            foreach (XmlNode node in UoTabs.ChildNodes)
            {
                MenuItem menuItem = new MenuItem();

                // The shown caption is translated and wrapped in an inline div, while the item
                // value is the raw caption trimmed and upper-cased, e.g. " Users" becomes "USERS".
                menuItem.Text = "<div class=\"MenuItem\" style='display: inline;' >" + CultureHelper.GetCustomString(m_eCulture, node.SelectSingleNode("Caption").InnerText, this) + "</div>";
                menuItem.Value = node.SelectSingleNode("Caption").InnerText.Trim().ToUpper();
                // The tooltip resource key is the raw caption with "ToolTip" appended.
                menuItem.ToolTip = CultureHelper.GetCustomString(m_eCulture, node.SelectSingleNode("Caption").InnerText + "ToolTip", this);
                menuItem.NavigateUrl = node.SelectSingleNode("LaunchPage").InnerText;
                // The whole incoming query string is appended, so each tab page gets the same
                // parameters as this page.
                menuItem.NavigateUrl = menuItem.NavigateUrl + "?" + Request["QUERY_STRING"];

                mnuUo.Items.Add(menuItem);
                menuItem = null;
            }
        }

        // With no tab definitions, the content area gets no src and no item is selected.
        if (mnuUo.Items.Count > 0)
        {
            ContentArea.Attributes.Add("src", mnuUo.Items[0].NavigateUrl);
            mnuUo.Items[0].Selected = true;
        }
        #endregion
    }
	

    /// <summary>
    /// Load  Operational Unit
    /// </summary>
    protected void LoadOperationalUnit(string pUoId)
    {
        Jalrevik.UoInterface.Engine rUo = new Jalrevik.UoInterface.Engine();
        JALREVIK.BPMSuite.Common.Entities.UserManagerOperationalUnit.OperationalUnits E = new OperationalUnits();
        // E[0] on the next line expects UoGetOne to return at least one unit.
        E = rUo.UoGetOne(pUoId);
        lblUoId.Text = "'" + E[0].UoId + "'";
		// Session.Add overwrites any earlier entry stored under "__EntitiesUo".
		Session.Add("__EntitiesUo", E);
    }
}
