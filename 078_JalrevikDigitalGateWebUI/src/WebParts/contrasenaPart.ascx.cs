/*
 * Lets a signed-in user change their password. Page_Load takes the Query object from session and,
 * when there is one, asks the PDGS service for the user's definition and for the USRSEC/UsrPwd
 * profile right. A request with no session Query, or without that right, is sent to the
 * access-denied page. The user definition XML supplies the password length limits, which size the
 * text boxes and feed the server-side minimum check. On Accept, btnAcept_Click checks that
 * minimum, verifies the current password through the service and then requests the change. Success
 * updates the session Query and redirects to the default page; failure throws a DGException with a
 * localized reason.
 */
using System;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;

using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.DigitalGate.Web.UI.Util;

namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public partial class contrasenaPart : Jalrevik.DigitalGate.Web.UI.WebParts.Base.webPartBase
    {
        #region -->Attributes

        /// <summary>
        /// Session Query for the signed-in user; null when the session has none, which keeps the
        /// page hidden.
        /// </summary>
        private Query m_oQuery;
        /// <summary>
        /// Set only by GetUserDefinitionAndRights from the profile right. It stays false when that
        /// method does not run, so Page_Load then redirects.
        /// </summary>
        private Boolean m_bShowPage;
        /// <summary>
        /// Maximum password length from PwdLength in the user definition; 0 when the node is
        /// absent, which an ASP.NET TextBox treats as no limit.
        /// </summary>
        private int m_iMaxLength;
        /// <summary>
        /// Minimum password length parsed from PwdLengthMin; 0 turns off the server-side check in
        /// ValidateCurrentPasswordMinLength.
        /// </summary>
        private int m_iMinLength;
        /// <summary>
        /// Localized minimum-length message with the minimum filled in; btnAcept_Click shows it
        /// when the length check fails.
        /// </summary>
        private String m_ValidatorMin_ErrorMessage;

        #endregion

        #region -->Properties

        public string ValidatorMin_ErrorMessage
        {
            get
            {
                return m_ValidatorMin_ErrorMessage;
            }
            set
            {
                m_ValidatorMin_ErrorMessage = value;
            }
        }
        #endregion

        #region -->Events

        protected void Page_Load(object sender, EventArgs e)
        {
            m_oQuery = new Query();

            m_oQuery = Session["Query"] as Query;
            // Reset before the service lookup, so a missing PwdLength node leaves both
            // new-password boxes unlimited.
            m_iMaxLength = 0;
            if (m_oQuery != null)
            {
                // Runs on every request, postbacks included, so m_bShowPage, m_iMinLength and the
                // error message are rebuilt before btnAcept_Click runs.
                GetUserDefinitionAndRights();
            }
            if (!m_bShowPage)
            {
                // Response.Redirect ends the response here, so the rest of the setup runs only for
                // permitted users. The incoming query string is passed on to the denied page.
                Response.Redirect("cntAccessDenied.aspx?" + Request["QUERY_STRING"]);
            }

            if (m_oQuery != null)
            {
                this.txtUserID.Text = m_oQuery.UserID;
            }

            // Both boxes get the same limit, so the confirmation cannot accept more characters
            // than the new password.
            this.txtNewPassword.MaxLength = m_iMaxLength;
            this.txtConfirmNewPassword.MaxLength = m_iMaxLength;

            this.txtCurrentPassword.Focus();
            HeaderText = GetLocalResourceObject("zHeaderText").ToString();

            // Create the call to the javascript function that validates the data
            btnAcept.OnClientClick = "javascript:return ValidateData("
                + this.txtCurrentPassword.ClientID + ", "
                + this.txtNewPassword.ClientID + ", "
                + this.txtConfirmNewPassword.ClientID + ")";

        }

        /// <summary>
        /// Get the rights and definition for the user and the profile
        /// </summary>
        protected void GetUserDefinitionAndRights()
        {
            // local variables
            TalraNor.PDGSClient oPDGSClient;
            TalraNor.InvokeSimpleRequest oInvokeSimpleRequestUser;
            TalraNor.InvokeSimpleRequest oInvokeSimpleRequestRight;
            TalraNor.InvokeResponse oInvokeResponseUser;
            TalraNor.InvokeResponse oInvokeResponseRight;
            JALREVIK.BPMSuite.Common.Entities.UserManagerUser.Users oUsers;
            XmlDocument xmlUser = null;
            // Default minimum when the definition has no PwdLengthMin; it parses to 0, which
            // disables the server-side check.
            string szMinValue = "0";

            // Request for the user definition
            oInvokeSimpleRequestUser = new TalraNor.InvokeSimpleRequest();
            oInvokeSimpleRequestUser.MethodName = "UserGetOne";

            ParamList paramList = new ParamList();
            // UserGetOne is keyed by the session user's ID, so the limits come from that user's
            // stored definition.
            paramList.Add("UserID", m_oQuery.UserID);

            oInvokeSimpleRequestUser.ParamList = paramList.ToString();


            // Request for the profile right
            oInvokeSimpleRequestRight = new TalraNor.InvokeSimpleRequest();
            oInvokeSimpleRequestRight.MethodName = "ProfileGetRight";

            paramList = new ParamList();
            paramList.Add("ProfileID", m_oQuery.ProfileID);
            // Asks for item UsrPwd in group USRSEC of the user's profile; further down, the reply
            // is compared with "1".
            paramList.Add("GroupID", "USRSEC");
            paramList.Add("ItemID", "UsrPwd");

            oInvokeSimpleRequestRight.ParamList = paramList.ToString();
            oPDGSClient = new TalraNor.PDGSClient();
            try
            {
                // Both requests travel over one opened client. Any failure goes to
                // ExceptionRedirecter and is rethrown, so the page stops there.
                oPDGSClient.Open();

                oInvokeResponseUser =
                    oPDGSClient.Invoke(oInvokeSimpleRequestUser);
                oInvokeResponseRight = oPDGSClient.Invoke(oInvokeSimpleRequestRight);
                oPDGSClient.Close();
            }
            catch (Exception ex)
            {
                ExceptionRedirecter.HandleException(ex);
                throw;
            }

            oUsers = new JALREVIK.BPMSuite.Common.Entities.UserManagerUser.Users();
            // The reply body is turned into UTF-16 bytes and deserialized as Users; if the result
            // is of another type, the as cast yields null and the length limits are skipped.
            oUsers = Elrevio.LorneZa.Helpers.Serialization.SerializationHelper.Deserialize(System.Text.Encoding.Unicode.GetBytes(oInvokeResponseUser.Body), typeof(JALREVIK.BPMSuite.Common.Entities.UserManagerUser.Users)) as JALREVIK.BPMSuite.Common.Entities.UserManagerUser.Users;

            if (oUsers != null)
            {
                // get the max and min length
                xmlUser = new XmlDocument();
                // Only the first user in the list is read. Its UsrDefinition bytes are decoded as
                // UTF-16 into an XML document whose Account node holds the limits.
                xmlUser.LoadXml(System.Text.Encoding.Unicode.GetString(oUsers[0].UsrDefinition));
                if (xmlUser.SelectSingleNode("UsrDefinition/Account/PwdLength") != null)
                {
                    // Int32.Parse throws if PwdLength is not a whole number; there is no fallback
                    // here.
                    m_iMaxLength = Int32.Parse(
                        xmlUser.SelectSingleNode("UsrDefinition/Account/PwdLength").InnerText);
                }

                if (xmlUser.SelectSingleNode("UsrDefinition/Account/PwdLengthMin") != null)
                {
                    szMinValue = xmlUser.SelectSingleNode("UsrDefinition/Account/PwdLengthMin").InnerText;
                }
            }

            // The minimum is written onto the rendered new-password box as a MinLength attribute,
            // using the raw text from the definition.
            txtNewPassword.Attributes.Add("MinLength", szMinValue);
            this.ValidatorMin_ErrorMessage = string.Format(GetLocalResourceObject("zMinLength").ToString(), szMinValue);
            // TryParse sets m_iMinLength to 0 when the text is not a number. For example, "abc"
            // gives 0 and the check is skipped, while the message still shows "abc".
            Int32.TryParse(szMinValue, out m_iMinLength);
            // Access is granted only when the body is exactly "1"; a body such as " 1" or "true"
            // denies it.
            if (oInvokeResponseRight.Body == 1.ToString())
            {
                m_bShowPage = true;
            }
            else
            {
                m_bShowPage = false;
            }

            oInvokeSimpleRequestUser = null;
            oInvokeSimpleRequestRight = null;
            oInvokeResponseRight = null;
            oInvokeResponseUser = null;
            oPDGSClient = null;

        }

        protected void btnAcept_Click(object sender, EventArgs e)
        {
            // local variables
            TalraNor.PDGSClient oPDGSClient;
            TalraNor.InvokeSimpleRequest oInvokeSimpleRequest;
            TalraNor.InvokeResponse oInvokeResponse;
            string szError = string.Empty;

            // Three steps in order: the minimum-length check, a service call to verify the current
            // password, then the change request. Each step runs only if the one before it passed.
            if (!ValidateCurrentPasswordMinLength())
            {
                string szMessageCurrent = this.ValidatorMin_ErrorMessage;
                // The alert is registered as a startup script under the same key the
                // invalid-current-password branch uses; only one branch runs per click.
                ScriptManager.RegisterStartupScript(this, GetType(), "MensajeErrorClave", "alert('" + szMessageCurrent + "');", true);
            }
            else if (ValidateCurrentPassword())
            {
                oInvokeSimpleRequest = new TalraNor.InvokeSimpleRequest();
                oInvokeSimpleRequest.MethodName = "UserChangePassword";

                ParamList paramList = new ParamList();
                paramList.Add("UserID", txtUserID.Text.Trim());
                // Values are trimmed, so spaces typed at either end of the password never reach
                // the service.
                paramList.Add("Password", txtNewPassword.Text.Trim());

                oInvokeSimpleRequest.ParamList = paramList.ToString();

                oPDGSClient = new TalraNor.PDGSClient();

                try
                {
                    oPDGSClient.Open();
                    oInvokeResponse =
                        oPDGSClient.Invoke(oInvokeSimpleRequest);
                    oPDGSClient.Close();
                }
                catch (Exception ex)
                {
                    ExceptionRedirecter.HandleException(ex);
                    throw;
                }

                // An empty reply body means the service accepted the change.
                if (oInvokeResponse.Body.Trim() == string.Empty)
                {
                    // Upgrade the password
                    Query objQuery = ((Query)Session["Query"]);
                    ((Query)Session["Query"]).UserPwd = txtNewPassword.Text.Trim();
                    // The ChangePassword flag is set in session together with the updated
                    // password.
                    Session["ChangePassword"] = true;

                    QueryStringHelper objQS = new QueryStringHelper(Request.QueryString, Request["GUID"]);
                    // objQuery is the same session object updated above, so UPwd carries the new
                    // trimmed password inside the encrypted query string.
                    objQS.AddParam("UPwd", objQuery.UserPwd);
                    Response.Redirect("../default.aspx" + objQS.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=DG");
                }
                else
                {
                    //PUPULATE BODY ERROR MESSAGE WITH USER VALUE
                    string szBodyError = oInvokeResponse.Body.Substring(0, 1);
                    // The first character of the untrimmed body picks the message. For example,
                    // "4..." maps to zInvalidPassword, while a body that starts with a space or a
                    // letter falls to default.
                    switch (szBodyError)
                    {
                        case "1":
                            szError = GetLocalResourceObject("zLockedCount").ToString();
                            break;
                        case "2":
                            szError = GetLocalResourceObject("zChangePassword").ToString();
                            break;
                        case "3":
                            szError = GetLocalResourceObject("zExpiredCount").ToString();
                            break;
                        case "4":
                            szError = GetLocalResourceObject("zInvalidPassword").ToString();
                            break;
                        case "5":
                            szError = GetLocalResourceObject("zTableUser").ToString();
                            break;
                        case "6":
                            szError = GetLocalResourceObject("zExistUser").ToString();
                            break;
                        case "7":
                            szError = GetLocalResourceObject("zXmlUser").ToString();
                            break;
                        default:
                            // Default uses the trimmed body as the reason, replaced by a localized
                            // text when it mentions "current" or "old passwords". If both appear,
                            // the second test wins and gives zOldPassword.
                            szError = oInvokeResponse.Body.Trim();
                            if (szError.Contains("current"))
                            {
                                szError = GetLocalResourceObject("zEqualPassword").ToString();
                            }
                            if (szError.Contains("old passwords"))
                            {
                                szError = GetLocalResourceObject("zOldPassword").ToString();
                            }
                            break;
                    }
                    // Failure is reported by throwing rather than by an alert, with the general
                    // message and the reason on separate lines.
                    throw new DGException(GetLocalResourceObject("zCannotChangePassword").ToString() + "\n" + szError);
                }
            }
            else
            {
                // Reached when ValidateCurrentPassword gets a non-empty service reply.
                string szMessage = GetLocalResourceObject("zInvalidCurrentPassword").ToString();
                ScriptManager.RegisterStartupScript(this, GetType(), "MensajeErrorClave", "alert('" + szMessage + "');", true);
            }
            oPDGSClient = null;
            oInvokeSimpleRequest = null;
            oInvokeResponse = null;
        }

        /// <summary>
        /// Validate the current password minimal length 
        /// </summary>
        /// <returns>True or False</returns>
        protected Boolean ValidateCurrentPasswordMinLength()
        {
            // Checks the new-password box. For example, with a minimum of 8, "abc  " trims to 3
            // characters and 3 < 8 returns false; a minimum of 0 always passes.
            if (m_iMinLength != 0
                && txtNewPassword.Text.Trim().Length < m_iMinLength)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Vaidate the Current Password
        /// </summary>
        /// <returns>True or False</returns>
        protected Boolean ValidateCurrentPassword()
        {
            String szInvokeResult =
                String.Empty;

            TalraNor.PDGSClient oPDGSClient;
            TalraNor.InvokeSimpleRequest oInvokeSimpleRequest = new TalraNor.InvokeSimpleRequest();
            // The trimmed current password is sent with the user ID from the read-back text box.
            oInvokeSimpleRequest.MethodName = "Common|ValidateCurrentPassword";

            TalraNor.InvokeResponse oInvokeResponse;

            ParamList paramList = new ParamList();
            paramList.Add("UserID", txtUserID.Text.Trim());
            paramList.Add("CurrentPassword", txtCurrentPassword.Text.Trim());

            oInvokeSimpleRequest.ParamList = paramList.ToString();
            oPDGSClient = new TalraNor.PDGSClient();

            try
            {
                oPDGSClient.Open();
                oInvokeResponse =
                    oPDGSClient.Invoke(oInvokeSimpleRequest);
                oPDGSClient.Close();
            }
            catch (Exception ex)
            {
                ExceptionRedirecter.HandleException(ex);
                throw;
            }

            // Any non-empty reply counts as a failed check; only an empty body returns true.
            if (oInvokeResponse.Body.Trim() != string.Empty)
            {
                szInvokeResult = oInvokeResponse.Body.Trim();
                GetLocalResourceObject("zInvalidCurrentPassword").ToString();
                oPDGSClient = null;
                return false;
            }

            oPDGSClient = null;
            oInvokeSimpleRequest = null;
            oInvokeResponse = null;
            return true;
        }

        #endregion

    }
}
