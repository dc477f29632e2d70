/*
 * Lets a user move users between being assigned and not assigned to one operational unit, one
 * organization at a time. Page_Init checks the profile's access right and translates captions.
 * Page_Load reads the unit from session and rebinds both master grids on every request. Each
 * master row holds a nested organization grid with checkboxes. The filter for each grid is kept in
 * session plus a ViewState flag, so rebinds, paging and saving reapply it. btnOk_Click reads both
 * grids, splits checked and unchecked organizations per user into two collections, sends them to
 * the UoUsers engine, writes an audit entry and re-runs both filters.
 */
using System;
using System.Data;
using System.Drawing;
using System.Transactions;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Jalrevik.Common.WebControls;
using Jalrevik.ProfRights;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfile;
using Jalrevik.UoUsers;
using Jalrevik.UoOrganizations;
using JALREVIK.BPMSuite.Common.Entities.UserManagerOperationalUnit;
using Jalrevik.UoInterface;
using Jalrevik.UsrInterface;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrganization;
using JALREVIK.BPMSuite.Common.Entities.UserManagerOrganizationOperationalUnit;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;
using Jalrevik.OrgInterface;
using JALREVIK.BPMSuite.Utils.Sessions;
using Jalrevik.ProfInterface;
using Jalrevik.ProfLanguages;
using Jalrevik.RssInterface;
using Jalrevik.ToolsInterface;
using Jalrevik.ProfSvcWnds;
using Jalrevik.ProfAddProps;
using Jalrevik.ProfUsers;
using Jalrevik.ProfUo;
using System.Data.SqlClient;
using Jalrevik.SrvWndInterface;

using Jalrevik.UsrSettings;
using JALREVIK.BPMSuite.Utils.LogManager;





public partial class OperationalUnits_OperationalUnit_UoAssignedUsers_UoAssignedUsers : ObneDex
{
    #region Page_Init

    /// <summary>
    /// Unit id taken from the first entry of Session["__EntitiesUo"] in Page_Load; every engine
    /// query and the uoId checkbox attribute use it.
    /// </summary>
    private string strUoId;
    /// <summary>
    /// Display language set in Page_Init; only the session value "Spanish" selects Spanish, while
    /// any other value or a missing one gives English.
    /// </summary>
    private Cultures m_eCulture;
    /// <summary>
    /// These three captions are loaded in Page_Init so they already exist when nested organization
    /// header rows are created during binding in Page_Load.
    /// </summary>
    private string strOrgIdText;
    private string strOrgDescriptionText;
    private string strAssignText;
    /// <summary>
    /// Logged-in user id from the "UId" query parameter; queries for any profile other than
    /// SUPERADMIN are scoped to it.
    /// </summary>
    private string strUsrIdLogin;
    /// <summary>
    /// Profile id from "PId", upper-cased in Page_Load so the "SUPERADMIN" comparison ignores case.
    /// </summary>
    private string strProfIdDefault;

    /// <summary>
    /// Runs before Page_Load, so the access check, the culture and the caption strings are settled
    /// before either grid is bound.
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
        QueryStringHelper queryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        Jalrevik.ProfRights.Engine oProfRigths = new Jalrevik.ProfRights.Engine();

