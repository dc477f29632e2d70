/*
 * Renders a Web Forms page that creates a batch of user accounts from a prefix and a numeric
 * range. Page_Init sends profiles without the "UsrMassiveCreation" right to the access-denied
 * page, picks the culture from the session and translates the page. Page_Load fills the cascading
 * organization, unit and profile lists on the first request and, unless
 * IsOnlyJalrevikBPMSuiteInstalled returns true, a grid of verticals with a user-type list per row.
 * btnOk_Click validates the inputs, then builds one account per number, adds it and links it to
 * the chosen organization (plus unit, profile and verticals when the checkbox is set), reporting
 * the outcome through an injected JavaScript alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Web.UI.HtmlControls;

using Jalrevik.ProfAddProps;
using Jalrevik.ProfInterface;
using Jalrevik.ProfLanguages;
using Jalrevik.ProfSvcWnds;
using Jalrevik.ProfUo;
using Jalrevik.ProfUsers;
using Jalrevik.UoInterface;
using Jalrevik.UoOrganizations;
using Jalrevik.UoUsers;
using Jalrevik.OrgInterface;
using Jalrevik.SrvWndInterface;
using Jalrevik.ToolsInterface;
using Jalrevik.UsrInterface;
using Jalrevik.UsrSettings;

using Jalrevik.AuditInterface;

using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using JALREVIK.BPMSuite.Common.Entities.UserManagerVertical;

using Jalrevik.ProfRights;


public partial class AddUsrPlus : Jalrevik.Common.WebControls.ObneDex
{
    private Cultures m_eCulture;
    private String strProfIdDefault;
    private String strUsrIdLogin;
    private Jalrevik.ToolsInterface.Engine oEngineTools = new Jalrevik.ToolsInterface.Engine();
    /// <summary>
    /// Filled only on the first request in Page_Init; page instance fields do not survive a
    /// postback, so btnOk_Click looks its strings up again.
    /// </summary>
    private String strAlert;
    private String strUser;
    private String strNota;
    private String strPrefijo;
    /// <summary>
    /// Set on every Page_Load; read by gridVerticals_RowDataBound and passed as a JavaScript
    /// boolean to the OK button's client validation.
    /// </summary>
    private bool blnExistAnyVertical;

    //UsrType
    private string[] aUserTypes;
    /// <summary>
    /// Caption for the "USRMAIN" type; every other type in the list gets the caption held in
    /// strTrimmedUserType.
    /// </summary>
    private string strFullUserType;
    private string strTrimmedUserType;
    /// <summary>
    /// Folder on disk that gridVerticals_RowDataBound checks for "&lt;vertical id&gt;.ico" files.
    /// </summary>
    private String strVerticalsImagePath;

    protected void Page_Init(System.Object sender, System.EventArgs e)
    {
        QueryStringHelper oQSH = new QueryStringHelper(Request.QueryString, Request["GUID"]);

        //Security Adap
        Jalrevik.ProfRights.Engine oEngine = new Jalrevik.ProfRights.Engine();

        // A right of "0" or an empty value both deny access; Redirect with true ends the response,
        // so nothing below runs for such a profile.
        if ((oEngine.USR_RGT_RgtGetAccessByPrf(oQSH.GetParam("PId"), "USR", "UsrMassiveCreation") == "0") ||
            (string.IsNullOrEmpty(oEngine.USR_RGT_RgtGetAccessByPrf(oQSH.GetParam("PId"), "USR", "UsrMassiveCreation"))))
        {
            Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);
        }
        oEngine = null;

        if (Session["Lng"] != null)
        {
            // Only the exact session value "Spanish" selects Spanish; any other value, or no
            // value, falls back to English.
            if (Session["Lng"].ToString() == "Spanish") m_eCulture = Cultures.Spanish;
            else m_eCulture = Cultures.English;
        }
        else
        {
            m_eCulture = Cultures.English;
        }

        //--------------- Preparar página -----------------
        if (!IsPostBack)
        {
            CultureHelper.TranslatePage(m_eCulture, this);

            this.chkShowUoProf.Text = CultureHelper.GetCustomString(m_eCulture, "spanMsvUseShowUoProf", this);

            strAlert = CultureHelper.GetCustomString(m_eCulture, "strAlert", this);
            strUser = CultureHelper.GetCustomString(m_eCulture, "strUser", this);
            strNota = CultureHelper.GetCustomString(m_eCulture, "strNota", this);
            strPrefijo = CultureHelper.GetCustomString(m_eCulture, "strPrefijo", this);
        }

        // Runs on every request; columns 0, 1 and 2 hold the vertical id, user-type list and
        // selection checkbox that later code reads by index.
        this.gridVerticals.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "vtlId", this);
        this.gridVerticals.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "vtlTypeUser", this);
        this.gridVerticals.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "vtlAssign", this);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        QueryStringHelper oQSH = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        strUsrIdLogin = oQSH.GetParam("UId");
        // Upper-cased so the "SUPERADMIN" comparison below ignores case.
        strProfIdDefault = oQSH.GetParam("PId").ToUpper();

        this.chkShowUoProf.Attributes.Add("OnCheckedChanged", "javascript:calcHeight('ContentArea');");

        // These buttons toggle every "chkSelVertical" checkbox on the client; returning from the
        // script lets it decide whether a postback happens.
        this.btnCheckAllVerticals.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('CHECKALL', 'chkSelVertical', 'Header')");
        this.btnUnCheckAllVerticals.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('UNCHECKALL', 'chkSelVertical', 'Header')");
        this.btnReverseVerticals.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('REVERSE', 'chkSelVertical', 'Header')");

        VerticalsConfig oVerticalsConfig = new VerticalsConfig();
        strVerticalsImagePath = oVerticalsConfig.GetPathVerticalsImages().Trim();

        if (!IsPostBack)
        {
            // A SUPERADMIN profile gets every organization; any other profile gets only the
            // organizations of the logged-in user.
            if (strProfIdDefault == "SUPERADMIN")
            {
                this.ddlOrg.DataSource = oEngineTools.MsvGetAllOrg();
                this.ddlOrg.DataTextField = "OrgDescription";
                this.ddlOrg.DataValueField = "OrgId";
                this.ddlOrg.DataBind();
            }
            else
            {
                Jalrevik.OrgInterface.Engine oOrg = new Jalrevik.OrgInterface.Engine();
                this.ddlOrg.DataSource = oOrg.OrgGetAllByUser(strUsrIdLogin);
                this.ddlOrg.DataTextField = "OrgDescription";
                this.ddlOrg.DataValueField = "OrgId";
                this.ddlOrg.DataBind();
                oOrg = null;
            }
            // Units and profiles start from the first organization and first unit, so this needs
            // at least one item in each list.
            this.ddlUo.DataSource = oEngineTools.MsvGetAllUoByOrg(this.ddlOrg.Items[0].Value.ToString());
            this.ddlUo.DataTextField = "UoDescription";
            this.ddlUo.DataValueField = "UoId";
            this.ddlUo.DataBind();
            this.ddlPrf.DataSource = oEngineTools.MsvGetAllPrfByUo(this.ddlUo.Items[0].Value.ToString(), this.ddlOrg.Items[0].Value.ToString());
            this.ddlPrf.DataTextField = "ProfDescription";
            this.ddlPrf.DataValueField = "ProfId";
            this.ddlPrf.DataBind();
        }

        Jalrevik.UsrInterface.Engine oUsrEngine = new Jalrevik.UsrInterface.Engine();

        if (oUsrEngine.IsOnlyJalrevikBPMSuiteInstalled())
        {
            this.blnExistAnyVertical = false;
            this.divVerticals.Visible = false;
        }
        else
        {
            this.blnExistAnyVertical = true;
            this.divVerticals.Visible = true;
            
            // The grid is bound only once; on postbacks its rows come back from view state, and no
            // RowDataBound runs.
            if (!IsPostBack)
            {
                this.aUserTypes = oUsrEngine.GetAllUserTypes();
                this.strFullUserType = CultureHelper.GetCustomString(m_eCulture, "MainUserType", this);
                this.strTrimmedUserType = CultureHelper.GetCustomString(m_eCulture, "SecundaryUserType", this);
                this.gridVerticals.DataSource = oUsrEngine.GetAllVerticals().VerticalCollection;
                this.gridVerticals.DataBind();
            }
        }

        // Produces, for example, ValidateMsvCreation(true, '<localized message>'), since
        // bool.ToString gives "True" and is lowered to a JavaScript literal.
        this.btnOk.OnClientClick = "javascript:return ValidateMsvCreation(" + 
            this.blnExistAnyVertical.ToString().ToLower() + ", '" +
            CultureHelper.GetCustomString(m_eCulture, "altAssignVerticals", this) + "')";
    }

    /// <summary>
    /// Refills units for the newly chosen organization and profiles for that organization's first
    /// unit, clearing both lists first so old items are not kept.
    /// </summary>
    protected void ddlOrg_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ddlUo.Items.Clear();
        this.ddlPrf.Items.Clear();
        this.ddlUo.DataSource = oEngineTools.MsvGetAllUoByOrg(this.ddlOrg.SelectedValue.ToString());
        this.ddlUo.DataTextField = "UoDescription";
        this.ddlUo.DataValueField = "UoId";
        this.ddlUo.DataBind();
        this.ddlPrf.DataSource = oEngineTools.MsvGetAllPrfByUo(this.ddlUo.Items[0].Value.ToString(), this.ddlOrg.SelectedValue.ToString());
        this.ddlPrf.DataTextField = "ProfDescription";
        this.ddlPrf.DataValueField = "ProfId";
        this.ddlPrf.DataBind();
    }

    /// <summary>
    /// Refills only the profiles, using the chosen unit within the chosen organization.
    /// </summary>
    protected void ddlUo_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ddlPrf.Items.Clear();
        this.ddlPrf.DataSource = oEngineTools.MsvGetAllPrfByUo(this.ddlUo.SelectedValue.ToString(), this.ddlOrg.SelectedValue.ToString());
        this.ddlPrf.DataTextField = "ProfDescription";
        this.ddlPrf.DataValueField = "ProfId";
        this.ddlPrf.DataBind();
    }

    protected void btnOk_Click(object sender, EventArgs e)
    {
        Jalrevik.UsrInterface.Engine oUsrEngine = new Jalrevik.UsrInterface.Engine();
        // A single-element collection reused for every account: its one User is overwritten on
        // each pass and passed to UsrAdd.
        Users oUsers = new Users();
        oUsers.Add(new User());
        String error_users = "";
        // The range bounds may hold digits only; the prefix may hold letters, digits, underscore,
        // hyphen and dot.
        String regexNum = @"^[0-9]+$";
        String regexChar = @"^[a-zA-Z0-9_\-\.]+$";
        Regex f1 = new Regex(regexNum);
        Regex f2 = new Regex(regexChar);
        // All three fields are required; otherwise the three hint labels are shown instead.
        if (this.txtFinal.Text != "" && this.txtInicio.Text != "" && this.txtprefijo.Text != "")
        {
            if (f2.IsMatch(this.txtprefijo.Text))
            {
                if (f1.IsMatch(this.txtFinal.Text) && f1.IsMatch(this.txtInicio.Text))
                {
                    // When the start exceeds the end nothing is created and the method just clears
                    // the fields below.
                    if (int.Parse(this.txtInicio.Text) <= int.Parse(this.txtFinal.Text))
                    {
                        
                        try
                        {
                            // Selected verticals are read once for the whole batch; the second
                            // collection carries the ids resolved from their descriptions.
                            Verticals oSelectedVerticals = ObtenerVerticalesSel();
                            Verticals oSelectedVerticalsId = ObtenerVerticalesId(oSelectedVerticals);
                            
                            int cont = 0;
                            // cont counts the numbers already processed, including ones whose add
                            // failed, and becomes the count shown if the limit check stops the
                            // batch.
                            for (int i = int.Parse(this.txtInicio.Text); i <= int.Parse(this.txtFinal.Text); cont++, i++)
                            {
                                // The zero format is as long as the end text, e.g. prefix "emp",
                                // start "8", end "010" gives "000" and ids emp008, emp009, emp010;
                                // start "0005" with end "10" gives "05".
                                string tmp = new string('0', this.txtFinal.Text.Trim().Length);

                                // Id, password, first name and last name all receive the same
                                // prefix-plus-number value.
                                oUsers[0].UsrId = this.txtprefijo.Text + int.Parse(i.ToString()).ToString(tmp);
                                oUsers[0].UsrPwd = this.txtprefijo.Text + int.Parse(i.ToString()).ToString(tmp);
                                oUsers[0].UsrFirstName = this.txtprefijo.Text + int.Parse(i.ToString()).ToString(tmp);
                                oUsers[0].UsrLastName = this.txtprefijo.Text + int.Parse(i.ToString()).ToString(tmp);
                                oUsers[0].UsrEMail = "";
                                oUsers[0].UsrGender = "M";
                                oUsrEngine = new Jalrevik.UsrInterface.Engine();
                                // Checked before every add; the first refusal throws with the
                                // current count and abandons the remaining numbers, while accounts
                                // already created stay.
                                if (IsAddPermited(oSelectedVerticals))
                                {
                                    try
                                    {
                                        oUsrEngine.UsrAdd(oUsers, oSelectedVerticals);

                                        // Unchecked links the account to the organization only;
                                        // checked also links unit and profile, and records the
                                        // profile for each selected vertical using the resolved
                                        // ids.
                                        if (this.chkShowUoProf.Checked == false)
                                        {
                                            oEngineTools.MsvSaveOrgUsr(ddlOrg.SelectedValue.ToString(), oUsers[0].UsrId.ToString());
                                        }
                                        else
                                        {
                                            oEngineTools.MsvSaveOrgUoProfUsr(ddlOrg.SelectedValue.ToString(), ddlUo.SelectedValue.ToString(), ddlPrf.SelectedValue.ToString(), oUsers[0].UsrId.ToString());
                                            oEngineTools.MsvSaveVerticalProfUsr(oSelectedVerticalsId, ddlPrf.SelectedValue.ToString(), oUsers[0].UsrId.ToString());
                                        }

                                        continue;
                                    }
                                    catch (Exception ex)
                                    {
                                        // Only the duplicate-id message is collected for the final
                                        // alert; any other failure just moves on to the next
                                        // number.
                                        if (ex.Message.Contains("Actualmente existe un Usuario con el mismo id"))
                                        {
                                            error_users = error_users + oUsers[0].UsrId + ", ";
                                        }
                                        
                                        continue;
                                    }
                                }
                                else
                                {
                                    throw new AddNotPermitedException(cont.ToString());
                                }
                            }

                            // Reached only when the loop finishes without a limit refusal; one
                            // audit entry is written for the whole batch under the logged-in user
                            // id.
                            QueryStringHelper oQSH = new QueryStringHelper(Request.QueryString, Request["GUID"]);
                            Jalrevik.AuditInterface.Engine oEngineAudit = new Jalrevik.AuditInterface.Engine();
                            oEngineAudit.AddUsrAudit(oQSH.GetParam("UId"), 7, 9, 41, null, null, null);
                            HtmlGenericControl script = new HtmlGenericControl("script");
                            script.Attributes.Add("language", "javascript");
                            script.Attributes.Add("type", "text/javascript");
                            if (String.IsNullOrEmpty(error_users))
                            {
                                script.InnerHtml = "alert(\"" + CultureHelper.GetCustomString(m_eCulture, "strAlert", this) + " !!\");";
                            }
                            else
                            {
                                // Trailing separators are trimmed, so "emp008, emp009, " becomes
                                // "emp008, emp009." after the localized message.
                                error_users = CultureHelper.GetCustomString(m_eCulture, "strFinConUsuariosExistentes", this) + " " + error_users.TrimEnd(' ', ',') + ".";
                                script.InnerHtml = "alert(\"" + error_users + "\");";
                            }
                            // The script element is added to the placeholder so the alert runs
                            // when the returned page loads.
                            phCtl.Controls.Add(script);
                            script = null;
                            this.lblInicio.Visible = false;
                            this.lblPrf.Visible = false;
                            this.lnlFinal.Visible = false;
                        }
                        catch (AddNotPermitedException AddEx)
                        {
                            HtmlGenericControl script = new HtmlGenericControl("script");
                            script.Attributes.Add("language", "javascript");
                            script.Attributes.Add("type", "text/javascript");
                            // The doubled backslash puts a literal \n inside the JavaScript
                            // string, splitting the alert into the limit message and the number of
                            // accounts processed.
                            script.InnerHtml = "alert(\"" + 
                                CultureHelper.GetCustomString(m_eCulture, "altCantidadExcedida", this) + 
                                "\\n" + 
                                CultureHelper.GetCustomString(m_eCulture, "altCantidadUsrCreados", this) + " " + AddEx.Message + 
                                ".\");";
                            phCtl.Controls.Add(script);
                            script = null;
                        }
                    }
                }
            }
            else
            {
                // Reached when the prefix has characters outside the allowed set.
                HtmlGenericControl script = new HtmlGenericControl("script");
                script.Attributes.Add("language", "javascript");
                script.Attributes.Add("type", "text/javascript");
                script.InnerHtml = "alert(\"" + CultureHelper.GetCustomString(m_eCulture, "strPrefijo", this) + " !!\");";
                phCtl.Controls.Add(script);
                script = null;
                this.lblPrf.Visible = true;
                this.lblInicio.Visible = false;
                this.lnlFinal.Visible = false;
                this.lblPrf.Text = "";
            }

            
        }
        else
        {
            this.lblInicio.Visible = true;
            this.lblPrf.Visible = true;
            this.lnlFinal.Visible = true;
        }
        // Runs on every path, so the form always comes back with empty range and prefix fields.
        this.txtFinal.Text = "";
        this.txtInicio.Text = "";
        this.txtprefijo.Text = "";
        oUsers = null;
        oUsrEngine = null;
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Enables the unit and profile lists only when checked, matching btnOk_Click, which reads them
    /// only in that case.
    /// </summary>
    protected void chkShowUoProf_CheckedChanged(object sender, EventArgs e)
    {
        if (this.chkShowUoProf.Checked == true)
        {
            this.ddlPrf.Enabled = true;
            this.ddlUo.Enabled = true;
        }
        else
        {
            this.ddlPrf.Enabled = false;
            this.ddlUo.Enabled = false;
        } 
    }

    /// <summary>
    /// Decorates each data row with an icon and fills its user-type list; runs only while the grid
    /// is being bound, i.e. on the first request.
    /// </summary>
    protected void gridVerticals_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (this.blnExistAnyVertical)
        {
            if (e != null)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    Image oVerticalImage;
                    string strVerticalId = e.Row.Cells[0].Text.Trim();
                    string strVerticalImageExtension = ".ico";

                    oVerticalImage = new Image();
                    // Uses "<vertical id>.ico" when that file exists in the configured folder,
                    // otherwise a generic organization image.
                    if (File.Exists(this.strVerticalsImagePath + "\\" + strVerticalId + strVerticalImageExtension))
                    {
                        oVerticalImage.ImageUrl = "~/../Images/VerticalsImages/" + strVerticalId + strVerticalImageExtension;
                    }
                    else
                    {
                        oVerticalImage.ImageUrl = "~/Images/Organization16.gif";
                    }

                    oVerticalImage.Width = oVerticalImage.Height = Unit.Pixel(16);
                    oVerticalImage.ImageAlign = ImageAlign.AbsMiddle;

                    e.Row.Cells[0].Controls.Add(oVerticalImage);
                    // Once a cell has child controls they render instead of its Text, so the id is
                    // written again as a literal after the icon.
                    e.Row.Cells[0].Controls.Add(new LiteralControl(" " + strVerticalId));

                    // Iterates over a copy because the loop may remove the control from the cell's
                    // collection.
                    foreach (Control ctr in e.Row.Cells[1].Controls.Cast<Control>().ToList())
                    {
                        if (ctr.GetType() == typeof(DropDownList))
                        {
                            // For this one vertical, compared case-insensitively with spaces
                            // removed, the row gets no user-type list.
                            if (e.Row.Cells[0].Text.ToString().Trim().ToUpper().Replace(" ", "") == "PECTRABPMSUITE")
                            {
                                e.Row.Cells[1].Controls.Remove(ctr);
                            }
                            else
                            {
                                DropDownList myDrop = ctr as DropDownList;

                                // Adds one item per user type; "USRMAIN" is preselected and its
                                // trimmed name stored in a "userTypeName" attribute, while the
                                // item value keeps the untrimmed string.
                                foreach (string strType in aUserTypes)
                                {
                                    ListItem oListItem = new ListItem();
                                    if (strType.Trim().ToUpper() == "USRMAIN")
                                    {
                                        oListItem.Text = this.strFullUserType;
                                        oListItem.Selected = true;
                                        myDrop.Attributes["userTypeName"] = strType.Trim();
                                    }
                                    else
                                    {
                                        oListItem.Text = this.strTrimmedUserType;
                                    }

                                    oListItem.Value = strType;
                                    myDrop.Items.Add(oListItem);
                                }
                            }

                        }
                    }

                    oVerticalImage = null;
                }
            }
        }
    }

    /// <summary>
    /// Builds a Vertical for each checked row, using the cell text as both id and description and
    /// "UsrMain" as the user type unless the row's list has a non-empty selection.
    /// </summary>
    private Verticals ObtenerVerticalesSel()
    {
        Verticals oVerticals = new Verticals();

        if (this.gridVerticals != null && this.gridVerticals.Rows.Count > 0)
        {
            Vertical oVertical;
            DropDownList ddlUserType;

            foreach (GridViewRow grv in this.gridVerticals.Rows)
            {
                if (grv.RowType == DataControlRowType.DataRow)
                {
                    if (grv.Cells[2].FindControl("chkSelVertical") != null)
                    {
                        if ((grv.Cells[2].FindControl("chkSelVertical") as CheckBox).Checked)
                        {
                            oVertical = new Vertical();
                            oVertical.Id = grv.Cells[0].Text.Trim();
                            oVertical.Description = oVertical.Id;
                            oVertical.UserType = "UsrMain";

                            ddlUserType = (grv.Cells[1].FindControl("ddlUserType") as DropDownList);
                            if (ddlUserType != null)
                            {
                                if (ddlUserType.SelectedValue.Trim() != string.Empty)
                                {
                                    oVertical.UserType = ddlUserType.SelectedValue.Trim();
                                }
                            }
                            oVerticals.Add(oVertical);
                            oVertical = null;
                        }
                    }
                }
            }
        }

        return oVerticals;
    }

    /// <summary>
    /// Returns new Vertical objects whose Id is looked up from each description, copying
    /// description and user type; the input collection is not changed.
    /// </summary>
    private Verticals ObtenerVerticalesId(Verticals poVerticales)
    {
        Verticals oVert = new Verticals();
        Vertical oVerticalItem;
        Jalrevik.UsrInterface.Engine oVerticalEngine = new Jalrevik.UsrInterface.Engine();

        foreach (Vertical oVertical in poVerticales)
        {
            oVerticalItem = new Vertical();
            oVerticalItem.Id = oVerticalEngine.GetOneVerticalId(oVertical.Description).ToString();
            oVerticalItem.Description = oVertical.Description;
            oVerticalItem.UserType = oVertical.UserType;

            oVert.Add(oVerticalItem);
        }

        return oVert;
    }

    /// <summary>
    /// Returns true for an empty selection; otherwise it stops at the first vertical whose
    /// description and user type IsValidNewUser rejects.
    /// </summary>
    private bool IsAddPermited(Verticals poVerticales)
    {
        Jalrevik.UsrInterface.Engine oUsrEngine = new Jalrevik.UsrInterface.Engine();
        bool addIsPermited = true;

        foreach (Vertical oVertical in poVerticales)
        {
            addIsPermited = oUsrEngine.IsValidNewUser(oVertical.Description, oVertical.UserType);

            if (!addIsPermited)
            {
                break;
            }
        }

        return addIsPermited;
    }
}
