/*
 * Lets a user assign and unassign organizations for one operational unit through two paged,
 * sortable, filterable grids: one lists the unit's assigned organizations and the other the
 * unassigned ones. Page_Init checks the profile's access right and picks the display culture.
 * Page_Load reads the unit, user and profile from the query string and points both object data
 * sources at the engine's select methods; profile SUPERADMIN gets the per-unit methods and other
 * profiles get the per-user ones. Filter flags and row counts live in ViewState, so each postback
 * re-applies an active filter before the default query is set up, and the custom pager rows read
 * the stored counts. Saving walks the checkboxes on the visible page of both grids, sends checked
 * organizations as additions and unchecked ones as deletions, writes an audit entry and rebinds.
 */
#region System
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
#endregion System
#region Jalrevik
using Jalrevik.UsrSettings;
using Jalrevik.UsrInterface;
using Jalrevik.UoOrganizations;
using Jalrevik.Common.WebControls;
#endregion Jalrevik
#region BPMSuite
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
#endregion BPMSuite

public partial class OperationalUnits_OperationalUnit_Organizations_AssignedOrgs : ObneDex
{
    /// <summary>
    /// Unit id from the UoId query parameter, trimmed, or empty when the parameter is absent. It is
    /// set in Page_Load and used by every select, count and save call, so the click handlers rely
    /// on Page_Load having run earlier in the same request.
    /// </summary>
    private string strUoId;
    /// <summary>
    /// Display culture chosen in Page_Init from Session["Lng"]. It must be set before any
    /// CultureHelper call, including the pager text built in the RowCreated handlers.
    /// </summary>
    private Cultures m_eCulture;
    /// <summary>
    /// Login user id from the UId query parameter. It is passed as pUsrId to the per-user select
    /// and count methods for every profile other than SUPERADMIN.
    /// </summary>
    private string strUsrIdLogin;
    /// <summary>
    /// Profile id from PId, upper-cased so that a query value such as "superadmin" still matches
    /// the "SUPERADMIN" checks.
    /// </summary>
    private string strProfIdDefault;
    /// <summary>
    /// Runs before ViewState and posted values are restored, so it depends only on the query string
    /// and Session. The access check and redirect sit here so that a denied request never reaches
    /// Page_Load or a click handler.
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
        #region Manage internacionalization
        // Parameters are read through QueryStringHelper with the request's GUID value; Page_Load
        // and btnOk_Click repeat the same construction.
        QueryStringHelper qs = new QueryStringHelper(Request.QueryString, Request["GUID"]);

        Jalrevik.ProfRights.Engine rights = new Jalrevik.ProfRights.Engine();

