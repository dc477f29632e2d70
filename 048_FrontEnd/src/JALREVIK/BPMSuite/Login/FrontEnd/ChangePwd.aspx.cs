/*
 * Lets a user replace their password. On first load it reads the user id and current password from
 * a query string that QueryStringHelper decodes with the GUID parameter. It then checks that the
 * user holds the change right and sizes the new-password boxes from account settings. Accepting
 * re-checks the minimum length, validates the current password and calls UpdatePassword, then maps
 * its numeric reply to a localized message. After a success, the continue button redirects to the
 * original URL with a rebuilt encrypted query string that carries the new password. Every back-end
 * call goes through ComApplication.InvokeString, which returns strings.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Login.FrontEnd;
using JALREVIK.BPMSuite.Utils.Reflection;
using JALREVIK.BPMSuite.Login.Structs;

namespace JALREVIK.BPMSuite.Login.FrontEnd
{
    public partial class ChangePwd : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request; postbacks use what the controls keep from it.
            if (!IsPostBack)
            {
                QueryStringHelper qs = new QueryStringHelper(Request.QueryString, Request["GUID"]);
                txtUserID.Text = qs.GetParam("UId");
                txtCurrentPassword.Attributes.Add("value", qs.GetParam("UPwd"));
                // A readonly input is still posted back by the browser, unlike a disabled one, so
                // btnAcept_Click can read the current password from Text.
                txtCurrentPassword.Attributes.Add("readonly", "readonly");

                // When the right is missing, CheckRigth redirects to loginerror.aspx and ends the
                // request, so the lines below run only for permitted users.
                CheckRigth(txtUserID.Text);
                hidRedirUrl.Value = Request["OriginalUrl"];
                // This is the account's PwdLength; it is 0 when the reply is not numeric, and a
                // MaxLength of 0 puts no limit on the TextBox.
                int iPwdLen = ObtenerLargoPwd(txtUserID.Text);

                txtNewPassword.MaxLength = iPwdLen;
                txtConfirmNewPassword.MaxLength = iPwdLen;

                int iMinPwdLen = ObtenerLongitudMinimaPwd(txtUserID.Text);
                // The minimum is rendered as an attribute for client script; btnAcept_Click
                // repeats the check on the server.
                txtNewPassword.Attributes.Add("MinLength", iMinPwdLen.ToString());
                // The strMinLength resource is a format string whose {0} receives the minimum
                // length.
                CustomValidatorMin.ErrorMessage = string.Format(GetLocalResourceObject("strMinLength").ToString(), iMinPwdLen);

                txtNewPassword.Focus();
                // The three ClientIDs are passed unquoted; a false return from the handler cancels
                // the postback.
                btnAcept.OnClientClick = string.Format("javascript:return ValidateData({0}, {1}, {2})", txtCurrentPassword.ClientID, txtNewPassword.ClientID, txtConfirmNewPassword.ClientID);
            }
        }

        protected void btnAcept_Click(object sender, EventArgs e)
        {
            string szUsrId = txtUserID.Text;
            string szCurrPass = txtCurrentPassword.Text;
            string szPass = txtNewPassword.Text;

            // The minimum is read from the account again on every click, not taken from the page.
            int iMinPwdLen = ObtenerLongitudMinimaPwd(szUsrId);

            if (!ValidLenPass(szPass, iMinPwdLen))
            {
                FailureText.Text = string.Format(GetLocalResourceObject("strMinLength").ToString(), iMinPwdLen);
                txtNewPassword.Focus();
                return;
            }

            // SaveData is reached only when the current password validates; otherwise
            // zInvalidCurrentPassword is shown.
            if (ValidateCurrentPassword(szUsrId, szCurrPass))
            {
                int UpdateResult = SaveData(txtUserID.Text, szPass);

                // A reply of 0 means success, and 1 to 3 pick specific messages; -1 (a non-numeric
                // reply) and any other value fall to resultDefault.
                switch (UpdateResult)
                {
                    case 0:
                        // Save the new password for redirect (remove current password from query string)
                        hidPwd.Value = szPass;
                        // Show accept button for redirect.
                        btnAcept.Visible = false;
                        btnContinuar.Visible = true;
                        txtCurrentPassword.Enabled = false;
                        txtNewPassword.Enabled = false;
                        txtConfirmNewPassword.Enabled = false;
                        FailureText.Text = GetLocalResourceObject("resultSuccessFull").ToString(); // La clave del usuario fue cambiada con &eacute;xito.
                        break;
                    case 1:
                        FailureText.Text = GetLocalResourceObject("resultEqualPassword").ToString();
                        break;
                    case 2:
                        FailureText.Text = GetLocalResourceObject("resultOldPassword").ToString();
                        break;
                    case 3:
                        FailureText.Text = GetLocalResourceObject("resultExistUser").ToString();
                        break;
                    default:
                        FailureText.Text = GetLocalResourceObject("resultDefault").ToString();
                        break;
                }


                // On any failure the form stays editable and focus returns to the new password.
                if (UpdateResult != 0)
                {
                    txtNewPassword.Focus();
                    return;
                }
            }
            else
            {
                FailureText.Text = GetLocalResourceObject("zInvalidCurrentPassword").ToString();
                txtCurrentPassword.Focus();
            }
        }

        private bool ValidLenPass(string szPassword, int iMinLen)
        {
            // With a minimum of 8, "abc" (length 3) fails; a minimum of 0 accepts any length,
            // including empty.
            if (iMinLen == 0 || szPassword.Length >= iMinLen)
                return true;

            return false;
        }

        protected void btnContinuar_Click(object sender, EventArgs e)
        {
            // Get current Url.
            var currentContext = HttpContext.Current;
            // The base is scheme, authority and application path with exactly one trailing slash,
            // and hidRedirUrl is resolved against it; with application path "/Login", a relative
            // "x.aspx?..." becomes "/Login/x.aspx", while an absolute hidRedirUrl replaces the
            // base.
            var currentUrl = new Uri(new Uri(currentContext.Request.Url.Scheme + "://" + currentContext.Request.Url.Authority + currentContext.Request.ApplicationPath.TrimEnd('/') + "/"), hidRedirUrl.Value);

            // The original URL's query is decoded with its own GUID, so its existing parameters
            // are kept and UPwd is overwritten or added.
            QueryStringHelper qs = new QueryStringHelper(System.Web.HttpUtility.ParseQueryString(currentUrl.Query), System.Web.HttpUtility.ParseQueryString(currentUrl.Query)["GUID"]);

            // Redirect with query string (without actual password) to origin Url.
            qs.AddParam("UPwd", hidPwd.Value);

            // GUID and ToolId are appended unencrypted, matching how Page_Load hands
            // Request["GUID"] to QueryStringHelper to read the encrypted part.
            string szUrlRedirect = currentUrl.AbsolutePath + qs.GetEncryptedQueryString() + "&GUID=" + System.Web.HttpUtility.ParseQueryString(currentUrl.Query)["GUID"] +
                "&ToolId=" + System.Web.HttpUtility.ParseQueryString(currentUrl.Query)["ToolId"];

            Response.Redirect(szUrlRedirect);
        }

        private int SaveData(string pszUsrId, string pszPass)
        {
            int iResult;
            ComApplication objWebComp = new ComApplication("UsrInterface.Engine");
            object[] objArgPwd = { pszUsrId, pszPass, false };

            // A non-numeric reply becomes -1 and ends in the default case of btnAcept_Click.
            if (!int.TryParse(objWebComp.InvokeString("UpdatePassword", objArgPwd), out iResult))
                iResult = -1;

            return iResult;
        }

        private int ObtenerLargoPwd(string pszUsrId)
        {
            ComApplication objWebComp = new ComApplication("UsrInterface.Account");
            string szOutVal;
            int iLen = 0;
            object[] objArgPwd = { pszUsrId, "PwdLength", "0" };

            szOutVal = objWebComp.InvokeString("AccountGetProperty", objArgPwd);
            // A failed parse leaves 0, which Page_Load applies as no maximum.
            int.TryParse(szOutVal, out iLen);

            return iLen;
        }

        private int ObtenerLongitudMinimaPwd(string pszUsrId)
        {
            ComApplication objWebComp = new ComApplication("UsrInterface.Account");
            string szOutVal;
            int iLen = 0;
            object[] objArgPwd = { pszUsrId, "PwdLengthMin", "0" };

            szOutVal = objWebComp.InvokeString("AccountGetProperty", objArgPwd);
            // A failed parse leaves 0, which ValidLenPass treats as no minimum.
            int.TryParse(szOutVal, out iLen);

            return iLen;
        }

        private void CheckRigth(string pszUsrId)
        {
            LoginError authErrorStruct = new LoginError();
            ComApplication objWebComp = new ComApplication("ProfRights.Engine");
            object[] objArgPwd = { pszUsrId, "USRSEC", "UsrPwd", "0" };

            // Only a reply of exactly "0" sends the user to the error page; any other reply,
            // including empty, lets the page load.
            if (objWebComp.InvokeString("RightsGetOneValueByUser", objArgPwd) == "0")
            {
                authErrorStruct = new LoginError();
                // The AuthError resource must hold at least three '|'-separated parts: message,
                // type and description, in that order.
                authErrorStruct.Message = GetLocalResourceObject("AuthError").ToString().Split('|')[0];
                authErrorStruct.Type = GetLocalResourceObject("AuthError").ToString().Split('|')[1];
                authErrorStruct.Description = GetLocalResourceObject("AuthError").ToString().Split('|')[2];
                // loginerror.aspx reads this session entry and then removes it.
                Session["LoginError"] = authErrorStruct;
                Response.Redirect("loginerror.aspx?ToolId=" + Request["ToolId"]);
            }
        }

        private bool ValidateCurrentPassword(string pszUsrId, string pszCurrPass)
        {
            bool bRes = false;
            ComApplication objWebComp = new ComApplication("UsrInterface.Engine");
            object[] objArgPwd = { pszUsrId, pszCurrPass };

            // An empty or whitespace reply means the password is valid; any other text counts as a
            // failure.
            if (objWebComp.InvokeString("ValidateCurrentPassword", objArgPwd).Trim() == string.Empty)
                bRes = true;

            return bRes;
        }
    }
}
