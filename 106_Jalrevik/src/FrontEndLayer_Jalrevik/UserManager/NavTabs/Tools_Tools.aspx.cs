/*
 * Builds a tab menu of user-manager tools from settings XML, after checking that the caller's
 * profile may open the Tools area. Page_Init runs first: it checks the right, redirects on denial,
 * and picks the culture that Page_Load then uses to translate each menu caption and tooltip.
 * Page_Load fills mnuSvcWnd from the definition nodes and loads the first tab's page into
 * ContentArea.
 */
using System;
using System.Xml;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Jalrevik.Common.WebControls;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;

namespace FrontEndLayer_Jalrevik.UserManager.NavTabs
{
	public partial class Tools_Tools : ObneDex
	{
		#region declarations
        protected JALREVIK.BPMSuite.Utils.Culture.Cultures m_eCulture;
		Jalrevik.ProfRights.Engine oEngineRights = new Jalrevik.ProfRights.Engine();
		#endregion

		#region EVENTOS
		protected void Page_Init(object sender, EventArgs e)
		{
			QueryStringHelper oGlobalParameters = new QueryStringHelper(Request.QueryString, Request["GUID"]);
			// Asks for the access value of profile PId on USR/Tools; "0" or an empty value means
			// denied, and redirecting with true ends the request, so nothing below runs.
			string strValue = oEngineRights.USR_RGT_RgtGetAccessByPrf(
			oGlobalParameters.GetParam("PId"),
			"USR",
			"Tools");
			if (strValue == "0" || String.IsNullOrEmpty(strValue))
			{
				Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);
            }
            oEngineRights = null;

            //Get Cultures
            if (Session["Lng"] != null)
            {
                // Only the exact session value "Spanish" selects Spanish; any other value, or no
                // value at all, falls back to English.
                if (Session["Lng"].ToString() == "Spanish")
                    m_eCulture = JALREVIK.BPMSuite.Utils.Culture.Cultures.Spanish;
                else
                    m_eCulture = JALREVIK.BPMSuite.Utils.Culture.Cultures.English;
            }
            else
                m_eCulture = JALREVIK.BPMSuite.Utils.Culture.Cultures.English;

            if (!Page.IsPostBack)
            {
                CultureHelper.TranslatePage(m_eCulture, Page);
            }
        }

		protected void Page_Load(object sender, EventArgs e)
		{
			Jalrevik.UsrSettings.Tools oSettings = new Jalrevik.UsrSettings.Tools();
			XmlNode strDefinitions = oSettings.UsrTabsGetDefinition();

			if (strDefinitions != null)
			{
				// The menu is rebuilt on every request, postbacks included. Each child must hold
				// Caption, Title and LaunchPage elements; e.g. LaunchPage "Tab.aspx" with query
				// string "PId=5" gives NavigateUrl "Tab.aspx?PId=5", so the current query string
				// is passed on to every tab.
				foreach (XmlNode node in strDefinitions.ChildNodes)
				{
					MenuItem item = new MenuItem();
                    item.Text = "<div class=\"MenuItem\" style='display: inline;' >" + CultureHelper.GetCustomString(m_eCulture, node.SelectSingleNode("Caption").InnerText.Trim(), Page)
                    + "</div>";
					item.Value = node.SelectSingleNode("Caption").InnerText.Trim().ToUpper();
                    item.ToolTip = CultureHelper.GetCustomString(m_eCulture, node.SelectSingleNode("Title").InnerText.Trim(), Page);
					item.NavigateUrl = node.SelectSingleNode("LaunchPage").InnerText + "?" + Request["QUERY_STRING"];

					mnuSvcWnd.Items.Add(item);
					item = null;
				}
			}

			if (mnuSvcWnd.Items.Count > 0)
			{
				ContentArea.Attributes.Add("src", mnuSvcWnd.Items[0].NavigateUrl);
				mnuSvcWnd.Items[0].Selected = true;
			}
		}
		#endregion
	}
}
