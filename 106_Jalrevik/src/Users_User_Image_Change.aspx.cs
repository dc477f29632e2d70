/*
 * Replaces the picture of the user named by "UsrId" with an uploaded file, and only for profiles
 * that hold the "UsrImg" right. Page_Init picks the culture and translates the page on every
 * request. Page_Load checks the right, sets up Cancel, and on every request loads the user into
 * both ViewState and the session key "__EntitiesUser_Imagen", which the picture-display page
 * reads. btnOk_Click stores the uploaded bytes, saves them, writes an audit entry and refreshes
 * both copies.
 */
using Jalrevik.UsrInterface;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using System;
using System.Drawing.Imaging;
using System.Web;
using Jalrevik.Common.WebControls;

public partial class Change : ObneDex
{

    #region Miembros privados

    private
      Cultures m_eCulture = Cultures.English;

    #endregion

    #region Eventos de utilidad


    protected void Page_Init(object sender, EventArgs e)
    {

      if (Session["Lng"] != null)
        if (Session["Lng"].ToString() == "Spanish")
          m_eCulture = Cultures.Spanish;
        else
          m_eCulture = Cultures.English;
      else
        m_eCulture = Cultures.English;

      CultureHelper.TranslatePage(m_eCulture, this);

    }

    protected void Page_Load(object sender, EventArgs e)
    {
        QueryStringHelper qshQuery = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
        Jalrevik.ProfRights.Engine objRights = new Jalrevik.ProfRights.Engine();


        // The access check runs in Page_Load here. A result of "0", null or empty redirects and
        // ends the response.
        if (objRights.USR_RGT_RgtGetAccessByPrf(qshQuery.GetParam("PId"), "USRSEC", "UsrImg") == "0" || String.IsNullOrEmpty(objRights.USR_RGT_RgtGetAccessByPrf(qshQuery.GetParam("PId"), "USRSEC", "UsrImg")))
          Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);

        btnCancel.OnClientClick = "javascript:parent.validNavigation=true;window.parent.location='../../Users.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "'";

        // The raw query value is shown even when it is empty, in which case no user is loaded.
        string strUsrId = qshQuery.GetParam("UsrId");
        txtUsrId.Text = strUsrId;
        if (!string.IsNullOrEmpty(strUsrId))
        {

            Jalrevik.UsrInterface.Engine objUsrEngine = new Engine();
            Users objUser = objUsrEngine.UsrGetOneUser(strUsrId);
            ViewState["__EntitiesUser"] = objUser;
            // The session copy is what the image display page serves in place of loading the user
            // itself.
            this.Session["__EntitiesUser_Imagen"] = objUser;
        }

    }


    protected void btnOk_Click(object sender, EventArgs e)
    {
        // All three must hold: a user was loaded, a file was chosen, and the page validators,
        // including RegExpValidImg, passed. The bytes are stored exactly as uploaded.
        if (ViewState["__EntitiesUser"] != null && FileUploadImg.HasFile && Page.IsValid)
        {
            Users objUser = (Users)ViewState["__EntitiesUser"];

          QueryStringHelper qshQuery = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);


            objUser[0].UsrPicture = FileUploadImg.FileBytes;
            Engine objOr = new Engine();
            objUser = objOr.UsrUpdatePicture(objUser);
            Jalrevik.AuditInterface.Engine eng = new Jalrevik.AuditInterface.Engine();
            eng.AddUsrAudit(qshQuery.GetParam("UId"), 7, 1, 9, null, objUser[0].UsrId, null);
            

            // Both copies are refreshed so that the display page serves the new picture on its
            // next request.
            ViewState["__EntitiesUser"] = objUser;
            this.Session["__EntitiesUser_Imagen"] = objUser;

        }

    }


    #endregion

}
