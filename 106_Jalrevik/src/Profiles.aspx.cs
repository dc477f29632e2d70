/*
 * Lists profiles in a paged grid fed by an ObjectDataSource, swapping its select method and
 * parameters between queries. A login profile of SUPERADMIN gets the all-profile queries and any
 * other profile gets the per-user queries, each with or without an id/description filter. Every
 * request reads the user and profile ids from the query string, translates the page, and then
 * either resets the unfiltered query or re-runs the filter handler, depending on the Filter flag
 * kept in ViewState. Each query change also stores a matching row total in ViewState["RowsCount"],
 * which the custom pager row built in RowCreated displays. After binding, DataBound decorates each
 * data row and shows, hides or disables its edit and delete buttons from rights looked up for the
 * login profile.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Transactions;

using Jalrevik.Common.WebControls;
using Jalrevik.ProfInterface;
using Jalrevik.UsrSettings;

using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfile;

public partial class Profiles_Profiles : ObneDex
{
    #region Global Variables
    /// <summary>
    /// Culture used for every translated string on the page; chosen in Page_Load from
    /// Session["Lng"].
    /// </summary>
    private Cultures m_eCulture;
    /// <summary>
    /// Captions are read in Page_Load and applied to each row's buttons in DataBound, so Page_Load
    /// must run before binding fills them.
    /// </summary>
    private String strBtnEditText;
    private String strBtnDeleteText;
    /// <summary>
    /// Login user id from the "UId" parameter; passed to every per-user select and count call.
    /// </summary>
    private String strUsrIdLogin;
    /// <summary>
    /// Upper-cased "PId" value; compared with "SUPERADMIN" to pick the query set, and with each
    /// row's id so the user's own profile cannot be deleted.
    /// </summary>
    private String strProfIdDefault;
    #endregion

    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
        // The helper is built from the request's query string and its GUID value, and parameters
        // are read back from it by name.
        QueryStringHelper objQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        strUsrIdLogin = objQueryString.GetParam("UId");
        strProfIdDefault = objQueryString.GetParam("PId").ToUpper();

        // Marks the response private and already expired, so each visit fetches a fresh list.
        Response.CacheControl = "private";
        Response.Expires = 0;

        // Only the exact session value "Spanish" selects Spanish; any other value, or no value,
        // gives English.
        if (Session["Lng"] != null)
        {
            if (Session["Lng"].ToString() == "Spanish")
                m_eCulture = Cultures.Spanish;
            else
                m_eCulture = Cultures.English;
        }
        else
            m_eCulture = Cultures.English;

        Tools objOptions = new Tools();
        // The page size comes from a site setting, and a non-numeric value makes Int32.Parse
        // throw.
        gridProf.PageSize = Int32.Parse(objOptions.UsrTabsGetWebSiteValue("UsrMngGridItemsCount"));

        // The grid is detached from its data source while TranslatePage walks the page and is then
        // given the same ID back.
        String strDataSrc = gridProf.DataSourceID;
        gridProf.DataSourceID = String.Empty;
        CultureHelper.TranslatePage(m_eCulture, this);
        gridProf.DataSourceID = strDataSrc;

        // Headers are set by column index (0 id, 1 description, 2 actions), so the column order in
        // the markup must match.
        gridProf.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnProfId", this);
        gridProf.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnDescription", this);
        gridProf.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnActions", this);

        strBtnEditText = CultureHelper.GetCustomString(m_eCulture, "btnEdit", this);
        strBtnDeleteText = CultureHelper.GetCustomString(m_eCulture, "btnDelete", this);

        // When no filter is active, the unfiltered query and its row count are set again on every
        // request.
        if (ViewState["Filter"] == null || ! (bool)ViewState["Filter"])
        {
            Jalrevik.ProfInterface.Engine objEngine = new Jalrevik.ProfInterface.Engine();
            if (strProfIdDefault == "SUPERADMIN")
            {
                // SUPERADMIN sees every profile through GetAllRes, which takes no parameters, so
                // the parameter list is emptied.
                ViewState["RowsCount"] = objEngine.GetAllCount().ToString();
                objDataSource.SelectParameters.Clear();
                objDataSource.SelectMethod = "GetAllRes";
            }
            else
            {
                ViewState["RowsCount"] = objEngine.GetAllCountByUser(strUsrIdLogin).ToString();
                objDataSource.SelectParameters.Clear();
                // ObjectDataSource binds parameters by name, so "pUsrId" must match the select
                // method's argument name.
                objDataSource.SelectParameters.Add("pUsrId", TypeCode.String, strUsrIdLogin);
                objDataSource.SelectMethod = "GetAllByUser";
            }
        }


        // An active filter is re-applied through the button handler, using the posted text box
        // values; if both boxes are now blank, that handler falls back to the refresh and clears
        // the flag.
        if (ViewState["Filter"] != null && (bool)ViewState["Filter"])
            btnAplicarFiltro_Click(null, null);

        // DataBound sets this visibility again after binding, using the reverse test.
        if (gridProf.PageCount > 1)
            divPaging.Visible = false;


        Jalrevik.ProfRights.Engine objRgtEng = new Jalrevik.ProfRights.Engine();
        // The rights lookup takes the raw PId value; a result of "0", null or empty hides the add
        // button.
        string m_ProfAdd = objRgtEng.USR_RGT_RgtGetAccessByPrf(objQueryString.GetParam("PId"), "USRSEC", "PrfAdd");
        if (m_ProfAdd == "0" || String.IsNullOrEmpty(m_ProfAdd))
        {
            btnAgregar.Visible = false;
        }
    }

    protected void btnAplicarFiltro_Click(object sender, EventArgs e)
    {
        String strProfId = String.Empty;
        String strProfDescription = String.Empty;

        // Both inputs are trimmed, so "  ADM " filters on "ADM", and input made only of spaces
        // counts as empty.
        strProfId = txtProfId.Text.Trim();
        strProfDescription = txtProfDescription.Text.Trim();

        // With both fields empty, the filter is dropped and the full list restored instead.
        if (strProfId != String.Empty || strProfDescription != String.Empty)
        {
            if (strProfIdDefault == "SUPERADMIN")
            {
                objDataSource.SelectMethod = "GetAllByWhere";
                objDataSource.SelectParameters.Clear();
                objDataSource.SelectParameters.Add("pProfId", TypeCode.String, strProfId);
                objDataSource.SelectParameters.Add("pProfDescription", TypeCode.String, strProfDescription);
                Jalrevik.ProfInterface.Engine objEngine = new Jalrevik.ProfInterface.Engine();
                // The count uses the same criteria as the select, so the pager total matches the
                // filtered rows.
                ViewState["RowsCount"] = objEngine.GetAllCountByWhere(strProfId, strProfDescription).ToString();
            }
            else
            {
                objDataSource.SelectMethod = "GetAllByWhereByUser";
                objDataSource.SelectParameters.Clear();
                objDataSource.SelectParameters.Add("pProfId", TypeCode.String, strProfId);
                objDataSource.SelectParameters.Add("pProfDescription", TypeCode.String, strProfDescription);
                objDataSource.SelectParameters.Add("pUsrId", TypeCode.String, strUsrIdLogin);

                Jalrevik.ProfInterface.Engine objEngine = new Jalrevik.ProfInterface.Engine();
                ViewState["RowsCount"] = objEngine.GetAllCountByWhereByUser(strProfId, strProfDescription, strUsrIdLogin).ToString();

            }

            // The flag survives postbacks in ViewState, so Page_Load re-applies this filter on
            // later requests.
            ViewState["Filter"] = true;
        }
        else
        {
            btnRefrescar_Click(null, null);
        }

    }

    protected void btnAgregar_Click(object sender, EventArgs e)
    {
        // The current raw query string is passed on unchanged, and endResponse true stops this
        // page at once.
        Response.Redirect("Profile/AddProf.aspx?" + Request["QUERY_STRING"], true);
    }

    protected void btnRefrescar_Click(object sender, EventArgs e)
    {
        // The same query choice as Page_Load, plus a reset to the first page, empty filter boxes
        // and a cleared filter flag.
        if (strProfIdDefault == "SUPERADMIN")
        {
            objDataSource.SelectParameters.Clear();
            objDataSource.SelectMethod = "GetAllRes";
            Jalrevik.ProfInterface.Engine objEngine = new Jalrevik.ProfInterface.Engine();
            ViewState["RowsCount"] = objEngine.GetAllCount().ToString();
        }
        else
        {
            objDataSource.SelectParameters.Clear();
            objDataSource.SelectParameters.Add("pUsrId", TypeCode.String, strUsrIdLogin);
            objDataSource.SelectMethod = "GetAllByUser";
            Jalrevik.ProfInterface.Engine objEngine = new Jalrevik.ProfInterface.Engine();
            ViewState["RowsCount"] = objEngine.GetAllCountByUser(strUsrIdLogin).ToString();
        }

        // Going back to page 0 keeps the grid from pointing past the end of a shorter list.
        gridProf.PageIndex = 0;

        txtProfId.Text = String.Empty;
        txtProfDescription.Text = String.Empty;

        ViewState["Filter"] = false;
    }

    protected void btnEditProf_Click(object sender, EventArgs e)
    {
        String strProfId = String.Empty;
        String strProfDescription = String.Empty;

        Button btnDetails = (Button)sender;
        // Button to cell to row: this only works while the button sits directly in a grid cell;
        // Cells[0] holds the id and Cells[1] the description, both HTML-encoded.
        strProfId = ((GridViewRow)btnDetails.Parent.Parent).Cells[0].Text;
        strProfDescription = ((GridViewRow)btnDetails.Parent.Parent).Cells[1].Text;
        QueryStringHelper objQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        // The cell text is HTML-decoded before it is trimmed, so an encoded "&amp;" reaches the
        // edit page as "&".
        objQueryString.AddParam("ProfId", Server.HtmlDecode(strProfId).Trim());
        objQueryString.AddParam("ProfDescription", Server.HtmlDecode(strProfDescription).Trim());
        // The edit page gets the encrypted parameters, with GUID and ToolId appended as plain
        // text.
        Response.Redirect("Profile/EditProf.aspx" + objQueryString.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=USR", true);
        objQueryString = null;

        GC.Collect();
    }

    protected void btnDeleteProf_Click(object sender, EventArgs e)
    {
        Button btnDetails = (Button)sender;
        String strProfId = String.Empty;
        if (btnDetails != null)
            strProfId = ((GridViewRow)btnDetails.Parent.Parent).Cells[0].Text.Trim();

        Jalrevik.ProfInterface.Engine objEngine = new Jalrevik.ProfInterface.Engine();
        objEngine.Delete(strProfId);

        QueryStringHelper objQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        Jalrevik.AuditInterface.Engine objauditengine = new Jalrevik.AuditInterface.Engine();
        // After the delete, an audit entry is written for the login user id with fixed code
        // values.
        objauditengine.AddUsrAudit(objQueryString.GetParam("UId"), 7, 2, 2, null, null, null);

        // Refreshing reloads the list and its count without the deleted row and also clears any
        // filter.
        btnRefrescar_Click(null, null);
    }

    protected void gridProf_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null)
        {
            // In the header row, the column whose LinkButton CommandArgument equals the current
            // SortExpression gets an ascending or descending arrow after a space.
            if (e.Row.RowType == DataControlRowType.Header)
            {
                foreach (TableCell tc in e.Row.Cells)
                {
                    if (tc.HasControls())
                    {
                        LinkButton lnkButton = tc.Controls[0] as LinkButton;

                        if (lnkButton != null)
                        {
                            if (gridProf.SortExpression == lnkButton.CommandArgument)
                            {
                                Image img = new Image();
                                img.ImageAlign = ImageAlign.AbsMiddle;
                                if (gridProf.SortDirection == SortDirection.Ascending)
                                    img.ImageUrl = "~/Images/SortAsc.gif";
                                else
                                    img.ImageUrl = "~/Images/SortDes.gif";

                                tc.Controls.Add(new LiteralControl(" "));
                                tc.Controls.Add(img);
                                img = null;
                            }
                        }
                    }
                }
            }

            // The pager row is rebuilt as a two-cell table: the left half shows page and row-count
            // text, and the right half gets the grid's own pager links.
            if (e.Row.RowType == DataControlRowType.Pager)
            {
                Table table = new Table();
                table.BorderWidth = 0;
                table.Width = Unit.Percentage(100);
                table.EnableViewState = false;

                table.Rows.Add(new TableRow());
                table.Rows[0].Cells.Add(new TableCell());
                table.Rows[0].Cells.Add(new TableCell());

                table.Rows[0].Cells[0].Width = Unit.Percentage(50);

                LiteralControl ltrInformation = new LiteralControl();
                ltrInformation.ID = "ltrInformation";
                LiteralControl ltrPage = new LiteralControl();
                ltrPage.ID = "ltrPage";
                LiteralControl ltrOf = new LiteralControl();
                ltrOf.ID = "ltrOf";
                LiteralControl ltrCount = new LiteralControl();
                ltrCount.ID = "ltrCount";
                LiteralControl ltrOrgs = new LiteralControl();
                ltrOrgs.ID = "ltrProf";

                ltrInformation.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingInformation", this) + ": </b>";
                ltrPage.Text = CultureHelper.GetCustomString(m_eCulture, "gridPagingPage", this) + " ";
                ltrOf.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOf", this) + " ";
                ltrCount.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingCount", this) + ": </b>";
                ltrOrgs.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingProfiles", this);

                // PageIndex is zero-based, so index 2 is shown as page 3, as in "Page 3 of 5 |
                // Count: 42 profiles".
                int intPageIndex = gridProf.PageIndex + 1;
                string strRowsCount;

                // Without a stored count the pager shows "0".
                if (ViewState["RowsCount"] != null)
                    strRowsCount = ViewState["RowsCount"].ToString();
                else
                    strRowsCount = "0";

                table.Rows[0].Cells[0].Controls.Add(ltrInformation);
                table.Rows[0].Cells[0].Controls.Add(ltrPage);
                table.Rows[0].Cells[0].Controls.Add(new LiteralControl(intPageIndex.ToString()));
                table.Rows[0].Cells[0].Controls.Add(ltrOf);
                table.Rows[0].Cells[0].Controls.Add(new LiteralControl(gridProf.PageCount.ToString()));
                table.Rows[0].Cells[0].Controls.Add(new LiteralControl(" | "));
                table.Rows[0].Cells[0].Controls.Add(ltrCount);
                table.Rows[0].Cells[0].Controls.Add(new LiteralControl(strRowsCount));
                table.Rows[0].Cells[0].Controls.Add(ltrOrgs);

                table.Rows[0].Cells[0].HorizontalAlign = HorizontalAlign.Left;

                // The controls are copied to a list first because adding a control to another
                // parent removes it from this collection while it is being enumerated.
                foreach (Control c in new System.Collections.ArrayList(e.Row.Cells[0].Controls))
                {
                    table.Rows[0].Cells[1].Controls.Add(c);
                }

                table.Rows[0].Cells[1].HorizontalAlign = HorizontalAlign.Right;

                // The emptied pager cell now holds only the new table.
                e.Row.Cells[0].Controls.Add(table);
                e.Row.Cells[0].ForeColor = System.Drawing.Color.Black;

                table = null;
                ltrInformation = null;
                ltrPage = null;
                ltrOf = null;
                ltrCount = null;
                ltrOrgs = null;
            }
        }

    }

    protected void gridProf_DataBound(object sender, EventArgs e)
    {
        // The info block outside the grid is shown only with zero or one page, because the pager
        // row only appears with more.
        if (this.gridProf.PageCount < 2)
            divPaging.Visible = true;
        else
            divPaging.Visible = false;

        string strAuth = String.Empty;
        Jalrevik.ProfRights.Engine objRgtEng = new Jalrevik.ProfRights.Engine();
        QueryStringHelper objQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        //OBTENGO LOS DERECHOS DE  EDICIÓN
        strAuth = objRgtEng.USR_RGT_RgtGetAccessByPrf(objQueryString.GetParam("PId"), "USRSEC", "PrfEdit");
        // A right counts as granted unless the lookup returns "0", null or empty; the delete right
        // is read the same way below.
        bool flagEdit = !(strAuth == "0" || String.IsNullOrEmpty(strAuth));
        //OBTENGO LOS DERECHOS DE BORRADO
        strAuth = objRgtEng.USR_RGT_RgtGetAccessByPrf(objQueryString.GetParam("PId"), "USRSEC", "PrfDelete");
        bool flagDelete = !(strAuth == "0" || String.IsNullOrEmpty(strAuth));

        foreach (GridViewRow row in this.gridProf.Rows)
        {
            if (row != null)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    Image img = new Image();
                    img.ImageUrl = "~/Images/Profile16.gif";
                    img.ImageAlign = ImageAlign.AbsMiddle;

                    String strProfID = String.Empty;

                    // The id text is read before controls are added; once the cell has child
                    // controls, it renders those (icon plus id) in place of its Text.
                    strProfID = row.Cells[0].Text.Trim();
                    row.Cells[0].Controls.Add(img);
                    row.Cells[0].Controls.Add(new LiteralControl(" " + strProfID));

                    Button btnDeleteProf = new Button();
                    btnDeleteProf = row.FindControl("btnDeleteProf") as Button;
                    if (btnDeleteProf != null)
                    {
                        btnDeleteProf.Text = strBtnDeleteText;
                        // The client-side check receives the id and four translated messages, and
                        // a false return cancels the delete postback.
                        btnDeleteProf.OnClientClick = "javascript:return validateDependence('" + strProfID.Trim() + "', '" +
                                                      CultureHelper.GetCustomString(m_eCulture, "altProfileIsAssigned",
                                                                                    this) + "', '" +
                                                      CultureHelper.GetCustomString(m_eCulture, "altQuestion", this) + "', '" +
                                                      CultureHelper.GetCustomString(m_eCulture, "altEntity", this) + "', '" +
                                                      CultureHelper.GetCustomString(m_eCulture, "altConfirm", this) + "')";
                    }

                    Button btnEditProf = new Button();
                    btnEditProf = row.FindControl("btnEditProf") as Button;
                    if (btnEditProf != null)
                    {
                        btnEditProf.Text = strBtnEditText;
                    }

                    // Si el Profile es SUPERADMIN no se puede borrar
                    if (strProfID.ToUpper() == "SUPERADMIN")
                        btnDeleteProf.Enabled = false;

                    // Si el Profile es el del usuario conectado no se puede borrar
                    if (strProfID.ToUpper() == strProfIdDefault)
                        btnDeleteProf.Enabled = false;

                    // Rows can lose the edit button here; the delete button can be hidden for
                    // missing rights, and it is already disabled for SUPERADMIN and for the login
                    // user's own profile.
                    if (!flagEdit)
                        btnEditProf.Visible = false;
                    if (!flagDelete)
                        btnDeleteProf.Visible = false;

                    img = null;
                    btnDeleteProf = null;
                }
            }
        }

    }

    #endregion
}
