/*
 * Sets a new password for the user named by "UsrId", and only for profiles that hold the "UsrPwd"
 * right. Page_Init checks that right, picks the culture, translates the page on the first request,
 * and localizes the alert and validator messages on every request. Page_Load caches the user in
 * ViewState on the first request, then derives the maximum and minimum password lengths from that
 * user's XML definition on every request. btnOk_Click validates and saves the password, writes an
 * audit entry, can clear the change-at-next-logon flag and redirect, and otherwise shows a browser
 * alert. Rejections are shown in lblCustomError.
 */
using Jalrevik.UsrInterface;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Xml;
using Jalrevik.Common.WebControls;

public partial class Users_User_Password_Change : ObneDex
{

    #region Miembros privados

    private Cultures m_eCulture = Cultures.English;
    /// <summary>
    /// Set in Page_Init on every request and placed inside the alert script after a successful
    /// update.
    /// </summary>
    string strAlert;

    #endregion 

    #region Eventos de utilidad

    protected void Page_Init(object sender, EventArgs e)
    {
        QueryStringHelper qshQuery = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
        Jalrevik.ProfRights.Engine objRights = new Jalrevik.ProfRights.Engine();

        // A result of "0", null or empty denies access. Redirect with true ends the response here.
        if (objRights.USR_RGT_RgtGetAccessByPrf(qshQuery.GetParam("PId"), "USRSEC", "UsrPwd") == "0" || String.IsNullOrEmpty(objRights.USR_RGT_RgtGetAccessByPrf(qshQuery.GetParam("PId"), "USRSEC", "UsrPwd")))
            Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);


        objRights = null;

        if (Session["Lng"] != null)
            if (Session["Lng"].ToString() == "Spanish")
                m_eCulture = Cultures.Spanish;
            else
                m_eCulture = Cultures.English;
        else
            m_eCulture = Cultures.English;



        if (!IsPostBack)
        {
            CultureHelper.TranslatePage(m_eCulture, this);
        }

        // These localized messages are set on every request, so they are in place before
        // validation and before the click handler runs.
        strAlert = CultureHelper.GetCustomString(m_eCulture, "strAlert", this);

        valEmpty.ErrorMessage = CultureHelper.GetCustomString(m_eCulture, "strEmptyPass", this);
        valEmptyConfirmPass.ErrorMessage = CultureHelper.GetCustomString(m_eCulture, "strEmptyConfirmPass", this);
        compVal.ErrorMessage = CultureHelper.GetCustomString(m_eCulture, "strCompPass", this);

    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Cancel sends the parent window to Users.aspx with this request's query string, escaped
        // for a JavaScript string literal.
        btnCancel.OnClientClick = "javascript:parent.validNavigation=true;window.parent.location='../../Users.aspx?" + System.Web.HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "'";

        // The label is hidden at the start of each request, and btnOk_Click shows it again only on
        // a rejection.
        lblCustomError.Visible = false;


        if (!IsPostBack)
        {
            QueryStringHelper qshQuery = new QueryStringHelper(Request.QueryString, Request["GUID"]);
            string strUsrId = qshQuery.GetParam("UsrId");
            

            if (!string.IsNullOrEmpty(strUsrId))
            {

                Jalrevik.UsrInterface.Engine objUsrEngine = new Engine();
                // Storing the user in ViewState lets later postbacks reuse it without loading it
                // again. If "UsrId" is empty, nothing is stored and the rest of the page stays
                // unset.
                ViewState["__EntitiesUser"] = objUsrEngine.UsrGetOneUser(strUsrId);
                

            }
        }

