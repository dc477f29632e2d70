/*
 * Runs the dialog that creates a property group or edits an existing group's description, then
 * returns to StartProps. The GroupItemAction query parameter picks the mode. With "groupnew" the
 * id box is enabled and OK validates and adds the group; any other value shows the id read-only
 * and saves a new description. Each save goes through a Props and an Ext engine call, followed by
 * an audit record. On success the user is redirected; otherwise a localized alert script is added
 * to the page and the id box is cleared.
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
    public partial class NewGroup : ObneDex
    {
        #region Variables

        Jalrevik.ToolsInterface.Engine oEngine = new Jalrevik.ToolsInterface.Engine();

        /// <summary>
        /// Outcome of the OK click; only the string "ok" counts as success. It starts empty, so a
        /// path that saves nothing ends in the alert.
        /// </summary>
        string szResult = "";

        /// <summary>
        /// Rebuilt from the request in each handler that needs it, because page fields do not
        /// survive between requests.
        /// </summary>
        private QueryStringHelper objQueryString;
        Cultures m_eCulture;
        /// <summary>
        /// Localized alert text; Page_Init sets it only on the first request, so btnOk_Click
        /// fetches it again before showing it.
        /// </summary>
        private string strAlert;
        #endregion

        #region Events

        protected void Page_Init(Object sender, EventArgs e)
        {           
            // Only the exact session value "Spanish" selects Spanish; anything else, or no value,
            // gives English.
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

            if (!IsPostBack)
            {
                CultureHelper.TranslatePage(m_eCulture, Page);
                strAlert = CultureHelper.GetCustomString(m_eCulture, "strAlert", Page);
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("../StartProps.aspx?" + Request["QUERY_STRING"], false);
        }

        protected void btnOk_Click(object sender, EventArgs e)
        {
            int iAudTyp = 0;
            int iAudOp = 0;
            int iAudSubOp = 0;

            objQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);

            // Group ids must be one or more ASCII letters: "Sales" passes, while "Sales1", "my
            // group" or an empty box fail.
            Regex regex = new Regex(@"^[A-Za-z]+$");

            if (objQueryString.GetParam("GroupItemAction") == "groupnew")
            {
                if (regex.IsMatch(txtGroupId.Text) && txtGroupDes.Text != "")
                {
                    // Both stores are written, but the Props result is overwritten, so only the
                    // ExtAddNewGroup reply decides success and auditing.
                    szResult = oEngine.Props_AddNewGroup(objQueryString.GetParam("UsrGroupId"), "group", txtGroupId.Text.Trim(), txtGroupDes.Text.Trim());
                    szResult = oEngine.ExtAddNewGroup(objQueryString.GetParam("UsrGroupId"), txtGroupId.Text.Trim(), txtGroupDes.Text.Trim());

                    //AUDIT

                    if (szResult == "ok")
                    {
                        iAudTyp = 7;
                        iAudOp = 9;
                        iAudSubOp = 21;

                        Jalrevik.AuditInterface.Engine oAuditEngine = new Jalrevik.AuditInterface.Engine();
                        oAuditEngine.AddUsrAudit(objQueryString.GetParam("UId"), iAudTyp, iAudOp, iAudSubOp, null, null, null);
                    }
                }
                else
                {
                    szResult = "bad";
                }
            }
            else
            {
                // In edit mode only the description is required, and the group id comes from the
                // query string rather than from the disabled text box.
                if (txtGroupDes.Text != "")
                {
                    objQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);

                    oEngine.Props_EditNewGroup(objQueryString.GetParam("UsrGroupId"), "group", objQueryString.GetParam("GroupId").ToString(), txtGroupDes.Text.Trim());
                    oEngine.ExtEditGroup(objQueryString.GetParam("UsrGroupId"), objQueryString.GetParam("GroupId").ToString(), txtGroupDes.Text.Trim());
                    // Edit is treated as successful whatever the two engine calls return, so the
                    // audit below always runs once the description is present.
                    szResult = "ok";

                    //AUDIT

                    if (szResult == "ok")
                    {
                        iAudTyp = 7;
                        iAudOp = 9;
                        iAudSubOp = 24;

                        Jalrevik.AuditInterface.Engine oAuditEngine = new Jalrevik.AuditInterface.Engine();
                        oAuditEngine.AddUsrAudit(objQueryString.GetParam("UId"), iAudTyp, iAudOp, iAudSubOp, null, null, null);
                    }
                }
            }

            if (szResult.ToString() == "ok")
            {
                Response.Redirect("../StartProps.aspx?" + Request["QUERY_STRING"], false);
            }
            else
            {
                // Reloaded because on a postback Page_Init skipped setting it, and this new page
                // instance starts with the field empty.
                strAlert = CultureHelper.GetCustomString(m_eCulture, "strAlert", Page);
                HtmlGenericControl alert = new HtmlGenericControl("script");
                alert.Attributes.Add("language", "javascript");
                alert.Attributes.Add("type", "text/javascript");
                // The script goes into the phCtl placeholder so the alert pops up when the page
                // renders again.
                alert.InnerHtml =  "alert(\"" + strAlert + " !!\");";

                phCtl.Controls.Add(alert);
                
                alert = null;

                // Clearing the id makes the user retype it after a failed attempt.
                txtGroupId.Text = "";
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!(IsPostBack))
            {
                objQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);
              
                // Mode setup runs only on the first request; on postbacks the text boxes keep
                // their posted values.
                if (objQueryString.GetParam("GroupItemAction") == "groupnew")
                {
                    txtGroupId.Enabled = true;
                    txtGroupId.Focus();
                }
                else
                {
                    objQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);

                    txtGroupId.Text = objQueryString.GetParam("GroupId").ToString();
                    // A missing GroupDescription parameter leaves the description box empty.
                    if (objQueryString.GetParam("GroupDescription") != null)
                    {
                        txtGroupDes.Text = objQueryString.GetParam("GroupDescription").ToString();
                    }
                    else
                    {
                        txtGroupDes.Text = string.Empty;
                    }
                    txtGroupDes.Focus();
                    txtGroupId.Enabled = false;
                }
            }
            
            // Client-side cancel back to StartProps without a postback; the query string is
            // JavaScript-encoded for the script string.
            btnCancel.OnClientClick = "javascript:window.location='../StartProps.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false;";
        }
        #endregion
    }
}
