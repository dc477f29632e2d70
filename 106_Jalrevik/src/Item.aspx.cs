/*
 * Adds or edits one item of a rights group, driven by query parameters read through
 * QueryStringHelper with the request GUID. When GroupItemAction is "itemnew" the id box is
 * editable; otherwise the page fills id, description and default flag from ItemId, ItemDescription
 * and ItemValue and locks the id. On OK it calls the tools engine to add or edit and writes an
 * audit entry. It then either redirects to StartRgt.aspx or injects a translated alert script into
 * a placeholder.
 */
using System;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Jalrevik.Common.WebControls;
using Jalrevik.ToolsInterface;
using JALREVIK.BPMSuite.Utils.Culture;
using Jalrevik.AuditInterface;


public partial class Tools_RightsMng_Item_Item : ObneDex
{
    #region Declarations
    private Jalrevik.ToolsInterface.Engine oEngine = new Jalrevik.ToolsInterface.Engine();
    #endregion 

    #region Variables
    /// <summary>
    /// Rebuilt in each handler that needs it, because a value set in Page_Load is gone by the click
    /// postback.
    /// </summary>
    private JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper objQueryString;
    private JALREVIK.BPMSuite.Utils.Culture.Cultures m_eCulture;

    /// <summary>
    /// Outcome of btnOk_Click: only "ok" redirects, and any other value, including the initial
    /// empty string, shows the alert.
    /// </summary>
    private string szResult="";
    private string strAlert;
    #endregion

    

    #region Events
    

    protected void Page_Init(object sender, EventArgs e)
    {
        // No session value, or any value other than exactly "Spanish", gives English.
        if (Session["Lng"] != null)
        {
            if (Session["Lng"].ToString() == "Spanish") { m_eCulture = Cultures.Spanish; }
            else { m_eCulture = Cultures.English; }
        }
        else { m_eCulture = Cultures.English; }
        CultureHelper.TranslatePage(m_eCulture, this);
        strAlert = CultureHelper.GetCustomString(m_eCulture, "strAlert", this);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        
        if (!IsPostBack)
        {
            objQueryString = new JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper(Request.QueryString, Request["GUID"]);
           
            // Only the exact string "itemnew" selects add mode; any other value, including none,
            // is treated as an edit.
            if (objQueryString.GetParam("GroupItemAction") == "itemnew")
            {
                txtItemId.Enabled = true;
                txtItemId.Focus();
            }else{
                objQueryString = new JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper(Request.QueryString, Request["GUID"]);
            
                txtItemId.Text = objQueryString.GetParam("ItemId").ToString();
                txtItemDes.Text = objQueryString.GetParam("ItemDescription").ToString();

                // The comparison ignores case, so "Default" or "DEFAULT" checks the box and any
                // other value clears it.
                if (objQueryString.GetParam("ItemValue").ToString().ToLower() == "default")
                {
                    chkDefault.Checked = true;
                }
                else
                {
                    chkDefault.Checked = false;
                }

                
                txtItemDes.Focus();
                // In edit mode the item key comes from the query string, so the id box is locked
                // and focus goes to the description.
                txtItemId.Enabled = false;
            }
        }
    }

    protected void btnOk_Click(object sender, EventArgs e)
    {
        objQueryString = new JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper(Request.QueryString, Request["GUID"]);
        Regex re = new Regex(@"^[A-Za-z]+$");
        if (objQueryString.GetParam("GroupItemAction") == "itemnew")
        {
            // A new item needs a letters-only id and a non-empty description. For example, "Read"
            // passes, while "Read1" or an empty id sets "bad".
            if (re.IsMatch(txtItemId.Text) && txtItemDes.Text != "")
            {
               // szResult takes the engine's return string, so the page redirects only if
               // RgtAddNewItem returns exactly "ok"; the default flag is sent as "True" or
               // "False".
               szResult= oEngine.RgtAddNewItem(objQueryString.GetParam("UsrId"), objQueryString.GetParam("GroupId"),
                    txtItemId.Text.Trim(), txtItemDes.Text.Trim(), chkDefault.Checked.ToString());

               // The audit entry is written after the add call, whatever the engine returned.
               Jalrevik.AuditInterface.Engine objAudit = new Jalrevik.AuditInterface.Engine(); objAudit.AddUsrAudit(objQueryString.GetParam("UId"), 7, 9, 38, null, null, null); // add audit
            }
            else{
                szResult="bad";
            }
           
        }
        else {
            // An empty description leaves szResult as "", which leads to the alert.
            if (txtItemDes.Text != "")
            {
                objQueryString = new JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper(Request.QueryString, Request["GUID"]);
                // Group and item ids come from the query string, not from the locked text box.
                oEngine.RgtEditItem(objQueryString.GetParam("UsrId"), objQueryString.GetParam("GroupId").ToString(),
                    objQueryString.GetParam("ItemId").ToString(), txtItemDes.Text.Trim(), chkDefault.Checked.ToString());


                // Set without checking any outcome from RgtEditItem.
                szResult="ok";
                // add audit
                Jalrevik.AuditInterface.Engine objAudit = new Jalrevik.AuditInterface.Engine(); objAudit.AddUsrAudit(objQueryString.GetParam("UId"), 7, 9, 40, null, null, null);
            }
        
        }


        #region eliminada tittulaciones
        if (szResult == "ok") // OK
        {
            Response.Redirect("../StartRgt.aspx?" + Request["QUERY_STRING"], false);
        }else{

            // A script element added to phCtl makes the browser show the translated strAlert text
            // followed by " !!" when the page renders.
            HtmlGenericControl oLit = new HtmlGenericControl("script");
            oLit.Attributes.Add("language", "javascript");
            oLit.Attributes.Add("type", "text/javascript");
            oLit.InnerHtml = "alert(\"" + CultureHelper.GetCustomString(m_eCulture, "strAlert", this) + " !!\");";
            phCtl.Controls.Add(oLit);
            oLit = null;

            // The id box is cleared after a failure.
            txtItemId.Text = "";
        
        }

        #endregion
    }

   

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Cancel returns to the start page with the same query string and saves nothing.
        Response.Redirect("../StartRgt.aspx?" + Request["QUERY_STRING"], false);
    }
    #endregion
}
