/*
 * Creates a new user together with the organizations and verticals assigned to it. Page_Init picks
 * the language and translates the labels and grid headers. Page_Load runs on every request. It
 * sets the organization grid's page size, wires the client-side check, uncheck and reverse
 * buttons, and picks the organization source by profile. It shows the verticals grid only when the
 * install is not the base suite alone, and it builds the OK button's client validation call. Grids
 * are bound only on the first request, and their row events add icons and user-type dropdowns.
 * btnOk_Click checks the input again, builds the user and its checked verticals, calls UsrAdd,
 * writes an audit entry, links the checked organizations and redirects.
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
using Jalrevik.UsrSettings;
using System.Text.RegularExpressions;
using System.IO;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using Jalrevik.AuditInterface;
using JALREVIK.BPMSuite.Common.Entities.UserManagerVertical;
using System.Collections.Generic;



public class Users_User_AddUsr : ObneDex
{
    #region declaration
    // Culture Instance (Language Selected by the user)
    private Cultures m_eCulture;

    /// <summary>
    /// Recomputed in every Page_Load. It gates the work in gridVerticals_RowDataBound and is passed
    /// to the client validator as a lowercase script boolean.
    /// </summary>
    private Boolean blnExistAnyVertical = false;
    /// <summary>
    /// Filled only when verticals are shown. Each entry becomes one item in every vertical row's
    /// dropdown.
    /// </summary>
    private String[] aUserTypes;
    /// <summary>
    /// Label for the "USRMAIN" dropdown item.
    /// </summary>
    private String strFullUserType;
    /// <summary>
    /// Label shared by every user type other than "USRMAIN".
    /// </summary>
    private String strTrimmedUserType;
    /// <summary>
    /// Server folder that is searched for a "&lt;acronym&gt;.ico" file for each vertical row.
    /// </summary>
    private String strVerticalsImagePath;
    #endregion
    #region controls
    protected HtmlGenericControl spanTitle;
    protected Panel pnlFilter;
    protected HtmlGenericControl spanAddUsers;
    protected HtmlGenericControl spanUserId;
    protected TextBox txtUsrId;
    protected HtmlGenericControl spanPwd;
    protected TextBox txtUsrPwd;
    protected HtmlGenericControl spanPwdConfirm;
    protected TextBox txtUsrConfirmPwd;
    protected HtmlGenericControl spanName;
    protected TextBox txtUsrFirstName;
    protected HtmlGenericControl spanLastName;
    protected TextBox txtUsrLastName;
    protected HtmlGenericControl spanEmail;
    protected TextBox txtUsrEMail;
    protected HtmlGenericControl spanGenero;
    protected RadioButton rdoMale;
    protected RadioButton rdoFemale;
    protected HtmlGenericControl spanAsigOrgs;
    protected Button btnUnCheckAllOrgs;
    protected Button btnCheckAllOrgs;
    protected Button btnReverseOrgs;
    protected GridView gridOrganizaciones;
    protected ObjectDataSource oDSOrgSA;
    protected ObjectDataSource oDSOrgA;
    protected HtmlGenericControl divVerticals;
    protected HtmlGenericControl spanAssignVerticals;
    protected Button btnUnCheckAllVerticals;
    protected Button btnCheckAllVerticals;
    protected Button btnReverseVerticals;
    protected GridView gridVerticals;
    protected Button btnOk;
    protected Button btnCancel;
    #endregion
    #region events
    /// <summary>
    /// Only the exact value "Spanish" in Session["Lng"] selects Spanish; anything else gives
    /// English.
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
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
        //Multilenguaje de la interfaz
        this.rdoMale.Text = CultureHelper.GetCustomString(this.m_eCulture, "GeneroM", this);
        this.rdoFemale.Text = CultureHelper.GetCustomString(this.m_eCulture, "GeneroF", this);
        // Header indices 0 to 2 assume each grid declares at least three columns in its markup.
        this.gridOrganizaciones.Columns[0].HeaderText = CultureHelper.GetCustomString(this.m_eCulture, "orgId", this);
        this.gridOrganizaciones.Columns[1].HeaderText = CultureHelper.GetCustomString(this.m_eCulture, "orgDescrption", this);
        this.gridOrganizaciones.Columns[2].HeaderText = CultureHelper.GetCustomString(this.m_eCulture, "orgSelect", this);
        this.gridVerticals.Columns[0].HeaderText = CultureHelper.GetCustomString(this.m_eCulture, "vtlId", this);
        this.gridVerticals.Columns[1].HeaderText = CultureHelper.GetCustomString(this.m_eCulture, "vtlTypeUser", this);
        this.gridVerticals.Columns[2].HeaderText = CultureHelper.GetCustomString(this.m_eCulture, "vtlAssign", this); 
       
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Tools objUserMngTools = new Tools();
        // int.Parse throws when the "UsrMngGridItemsCount" setting is missing or not numeric, so
        // the page fails to load.
        this.gridOrganizaciones.PageSize = int.Parse(objUserMngTools.UsrTabsGetWebSiteValue("UsrMngGridItemsCount"));
        Jalrevik.UsrInterface.Engine objEngine = null;
        VerticalsConfig objVerticalsConfig = null;
        
        try
        {
            QueryStringHelper objParams = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
            // Upper-casing makes the "SUPERADMIN" comparison below case-insensitive.
            String strProfId = objParams.GetParam("PId").ToUpper();
            //Nombre Usuario
            txtUsrId.Focus();
            //Check all organization
            btnCheckAllOrgs.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('CHECKALL', 'chkSelOrg')");
            //Uncheck all organization
            btnUnCheckAllOrgs.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('UNCHECKALL', 'chkSelOrg')");
            //Reverse organization
            btnReverseOrgs.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('REVERSE', 'chkSelOrg')");
            //Check all verticals
            btnCheckAllVerticals.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('CHECKALL', 'chkSelVertical', 'Header')");
            //Uncheck all verticals
            btnUnCheckAllVerticals.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('UNCHECKALL', 'chkSelVertical', 'Header')");
            //Reverse verticals
            btnReverseVerticals.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('REVERSE', 'chkSelVertical', 'Header')");

            
            objVerticalsConfig = new VerticalsConfig();
            strVerticalsImagePath = objVerticalsConfig.GetPathVerticalsImages().Trim();
           
            // Page_Load runs on every postback, so the list is cleared first to keep pUsrId from
            // being added more than once.
            this.oDSOrgA.SelectParameters.Clear();
            if (strProfId == "SUPERADMIN")
            {
                // SUPERADMIN gets the unfiltered source; every other profile gets only the
                // organizations tied to its "UId".
                gridOrganizaciones.DataSourceID = this.oDSOrgSA.ID;
            }
            else
            {
                this.oDSOrgA.SelectParameters.Add("pUsrId", TypeCode.String, objParams.GetParam("UId"));
                gridOrganizaciones.DataSourceID = this.oDSOrgA.ID;
            }

            // Binding only on the first request lets the grid rebuild from ViewState on postback,
            // so the checked boxes survive into btnOk_Click.
            if (!IsPostBack)
                gridOrganizaciones.DataBind();

            objEngine = new Jalrevik.UsrInterface.Engine();
            // With the base suite alone the vertical section is hidden and never bound, so
            // btnOk_Click finds no vertical rows.
            if (objEngine.IsOnlyJalrevikBPMSuiteInstalled())
            {
                blnExistAnyVertical = false;
                divVerticals.Visible = false;
            }
            else
            {
                blnExistAnyVertical = true;
                divVerticals.Visible = true;

                aUserTypes = objEngine.GetAllUserTypes();
                strFullUserType = CultureHelper.GetCustomString(this.m_eCulture, "MainUserType", this);
                strTrimmedUserType = CultureHelper.GetCustomString(this.m_eCulture, "SecundaryUserType", this);

                //busca todos los verticales registrados en el Warehouse
                if (!IsPostBack)
                {
                    // Bound only on the first request, like the organization grid;
                    // gridVerticals_RowDataBound fires during this DataBind.
                    gridVerticals.DataSource = objEngine.GetAllVerticals().VerticalCollection;
                    gridVerticals.DataBind();
                }
            }




            // Passes six control ClientIDs, the localized alert texts and the vertical flag
            // ("true" or "false") to the client function. A false return cancels the postback. The
            // invalid-id text comes from the Recursos resource rather than from the selected
            // culture.
            btnOk.OnClientClick = "javascript:return ValidateEmptyAddNewUsr('" + this.txtUsrId.ClientID + "', '" + this.txtUsrPwd.ClientID + "', '" + this.txtUsrConfirmPwd.ClientID + "', '" + this.txtUsrFirstName.ClientID + "', '" + this.txtUsrLastName.ClientID + "', '" + this.txtUsrEMail.ClientID + "', '" + CultureHelper.GetCustomString(this.m_eCulture, "altUserId", this) + "', '" + Jalrevik.UsrManager.FrontEnd.Properties.Recursos.altInvalidId + "', '" + CultureHelper.GetCustomString(this.m_eCulture, "altPassword", this) + "', '" + CultureHelper.GetCustomString(this.m_eCulture, "altPasswordMatch", this) + "', '" + CultureHelper.GetCustomString(this.m_eCulture, "altFirstName", this) + "', '" + CultureHelper.GetCustomString(this.m_eCulture, "altLastName", this) + "', '" + CultureHelper.GetCustomString(this.m_eCulture, "altEMail", this) + "', '" + CultureHelper.GetCustomString(this.m_eCulture, "altAssignOrganizations", this) + "', " + blnExistAnyVertical.ToString().ToLower() + ", '" + CultureHelper.GetCustomString(this.m_eCulture, "altTheLicense", this) + "', '" + CultureHelper.GetCustomString(this.m_eCulture, "altTheUserTypeMain", this) + "', '" + CultureHelper.GetCustomString(this.m_eCulture, "altTheUserTypeSecundary", this) + "', '" + CultureHelper.GetCustomString(this.m_eCulture, "altAssignVerticals", this) + "')";
        }
        catch (Exception)
        {
            // The exception is rethrown unchanged; finally only clears the local references.
            throw;
        }
        finally
        {
            objUserMngTools = null;
            objEngine = null;
            objVerticalsConfig = null;
        }
    }
    /// <summary>
    /// Each failed check throws a plain Exception before anything is created. A valid submit ends
    /// in a redirect, so the page does not render again.
    /// </summary>
    protected void btnOk_Click(object sender, EventArgs e)
    {
        Jalrevik.UsrInterface.Engine objEngine = null;
        QueryStringHelper objParams;
        Users objUsers = new Users();

        try
        {
            //Verificación de datos
            String strId = txtUsrId.Text;
            // The id is not trimmed and must be one or more letters, digits, underscores, hyphens
            // or dots. For example, "j.doe_1" passes and "j doe" fails.
            if (String.IsNullOrEmpty(strId) || !Regex.IsMatch(strId, @"^[a-zA-Z0-9_\-\.]+$"))
            {
                throw new Exception("UsrId inválido.");
            }

            // A password of only whitespace is rejected. The password is stored trimmed.
            if (String.IsNullOrEmpty(txtUsrPwd.Text.Trim()))
            {
                throw new Exception("UsrPwd inválido.");
            }

            if (String.IsNullOrEmpty(txtUsrFirstName.Text.Trim()))
            {
                throw new Exception("FirstName inválido.");
            }

            if (String.IsNullOrEmpty(txtUsrLastName.Text.Trim()))
            {
                throw new Exception("LastName inválido.");
            }

            String strMail = txtUsrEMail.Text.Trim();
            // The e-mail is optional: an empty box skips the pattern. Otherwise the text must be
            // parts joined by single separators and end in a 2 to 6 letter final label after the
            // @.
            if (!String.IsNullOrEmpty(strMail) && !Regex.IsMatch(strMail, @"^([0-9a-zA-Z]+[-._+&amp;])*[0-9a-zA-Z]+@([-0-9a-zA-Z]+[.])+[a-zA-Z]{2,6}$"))
            {
                throw new Exception("EMail inválido.");
            }

            objUsers.Add(new User());
            objUsers[0].UsrId = txtUsrId.Text;
            objUsers[0].UsrPwd = txtUsrPwd.Text.Trim();
            objUsers[0].UsrFirstName = txtUsrFirstName.Text.Trim();
            objUsers[0].UsrLastName = txtUsrLastName.Text.Trim();
            objUsers[0].UsrEMail = txtUsrEMail.Text.Trim();
            // Any state other than female checked, including neither radio being checked, is
            // stored as "M".
            if (rdoFemale.Checked)
                objUsers[0].UsrGender = "F";
            else
                objUsers[0].UsrGender = "M";

            objParams = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
            
            objEngine = new Jalrevik.UsrInterface.Engine();


            Verticals objVerticals = new Verticals();
            if (gridVerticals != null && gridVerticals.Rows.Count > 0)
                foreach (GridViewRow gridRow in gridVerticals.Rows)
                {
                    // Only data rows whose third cell holds a checked "chkSelVertical" box become
                    // verticals.
                    if ((gridRow.RowType == DataControlRowType.DataRow) && 
                        gridRow.Cells[2].FindControl("chkSelVertical") != null && (gridRow.Cells[2].FindControl("chkSelVertical") as CheckBox).Checked)
                    {
                        Vertical objVertical = new Vertical();
                        // The trimmed text of the first cell serves as both the Id and the
                        // Description.
                        objVertical.Id = gridRow.Cells[0].Text.Trim();
                        objVertical.Description = objVertical.Id;
                        // Defaults to "UsrMain" when the row has no dropdown, such as the row
                        // whose dropdown was removed at binding, or when the selection is blank.
                        objVertical.UserType = "UsrMain";
                        DropDownList ddl = gridRow.Cells[1].FindControl("ddlUserType") as DropDownList;
                        if (ddl != null && ddl.SelectedValue.Trim() != String.Empty)
                            objVertical.UserType = ddl.SelectedValue.Trim();
                        objVerticals.Add(objVertical);
                        objVertical = null;
                        
                    }
                }

            //Create user
            objEngine.UsrAdd(objUsers, objVerticals);

            //Audit
            new Jalrevik.AuditInterface.Engine().AddUsrAudit(objParams.GetParam("UId"), (Int32)TypeError.Info, (Int32)TypeTool.User, (Int32)TypeActions.Add, objUsers[0].UsrId, null, null);

            //Fijar las organizaciones para el nuevo usuario
            for (int i = 0; i < gridOrganizaciones.Rows.Count; i++)
            {
                // GridView.Rows holds only the rows of the page on display, so only the
                // organizations checked on that page are linked.
                CheckBox cb = (gridOrganizaciones.Rows[i].Cells[2].FindControl("chkSelOrg") as CheckBox);
                if (cb != null && cb.Checked)
                    objEngine.UsrSetRelacionOrg(objUsers[0].UsrId, gridOrganizaciones.Rows[i].Cells[0].Text);
            }

            //Return to users page
            objParams = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
            // Unlike Cancel, this builds a fresh encrypted query string and then appends GUID and
            // ToolId=USR.
            Response.Redirect("../Users.aspx" + objParams.GetEncryptedQueryString() + "&GUID=" + this.Request["GUID"] + "&ToolId=USR");
        }
        catch (Exception)
        {
            throw;
        }
        finally
        {
            objEngine = null;
        }
   }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Returns with the current query string unchanged and saves nothing.
        Response.Redirect("../Users.aspx?" + Request["QUERY_STRING"]);
    }
    protected void gridOrg_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // RowCreated also fires when rows are rebuilt from ViewState on postback, so these
        // attributes are applied on every request.
        if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chkSelOrg = e.Row.FindControl("chkSelOrg") as CheckBox;

            if (chkSelOrg != null)
            {
                chkSelOrg.Attributes.Remove("name");
                // Every organization checkbox gets the same "name" attribute and a "category"
                // attribute, which the client script uses to find them.
                chkSelOrg.Attributes.Add("name", "chkSelOrg");
                chkSelOrg.Attributes.Add("category", "AddUserChksOrg");
            }
        }
    }
    protected void gridOrg_DataBound(object sender, EventArgs e)
    {
        // Once a cell has child controls its Text is no longer rendered. The id is therefore read
        // first and added back as a literal after the icon.
        for (int i = 0; i < gridOrganizaciones.Rows.Count; i++)
        {
            Image img = new Image();
            img.ImageUrl = "~/Images/Organization16.gif";
            img.ImageAlign = ImageAlign.AbsMiddle;
            String strTextId = String.Empty;
            strTextId = gridOrganizaciones.Rows[i].Cells[0].Text.Trim();
            gridOrganizaciones.Rows[i].Cells[0].Controls.Add(img);
            gridOrganizaciones.Rows[i].Cells[0].Controls.Add(new LiteralControl(" " + strTextId));
            
        }
    }
    protected void gridVerticals_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Does nothing when verticals are hidden, because aUserTypes and the labels are set only
        // in that case.
        if (blnExistAnyVertical && e != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            Image img;
            String strAcronym = e.Row.Cells[0].Text.Trim();
            String strExtensionIco = ".ico";

            img = new Image();
            // For an acronym "ABC", the code checks for "<path>\ABC.ico" and, if it exists, uses
            // "~/../Images/VerticalsImages/ABC.ico"; otherwise it falls back to the organization
            // icon.
            if (File.Exists(strVerticalsImagePath + "\\" + strAcronym + strExtensionIco))
            {
                img.ImageUrl = "~/../Images/VerticalsImages/" + strAcronym + strExtensionIco;
            }
            else
                img.ImageUrl = "~/Images/Organization16.gif";

            
            // Forces the icon to 16 by 16 pixels whatever the file's own size.
            img.Width = img.Height = System.Web.UI.WebControls.Unit.Pixel(16);

            img.ImageAlign = ImageAlign.AbsMiddle;
            e.Row.Cells[0].Controls.Add(img);
            e.Row.Cells[0].Controls.Add(new LiteralControl(" " + strAcronym));

            //DropDownList
            foreach (Control ctl in new System.Collections.ArrayList(e.Row.Cells[1].Controls))
            {
                if (ctl.GetType() == typeof(DropDownList))
                {
                    // The row whose id, upper-cased with spaces removed, is "PECTRABPMSUITE" loses
                    // its dropdown, so btnOk_Click assigns it "UsrMain".
                    if (e.Row.Cells[0].Text.ToString().Trim().ToUpper().Replace(" ", "") == "PECTRABPMSUITE")
                    {
                        e.Row.Cells[1].Controls.Remove(ctl);
                        continue;
                    }

                    DropDownList ddl = ctl as DropDownList;

                    foreach (String strEach in aUserTypes)
                    {
                        ListItem liUserType = new ListItem();
                        // "USRMAIN", trimmed and in any case, gets the full label, is preselected
                        // and has its name stored in the "userTypeName" attribute. Every other
                        // type gets the shared trimmed label.
                        if (strEach.Trim().ToUpper() == "USRMAIN")
                        {
                            liUserType.Text = strFullUserType;
                            liUserType.Selected = true;

                            ddl.Attributes["userTypeName"] = strEach.Trim();
                        }
                        else
                            liUserType.Text = strTrimmedUserType;

                        // The item value keeps the type string untrimmed, while the comparison
                        // above uses a trimmed copy.
                        liUserType.Value = strEach;

                        ddl.Items.Add(liUserType);
                    }
                }
            }
            img = null;
        }
    }
    #endregion





}
