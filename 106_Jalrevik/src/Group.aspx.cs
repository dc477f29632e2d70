/*
 * Adds a new rights group or edits the description of an existing one, depending on the
 * GroupItemAction query parameter. On first load, Page_Load either unlocks the id box or fills
 * both boxes from the query string. btnOk_Click rebuilds the query string and validates the input.
 * It then calls the tools engine and records an audit entry on success. Finally it redirects to
 * the rights start page or injects a script that shows the translated alert. Unlike the other
 * pages, this one translates on every request, including postbacks.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Jalrevik.ToolsInterface;
using System.Text.RegularExpressions;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.Common.WebControls;

public partial class Group : ObneDex
{
    private Cultures m_eCulture = new Cultures();
    private Jalrevik.ToolsInterface.Engine oEngine = new Jalrevik.ToolsInterface.Engine();
    private string strAlert;
    string szResult = "";
    /// <summary>
    /// Rebuilt in each handler because page fields do not carry over from one request to the next.
    /// </summary>
    private QueryStringHelper objQueryString;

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

        CultureHelper.TranslatePage(m_eCulture, this.Page);
        strAlert = CultureHelper.GetCustomString(m_eCulture, "strAlert", this.Page);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            objQueryString = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
            // "groupnew" means create mode with an editable id. Any other value means edit mode:
            // the id and description come from the query string, and the id box is locked.
            if (objQueryString.GetParam("GroupItemAction") == "groupnew")
            {
                txtGroupId.Enabled = true;
                txtGroupId.Focus();
            }
            else
            {
                objQueryString = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
                txtGroupId.Text = objQueryString.GetParam("GroupId").ToString();
                txtGroupDes.Text = objQueryString.GetParam("GroupDescription").ToString();
                txtGroupDes.Focus();
                txtGroupId.Enabled = false;
            }
        }

        // The cancel button navigates in the browser, and "return false" stops the postback. The
        // query string is escaped to fit inside the single-quoted JavaScript literal.
        btnCancel.OnClientClick = "javascript:window.location='../StartRgt.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false;";
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("../StartRgt.aspx?" + Request["QUERY_STRING"],false);
    }

    protected void btnOk_Click(object sender, EventArgs e)
    {
        objQueryString = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
        // The id must be one or more ASCII letters. "Admins" passes, while "Admins2", "My Group"
        // and "" fail. The check runs on the untrimmed text, so a trailing space also fails.
        Regex regras = new Regex("^[A-Za-z]+$");

        Jalrevik.AuditInterface.Engine oAuditInt = new Jalrevik.AuditInterface.Engine();
        
        if (objQueryString.GetParam("GroupItemAction") == "groupnew")
        {
            if (regras.IsMatch(txtGroupId.Text) && txtGroupDes.Text != "")
            {
                // Only an engine reply of exactly "ok" counts as success and writes the audit
                // entry. Any other reply reaches the alert branch.
                szResult = oEngine.RgtAddNewGroup(objQueryString.GetParam("UsrId"), txtGroupId.Text.Trim(), txtGroupDes.Text.Trim());
                if (szResult == "ok")
                    oAuditInt.AddUsrAudit(objQueryString.GetParam("UId"), 7, 9, 35, null, null, null);
            }
            else
            { szResult = "bad"; }
        }
        else
        {
            // With an empty description, szResult keeps its initial "" and the alert is shown.
            // Otherwise success is assumed once RgtEditGroup returns without throwing, since its
            // return value is not used.
            if (txtGroupDes.Text != "")
            {
                objQueryString = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
                oEngine.RgtEditGroup(objQueryString.GetParam("UsrId"), objQueryString.GetParam("GroupId").ToString(), txtGroupDes.Text.Trim());
                szResult = "ok";
                oAuditInt.AddUsrAudit(objQueryString.GetParam("UId"), 7, 9, 37, null, null, null);
            }
        }

        if (szResult.ToString() == "ok") 
        {
            Response.Redirect("../StartRgt.aspx?" + Request["QUERY_STRING"],false);
        }
        else
        {
            // The script element is added to the phCtl placeholder, so the alert runs when the
            // re-rendered page loads in the browser.
            HtmlGenericControl script = new HtmlGenericControl("script");
            script.Attributes.Add("language", "javascript");
            script.Attributes.Add("type", "text/javascript");
            script.InnerHtml = "alert(\"" + CultureHelper.GetCustomString(m_eCulture, "strAlert", this.Page) + " !!\");";
            this.phCtl.Controls.Add(script);
            script = null;

            txtGroupId.Text = "";
        }
    }
}
