/*
 * Shows a login error taken either from a desc query parameter with generic title and type, or
 * from a LoginError left in session by another page such as ChangePwd, and then clears that entry.
 * The back button deletes the LoginData cookie and clears the session while keeping the
 * failed-login count. It then redirects to default.aspx or, when ToolUrl is present, to
 * ChangePwd.aspx with the tool's query string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

public partial class loginerror : JALREVIK.BPMSuite.Login.FrontEnd.PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        JALREVIK.BPMSuite.Login.Structs.LoginError authErrorStruct = new JALREVIK.BPMSuite.Login.Structs.LoginError();

        if (!IsPostBack)
        {
            try
            {
                //Page generic login error, whem change database or, in other cypercircumstance
                if (Session["LoginError"] != null)
                {
                    authErrorStruct = (JALREVIK.BPMSuite.Login.Structs.LoginError)Session["LoginError"];
                }

                // desc takes precedence over the session struct; the struct is removed in either
                // case.
                if (Request.QueryString["desc"] != null)
                {
                    txtMessageTitle.Text = GetLocalResourceObject("GenericErrorTitle").ToString();
                    txtType.Text = GetLocalResourceObject("GenericErrorType").ToString();
                    txtDescription.Text = Request.QueryString["desc"];
                }
                else
                {
                    // With no session entry, these fields show the defaults of a new LoginError.
                    txtMessageTitle.Text = authErrorStruct.Message;
                    txtType.Text = authErrorStruct.Type;
                    txtDescription.Text = authErrorStruct.Description;
                }

                // Removing the entry stops a later visit from showing the same error again.
                Session.Remove("LoginError");
            }
            catch (Exception ex)
            {
                // Exceptions are logged to the message queue and also displayed in the three
                // fields.
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "JALREVIK Login"));
                txtMessageTitle.Text = "Internal Error";
                txtType.Text = ex.Source;
                txtDescription.Text = ex.Message + ex.StackTrace;
            }
            finally
            {
                GC.Collect();
            }

            // When ToolUrl is present, the button leads on to the password change, so it is
            // relabelled with btnNext.
            if (!String.IsNullOrEmpty(Request.QueryString["ToolUrl"]))
            {
                btnBack.Text = GetLocalResourceObject("btnNext").ToString();
            }
        }
    }


    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Remove cookie
        HttpCookie myCookie;
        try
        {
            myCookie = Request.Cookies["LoginData"];
        }
        catch (Exception ex)
        {
            JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "JALREVIK Login"));
            myCookie = null;
        }

        if (myCookie != null)
        {
            // An expiry date in the past makes the browser discard the cookie.
            myCookie.Expires = new DateTime(1980, 1, 1);
            Response.Cookies.Set(myCookie);
        }
        myCookie = null;
        // End Remove cookie

        int attempts = 0;
        // The count is carried across Session.Clear; it is stored as 0 when it was absent.
        if (Session["failed_login_attemps"] != null)
        {
            attempts = (int)Session["failed_login_attemps"];
        }

        // Clean out session state
        Session.Clear();

        Session["failed_login_attemps"] = attempts;

        string szToolId = Request.QueryString["ToolId"];

        // A null or blank ToolId defaults to "DG".
        if (szToolId == null)
            szToolId = "DG";

        if (szToolId.Trim().Length == 0)
            szToolId = "DG";

        if (String.IsNullOrEmpty(Request.QueryString["ToolUrl"]))
        {
            Response.Redirect("default.aspx?DeleteCookie=true&ToolId=" + szToolId);
        }
        else
        {
            string urlOrigen = Request.QueryString["ToolUrl"].ToString();
            string pathToolUrl = Request["PathToolUrl"];
            // ToolUrl must begin with PathToolUrl (ordinal comparison); otherwise the user goes
            // back to the login page.
            if (!urlOrigen.StartsWith(pathToolUrl, StringComparison.Ordinal))
            {
                Response.Redirect("default.aspx?DeleteCookie=true&ToolId=" + szToolId);
                return;
            }
            // The text after the prefix is kept: PathToolUrl "/Tool/Page.aspx" and ToolUrl
            // "/Tool/Page.aspx?a=1" give "ChangePwd.aspx?a=1", followed by an encoded OriginalUrl
            // that ChangePwd stores in hidRedirUrl.
            string newUrl = "ChangePwd.aspx" + urlOrigen.Substring(pathToolUrl.Length);
            Response.Redirect(newUrl + "&OriginalUrl=" + Server.UrlEncode(urlOrigen));
        }
    }


}
