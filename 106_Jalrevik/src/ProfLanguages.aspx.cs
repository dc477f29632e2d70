/*
 * Lets a user choose which languages a profile has and which one is its default. Page_Init denies
 * access without the "PrfLngs" right, picks the session culture and translates the page and grid
 * headers. On the first request Page_Load binds the language list into the grid through the object
 * data source and ticks the languages stored in the session profile's XML definition.
 * gridLanguages_DataBound adds an icon and a languageId attribute to each row. btnOk_Click reads
 * the ticked boxes and the default radio, saves them, records an audit entry and reloads the
 * profile into session so the grid shows what was stored.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JALREVIK.BPMSuite.Utils.Sessions;
using Jalrevik.Common.WebControls;
using Jalrevik.WebSettings;
using System.Xml;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.ProfRights;
using Jalrevik.ProfLanguages;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfile;
using JALREVIK.BPMSuite.Utils.Culture;
using Jalrevik.AuditInterface;
using Jalrevik.ProfInterface;

public partial class Profiles_Profile_ProfLanguages_ProfLanguages : ObneDex
{
    #region -----Private variables-----
    /// <summary>
    /// Culture chosen in Page_Init from Session["Lng"]; used both for translating the page and for
    /// the grid header texts.
    /// </summary>
    private Cultures m_eCulture;

    /// <summary>
    /// To establish the profile Id
    /// </summary>
    private string strProfId = string.Empty;
    #endregion

    #region ----- Event Handlers-----
    protected void Page_Init(object sender, System.EventArgs e)
    {
        // Request parameters such as PId and UId are read through this helper, built from the
        // query string and the GUID request value.
        QueryStringHelper classQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);

        Jalrevik.ProfRights.Engine classRights = new Jalrevik.ProfRights.Engine();
        // Access is denied when the rights lookup for "USRSEC"/"PrfLngs" returns "0", null or an
        // empty string; any other value lets the page continue. Redirect with true ends the
        // response, so nothing below runs for a denied user, and the current query string is
        // passed on to the access-denied page.
        if ((classRights.USR_RGT_RgtGetAccessByPrf(classQueryString.GetParam("PId"),
                                                    "USRSEC",
                                                    "PrfLngs") == "0") ||
                                                    (string.IsNullOrEmpty(classRights.USR_RGT_RgtGetAccessByPrf(
                                                    classQueryString.GetParam("PId"),
                                                    "USRSEC",
                                                    "PrfLngs"))))
        {
            Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);
        }
        classRights = null;

        #region ---Set culture----
        // Only the exact session value "Spanish" selects Spanish; any other value, or no value,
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

        CultureHelper.TranslatePage(m_eCulture, this);

        // Headers are set after TranslatePage from custom resource keys. The column order is
        // fixed: 0 description, 1 assign checkbox, 2 default radio. AssignLenguages,
        // gridLanguages_DataBound and btnOk_Click all rely on that order.
        gridLanguages.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridHeaderDescription", this);
        gridLanguages.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridHeaderAssign", this);
        gridLanguages.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridHeaderDefault", this);
        #endregion
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Rows are bound and pre-ticked only on the first request, so a rebind never overwrites
        // the choices posted back by the user.
        if (!Page.IsPostBack)
        {
            Profiles m_collectionProf = new Profiles();
            if (Session["__EntitiesProf"] != null)
            {
                m_collectionProf = (Profiles)Session["__EntitiesProf"];
                // The profile id is copied to Session["ProfId"] because the page instance, and so
                // strProfId, is created fresh for every request. The block below restores it on
                // postbacks, where btnOk_Click needs it.
                Session["ProfId"] = m_collectionProf[0].ProfId;
                strProfId = m_collectionProf[0].ProfId;
            }
            FillLanguages();
        }

        if (Session["ProfId"] != null)
        {
            strProfId = Session["ProfId"].ToString();
        }
        
        // These buttons only run client script; returning the script's result lets it cancel the
        // postback.
        btnUnCheckAllLanguages.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('UNCHECKALL', 'Language')");
        btnCheckAllLanguages.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('CHECKALL', 'Language')");
        btnReverseLanguages.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('REVERSE', 'Language')");

        // The OK postback goes ahead only if ValidateGrid does not return false; the message text
        // is passed to it as given.
        btnOk.Attributes.Add("onclick", "javascript:return ValidateGrid('Language', 'Please select a default language')");

        // Cancel never posts back. It sets parent.validNavigation, sends the parent window to
        // Profiles.aspx with the current query string, and returns false. The query string is
        // JavaScript-encoded so it fits inside the single-quoted literal.
        btnCancel.Attributes.Add("onclick", "javascript:parent.validNavigation=true;window.parent.location='../../Profiles.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false;");
    }

    #endregion

    #region ----- Private Methods-----
    /// <summary>
    /// Points the object data source at LngGetAllNode on Jalrevik.WebSettings.Languages with no
    /// parameters, binds the grid, then marks the profile's saved languages. The marking must come
    /// after DataBind because it searches the bound rows.
    /// </summary>
    protected void FillLanguages()
    {
        objDataSourceLanguages.TypeName = "Jalrevik.WebSettings.Languages";
        objDataSourceLanguages.SelectParameters.Clear();
        objDataSourceLanguages.SelectMethod = "LngGetAllNode";
        
        gridLanguages.DataBind();

        //Select previously assigned languages
        AssignLenguages();
    }

    /// <summary>
    /// Decodes the first session profile's definition from UTF-16 bytes. For each child of
    /// ProfDefinition/Languages, taken by position, it ticks the row whose decoded, trimmed
    /// description equals the node's Description. A missing Default counts as "0", so only Default
    /// "1" also checks the radio. For example, a Language node with Description English and Default
    /// 1 ticks both controls in the English row, while the same node without Default ticks only the
    /// checkbox.
    /// </summary>
    protected void AssignLenguages()
    {
        Profiles m_collectionProf = new Profiles();
        if (Session["__EntitiesProf"] != null)
        {
            m_collectionProf = (Profiles)Session["__EntitiesProf"];
        }

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(System.Text.Encoding.Unicode.GetString(m_collectionProf[0].ProfDefinition));

        for (int i = 0; i < xmlDoc.SelectNodes("ProfDefinition/Languages/Language").Count; i++)
        {
            string strLangDesc;
            string strLangDefault;

            strLangDesc = xmlDoc.SelectSingleNode("ProfDefinition/Languages").ChildNodes[i].SelectSingleNode("Description").InnerText;
            if (xmlDoc.SelectSingleNode("ProfDefinition/Languages").ChildNodes[i].SelectSingleNode("Default") != null)
            {
                strLangDefault = xmlDoc.SelectSingleNode("ProfDefinition/Languages").ChildNodes[i].SelectSingleNode("Default").InnerText;
            }
            else
            {
                strLangDefault = "0";
            }

            foreach (GridViewRow o_rowGridUserAccess in gridLanguages.Rows)
            {
                // Cell text may hold HTML entities, so it is decoded and trimmed before being
                // compared with the plain XML text.
                if (o_rowGridUserAccess != null && o_rowGridUserAccess.RowType == DataControlRowType.DataRow &&
                    Server.HtmlDecode(o_rowGridUserAccess.Cells[0].Text).Trim() == strLangDesc)
                {
                    foreach (Control o_controlActual in o_rowGridUserAccess.Cells[1].Controls)
                    {
                        // Only controls whose exact type is HtmlInputCheckBox are changed;
                        // anything else in the cell is left alone.
                        if (o_controlActual.GetType() == typeof(HtmlInputCheckBox))
                        {
                            (o_controlActual as HtmlInputCheckBox).Checked =  true;
                        }
                    }
                    foreach (Control o_controlActual in o_rowGridUserAccess.Cells[2].Controls)
                    {
                        if (o_controlActual.GetType() == typeof(HtmlInputRadioButton) && strLangDefault == "1")
                        {
                            (o_controlActual as HtmlInputRadioButton).Checked = true;
                        }
                    }
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Runs after each bind. Every data row gets a language icon followed by its description in
    /// cell 0, and its checkbox and radio get a languageId attribute. That attribute holds the
    /// decoded, trimmed description, the same key AssignLenguages and btnOk_Click use to identify a
    /// language.
    /// </summary>
    protected void gridLanguages_DataBound(object sender, System.EventArgs e)
    {
        foreach (GridViewRow o_grdRow in ((GridView)sender).Rows)
        {
            if (o_grdRow != null && o_grdRow.RowType == DataControlRowType.DataRow)
            {
                Image o_imgLanguage = new Image();
                o_imgLanguage.ImageUrl = "~/Images/Language16.gif";
                o_imgLanguage.ImageAlign = ImageAlign.AbsMiddle;

                string strLanguagesDescription = string.Empty;
                strLanguagesDescription = o_grdRow.Cells[0].Text.Trim();

                o_grdRow.Cells[0].Controls.Add(o_imgLanguage);
                o_grdRow.Cells[0].Controls.Add(new LiteralControl(" " + strLanguagesDescription));
                o_imgLanguage = null;

                foreach (Control o_controlActual in o_grdRow.Cells[1].Controls)
                {
                    if (o_controlActual.GetType() == typeof(HtmlInputCheckBox))
                    {
                        (o_controlActual as HtmlInputCheckBox).Attributes.Add("languageId", Server.HtmlDecode(o_grdRow.Cells[0].Text).Trim());
                    }
                }
                foreach (Control o_controlActual in o_grdRow.Cells[2].Controls)
                {
                    if (o_controlActual.GetType() == typeof(HtmlInputRadioButton))
                    {
                        (o_controlActual as HtmlInputRadioButton).Attributes.Add("languageId", Server.HtmlDecode(o_grdRow.Cells[0].Text).Trim());
                    }
                }
            }
        }
    }
    /// <summary>
    /// Collects the descriptions of ticked rows and of the row whose default radio is checked.
    /// strDefault stays empty if no radio is checked, and the last checked radio in grid order
    /// wins. For example, ticking English and Spanish with Spanish as default sends
    /// ["English","Spanish"] and "Spanish".
    /// </summary>
    protected void btnOk_Click(object sender, EventArgs e)
    {
        List<string> o_listCheck = new List<string>();
        HtmlInputCheckBox o_checkBoxAssign;
        HtmlInputRadioButton o_radioDefault;
        string strDefault = string.Empty;
        Jalrevik.ProfInterface.Engine pMotor;

        foreach (GridViewRow o_grdRow in gridLanguages.Rows)
        {
            if (o_grdRow != null && o_grdRow.RowType == DataControlRowType.DataRow)
            {
                //Columna checkbox, añadirlo a lista si está seleccionado
                o_checkBoxAssign = o_grdRow.FindControl("chkAssign") as HtmlInputCheckBox;
                if (o_checkBoxAssign != null && o_checkBoxAssign.Checked)
                {
                    o_listCheck.Add(Server.HtmlDecode(o_grdRow.Cells[0].Text).Trim());
                }
                //Columna radio, guardar opción seleccionada
                o_radioDefault = o_grdRow.FindControl("rdoDefault") as HtmlInputRadioButton;
                if (o_radioDefault != null && o_radioDefault.Checked)
                {
                    strDefault = Server.HtmlDecode(o_grdRow.Cells[0].Text).Trim();
                }
            }
        }
        // strProfId was restored from Session["ProfId"] in Page_Load, so the save targets the
        // profile loaded on the first request.
        new Jalrevik.ProfLanguages.Engine().SetLenguages(strProfId, o_listCheck.ToArray(), strDefault);

        //Grabar LOG
        QueryStringHelper classQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        Jalrevik.AuditInterface.Engine classAuditEngine = new Jalrevik.AuditInterface.Engine();
        // The audit record is attributed to the UId query parameter; the numeric arguments are
        // fixed for this action.
        classAuditEngine.AddUsrAudit(classQueryString.GetParam("UId"), 7, 2, 13, null, null, null);
        
        //Grabar los datos en session
        pMotor = new Jalrevik.ProfInterface.Engine();
        Profiles o_Prof = new Profiles();
        // Replacing the session profile lets AssignLenguages, run by FillLanguages next, read the
        // just-saved languages rather than the old definition.
        Session["__EntitiesProf"] = pMotor.GetOne(strProfId.Trim());

        FillLanguages();
        o_listCheck = null;
        o_checkBoxAssign = null;
        o_radioDefault = null;

        GC.Collect();
    }
}