        // The right is looked up twice with the same arguments, and a result of "0" or an empty or
        // null string denies access. For example, a profile whose right is "1" passes, while one
        // returning "0" is sent to AccessDenied with the original query string.
        if (oProfRigths.USR_RGT_RgtGetAccessByPrf(queryString.GetParam("PId"), "USRSEC", "UoUser") == "0" || string.IsNullOrEmpty(oProfRigths.USR_RGT_RgtGetAccessByPrf(queryString.GetParam("PId"), "USRSEC", "UoUser")))
        {
            // Passing true ends the response, so nothing after this runs for a denied request.
            Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);
        }

        // Free Resources
        oProfRigths = null;

        // Obtenemos el idioma configurado en la cookie de sesión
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


        // Only the unassigned grid's first four headers are translated; the assigned grid copies
        // them, so both grids need at least four columns in the same order.
        gridUnAssignedUsers.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnLastName", this);
        gridUnAssignedUsers.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnFirstName", this);
        gridUnAssignedUsers.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnUsrId", this);
        gridUnAssignedUsers.Columns[3].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnOrgs", this);

        gridAssignedUsers.Columns[0].HeaderText = gridUnAssignedUsers.Columns[0].HeaderText;
        gridAssignedUsers.Columns[1].HeaderText = gridUnAssignedUsers.Columns[1].HeaderText;
        gridAssignedUsers.Columns[2].HeaderText = gridUnAssignedUsers.Columns[2].HeaderText;
        gridAssignedUsers.Columns[3].HeaderText = gridUnAssignedUsers.Columns[3].HeaderText;

        // Kept in fields rather than applied now because the nested grid headers do not exist yet;
        // the two OrgChild RowCreated handlers write them.
        strOrgIdText = CultureHelper.GetCustomString(m_eCulture, "gridColumnOrgId", this);
        strOrgDescriptionText = CultureHelper.GetCustomString(m_eCulture, "gridColumnOrgDescription", this);
        strAssignText = CultureHelper.GetCustomString(m_eCulture, "gridColumnAssign", this);
    }

    #endregion

    #region Page_Load

    /// <summary>
    /// Binds both grids on every request, first load or postback. Filter session values are reset
    /// only on the first load.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Jalrevik.UsrSettings.Tools usrSettingsTools;
        JALREVIK.BPMSuite.Common.Entities.UserManagerOperationalUnit.OperationalUnits sessionEntitiesUo;

        QueryStringHelper queryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        strUsrIdLogin = queryString.GetParam("UId");
        // ToUpper is called directly on the parameter, so PId must be present in the query string.
        strProfIdDefault = queryString.GetParam("PId").ToUpper();

        #region FontSize

        // Registers the expand and collapse image paths as script variables, then includes
        // CollapsablePanels.js; the relative paths assume the page sits three folders below the
        // site root.
        String clientScript = @"var szPlus = ""../../../Images/Plus.gif"";
                var szMinus = ""../../../Images/Minus.gif"";
                 ";
        Page.ClientScript.RegisterClientScriptBlock(typeof(String), "Script", clientScript, true);

        Page.ClientScript.RegisterClientScriptInclude("ScriptInclude", "../../../Includes/CollapsablePanels.js");

        #endregion

        #region Datos de la afectada.

        // If the session holds no unit list, this empty collection is indexed at [0] below, so the
        // page depends on Session["__EntitiesUo"] already holding at least one unit.
        sessionEntitiesUo = new JALREVIK.BPMSuite.Common.Entities.UserManagerOperationalUnit.OperationalUnits();
        if (Session["__EntitiesUo"] != null)
        {
            sessionEntitiesUo = (JALREVIK.BPMSuite.Common.Entities.UserManagerOperationalUnit.OperationalUnits)(this.Session["__EntitiesUo"]);
        }

        strUoId = sessionEntitiesUo[0].UoId;

        #endregion

        #region ordeno los datagrid

        usrSettingsTools = new Jalrevik.UsrSettings.Tools();

        // Page size comes from the website setting UsrMngGridItemsCount, and int.Parse throws if
        // that value is missing or not numeric; both grids share the size.
        gridUnAssignedUsers.PageSize = int.Parse(usrSettingsTools.UsrTabsGetWebSiteValue("UsrMngGridItemsCount"));
        gridAssignedUsers.PageSize = gridUnAssignedUsers.PageSize;

        #endregion

        // Clearing only on first load means filters from an earlier visit do not carry in, while a
        // filter applied on this page survives its postbacks.
        if (!Page.IsPostBack)
        {
            InicializarVariablesSesion();
        }

        // This runs before any click handler in the same request, so handlers start from grids
        // already bound with the current filter; both PageIndexChanging handlers rely on the
        // DataSource set here.
        FillUsersUnAssigned();
        FillUsersAssigned();

        // Client-side uncheck-all, check-all and reverse buttons. The third argument matches the
        // category attribute given to the header checkboxes in the OrgChild RowCreated handlers.
        btnUnCheckAllUsersUnAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('UNCHECKALL', 'OrganizationUnAssigned', 'HeaderUnAssigned')");
        btnCheckAllUsersUnAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('CHECKALL', 'OrganizationUnAssigned', 'HeaderUnAssigned')");
        btnReverseUsersUnAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('REVERSE', 'OrganizationUnAssigned', 'HeaderUnAssigned')");

        btnUnCheckAllUsersAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('UNCHECKALL', 'OrganizationAssigned', 'HeaderAssigned')");
        btnCheckAllUsersAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('CHECKALL', 'OrganizationAssigned', 'HeaderAssigned')");
        btnReverseUsersAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('REVERSE', 'OrganizationAssigned', 'HeaderAssigned')");
        
        // validateDependence receives five localized phrase strings as its arguments; btnOk2
        // copies the same script so both OK buttons behave alike.
        btnOk1.Attributes.Add("onclick", "javascript:return validateDependence('OrganizationAssigned', '" + CultureHelper.GetCustomString(m_eCulture, "altTheUsr", this) + "', '" + CultureHelper.GetCustomString(m_eCulture, "altTheUo", this) + "', '" + CultureHelper.GetCustomString(m_eCulture, "altTheOrg", this) + "', '" + CultureHelper.GetCustomString(m_eCulture, "altHasAssigned", this) + "', '" + CultureHelper.GetCustomString(m_eCulture, "altDeleteRelationUsers", this) + "')");
        btnOk2.Attributes.Add("onclick", btnOk1.Attributes["onclick"]);
        
        // Sets validNavigation on the parent, then sends the parent window back to
        // OperationalUnits.aspx with the current query string, encoded for a JavaScript string.
        // Returning false prevents a postback.
        btnCancel1.Attributes.Add("onclick", "javascript:parent.validNavigation=true;window.parent.location='../../OperationalUnits.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false");
        btnCancel2.OnClientClick = btnCancel1.Attributes["onclick"];

        #region Libero elementos.

        usrSettingsTools = null;
        sessionEntitiesUo = null;

        #endregion
    }


    
    #endregion

 
    /// <summary>
    /// Binds the unassigned grid either through the active filter or with the full list. When
    /// FilterUnAssigned is true, each criterion comes from session if it is set, otherwise from its
    /// text box, and AplicarFiltroUnAssigned does the query and binding.
    /// </summary>
    protected void FillUsersUnAssigned()
    {
         string strUsrLastName;
         string strUsrFirstName;
         string strUsrId;

        if (this.ViewState["FilterUnAssigned"] != null && (bool)this.ViewState["FilterUnAssigned"])
        {
            strUsrLastName = string.Empty;
            strUsrFirstName = string.Empty;
            strUsrId = string.Empty;

            if (Session["strUsrLastName"] != null)
            {
                strUsrLastName = Session["strUsrLastName"].ToString();
            }
            else
            {
                strUsrLastName = this.txtLastNameUnAssigned.Text;
            }

            if (Session["strUsrFirstName"] != null)
            {
                strUsrFirstName = Session["strUsrFirstName"].ToString();
            }
            else
            {
                strUsrFirstName = this.txtFirstNameUnAssigned.Text;
            }

            if (Session["strUsrId"] != null)
            {
                strUsrId = Session["strUsrId"].ToString();
            }
            else
            {
                strUsrId = this.txtUserIdUnAssigned.Text;
            }

            AplicarFiltroUnAssigned(strUsrLastName, strUsrFirstName, strUsrId);
        }
        else
        {

            // Unfiltered branch: DisplayFilterUnAssigned becomes "none", whereas the filtered path
            // sets it to an empty string.
            this.ViewState["DisplayFilterUnAssigned"] = "none";

            UserOrganizations userOrganizations;
            Jalrevik.UoUsers.Engine uoUsersComponent = new Jalrevik.UoUsers.Engine();

            // SUPERADMIN gets every unassigned user for the unit; other profiles get a list
            // restricted by their own login id.
            if (strProfIdDefault == "SUPERADMIN")
            {
                userOrganizations = uoUsersComponent.UsrUnAssignedGetAllByUo(strUoId);
            }
            else
            {
                userOrganizations = uoUsersComponent.UsrUnAssignedGetAllByUoByUser(strUoId, strUsrIdLogin);
            }

            // Stored as a string in ViewState so the pager row built during DataBind, and again on
            // later postbacks, can show the total.
            this.ViewState["UnAssignedRowsCount"] = userOrganizations.Count.ToString();

            gridUnAssignedUsers.DataSource = userOrganizations.UserOrganizationCollection;
            gridUnAssignedUsers.DataBind();
        }
    }

    /// <summary>
    /// Counterpart of FillUsersUnAssigned for the assigned grid. Its session keys end in "a", as in
    /// strUsrLastNamea, so the two filters stay independent.
    /// </summary>
    protected void FillUsersAssigned()
    {
        string strUsrLastName;
        string strUsrFirstName;
        string strUsrId;

        if (this.ViewState["FilterAssigned"] != null && (bool)this.ViewState["FilterAssigned"])
        {
            strUsrLastName = string.Empty;
            strUsrFirstName = string.Empty;
            strUsrId = string.Empty;

            if (Session["strUsrLastNamea"] != null)
            {
                strUsrLastName = Session["strUsrLastNamea"].ToString();
            }
            else
            {
                strUsrLastName = this.txtLastNameAssigned.Text;
            }

            if (Session["strUsrFirstNamea"] != null)
            {
                strUsrFirstName = Session["strUsrFirstNamea"].ToString();
            }
            else
            {
                strUsrFirstName = this.txtFirstNameAssigned.Text;
            }

            if (Session["strUsrIda"] != null)
            {
                strUsrId = Session["strUsrIda"].ToString();
            }
            else
            {
                strUsrId = this.txtUserIdAssigned.Text;
            }

            AplicarFiltroAssigned(strUsrLastName, strUsrFirstName, strUsrId);
        }
        else
        {
            this.ViewState["DisplayFilterAssigned"] = "none";
            UserOrganizations userOrganizations;
            Jalrevik.UoUsers.Engine uoUsersComponent = new Jalrevik.UoUsers.Engine();

            // Same profile split as the unassigned grid: the full list for SUPERADMIN, otherwise a
            // list scoped to strUsrIdLogin.
            if (strProfIdDefault == "SUPERADMIN")
            {
                userOrganizations = uoUsersComponent.UsrAssignedGetAllByUo(strUoId);
            }
            else
            {
                userOrganizations = uoUsersComponent.UsrAssignedGetAllByUoByUser(strUoId, strUsrIdLogin);
            }

            // Read by gridAssignedUsers_RowCreated for the pager's record count.
            this.ViewState["AssignedRowsCount"] = userOrganizations.Count.ToString();

            gridAssignedUsers.DataSource = userOrganizations.UserOrganizationCollection;
            gridAssignedUsers.DataBind();
        }
    }



    /// <summary>
    /// Finds the control that caused the postback. __EVENTTARGET is filled for script-driven
    /// postbacks; when it is empty, as with a plain submit button, the form keys are scanned and
    /// the first one that resolves to a GridView is returned. Returns null when neither search
    /// finds one.
    /// </summary>
    protected Control GetPostBackControl()
    {
        Control oPostBackControl = null;
        string sPostBackControlName = string.Empty;

        sPostBackControlName = Page.Request.Params.Get("__EVENTTARGET");
        if (sPostBackControlName != null && sPostBackControlName != string.Empty)
        {
            oPostBackControl = Page.FindControl(sPostBackControlName);
        }
        else
        {
            // if __EVENTTARGET is null, iterate over the form collection to find the grid

            foreach (String asControlId in Page.Request.Form)
            {
                Control oCandidateControl = Page.FindControl(asControlId);
                if (oCandidateControl is System.Web.UI.WebControls.GridView)
                {
                    oPostBackControl = oCandidateControl;
                    break;
                }
                oCandidateControl = null;
            }
        }
        return oPostBackControl;
    }
   
    #region Accions Unassigned

    /// <summary>
    /// Trims the three criteria and stores them in session before filtering, so later Page_Load
    /// rebinds and paging keep using them. btnOk_Click calls this with null arguments, which the
    /// method never reads.
    /// </summary>
    protected void btnAplicarFiltroUnAssigned_Click(object sender, EventArgs e)
    {
        string strUsrLastName = txtLastNameUnAssigned.Text.Trim();
        Session["strUsrLastName"] = null;
        Session["strUsrLastName"] = strUsrLastName;

        string strUsrFirstName = txtFirstNameUnAssigned.Text.Trim();
        Session["strUsrFirstName"] = null;
        Session["strUsrFirstName"] = strUsrFirstName;
        
        string strUsrId = txtUserIdUnAssigned.Text.Trim();
        Session["strUsrId"] = null;
        Session["strUsrId"] = strUsrId;
        
        AplicarFiltroUnAssigned(strUsrLastName, strUsrFirstName, strUsrId);
    }

  
    /// <summary>
    /// Clearing the flag before refilling makes FillUsersUnAssigned take its unfiltered branch. The
    /// session criteria stay but are ignored until a filter is applied again. Paging then returns
    /// to the first page and the text boxes are emptied.
    /// </summary>
    protected void btnRefrescarUnAssigned_Click(object sender, EventArgs e)
    {
        this.ViewState["DisplayFilterUnAssigned"] = "none";
        this.ViewState["FilterUnAssigned"] = false;

        FillUsersUnAssigned();
        gridUnAssignedUsers.PageIndex = 0;
        txtLastNameUnAssigned.Text = string.Empty;
        txtFirstNameUnAssigned.Text = string.Empty;
        txtUserIdUnAssigned.Text = string.Empty;

    }

    /// <summary>
    /// Rebuilds the pager row as a two-cell table. The left cell shows localized page and count
    /// text, and the right cell receives the grid's own pager links.
    /// </summary>
    protected void gridUnAssignedUsers_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Pager)
        {
            Table tableFooter = new Table();

            tableFooter.BorderWidth = 0;
            tableFooter.Width = Unit.Percentage(100.0);
            tableFooter.EnableViewState = false;
            tableFooter.Rows.Add(new TableRow());
            tableFooter.Rows[0].Cells.Add(new TableCell());
            tableFooter.Rows[0].Cells.Add(new TableCell());
            tableFooter.Rows[0].Cells[0].Width = Unit.Percentage(50.0);

            LiteralControl ltrInformation = new LiteralControl();
            ltrInformation.ID = "ltrInformation";

            LiteralControl ltrPage = new LiteralControl();
            ltrPage.ID = "ltrPage";

            LiteralControl ltrOf = new LiteralControl();
            ltrOf.ID = "ltrOf";

            LiteralControl ltrCount = new LiteralControl();
            ltrCount.ID = "ltrCount";

            LiteralControl ltrUsr = new LiteralControl();
            ltrUsr.ID = "ltrUsr";




            ltrInformation.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingInformation", this) + ": </b>";
            ltrPage.Text = CultureHelper.GetCustomString(m_eCulture, "gridPagingPage", this) + " ";
            ltrOf.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOf", this) + " ";
            ltrCount.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingCount", this) + ": </b>";
            ltrUsr.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingUsers", this);


            // Example: PageIndex 2, PageCount 5 and a stored count of "87" render as Page 3 of 5 |
            // 87, with the surrounding words taken from the culture strings.
            int pageNumber = gridUnAssignedUsers.PageIndex + 1;
            string records;

            // Falls back to "0" when no count has been stored yet.
            if (this.ViewState["UnAssignedRowsCount"] != null)
            {
                records = this.ViewState["UnAssignedRowsCount"].ToString();
            }
            else
            {
                records = "0";
            }

            tableFooter.Rows[0].Cells[0].Controls.Add(ltrInformation);
            tableFooter.Rows[0].Cells[0].Controls.Add(ltrPage);
            tableFooter.Rows[0].Cells[0].Controls.Add(new LiteralControl(pageNumber.ToString()));
            tableFooter.Rows[0].Cells[0].Controls.Add(ltrOf);
            tableFooter.Rows[0].Cells[0].Controls.Add(new LiteralControl(gridUnAssignedUsers.PageCount.ToString()));
            tableFooter.Rows[0].Cells[0].Controls.Add(new LiteralControl(" | "));
            tableFooter.Rows[0].Cells[0].Controls.Add(ltrCount);
            tableFooter.Rows[0].Cells[0].Controls.Add(new LiteralControl(records));
            tableFooter.Rows[0].Cells[0].Controls.Add(ltrUsr);
            tableFooter.Rows[0].Cells[0].HorizontalAlign = HorizontalAlign.Left;

            // The links are copied into an ArrayList first because adding a control to another
            // cell removes it from its original collection, which would break a direct foreach
            // over that collection.
            foreach (Control control in new System.Collections.ArrayList(e.Row.Cells[0].Controls))
            {
                tableFooter.Rows[0].Cells[1].Controls.Add(control);
            }
            tableFooter.Rows[0].Cells[1].HorizontalAlign = HorizontalAlign.Right;
            // The table is added after the links are moved out, so the pager cell ends up
            // containing only this table.
            e.Row.Cells[0].Controls.Add(tableFooter);
            e.Row.Cells[0].ForeColor = Color.Black;

            tableFooter = null;
            ltrInformation = null;
            ltrPage = null;
            ltrOf = null;
            ltrCount = null;
            ltrUsr = null;
        }
    }

    /// <summary>
    /// divPagingUnAssigned is visible when the grid has zero or one page; with two or more pages it
    /// is hidden and the pager row from RowCreated carries the counts.
    /// </summary>
    protected void gridUnAssignedUsers_DataBound(object sender, EventArgs e)
    {
        if (gridUnAssignedUsers.PageCount < 2)
        {
            divPagingUnAssigned.Visible = true;
        }
        else
        {
            divPagingUnAssigned.Visible = false;
        }
    }

    /// <summary>
    /// Handles rows of the organization grid nested in each unassigned user row. The header gets
    /// the localized captions and a select-all checkbox, and each data row's checkboxes are tagged
    /// with the owning user.
    /// </summary>
    protected void gridUnAssignedOrgChild_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Header)
        {

            e.Row.Cells[0].Text =  strOrgIdText;
            e.Row.Cells[1].Text =  strOrgDescriptionText;
            e.Row.Cells[2].Text =  strAssignText;

            HtmlInputCheckBox chkUnAssignedAll = new HtmlInputCheckBox();


            // The nested grid sits in a cell of the outer user row, so Parent.Parent is that row.
            // Its DataItem is set only while the outer grid is being bound, which is when these
            // nested rows are created.
            GridViewRow Obj = ((GridView)sender).Parent.Parent as GridViewRow;
            chkUnAssignedAll.Attributes.Add("category", "HeaderUnAssigned");
            // The key "UnAssig" + UsrId is the same value the data-row checkboxes get as their
            // userId attribute, so CheckUnCheckAll can act on one user's organizations; for user
            // id U01 the key is "UnAssigU01".
            chkUnAssignedAll.Attributes.Add("onclick", "javascript:CheckUnCheckAll(this, 'UnAssig" + DataBinder.Eval(Obj.DataItem, "UsrId") + "')");

            string colTextUnAssigned = string.Empty;

            // Once a cell has child controls, its Text is no longer rendered, so the caption is
            // re-added as a literal ahead of the checkbox.
            colTextUnAssigned = e.Row.Cells[2].Text.Trim();
            e.Row.Cells[2].Controls.Add(new LiteralControl(colTextUnAssigned + " "));
            e.Row.Cells[2].Controls.Add(chkUnAssignedAll);

            chkUnAssignedAll = null;
        }

        if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            foreach (Control control in e.Row.Cells[2].Controls)
            {
                // An exact type comparison is used, so a subclass of HtmlInputCheckBox would not
                // be tagged.
                if (control.GetType() == typeof(HtmlInputCheckBox))
                {
                    HtmlInputCheckBox chkUnAssignedChild = control as HtmlInputCheckBox;

                    GridViewRow Obj = ((GridView)sender).Parent.Parent as GridViewRow;
                    chkUnAssignedChild.Attributes.Add("userId", "UnAssig" + DataBinder.Eval(Obj.DataItem, "UsrId"));
                }
            }
        }
    }

    /// <summary>
    /// Rebinds with the DataSource that Page_Load set earlier in this same request.
    /// </summary>
    protected void gridUnAssignedUsers_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gridUnAssignedUsers.PageIndex = e.NewPageIndex;
        gridUnAssignedUsers.DataBind();
    }

    #endregion

    #region Acciones Assigned

    /// <summary>
    /// Same steps as btnAplicarFiltroUnAssigned_Click, but with the "a"-suffixed session keys read
    /// by FillUsersAssigned.
    /// </summary>
    protected void btnAplicarFiltroAssigned_Click(object sender, EventArgs e)
    {
        string strUsrLastName = txtLastNameAssigned.Text.Trim();
        Session["strUsrLastNamea"] = null;
        Session["strUsrLastNamea"] = strUsrLastName;

        string strUsrFirstName = txtFirstNameAssigned.Text.Trim();
        Session["strUsrFirstNamea"] = null;
        Session["strUsrFirstNamea"] = strUsrFirstName;

        string strUsrId = txtUserIdAssigned.Text.Trim();
        Session["strUsrIda"] = null;
        Session["strUsrIda"] = strUsrId;

        AplicarFiltroAssigned(strUsrLastName, strUsrFirstName, strUsrId);
    }


    /// <summary>
    /// Clears the assigned filter and rebinds the full list, then resets paging and empties the
    /// text boxes.
    /// </summary>
    protected void btnRefrescarAssigned_Click(object sender, EventArgs e)
    {
        this.ViewState["DisplayFilterAssigned"] = "none";
        this.ViewState["FilterAssigned"] = false;
        FillUsersAssigned();
        gridAssignedUsers.PageIndex = 0;

        txtLastNameAssigned.Text = string.Empty;
        txtFirstNameAssigned.Text = string.Empty;
        txtUserIdAssigned.Text = string.Empty;
    }

    /// <summary>
    /// Same pager layout as gridUnAssignedUsers_RowCreated, with the total read from
    /// AssignedRowsCount.
    /// </summary>
    protected void gridAssignedUsers_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Pager)
        {
            Table tableFooter = new Table();

            tableFooter.BorderWidth = 0;
            tableFooter.Width = Unit.Percentage(100.0);
            tableFooter.EnableViewState = false;
            tableFooter.Rows.Add(new TableRow());
            tableFooter.Rows[0].Cells.Add(new TableCell());
            tableFooter.Rows[0].Cells.Add(new TableCell());
            tableFooter.Rows[0].Cells[0].Width = Unit.Percentage(50.0);

            LiteralControl ltrInformation = new LiteralControl();
            ltrInformation.ID = "ltrInformation";

            LiteralControl ltrPage = new LiteralControl();
            ltrPage.ID = "ltrPage";

            LiteralControl ltrOf = new LiteralControl();
            ltrOf.ID = "ltrOf";

            LiteralControl ltrCount = new LiteralControl();
            ltrCount.ID = "ltrCount";

            LiteralControl ltrUsr = new LiteralControl();
            ltrUsr.ID = "ltrUsr";




            ltrInformation.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingInformation", this) + ": </b>";
            ltrPage.Text = CultureHelper.GetCustomString(m_eCulture, "gridPagingPage", this) + " ";
            ltrOf.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOf", this) + " ";
            ltrCount.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingCount", this) + ": </b>";
            ltrUsr.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingUsers", this);

            int pageNumber = gridAssignedUsers.PageIndex + 1;
            string records;

            if (this.ViewState["AssignedRowsCount"] != null)
            {
                records = this.ViewState["AssignedRowsCount"].ToString();
            }
            else
            {
                records = "0";
            }

            tableFooter.Rows[0].Cells[0].Controls.Add(ltrInformation);
            tableFooter.Rows[0].Cells[0].Controls.Add(ltrPage);
            tableFooter.Rows[0].Cells[0].Controls.Add(new LiteralControl(pageNumber.ToString()));
            tableFooter.Rows[0].Cells[0].Controls.Add(ltrOf);
            tableFooter.Rows[0].Cells[0].Controls.Add(new LiteralControl(gridAssignedUsers.PageCount.ToString()));
            tableFooter.Rows[0].Cells[0].Controls.Add(new LiteralControl(" | "));
            tableFooter.Rows[0].Cells[0].Controls.Add(ltrCount);
            tableFooter.Rows[0].Cells[0].Controls.Add(new LiteralControl(records));
            tableFooter.Rows[0].Cells[0].Controls.Add(ltrUsr);
            tableFooter.Rows[0].Cells[0].HorizontalAlign = HorizontalAlign.Left;


            foreach (Control control in new System.Collections.ArrayList(e.Row.Cells[0].Controls))
            {
                tableFooter.Rows[0].Cells[1].Controls.Add(control);
            }
            tableFooter.Rows[0].Cells[1].HorizontalAlign = HorizontalAlign.Right;
            e.Row.Cells[0].Controls.Add(tableFooter);
            e.Row.Cells[0].ForeColor = Color.Black;

            tableFooter = null;
            ltrInformation = null;
            ltrPage = null;
            ltrOf = null;
            ltrCount = null;
            ltrUsr = null;
        }
    }

    /// <summary>
    /// divPagingAssinged is visible only when the assigned grid has fewer than two pages.
    /// </summary>
    protected void gridAssignedUsers_DataBound(object sender, EventArgs e)
    {
        if (gridAssignedUsers.PageCount < 2)
        {
            divPagingAssinged.Visible = true;
        }
        else
        {
            divPagingAssinged.Visible = false;
        }
    }

    /// <summary>
    /// Same as gridUnAssignedOrgChild_RowCreated, but with the "Assig" prefix and the
    /// HeaderAssigned category, so a select-all in one panel never reaches checkboxes of the other;
    /// "Assig" + "U01" gives "AssigU01".
    /// </summary>
    protected void gridAssignedOrgChild_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Header)
        {
            
            e.Row.Cells[0].Text =  strOrgIdText;
            e.Row.Cells[1].Text =  strOrgDescriptionText;
            e.Row.Cells[2].Text =  strAssignText;

            HtmlInputCheckBox chkAssignedAll = new HtmlInputCheckBox();


            GridViewRow Obj = ((GridView)sender).Parent.Parent as GridViewRow;
            chkAssignedAll.Attributes.Add("category", "HeaderAssigned");
            chkAssignedAll.Attributes.Add("onclick", "javascript:CheckUnCheckAll(this, 'Assig" + DataBinder.Eval(Obj.DataItem, "UsrId") + "')");

            string colTextAssigned = string.Empty;

            colTextAssigned = e.Row.Cells[2].Text.Trim();
            e.Row.Cells[2].Controls.Add(new LiteralControl(colTextAssigned + " "));
            e.Row.Cells[2].Controls.Add(chkAssignedAll);

            chkAssignedAll = null;
        }

        if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            foreach (Control control in e.Row.Cells[2].Controls)
            {
                if (control.GetType() == typeof(HtmlInputCheckBox))
                {
                    HtmlInputCheckBox chkAssignedChild = control as HtmlInputCheckBox;

                    GridViewRow Obj = ((GridView)sender).Parent.Parent as GridViewRow;
                    chkAssignedChild.Attributes.Add("userId", "Assig" + DataBinder.Eval(Obj.DataItem, "UsrId"));
                }
            }
        }
    }

    /// <summary>
    /// After a nested assigned-organization grid is bound, each checkbox in its third column gets
    /// usrId, uoId and orgId attributes, which put the full user, unit and organization ids on that
    /// row's checkbox.
    /// </summary>
    protected void gridAssignedOrgChild_DataBound(object sender, EventArgs e)
    {
        foreach (GridViewRow row in ((GridView)sender).Rows)
        {
            if (row != null && row.RowType == DataControlRowType.DataRow)
            {
                foreach (Control control in row.Cells[2].Controls)
                {
                    if (control.GetType() == typeof(HtmlInputCheckBox))
                    {
                        HtmlInputCheckBox chkAssignedChild = control as HtmlInputCheckBox;

                        GridViewRow Obj = ((GridView)sender).Parent.Parent as GridViewRow;
                        // The user id is read from the third cell of the outer row, the same
                        // column btnOk_Click reads, rather than from the DataItem.
                        chkAssignedChild.Attributes.Add("usrId", Obj.Cells[2].Text.Trim());
                        chkAssignedChild.Attributes.Add("uoId", strUoId);
                        // Each data row must contain the lblOrgIdAssigned label, because .Text is
                        // read on the FindControl result without a null check.
                        chkAssignedChild.Attributes.Add("orgId", ((Label)row.FindControl("lblOrgIdAssigned")).Text.Trim());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebinds with the DataSource that Page_Load set earlier in this same request.
    /// </summary>
    protected void gridAssignedUsers_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gridAssignedUsers.PageIndex = e.NewPageIndex;
        gridAssignedUsers.DataBind();
    }

    #endregion

    #region Asignar Usuarios      

    /// <summary>
    /// Collects the checkbox state of every organization row in both grids and sends it in one
    /// call. Per user row, checked organizations go into theUnassignedUserOrganization and end up
    /// in usersRight, and unchecked ones go into theAssignedUserOrganization and end up in
    /// usersLeft, for both grids alike. Example: user U01 with O1 checked and O2 unchecked gives
    /// U01{O1} in usersRight and U01{O2} in usersLeft.
    /// </summary>
    protected void btnOk_Click(object sender, EventArgs e)
    {
        UserOrganizationCollection usersLeft = new UserOrganizationCollection();
        UserOrganizationCollection usersRight = new UserOrganizationCollection();

        UserOrganization theAssignedUserOrganization;
        UserOrganization theUnassignedUserOrganization;
        Organization theOrganizationToAssign;
        HtmlInputCheckBox chkOrgUnAssigned;

        #region Unassigned            

        // Rows holds only the rows of the current page, so users on other pages are not sent.
        foreach (GridViewRow grdRowUnAssigned in gridUnAssignedUsers.Rows)
        {
            if (grdRowUnAssigned != null && grdRowUnAssigned.RowType == DataControlRowType.DataRow)
            {
                theAssignedUserOrganization = new UserOrganization();
                theUnassignedUserOrganization = new UserOrganization();

                // Column 2 holds the user id, and both entries built for this row share it.
                theAssignedUserOrganization.UsrId = grdRowUnAssigned.Cells[2].Text.Trim();
                theUnassignedUserOrganization.UsrId = grdRowUnAssigned.Cells[2].Text.Trim();

                GridView gridUnAssignedUousChild = (GridView)grdRowUnAssigned.FindControl("gridUnAssignedOrgChild");

                if (gridUnAssignedUousChild != null)
                {
                    #region Recorremos los Org de cada Usr

                    foreach (GridViewRow grdRowOrgAssigned in gridUnAssignedUousChild.Rows)
                    {
                        theOrganizationToAssign = new Organization();
                        theOrganizationToAssign.OrgId = ((Label)grdRowOrgAssigned.Cells[0].FindControl("lblOrgId")).Text;

                        chkOrgUnAssigned = new HtmlInputCheckBox();
                        // The freshly created checkbox is replaced at once by the lookup; an
                        // organization row without chkUnAssignedGridOrg is added to neither
                        // collection.
                        chkOrgUnAssigned = grdRowOrgAssigned.FindControl("chkUnAssignedGridOrg") as HtmlInputCheckBox;

                        if (chkOrgUnAssigned != null)
                        {
                            if (chkOrgUnAssigned.Checked)
                            {
                                theUnassignedUserOrganization.OrganizationCollection.Add(theOrganizationToAssign);
                            }
                            else
                            {
                                theAssignedUserOrganization.OrganizationCollection.Add(theOrganizationToAssign);
                            }
                        }

                        chkOrgUnAssigned = null;
                        theOrganizationToAssign = null;
                    }

                    #endregion
                }

                // A user enters a list only if at least one organization went to it, so a user can
                // appear in both lists, in one, or in neither.
                if (theAssignedUserOrganization.OrganizationCollection.Count > 0)
                {
                    usersLeft.Add(theAssignedUserOrganization);
                }

                if (theUnassignedUserOrganization.OrganizationCollection.Count > 0)
                {
                    usersRight.Add(theUnassignedUserOrganization);
                }

                gridUnAssignedUousChild = null;
                theAssignedUserOrganization = null;
                theUnassignedUserOrganization = null;
            }
        }
        #endregion

        #region Assigned

        // Same split for the assigned grid, using lblOrgIdAssigned and chkAssignedGridOrg. Entries
        // are appended to the same two lists, so a user id shown in both grids can occur twice in
        // one list.
        foreach (GridViewRow grdRowAssigned in gridAssignedUsers.Rows)
        {
            if (grdRowAssigned != null && grdRowAssigned.RowType == DataControlRowType.DataRow)
            {
                theAssignedUserOrganization = new UserOrganization();
                theUnassignedUserOrganization = new UserOrganization();
                theAssignedUserOrganization.UsrId = grdRowAssigned.Cells[2].Text.Trim();
                theUnassignedUserOrganization.UsrId = grdRowAssigned.Cells[2].Text.Trim();
                GridView gridAssignedUousChild = (GridView)grdRowAssigned.FindControl("gridAssignedOrgChild");

                if (gridAssignedUousChild != null)
                {
                    #region Recorremos los Org de cada Usr

                    foreach (GridViewRow grdRowOrgAssigned in gridAssignedUousChild.Rows)
                    {
                        theOrganizationToAssign = new Organization();
                        theOrganizationToAssign.OrgId = ((Label)grdRowOrgAssigned.Cells[0].FindControl("lblOrgIdAssigned")).Text;

                        chkOrgUnAssigned = new HtmlInputCheckBox();
                        chkOrgUnAssigned = grdRowOrgAssigned.FindControl("chkAssignedGridOrg") as HtmlInputCheckBox;

                        if (chkOrgUnAssigned != null)
                        {

                            if (chkOrgUnAssigned.Checked)
                            {
                                theUnassignedUserOrganization.OrganizationCollection.Add(theOrganizationToAssign);
                            }
                            else
                            {
                                theAssignedUserOrganization.OrganizationCollection.Add(theOrganizationToAssign);
                            }
                        }


                        chkOrgUnAssigned = null;
                        theOrganizationToAssign = null;
                    }

                    #endregion
                }

                if (theAssignedUserOrganization.OrganizationCollection.Count > 0)
                {
                    usersLeft.Add(theAssignedUserOrganization);
                }

                if (theUnassignedUserOrganization.OrganizationCollection.Count > 0)
                {

                    usersRight.Add(theUnassignedUserOrganization);
                }

                gridAssignedUousChild = null;
                theAssignedUserOrganization = null;
                theUnassignedUserOrganization = null;
            }
        }

        #endregion

        Jalrevik.UoUsers.Engine usrOrganizationComponent = new Jalrevik.UoUsers.Engine();

        // Called once, after both grids have been fully read, with the unit id and both lists.
        usrOrganizationComponent.UsersAddToUoByOrg(strUoId, usersLeft, usersRight);

        #region Audit
        // The audit entry uses the logged-in user id from UId, fixed numeric codes and null for
        // the remaining arguments.
        QueryStringHelper queryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        Jalrevik.AuditInterface.Engine component = new Jalrevik.AuditInterface.Engine();
        component.AddUsrAudit(queryString.GetParam("UId"), 7, 3, 17, null, null, null);
        #endregion

        // Re-running both filter handlers re-reads the text boxes, stores them in session and
        // rebinds each grid, or refreshes it unfiltered when its boxes are empty, so the grids
        // show the saved assignments starting from page one.
        btnAplicarFiltroUnAssigned_Click(null, null);
        btnAplicarFiltroAssigned_Click(null, null);


        // Liberamos elementos.
        usersLeft = null;
        usersRight = null;
        theAssignedUserOrganization = null;
        theUnassignedUserOrganization = null;
        theOrganizationToAssign = null;
        chkOrgUnAssigned = null;
    }

    #endregion
    #region Privados

    // Filtro Assignadas
    private void AplicarFiltroAssigned(string pstrUsrLastName, string pstrUsrFirstName, string pstrUsrId)
    {
        // Any non-empty criterion turns filtering on, and blank criteria are passed to the engine
        // as empty strings. With all three empty, it falls back to btnRefrescarAssigned_Click,
        // which clears the filter and rebinds the full list.
        if (pstrUsrLastName != string.Empty || pstrUsrFirstName != string.Empty || pstrUsrId != string.Empty)
        {
            UserOrganizations userOrganizations;
            
            Jalrevik.UoUsers.Engine uoUsersComponent = new Jalrevik.UoUsers.Engine();
            this.ViewState["FilterAssigned"] = true;

            this.ViewState["DisplayFilterAssigned"] = "";

            if (strProfIdDefault == "SUPERADMIN")
            {
                userOrganizations = uoUsersComponent.UsrAssignedGetAllByUoByWhere(strUoId, pstrUsrLastName, pstrUsrFirstName, pstrUsrId);
            }
            else
            {
                userOrganizations = uoUsersComponent.UsrAssignedGetAllByUoByWhereByUser(strUoId, pstrUsrLastName, pstrUsrFirstName, pstrUsrId, strUsrIdLogin);
            }

            // The count is kept for the pager as in the unfiltered path; PageIndex is reset to the
            // first page after binding.
            this.ViewState["AssignedRowsCount"] = userOrganizations.Count.ToString();

            gridAssignedUsers.DataSource = userOrganizations.UserOrganizationCollection;
            gridAssignedUsers.DataBind();
            gridAssignedUsers.PageIndex = 0;

            uoUsersComponent = null;
            userOrganizations = null;
        }
        else
        {
            btnRefrescarAssigned_Click(null, null);
        }
    }

    // Filtro Unassignadas
    private void AplicarFiltroUnAssigned(string pstrUsrLastName, string pstrUsrFirstName, string pstrUsrId)
    {
        // Same rule as AplicarFiltroAssigned: one non-empty criterion enables the filter, and all
        // three empty hands off to btnRefrescarUnAssigned_Click.
        if (pstrUsrLastName != string.Empty || pstrUsrFirstName != string.Empty || pstrUsrId != string.Empty)
        {
            UserOrganizations userOrganizations;

            Jalrevik.UoUsers.Engine uoUsersComponent = new Jalrevik.UoUsers.Engine();
            this.ViewState["FilterUnAssigned"] = true;

            this.ViewState["DisplayFilterUnAssigned"] = "";

            if (strProfIdDefault == "SUPERADMIN")
            {
                userOrganizations = uoUsersComponent.UsrUnAssignedGetAllByUoByWhere(strUoId, pstrUsrLastName, pstrUsrFirstName, pstrUsrId);
            }
            else
            {
                userOrganizations = uoUsersComponent.UsrUnAssignedGetAllByUoByWhereByUser(strUoId, pstrUsrLastName, pstrUsrFirstName, pstrUsrId, strUsrIdLogin);
            }

            // Stored for gridUnAssignedUsers_RowCreated, which shows it in the pager footer.
            this.ViewState["UnAssignedRowsCount"] = userOrganizations.Count.ToString();

            gridUnAssignedUsers.DataSource = userOrganizations.UserOrganizationCollection;
            gridUnAssignedUsers.DataBind();
            gridUnAssignedUsers.PageIndex = 0;

            uoUsersComponent = null;
            userOrganizations = null;
        }
        else
        {
            btnRefrescarUnAssigned_Click(null, null);
        }
    }

    /// <summary>
    /// Sets the six filter keys, three per grid, to null; Page_Load calls this only on the first
    /// load.
    /// </summary>
    private void InicializarVariablesSesion()
    {
        #region Limpiamos las variables de session.

        if (Session["strUsrLastNamea"] != null)
        {
            Session["strUsrLastNamea"] = null;
        }

        if (Session["strUsrFirstNamea"] != null)
        {
            Session["strUsrFirstNamea"] = null;
        }

        if (Session["strUsrIda"] != null)
        {
            Session["strUsrIda"] = null;
        }

        if (Session["strUsrLastName"] != null)
        {
            Session["strUsrLastName"] = null;
        }

        if (Session["strUsrFirstName"] != null)
        {
            Session["strUsrFirstName"] = null;
        }

        if (Session["strUsrId"] != null)
        {
            Session["strUsrId"] = null;
        }
        #endregion
    }

    #endregion
}
