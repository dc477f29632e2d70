/*
 * Lets a user change which organization and operational-unit pairs are assigned to the current
 * profile, and which pair is its default. Page_Init checks access rights and picks the display
 * language. Page_Load loads the profile from session, seeds the default pair and binds an
 * unassigned grid and an assigned grid; each organization row holds a nested grid of units with a
 * checkbox and a radio button. Row and data-bound handlers tag these inputs with attributes for
 * the client scripts, and ViewState flags make the fill methods reapply active filters. The OK
 * handler turns the check states into assign, unassign and default lists, saves them, resyncs the
 * profile's users, writes an audit entry and rebinds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Jalrevik.Common.WebControls;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.ProfRights;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfile;
using JALREVIK.BPMSuite.Common.Entities.UserManagerOperationalUnit;
using JALREVIK.BPMSuite.Common.Entities.UserManagerOrganizationOperationalUnit;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrganization;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserVertical;

using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using JALREVIK.BPMSuite.Utils.LogManager;
using Image = System.Web.UI.WebControls.Image;

public partial class Profiles_Profile_AssignedUos_AssignedUos : ObneDex
{
    /// <summary>
    /// Chosen again on every request in Page_Init from Session["Lng"]; only the exact value
    /// "Spanish" selects Spanish.
    /// </summary>
    private Cultures m_eCulture = Cultures.English;
    /// <summary>
    /// Id of the profile being edited, taken from the first entry of the Profiles collection in
    /// Session["__EntitiesProf"].
    /// </summary>
    private string strProfId;
    /// <summary>
    /// This field and the three after it hold the localized child-grid header captions. They are
    /// plain fields, not view state, so Page_Init fills them again on every request before any
    /// child grid row is created.
    /// </summary>
    private string strUoIdText;
    private string strUoDescriptionText;
    private string strAssignText;
    private string strDefaultText;
    /// <summary>
    /// The UId query parameter; it scopes the user-level queries and is also the user recorded by
    /// the audit call.
    /// </summary>
    private string strUsrIdLogin;
    /// <summary>
    /// The PId query parameter, upper-cased, so comparing it with "SUPERADMIN" ignores case; that
    /// match selects the profile-level queries instead of the user-scoped ones.
    /// </summary>
    private string strProfIdDefault;

    #region Page_Init
    /*=====================================================================
		Nombre:     Page_Init
		Propósito: Evento donde se inicializa la ejecución de la página.

	=====================================================================*/
    protected void Page_Init(object sender, EventArgs e)
    {
        // Parameters are read through this helper from the query string together with the GUID
        // request value; Page_Load and the OK handler build their own instances the same way.
        QueryStringHelper oQuery = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);

        //Validacion de privilegios de la funcionalidad
        Jalrevik.ProfRights.Engine oEngine = new Jalrevik.ProfRights.Engine();
        // Access to the "USRSEC"/"PrfOrgs" function is denied when the rights engine returns "0"
        // or an empty or null string for the PId profile; any other value lets the page continue.
        if (oEngine.USR_RGT_RgtGetAccessByPrf(oQuery.GetParam("PId"), "USRSEC", "PrfOrgs") == "0"
            || String.IsNullOrEmpty(oEngine.USR_RGT_RgtGetAccessByPrf(oQuery.GetParam("PId"), "USRSEC", "PrfOrgs")))
        {
            // Passing true ends the response, so nothing below runs for a denied request; the
            // original query string is forwarded to the access-denied page.
            this.Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + this.Request["QUERY_STRING"], true);
        }
        oEngine = null;

        //CULTURA

        if (this.Session["Lng"] != null)
        {
            // A missing session value and any value other than "Spanish" both fall back to
            // English.
            if (this.Session["Lng"].ToString() == "Spanish")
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
            // Column header texts are stored in the grid's view state, so they only need
            // translating on the first request and survive later postbacks.
            CultureHelper.TranslatePage(m_eCulture, this);

            this.gridUnAssignedOrg.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnOrgId", this);
            this.gridUnAssignedOrg.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnOrgDescription", this);
            this.gridUnAssignedOrg.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnUos", this);

            // Both outer grids share the same three column captions, so the assigned grid copies
            // them from the unassigned grid instead of looking them up again.
            this.gridAssignedOrg.Columns[0].HeaderText = this.gridUnAssignedOrg.Columns[0].HeaderText;
            this.gridAssignedOrg.Columns[1].HeaderText = this.gridUnAssignedOrg.Columns[1].HeaderText;
            this.gridAssignedOrg.Columns[2].HeaderText = this.gridUnAssignedOrg.Columns[2].HeaderText;
        }

        // These captions are applied in the child grids' header RowCreated handlers, which also
        // run on postbacks, so they must be set on every request.
        strUoIdText = CultureHelper.GetCustomString(m_eCulture, "gridColumnUoId", this);
        strUoDescriptionText = CultureHelper.GetCustomString(m_eCulture, "gridColumnUoDescription", this);
        strAssignText = CultureHelper.GetCustomString(m_eCulture, "gridColumnAssign", this);
        strDefaultText = CultureHelper.GetCustomString(m_eCulture, "gridColumnDefault", this);
    }
    #endregion

    #region Page_Load
    /*=====================================================================
		Nombre:     Page_Load
		Propósito: Evento donde se carga la página.

	=====================================================================*/
    protected void Page_Load(object sender, EventArgs e)
    {
        Jalrevik.UsrSettings.Tools oTools;
        Profiles oProfiles;

        QueryStringHelper oQuery = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
        // Read on every request because the fill and filter methods use both values and fields do
        // not persist between requests.
        strUsrIdLogin = oQuery.GetParam("UId");
        strProfIdDefault = oQuery.GetParam("PId").ToUpper();

        Control ctrlPostBackControl;
        String[] strTempUosAssigned;

        // Defines the plus and minus image URLs as global script variables; they are resolved on
        // the server so the virtual path is correct wherever the application is mounted.
        String sScript = @"var szPlus = """ + Page.ResolveUrl("~/Images/Plus.gif") + @""";
                var szMinus = """ + Page.Page.ResolveUrl("~/Images/Minus.gif") + @""";
               ";
        Page.ClientScript.RegisterClientScriptBlock(typeof(string), "Script", sScript, true);
        // The collapsible panels script is included after the variable block.
        Page.ClientScript.RegisterClientScriptInclude("ScriptInclude", Page.ResolveUrl("~/Includes/CollapsablePanels.js"));

        oProfiles = new Profiles();
        // Without a session entry the collection stays empty, which leads to the redirect below.
        if (Session["__EntitiesProf"] != null)
        {
            oProfiles = (Profiles)Session["__EntitiesProf"];
        }
        // With no profile in session there is nothing to edit, so the user goes back to the
        // profile list with the same query string; the true argument stops the page here.
        if (oProfiles.Count == 0)
        {
            this.Response.Redirect("../../Profiles.aspx?" + this.Request["QUERY_STRING"], true);
        }
        // Only the first profile in the collection is edited.
        strProfId = oProfiles[0].ProfId;

        //Si no hay configurado un perfil por default vuelve a calcular.
        if (this.hidOrgIdUoId.Value == string.Empty)
        {
            strTempUosAssigned = new String[2];
            strTempUosAssigned = (new Jalrevik.ProfUo.Engine()).UoGetDefaultByProf(strProfId);
            // The hidden field holds the default pair as "OrgId-UoId"; for an organization "A1"
            // and unit "U7" it becomes "A1-U7". Being posted back, it is computed only while
            // empty, and the assigned child grids compare each row against it to pre-check the
            // default radio button.
            this.hidOrgIdUoId.Value = strTempUosAssigned[0].ToString() + "-" + strTempUosAssigned[1].ToString();
            strTempUosAssigned = null;
        }

        oTools = new Jalrevik.UsrSettings.Tools();
        // The page size comes from the website setting "UsrMngGridItemsCount"; int.Parse throws if
        // that value is not an integer. Both grids use the same size.
        this.gridUnAssignedOrg.PageSize = int.Parse(oTools.UsrTabsGetWebSiteValue("UsrMngGridItemsCount"));
        this.gridAssignedOrg.PageSize = this.gridUnAssignedOrg.PageSize;

        if (!IsPostBack)
        {
            // First request: bind both grids from the engine, or through the active filter if one
            // is flagged in ViewState.
            FillUoUnAssigned();
            FillUoAssigned();
        }

        ctrlPostBackControl = GetPostBackControl();
        // When a grid raised the postback (for example a pager link), both grids are rebound here,
        // before postback events run. This leaves a DataSource in place so that the
        // PageIndexChanging handlers, which only call DataBind, have data to bind.
        if (ctrlPostBackControl != null && ctrlPostBackControl.GetType() == typeof(System.Web.UI.WebControls.GridView))
        {
            FillUoUnAssigned();
            FillUoAssigned();
        }

        //User Organization
        btnUnCheckAllUosUnAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('UNCHECKALL', 'OperationalUnitUnAssigned', 'HeaderUnAssigned')");
        // The check-all, uncheck-all and reverse buttons act only on client side; each passes the
        // checkbox category and header category of its own grid, so the unassigned and assigned
        // sets never affect each other.
        btnCheckAllUosUnAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('CHECKALL', 'OperationalUnitUnAssigned', 'HeaderUnAssigned')");
        btnReverseUosUnAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('REVERSE', 'OperationalUnitUnAssigned', 'HeaderUnAssigned')");

        // Same three buttons for the assigned grid, using the "Assigned" category names.
        btnUnCheckAllUosAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('UNCHECKALL', 'OperationalUnitAssigned', 'HeaderAssigned')");
        btnCheckAllUosAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('CHECKALL', 'OperationalUnitAssigned', 'HeaderAssigned')");
        btnReverseUosAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('REVERSE', 'OperationalUnitAssigned', 'HeaderAssigned')");

        // The client-side check receives the checkbox category, seven localized message texts and
        // the profile id, in that argument order.
        btnOk1.Attributes.Add("onclick", "javascript:validateDependence('OperationalUnitAssigned', '"
            + CultureHelper.GetCustomString(m_eCulture, "altTheUo", this) + "', '"
            + CultureHelper.GetCustomString(m_eCulture, "altTheOrg", this) + "', '"
            + CultureHelper.GetCustomString(m_eCulture, "altTheProf", this) + "', '"
            + CultureHelper.GetCustomString(m_eCulture, "altHasAssigned", this) + "', '"
            + CultureHelper.GetCustomString(m_eCulture, "altDeleteRelationUsers", this) + "', '"
            + CultureHelper.GetCustomString(m_eCulture, "altHasAssignedProcess", this) + "', '"
            + CultureHelper.GetCustomString(m_eCulture, "altDeleteRelationProcess", this) + "', '"
            + strProfId
            + "', '" + CultureHelper.GetCustomString(m_eCulture, "altIsDefaultProfile", this) + "')");

        // Both OK buttons run the same client check.
        btnOk2.Attributes.Add("onclick", this.btnOk1.Attributes["onclick"]);

        // The query string is JavaScript-encoded so quotes in it cannot break the script literal;
        // setting parent.validNavigation and returning false sends the parent window back to the
        // profile list without posting back.
        btnCancel1.OnClientClick = "javascript:parent.validNavigation=true;window.parent.location='../../Profiles.aspx?" + HttpUtility.JavaScriptStringEncode(this.Request["QUERY_STRING"]) + "';return false;";
        btnCancel2.OnClientClick = this.btnCancel1.OnClientClick;
    }
    #endregion

    /// <summary>
    /// Binds the unassigned grid. While the unassigned filter flag is true it hands off to the
    /// filter handler, which queries with the filter text boxes instead.
    /// </summary>
    protected void FillUoUnAssigned()
    {
        //If Filtered
        if (this.ViewState["FilterUnAssigned"] != null && Convert.ToBoolean(this.ViewState["FilterUnAssigned"]))
        {
            // If both filter boxes are empty, the filter handler calls the refresh handler, which
            // clears the flag and comes back here, so the recursion ends after one round.
            this.btnAplicarFiltroUnAssigned_Click(null, null);

            return;
        }

        // "none" marks the filter as not displayed; the filter handler sets it to an empty string.
        this.ViewState["DisplayFilterUnAssigned"] = "none";

        OrganizationOperationalUnits oOrgForAssignUnAssignList;

        Jalrevik.ProfUo.Engine oEnginer = new Jalrevik.ProfUo.Engine();

        // SUPERADMIN lists every unassigned pair for the profile; any other PId limits the list to
        // what the logged-in user can see.
        if (strProfIdDefault == "SUPERADMIN") // NIVEL PERFIL
        {
            oOrgForAssignUnAssignList = oEnginer.UoUnAssignedGetAllByProf(strProfId);
        }
        else
        {
            //NIVEL USUARIO
            oOrgForAssignUnAssignList = oEnginer.UoUnAssignedGetAllByProfByUser(strProfId, strUsrIdLogin);
        }

        // Stored as a string for the pager row, which shows it as the total count.
        this.ViewState["UnAssignedRowsCount"] = oOrgForAssignUnAssignList.Count.ToString();

        // The collection's Count is the value shown as the total in the pager.
        this.gridUnAssignedOrg.DataSource = oOrgForAssignUnAssignList.OrganizationOperationalUnitCollection;
        this.gridUnAssignedOrg.DataBind();
    }

    /// <summary>
    /// Mirror of FillUoUnAssigned for the assigned grid, using the assigned filter flag, the
    /// "AssignedRowsCount" key and the assigned engine queries.
    /// </summary>
    protected void FillUoAssigned()
    {
        //If Filtered
        if (this.ViewState["FilterAssigned"] != null && Convert.ToBoolean(this.ViewState["FilterAssigned"]))
        {
            this.btnAplicarFiltroAssigned_Click(null, null);

            return;
        }

        this.ViewState["DisplayFilterAssigned"] = "none";

        OrganizationOperationalUnits oOrgForAssignUnAssignList;

        Jalrevik.ProfUo.Engine oEnginer = new Jalrevik.ProfUo.Engine();

        if (strProfIdDefault == "SUPERADMIN") // NIVEL PERFIL
        {
            oOrgForAssignUnAssignList = oEnginer.UoAssignedGetAllByProf(strProfId);
        }
        else
        {
            //NIVEL USUARIO
            oOrgForAssignUnAssignList = oEnginer.UoAssignedGetAllByProfByUser(strProfId, strUsrIdLogin);
        }

        this.ViewState["AssignedRowsCount"] = oOrgForAssignUnAssignList.Count.ToString();

        this.gridAssignedOrg.DataSource = oOrgForAssignUnAssignList.OrganizationOperationalUnitCollection;
        this.gridAssignedOrg.DataBind();
    }

    #region GetPostBackControl
    /*=====================================================================
		Namespace:  5.ObneDex - AssignedUos

		Propósito:  Obtiene el control que genero el PostBack.
	=====================================================================*/
    protected Control GetPostBackControl() 
    {
        // Returns the control that caused the postback, or null when none can be found.
        Control PostBackControlInstance = null;
        string ctrlname = string.Empty;

        // ASP.NET puts the unique id of the control that called __doPostBack into the
        // __EVENTTARGET form field.
        ctrlname = Page.Request.Params.Get("__EVENTTARGET");
        

        //Paso por Event Target
        if (ctrlname != null && ctrlname != string.Empty)
        {
            // Page.FindControl can resolve the unique id, whose segments are separated by '$'.
            PostBackControlInstance = Page.FindControl(ctrlname);
        }
        else
        {
            // With no event target, the first form key that resolves to a GridView is taken; any
            // other control found this way is ignored.
            foreach (string strItemControl in Page.Request.Form)
            {
                Control ctrlTemp = Page.FindControl(strItemControl);
                if (ctrlTemp is GridView)
                {
                    PostBackControlInstance = ctrlTemp;
                    break;
                }

                ctrlTemp = null;
            }
        }

        return PostBackControlInstance;
    }
    #endregion

    #region OrgUnAssigned - Filter

    /// <summary>
    /// Rebinds the unassigned grid with the text in the two filter boxes. At least one non-blank
    /// box is needed; otherwise the filter is cleared through the refresh handler.
    /// </summary>
    protected void btnAplicarFiltroUnAssigned_Click(object sender, EventArgs e)
    {
        // Values are trimmed, so input made only of spaces counts as empty.
        if (txtOrgIdUnAssigned.Text.Trim() != string.Empty || txtOrgDescriptionUnAssigned.Text.Trim() != string.Empty)
        {
            OrganizationOperationalUnits oOrgForAssignUnAssignList;

            Jalrevik.ProfUo.Engine oEnginer = new Jalrevik.ProfUo.Engine();

            if (strProfIdDefault == "SUPERADMIN") // NIVEL PERFIL
            {
                // The same SUPERADMIN split as in FillUoUnAssigned, with the trimmed id and
                // description passed as filter values.
                oOrgForAssignUnAssignList = oEnginer.UoUnAssignedGetAllByWhereByProf(strProfId, txtOrgIdUnAssigned.Text.Trim(), txtOrgDescriptionUnAssigned.Text.Trim());
            }
            else
            {
                //NIVEL USUARIO
                oOrgForAssignUnAssignList = oEnginer.UoUnAssignedGetAllByWhereByProfByUser(strProfId, txtOrgIdUnAssigned.Text.Trim(), txtOrgDescriptionUnAssigned.Text.Trim(), strUsrIdLogin);
            }

            this.gridUnAssignedOrg.DataSource = oOrgForAssignUnAssignList.OrganizationOperationalUnitCollection;
            this.gridUnAssignedOrg.DataBind();

            this.ViewState["UnAssignedRowsCount"] = oOrgForAssignUnAssignList.Count.ToString();
            // Setting the flag makes later calls to FillUoUnAssigned, such as the rebind after
            // grid postbacks and after saving, reapply this filter.
            this.ViewState["FilterUnAssigned"] = true;
            this.ViewState["DisplayFilterUnAssigned"] = "";

            oEnginer = null;
            oOrgForAssignUnAssignList = null;
        }
        else
        {
            // Clears both boxes and returns to the full list.
            btnRefrescarUnAssigned_Click(null, null);
        }
    }

    /// <summary>
    /// Drops the unassigned filter: clears the flags first so FillUoUnAssigned loads the full list,
    /// then resets to the first page and clears the filter boxes.
    /// </summary>
    protected void btnRefrescarUnAssigned_Click(object sender, EventArgs e)
    {
        this.ViewState["DisplayFilterUnAssigned"] = "none";
        this.ViewState["FilterUnAssigned"] = false;

        FillUoUnAssigned();

        this.gridUnAssignedOrg.PageIndex = 0;

        this.txtOrgIdUnAssigned.Text = string.Empty;
        this.txtOrgDescriptionUnAssigned.Text = string.Empty;
    }
    #endregion

    #region OrgUnAssigned

    /// <summary>
    /// Replaces the content of the pager row with a two-cell table: a localized summary on the left
    /// and the grid's own page links on the right.
    /// </summary>
    protected void gridUnAssignedOrg_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Pager)
        {
            Table oTable = new Table();
            oTable.BorderWidth = 0;
            oTable.Width = Unit.Percentage(100);
            oTable.EnableViewState = false;

            oTable.Rows.Add(new TableRow());
            oTable.Rows[0].Cells.Add(new TableCell());
            oTable.Rows[0].Cells.Add(new TableCell());
            oTable.Rows[0].Cells[0].Width = Unit.Percentage(50);

            LiteralControl ltrInformation = new LiteralControl();
            ltrInformation.ID = "ltrInformation";

            LiteralControl ltrPage = new LiteralControl();
            ltrPage.ID = "ltrPage";

            LiteralControl ltrOf = new LiteralControl(); ;
            ltrOf.ID = "ltrOf";

            LiteralControl ltrCount = new LiteralControl(); ;
            ltrCount.ID = "ltrCount";

            LiteralControl ltrOrg = new LiteralControl(); ;
            ltrOrg.ID = "ltrOrg";

            ltrInformation.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingInformation", this) + ": </b>";

            ltrPage.Text = CultureHelper.GetCustomString(m_eCulture, "gridPagingPage", this) + " ";

            ltrOf.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOf", this) + " ";

            ltrCount.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingCount", this) + ": </b>";

            ltrOrg.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOrgs", this);

            // PageIndex starts at zero; with PageIndex 0, PageCount 3 and a stored count of "25"
            // the summary reads like "Page 1 of 3 | Count: 25" followed by the organizations text.
            int iCurrentPage = this.gridUnAssignedOrg.PageIndex + 1;
            string strRowsCount;

            // The count is written to ViewState by the fill and filter methods; "0" is shown
            // before any count has been stored.
            if (this.ViewState["UnAssignedRowsCount"] != null)
            {
                strRowsCount = this.ViewState["UnAssignedRowsCount"].ToString();
            }
            else
            {
                strRowsCount = "0";
            }

            oTable.Rows[0].Cells[0].Controls.Add(ltrInformation);
            oTable.Rows[0].Cells[0].Controls.Add(ltrPage);
            oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(iCurrentPage.ToString()));
            oTable.Rows[0].Cells[0].Controls.Add(ltrOf);
            oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(this.gridUnAssignedOrg.PageCount.ToString()));
            oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(" | "));
            oTable.Rows[0].Cells[0].Controls.Add(ltrCount);
            oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(strRowsCount));
            oTable.Rows[0].Cells[0].Controls.Add(ltrOrg);
            oTable.Rows[0].Cells[0].HorizontalAlign = HorizontalAlign.Left;

            // Adding a control to another parent removes it from its old collection, so the loop
            // walks a copy to avoid changing the collection it is enumerating.
            foreach (Control childControl in new System.Collections.ArrayList(e.Row.Cells[0].Controls))
            {
                oTable.Rows[0].Cells[1].Controls.Add(childControl);
            }

            oTable.Rows[0].Cells[1].HorizontalAlign = HorizontalAlign.Right;

            // The new table becomes the only content of the pager cell, since every original pager
            // control has already been moved into it.
            e.Row.Cells[0].Controls.Add(oTable);
            e.Row.Cells[0].ForeColor = Color.Black;
            oTable = null;
            ltrInformation = null;
            ltrPage = null;
            ltrOf = null;
            ltrCount = null;
            ltrOrg = null;
        }
    }

    /// <summary>
    /// Puts an organization icon in front of the id in the first cell of each data row after
    /// binding.
    /// </summary>
    protected void gridUnAssignedOrg_DataBound(object sender, EventArgs e)
    {
        if (this.gridUnAssignedOrg.PageCount < 2)
        {
            // Toggles the separate paging div from the page count: shown with fewer than two
            // pages, hidden otherwise.
            this.divPagingUnAssigned.Visible = true;
        }
        else
        {
            this.divPagingUnAssigned.Visible = false;
        }

        foreach (GridViewRow item in this.gridUnAssignedOrg.Rows)
        {
            if (item != null)
            {
                if (item.RowType == DataControlRowType.DataRow)
                {
                    Image oImage = new Image();
                    oImage.ImageUrl = "~/Images/Organization16.gif";
                    oImage.ImageAlign = ImageAlign.AbsMiddle;

                    string strControlText = string.Empty;
                    // The text is saved before adding controls because a cell that has child
                    // controls renders them instead of its Text, so the id is added back as a
                    // literal after the image.
                    strControlText = item.Cells[0].Text.Trim();

                    item.Cells[0].Controls.Add(oImage);
                    item.Cells[0].Controls.Add(new LiteralControl(" " + strControlText));

                    oImage = null;
                }
            }
        }
    }
    #endregion

    #region OrgUoUnAssigned
    /// <summary>
    /// Runs for each nested unit grid in the unassigned list. It captions the header and adds a
    /// check-all box, and tags each row's checkbox and radio with its organization and unit ids.
    /// </summary>
    protected void gridUnAssignedOrgChild_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Header) //Pregunta si es el Header
        {
            //Titulos de las columnas
            e.Row.Cells[0].Text = strUoIdText;
            e.Row.Cells[1].Text = strUoDescriptionText;
            e.Row.Cells[2].Text = strAssignText;
            e.Row.Cells[3].Text = strDefaultText;

            //CheckBox para marcar todos
            HtmlInputCheckBox chkBox = new HtmlInputCheckBox();

            // The nested grid sits in a cell of the outer row, so Parent.Parent is the
            // organization row whose data item supplies OrgId.
            GridViewRow grvOrg = (((GridView)sender).Parent.Parent) as GridViewRow;

            chkBox.Attributes.Add("category", "HeaderUnAssigned");
            // The "UnAssig" prefix keeps this organization's keys distinct from the same
            // organization in the assigned grid; the key matches the organizationId attribute
            // given to the data-row checkboxes below.
            chkBox.Attributes.Add("onclick", "javascript:CheckUnCheckAll(this, 'UnAssig" + DataBinder.Eval(grvOrg.DataItem, "OrgId")?.ToString() + "')");

            string strControlText = string.Empty;
            // The caption is re-added as a literal before the checkbox because a cell with child
            // controls no longer renders its Text.
            strControlText = e.Row.Cells[2].Text.Trim();
            e.Row.Cells[2].Controls.Add(new LiteralControl(strControlText + " "));
            e.Row.Cells[2].Controls.Add(chkBox);

            chkBox = null;
        }
        else if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            foreach (Control childControl in e.Row.Cells[2].Controls)
            {
                if (childControl.GetType() == typeof(HtmlInputCheckBox))
                {
                    HtmlInputCheckBox CheckBoxTemp = childControl as HtmlInputCheckBox;

                    GridViewRow grvOrg = (((GridView)sender).Parent.Parent) as GridViewRow;

                    // organizationId groups the row under its header checkbox; orgIdUoId carries
                    // the pair in the same "OrgId-UoId" form as the hidden default field.
                    CheckBoxTemp.Attributes.Add("organizationId", "UnAssig" + DataBinder.Eval(grvOrg.DataItem, "OrgId")?.ToString());
                    CheckBoxTemp.Attributes.Add("orgIdUoId", DataBinder.Eval(grvOrg.DataItem, "OrgId")?.ToString() + "-" + DataBinder.Eval(e.Row.DataItem, "UoId")?.ToString());
                }
            }

            foreach (Control childControl in e.Row.Cells[3].Controls)
            {
                if (childControl.GetType() == typeof(HtmlInputRadioButton))
                {
                    HtmlInputRadioButton RadioButtonTemp = childControl as HtmlInputRadioButton;

                    GridViewRow grvOrgUo = (((GridView)sender).Parent.Parent) as GridViewRow;

                    // The radio's pair takes the organization id from the outer row's first cell
                    // text instead of its data item.
                    RadioButtonTemp.Attributes.Add("orgIdUoId", grvOrgUo.Cells[0].Text.Trim() + "-" + DataBinder.Eval(e.Row.DataItem, "UoId")?.ToString());
                }
            }
        }
    }

    /// <summary>
    /// Adds the operational-unit icon before the id in each nested unit row, re-adding the text for
    /// the same reason as the organization grids.
    /// </summary>
    protected void gridUnAssignedOrgChild_DataBound(object sender, EventArgs e)
    {
        foreach (GridViewRow item in ((GridView)sender).Rows)
        {
            if (item != null)
            {
                if (item.RowType == DataControlRowType.DataRow)
                {
                    Image oImage = new Image();
                    oImage.ImageUrl = "~/Images/OperationalUnit16.gif";
                    oImage.ImageAlign = ImageAlign.AbsMiddle;

                    string strControlText = string.Empty;
                    strControlText = item.Cells[0].Text.Trim();

                    item.Cells[0].Controls.Add(oImage);
                    item.Cells[0].Controls.Add(new LiteralControl(" " + strControlText));

                    oImage = null;
                }
            }
        }
    }
    #endregion

    #region OrgUnAssigned
    /// <summary>
    /// DataBind works here because Page_Load has already rebound this grid with a data source for
    /// grid postbacks.
    /// </summary>
    protected void gridUnAssignedOrg_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        this.gridUnAssignedOrg.PageIndex = e.NewPageIndex;
        this.gridUnAssignedOrg.DataBind();
    }
    #endregion

    #region OrgAssigned - Filter

    /// <summary>
    /// Assigned-grid version of the unassigned filter: same rules for empty boxes and the
    /// SUPERADMIN split, using the assigned flags and count key.
    /// </summary>
    protected void btnAplicarFiltroAssigned_Click(object sender, EventArgs e)
    {
        if (txtOrgIdAssigned.Text.Trim() != string.Empty || txtOrgDescriptionAssigned.Text.Trim() != string.Empty)
        {
            OrganizationOperationalUnits oOrgForAssignUnAssignList;

            Jalrevik.ProfUo.Engine oEnginer = new Jalrevik.ProfUo.Engine();

            if (strProfIdDefault == "SUPERADMIN") // NIVEL PERFIL
            {
                oOrgForAssignUnAssignList = oEnginer.UoAssignedGetAllByWhereByProf(strProfId, txtOrgIdAssigned.Text.Trim(), txtOrgDescriptionAssigned.Text.Trim());
            }
            else
            {
                //NIVEL USUARIO
                oOrgForAssignUnAssignList = oEnginer.UoAssignedGetAllByWhereByProfByUser(strProfId, txtOrgIdAssigned.Text.Trim(), txtOrgDescriptionAssigned.Text.Trim(), strUsrIdLogin);
            }

            this.gridAssignedOrg.DataSource = oOrgForAssignUnAssignList.OrganizationOperationalUnitCollection;
            this.gridAssignedOrg.DataBind();
            this.ViewState["AssignedRowsCount"] = oOrgForAssignUnAssignList.Count.ToString();
            this.ViewState["FilterAssigned"] = true;
            this.ViewState["DisplayFilterAssigned"] = "";

            oEnginer = null;
            oOrgForAssignUnAssignList = null;
        }
        else
        {
            btnRefrescarAssigned_Click(null, null);
        }
    }

    /// <summary>
    /// Clears the assigned filter flags before refilling, then resets the page and clears the
    /// boxes, like the unassigned refresh handler.
    /// </summary>
    protected void btnRefrescarAssigned_Click(object sender, EventArgs e)
    {
        this.ViewState["DisplayFilterAssigned"] = "none";
        this.ViewState["FilterAssigned"] = false;

        FillUoAssigned();

        this.gridAssignedOrg.PageIndex = 0;

        this.txtOrgIdAssigned.Text = string.Empty;
        this.txtOrgDescriptionAssigned.Text = string.Empty;
    }
    #endregion

    #region OrgAssigned

    /// <summary>
    /// Same pager layout as the unassigned grid, with the total read from "AssignedRowsCount".
    /// </summary>
    protected void gridAssignedOrg_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Pager)
        {
            Table oTable = new Table();
            oTable.BorderWidth = 0;
            oTable.Width = Unit.Percentage(100);
            oTable.EnableViewState = false;

            oTable.Rows.Add(new TableRow());
            oTable.Rows[0].Cells.Add(new TableCell());
            oTable.Rows[0].Cells.Add(new TableCell());
            oTable.Rows[0].Cells[0].Width = Unit.Percentage(50);

            LiteralControl ltrInformation = new LiteralControl();
            ltrInformation.ID = "ltrInformation";

            LiteralControl ltrPage = new LiteralControl();
            ltrPage.ID = "ltrPage";

            LiteralControl ltrOf = new LiteralControl(); ;
            ltrOf.ID = "ltrOf";

            LiteralControl ltrCount = new LiteralControl(); ;
            ltrCount.ID = "ltrCount";

            LiteralControl ltrOrg = new LiteralControl(); ;
            ltrOrg.ID = "ltrOrg";

            ltrInformation.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingInformation", this) + ": </b>";

            ltrPage.Text = CultureHelper.GetCustomString(m_eCulture, "gridPagingPage", this) + " ";

            ltrOf.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOf", this) + " ";

            ltrCount.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingCount", this) + ": </b>";

            ltrOrg.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOrgs", this);

            int iCurrentPage = this.gridAssignedOrg.PageIndex + 1;
            string strRowsCount;

            if (this.ViewState["AssignedRowsCount"] != null)
            {
                strRowsCount = this.ViewState["AssignedRowsCount"].ToString();
            }
            else
            {
                strRowsCount = "0";
            }

            oTable.Rows[0].Cells[0].Controls.Add(ltrInformation);
            oTable.Rows[0].Cells[0].Controls.Add(ltrPage);
            oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(iCurrentPage.ToString()));
            oTable.Rows[0].Cells[0].Controls.Add(ltrOf);
            oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(this.gridAssignedOrg.PageCount.ToString()));
            oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(" | "));
            oTable.Rows[0].Cells[0].Controls.Add(ltrCount);
            oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(strRowsCount));
            oTable.Rows[0].Cells[0].Controls.Add(ltrOrg);
            oTable.Rows[0].Cells[0].HorizontalAlign = HorizontalAlign.Left;

            foreach (Control childControl in new System.Collections.ArrayList(e.Row.Cells[0].Controls))
            {
                oTable.Rows[0].Cells[1].Controls.Add(childControl);
            }

            oTable.Rows[0].Cells[1].HorizontalAlign = HorizontalAlign.Right;

            e.Row.Cells[0].Controls.Add(oTable);
            e.Row.Cells[0].ForeColor = Color.Black;

            oTable = null;
            ltrInformation = null;
            ltrPage = null;
            ltrOf = null;
            ltrCount = null;
            ltrOrg = null;
        }
    }

    /// <summary>
    /// Same icon handling as the unassigned grid; the paging div toggled here is the assigned one.
    /// </summary>
    protected void gridAssignedOrg_DataBound(object sender, EventArgs e)
    {
        if (this.gridAssignedOrg.PageCount < 2)
        {
            this.divPagingAssinged.Visible = true;
        }
        else
        {
            this.divPagingAssinged.Visible = false;
        }

        foreach (GridViewRow item in this.gridAssignedOrg.Rows)
        {
            if (item != null)
            {
                if (item.RowType == DataControlRowType.DataRow)
                {
                    Image oImage = new Image();
                    oImage.ImageUrl = "~/Images/Organization16.gif";
                    oImage.ImageAlign = ImageAlign.AbsMiddle;

                    string strControlText = string.Empty;
                    strControlText = item.Cells[0].Text.Trim();

                    item.Cells[0].Controls.Add(oImage);
                    item.Cells[0].Controls.Add(new LiteralControl(" " + strControlText));

                    oImage = null;
                }
            }
        }
    }
    #endregion

    #region OrgUoAssigned
    /// <summary>
    /// Counterpart of the unassigned child handler, using the "HeaderAssigned" category and the
    /// "Assig" prefix for the check-all grouping.
    /// </summary>
    protected void gridAssignedOrgChild_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Header) //Pregunta si es el Header
        {
            //Titulos de las columnas
            e.Row.Cells[0].Text = strUoIdText;
            e.Row.Cells[1].Text = strUoDescriptionText;
            e.Row.Cells[2].Text = strAssignText;
            e.Row.Cells[3].Text = strDefaultText;

            //CheckBox para marcar todos

            HtmlInputCheckBox chkBox = new HtmlInputCheckBox();
            GridViewRow grvOrg = (((GridView)sender).Parent.Parent) as GridViewRow;

            chkBox.Attributes.Add("category", "HeaderAssigned");
            // Each assigned organization's check-all key is "Assig" plus its OrgId.
            chkBox.Attributes.Add("onclick", "javascript:CheckUnCheckAll(this, 'Assig" + DataBinder.Eval(grvOrg.DataItem, "OrgId")?.ToString() + "')");

            string strControlText = string.Empty;
            strControlText = e.Row.Cells[2].Text.Trim();
            e.Row.Cells[2].Controls.Add(new LiteralControl(strControlText + " "));
            e.Row.Cells[2].Controls.Add(chkBox);

            chkBox = null;
        }
        else if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            foreach (Control childControl in e.Row.Cells[2].Controls)
            {
                if (childControl.GetType() == typeof(HtmlInputCheckBox))
                {
                    HtmlInputCheckBox CheckBoxTemp = childControl as HtmlInputCheckBox;

                    GridViewRow grvOrg = (((GridView)sender).Parent.Parent) as GridViewRow;

                    // Must use the same "Assig"+OrgId value as the header box so check-all reaches
                    // exactly these rows.
                    CheckBoxTemp.Attributes.Add("organizationId", "Assig" + DataBinder.Eval(grvOrg.DataItem, "OrgId")?.ToString());
                    CheckBoxTemp.Attributes.Add("orgIdUoId", DataBinder.Eval(grvOrg.DataItem, "OrgId")?.ToString() + "-" + DataBinder.Eval(e.Row.DataItem, "UoId")?.ToString());
                }
            }

            foreach (Control childControl in e.Row.Cells[3].Controls)
            {
                if (childControl.GetType() == typeof(HtmlInputRadioButton))
                {
                    HtmlInputRadioButton RadioButtonTemp = childControl as HtmlInputRadioButton;

                    GridViewRow grvOrgUo = (((GridView)sender).Parent.Parent) as GridViewRow;

                    RadioButtonTemp.Attributes.Add("orgIdUoId", grvOrgUo.Cells[0].Text.Trim() + "-" + DataBinder.Eval(e.Row.DataItem, "UoId")?.ToString());
                }
            }
        }
    }

    /// <summary>
    /// Besides the unit icon, adds orgId, uoId and profId attributes to each checkbox and
    /// pre-checks the radio button of the current default pair.
    /// </summary>
    protected void gridAssignedOrgChild_DataBound(object sender, EventArgs e)
    {
        foreach (GridViewRow item in ((GridView)sender).Rows)
        {
            if (item != null)
            {
                if (item.RowType == DataControlRowType.DataRow)
                {
                    Image oImage = new Image();
                    oImage.ImageUrl = "~/Images/OperationalUnit16.gif";
                    oImage.ImageAlign = ImageAlign.AbsMiddle;

                    string strControlText = string.Empty;
                    strControlText = item.Cells[0].Text.Trim();

                    item.Cells[0].Controls.Add(oImage);
                    item.Cells[0].Controls.Add(new LiteralControl(" " + strControlText));

                    oImage = null;

                    foreach (Control childControl in item.Cells[2].Controls)
                    {
                        if (childControl.GetType() == typeof(HtmlInputCheckBox))
                        {
                            HtmlInputCheckBox CheckBoxTemp = childControl as HtmlInputCheckBox;

                            GridViewRow grvOrg = (((GridView)sender).Parent.Parent) as GridViewRow;

                            // Ids are read from the rendered cell text of the outer row and of
                            // this row, and the profile id from the field set in Page_Load.
                            CheckBoxTemp.Attributes.Add("orgId", grvOrg.Cells[0].Text.Trim());
                            CheckBoxTemp.Attributes.Add("uoId", item.Cells[0].Text.Trim());
                            CheckBoxTemp.Attributes.Add("profId", strProfId);
                        }
                    }

                    //Revisar los radiobuttons si ya estan marcados
                    foreach (Control childControl in item.Cells[3].Controls)
                    {
                        if (childControl.GetType() == typeof(HtmlInputRadioButton))
                        {
                            HtmlInputRadioButton RadioButtonTemp = childControl as HtmlInputRadioButton;
                            // Mono renders a radio without Name as name="", which a browser does not post back
                            RadioButtonTemp.Name = RadioButtonTemp.UniqueID;

                            // The organization id comes from the outer row's first cell, the unit
                            // id from this row's first cell.
                            GridViewRow grvOrgUo = (((GridView)sender).Parent.Parent) as GridViewRow;

                            // The pair is built in the same "OrgId-UoId" form as the hidden field,
                            // so only the current default pair gets its radio checked.
                            if (this.hidOrgIdUoId.Value == grvOrgUo.Cells[0].Text.Trim() + "-" + item.Cells[0].Text.Trim())
                            {
                                RadioButtonTemp.Checked = true;
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion
    #region OrgAssigned
    protected void gridAssignedOrg_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        this.gridAssignedOrg.PageIndex = e.NewPageIndex;
        this.gridAssignedOrg.DataBind();
    }
    #endregion

    /// <summary>
    /// Collects the checkbox and radio state of every nested unit row in both grids, saves the
    /// result, resyncs the profile's users, audits the change and rebinds.
    /// </summary>
    protected void btnOk_Click(object sender, EventArgs e)
    {
        //Collection para eliminar
        List<string[]> arrUosToUnAssig = new List<string[]>();
        //Collection para agregar
        List<string[]> arrUosToAssig = new List<string[]>();

        //Uo por default
        String[] arrUosToDefault = new String[2];

        //Recorriendo los no asignados
        foreach (GridViewRow grvOrg in this.gridUnAssignedOrg.Rows)
        {
            // A row is processed only if it is a data row whose third cell holds controls; the
            // nested unit grid found there provides the unit rows.
            string strOrgId = string.Empty;

            if (grvOrg != null && grvOrg.RowType == DataControlRowType.DataRow && grvOrg.Cells[2].HasControls())
            {
                // Cell text is HTML-encoded when rendered, so it is decoded and trimmed to get the
                // raw organization id.
                strOrgId = Server.HtmlDecode(grvOrg.Cells[0].Text).Trim();

                foreach (Control childControl in grvOrg.Cells[2].Controls)
                {
                    if (childControl.GetType() == typeof(GridView))
                    {
                        foreach (GridViewRow grvUo in ((GridView)childControl).Rows)
                        {
                            string strUoId = string.Empty;

                            if (grvUo != null && grvUo.RowType == DataControlRowType.DataRow)
                            {
                                strUoId = Server.HtmlDecode(grvUo.Cells[0].Text).Trim();

                                if (grvUo.Cells[2].HasControls())
                                {
                                    foreach (Control childControlChild in grvUo.Cells[2].Controls)
                                    {
                                        if (childControlChild.GetType() == typeof(HtmlInputCheckBox))
                                        {
                                            // Each unit checkbox lands in exactly one list:
                                            // checked means assign and unchecked means unassign,
                                            // whichever grid it is in.
                                            if (((HtmlInputCheckBox)childControlChild).Checked)
                                            {
                                                //Va a agregar
                                                arrUosToAssig.Add(new String[] { strOrgId, strUoId });
                                            }
                                            else
                                            {
                                                //Va a desasignar
                                                arrUosToUnAssig.Add(new String[] { strOrgId, strUoId });
                                            }
                                        }
                                    }
                                }

                                if (grvUo.Cells[3].HasControls())
                                {
                                    foreach (Control childControlChild in grvUo.Cells[3].Controls)
                                    {
                                        if (childControlChild.GetType() == typeof(HtmlInputRadioButton))
                                        {
                                            // If several radios are checked, the last one visited
                                            // wins, and the assigned grid is walked after the
                                            // unassigned one. If none is checked, the default
                                            // stays a two-element array of nulls.
                                            if (((HtmlInputRadioButton)childControlChild).Checked)
                                            {
                                                //Se agrega como Uo por default
                                                arrUosToDefault = new String[] { strOrgId, strUoId };
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        //Recorriendo los asignados
        foreach (GridViewRow grvOrg in this.gridAssignedOrg.Rows)
        {
            // Same walk over the assigned grid, adding to the same three results.
            string strOrgId = string.Empty;

            if (grvOrg != null && grvOrg.RowType == DataControlRowType.DataRow && grvOrg.Cells[2].HasControls())
            {
                strOrgId = Server.HtmlDecode(grvOrg.Cells[0].Text).Trim();

                foreach (Control childControl in grvOrg.Cells[2].Controls)
                {
                    if (childControl.GetType() == typeof(GridView))
                    {
                        foreach (GridViewRow grvUo in ((GridView)childControl).Rows)
                        {
                            string strUoId = string.Empty;

                            if (grvUo != null && grvUo.RowType == DataControlRowType.DataRow)
                            {
                                strUoId = Server.HtmlDecode(grvUo.Cells[0].Text).Trim();

                                if (grvUo.Cells[2].HasControls())
                                {
                                    foreach (Control childControlChild in grvUo.Cells[2].Controls)
                                    {
                                        if (childControlChild.GetType() == typeof(HtmlInputCheckBox))
                                        {
                                            if (((HtmlInputCheckBox)childControlChild).Checked)
                                            {
                                                //Va a agregar
                                                arrUosToAssig.Add(new String[] { strOrgId, strUoId });
                                            }
                                            else
                                            {
                                                //Va a desasignar
                                                arrUosToUnAssig.Add(new String[] { strOrgId, strUoId });
                                            }
                                        }
                                    }
                                }

                                if (grvUo.Cells[3].HasControls())
                                {
                                    foreach (Control childControlChild in grvUo.Cells[3].Controls)
                                    {
                                        if (childControlChild.GetType() == typeof(HtmlInputRadioButton))
                                        {
                                            if (((HtmlInputRadioButton)childControlChild).Checked)
                                            {
                                                //Se agrega como Uo por default
                                                arrUosToDefault = new String[] { strOrgId, strUoId };
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        //Llamada al motor que agrega/elimina Uos al Profile
        Jalrevik.ProfUo.Engine oUoEng = new Jalrevik.ProfUo.Engine();
        // The profile engine receives both pair lists and the default pair in one call.
        oUoEng.UoOrgAddToProf(strProfId, arrUosToAssig, arrUosToUnAssig, arrUosToDefault);
        //Llamada al motor que agrega/elimina Usuarios al Profile

        string strOutUsersOld;
        string strOutUsersNew;

        // After the unit changes, the profile's users are saved again, together with their
        // verticals.
        Jalrevik.ProfUsers.Engine oUsrEngine = new Jalrevik.ProfUsers.Engine();
        Jalrevik.UsrInterface.Engine oITE = new Jalrevik.UsrInterface.Engine();

        UserVerticalCollection oUserVertically = new UserVerticalCollection(); //Para usar verticales
        UserVerticalCollection oUserVerticallyUnAssign = new UserVerticalCollection(); //Para Quitar Verticales

        UserCollection oUsuarios;

        //Cuando solo exista la vertical de PBS, se tiene que agregar a la colección de verticales de cada usuario
        if (oITE.IsOnlyJalrevikBPMSuiteInstalled())
        {
            //Es primera vez, entonces hay que mandar la colecion de usuarios completa
            oUsuarios = oUsrEngine.UserAssignedGetAllByProf(strProfId);

            //Aqui se obtiene el id de la Vertical
            JALREVIK.BPMSuite.Common.Entities.UserManagerUserVertical.Vertical oVertical = new JALREVIK.BPMSuite.Common.Entities.UserManagerUserVertical.Vertical();
            oVertical.Name = "JALREVIK BPM Suite";
            // The vertical id is looked up by its display name.
            oVertical.Id = oITE.GetOneVerticalId(oVertical.Name);

            //Hay que asignar a cada usuario la vertical
            foreach (User item in oUsuarios)
            {
                // The id is copied into the Vertical type held by each user's VerticalCollection,
                // which comes from a different namespace than the one used for the lookup.
                JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.Vertical vert = new JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.Vertical();
                vert.Name = oVertical.Name;
                vert.Id = oVertical.Id;
                item.VerticalCollection.Add(vert);
            }
        }
        else //Pueden haber multiples verticales, la colección de usuarios va vacía
        {
            // With several verticals installed, the users are loaded with the verticals already
            // assigned to them.
            oUsuarios = oUsrEngine.UsrVerticalsAssignedGetAllByProf(strProfId);
        }

        // Both output strings start null and are filled by reference in the save call, then passed
        // to the audit entry as the before and after values.
        strOutUsersOld = null;
        strOutUsersNew = null;

        //Guardando en la tabla USUSERS
        oUsrEngine.UsersAddToProfile(strProfId, new UserCollection(), oUsuarios, ref strOutUsersOld, ref strOutUsersNew);

        //***********************************
        QueryStringHelper oQuery = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);

        Jalrevik.AuditInterface.Engine oIamEngine = new Jalrevik.AuditInterface.Engine();
        // The audit entry is recorded under the UId query parameter, with the before and after
        // user strings from the save.
        oIamEngine.AddUsrAudit(oQuery.GetParam("UId"),
                                    7,
                                    2,
                                    14,
                                    strOutUsersOld, null, strOutUsersNew);
        //***********************************

        FillUoUnAssigned();
        // Both grids are rebound after saving so pairs appear under their new status; active
        // filters are reapplied through the fill methods.
        FillUoAssigned();

        arrUosToUnAssig = null;
        arrUosToAssig = null;
    }
}
