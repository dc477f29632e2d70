/*
 * Handles sign-in for the login page. Page_Load maps the ToolId query value to a logo, then either
 * signs in with the Windows identity or replays a remember-me cookie, in both cases by calling
 * btnLogin_Click directly. btnLogin_Click checks the captcha, can write the cookie, authenticates
 * and then redirects either to the tool URL or to loginerror.aspx with a LoginError in Session. A
 * failure counter kept in Session feeds ShowCaptcha: each failure raises it and a success resets
 * it to zero.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using JALREVIK.BPMSuite.Login;
using System.Text.RegularExpressions;
using System.Net;
using System.IO;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.VtlInterface;

public partial class _Default : JALREVIK.BPMSuite.Login.FrontEnd.PageBase
{

    /// <summary>
    /// True only when SiteReCaptchaUrl is set and failures have reached the threshold. For example,
    /// with AttemptsBeforeCaptcha at 3, the third failed login makes the captcha required. The
    /// Application value must hold an int, or the unboxing cast throws.
    /// </summary>
    public bool ShowCaptcha
    {
        get
        {
            return (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["SiteReCaptchaUrl"])) && (LoginAttempts >= (int)Application["AttemptsBeforeCaptcha"]);
        }

    }

    /// <summary>
    /// A missing Session entry counts as 0, so a new session starts without a captcha.
    /// </summary>
    private int LoginAttempts
    {
        get
        {
            int attempts = 0;
            if (Session["failed_login_attemps"] != null)
            {
                attempts = (int)Session["failed_login_attemps"];
            }
            return attempts;
        }
        set
        {
            Session["failed_login_attemps"] = value;
        }
    }


    #region PRIVATE METHODS

    /// <summary>
    /// Used only on the first non-postback load without Active Directory. It refills the form from
    /// LoginData, decrypting the password with the username. DeleteCookie=true deletes the cookie;
    /// any other value, or none at all, signs in immediately.
    /// </summary>
    private void ValidateCookie()
    {
        // Validate cookie (user name)
        HttpCookie myCookie;
        try
        {
            myCookie = Request.Cookies["LoginData"];
        }
        catch (Exception ex)
        {
            // A read failure is logged and treated as no cookie.
            JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "JALREVIK Login"));
            myCookie = null;
        }

        if (myCookie != null)
        {
            // Recontruct username and password
            txtUsername.Text = myCookie.Values["Username"];
            txtPassword.Text = RapperEncode.Decrypt(myCookie.Values["Password"], myCookie.Values["Username"]);
            chkRemember.Checked = true;
            if (this.Request.QueryString["DeleteCookie"] != null)
            {
                if (this.Request.QueryString["DeleteCookie"] == "true")
                {
                    // A past expiry makes the browser drop the cookie, and the user stays on the
                    // form.
                    myCookie.Expires = new DateTime(1980, 1, 1);
                    Response.Cookies.Set(myCookie);
                    chkRemember.Checked = false;
                }
                else
                    btnLogin_Click(null, null);
            }
            else
                btnLogin_Click(null, null);

        }
        myCookie = null;
    }

    #endregion

    #region EVENTS

    protected void Page_Load(object sender, EventArgs e)
    {
        string szBaseImageUrlPattern;
        string szToolId = null;

        szBaseImageUrlPattern = "Images/LoginTop{0}.jpg";

        // Get and validate querystring
        if (!string.IsNullOrEmpty(Request.QueryString["ToolId"]))
        {
            // Accepts 1 to 40 letters, apostrophes, dots or whitespace; anything else ends the
            // request with status 400. Because this runs before click events, btnLogin_Click only
            // ever receives ToolId values that passed this check.
            if (!Regex.IsMatch(Request.QueryString["ToolId"], "^[a-zA-Z'.\\s]{1,40}$"))
            {
                throw new HttpException(400, "Bad Request");
            }
            else
            {
                // Encode input data, to return as html string.
                szToolId = Server.HtmlEncode(Request.QueryString["ToolId"]);
            }
        }

        if (szToolId == null)
            szToolId = "DG";

        if (szToolId.Trim().Length == 0)
            szToolId = "DG";

        if (szToolId.Trim() == "DGLITE")
            szToolId = "DG";

        szToolId = szToolId.Trim().ToUpperInvariant();

        // Unknown tools fall back to DG, so the logo is always one of five images. For example,
        // 'usr' maps to Images/LoginTopUSR.jpg, while 'dglite' misses the case-sensitive check
        // above but still ends as DG here.
        if (Array.IndexOf(new string[] { "BAM", "CNM", "DG", "RSS", "USR" }, szToolId) < 0)
            szToolId = "DG";

        imgLogo.ImageUrl = string.Format(szBaseImageUrlPattern, szToolId);


        //AD Integration progress
        if (JALREVIK.BPMSuite.Login.LoginHelper.UseActiveDirectory)
        {
            trRemember.Visible = false;
            trDomain.Visible = true;
            if (!IsPostBack)
                txtDomain.Text = Request.LogonUserIdentity.Name.Split('\\')[0];
            // Without DeleteCookie, every request, postbacks included, signs in at once, and the
            // return skips the rest of Page_Load.
            if (Request.QueryString["DeleteCookie"] == null)
            {
                // Repopulate textboxes with pervious values.
                txtUsername.Text = Request.LogonUserIdentity.Name.Split('\\')[1];
                // Call login.
                btnLogin_Click(null, null);
                return;
            }
        }
        else
        {
            if (!IsPostBack)
                ValidateCookie();
        }

    }




    protected void btnLogin_Click(object sender, ImageClickEventArgs e)
    {
        JALREVIK.BPMSuite.Login.Structs.LoginError authErrorStruct;
        JALREVIK.BPMSuite.Login.Login oLogin;
        Engine jalrevikEngine = new Engine();

        string szRedirectUrl;

        // An empty string means the captcha passed or was not needed; any other text is shown, and
        // no login is attempted.
        string szReCaptchaValidationResult = IsReCaptchValid();

        if (!string.IsNullOrEmpty(szReCaptchaValidationResult))
        {
            // Show captcha validation error.
            lblReCaptchaMessage.InnerHtml = szReCaptchaValidationResult;
            return;
        }
        else
        {
            // The cookie is written before authentication, so it is sent even if the credentials
            // fail. It lasts a year, is HttpOnly, and is marked Secure only on HTTPS requests.
            if (chkRemember.Checked)
            {
                HttpCookie myCookie = new HttpCookie("LoginData");
                myCookie.Expires = DateTime.Now.AddYears(1);
                myCookie.HttpOnly = true;
                myCookie.Secure = Request.IsSecureConnection;
                myCookie.Values.Add("Username", txtUsername.Text);
                myCookie.Values.Add("Password", RapperEncode.Encrypt(txtPassword.Text.ToString(), txtUsername.Text));
                Response.Cookies.Add(myCookie);
                myCookie = null;
            }
        }

        // Get and validate querystring
        string szToolId = Request.QueryString["ToolId"];

        if (szToolId == null)
            szToolId = "DG";

        if (szToolId.Trim().Length == 0)
            szToolId = "DG";

        if (szToolId.Trim().ToUpper() == "DGLITE")
            szToolId = "DG";

        int attempts = 0;
        if (Session["failed_login_attemps"] != null)
        {
            attempts = (int)Session["failed_login_attemps"];
        }

        try
        {
            oLogin = new JALREVIK.BPMSuite.Login.Login(txtUsername.Text, txtPassword.Text, this.txtDomain.Text, Request.ServerVariables);

            // Only a true result with LoggedOk, followed by a true from
            // IsVerticalsAssignedCorruptedByOneUser, leads to the tool URL and resets the counter.
            if (oLogin.AuthenticateUser(szToolId))
            {
                if (oLogin.ValidateResult == JALREVIK.BPMSuite.Login.LoginState.LoggedOk)
                {
                    if (jalrevikEngine.IsVerticalsAssignedCorruptedByOneUser(txtUsername.Text))
                    {
                        szRedirectUrl = oLogin.ToolUrl + oLogin.QueryString;
                        LoginAttempts = 0;
                    }
                    else
                    {
                        authErrorStruct = new JALREVIK.BPMSuite.Login.Structs.LoginError();
                        authErrorStruct.Message = "Error de autenticación";
                        authErrorStruct.Type = "Sistema";
                        authErrorStruct.Description = "La relacion del usuario logeado con los verticales instalados ha sido modificada de forma intensional.";
                        Session["LoginError"] = authErrorStruct;
                        LoginAttempts = attempts + 1;
                        szRedirectUrl = "loginerror.aspx?ToolId=" + szToolId;
                    }
                }
                else
                {
                    authErrorStruct = new JALREVIK.BPMSuite.Login.Structs.LoginError();
                    // Each resource value holds three '|'-separated fields,
                    // Message|Type|Description; for example, 'A|B|C' gives Message A, Type B and
                    // Description C. A missing key, or fewer than three fields, throws and falls
                    // into the catch below.
                    authErrorStruct.Message = GetLocalResourceObject("LoginError" + oLogin.ValidateResultEx.ToString()).ToString().Split('|')[0];
                    authErrorStruct.Type = GetLocalResourceObject("LoginError" + oLogin.ValidateResultEx.ToString()).ToString().Split('|')[1];
                    authErrorStruct.Description = GetLocalResourceObject("LoginError" + oLogin.ValidateResultEx.ToString()).ToString().Split('|')[2];
                    Session["LoginError"] = authErrorStruct;
                    LoginAttempts = attempts + 1;
                    // An expired password still counts as a failure. The error page receives the
                    // encoded tool URL with its query string as ToolUrl, and the plain ToolUrl as
                    // PathToolUrl.
                    if (oLogin.ValidateResult == JALREVIK.BPMSuite.Login.LoginState.PasswordExpired)
                    {
                        szRedirectUrl = oLogin.ToolUrl + oLogin.QueryString;
                        szRedirectUrl = "loginerror.aspx?ToolId=" + szToolId + "&ToolUrl=" + Server.UrlEncode(szRedirectUrl) + "&PathToolUrl=" + oLogin.ToolUrl;
                    }
                    else
                        szRedirectUrl = "loginerror.aspx?ToolId=" + szToolId;
                }
            }
            else
            {
                string szErrorCode = oLogin.ValidateResultEx.ToString();
                // A code of -1 selects the plain LoginError key.
                szErrorCode = (szErrorCode == "-1" ? "" : szErrorCode);

                authErrorStruct = new JALREVIK.BPMSuite.Login.Structs.LoginError();
                authErrorStruct.Message = GetLocalResourceObject("LoginError" + szErrorCode).ToString().Split('|')[0];
                authErrorStruct.Type = GetLocalResourceObject("LoginError" + szErrorCode).ToString().Split('|')[1];
                authErrorStruct.Description = GetLocalResourceObject("LoginError" + szErrorCode).ToString().Split('|')[2];
                Session["LoginError"] = authErrorStruct;
                LoginAttempts = attempts + 1;
                szRedirectUrl = "loginerror.aspx?ToolId=" + szToolId;
            }
        }
        catch (Exception ex)
        {
            // Any exception above is logged and reported with the LoginError7 text, and it still
            // counts as a failure.
            JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "JALREVIK Login"));
            authErrorStruct = new JALREVIK.BPMSuite.Login.Structs.LoginError();
            authErrorStruct.Message = GetLocalResourceObject("LoginError7").ToString().Split('|')[0];
            authErrorStruct.Type = GetLocalResourceObject("LoginError7").ToString().Split('|')[1];
            authErrorStruct.Description = GetLocalResourceObject("LoginError7").ToString().Split('|')[2];
            Session["LoginError"] = authErrorStruct;
            LoginAttempts = attempts + 1;
            szRedirectUrl = "loginerror.aspx?ToolId=" + szToolId;
        }

        // Switches the path and ToolId back to the Lite variant. The last Replace collapses
        // doubles: a query already holding ToolId=DGLite becomes ToolId=DGLiteLite, then
        // ToolId=DGLite again.
        if (Request.QueryString["ToolId"] != null && Request.QueryString["ToolId"].ToUpper().Trim() == "DGLITE")
        {
            szRedirectUrl = szRedirectUrl.Replace("/DigitalGate/", "/DigitalGateLite/")
                            .Replace("ToolId=DG", "ToolId=DGLite")
                            .Replace("LiteLite", "Lite");
        }

        // Response.Redirect ends the response, so when it is reached from Page_Load nothing after
        // the call runs.
        Response.Redirect(szRedirectUrl);
    }

    /// <summary>
    /// Returns an empty string when no captcha is needed or verification succeeds, and the failure
    /// text otherwise.
    /// </summary>
    public string IsReCaptchValid()
    {
        // https://www.google.com/recaptcha/api/siteverify
        // Returned message
        string szMessageResult = "Verificación de Captcha fallida.";

        if (ShowCaptcha)
        {
            string szResponse = Request.Form["g-recaptcha-response"];
            string secret = ConfigurationManager.AppSettings["SecretKey"];

            // Makes a synchronous request combining SiteReCaptchaVerifyUrl, the SecretKey setting
            // and the posted g-recaptcha-response. Errors from it propagate to btnLogin_Click,
            // outside its try block.
            using (WebResponse wResponse = HttpWebRequest.Create(
                string.Format("{0}?secret={1}&response={2}",
                    ConfigurationManager.AppSettings["SiteReCaptchaVerifyUrl"], secret, szResponse)).GetResponse())
            {
                using (StreamReader readStream = new StreamReader(wResponse.GetResponseStream()))
                {
                    string szJsonResponse = readStream.ReadToEnd();

                    JObject joResponse = JObject.Parse(szJsonResponse);

                    // Only a success value of true clears the failure text.
                    bool bValidatedResponse = joResponse.Value<bool>("success");

                    if (bValidatedResponse)
                        // Validated 
                        szMessageResult = "";
                }
            }
        }
        else
        {
            szMessageResult = "";
        }

        return szMessageResult;
    }
    #endregion



}