        if (ViewState["__EntitiesUser"] != null)
        {
            Users objUser = (Users)ViewState["__EntitiesUser"];

            // Only a value that bool.Parse reads as true hides Cancel. Text it cannot parse, such
            // as "yes", throws, the throw is swallowed, and Cancel stays visible.
            if (!string.IsNullOrEmpty(Request["ChangePwd"]))
            {
                try
                {
                    if (bool.Parse(Request["ChangePwd"]) == true)
                    {
                        btnCancel.Visible = false;
                    }
                }
                catch
                {
                }
            }

            XmlDocument xDoc = new XmlDocument();
            // The stored definition bytes are decoded as UTF-16 before the XML is parsed.
            xDoc.LoadXml(Encoding.Unicode.GetString(objUser[0].UsrDefinition));

            // A stored length of 0 falls back to 50. For example, PwdLength 12 gives a limit of
            // 12, and PwdLength 0 gives 50.
            txtPass.MaxLength = Int32.Parse(xDoc.SelectSingleNode("UsrDefinition/Account/PwdLength").InnerText);
            if (txtPass.MaxLength == 0)
                txtPass.MaxLength = 50;
            string minLength = "0";
            // PwdLengthMin is optional and defaults to "0". The value becomes a MinLength
            // attribute on the box and fills the {0} slot of the localized validator message.
            if (xDoc.SelectSingleNode("UsrDefinition/Account/PwdLengthMin") != null)
                minLength = xDoc.SelectSingleNode("UsrDefinition/Account/PwdLengthMin").InnerText;

            txtPass.Attributes.Add("MinLength", minLength);
            CustomValidatorMin.ErrorMessage = string.Format(CultureHelper.GetCustomString(m_eCulture, "strMinLength", this), minLength);

            txtPassConfirm.MaxLength = txtPass.MaxLength;
            txtUsrId.Text = objUser[0].UsrId;
            
        }
    }

    protected void btnOk_Click(object sender, EventArgs e)
    {
        try
        {
            String rtnMessage = String.Empty;
            if (ViewState["__EntitiesUser"] != null)
            {
                Users objUser = (Users)ViewState["__EntitiesUser"];
                Engine objUsrEngine = new Engine();

                // An empty result, or any result containing "2", goes on to the update. Any other
                // result, such as "1", skips to the error label as returned, with a "* " prefix.
                rtnMessage = objUsrEngine.UsrValidatePassword(objUser[0].UsrId, txtPass.Text);
                if ( rtnMessage == "" || rtnMessage.IndexOf("2") > -1)
                {
                  QueryStringHelper qshQuery = new QueryStringHelper(Request.QueryString, Request["GUID"]);
                  rtnMessage = objUsrEngine.UsrUpdatePassword(objUser, txtPass.Text, qshQuery.GetParam("UId"));
                  // "0" means the update succeeded. Any other code is shown as an error below.
                  if (rtnMessage == "0")
                  {
                      lblCustomError.Visible = false;
                      Jalrevik.AuditInterface.Engine eng = new Jalrevik.AuditInterface.Engine();
                      // Records the change with fixed numeric codes, the "UId" query value and the
                      // target user's id.
                      eng.AddUsrAudit(qshQuery.GetParam("UId"), 7, 1, 8, null, objUser[0].UsrId,null);
                      if (!string.IsNullOrEmpty(Request["ChangePwd"]))
                      {
                          try
                          {
                              // When ChangePwd is true, ChangeNextLogon is set to "0" in the
                              // definition, which is re-encoded as UTF-16, saved, and followed by
                              // a redirect to the start page. Text that does not parse skips this
                              // step without any error.
                              if (bool.Parse(Request["ChangePwd"]) == true)
                              {
                                  XmlDocument myXml;
                                  myXml = new XmlDocument();
                                  myXml.LoadXml(Encoding.Unicode.GetString(objUser[0].UsrDefinition));
                                  myXml.SelectSingleNode("UsrDefinition/Account/ChangeNextLogon").InnerText = "0";
                                  objUser[0].UsrDefinition = Encoding.Unicode.GetBytes(myXml.OuterXml);
                                  objUsrEngine.UsrUpdateDefinition(objUser);
                                  Response.Redirect("~/default.aspx");
                              }
                          }
                          catch
                          {
                          }
                      }
                    

                    // The success alert is added as a script element to phCtl, with the localized
                    // text inserted between double quotes.
                    HtmlGenericControl scriptBlock = new HtmlGenericControl("script");
                    scriptBlock.Attributes.Add("language", "javascript");
                    scriptBlock.Attributes.Add("type", "text/javascript");
                    scriptBlock.InnerHtml = @"alert(""" + strAlert + @""");";
                    phCtl.Controls.Add(scriptBlock);
                    scriptBlock = null;
                  }
                  else
                  {
                    // Only "1" and "2" are turned into English sentences. Any other code is shown
                    // exactly as returned.
                    switch (rtnMessage)
                    {
                      case "1":
                        rtnMessage = "The password can not be equal to the current password";
                        break;
                      case "2":
                        rtnMessage = "The password can not be equal to the old passwords";
                        break;
                    }
                    
                    lblCustomError.Text = "* " + rtnMessage;
                    lblCustomError.Visible = true;
                  }

                }
                else
                {
                  lblCustomError.Text = "* " + rtnMessage;
                  lblCustomError.Visible = true;
                }
            }
        }
        catch (Exception)
        {
            // Rethrows with the original stack trace, so no handling happens here.
            throw;
        }
    }

    #endregion
}