        // Access is refused when the right for profile PId on "USRSEC"/"UoOrgs" comes back as "0",
        // null or empty; any other value lets the page continue. The engine is queried twice with
        // the same arguments.
        if (rights.USR_RGT_RgtGetAccessByPrf(qs.GetParam("PId"), "USRSEC", "UoOrgs") == "0" ||
            string.IsNullOrEmpty(rights.USR_RGT_RgtGetAccessByPrf(qs.GetParam("PId"), "USRSEC", "UoOrgs")))
        {
            // The true argument ends the response, so nothing after this runs for a denied
            // request; the current query string is forwarded to the access-denied page.
            Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);
        }

        rights = null;

        // Only the exact session value "Spanish" selects Spanish; "English", any other value or a
        // missing session entry all give English.
        if (Session["Lng"] != null)
        {
            if (Session["Lng"].ToString() == "Spanish")
            {
                m_eCulture = Cultures.Spanish;
            }
            else
            {
                if (Session["Lng"].ToString() == "English")
                {
                    m_eCulture = Cultures.English;
                }
                else m_eCulture = Cultures.English;
            }
        }
        else
        {
            m_eCulture = Cultures.English;
        }

        // Headers are set only on the first request, not on postbacks.
        if (!this.IsPostBack)
        {
            CultureHelper.TranslatePage(m_eCulture, this);

            gridUnAssignedOrg.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnDescription", this);
            gridUnAssignedOrg.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnOrgId", this);
            gridUnAssignedOrg.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnOrgUoDescription", this);
            gridUnAssignedOrg.Columns[3].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnAssign", this);

            // The assigned grid reuses the four header strings of the unassigned grid by position,
            // so both grids must keep the same column order.
            gridAssignedOrg.Columns[0].HeaderText = gridUnAssignedOrg.Columns[0].HeaderText;
            gridAssignedOrg.Columns[1].HeaderText = gridUnAssignedOrg.Columns[1].HeaderText;
            gridAssignedOrg.Columns[2].HeaderText = gridUnAssignedOrg.Columns[2].HeaderText;
            gridAssignedOrg.Columns[3].HeaderText = gridUnAssignedOrg.Columns[3].HeaderText;
        }
        #endregion
    }
    /// <summary>
    /// Runs on every request, after ViewState and posted text-box values are restored and before
    /// any button click handler. It reconfigures both data sources each time, so later data binding
    /// and the click handlers see the current unit, user and filter.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        QueryStringHelper qs = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        strUsrIdLogin = qs.GetParam("UId");
        strProfIdDefault = qs.GetParam("PId").ToUpper();

        // Declares the client variables szPlus and szMinus with the resolved image URLs, next to
        // the collapsible-panel script include registered below. Because the type and key are
        // fixed, the block is emitted only once per page.
        ClientScript.RegisterClientScriptBlock(typeof(string), "Script",
        "var szPlus = \"" + Page.ResolveUrl("~/Images/Plus.gif") + "\";\r\n" +
        "                var szMinus = \"" + Page.ResolveUrl("~/Images/Minus.gif") + "\";\r\n               ",
        true);

        ClientScript.RegisterClientScriptInclude("ScriptInclude", Page.ResolveUrl("~/Includes/CollapsablePanels.js"));

        Tools engine = new Tools();

        // Page size comes from the website setting "UsrMngGridItemsCount" and is shared by both
        // grids. int.Parse throws if the setting is not a whole number.
        gridUnAssignedOrg.PageSize = int.Parse(engine.UsrTabsGetWebSiteValue("UsrMngGridItemsCount"));
        gridAssignedOrg.PageSize = gridUnAssignedOrg.PageSize;

        // Reset on each request, so a missing or empty UoId leaves an empty unit id.
        strUoId = String.Empty;

        if (!String.IsNullOrEmpty(qs.GetParam("UoId")))
        {
            strUoId = qs.GetParam("UoId").Trim();
        }

        //Volvemos a aplicar el filtro si el filtro estaba puesto
        if (ViewState["FilterUnAssigned"] != null)
        {
            // An active filter from an earlier postback is re-applied using the posted filter
            // boxes. If both boxes are now blank, the filter handler falls through to refresh,
            // which clears the flag, so the default block below also runs. The null sender and
            // args are never read by the handlers.
            if ((bool)ViewState["FilterUnAssigned"]) btnAplicarFiltroUnAssigned_Click(null, null);
        }

        //Volvemos a aplicar el filtro si el filtro estaba puesto
        if (ViewState["FilterAssigned"] != null)
        {
            if ((bool)ViewState["FilterAssigned"]) btnAplicarFiltroAssigned_Click(null, null);
        }

        // The default, unfiltered query is set up only when no filter is active; with a filter on,
        // the select method chosen by the filter handler above stays in place.
        if ((this.ViewState["FilterUnAssigned"] == null) || (((bool)ViewState["FilterUnAssigned"]) == false))
        {
            //Inicializamos la consulta sql y le damos un método
            Jalrevik.UoOrganizations.Engine engineO = new Jalrevik.UoOrganizations.Engine();

            //Caso especial para el superadministrador
            if (strProfIdDefault == "SUPERADMIN")
            {
                // SUPERADMIN sees every unassigned organization for the unit, while other profiles
                // use the ...ByUser methods with the login user id as an extra parameter. The
                // total is counted once and stored as a string for the pager row.
                objDataSourceUnAssigned.TypeName = "Jalrevik.UoOrganizations.Engine";
                objDataSourceUnAssigned.SelectMethod = "OrgUnAssignedGetAllByUo";
                objDataSourceUnAssigned.SelectParameters.Clear();
                objDataSourceUnAssigned.SelectParameters.Add("pUoId", strUoId);

                engineO = new Jalrevik.UoOrganizations.Engine();
                this.ViewState["UnAssignedRowsCount"] = engineO.OrgUnAssignedGetAllCountByUo(strUoId).ToString();
                engineO = null;
            }
            else
            {
                objDataSourceUnAssigned.TypeName = "Jalrevik.UoOrganizations.Engine";
                objDataSourceUnAssigned.SelectMethod = "OrgUnAssignedGetAllByUoByUser";
                objDataSourceUnAssigned.SelectParameters.Clear();
                objDataSourceUnAssigned.SelectParameters.Add("pUoId", strUoId);
                objDataSourceUnAssigned.SelectParameters.Add("pUsrId", strUsrIdLogin);

                engineO = new Jalrevik.UoOrganizations.Engine();
                this.ViewState["UnAssignedRowsCount"] = engineO.OrgUnAssignedGetAllCountByUoByUser(strUoId, strUsrIdLogin).ToString();
                engineO = null;
            }

            // "none" is stored as the filter panel's display value whenever no filter is active
            // for this grid.
            ViewState["DisplayFilterUnAssigned"] = "none";
        }


        // Mirrors the unassigned setup above for the assigned grid, with the same profile split
        // and the count stored under AssignedRowsCount.
        if ((this.ViewState["FilterAssigned"] == null) || (((bool)ViewState["FilterAssigned"]) == false))
        {
            //Inicializamos la consulta sql y le damos un método
            Jalrevik.UoOrganizations.Engine engineO = new Jalrevik.UoOrganizations.Engine();

            //Caso especial para el superadministrador
            if (strProfIdDefault == "SUPERADMIN")
            {
                objDataSourceAssigned.TypeName = "Jalrevik.UoOrganizations.Engine";
                objDataSourceAssigned.SelectMethod = "OrgAssignedGetAllByUo";
                objDataSourceAssigned.SelectParameters.Clear();
                objDataSourceAssigned.SelectParameters.Add("pUoId", strUoId);

                engineO = new Jalrevik.UoOrganizations.Engine();
                this.ViewState["AssignedRowsCount"] = engineO.OrgAssignedGetAllCountByUo(strUoId).ToString();
                engineO = null;
            }
            else
            {
                objDataSourceAssigned.TypeName = "Jalrevik.UoOrganizations.Engine";
                objDataSourceAssigned.SelectMethod = "OrgAssignedGetAllByUoByUser";
                objDataSourceAssigned.SelectParameters.Clear();
                objDataSourceAssigned.SelectParameters.Add("pUoId", strUoId);
                objDataSourceAssigned.SelectParameters.Add("pUsrId", strUsrIdLogin);

                engineO = new Jalrevik.UoOrganizations.Engine();
                this.ViewState["AssignedRowsCount"] = engineO.OrgAssignedGetAllCountByUoByUser(strUoId, strUsrIdLogin).ToString();
                engineO = null;
            }

            ViewState["DisplayFilterAssigned"] = "none";
        }

        // The check-all, uncheck-all and reverse buttons pass the shared name attribute that the
        // RowCreated handlers give every row checkbox. The onclick returns the script's result, so
        // a false result stops the postback.
        btnUnCheckAllOrgsUnAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('UNCHECKALL', '" + "chkGridUnAssignedOrg" + "')");
        btnCheckAllOrgsUnAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('CHECKALL', '" + "chkGridUnAssignedOrg" + "')");
        btnReverseOrgsUnAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('REVERSE', '" + "chkGridUnAssignedOrg" + "')");

        btnUnCheckAllOrgsAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('UNCHECKALL', '" + "chkGridAssignedOrg" + "')");
        btnCheckAllOrgsAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('CHECKALL', '" + "chkGridAssignedOrg" + "')");
        btnReverseOrgsAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('REVERSE', '" + "chkGridAssignedOrg" + "')");

        // Both OK buttons run the same client validation with four localized message fragments; a
        // false result from validateDependence stops the postback to btnOk_Click.
        btnOk1.Attributes.Add("onclick", "javascript:return validateDependence('OrganizationAssigned', '"
            + CultureHelper.GetCustomString(m_eCulture, "altTheUo", this) + "', '"
            + CultureHelper.GetCustomString(m_eCulture, "altTheOrg", this) + "', '"
            + CultureHelper.GetCustomString(m_eCulture, "altHasAssigned", this) + "', '"
            + CultureHelper.GetCustomString(m_eCulture, "altDeleteRelationUsers", this) + "')");
        // btnOk2 copies the script built for btnOk1, so changing btnOk1's handler changes both
        // buttons.
        btnOk2.Attributes.Add("onclick", btnOk1.Attributes["onclick"]);

        // Cancel sends the parent window back to OperationalUnits.aspx with the current query
        // string, encoded as a JavaScript string. It sets parent.validNavigation first, and
        // returning false keeps the button from posting back.
        btnCancel1.Attributes.Add("onclick", "javascript:parent.validNavigation=true;window.parent.location='../../OperationalUnits.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false");
        // The second cancel button gets the same script through OnClientClick.
        btnCancel2.OnClientClick = btnCancel1.Attributes["onclick"];

        qs = null;
        engine = null;
    }
    /// <summary>
    /// Only the rows rendered on the current page of each grid are read, so organizations on other
    /// pages are neither added nor deleted. A checked row becomes an addition with its edited
    /// description and an unchecked row becomes a deletion, whichever grid it appears in.
    /// </summary>
    protected void btnOk_Click(object sender, EventArgs e)
    {
        List<OrgUoDescription> aOrgsToAdd = new List<OrgUoDescription>();
        List<string> aOrgsToDelete = new List<string>();
        TextBox tbPK;
        CheckBox cbPK;
        Jalrevik.UoOrganizations.Engine engineO;

        foreach (GridViewRow row in this.gridAssignedOrg.Rows)
        {
            if (row != null && row.RowType == DataControlRowType.DataRow)
            {
                cbPK = row.FindControl("chkGridAssignedOrg") as CheckBox;
                if (cbPK != null)
                {
                    if (cbPK.Checked)
                    {
                        tbPK = row.FindControl("txtAssignedOrgUoDescription") as TextBox;
                        if (tbPK != null)
                        {
                            // Cells[1] holds the organization id as HTML-encoded bound text, so it
                            // is decoded before use; for example "A&amp;B" becomes "A&B". A
                            // checked row whose description text box cannot be found is skipped
                            // entirely.
                            aOrgsToAdd.Add(new OrgUoDescription(Server.HtmlDecode(row.Cells[1].Text).Trim(), tbPK.Text.Trim()));
                        }
                    }
                    else
                    {
                        //Está desmarcado
                        aOrgsToDelete.Add(Server.HtmlDecode(row.Cells[1].Text).Trim());
                    }
                }
            }
        }

        foreach (GridViewRow row in this.gridUnAssignedOrg.Rows)
        {
            if (row != null && row.RowType == DataControlRowType.DataRow)
            {
                cbPK = row.FindControl("chkGridUnAssignedOrg") as CheckBox;
                if (cbPK != null)
                {
                    if (!cbPK.Checked)
                    {
                        // In the unassigned grid an unchecked row is also sent as a deletion. Each
                        // visible row therefore lands in exactly one list, unless its checkbox or
                        // checked-row text box is missing.
                        aOrgsToDelete.Add(Server.HtmlDecode(row.Cells[1].Text).Trim());
                    }
                    else
                    {
                        tbPK = row.FindControl("txtUnAssignedOrgUoDescription") as TextBox;
                        if (tbPK != null)
                        {
                            aOrgsToAdd.Add(new OrgUoDescription(Server.HtmlDecode(row.Cells[1].Text).Trim(), tbPK.Text.Trim()));
                        }
                    }
                }
            }
        }

        engineO = new Jalrevik.UoOrganizations.Engine();
        // Additions and deletions go to the engine in one call for the unit, with the deletions
        // converted to an array.
        engineO.OrgsAddToUo(strUoId, aOrgsToAdd, aOrgsToDelete.ToArray());

        QueryStringHelper qs = new QueryStringHelper(Request.QueryString, Request["GUID"]);

        // Records an audit entry for the login user; the numeric arguments are codes passed
        // through unchanged.
        new Jalrevik.AuditInterface.Engine().AddUsrAudit(qs.GetParam("UId"), 7, 3, 18, null, null, null);


        //Se actualiza el dataset de la derecha 
        if ((this.ViewState["FilterUnAssigned"] == null) || (((bool)ViewState["FilterUnAssigned"]) == false))
            this.ViewState["UnAssignedRowsCount"] = engineO.OrgUnAssignedGetAllCountByUo(strUoId).ToString();

        // For each grid exactly one count statement runs: the unfiltered count when the filter
        // flag is missing or false, or the filtered count from the current filter boxes when it is
        // true. The stored result feeds the pager rows after the save.
        if ((this.ViewState["FilterUnAssigned"] != null) && (((bool)ViewState["FilterUnAssigned"]) == true))
            this.ViewState["UnAssignedRowsCount"] = engineO.OrgUnAssignedGetAllCountByUoWhere(strUoId, txtOrgIdUnAssigned.Text.Trim(), txtOrgDescriptionUnAssigned.Text.Trim()).ToString();

        //Se actualiza el dataset de la derecha 
        if ((this.ViewState["FilterAssigned"] == null) || (((bool)ViewState["FilterAssigned"]) == false))
            this.ViewState["AssignedRowsCount"] = engineO.OrgAssignedGetAllCountByUo(strUoId).ToString();

        if ((this.ViewState["FilterAssigned"] != null) && (((bool)ViewState["FilterAssigned"]) == true))
            this.ViewState["AssignedRowsCount"] = engineO.OrgAssignedGetAllCountByUoWhere(strUoId, txtOrgIdAssigned.Text.Trim(), txtOrgDescriptionAssigned.Text.Trim()).ToString();

        // Rebinding runs each data source's current select method, so saved rows can move between
        // the grids, and the DataBound and RowCreated handlers rebuild the icons and pager rows.
        gridAssignedOrg.DataBind();
        gridUnAssignedOrg.DataBind();
    }
    /// <summary>
    /// After each bind, divPagingUnAssigned is visible only when the grid has fewer than two pages,
    /// and every data row gets an organization icon in front of its description.
    /// </summary>
    protected void gridUnAssignedOrg_DataBound(object sender, EventArgs e)
    {
        //Ocultar paginadores por defecto, ventaja que no se ven los paginadores superfluos cuando solo hay una página
        //Visualización del paginador de página abajo
        if (gridUnAssignedOrg.PageCount < 2)
            divPagingUnAssigned.Visible = true;
        else
            divPagingUnAssigned.Visible = false;

        Image imgDescription;
        string szDescription;

        foreach (GridViewRow row in gridUnAssignedOrg.Rows)
        {
            if (row != null && row.RowType == DataControlRowType.DataRow)
            {
                imgDescription = new Image();
                imgDescription.ImageUrl = "~/Images/Organization16.gif";
                imgDescription.ImageAlign = ImageAlign.AbsMiddle;
                
                szDescription = string.Empty;
                // The description is read before any control is added, because a cell with child
                // controls no longer renders its Text; it is put back as a literal after the icon.
                // The text is still HTML-encoded from the bound field and is emitted unchanged.
                szDescription = row.Cells[0].Text.Trim();

                row.Cells[0].Controls.Add(imgDescription);
                row.Cells[0].Controls.Add(new LiteralControl(" " + szDescription));
                imgDescription = null;
            }
        }
    }
    /// <summary>
    /// Same as gridUnAssignedOrg_DataBound but toggles divPagingAssinged, and it also tags each
    /// row's checkbox with the unit and organization ids.
    /// </summary>
    protected void gridAssingedOrg_DataBound(object sender, EventArgs e)
    {
        if (gridAssignedOrg.PageCount < 2)
            divPagingAssinged.Visible = true;
        else
            divPagingAssinged.Visible = false;

        Image imgDescription;
        string szDescription;
        
        foreach (GridViewRow row in gridAssignedOrg.Rows)
        {
            if (row != null && row.RowType == DataControlRowType.DataRow)
            {
                imgDescription = new Image();
                imgDescription.ImageUrl = "~/Images/Organization16.gif";
                imgDescription.ImageAlign = ImageAlign.AbsMiddle;

                szDescription = string.Empty;
                szDescription = row.Cells[0].Text.Trim();

                row.Cells[0].Controls.Add(imgDescription);
                row.Cells[0].Controls.Add(new LiteralControl(" " + szDescription));
                imgDescription = null;

                //stablesc els atributs bàsics de cada checkbox
                foreach (System.Web.UI.Control thisControl in row.Cells[3].Controls)
                {
                    // Only controls whose exact runtime type is CheckBox are tagged; a subclass of
                    // CheckBox would not match.
                    if (thisControl.GetType() == typeof(System.Web.UI.WebControls.CheckBox))
                    {
                        System.Web.UI.WebControls.CheckBox oGridControl = thisControl as System.Web.UI.WebControls.CheckBox; ;
                        // The uoId and orgId attributes put the unit id and the row's organization
                        // id, still HTML-encoded and trimmed, into the checkbox's rendered
                        // attributes.
                        oGridControl.Attributes.Add("uoId", strUoId);
                        oGridControl.Attributes.Add("orgId", row.Cells[1].Text.Trim());
                    }
                }
            }
        }
    }
    /// <summary>
    /// Runs for every row as it is created, both during binding and when rows are rebuilt on
    /// postback. Because of this, the header arrow, checkbox name and custom pager are applied in
    /// either case.
    /// </summary>
    protected void gridUnAssignedOrg_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // add the icon to the header of the current sorting
        if ((e.Row != null) && (e.Row.RowType == DataControlRowType.Header))
        {
            foreach (TableCell cell in e.Row.Cells)
            {
                if (cell.HasControls())
                {
                    // The header cell whose first control is a LinkButton with a CommandArgument
                    // equal to the grid's current SortExpression gets an ascending or descending
                    // arrow after a space.
                    LinkButton lnkButton = cell.Controls[0] as LinkButton;
                    if ((lnkButton != null) && (this.gridUnAssignedOrg.SortExpression == lnkButton.CommandArgument))
                    {
                        Image imgSortDirection = new Image();
                        imgSortDirection.ImageAlign = ImageAlign.AbsMiddle;
                        if (this.gridUnAssignedOrg.SortDirection == SortDirection.Ascending)
                            imgSortDirection.ImageUrl = "~/Images/SortAsc.gif";
                        else
                            imgSortDirection.ImageUrl = "~/Images/SortDes.gif";
                        cell.Controls.Add(new LiteralControl(" "));
                        cell.Controls.Add(imgSortDirection);
                        imgSortDirection = null;
                    }
                }
            }
        }

        if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            //Eliminar el atributo "name" del controls que quiero asignar un array
            CheckBox txtPK = e.Row.FindControl("chkGridUnAssignedOrg") as CheckBox;

            if (txtPK != null)
            {
                // Every row's checkbox gets the same fixed name "chkGridUnAssignedOrg", which the
                // check-all, uncheck-all and reverse buttons in Page_Load refer to.
                txtPK.Attributes.Remove("name");
                txtPK.Attributes.Add("name", "chkGridUnAssignedOrg");
            }
        }

        // make a custom pager bar in the pager row
        if (e.Row != null && e.Row.RowType == DataControlRowType.Pager)
        {
            LiteralControl ltrInformation;
            LiteralControl ltrPage;
            LiteralControl ltrOf;
            LiteralControl ltrCount;
            LiteralControl ltrAgents;

            int iPage;
            string szCount;

            // The pager row is replaced by a two-cell table: the left half holds the localized
            // page and count text and the right half holds the grid's original pager links.
            // ViewState is off for the table because RowCreated rebuilds it each time.
            Table table = new Table();
            table.BorderWidth = 0;
            table.Width = Unit.Percentage(100);
            table.EnableViewState = false;
            table.Rows.Add(new TableRow());
            table.Rows[0].Cells.Add(new TableCell());
            table.Rows[0].Cells.Add(new TableCell());

            table.Rows[0].Cells[0].Width = Unit.Percentage(50);

            //Going to add labels to display some results
            ltrInformation = new LiteralControl();
            ltrInformation.ID = "ltrInformation";

            ltrPage = new LiteralControl();
            ltrPage.ID = "ltrPage";

            ltrOf = new LiteralControl();
            ltrOf.ID = "ltrOf";

            ltrCount = new LiteralControl();
            ltrCount.ID = "ltrCount";

            ltrAgents = new LiteralControl();
            ltrAgents.ID = "ltrOrg";

            ltrInformation.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingInformation", this) + ": </b>";
            ltrPage.Text = CultureHelper.GetCustomString(m_eCulture, "gridPagingPage", this) + " ";
            ltrOf.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOf", this) + " ";
            ltrCount.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingCount", this) + ": </b>";
            ltrAgents.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOrgs", this);

            // PageIndex is zero-based, hence the +1. For example, PageIndex 1 with PageCount 3 and
            // a stored count of "45" shows page 2 of 3 and count 45.
            iPage = gridUnAssignedOrg.PageIndex + 1;

            // The count comes from ViewState, where Page_Load, the filter and refresh handlers or
            // btnOk_Click stored it; "0" is shown when nothing has been stored yet.
            if (this.ViewState["UnAssignedRowsCount"] != null)
            {
                szCount = this.ViewState["UnAssignedRowsCount"].ToString();
            }
            else
            {
                szCount = "0";
            }

            table.Rows[0].Cells[0].Controls.Add(ltrInformation);
            table.Rows[0].Cells[0].Controls.Add(ltrPage);
            table.Rows[0].Cells[0].Controls.Add(new LiteralControl(iPage.ToString()));
            table.Rows[0].Cells[0].Controls.Add(ltrOf);
            table.Rows[0].Cells[0].Controls.Add(new LiteralControl(gridUnAssignedOrg.PageCount.ToString()));
            table.Rows[0].Cells[0].Controls.Add(new LiteralControl(" | "));
            table.Rows[0].Cells[0].Controls.Add(ltrCount);
            table.Rows[0].Cells[0].Controls.Add(new LiteralControl(szCount));
            table.Rows[0].Cells[0].Controls.Add(ltrAgents);
            table.Rows[0].Cells[0].HorizontalAlign = HorizontalAlign.Left;
            // Adding a control to a new parent removes it from its old one. Taking Controls[0]
            // each time therefore moves every original pager control to the right cell, and the
            // loop ends when the source cell is empty.
            while (e.Row.Cells[0].Controls.Count > 0)
            {
                table.Rows[0].Cells[1].Controls.Add(e.Row.Cells[0].Controls[0]);
            }
            table.Rows[0].Cells[1].HorizontalAlign = HorizontalAlign.Right;
            // The table becomes the pager cell's only content.
            e.Row.Cells[0].Controls.Add(table);
            e.Row.Cells[0].ForeColor = System.Drawing.Color.Black;

            table = null;

            ltrInformation = null;
            ltrPage = null;
            ltrOf = null;
            ltrCount = null;
            ltrAgents = null;
        }
    }
    /// <summary>
    /// Same header arrow, checkbox naming and custom pager as gridUnAssignedOrg_RowCreated, applied
    /// to the assigned grid with the name "chkGridAssignedOrg" and the AssignedRowsCount value.
    /// </summary>
    protected void gridAssignedOrg_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // add the icon to the header of the current sorting
        if ((e.Row != null) && (e.Row.RowType == DataControlRowType.Header))
        {
            foreach (TableCell cell in e.Row.Cells)
            {
                if (cell.HasControls())
                {
                    LinkButton lnkButton = cell.Controls[0] as LinkButton;
                    if ((lnkButton != null) && (this.gridAssignedOrg.SortExpression == lnkButton.CommandArgument))
                    {
                        Image imgSortDirection = new Image();
                        imgSortDirection.ImageAlign = ImageAlign.AbsMiddle;
                        if (this.gridAssignedOrg.SortDirection == SortDirection.Ascending)
                            imgSortDirection.ImageUrl = "~/Images/SortAsc.gif";
                        else
                            imgSortDirection.ImageUrl = "~/Images/SortDes.gif";
                        cell.Controls.Add(new LiteralControl(" "));
                        cell.Controls.Add(imgSortDirection);
                        imgSortDirection = null;
                    }
                }
            }
        }

        if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            //Eliminar el atributo "name" del controls que quiero asignar un array
            CheckBox txtPK = e.Row.FindControl("chkGridAssignedOrg") as CheckBox;

            if (txtPK != null)
            {
                txtPK.Attributes.Remove("name");
                txtPK.Attributes.Add("name", "chkGridAssignedOrg");
            }
        }

        // make a custom pager bar in the pager row
        if (e.Row != null && e.Row.RowType == DataControlRowType.Pager)
        {
            LiteralControl ltrInformation;
            LiteralControl ltrPage;
            LiteralControl ltrOf;
            LiteralControl ltrCount;
            LiteralControl ltrAgents;

            int iPage;
            string szCount;

            Table table = new Table();
            table.BorderWidth = 0;
            table.Width = Unit.Percentage(100);
            table.EnableViewState = false;
            table.Rows.Add(new TableRow());
            table.Rows[0].Cells.Add(new TableCell());
            table.Rows[0].Cells.Add(new TableCell());

            table.Rows[0].Cells[0].Width = Unit.Percentage(50);

            //Going to add labels to display some results
            ltrInformation = new LiteralControl();
            ltrInformation.ID = "ltrInformation";

            ltrPage = new LiteralControl();
            ltrPage.ID = "ltrPage";

            ltrOf = new LiteralControl();
            ltrOf.ID = "ltrOf";

            ltrCount = new LiteralControl();
            ltrCount.ID = "ltrCount";

            ltrAgents = new LiteralControl();
            ltrAgents.ID = "ltrOrg";

            ltrInformation.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingInformation", this) + ": </b>";
            ltrPage.Text = CultureHelper.GetCustomString(m_eCulture, "gridPagingPage", this) + " ";
            ltrOf.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOf", this) + " ";
            ltrCount.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingCount", this) + ": </b>";
            ltrAgents.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOrgs", this);

            iPage = gridAssignedOrg.PageIndex + 1;

            if (this.ViewState["AssignedRowsCount"] != null)
            {
                szCount = this.ViewState["AssignedRowsCount"].ToString();
            }
            else
            {
                szCount = "0";
            }

            table.Rows[0].Cells[0].Controls.Add(ltrInformation);
            table.Rows[0].Cells[0].Controls.Add(ltrPage);
            table.Rows[0].Cells[0].Controls.Add(new LiteralControl(iPage.ToString()));
            table.Rows[0].Cells[0].Controls.Add(ltrOf);
            table.Rows[0].Cells[0].Controls.Add(new LiteralControl(gridAssignedOrg.PageCount.ToString()));
            table.Rows[0].Cells[0].Controls.Add(new LiteralControl(" | "));
            table.Rows[0].Cells[0].Controls.Add(ltrCount);
            table.Rows[0].Cells[0].Controls.Add(new LiteralControl(szCount));
            table.Rows[0].Cells[0].Controls.Add(ltrAgents);
            table.Rows[0].Cells[0].HorizontalAlign = HorizontalAlign.Left;
            while (e.Row.Cells[0].Controls.Count > 0)
            {
                table.Rows[0].Cells[1].Controls.Add(e.Row.Cells[0].Controls[0]);
            }
            table.Rows[0].Cells[1].HorizontalAlign = HorizontalAlign.Right;
            e.Row.Cells[0].Controls.Add(table);
            e.Row.Cells[0].ForeColor = System.Drawing.Color.Black;

            table = null;

            ltrInformation = null;
            ltrPage = null;
            ltrOf = null;
            ltrCount = null;
            ltrAgents = null;
        }
    }
    /// <summary>
    /// Switches the unassigned grid to the filtered select methods when either filter box has
    /// non-blank text. It stores the filtered count and sets the filter flag so that Page_Load
    /// re-applies the filter on later postbacks. The page index is left as it is; with both boxes
    /// blank, the handler behaves exactly like refresh.
    /// </summary>
    protected void btnAplicarFiltroUnAssigned_Click(object sender, EventArgs e)
    {
        Jalrevik.UoOrganizations.Engine engineO;
        string szOrgIdWhere = txtOrgIdUnAssigned.Text.Trim();
        string szOrgDescriptionWhere = txtOrgDescriptionUnAssigned.Text.Trim();

        if ((szOrgIdWhere != string.Empty) || (szOrgDescriptionWhere != string.Empty))
        {
            //Inicializamos la consulta sql y le damos un método
            if (strProfIdDefault == "SUPERADMIN")
            {
                objDataSourceUnAssigned.TypeName = "Jalrevik.UoOrganizations.Engine";
                objDataSourceUnAssigned.SelectMethod = "OrgUnAssignedGetAllByUoWhere";
                objDataSourceUnAssigned.SelectParameters.Clear();
                objDataSourceUnAssigned.SelectParameters.Add("pUoId", TypeCode.String, strUoId);
                objDataSourceUnAssigned.SelectParameters.Add("pOrgId", TypeCode.String, szOrgIdWhere);
                objDataSourceUnAssigned.SelectParameters.Add("pOrgDescription", TypeCode.String, szOrgDescriptionWhere);

                engineO = new Jalrevik.UoOrganizations.Engine();
                // SUPERADMIN filters by unit, organization id and description only; the count is
                // stored as the count method returns it, not converted to a string.
                this.ViewState["UnAssignedRowsCount"] = engineO.OrgUnAssignedGetAllCountByUoWhere(strUoId, szOrgIdWhere, szOrgDescriptionWhere);

            }
            else
            {
                objDataSourceUnAssigned.TypeName = "Jalrevik.UoOrganizations.Engine";
                objDataSourceUnAssigned.SelectMethod = "OrgUnAssignedGetAllByUoWhereByUser";
                objDataSourceUnAssigned.SelectParameters.Clear();
                objDataSourceUnAssigned.SelectParameters.Add("pUoId", TypeCode.String, strUoId);
                objDataSourceUnAssigned.SelectParameters.Add("pOrgId", TypeCode.String, szOrgIdWhere);
                objDataSourceUnAssigned.SelectParameters.Add("pOrgDescription", TypeCode.String, szOrgDescriptionWhere);
                objDataSourceUnAssigned.SelectParameters.Add("pUsrId", TypeCode.String, strUsrIdLogin);

                engineO = new Jalrevik.UoOrganizations.Engine();
                // For other profiles, the filtered rows for the user are fetched and counted, and
                // the count is stored as a string.
                this.ViewState["UnAssignedRowsCount"] = engineO.OrgUnAssignedGetAllByUoWhereByUser(strUoId, szOrgIdWhere, szOrgDescriptionWhere, strUsrIdLogin).Rows.Count.ToString();
            }

            // The flag and the empty display value mark the filter as active for later postbacks
            // and for btnOk_Click's recount.
            this.ViewState["FilterUnAssigned"] = true;
            this.ViewState["DisplayFilterUnAssigned"] = "";
            engineO = null;
            // The early return skips the fall-through to refresh below.
            return;
        }
        
        btnRefrescarUnAssigned_Click(null, null);
    }
    /// <summary>
    /// Restores the unfiltered query for the unassigned grid and recounts. It also returns to the
    /// first page, empties both filter boxes and clears the flag, so Page_Load stops re-applying a
    /// filter. It is also reached from the filter handler and from Page_Load when both filter boxes
    /// are blank.
    /// </summary>
    protected void btnRefrescarUnAssigned_Click(object sender, EventArgs e)
    {
        Jalrevik.UoOrganizations.Engine engineO;

        //Caso especial para el superadministrador
        if (strProfIdDefault == "SUPERADMIN")
        {
            objDataSourceUnAssigned.TypeName = "Jalrevik.UoOrganizations.Engine";
            objDataSourceUnAssigned.SelectParameters.Clear();
            objDataSourceUnAssigned.SelectParameters.Add("pUoId", TypeCode.String, strUoId);
            objDataSourceUnAssigned.SelectMethod = "OrgUnAssignedGetAllByUo";

            engineO = new Jalrevik.UoOrganizations.Engine();
            this.ViewState["UnAssignedRowsCount"] = engineO.OrgUnAssignedGetAllCountByUo(strUoId).ToString();
        }
        else
        {
            objDataSourceUnAssigned.TypeName = "Jalrevik.UoOrganizations.Engine";
            objDataSourceUnAssigned.SelectParameters.Clear();
            objDataSourceUnAssigned.SelectParameters.Add("pUoId", TypeCode.String, strUoId);
            objDataSourceUnAssigned.SelectParameters.Add("pUsrId", TypeCode.String, strUsrIdLogin);
            objDataSourceUnAssigned.SelectMethod = "OrgUnAssignedGetAllByUoByUser";

            engineO = new Jalrevik.UoOrganizations.Engine();
            this.ViewState["UnAssignedRowsCount"] = engineO.OrgUnAssignedGetAllCountByUoByUser(strUoId, strUsrIdLogin).ToString();
        }

        // Starts from the first page because the row set has just changed.
        gridUnAssignedOrg.PageIndex = 0;

        txtOrgIdUnAssigned.Text = string.Empty;
        txtOrgDescriptionUnAssigned.Text = string.Empty;

        this.ViewState["FilterUnAssigned"] = false;
        this.ViewState["DisplayFilterUnAssigned"] = "none";
        engineO = null;
        // Forces a full garbage collection on every unassigned refresh; the assigned refresh has
        // no such call.
        GC.Collect();
    }
    /// <summary>
    /// Assigned-grid counterpart of the unassigned filter: it applies when either box has text,
    /// sets the flag and display value, and leaves the page index as it is.
    /// </summary>
    protected void btnAplicarFiltroAssigned_Click(object sender, EventArgs e)
    {
        Jalrevik.UoOrganizations.Engine engineO;
        string szOrgIdWhere = txtOrgIdAssigned.Text.Trim();
        string szOrgDescriptionWhere = txtOrgDescriptionAssigned.Text.Trim();

        if ((szOrgIdWhere != string.Empty) || (szOrgDescriptionWhere != string.Empty))
        {
            //Inicializamos la consulta sql y le damos un método
            if (strProfIdDefault == "SUPERADMIN")
            {
                objDataSourceAssigned.TypeName = "Jalrevik.UoOrganizations.Engine";
                objDataSourceAssigned.SelectMethod = "OrgAssignedGetAllByUoWhere";
                objDataSourceAssigned.SelectParameters.Clear();
                objDataSourceAssigned.SelectParameters.Add("pUoId", TypeCode.String, strUoId);
                objDataSourceAssigned.SelectParameters.Add("pOrgId", TypeCode.String, szOrgIdWhere);
                objDataSourceAssigned.SelectParameters.Add("pOrgDescription", TypeCode.String, szOrgDescriptionWhere);

                engineO = new Jalrevik.UoOrganizations.Engine();
                this.ViewState["AssignedRowsCount"] = engineO.OrgAssignedGetAllCountByUoWhere(strUoId, szOrgIdWhere, szOrgDescriptionWhere);

            }
            else
            {
                objDataSourceAssigned.TypeName = "Jalrevik.UoOrganizations.Engine";
                objDataSourceAssigned.SelectMethod = "OrgAssignedGetAllByUoWhereByUser";
                objDataSourceAssigned.SelectParameters.Clear();
                objDataSourceAssigned.SelectParameters.Add("pUoId", TypeCode.String, strUoId);
                objDataSourceAssigned.SelectParameters.Add("pOrgId", TypeCode.String, szOrgIdWhere);
                objDataSourceAssigned.SelectParameters.Add("pOrgDescription", TypeCode.String, szOrgDescriptionWhere);
                objDataSourceAssigned.SelectParameters.Add("pUsrId", TypeCode.String, strUsrIdLogin);

                engineO = new Jalrevik.UoOrganizations.Engine();
                // For other profiles, a dedicated per-user count method supplies the total, stored
                // as returned.
                this.ViewState["AssignedRowsCount"] = engineO.OrgAssignedGetAllCountByUoWhereByUser(strUoId, szOrgIdWhere, szOrgDescriptionWhere, strUsrIdLogin);
            }

            this.ViewState["FilterAssigned"] = true;
            this.ViewState["DisplayFilterAssigned"] = "";
            engineO = null;
            return;
        }

        btnRefrescarAssigned_Click(null, null);
    }
    /// <summary>
    /// Assigned-grid counterpart of btnRefrescarUnAssigned_Click: it restores the unfiltered query,
    /// recounts, resets the page and boxes, and clears the filter flag the same way.
    /// </summary>
    protected void btnRefrescarAssigned_Click(object sender, EventArgs e)
    {
        Jalrevik.UoOrganizations.Engine engineO;

        //Caso especial para el superadministrador
        if (strProfIdDefault == "SUPERADMIN")
        {
            objDataSourceAssigned.TypeName = "Jalrevik.UoOrganizations.Engine";
            objDataSourceAssigned.SelectParameters.Clear();
            objDataSourceAssigned.SelectParameters.Add("pUoId", TypeCode.String, strUoId);
            objDataSourceAssigned.SelectMethod = "OrgAssignedGetAllByUo";

            engineO = new Jalrevik.UoOrganizations.Engine();
            this.ViewState["AssignedRowsCount"] = engineO.OrgAssignedGetAllCountByUo(strUoId).ToString();
        }
        else
        {
            objDataSourceAssigned.TypeName = "Jalrevik.UoOrganizations.Engine";
            objDataSourceAssigned.SelectParameters.Clear();
            objDataSourceAssigned.SelectParameters.Add("pUoId", TypeCode.String, strUoId);
            objDataSourceAssigned.SelectParameters.Add("pUsrId", TypeCode.String, strUsrIdLogin);
            objDataSourceAssigned.SelectMethod = "OrgAssignedGetAllByUoByUser";

            engineO = new Jalrevik.UoOrganizations.Engine();
            this.ViewState["AssignedRowsCount"] = engineO.OrgAssignedGetAllCountByUoByUser(strUoId, strUsrIdLogin).ToString();
        }

        gridAssignedOrg.PageIndex = 0;

        txtOrgIdAssigned.Text = string.Empty;
        txtOrgDescriptionAssigned.Text = string.Empty;

        this.ViewState["FilterAssigned"] = false;
        this.ViewState["DisplayFilterAssigned"] = "none";
        engineO = null;
    }
}
