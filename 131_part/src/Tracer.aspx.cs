/*
 * Checks a session token taken from the request's GUID value and, when the check fails, redirects
 * to the application's SiteLocation. It then offers a drop-down of attributes for the FncId query
 * parameter and builds one filter text box whose limits and client-side handlers depend on the
 * chosen attribute's Type. Applying the filter wraps the box's text in a one-entry Filters XML
 * document and points the ifInbox frame at ActivityInbox.asp with that XML and rewritten query
 * parameters. Page_Load sets m_qsHpr, which the other handlers use, so it has to run before them.
 */
using System;
using System.Web;
using System.Xml;
using System.Net;
using System.Net.Sockets;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;

using System.Xml.XPath;
using System.Xml.Xsl;

using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Utils.Sessions;

using Jalrevik.DigitalGate.CnnManager.Structs;
using Jalrevik.DigitalGate.CnnManager.Business;

public class _Default : System.Web.UI.Page
{
    /// <summary>
    /// Built from Request.QueryString on every load; supplies FncId and produces the encrypted
    /// query string for the inbox URL.
    /// </summary>
    private QueryStringHelper m_qsHpr;
    private List<FncAttribute> m_lstFnc;

    protected HtmlForm form1;
    protected Panel pnlFilter;
    protected Button btnAplicarFiltro;
    protected DropDownList cbxSearch;
    protected HtmlTableCell tdFilter;
    protected GridView gridInstances;
    // HtmlGenericControl: Mono 6.8's System.Web has no HtmlIframe; the page uses only its Attributes.
    protected HtmlGenericControl ifInbox;

    private void PopulateCombo()
    {
        try
        {
            // The combo is bound only on the first request, so on postbacks its items come back
            // from view state rather than from this call.
            m_lstFnc = General.GetFncAttributes(int.Parse(m_qsHpr.GetParam("FncId")));

            cbxSearch.DataSource = m_lstFnc;
            cbxSearch.DataBind();
        }
        catch
        {
            throw;
        }
        finally
        {
            GC.Collect();
        }
    }

    protected override void OnPreInit(EventArgs e)
    {
        base.OnPreInit(e);

        // Each script is embedded as a resource in the assembly holding Common; checking the key
        // first keeps each include from being registered twice.
        if (!ClientScript.IsClientScriptIncludeRegistered("CollapsablePanels"))
            ClientScript.RegisterClientScriptInclude("CollapsablePanels", this.Page.ClientScript.GetWebResourceUrl(typeof(Jalrevik.Library.Common), "Jalrevik.Library.Scripts.CollapsablePanels.js"));

        if (!ClientScript.IsClientScriptIncludeRegistered("DateFunctions"))
            ClientScript.RegisterClientScriptInclude("DateFunctions", this.Page.ClientScript.GetWebResourceUrl(typeof(Jalrevik.Library.Common), "Jalrevik.Library.Scripts.DateFunctions.js"));

        if (!ClientScript.IsClientScriptIncludeRegistered("Web20"))
            ClientScript.RegisterClientScriptInclude("Web20", this.Page.ClientScript.GetWebResourceUrl(typeof(Jalrevik.Library.Common), "Jalrevik.Library.Scripts.Web20.js"));
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        string sMachineName = Socket.OSSupportsIPv6 ? IPAddress.IPv6Loopback.ToString() : IPAddress.Loopback.ToString();

        string sTokenGUID;
        SessionManager sTokenManager = new SessionManager(sMachineName);

        // A missing GUID becomes an empty string; when CheckToken rejects it, Redirect with true
        // ends the request at once.
        sTokenGUID = (Request["GUID"] != null) ? Request["GUID"] : string.Empty;
        if (!sTokenManager.CheckToken(sTokenGUID))
            Response.Redirect(Application["SiteLocation"].ToString(), true);

        m_qsHpr = new QueryStringHelper(Request.QueryString);

        if (!IsPostBack)
        {
            PopulateCombo();
        }

        // Runs on every load so the dynamic text box exists again with the same ID, which lets the
        // posted text be restored before btnAplicarFiltro_Click reads it.
        cbxSearch_SelectedIndexChanged(null, null);

        // Clears any earlier frame address, so the frame gets a URL only in a request where the
        // apply button set one.
        if (ifInbox.Attributes["src"] != null)
            ifInbox.Attributes["src"] = string.Empty;
    }

