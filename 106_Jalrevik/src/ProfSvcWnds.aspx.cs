/*
 * Builds a grid whose rows are service windows and whose extra columns are operational units
 * grouped by organization. Each cell holds a checkbox, and saving writes the checked and unchecked
 * cells back to the profile held in session. On first load, Page_Load checks access, reads the
 * profile and its existing assignments, and calls FillServicesGrid, which adds one column per unit
 * and a grouped header row. While the grid binds, gridSvcs_RowCreated puts checkboxes into the
 * cells and gridSvcs_DataBound ticks the ones that match existing assignments. The filter and
 * refresh buttons store their state in session and reload the page, so the filtered grid is
 * rebuilt by the first-load path. btnOk_Click turns every service checkbox into a triple of
 * service window id, org id and unit id, and saves the triples as assigned or unassigned.
 */
using JALREVIK.BPMSuite.Utils.Sessions;
using JALREVIK.BPMSuite.Utils.Culture;
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Color = System.Drawing.Color;

public class Profiles_Profile_ProfSvcWnds_ProfSvcWnds : Jalrevik.Common.WebControls.ObneDex
{
    #region Variables

    /// <summary>
    /// Profile being edited. It is reset on every request and then refilled from Session["ProfId"],
    /// so postbacks still know it.
    /// </summary>
    private string strProfId;
    /// <summary>
    /// Existing assignments as [svcWndId, orgId, uoId] arrays, the same layout btnOk_Click builds.
    /// They are loaded only on first load.
    /// </summary>
    private List<string[]> aAssignedSvcs;
    private Cultures m_eCulture;
    private string strUsrIdLogin;
    /// <summary>
    /// Upper-cased PId parameter. The value "SUPERADMIN" lets FillServicesGrid list units without
    /// restricting them to strUsrIdLogin.
    /// </summary>
    private string strProfIdDefault;
    #endregion

    protected HtmlHead Head1;
    protected HtmlForm frmAssignedSvcs;
    protected Panel pnlFilter;
    protected HtmlTableCell tdFilterCaption;
    protected Image image;
    protected HtmlGenericControl spanAssingSvcs;
    protected Image img5;
    protected HtmlGenericControl spanServicesAssigned;
    protected Button btnUnCheckAll;
    protected Button btnCheckAll;
    protected Button btnReverse;
    protected Panel pnlFilterUnAssigned;
    protected HtmlGenericControl spanFilter;
    protected Button btnAplicarFiltro;
    protected Button btnRefrescar;
    protected HtmlGenericControl spanOrgId;
    protected TextBox txtOrgId;
    protected GridView gridSvcs;
    protected ObjectDataSource objDataSource;
    protected Button btnOk;
    protected Button btnCancel;
    protected PlaceHolder phCtl;

    protected void Page_Load(object sender, EventArgs e)
    {
        #region ACCESS CONTROL
        // Query parameters are read through the helper together with the GUID value.
        JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper qshPQST =
            new JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper(Request.QueryString, Request["GUID"]);

        Jalrevik.ProfRights.Engine objRgt = new Jalrevik.ProfRights.Engine();
        // The rights value for PId on PrfSvcWnds must be neither "0" nor empty. Otherwise the
        // request goes to the access-denied page with its query string, and passing true ends the
        // response there.
        if (objRgt.USR_RGT_RgtGetAccessByPrf(qshPQST.GetParam("PId"), "USRSEC", "PrfSvcWnds") == "0" ||
            String.IsNullOrEmpty(objRgt.USR_RGT_RgtGetAccessByPrf(qshPQST.GetParam("PId"), "USRSEC", "PrfSvcWnds")))
        {
            Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);
        }
        objRgt = null;
        #endregion

        strUsrIdLogin = qshPQST.GetParam("UId");
        strProfIdDefault = qshPQST.GetParam("PId").ToUpper();

