/*
 * Builds the profile editor shell. It resolves the UI language from the session, loads the profile
 * named by the ProfId parameter into session state, and turns the tab definitions returned by
 * ProfilesConfig into menu items. Every tab link carries the current query string. The first tab
 * is loaded into ContentArea and marked selected, and pages opened in the tabs can read the
 * profile that LoadProfile stores under "__EntitiesProf".
 */
using System;
using System.Xml;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

// Jalrevik
using Jalrevik.UsrInterface;
using Jalrevik.UsrSettings;
using Jalrevik.ProfInterface;

using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfile;
using Jalrevik.Common.WebControls;
using JALREVIK.BPMSuite.Utils.DigitalGate;

public partial class Profiles_Profile_EditProf : ObneDex
{
    #region "Attributes"

    private JALREVIK.BPMSuite.Utils.Culture.Cultures m_eCulture;

    #endregion

    #region "Methods"

    /// <summary>
    /// culture
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
        // Only the exact session value "Spanish" selects Spanish; a missing value or any other
        // value falls back to English.
        if (Session["Lng"] != null)
        {
            if (Session["Lng"].ToString() == "Spanish")
                m_eCulture = Cultures.Spanish;
            else
                m_eCulture = Cultures.English;
        }
        else
            m_eCulture = Cultures.English;

        // Static text is translated on the first request only, not on postbacks.
        if ((!IsPostBack))
            CultureHelper.TranslatePage(m_eCulture, this);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        Jalrevik.UsrInterface.Engine objEngine = new Jalrevik.UsrInterface.Engine();
        ProfilesConfig objProfilesConfig = new ProfilesConfig();

        System.Xml.XmlNode objXmlNode;
        MenuItem objMenuItem;

        QueryStringHelper oQueryStringHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);

        // The profile is stored in the session before the menu is built, so it is already there
        // when the browser requests the first tab's page.
        if (!String.IsNullOrEmpty(oQueryStringHelper.GetParam("ProfId")))
            LoadProfile(oQueryStringHelper.GetParam("ProfId"));

        bool isOnlySipplit = objEngine.IsOnlyJalrevikBPMSuiteInstalled();
        
        //Carga referencia a la etiqueta
        objXmlNode = objProfilesConfig.ProfTabsGetDefinition();

        if (objXmlNode != null)
        {
            foreach (XmlNode oNode in objXmlNode.ChildNodes)
            {
                // Exactly one of the two user tabs is shown: PROFUSERS is skipped when
                // IsOnlyJalrevikBPMSuiteInstalled returns true, and PROFUSERSVERTICALS is skipped
                // otherwise. Each child node must contain Caption and LaunchPage elements.
                if (oNode.SelectSingleNode("Caption").InnerText.Trim().ToUpper() == "PROFUSERS" && isOnlySipplit)
                    continue;

                if (oNode.SelectSingleNode("Caption").InnerText.Trim().ToUpper() == "PROFUSERSVERTICALS" && !isOnlySipplit)
                    continue;

                objMenuItem = new MenuItem();
                objMenuItem.Text = "<div class=\"MenuItem\" style='display: inline;' >" + CultureHelper.GetCustomString(m_eCulture, oNode.SelectSingleNode("Caption").InnerText, this) + "</div>";
                objMenuItem.Value = oNode.SelectSingleNode("Caption").InnerText.Trim().ToUpper();
                // The tooltip is looked up under the caption followed by "ToolTip", so a caption X
                // needs a second resource key, XToolTip.
                objMenuItem.ToolTip = CultureHelper.GetCustomString(m_eCulture, oNode.SelectSingleNode("Caption").InnerText + "ToolTip", this);
                objMenuItem.NavigateUrl = oNode.SelectSingleNode("LaunchPage").InnerText;                
                // Appending this page's whole query string passes its parameters on unchanged to
                // the tab page.
                objMenuItem.NavigateUrl = objMenuItem.NavigateUrl + "?" + Request["QUERY_STRING"];
                mnuProf.Items.Add(objMenuItem);

                objMenuItem = null;
            }
        }

        //Seleciona la primera opcion del men&uacute;
        if (mnuProf.Items.Count > 0)
        {
            // With no tabs defined, ContentArea gets no src and no item is selected.
            ContentArea.Attributes.Add("src", mnuProf.Items[0].NavigateUrl);
            mnuProf.Items[0].Selected = true;
        }

        oQueryStringHelper = null;
        objXmlNode = null;
    }

    protected void LoadProfile(string pProfId)
    {
        Jalrevik.ProfInterface.Engine objProfileIF = new Jalrevik.ProfInterface.Engine();
        Profiles objProfiles = new Profiles();

        objProfiles = objProfileIF.GetOne(pProfId);

        // ProfDefinition reads this entry back, and any "ModeEdit" value left in the session is
        // dropped.
        Session.Add("__EntitiesProf", objProfiles);
        Session.Remove("ModeEdit");

        // Only the first entry returned by GetOne is shown, wrapped in single quotes.
        lblProfId.Text = "'" + objProfiles[0].ProfId + "'";

        objProfiles = null;
    }
    #endregion

}
