/*
 * Adds a new language name through the tools engine and returns to the languages list when the
 * engine replies "ok". Page_Init sets the culture from the session and translates on first load.
 * Page_Load focuses the name box and makes the cancel button navigate back in the browser without
 * a postback. btnOk_Click validates the name, calls the engine and writes an audit entry. It
 * redirects only on success; otherwise it puts an error text into the name box.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jalrevik.ToolsInterface;
using System.Text.RegularExpressions;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.Common.WebControls;

public partial class NewLanguajes : ObneDex
{
    private Cultures m_eCulture = new Cultures();
    private Jalrevik.ToolsInterface.Engine oEngine = new Jalrevik.ToolsInterface.Engine();
    string szResult = "";

    private QueryStringHelper objQueryString;

    #region metodos de la clase
    protected void Page_Init(object sender, EventArgs e)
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

        if (!IsPostBack)
        {
            //----------------------------------
            // LLAMADA A función de traducción
            //----------------------------------
            CultureHelper.TranslatePage(m_eCulture, this.Page);
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        txtLanguagesDes.Focus();
        btnCancel.OnClientClick = "javascript:window.location='../StartLanguages.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false;";
    }

    protected void btnOk_Click(object sender, EventArgs e)
    {
        // Letters and digits only. "French" and "Lang2" pass, while "pt-BR", "Old Norse" and an
        // empty box fail. The check runs on the untrimmed text.
        Regex regras = new Regex("^[A-Za-z0-9]+$");

        if (regras.IsMatch(txtLanguagesDes.Text))
        {
            objQueryString = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
            szResult = oEngine.Props_AddNewlenguage(txtLanguagesDes.Text.Trim(), objQueryString.GetParam("UId"));

            Jalrevik.AuditInterface.Engine oAuditInt = new Jalrevik.AuditInterface.Engine();
            // The audit entry is written whenever the engine was called, even when its reply is
            // not "ok", for example for a duplicate name.
            oAuditInt.AddUsrAudit(objQueryString.GetParam("UId"), 7, 9, 32, null, null, null);
        }
        else { szResult = "bad"; }

        // Any other reply, including "bad" from failed validation, replaces the user's input with
        // the error message in the same box.
        if (szResult.ToString() == "ok")
        {
            Response.Redirect("../StartLanguages.aspx?" + Request["QUERY_STRING"],false);
        }
        else
        { txtLanguagesDes.Text = "Nombre de Lenguaje Duplicado o no Valido!"; }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("../StartLanguages.aspx?" + Request["QUERY_STRING"],false);
    }

    #endregion
}