    protected void cbxSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        tdFilter.Controls.Clear();
        TextBox txtUpd;

        // Fetches the list again and indexes it by SelectedIndex, which relies on the same order
        // as the bound list; an empty list gives index -1 and throws.
        FncAttribute attribute = General.GetFncAttributes(int.Parse(m_qsHpr.GetParam("FncId")))[cbxSearch.SelectedIndex];

        txtUpd = new TextBox();
        txtUpd.ID = "ctlFilter";
        txtUpd.SkinID = "Filter";
        txtUpd.CausesValidation = false;
        txtUpd.Attributes.Add("onfocus", "this.select();");
        txtUpd.Attributes.Add("onkeypress", "return PerformClick('" + btnAplicarFiltro.ClientID + "', event);");

        // Types other than NUM, STR and DATE keep the default box, with no MaxLength and only the
        // PerformClick key handler.
        switch (attribute.Type)
        {
            case "NUM":
                txtUpd.MaxLength = attribute.Length;
                // Replaces the PerformClick handler set above, so number boxes filter keystrokes
                // before triggering the button.
                txtUpd.Attributes["onkeypress"] = "return ValidateInputAndClick('" + btnAplicarFiltro.ClientID + "', false, event, 'Only Numbers');";
                break;

            case "STR":
                txtUpd.MaxLength = attribute.Length;
                break;

            case "DATE":
                txtUpd.MaxLength = 10;
                txtUpd.Attributes.Add("onkeyup", "validDate(this);");
                txtUpd.Attributes.Add("onblur", "validDate(this);");
                break;
        }

        tdFilter.Controls.Add(txtUpd);
        tdFilter.Controls[0].Focus();
    }

    protected void btnAplicarFiltro_Click(object sender, EventArgs e)
    {
        string sLocation;

        // Assumes index 0 holds the TextBox added by cbxSearch_SelectedIndexChanged; any other
        // control there fails the cast.
        Control Ctrl = tdFilter.Controls[0];
        string sValue = ((TextBox)Ctrl).Text;

        XmlDocument XmlFilter = new XmlDocument();
        XmlFilter.AppendChild(XmlFilter.CreateElement("Filters"));
        XmlFilter.SelectSingleNode("/Filters").AppendChild(XmlFilter.CreateElement("Filter"));
        // "//Filter" finds the only Filter element, so each child is added to the same node.
        XmlFilter.SelectSingleNode("//Filter").AppendChild(XmlFilter.CreateElement("FilterId")).InnerText = "0";
        XmlFilter.SelectSingleNode("//Filter").AppendChild(XmlFilter.CreateElement("AtrId")).InnerText = cbxSearch.SelectedValue;
        XmlFilter.SelectSingleNode("//Filter").AppendChild(XmlFilter.CreateElement("AtrValue")).InnerText = sValue;
        XmlFilter.SelectSingleNode("//Filter").AppendChild(XmlFilter.CreateElement("EvalType")).InnerText = "=";
        XmlFilter.SelectSingleNode("//Filter").AppendChild(XmlFilter.CreateElement("AtrConvert")).InnerText = "";

        m_qsHpr.DeleteParam("ActId");
        m_qsHpr.AddParam("ActId", "0");
        m_qsHpr.AddParam("ShowFilter", "7");
        // The InboxFilter, GUID and ToolId parts start with "&", so this relies on
        // GetEncryptedQueryString returning an already opened query string.
        sLocation = Application["SiteLocation"].ToString() + "DigitalGate/BusinessProcess/ActivityInbox.asp" + m_qsHpr.GetEncryptedQueryString();
        sLocation += "&InboxFilter=" + Server.UrlEncode(XmlFilter.InnerXml);

        // Both branches add the parameter, so GUID appears in the URL even when its value is
        // empty; ToolId below works the same way.
        if (string.IsNullOrEmpty(Request["GUID"]))
            sLocation += "&GUID=" + string.Empty;
        else
            sLocation += "&GUID=" + Request["GUID"];

        if (string.IsNullOrEmpty(Request["ToolId"]))
            sLocation += "&ToolId=" + string.Empty;
        else
            sLocation += "&ToolId=" + Request["ToolId"];

        ifInbox.Attributes.Add("src", sLocation);
    }
}
