/*
 * Shows an organization's settings as tabs. Page_Load turns each child of the XML tab definition
 * from OrganizationsConfig into a menu item and loads the first item's page into ContentArea.
 * Page_Init chooses the language from the session and translates the controls on the first
 * request.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

using Jalrevik.Common.WebControls;
using Jalrevik.UsrSettings;
using JALREVIK.BPMSuite.Utils.Culture;

namespace Jalrevik.UsrManager.FrontEnd
{
    public partial class Organizations_Organization_EditOrg : ObneDex
    {
        #region Atributos de Clase
        private Cultures m_eCulture;
        #endregion

        #region Manejo de Eventos de Página

        protected void Page_Init(object sender, System.EventArgs e)
        {
            // Set culture
            if (Session["Lng"] != null)
            {
                // Only the exact value "Spanish" selects Spanish; any other or missing value gives
                // English.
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
            {
                m_eCulture = Cultures.English;
            }
            
            // Translate page
            if (!IsPostBack)
            { 
                CultureHelper.TranslatePage(m_eCulture, this);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {   
            XmlNode nodeOrgTabs;

            // Configurar pestañas
            OrganizationsConfig oOrganizationsConfig = new OrganizationsConfig();         
            nodeOrgTabs = oOrganizationsConfig.OrgTabsGetDefinition();            
            if (nodeOrgTabs != null)
            {
                // Each tab node needs Caption and LaunchPage children. Caption supplies the
                // display text key, the tooltip key (Caption followed by "ToolTip") and the item
                // value.
                foreach (XmlNode nodeTab in nodeOrgTabs.ChildNodes)
                {
                    MenuItem item = new MenuItem();
                    item.Text = "<div class=\"MenuItem\" style='display: inline;' >" +                     
                                CultureHelper.GetCustomString(m_eCulture, nodeTab.SelectSingleNode("Caption").InnerText, this) +
                                "</div>";
                    // The value is the caption trimmed and upper-cased, e.g. " OrgProperties "
                    // becomes "ORGPROPERTIES".
                    item.Value = nodeTab.SelectSingleNode("Caption").InnerText.Trim().ToUpper();
                    item.ToolTip = CultureHelper.GetCustomString(m_eCulture, nodeTab.SelectSingleNode("Caption").InnerText + "ToolTip", this);

                    item.NavigateUrl = nodeTab.SelectSingleNode("LaunchPage").InnerText;
                    if (item.Value == "ORGPROPERTIES")
                    {
                        // Only the ORGPROPERTIES tab gets the current query string appended, so
                        // its page receives the same parameters as this one.
                        item.NavigateUrl = item.NavigateUrl + "?" + Request["QUERY_STRING"];
                    }

                    this.mnuOrg.Items.Add(item);

                    item = null;
                }
            }

            // Cargar la primera pestaña
            if (mnuOrg.Items.Count > 0)
            {
                // The first tab's URL, including any appended query string, becomes the src of
                // ContentArea, and that item is marked selected. With no tabs nothing is loaded.
                ContentArea.Attributes.Add("src", mnuOrg.Items[0].NavigateUrl);
                mnuOrg.Items[0].Selected = true;
            }
        }
        #endregion
    }
}
