/*
 * Runs the dialog that adds an item to a property group or edits an existing item's description
 * and value, then returns to StartProps. GroupItemAction "itemnew" selects add mode. Any other
 * value loads the item's id, description and value from the query string and locks the id. The OK
 * handler validates input, writes through both the Props and Ext engine calls, records an audit
 * entry and redirects, or shows a localized alert on failure. In both modes the parent group comes
 * from the GroupId query parameter.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Utils.Culture;

using Jalrevik.ToolsInterface;
using Jalrevik.Common.WebControls;

namespace Jalrevik.UsrManager.FrontEnd
{
    public partial class NewItem : ObneDex
    {
        #region Variables

        Jalrevik.ToolsInterface.Engine oEngine = new Jalrevik.ToolsInterface.Engine();

        /// <summary>
        /// Outcome of the OK click; only "ok" leads to the redirect, and the empty start value
        /// means a path that saves nothing shows the alert.
        /// </summary>
        string szResult = "";

        /// <summary>
        /// Rebuilt from the request wherever needed, because page fields do not survive between
        /// requests.
        /// </summary>
        private QueryStringHelper objQueryString;

        Cultures m_eCulture;
        private string strAlert;
        #endregion

        #region Events

        protected void Page_Init(Object sender, EventArgs e)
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

            // Unlike the group dialog, translation and the alert text run on every request,
            // postbacks included.
            CultureHelper.TranslatePage(m_eCulture, Page);
            strAlert = CultureHelper.GetCustomString(m_eCulture, "strAlert", Page);

        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Mode setup runs only on the first request so posted text box values are not
            // overwritten.
            if (!(IsPostBack))
            {
                objQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);

           
                if (objQueryString.GetParam("GroupItemAction") == "itemnew")
                {
                    txtItemId.Enabled = true;
                    txtItemId.Focus();
                }
                else
                {
                    objQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);

                    // ToString is called on ItemId and ItemDescription, so both must be present in
                    // edit mode; ItemValue may be absent, which leaves the value box empty.
                    txtItemId.Text = objQueryString.GetParam("ItemId").ToString();
                    txtItemDes.Text = objQueryString.GetParam("ItemDescription").ToString();

                    if (objQueryString.GetParam("ItemValue") != null)
                    {
                        txtItemValue.Text = objQueryString.GetParam("ItemValue").ToString();
                    }
                    else
                    {
                        txtItemValue.Text = "";
                    }

                    txtItemDes.Focus();

                    txtItemId.Enabled = false;
                }
            }

            // Client-side cancel back to StartProps without a postback; the query string is
            // JavaScript-encoded for the script string.
            btnCancel.OnClientClick = "javascript:window.location='../StartProps.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false;";

        }
        #endregion

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Server-side return that keeps the query string; false keeps the request from being
            // ended by Redirect.
            Response.Redirect("../StartProps.aspx?" + Request["QUERY_STRING"], false);
        }

        protected void btnOk_Click(object sender, EventArgs e)
        {
            int iAudTyp = 0;
            int iAudOp = 0;
            int iAudSubOp = 0;

            objQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);

            // Item ids must be letters only, so "Color" passes and "Color2" fails; description and
            // value must also be non-empty.
            Regex regex = new Regex(@"^[A-Za-z]+$");

            if (objQueryString.GetParam("GroupItemAction") == "itemnew")
            {
                if (regex.IsMatch(txtItemId.Text) && txtItemDes.Text != "" && txtItemValue.Text != "")
                {
                    // The Props result is overwritten, so only the ExtAddNewItem reply decides
                    // whether the user is redirected.
                    szResult = oEngine.Props_AddNewItem(objQueryString.GetParam("UsrGroupId"), "item", objQueryString.GetParam("GroupId"), txtItemId.Text.Trim(), txtItemDes.Text.Trim(), txtItemValue.Text.Trim());
                    szResult = oEngine.ExtAddNewItem(objQueryString.GetParam("UsrGroupId"), objQueryString.GetParam("GroupId"), txtItemId.Text.Trim(), txtItemDes.Text.Trim(), txtItemValue.Text.Trim());

                    // In add mode the audit is written whatever ExtAddNewItem returns, unlike the
                    // group dialog, which checks for "ok" first.
                    iAudTyp = 7;
                    iAudOp = 9;
                    iAudSubOp = 26;
                    Jalrevik.AuditInterface.Engine oAuditEngine = new Jalrevik.AuditInterface.Engine();
                    oAuditEngine.AddUsrAudit(objQueryString.GetParam("UId"), iAudTyp, iAudOp, iAudSubOp, null, null, null);
                }
                else
                {
                    szResult = "bad";
                }
            }
            else
            {
                // In edit mode the id is not validated, because it comes from the query string and
                // the text box is disabled.
                if (txtItemDes.Text != "" && txtItemValue.Text != "")
                {
                    objQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);

                    // GroupId and ItemId come from the query string; only description and value
                    // come from the form.
                    oEngine.Props_EditNewItem(objQueryString.GetParam("UsrGroupId"), "item", objQueryString.GetParam("GroupId").ToString(), objQueryString.GetParam("ItemId").ToString(), txtItemDes.Text.Trim(), txtItemValue.Text.Trim());
                    oEngine.ExtEditItem(objQueryString.GetParam("UsrGroupId"), objQueryString.GetParam("GroupId"), objQueryString.GetParam("ItemId"), txtItemDes.Text.Trim(), txtItemValue.Text.Trim());
                    // Edit is treated as successful whatever the engine calls return.
                    szResult = "ok";


                    iAudTyp = 7;
                    iAudOp = 9;
                    iAudSubOp = 28;
                    Jalrevik.AuditInterface.Engine oAuditEngine = new Jalrevik.AuditInterface.Engine();
                    oAuditEngine.AddUsrAudit(objQueryString.GetParam("UId"), iAudTyp, iAudOp, iAudSubOp, null, null, null);
                }
            }


            // Any other result leads to the alert: "bad" from validation, an empty string from a
            // failed edit check, or any other engine reply.
            if (szResult == "ok")
            {
                Response.Redirect("../StartProps.aspx?" + Request["QUERY_STRING"], false);
            }
            else
            {

                HtmlGenericControl alert = new HtmlGenericControl("script");
                alert.Attributes.Add("language", "javascript");
                alert.Attributes.Add("type", "text/javascript");
                // Alert text is read directly from the culture resources here rather than from
                // strAlert.
                alert.InnerHtml =  "alert(\"" + CultureHelper.GetCustomString(m_eCulture, "strAlert", Page) + " !!\");";

                phCtl.Controls.Add(alert);
                
                alert = null;

                // Clearing the id makes the user retype it after a failed attempt.
                txtItemId.Text = "";
            }
        }


    }
}
