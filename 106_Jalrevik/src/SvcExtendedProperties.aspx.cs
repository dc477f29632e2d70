/*
 * Edits the AddQueryString flag in the definition XML of the service window held in
 * Session["_SvcWnd"]. Each request decodes that definition from UTF-16 bytes, shows the title
 * image for the window type and shows the window id. On first load the check box mirrors the flag.
 * OK writes "1" or "0" back, saves through the SrvWndInterface engine, records an audit entry,
 * refreshes the session and shows a localized alert. Cancel sets a ViewState flag and re-runs
 * Page_Load, which removes the session entry and registers a script that sends the parent window
 * back to ServicesWindows.aspx.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Xml.Linq;
using Jalrevik.Common.WebControls;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;

public class SvcExtendedProperties : ObneDex
{
    protected HtmlHead Head1;
    protected HtmlForm form1;
    protected Panel pnlFilter;
    protected Image ImgSvcWnd;
    protected HtmlGenericControl spanSvcWndExtProp;
    protected HtmlGenericControl spanSvcWndId;
    protected TextBox txtSvcId;
    protected HtmlGenericControl spanSvcWndQuery;
    protected CheckBox chkAddQs;
    protected Button btnOk;
    protected Button btnCancel;
    protected PlaceHolder phCtl;

    JALREVIK.BPMSuite.Common.Entities.UserManagerSvcWnd.NewDataSet objEntity = new JALREVIK.BPMSuite.Common.Entities.UserManagerSvcWnd.NewDataSet();
    XmlDocument strXML = new System.Xml.XmlDocument();
    // String Formas:
    Cultures m_eCulture;
    string strAlert;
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
            strAlert = CultureHelper.GetCustomString(m_eCulture, "strAlert", Page);
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // The dataset must have been placed in session by an earlier page; when it is missing, the
        // type switch below throws.
        objEntity = (JALREVIK.BPMSuite.Common.Entities.UserManagerSvcWnd.NewDataSet)(Session["_SvcWnd"]);
        switch (objEntity[0].SvcWndType.ToString())
        {
            case "ANL":
                ImgSvcWnd.ImageUrl = "~/Images/SvcWndAnlTitle.gif";
                break;
            case "SSR":
                ImgSvcWnd.ImageUrl = "~/Images/SvcWndSsrTitle.gif";
                break;
            case "RSS":
                ImgSvcWnd.ImageUrl = "~/Images/SvcWndRssTitle.gif";
                break;
            case "JOB":
                ImgSvcWnd.ImageUrl = "~/Images/SvcWndJobTitle.gif";
                break;
            case "BPR":
                ImgSvcWnd.ImageUrl = "~/Images/SvcWndBprTitle.gif";
                break;
            case "BAM":
                ImgSvcWnd.ImageUrl = "~/Images/SvcWndBamTitle.gif";
                break;
        }
        // The definition bytes are UTF-16 (Encoding.Unicode), the same encoding btnOk_Click uses
        // to write them back.
        strXML.LoadXml(Encoding.Unicode.GetString(objEntity[0].SvcWndDefinition));

        // Codigo para la variable txtId.
        txtSvcId.Text = strXML.SelectSingleNode("//SvcWndId").InnerText;

        // The check box is set from the XML only on first load, so a postback keeps the user's
        // choice for btnOk_Click; only the exact text "1" counts as checked.
        if (!Page.IsPostBack)
        {
            // Definicion si es const true/false.
            if (strXML.SelectSingleNode("//AddQueryString").InnerText == "1")
            {
                chkAddQs.Checked = true;
            }
            else
            {
                chkAddQs.Checked = false;
            }

            CultureHelper.TranslatePage(m_eCulture, Page);
            strAlert = CultureHelper.GetCustomString(m_eCulture, "strAlert", Page);
        }

        // Translation and strAlert are refreshed on every request, because Page_Init sets strAlert
        // only on first load and the OK handler needs it on a postback.
        CultureHelper.TranslatePage(m_eCulture, Page);
        strAlert = CultureHelper.GetCustomString(m_eCulture, "strAlert", Page);
        btnCancel.OnClientClick = "javascript:parent.validNavigation=true;window.parent.location='../../ServicesWindows.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false;";

        // True only during the second Page_Load pass that btnCancel_Click starts within the same
        // request.
        if (this.ViewState["ReturnParent"] != null && this.ViewState["ReturnParent"].ToString() == "S")
        {
            // Limpiamos Sesion
            Session.Remove("_SvcWnd");

            string strScriptCode = "parent.validNavigation=true;window.parent.location='../../ServicesWindows.aspx'";

            if (!Page.ClientScript.IsClientScriptBlockRegistered("returnParent"))
            {
                Page.ClientScript.RegisterClientScriptBlock(typeof(string), "returnParent", strScriptCode, true);
            }
        }
    }

    protected void btnOk_Click(object sender, EventArgs e)
    {
        try
        {
            // Actualiza el XML Con los valores de los hidden del formulario.
            Jalrevik.SrvWndInterface.Engine objEng;
            objEng = new Jalrevik.SrvWndInterface.Engine();
            // The XML is reparsed from the session entity so that only the AddQueryString node
            // differs in the bytes that are saved.
            strXML.LoadXml(Encoding.Unicode.GetString(objEntity[0].SvcWndDefinition));

            // Codigo par assignar QueryString
            if (chkAddQs.Checked)
            {
                strXML.SelectSingleNode("//AddQueryString").InnerText = "1";
            }
            else
            {
                strXML.SelectSingleNode("//AddQueryString").InnerText = "0";
            }

            // The whole dataset is written back with SrvWndModifyData, so the row's other columns
            // are sent as they are in session.
            objEntity[0].SvcWndDefinition = Encoding.Unicode.GetBytes(strXML.InnerXml);
            objEng.SrvWndModifyData(objEntity);

            // Guarda auditoria.
            QueryStringHelper QS = new QueryStringHelper(Request.QueryString, Request["GUID"]);
            Jalrevik.AuditInterface.Engine auditInt = new Jalrevik.AuditInterface.Engine();
            auditInt.AddUsrAudit(QS.GetParam("UId"), 7, 8, 20);

            // Carga nueva sesion.
            Session["_SvcWnd"] = objEntity;

            //Alert
            objEntity = null;
            strXML = null;
            // The alert script is placed in phCtl, so it runs in the browser after this postback's
            // page loads.
            HtmlGenericControl strScript = new HtmlGenericControl("script");

            strScript.Attributes.Add("language", "javascript");
            strScript.Attributes.Add("type", "text/javascript");
            strScript.InnerHtml = @"alert(""" + strAlert + @"!!"");";
            phCtl.Controls.Add(strScript);
            strScript = null;
        }
        catch (Exception)
        {
            // Any failure in the block, including the save or the audit call, is replaced by a new
            // exception with a fixed Spanish message, and the original exception is not attached
            // to it.
            throw new Exception("Los cambios realizados no han podido ser llavados a cabo.");
        }
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Calling Page_Load again after setting the flag makes the same request clear the session
        // and register the return script.
        this.ViewState["ReturnParent"] = "S";
        Page_Load(null, null);
    }
    
}
