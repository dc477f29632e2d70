/*
 * Lists user accounts in a paged, sortable GridView fed by an ObjectDataSource, and lets the
 * signed-in user filter, refresh, add, edit and delete accounts. Page_Load reads the login user
 * and profile from the encrypted query string and picks the data source's select method: every
 * user for the SUPERADMIN profile, otherwise the per-user variants. It also hides the add button
 * by profile rights and translates the page. The filter and refresh handlers rewrite the select
 * method and its parameters, and the ViewState flag "Filter" records which mode is active across
 * postbacks. UsersSelected stores the returned row count in ViewState for the pager row built in
 * gridUsr_RowCreated, while gridUsr_DataBound decorates each data row and sets up its edit and
 * delete buttons.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Jalrevik.Common.WebControls;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.UsrSettings;
using Jalrevik.ProfRights;

/// <summary>
/// Page class; the protected control fields below are wired to the markup controls with the same
/// IDs.
/// </summary>
public class Users_Users : ObneDex
{
    #region Vars
    /// <summary>
    /// Vars
    /// </summary>
    private Cultures m_eCulture;
    /// <summary>
    /// Login user id, read from the "UId" query parameter on each request; sent as pUsrId or
    /// pUsrIdLogin to the per-user select methods.
    /// </summary>
    private string strUsrIdLogin;
    /// <summary>
    /// Profile id from "PId", upper-cased so the "SUPERADMIN" comparisons ignore the case the
    /// caller used.
    /// </summary>
    private string strProfIdDefault;
    private string strGenderF;
    private string strGenderM;
    #endregion

    #region Controls
    protected HtmlGenericControl spanUsers;
    protected Panel pnlFilter;
    protected HtmlGenericControl spanFilter;
    protected Button btnAplicarFiltro;
    protected Button btnAgregar;
    protected Button btnRefrescar;
    protected HtmlGenericControl spanUsrId;
    protected TextBox txtUsrId;
    protected HtmlGenericControl spanUsrFirstName;
    protected TextBox txtUsrFirstName;
    protected HtmlGenericControl spanUsrLastName;
    protected TextBox txtUsrLastName;
    protected HtmlGenericControl spanEMail;
    protected TextBox txtUsrEMail;
    protected HtmlGenericControl spanGenero;
    protected DropDownList cboUsrGenero;
    protected GridView gridUsr;
    protected HtmlGenericControl divPaging;
    protected HtmlGenericControl spanInformation;
    protected HtmlGenericControl spanPageOnetoOne;
    protected HtmlGenericControl spanCantidad;
    protected HtmlGenericControl spanUO;
    protected ObjectDataSource objDataSource;
    #endregion

    #region Events

    #region Page_Load
    /// <summary>
    /// Page_Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Handlers are not kept between requests, so this is attached on every load; it makes
        // UsersSelected run after each select the data source performs.
        this.objDataSource.Selected += new System.Web.UI.WebControls.ObjectDataSourceStatusEventHandler(UsersSelected);

        QueryStringHelper objEncryptedQueryString;

        Tools objTools = new Tools();
        // Page size comes from the website setting "UsrMngGridItemsCount"; int.Parse throws if the
        // setting is not a whole number.
        gridUsr.PageSize = int.Parse(objTools.UsrTabsGetWebSiteValue("UsrMngGridItemsCount"));

        // Built from the current query string and the "GUID" request value; GetParam then reads
        // individual values from it.
        objEncryptedQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);

        strUsrIdLogin = objEncryptedQueryString.GetParam("UId");
        strProfIdDefault = objEncryptedQueryString.GetParam("PId").ToUpper();

        //Change pwd
        if (objEncryptedQueryString.GetParam("UId") != null)
        {
            // The redirect happens only when a UId is present and ChangePwd parses as true; text
            // that is not a boolean makes bool.Parse throw, the catch ignores it, and the page
            // loads normally.
            if (!String.IsNullOrEmpty(Request["ChangePwd"]))
            {
                try
                {
                    if (bool.Parse(Request["ChangePwd"]))
                    {
                        // The raw query string is forwarded so the password page receives the same
                        // encrypted parameters.
                        Response.Redirect("User/Password/ChangePwd.aspx?" + Request["QUERY_STRING"]);
                    }
                }
                catch
                {
                    //Nothing to do
                }
            }
        }


        // In filter mode only the method name is set again; the parameters added by
        // btnAplicarFiltro_Click are left untouched here.
        if (ViewState["Filter"] != null && (bool)ViewState["Filter"])
        {
            if (strProfIdDefault == "SUPERADMIN")
            {
                objDataSource.SelectMethod = "UsrGetAllByWhere";
            }
            else
            {
                objDataSource.SelectMethod = "UsrGetAllByWhereByUser";                    
            }
        }
        else if (strProfIdDefault == "SUPERADMIN")
        {
            // Unfiltered mode for SUPERADMIN: every user, with no parameters.
            objDataSource.SelectParameters.Clear();
            objDataSource.SelectMethod = "UsrGetAll";
        }
        else
        {
            objDataSource.SelectParameters.Clear();
            // Any other profile is limited by UsrGetAllByUser to what the login user may see,
            // keyed by pUsrId.
            objDataSource.SelectParameters.Add("pUsrId", TypeCode.String, strUsrIdLogin);
            objDataSource.SelectMethod = "UsrGetAllByUser";
        }

        Engine engine = new Engine();
        // Looks up the "UsrAdd" right in "USRSEC" for the raw PId value; a result of "0" or an
        // empty one hides the add button.
        string access = engine.USR_RGT_RgtGetAccessByPrf(objEncryptedQueryString.GetParam("PId"), "USRSEC", "UsrAdd");
        if (access == "0" || string.IsNullOrEmpty(access))
        {
            btnAgregar.Visible = false;
        }

        #region Language
        // Determine selected Language
        if (Session["Lng"] != null)
        {
            // Only the exact value "Spanish" selects Spanish; any other value, or no value, falls
            // back to English.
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

        string strControlDataSource;
        // The grid is detached from its data source while the whole page is translated and
        // reattached right after, so the translation pass runs with the grid unbound.
        strControlDataSource = this.gridUsr.DataSourceID;
        this.gridUsr.DataSourceID = string.Empty;

        // Translate the Page
        CultureHelper.TranslatePage(m_eCulture, this);

        this.gridUsr.DataSourceID = strControlDataSource;

        // Columns are addressed by index: 0 last name, 1 first name, 2 id, 3 gender, 4 mail, 5
        // actions. The Cells indexes in the row handlers below depend on the same order.
        gridUsr.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UsrLastName", this);
        gridUsr.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UsrFirstName", this);
        gridUsr.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UsrId", this);
        gridUsr.Columns[3].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UsrGenero", this);
        gridUsr.Columns[4].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UsrMail", this);
        gridUsr.Columns[5].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UsrAction", this);

        // Items 0, 1 and 2 are all, female and male; the filter compares the selected value with
        // "ALL", so item 0's value must read "All" in any case.
        cboUsrGenero.Items[0].Text = CultureHelper.GetCustomString(m_eCulture, "GeneroAll", this);
        cboUsrGenero.Items[1].Text = CultureHelper.GetCustomString(m_eCulture, "GeneroF", this);
        cboUsrGenero.Items[2].Text = CultureHelper.GetCustomString(m_eCulture, "GeneroM", this);
        strGenderF = CultureHelper.GetCustomString(m_eCulture, "GeneroF", this);
        strGenderM = CultureHelper.GetCustomString(m_eCulture, "GeneroM", this);
        #endregion
    }
    #endregion


    #region Event btnAplicarFiltro(FiltrarUsuarios) Click
    /// <summary>
    /// Event btnAplicarFiltro(FiltrarUsuarios) Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAplicarFiltro_Click(object sender, EventArgs e)
    {
        string strUsrId;
        string strUsrFirstName;
        string strUsrLastName;
        string strUsrEMail;
        string strUsrGenero;

        strUsrId = txtUsrId.Text.Trim();
        strUsrFirstName = txtUsrFirstName.Text.Trim();
        strUsrLastName = txtUsrLastName.Text.Trim();
        strUsrEMail = txtUsrEMail.Text.Trim();
        strUsrGenero = cboUsrGenero.SelectedValue.Trim();

        // The filter applies only when at least one text box is filled or a specific gender is
        // chosen. For example, all boxes empty with "All" selected goes to the refresh path
        // instead.
        if (strUsrId != string.Empty || strUsrFirstName != string.Empty || strUsrLastName != string.Empty || strUsrEMail != string.Empty || strUsrGenero.ToUpper() != "ALL")
        {

            if (strProfIdDefault == "SUPERADMIN")
            {
                // ObjectDataSource matches parameters to the select method's arguments by name, so
                // these names must match the data method's signature.
                objDataSource.SelectMethod = "UsrGetAllByWhere";
                objDataSource.SelectParameters.Clear();

                objDataSource.SelectParameters.Add("pUsrId", TypeCode.String, strUsrId);
                objDataSource.SelectParameters.Add("pUsrFirstName", TypeCode.String, strUsrFirstName);
                objDataSource.SelectParameters.Add("pUsrLastName", TypeCode.String, strUsrLastName);
                objDataSource.SelectParameters.Add("pUsrEMail", TypeCode.String, strUsrEMail);

                // The "All" choice is sent as an empty string rather than the literal value.
                if(strUsrGenero.ToUpper() == "ALL")
                {
                    strUsrGenero = string.Empty;
                    objDataSource.SelectParameters.Add("pUsrGenero", TypeCode.String, string.Empty);
                }
                else
                {
                    objDataSource.SelectParameters.Add("pUsrGenero", TypeCode.String, strUsrGenero);
                }
            }
            else
            {
                // Same five filter values as for SUPERADMIN, plus pUsrIdLogin to keep the search
                // within the login user's scope.
                objDataSource.SelectMethod = "UsrGetAllByWhereByUser";
                objDataSource.SelectParameters.Clear();

                objDataSource.SelectParameters.Add("pUsrId", TypeCode.String, strUsrId);
                objDataSource.SelectParameters.Add("pUsrFirstName", TypeCode.String, strUsrFirstName);
                objDataSource.SelectParameters.Add("pUsrLastName", TypeCode.String, strUsrLastName);
                objDataSource.SelectParameters.Add("pUsrEMail", TypeCode.String, strUsrEMail);

                if (strUsrGenero.ToUpper() == "ALL")
                {
                    strUsrGenero = string.Empty;
                    objDataSource.SelectParameters.Add("pUsrGenero", TypeCode.String, string.Empty);
                }
                else
                {
                    objDataSource.SelectParameters.Add("pUsrGenero", TypeCode.String, strUsrGenero);
                }

                objDataSource.SelectParameters.Add("pUsrIdLogin", TypeCode.String, strUsrIdLogin);

            }
            // Makes Page_Load keep the filtered select method on later postbacks such as paging or
            // sorting.
            ViewState["Filter"] = true;

        }
        else
        {
            btnRefrescar_Click(null, null);
        }
    }
    #endregion


    #region Event btnRefrescar(RefrescarUsuarios) Click
    /// <summary>
    /// Event btnRefrescar(RefrescarUsuarios) Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnRefrescar_Click(object sender, EventArgs e)
    {
        //Check ObjectDataSource SelectedMethod
        if (strProfIdDefault == "SUPERADMIN")
        {
            // Same selection as the unfiltered branch of Page_Load.
            objDataSource.SelectParameters.Clear();
            objDataSource.SelectMethod = "UsrGetAll";
        }
        else
        {
            objDataSource.SelectParameters.Clear();
            objDataSource.SelectParameters.Add("pUsrId", TypeCode.String, strUsrIdLogin);
            objDataSource.SelectMethod = "UsrGetAllByUser";
        }

        //Clean controls and refresh gridVw
        gridUsr.PageIndex = 0;
        txtUsrId.Text = string.Empty;
        txtUsrFirstName.Text = string.Empty;
        txtUsrLastName.Text = string.Empty;
        txtUsrEMail.Text = string.Empty;
        // Back to the first item, which means all genders.
        cboUsrGenero.SelectedIndex = 0;

        // Clears filter mode so Page_Load keeps using the unfiltered method.
        ViewState["Filter"] = false;
    }
    #endregion


    #region Event btnAgregar(Add) Click
    /// <summary>
    /// Event btnAgregar(Add) Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAgregar_Click(object sender, System.EventArgs e)
    {
        QueryStringHelper objEncryptedQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        // The add page receives the same login context: the re-encrypted current query string, the
        // GUID and ToolId=USR.
        Response.Redirect("User/AddUsr.aspx" + objEncryptedQueryString.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=USR");
    }
    #endregion


    #region Event Edit(IconEdit) Click
    /// <summary>
    /// Event Edit(IconEdit) Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnEditUsr_Click(object sender, EventArgs e)
    {
        string strFirstName = string.Empty;
        string strLastName = string.Empty;
        string strIdUsr = string.Empty;
        string strGender = string.Empty;
        string strPicturePath = string.Empty;
        string strEMail = string.Empty;

        //Get the editing button
        Button btnEdit = (Button)sender;

        //Get information from GridView Row
        strFirstName = ((GridViewRow)btnEdit.Parent.Parent).Cells[0].Text;
        // The button sits in a template cell whose parent is the GridViewRow, so Parent.Parent
        // reaches the row; moving the button into another container would break this cast.
        strLastName = ((GridViewRow)btnEdit.Parent.Parent).Cells[1].Text;
        strIdUsr = ((GridViewRow)btnEdit.Parent.Parent).Cells[2].Text;
        strGender = ((GridViewRow)btnEdit.Parent.Parent).Cells[3].Attributes["Gender"];
        strEMail = ((GridViewRow)btnEdit.Parent.Parent).Cells[4].Text;
        strPicturePath = String.Empty;

        //Recibir parametros

        QueryStringHelper objEncryptedQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);

        // BoundField cell text is HTML-encoded by default, so it is decoded back to the plain id
        // before being added as UsrId.
        objEncryptedQueryString.AddParam("UsrId", Server.HtmlDecode(strIdUsr).Trim());

        // Response.Redirect ends the current response, so the edit page takes over from here.
        Response.Redirect("User/EditUsr.aspx" + objEncryptedQueryString.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=USR");

        objEncryptedQueryString = null;
    }
    #endregion


    #region Event btnDelete(IconDelete) Click
    /// <summary>
    /// Event btnDelete(IconDelete) Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDeleteUsr_Click(object sender, EventArgs e)
    {
        Button btnDelete;
        string strIdUsr = string.Empty;

        btnDelete = (Button)sender;
        //Obtiene el valor del campo Id
        if (btnDelete != null)
        {
            // The user id is read from column 2 of the row that holds the clicked button.
            strIdUsr = ((GridViewRow)btnDelete.Parent.Parent).Cells[2].Text.Trim();


        }
        // Deletes the account, then records an audit entry with the acting user's UId, the
        // UsrDeleted audit type, the module ids and the deleted id as the last argument.
        new Jalrevik.UsrInterface.Engine().UsrDelete(strIdUsr);

        QueryStringHelper objEncryptedQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        new Jalrevik.AuditInterface.Engine().AddUsrAudit(objEncryptedQueryString.GetParam("UId"), (int)JALREVIK.BPMSuite.Utils.LogManager.UsrAudits.UsrDeleted, (int)JALREVIK.BPMSuite.Utils.LogManager.Modules.GlobalBPMSuite, (int)JALREVIK.BPMSuite.Utils.LogManager.SysModules.Transaccion, null, null, strIdUsr);


        // Afterwards the grid returns to the unfiltered list on page 0 with the filter fields
        // cleared.
        this.btnRefrescar_Click(null, null);
    }
    #endregion


    #region Grid Events

    #region Event grid RowCreated
    /// <summary>
    /// Event grid RowCreated
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gridUsr_RowCreated(Object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null)
        {
            // On the header row, the column whose sort link matches the grid's current
            // SortExpression gets an up or down arrow.
            if (e.Row.RowType == DataControlRowType.Header)
            {
                foreach (TableCell tc in e.Row.Cells)
                {
                    if (tc.HasControls())
                    {
                        // With sorting enabled the header cell's first control is the sort
                        // LinkButton, whose CommandArgument holds the column's sort expression.
                        LinkButton lb = tc.Controls[0] as LinkButton;
                        if ((lb != null) && (this.gridUsr.SortExpression == lb.CommandArgument))
                        {
                            Image o = new Image();
                            o.ImageAlign = ImageAlign.AbsMiddle;

                            if (this.gridUsr.SortDirection == SortDirection.Ascending)
                            {
                                o.ImageUrl = "~/Images/SortAsc.gif";
                            }
                            else
                            {
                                o.ImageUrl = "~/Images/SortDes.gif";
                            }
                            // A space and then the arrow image are placed after the link text.
                            tc.Controls.Add(new LiteralControl(" "));
                            tc.Controls.Add(o);
                            o = null;
                        }
                    }
                }
            }
        }

        // Rebuilds the pager cell as a two-cell table: the left cell shows the page position and
        // the total user count, and the right cell holds the grid's own pager links.
        if (e.Row != null && e.Row.RowType == DataControlRowType.Pager)
        {
            LiteralControl ltrInformation;
            LiteralControl ltrPage;
            LiteralControl ltrOf;
            LiteralControl ltrCount;
            LiteralControl ltrUsr;
            int intGridCurrentPageIndex;
            // Shows "-1" until UsersSelected has stored a row count in ViewState.
            string strCount = "-1";

            Table t = new Table();
            t.BorderWidth = 0;
            t.Width = Unit.Percentage(100);
            t.EnableViewState = false;

            //Creates a table to hold the controls
            t.Rows.Add(new TableRow());
            t.Rows[0].Cells.Add(new TableCell());
            t.Rows[0].Cells.Add(new TableCell());
            t.Rows[0].Cells[0].Width = Unit.Percentage(50);

            ltrInformation = new LiteralControl();
            ltrInformation.ID = "ltrInformation";

            ltrPage = new LiteralControl();
            ltrPage.ID = "ltrPage";

            ltrOf = new LiteralControl();
            ltrOf.ID = "ltrOf";

            ltrCount = new LiteralControl();
            ltrCount.ID = "ltrCount";

            ltrUsr = new LiteralControl();
            ltrUsr.ID = "ltrUsr";

            ltrInformation.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingInformation", this) + ": </b>";
            ltrPage.Text = CultureHelper.GetCustomString(m_eCulture, "gridPagingPage", this) + " ";
            ltrOf.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOf", this) + " ";
            ltrCount.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingCount", this) + ": </b>";
            ltrUsr.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingUsers", this);

            // PageIndex is zero-based; for example PageIndex 2 with PageCount 5 shows page 3 of 5.
            intGridCurrentPageIndex = gridUsr.PageIndex + 1;

            if (ViewState["RowsCount"] != null)
            {
                strCount = ViewState["RowsCount"].ToString();
            }

            // Create the Information, Page and Of labels
            t.Rows[0].Cells[0].Controls.Add(ltrInformation);
            t.Rows[0].Cells[0].Controls.Add(ltrPage);
            t.Rows[0].Cells[0].Controls.Add(new LiteralControl(intGridCurrentPageIndex.ToString()));
            t.Rows[0].Cells[0].Controls.Add(ltrOf);
            t.Rows[0].Cells[0].Controls.Add(new LiteralControl(gridUsr.PageCount.ToString()));

            t.Rows[0].Cells[0].Controls.Add(new LiteralControl(" | "));
            // Create the Count labels
            t.Rows[0].Cells[0].Controls.Add(ltrCount);
            t.Rows[0].Cells[0].Controls.Add(new LiteralControl(strCount));
            t.Rows[0].Cells[0].Controls.Add(ltrUsr);
            t.Rows[0].Cells[0].HorizontalAlign = HorizontalAlign.Left;

            // Adding a control to a new parent removes it from its old collection, so the controls
            // are copied into an ArrayList first; iterating the live collection would change it
            // during enumeration.
            foreach (Control c in new System.Collections.ArrayList(e.Row.Cells[0].Controls))
            {
                t.Rows[0].Cells[1].Controls.Add(c);
            }

            t.Rows[0].Cells[1].HorizontalAlign = HorizontalAlign.Right;

            // Add the Table to the Cell's control collection
            e.Row.Cells[0].ForeColor = System.Drawing.Color.Black;
            // The table goes back into the pager cell, which is now empty after the links were
            // moved.
            e.Row.Cells[0].Controls.Add(t);
            t = null;
            ltrInformation = null;
            ltrPage = null;
            ltrOf = null;
            ltrCount = null;
            ltrUsr = null;
        }
    }
    #endregion Event grid RowCreated


    #region Event grid DataBound
    /// <summary>
    /// Event grid DataBound
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gridUsr_DataBound(object sender, EventArgs e)
    {
        Image newImg;

        QueryStringHelper objEncryptedQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);

        // divPaging is visible only when the grid has fewer than two pages, that is, when the
        // grid's own pager is not in use.
        if (gridUsr.PageCount < 2)
        {
            divPaging.Visible = true;
        }
        else
        {
            divPaging.Visible = false;
        }


        //Get Acces list for administrative tasks (User profile rights)
        string access = string.Empty;

        Engine engProfRights = new Engine();
        // Edit and delete rights are looked up once per binding and then applied to every row; a
        // result of "0" or an empty one counts as no access.
        access = engProfRights.USR_RGT_RgtGetAccessByPrf(objEncryptedQueryString.GetParam("PId"), "USRSEC", "UsrEdit");

        bool bAccessEdit = (access == "0" || string.IsNullOrEmpty(access)) ? false : true;

        access = engProfRights.USR_RGT_RgtGetAccessByPrf(objEncryptedQueryString.GetParam("PId"), "USRSEC", "UsrDelete");
        bool bAccessDelete = (access == "0" || string.IsNullOrEmpty(access)) ? false : true;


        foreach (GridViewRow row in gridUsr.Rows)
        {
            if (row != null && row.RowType == DataControlRowType.DataRow)
            {
                //Show image before username
                newImg = new Image();
                newImg.ImageUrl = "~/Images/User16.gif";
                newImg.ImageAlign = ImageAlign.AbsMiddle;

                //Get the username through the gridview row
                string struser = string.Empty;
                // The cell text is read before controls are added, because once a cell has child
                // controls its Text is no longer rendered; the name is put back as a literal after
                // the icon.
                struser = row.Cells[0].Text.Trim();

                //Add the image
                row.Cells[0].Controls.Add(newImg);
                row.Cells[0].Controls.Add(new LiteralControl(" " + struser));

                //Show gender like a  word instead of only a letter
                //Check user gender for traduction
                if (row.Cells[3].Text.ToUpper() == "F")
                {
                    // Only "F" maps to the female caption; any other letter, or an empty cell, is
                    // shown as male. The Gender attribute keeps the original letter.
                    row.Cells[3].Text = CultureHelper.GetCustomString(m_eCulture, "GeneroF", this);
                    row.Cells[3].Attributes.Add("Gender", "F");

                }
                else
                {
                    row.Cells[3].Text = CultureHelper.GetCustomString(m_eCulture, "GeneroM", this);
                    row.Cells[3].Attributes.Add("Gender", "M");
                }

                //String for button text
                Button btn_Delete = new Button();

                // The buttons come from the row template by the IDs "btnDeleteUsr" and
                // "btnEditUsr".
                btn_Delete = row.FindControl("btnDeleteUsr") as Button;
                btn_Delete.Text = CultureHelper.GetCustomString(m_eCulture, "btnDelete", this);

                Button btn_Edit = new Button();

                btn_Edit = row.FindControl("btnEditUsr") as Button;
                btn_Edit.Text = CultureHelper.GetCustomString(m_eCulture, "btnEdit", this);

                //Text for Dependece client confirmation MsgBox
                if (btn_Delete != null)
                {

                    // The client script receives the decoded, JavaScript-escaped user id and the
                    // translated messages; if validateDependence returns false, the postback for
                    // the delete is cancelled.
                    btn_Delete.OnClientClick = "javascript:return validateDependence('" + System.Web.HttpUtility.JavaScriptStringEncode(Server.HtmlDecode(row.Cells[2].Text).Trim()) + "', "
                                            + "'" + CultureHelper.GetCustomString(m_eCulture, "altHasAssigned", this)
                                            + "', '" + CultureHelper.GetCustomString(m_eCulture, "altDelegates", this) + "', "
                                            + "'" + CultureHelper.GetCustomString(m_eCulture, "altProfiles", this) + "', "
                                            + "'" + CultureHelper.GetCustomString(m_eCulture, "altOperationalUnits", this) + "', "
                                            + "'" + CultureHelper.GetCustomString(m_eCulture, "altQuestion", this) + "', "
                                            + "'" + CultureHelper.GetCustomString(m_eCulture, "altConfirm", this) + "', "
                                            + "'" + CultureHelper.GetCustomString(m_eCulture, "altQuestion2", this) + "', "
                                            + "'" + CultureHelper.GetCustomString(m_eCulture, "altAnd", this) + "')";

                    //To not delete his own user
                    if (objEncryptedQueryString.GetParam("UId") == row.Cells[2].Text.Trim())
                    {
                        // Disables the delete button on the row whose id equals the login user's
                        // UId, so users cannot delete their own account.
                        btn_Delete.Enabled = false;
                    }
                }

                //Add rights to user buttons
                if (bAccessEdit == false)
                {
                    // Buttons are hidden on every row when the profile lacks the matching right.
                    btn_Edit.Visible = false;
                }

                if (bAccessDelete == false)
                {
                    btn_Delete.Visible = false;
                }
            }
        }
    }
    #endregion

    #endregion

    #endregion

    #region Functions

    /// <summary>
    /// Runs when the data source returns its data, before the grid builds its rows, so the pager
    /// row created afterwards reads the new count. The return value is cast to DataTable, so the
    /// select methods must return one; a null return keeps the previous count.
    /// </summary>
    public void UsersSelected(object source, ObjectDataSourceStatusEventArgs e)
    {
        DataTable dt;

        if (e.ReturnValue != null)
        {
            dt = (DataTable)e.ReturnValue;

            ViewState["RowsCount"] = dt.Rows.Count.ToString();
        }
    }

   
    #endregion
}
