/*
 * Lets a profile with the right to do so view and edit the account-policy settings stored in a
 * user's XML definition. Page_Init checks the "USRSEC"/"UsrAccount" right for the profile in the
 * query-string "PId". It then picks Spanish or English and translates the page and the validator
 * messages. On the first request, Page_Load loads the user named by "UsrId", caches the Users
 * object in ViewState under "__EntitiesUser" and fills the controls through MostrarValores.
 * btnOk_Click takes that cached object, rewrites the Account nodes from the controls, saves it,
 * writes an audit entry, and then re-caches and redisplays the object that the engine returned.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jalrevik.Common.WebControls;
using JALREVIK.BPMSuite.Utils.Culture;
using Jalrevik.UsrInterface;
using System.Xml;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using Jalrevik.ProfRights;
using Jalrevik.AuditInterface;

public class Account : ObneDex
{   
    
    #region Declaration
    // Culture Instance (Language Selected by the user)
    private Cultures m_eCulture;
    #endregion

    #region controls
    protected HtmlForm form1;
    protected ValidationSummary ValidationSummary1;
    protected Panel pnlFilter;
    protected HtmlGenericControl spanAdminCuentas;
    protected HtmlGenericControl spanUsrId;
    protected TextBox txtUsrId;
    protected HtmlGenericControl spanLock;
    protected CheckBox chkBloqueada;
    protected HtmlGenericControl spanNextLogin;
    protected CheckBox chkCambiar;
    protected HtmlGenericControl spanExpire;
    protected TextBox txtDiasExp;
    protected RangeValidator RangeValidatorDias;
    protected HtmlGenericControl spanIntentos;
    protected TextBox txtIntentos;
    protected RangeValidator RangeValidatorIntentos;
    protected HtmlGenericControl spanpwdLargoMin;
    protected TextBox txtLongitudPassMin;
    protected RangeValidator RangeValidatorLongMin;
    protected HtmlGenericControl spanpwdLargoMax;
    protected TextBox txtLongitudPassMax;
    protected RangeValidator RangeValidatorLongMax;
    protected CustomValidator CustomValidatorLongMax;
    protected Button btnOk;
    protected Button btnCancel;
    #endregion

    #region events       
    protected void Page_Init(object sender, EventArgs e)
    {
        QueryStringHelper objParams = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        Jalrevik.ProfRights.Engine objEngine = new Jalrevik.ProfRights.Engine();

        // A result of "0" or a null or empty string denies access. When the first call returns
        // "0", the || operator skips the second call.
        if (objEngine.USR_RGT_RgtGetAccessByPrf(objParams.GetParam("PId"), "USRSEC", "UsrAccount") == "0" || String.IsNullOrEmpty(objEngine.USR_RGT_RgtGetAccessByPrf(objParams.GetParam("PId"), "USRSEC", "UsrAccount")))
        {
            // Passing true ends the response here, so nothing after this runs for a denied
            // profile. The incoming query string goes along unchanged.
            Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);
        }
        objEngine = null;

        // Only the exact, case-sensitive value "Spanish" selects Spanish; any other value, or no
        // value, gives English.
        if (Session["Lng"] != null)
        {
            if (Session["Lng"].ToString() == "Spanish")
            {
                this.m_eCulture = Cultures.Spanish;
            }
            else
            {
                this.m_eCulture = Cultures.English;
            }
        }
        else
        {
            //Perform the English language by default
            this.m_eCulture = Cultures.English;
        }
        //Translate the ASPX page, It is a method wellcome CultureHelper class
        CultureHelper.TranslatePage(this.m_eCulture, this);
        RangeValidatorDias.ErrorMessage = CultureHelper.GetCustomString(this.m_eCulture, "strRangeValidator0", this);
        CustomValidatorLongMax.ErrorMessage = CultureHelper.GetCustomString(this.m_eCulture, "strCustomValidatorLongMax", this);
        RangeValidatorLongMin.ErrorMessage = CultureHelper.GetCustomString(this.m_eCulture, "strRangeValidatorLongMin", this);
        RangeValidatorLongMax.ErrorMessage = CultureHelper.GetCustomString(this.m_eCulture, "strRangeValidatorLongMax", this);
        // The attempts validator reuses the message already set on the days validator, so this
        // line has to stay after that assignment.
        RangeValidatorIntentos.ErrorMessage = RangeValidatorDias.ErrorMessage;
    }
    protected void Page_Load(object sender, EventArgs e)
    {        
        // Runs only on the first request. On a postback the controls keep their posted values and
        // the cached user stays in ViewState.
        if (!IsPostBack)
        {
            QueryStringHelper objParams = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
            String strUserId = objParams.GetParam("UsrId");
            
            // Without a UsrId nothing is cached, and btnOk_Click then does nothing.
            if (!String.IsNullOrEmpty(strUserId))
            {
                Jalrevik.UsrInterface.Engine objEngine = new Jalrevik.UsrInterface.Engine();
                Users objUser = objEngine.UsrGetOneUser(strUserId);

                // Keeping the object in ViewState lets btnOk_Click rebuild the definition on
                // postback without fetching it again. ViewState can only hold serializable
                // objects, so Users has to be serializable.
                ViewState["__EntitiesUser"] = objUser;
                MostrarValores(objUser);
            }
        }
    }
    /// <summary>
    /// Save the account settings of the user
    /// </summary>
    protected void btnOk_Click(object sender, EventArgs e)
    {           
        try
        {
            if (ViewState["__EntitiesUser"] != null)
            {
                Users objUsers = (Users)ViewState["__EntitiesUser"];
                XmlDocument xml = new XmlDocument();
                // The definition bytes are UTF-16 text (Encoding.Unicode). The same encoding must
                // be used when writing back further down.
                xml.LoadXml(System.Text.Encoding.Unicode.GetString(objUsers[0].UsrDefinition));

                // SelectSingleNode returns null for an absent node, so Locked, ChangeNextLogon,
                // DaysToExpire, InvalidsAttemps and PwdLength must already exist. Only
                // PwdLengthMin is created on demand.
                if (chkBloqueada.Checked)
                    xml.SelectSingleNode("UsrDefinition/Account/Locked").InnerText = "1";
                else
                    xml.SelectSingleNode("UsrDefinition/Account/Locked").InnerText = "0";

                if (chkCambiar.Checked)
                    xml.SelectSingleNode("UsrDefinition/Account/ChangeNextLogon").InnerText = "1";
                else
                    xml.SelectSingleNode("UsrDefinition/Account/ChangeNextLogon").InnerText = "0";

                // The box texts are written as typed; the page's range and custom validators are
                // what constrain them.
                xml.SelectSingleNode("UsrDefinition/Account/DaysToExpire").InnerText = txtDiasExp.Text;
                xml.SelectSingleNode("UsrDefinition/Account/InvalidsAttemps").InnerText = txtIntentos.Text;
                // The maximum-length box is stored in the PwdLength node, not in a node with a Max
                // name.
                xml.SelectSingleNode("UsrDefinition/Account/PwdLength").InnerText = txtLongitudPassMax.Text;
                
                // When the definition has no PwdLengthMin, an empty element is appended under
                // Account before its text is set.
                if (xml.SelectSingleNode("UsrDefinition/Account/PwdLengthMin") == null)
                {
                    xml.SelectSingleNode("UsrDefinition/Account").AppendChild(xml.CreateElement("PwdLengthMin"));
                }
                xml.SelectSingleNode("UsrDefinition/Account/PwdLengthMin").InnerText = txtLongitudPassMin.Text;
                
                objUsers[0].UsrDefinition = System.Text.Encoding.Unicode.GetBytes(xml.OuterXml);

                Jalrevik.UsrInterface.Engine objEngine = new Jalrevik.UsrInterface.Engine();
                // The returned collection replaces the local one, so the audit, the cache and the
                // display all use what the engine gave back.
                objUsers = objEngine.UsrUpdateDefinition(objUsers);

                QueryStringHelper objParams = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
                // The acting user comes from the query-string "UId"; the edited user's id goes in
                // a later argument.
                new Jalrevik.AuditInterface.Engine().AddUsrAudit(objParams.GetParam("UId"), (Int32)TypeError.Info, (Int32)TypeTool.User, (Int32)TypeActions.Update, null, objUsers[0].UsrId, null);


                ViewState["__EntitiesUser"] = objUsers;
                MostrarValores(objUsers);
                }
            }

        catch (Exception)
        {
            // On any failure the cached user is dropped and the exception is rethrown. Later
            // clicks then do nothing until a fresh, non-postback load caches the user again.
            ViewState.Remove("__EntitiesUser");
            throw;
        }    
    }
    #endregion        
    #region private methods
    /// <summary>
    /// Reads only the first user in the collection and also points the Cancel button at the users
    /// list.
    /// </summary>
    private void MostrarValores(Users objUser)
    {
        txtUsrId.Text = objUser[0].UsrId;
        // JavaScriptStringEncode escapes the query string so it can sit inside the single-quoted
        // script literal. The parent window is sent back to Users.aspx with the same query.
        btnCancel.OnClientClick = "javascript:parent.validNavigation=true;window.parent.location='../../Users.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "'";

        XmlDocument xml = new XmlDocument();
        xml.LoadXml(System.Text.Encoding.Unicode.GetString(objUser[0].UsrDefinition));

        // A value other than "1" or "0" leaves the checkbox in its current state.
        if (xml.SelectSingleNode("UsrDefinition/Account/Locked").InnerText == "1")
            chkBloqueada.Checked = true;
        else if (xml.SelectSingleNode("UsrDefinition/Account/Locked").InnerText == "0")
            chkBloqueada.Checked = false;

        if (xml.SelectSingleNode("UsrDefinition/Account/ChangeNextLogon").InnerText == "1")
            chkCambiar.Checked = true;
        else if (xml.SelectSingleNode("UsrDefinition/Account/ChangeNextLogon").InnerText == "0")
            chkCambiar.Checked = false;

        txtDiasExp.Text = xml.SelectSingleNode("UsrDefinition/Account/DaysToExpire").InnerText;
        txtIntentos.Text = xml.SelectSingleNode("UsrDefinition/Account/InvalidsAttemps").InnerText;
        txtLongitudPassMax.Text = xml.SelectSingleNode("UsrDefinition/Account/PwdLength").InnerText;
        // A definition without PwdLengthMin shows "0" and returns early, so the next line only
        // runs when the node exists.
        if (xml.SelectSingleNode("UsrDefinition/Account/PwdLengthMin") == null)
        {
            txtLongitudPassMin.Text = "0";
            return;
        }
        txtLongitudPassMin.Text = xml.SelectSingleNode("UsrDefinition/Account/PwdLengthMin").InnerText;
    }
   
#endregion
}