        // Image paths for the collapsible-panel script that is included next.
        string szScript = "var szPlus = \"" + ResolveUrl("~/Images/Plus.gif") + "\";\r\n"
                + "                var szMinus = \"" + ResolveUrl("~/Images/Plus.gif") + "\";\r\n"
                + "               ";

        Page.ClientScript.RegisterClientScriptBlock(typeof(string), "Script", szScript, true);
        Page.ClientScript.RegisterClientScriptInclude("ScriptInclude", ResolveUrl("~/Includes/CollapsablePanels.js"));

        // The first-load branch may set this from the session entity, and the check after that
        // branch restores it on postbacks.
        strProfId = string.Empty;

        if (!Page.IsPostBack)
        {

            #region Set Culture
            // Only the session value "Spanish" selects Spanish; any other value, or none, gives
            // English.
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
            #endregion

            JALREVIK.BPMSuite.Common.Entities.UserManagerProfile.Profiles entitiesProfile = new JALREVIK.BPMSuite.Common.Entities.UserManagerProfile.Profiles();

            // Only the first profile in the session collection is used. Its id is kept in
            // Session["ProfId"] so that later postbacks, including btnOk_Click, save to the same
            // profile.
            if (Session["__EntitiesProf"] != null)
            {
                entitiesProfile = (JALREVIK.BPMSuite.Common.Entities.UserManagerProfile.Profiles)Session["__EntitiesProf"];
                Session["ProfId"] = entitiesProfile[0].ProfId;
                strProfId = entitiesProfile[0].ProfId;
            }

            Jalrevik.ProfSvcWnds.Engine objProfService = new Jalrevik.ProfSvcWnds.Engine();
            // Loaded before the grid binds so that gridSvcs_DataBound can tick the existing
            // assignments.
            aAssignedSvcs = objProfService.SvcsAssignedGetAllByProfile(strProfId);

            // Default value that FillServicesGrid overwrites: empty when a session filter is
            // active, "none" otherwise.
            Session["DisplayFilter"] = "none";

            FillServicesGrid();

            JALREVIK.BPMSuite.Utils.Culture.CultureHelper.TranslatePage(m_eCulture,this);
        }

        if (Session["ProfId"] != null)
        {
            strProfId = Session["ProfId"].ToString();
        }

        // The client helpers act on checkboxes whose category attribute is 'Service', which
        // gridSvcs_RowCreated sets on every data-row checkbox.
        btnUnCheckAll.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxSvcWnds('UNCHECKALL', 'Service')");
        btnCheckAll.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxSvcWnds('CHECKALL', 'Service')");
        btnReverse.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxSvcWnds('REVERSE', 'Service')");
        // Sends the parent window back to Profiles.aspx with this page's query string, encoded for
        // a JavaScript string literal. Returning false stops the postback.
        btnCancel.Attributes.Add("onclick", "javascript:parent.validNavigation=true;window.parent.location='../../Profiles.aspx?" + System.Web.HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false;");
    }

