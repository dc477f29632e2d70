/*
 * Shows the id, description and type of the service window held in Session["_SvcWnd"] as a
 * read-only summary. On first load, when the session entry exists, it fills the text boxes, adds
 * the type code as the list's only entry and picks a title image by type. OK and Cancel use the
 * same client script, which returns the parent window to ServicesWindows.aspx. If that script does
 * not run, the server handlers set a ViewState flag and re-run Page_Load, which then removes the
 * session entry and registers a script for the same navigation.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Jalrevik.Common.WebControls;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;

public class SvcWndDefinition : ObneDex
{
    protected HtmlHead Head1;
    protected HtmlForm form1;
    protected Panel pnlFilter;
    protected Image ImgSvcWnd;
    protected HtmlGenericControl SvcWndEditService;
    protected HtmlGenericControl SpanSvcWndId;
    protected TextBox txtSvcWndId;
    protected HtmlGenericControl SpanSvcWndDes;
    protected TextBox txtSvcWndDes;
    protected HtmlGenericControl SpanSvcWndType;
    protected DropDownList ddlType;
    protected Button btnOk;
    protected Button btnCancel;

    // String Formas:
    Cultures m_eCulture;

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

        JALREVIK.BPMSuite.Common.Entities.UserManagerSvcWnd.NewDataSet objEntity = new JALREVIK.BPMSuite.Common.Entities.UserManagerSvcWnd.NewDataSet();

        // The cast result can be null when the session entry is missing; only the first-load block
        // below checks for that.
        objEntity = (JALREVIK.BPMSuite.Common.Entities.UserManagerSvcWnd.NewDataSet)(Session["_SvcWnd"]);

        // On a postback the fields are not refilled and keep the values restored from view state.
        if (!Page.IsPostBack && objEntity != null)
        {
            // Default page load actions:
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
            txtSvcWndId.Text = objEntity[0].SvcWndId.ToString();
            txtSvcWndDes.Text = objEntity[0].SvcWndDescription.ToString();
            // The type code itself is added as the list's only item, so the list shows the current
            // type rather than offering a choice.
            ddlType.Items.Add(objEntity[0].SvcWndType.ToString());
        }

        btnCancel.OnClientClick = "javascript:parent.validNavigation=true;window.parent.location='../../ServicesWindows.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false;";
        // OK reuses the cancel script, so in the browser both buttons navigate the parent and
        // return false without posting back.
        btnOk.OnClientClick = btnCancel.OnClientClick;

        if (this.ViewState["ReturnParent"] != null && this.ViewState["ReturnParent"].ToString() == "S")
        {
            // Limpiamos Sesion
            Session.Remove("_SvcWnd");

            // Unlike the other edit pages, this return script keeps the current query string on
            // the ServicesWindows.aspx URL.
            string strScriptCode = "parent.validNavigation=true;window.parent.location='../../ServicesWindows.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "'";
            if (!Page.ClientScript.IsClientScriptBlockRegistered("returnParent"))
            {
                Page.ClientScript.RegisterClientScriptBlock(typeof(string), "returnParent", strScriptCode, true);
            }
        }
    }
    protected void btnOk_Click(object sender, EventArgs e) {
        // Both server handlers do the same thing: set the flag and re-run Page_Load so that the
        // session entry is cleared and the parent is sent back.
        this.ViewState["ReturnParent"] = "S";
        Page_Load(null,null);
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        this.ViewState["ReturnParent"] = "S";
        Page_Load(null, null);
    }
}
