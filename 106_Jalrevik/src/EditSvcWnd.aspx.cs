/*
 * Builds the tabbed editor for one service window. Page_Init picks Spanish or English from
 * Session["Lng"] and translates the page on first load. Page_Load reads the SvcWndId query
 * parameter, fetches that service window through the SrvWndInterface engine and stores the dataset
 * in Session["_SvcWnd"], where the tab pages read it. It then turns each child of the user tab
 * definition XML into a menu item and opens the first tab's page in the content area.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using Jalrevik.Common.WebControls;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;

public class EditSvcWnd : ObneDex
{
    protected HtmlGenericControl spanServices;
    protected Panel pnlActions;
    protected HtmlTable tblOrgTabs;
    protected HtmlGenericControl spanaction;
    protected Menu mnuSvcWnd;
    protected Panel pnlEdit;
    protected HtmlGenericControl ContentArea;
    private Cultures m_eCulture;
    /// <summary>
    /// Only the exact session value "Spanish" selects Spanish; a missing value or any other text,
    /// such as "spanish", falls back to English.
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
        if (Session["Lng"] != null)
        {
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
        if (!Page.IsPostBack)
        {
            CultureHelper.TranslatePage(m_eCulture, Page);
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        System.Xml.XmlNode LoadTabsNode;
        Jalrevik.UsrSettings.ServiceWindow objTabsSession = new Jalrevik.UsrSettings.ServiceWindow();
        QueryStringHelper QS;
        // The tab definition XML supplies one child node per tab; when it is null, no menu items
        // are built.
        LoadTabsNode = objTabsSession.UsrTabsGetDefinition();
        QS = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        // Obtenemos los datos del Svc Edit.
        JALREVIK.BPMSuite.Common.Entities.UserManagerSvcWnd.NewDataSet NewDS;
        NewDS = new JALREVIK.BPMSuite.Common.Entities.UserManagerSvcWnd.NewDataSet();
        Jalrevik.SrvWndInterface.Engine oEngine;
        oEngine = new Jalrevik.SrvWndInterface.Engine();
        // Int32.Parse throws when SvcWndId is missing or not numeric, and NewDS[0] below needs the
        // lookup to return at least one row.
        NewDS = oEngine.SrvWndGetOne(Int32.Parse(QS.GetParam("SvcWndId")));

        // The edit pages cast Session["_SvcWnd"] back to this dataset type, so they fail unless
        // this page has stored it first.
        Session["_SvcWnd"] = NewDS;
        QS.AddParam("SvcWndIdValue", NewDS[0].SvcWndId.ToString());
        QS.AddParam("SvcWndDescriptionValue", NewDS[0].SvcWndDescription.ToString());
        QS.AddParam("SvcWndTypeValue", NewDS[0].SvcWndType.ToString());

        // Agregamos los items del tab de base.
        if ((LoadTabsNode != null))
        {
            foreach (XmlNode xmlChildNode in LoadTabsNode.ChildNodes)
            {
                MenuItem mniTabLinkItem = new MenuItem();
                // The shown caption is localized through CultureHelper, while the item Value keeps
                // the raw caption, trimmed and upper-cased, so " General " becomes "GENERAL".
                mniTabLinkItem.Text = "<div class=\"MenuItem\" style='display: inline;' >" + CultureHelper.GetCustomString(m_eCulture, xmlChildNode.SelectSingleNode("Caption").InnerText, Page) + "</div>";
                mniTabLinkItem.Value = xmlChildNode.SelectSingleNode("Caption").InnerText.Trim().ToUpper();
                mniTabLinkItem.ToolTip = CultureHelper.GetCustomString(m_eCulture, xmlChildNode.SelectSingleNode("Title").InnerText, Page);
                mniTabLinkItem.NavigateUrl = xmlChildNode.SelectSingleNode("LaunchPage").InnerText;
                // Each tab link carries the current request's full query string, so every tab page
                // receives the same SvcWndId, GUID and UId parameters.
                mniTabLinkItem.NavigateUrl = mniTabLinkItem.NavigateUrl + "?" + Request["QUERY_STRING"];

                mnuSvcWnd.Items.Add(mniTabLinkItem);
                mniTabLinkItem = null;
            }
        }
        if (mnuSvcWnd.Items.Count > 0)
        {
            // The first tab's URL is set as the content area's src attribute and marked selected,
            // so a page opens without a click; with no tabs, nothing is set.
            ContentArea.Attributes.Add("src", mnuSvcWnd.Items[0].NavigateUrl);
            mnuSvcWnd.Items[0].Selected = true;
        }
    }
}