    /// <summary>
    /// Chooses the organization and unit collection, adds one TemplateField per unit, and places a
    /// colored grouping row above the grid's header.
    /// </summary>
    protected void FillServicesGrid()
    {
        Jalrevik.ProfUo.Engine objProfUo = new Jalrevik.ProfUo.Engine();

        Jalrevik.SrvWndInterface.Engine objSrvWnd = new Jalrevik.SrvWndInterface.Engine();
        // With no service windows at all, the user is sent to CheckServices.aspx and the response
        // ends.
        if (objSrvWnd.SrvWndGetAllCount() < 1)
        {
            Response.Redirect("CheckServices.aspx?" + Request["QUERY_STRING"], true);
        }

        JALREVIK.BPMSuite.Common.Entities.UserManagerOrganizationOperationalUnit.OrganizationOperationalUnitCollection entitiesOrganizationsOperationalUnitCollection;

        // The filter applies only when the session flag parses as true and an org id is stored.
        // bool.Parse throws if the flag holds anything other than a boolean string.
        if (Session["FilterSvcWnds"] != null &&
            bool.Parse(Session["FilterSvcWnds"].ToString()) &&
            Session["OrgIdSvcWnds"] != null &&
            Session["OrgIdSvcWnds"].ToString() != string.Empty)
        {
            // SUPERADMIN gets every unit assigned to the profile; other profiles also pass the
            // login user id to the engine.
            if (strProfIdDefault == "SUPERADMIN")
            {
                entitiesOrganizationsOperationalUnitCollection = objProfUo.UoAssignedGetAllByWhereByProf(strProfId, Session["OrgIdSvcWnds"].ToString(), string.Empty).OrganizationOperationalUnitCollection;
            }
            else
            {
                entitiesOrganizationsOperationalUnitCollection = objProfUo.UoAssignedGetAllByWhereByProfByUser(strProfId, Session["OrgIdSvcWnds"].ToString(), string.Empty, strUsrIdLogin).OrganizationOperationalUnitCollection;
            }
            // Echoes the active filter back into the text box.
            txtOrgId.Text = Session["OrgIdSvcWnds"].ToString();
            Session["DisplayFilter"] = string.Empty;
        }
        else
        {
            if (strProfIdDefault == "SUPERADMIN")
            {
                entitiesOrganizationsOperationalUnitCollection = objProfUo.UoAssignedGetAllByProf(strProfId).OrganizationOperationalUnitCollection;
            }
            else
            {
                entitiesOrganizationsOperationalUnitCollection = objProfUo.UoAssignedGetAllByProfByUser(strProfId, strUsrIdLogin).OrganizationOperationalUnitCollection;
            }
            txtOrgId.Text = string.Empty;
            Session["DisplayFilter"] = "none";
        }

        // An empty unit list still builds the grid with only its static columns, after an alert
        // script is added to phCtl.
        if (entitiesOrganizationsOperationalUnitCollection.Count < 1)
        {
            System.Web.UI.HtmlControls.HtmlGenericControl script =
                new System.Web.UI.HtmlControls.HtmlGenericControl("script");

            script.Attributes.Add("language", "javascript");
            script.Attributes.Add("type", "text/javascript");
            script.InnerHtml = "alert('" + JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "altOperationalUnitUnAssigned",this) + ".');";

            phCtl.Controls.Add(script);
        }

        // Grouping row: one cell spanning the grid's existing columns, then one cell per
        // organization spanning its units, in alternating colors.
        GridViewRow grow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);

        Color colorOrgId = Color.FromArgb(240, 240, 240);
        int nColumn = 0;

        TableCell tc = new TableCell();

        tc.ColumnSpan = gridSvcs.Columns.Count;
        tc.Text = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridHeaderServices",this);
        tc.HorizontalAlign = HorizontalAlign.Center;

        // colorOrgId was just set to (240,240,240), so this cell always takes (247,246,243) and
        // the first organization cell takes (240,240,240).
        if (colorOrgId == Color.FromArgb(240, 240, 240))
        {
            colorOrgId = Color.FromArgb(247, 246, 243);
            tc.BackColor = Color.FromArgb(247, 246, 243);
        }
        else
        {
            colorOrgId = Color.FromArgb(240, 240, 240);
            tc.BackColor = colorOrgId;
        }

        grow.Cells.Add(tc);

        tc = null;

        // Rows come from SrvWndGetAll on the service window engine, called with no parameters.
        objDataSource.TypeName = "Jalrevik.SrvWndInterface.Engine";
        objDataSource.SelectParameters.Clear();
        objDataSource.SelectMethod = "SrvWndGetAll";

        foreach (JALREVIK.BPMSuite.Common.Entities.UserManagerOrganizationOperationalUnit.OrganizationOperationalUnit orgItem in entitiesOrganizationsOperationalUnitCollection)
        {
            tc = new TableCell();

            // An organization with no units gets a span of 0, and the coloring loop below then
            // assigns it no columns.
            tc.ColumnSpan = orgItem.OperationalUnitsCollection.Count;
            tc.Text = orgItem.OrgId;
            tc.ToolTip = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridToolTipOrgId",this) + ": " + tc.Text;
            tc.HorizontalAlign = HorizontalAlign.Center;

            if (colorOrgId == Color.FromArgb(240, 240, 240))
            {
                colorOrgId = Color.FromArgb(247, 246, 243);
                tc.BackColor = colorOrgId;
            }
            else
            {
                colorOrgId = Color.FromArgb(240, 240, 240);
                tc.BackColor = colorOrgId;
            }

            tc.CssClass = "AutoSize";

            grow.Cells.Add(tc);
            tc = null;

            foreach (JALREVIK.BPMSuite.Common.Entities.UserManagerOrganizationOperationalUnit.OperationalUnits uoItem in orgItem.OperationalUnitsCollection)
            {
                // SortExpression carries the org id and HeaderText carries the unit id.
                // gridSvcs_RowCreated reads both back to label each checkbox.
                TemplateField bfCol = new TemplateField();

                bfCol.HeaderText = uoItem.UoId;
                bfCol.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                bfCol.SortExpression = orgItem.OrgId;
                bfCol.HeaderStyle.CssClass = "AutoSize";
                bfCol.ItemStyle.CssClass = "AutoSize";

                gridSvcs.Columns.Add(bfCol);
            }
        }

        // Inserts the grouping row above the grid's own header in its child table.
        gridSvcs.Controls[0].Controls.AddAt(0, grow);
        Table tableGrid = gridSvcs.Controls[0] as Table;

        // Copies each grouping cell's color to the columns it spans, so the spans must add up to
        // gridSvcs.Columns.Count. Example: with one static column, org A with 2 units and org B
        // with 1, the spans 1, 2, 1 color columns 0 to 3 as (247,246,243), (240,240,240),
        // (240,240,240), (247,246,243).
        if (tableGrid != null && tableGrid.Rows.Count > 0)
        {
            foreach (TableCell tc1 in tableGrid.Rows[0].Cells)
            {
                for (int i = 0; i < tc1.ColumnSpan; i++)
                {
                    gridSvcs.Columns[nColumn].HeaderStyle.BackColor = tc1.BackColor;
                    nColumn ++;
                }
            }
        }

        objProfUo = null;
        entitiesOrganizationsOperationalUnitCollection = null;
        grow = null;
        tc = null;
        tableGrid = null;
    }

    /// <summary>
    /// Cell 0 holds the service window's hidden fields, so both loops start at cell 1.
    /// </summary>
    protected void gridSvcs_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Header)
        {
            string strText = string.Empty;

            // Each unit header keeps its text and gains a checkbox with category OperationalUnit.
            // Clicking it passes that column's org id and unit id to the client script.
            for (int i = 1; i < e.Row.Cells.Count; i++)
            {
                strText = e.Row.Cells[i].Text.Trim();

                e.Row.Cells[i].Controls.Add(new LiteralControl(strText + " "));

                HtmlInputCheckBox chkBox = new HtmlInputCheckBox();

                chkBox.Attributes.Add("category", "OperationalUnit");
                chkBox.Attributes.Add("onclick", "javascript:return CheckUnCheckAllSvcWnds(this, '" + gridSvcs.Columns[i].SortExpression.Trim() + "', '" + gridSvcs.Columns[i].HeaderText.Trim() + "')");
                e.Row.Cells[i].Controls.Add(chkBox);
            }
        }

        if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            for (int i = 1; i < e.Row.Cells.Count; i++)
            {
                HtmlInputCheckBox chkbox = new HtmlInputCheckBox();

                // svcWndId comes from the HIDID hidden field in cell 0 and orgId and uoId come
                // from the column, so each checkbox carries the triple that btnOk_Click saves.
                foreach (System.Web.UI.Control cntr in e.Row.Cells[0].Controls)
                {
                    if (cntr is HiddenField && cntr.ID.ToUpper() == "HIDID")
                    {
                        HiddenField hdnID = cntr as HiddenField;
                        chkbox.Attributes.Add("svcWndId", hdnID.Value);
                    }
                }
                
                chkbox.Attributes.Add("orgId", gridSvcs.Columns[i].SortExpression.Trim());
                chkbox.Attributes.Add("uoId", gridSvcs.Columns[i].HeaderText.Trim());
                chkbox.Attributes.Add("category", "Service");

                e.Row.Cells[i].Controls.Add(chkbox);

                chkbox = null;
            }
        }
    }

    /// <summary>
    /// Adds a type icon to each row's first cell and ticks checkboxes whose triple appears in
    /// aAssignedSvcs.
    /// </summary>
    protected void gridSvcs_DataBound(object sender, EventArgs e)
    {
        foreach (GridViewRow gr in gridSvcs.Rows)
        {
            string svcWndId = string.Empty;
            foreach (TableCell tc in gr.Cells)
            {
                // Cell 0 supplies svcWndId and the icon. The loop stops at HIDTYPE, so HIDID must
                // come before it in that cell to be read.
                if (tc == gr.Cells[0])
                {
                    foreach (System.Web.UI.Control cntr in tc.Controls)
                    {
                        if (cntr is HiddenField && cntr.ID.ToUpper() == "HIDID")
                        {
                            svcWndId = (cntr as HiddenField).Value;
                        }

                        if (cntr is HiddenField && cntr.ID.ToUpper() == "HIDTYPE")
                        {
                            Image img = new Image();
                            img.ImageAlign = ImageAlign.AbsMiddle;

                            // Types not listed get the same icon as BPR.
                            switch (((HiddenField)cntr).Value.ToUpper())
                            {
                                case "SSR":
                                    img.ImageUrl = "~/Images/SvcWndSsr16.gif";
                                    break;

                                case "RSS":
                                    img.ImageUrl = "~/Images/SvcWndRss16.png";
                                    break;

                                case "BAM":
                                    img.ImageUrl = "~/Images/SvcWndBam16.gif";
                                    break;

                                case "JOB":
                                    img.ImageUrl = "~/Images/SvcWndJob16.gif";
                                    break;

                                case "ANL":
                                    img.ImageUrl = "~/Images/SvcWndAnl16.gif";
                                    break;

                                case "BPR":
                                    img.ImageUrl = "~/Images/SvcWndBp16.gif";
                                    break;

                                default:
                                    img.ImageUrl = "~/Images/SvcWndBp16.gif";
                                    break;
                            }

                            // The break right after inserting at index 0 stops enumerating the
                            // collection that was just changed.
                            gr.Cells[0].Controls.AddAt(0, img);

                            break;
                        }
                    }
                }

                foreach (System.Web.UI.Control cntr in tc.Controls)
                {
                    if (cntr is HtmlInputCheckBox)
                    {
                        HtmlInputCheckBox htmlCheckBox = (HtmlInputCheckBox)cntr;

                        // A checkbox is ticked only when all three parts match. One with no match
                        // is left as it is.
                        for (int i = 0; i < aAssignedSvcs.Count; i++)
                        {
                            if (aAssignedSvcs[i][0] == svcWndId &&
                                aAssignedSvcs[i][1] == htmlCheckBox.Attributes["OrgId"] &&
                                aAssignedSvcs[i][2] == htmlCheckBox.Attributes["UoId"])
                            {
                                htmlCheckBox.Checked = true;
                            }
                        }

                        htmlCheckBox = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checked service checkboxes become assigned triples and unchecked ones become unassigned
    /// triples. Both lists go with strProfId to SvcsAddToProfile.
    /// </summary>
    protected void btnOk_Click(object sender, EventArgs e)
    {
        List<string[]> aAssigned = new List<string[]>();
        List<string[]> aUnAssigned = new List<string[]>();
        string svcWndId = string.Empty;

        foreach (GridViewRow gr in gridSvcs.Rows)
        {
            if (gr != null && gr.RowType == DataControlRowType.DataRow)
            {
                foreach (TableCell cell in gr.Cells)
                {
                    if (cell.HasControls())
                    {
                        foreach (System.Web.UI.Control cntr in cell.Controls)
                        {
                            // Header checkboxes are the same type but are skipped by the category
                            // test below.
                            if (cntr.GetType() == typeof(HtmlInputCheckBox))
                            {
                                HtmlInputCheckBox htmlCheckBox = cntr as HtmlInputCheckBox;

                                if (htmlCheckBox.Attributes["category"] != null && htmlCheckBox.Attributes["category"] == "Service")
                                {
                                    // svcWndId is read again from cell 0 for each checkbox so that
                                    // every triple names its own row.
                                    foreach (System.Web.UI.Control cntr1 in gr.Cells[0].Controls)
                                    {
                                        if (cntr1 is HiddenField && cntr1.ID.ToUpper() == "HIDID")
                                        {
                                            svcWndId = (cntr1 as HiddenField).Value;
                                        }
                                    }

                                    if (htmlCheckBox.Checked)
                                    {
                                        aAssigned.Add(new string[] { svcWndId, htmlCheckBox.Attributes["orgId"], htmlCheckBox.Attributes["uoId"] });
                                    }
                                    else
                                    {
                                        aUnAssigned.Add(new string[] { svcWndId, htmlCheckBox.Attributes["orgId"], htmlCheckBox.Attributes["uoId"] });
                                    }
                                }

                                htmlCheckBox = null;
                            }
                        }
                    }
                }
            }
        }

        Jalrevik.ProfSvcWnds.Engine objSvc = new Jalrevik.ProfSvcWnds.Engine();
        objSvc.SvcsAddToProfile(strProfId, aAssigned, aUnAssigned);
        #region AUDIT
        JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper qshPQST =
                    new JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper(Request.QueryString, Request["GUID"]);

        Jalrevik.AuditInterface.Engine engnAudit = new Jalrevik.AuditInterface.Engine();
        // Records the save under the UId query parameter, with the numeric codes passed as they
        // stand.
        engnAudit.AddUsrAudit(qshPQST.GetParam("UId"), 7,
                                   2, 16,
                                   null, null, null);
        #endregion

        // Reloads the page with the same query string so the grid and its checks are rebuilt from
        // the stored assignments.
        Response.Redirect("ProfSvcWnds.aspx?" + Request["QUERY_STRING"]);

        aAssigned = null;
        aUnAssigned = null;

        GC.Collect();
    }

    /// <summary>
    /// A non-empty org id is stored as the session filter and the page reloads. Blank input clears
    /// the filter through btnRefrescar_Click.
    /// </summary>
    protected void btnAplicarFiltro_Click(object sender, EventArgs e)
    {
        if (txtOrgId.Text.Trim() != string.Empty)
        {
            Session["FilterSvcWnds"] = true;
            Session["OrgIdSvcWnds"] = txtOrgId.Text.Trim();
            Response.Redirect("ProfSvcWnds.aspx?" + Request["QUERY_STRING"]);
        }
        else
        {
            btnRefrescar_Click(null, null);
        }
    }

    /// <summary>
    /// Clears both session filter values, so FillServicesGrid on the reloaded page lists every unit
    /// again.
    /// </summary>
    protected void btnRefrescar_Click(object sender, EventArgs e)
    {
        Session["FilterSvcWnds"] = false;
        Session["OrgIdSvcWnds"] = string.Empty;
        Response.Redirect("ProfSvcWnds.aspx?" + Request["QUERY_STRING"]);
    }
}
