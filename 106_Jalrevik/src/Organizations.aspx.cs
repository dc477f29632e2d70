/*
 * Code-behind for a page that lists organizations in a paged, sortable grid fed by an object data
 * source, with filtering, add, edit and delete. Each request first reads the user id and profile
 * from the query string; the SUPERADMIN profile sees every organization and any other profile sees
 * only those tied to that user. The filter flag and the row count live in ViewState, so Page_Load
 * can rebuild the data source and the pager can show the total. The button handlers run after
 * Page_Load and reconfigure the same data source. Profile rights decide whether the add, edit and
 * delete buttons are shown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jalrevik.UsrSettings;
using Jalrevik.OrgInterface;

using JALREVIK.BPMSuite.Common.Entities.UserManagerProfile;
using JALREVIK.BPMSuite.Common.Entities.UserManagerVertical ;
using JALREVIK.BPMSuite.Common.Entities.UserManagerOrganizationOperationalUnit;
using Jalrevik.Common.WebControls;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;

public partial class Organizations : ObneDex
{
    /// <summary>
    /// Language chosen in Page_Load; RowCreated and DataBound read it later in the same request to
    /// translate the pager and the delete confirmation.
    /// </summary>
    private Cultures m_eCulture;
    private String strBtnEditText = String.Empty;
    private String strBtnDeleteText = String.Empty;
    /// <summary>
    /// Upper-cased in Page_Load, so the SUPERADMIN checks match whatever case the query string
    /// uses.
    /// </summary>
    private String strProfIdDefault = String.Empty;
    /// <summary>
    /// Passed as pUsrId to the per-user select methods and count queries whenever the profile is
    /// not SUPERADMIN.
    /// </summary>
    private String strUsrIdLogin = String.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        Tools oTools;
        Engine oEngine;

        // Built from the query string plus the GUID request value; GetParam reads values from it
        // by name.
        QueryStringHelper oQuery = new QueryStringHelper(Request.QueryString, Request["GUID"]);

        // obtiene el id del usuario logueado ingresado por QS
        strUsrIdLogin = oQuery.GetParam("UId");

        // obtiene el id del perfil activo ingresado por QS
        strProfIdDefault = oQuery.GetParam("PId").ToUpper();

        oTools = new Tools();
        // The grid page size comes from a site setting; Int32.Parse throws if that setting is
        // missing or not a number.
        gridOrg.PageSize = Int32.Parse(oTools.UsrTabsGetWebSiteValue("UsrMngGridItemsCount"));

        // Filter is set only by btnAplicarFiltro_Click and cleared by btnRefrescar_Click, so on a
        // postback the data source keeps the search criteria still in the text boxes.
        if ((ViewState["Filter"] != null) && ((Boolean)(ViewState["Filter"]) == true))
        {
            //realizo una busqueda por filtro
            if (strProfIdDefault == "SUPERADMIN")
            {
                // RowsCount is not recomputed in this branch; the pager uses the value stored when
                // the filter was applied.
                objDataSource.SelectParameters.Clear();
                // The select method names and parameter names must match the methods and arguments
                // of the business object behind objDataSource.
                objDataSource.SelectMethod = "OrgGetAllByWhere";

                objDataSource.SelectParameters.Add("pOrgId", TypeCode.String, txtOrgId.Text.Trim());
                objDataSource.SelectParameters.Add("pOrgDescription", TypeCode.String, txtOrgDescription.Text.Trim());
            }
            else
            {
                objDataSource.SelectParameters.Clear();
                objDataSource.SelectMethod = "OrgGetAllByWhereByUser";

                objDataSource.SelectParameters.Add("pOrgId", TypeCode.String, txtOrgId.Text.Trim());
                objDataSource.SelectParameters.Add("pOrgDescription", TypeCode.String, txtOrgDescription.Text.Trim());
                objDataSource.SelectParameters.Add("pUsrId", TypeCode.String, strUsrIdLogin);
            }
        }
        else
        {
            oEngine = new Engine();
            if (strProfIdDefault == "SUPERADMIN")
            {
                // The unfiltered branch always refreshes RowsCount, so the pager has a total even
                // on the first request.
                ViewState["RowsCount"] = oEngine.OrgGetAllCount().ToString();
                objDataSource.SelectParameters.Clear();
                objDataSource.SelectMethod = "OrgGetAll";
            }
            else
            {
                ViewState["RowsCount"] = oEngine.OrgGetAllCountByUser(strUsrIdLogin).ToString();

                objDataSource.SelectParameters.Clear();
                objDataSource.SelectParameters.Add("pUsrId", TypeCode.String, strUsrIdLogin);
                objDataSource.SelectMethod = "OrgGetAllByUser";
            }
        }

        // Only the exact value "Spanish" picks Spanish; a missing session value or any other value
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

        gridOrg.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnOrgId", this);
        gridOrg.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnDescription", this);
        // Column headers are set by index, so this relies on the grid keeping the order id,
        // description, actions.
        gridOrg.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnActions", this);

        strBtnEditText = CultureHelper.GetCustomString(m_eCulture, "btnEdit", this); 
        strBtnDeleteText = CultureHelper.GetCustomString(m_eCulture, "btnDelete", this);


        Jalrevik.ProfRights.Engine mEngine = new Jalrevik.ProfRights.Engine();

        // The add button stays visible only when the right lookup returns something other than "0"
        // or an empty string; the lookup runs a second time just for the empty check. This uses
        // the raw PId, not the upper-cased copy.
        if (mEngine.USR_RGT_RgtGetAccessByPrf(oQuery.GetParam("PId"), "USRSEC", "OrgAdd") == "0" || String.IsNullOrEmpty(mEngine.USR_RGT_RgtGetAccessByPrf(oQuery.GetParam("PId"), "USRSEC", "OrgAdd")) )
        {
            btnAgregar.Visible = false;
        }
        // Binds with the data source set above; when a button was clicked, its handler then
        // changes the data source again later in the request.
        gridOrg.DataBind();

        mEngine = null;

        oEngine = null;
        oTools = null;
    }   

    protected void tmpBtnByLetter_Click(object sender, EventArgs e)
    {
        // The text of the clicked letter button becomes the description filter.
        String buttonText =  ((Button)sender).Text;
        switch (buttonText)
        { 
            // Both "*" and "123" become "%", so those two buttons send the same description value.
            case "*":
                buttonText = "%";
                break;
            case "123":
                buttonText = "%";
                break;
            default:
                break;
        }

        txtOrgDescription.Text = buttonText;
        // Description is never empty here, so the filter branch always runs, using any id text
        // already typed.
        btnAplicarFiltro_Click(null, null);
    }

    protected void btnAgregar_Click(object sender, EventArgs e)
    {
        // Passes the current query string on unchanged, so the add page gets the same user,
        // profile and GUID values.
        Response.Redirect("Organization/AddOrg.aspx?" + Request["QUERY_STRING"]);
    }

    protected void btnEditOrg_Click(object sender, EventArgs e)
    {
        String strOrgId = String.Empty;
        String strOrgDescription = String.Empty;
        Button oButton = (Button)sender;

        // The button's parent is the grid cell and the cell's parent is the row. Cells 0 and 1
        // hold the id and the description.
        strOrgId = ((GridViewRow)(oButton.Parent.Parent)).Cells[0].Text.Trim();
        strOrgDescription = ((GridViewRow)(oButton.Parent.Parent)).Cells[1].Text.Trim();

        QueryStringHelper oQuery = new QueryStringHelper(Request.QueryString, Request["GUID"]);

        // Cell text is HTML-encoded, so it is decoded before it goes into the query string.
        oQuery.AddParam("OrgId", Server.HtmlDecode(strOrgId).Trim());
        oQuery.AddParam("OrgDescription", Server.HtmlDecode(strOrgDescription).Trim());
        
        // The new values are added to the parameters already read, encrypted, and sent with the
        // GUID and ToolId=USR.
        Response.Redirect("Organization/EditOrg.aspx" + oQuery.GetEncryptedQueryString()  + "&GUID=" + Request["GUID"] + "&ToolId=USR");

        oQuery = null;
        GC.Collect();     

    }

    protected void btnDeleteOrg_Click(object sender, EventArgs e)
    {
        Button oButton;
        String strOrgId = String.Empty;

        oButton = (Button)sender;
        if (oButton != null)
        {
            // Reads the id the same way as the edit handler; if the cast gives no button, the id
            // stays empty.
            strOrgId = ((GridViewRow)(oButton.Parent.Parent)).Cells[0].Text.Trim();
        }

        //una vez que no tiene usuarios asignados se procede a eliminar la org
        Engine mEngine = new Engine();
        // The delete request is sent right after the client-side validateDependence confirmation
        // set up in gridOrg_DataBound.
        mEngine.OrgDelete(strOrgId);

        QueryStringHelper oQuery = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        //Auditar la eliminacion de la organizacion
        Jalrevik.AuditInterface.Engine engine = new Jalrevik.AuditInterface.Engine();
        // Records the deletion against the logged-in user from the UId parameter; the numeric
        // codes are passed as given.
        engine.AddUsrAudit(oQuery.GetParam("UId"), 7, 4, 2, null, null, null);

        // Resetting the grid also clears the filter and recomputes RowsCount, so the pager total
        // reflects the removed row.
        btnRefrescar_Click(null, null);
    }

    protected void btnAplicarFiltro_Click(object sender, EventArgs e)
    {
        Engine oEngine;

        String strOrgId = txtOrgId.Text.Trim() ;
        String strOrgDescription = txtOrgDescription.Text.Trim();

        // If only one of the two fields has text, the filter still runs; the empty one is passed
        // as an empty string.
        if ((strOrgId != String.Empty) || (strOrgDescription != String.Empty))
        {
            if (strProfIdDefault == "SUPERADMIN")
            {
                objDataSource.SelectParameters.Clear();

                objDataSource.SelectMethod = "OrgGetAllByWhere";

                objDataSource.SelectParameters.Add("pOrgId", TypeCode.String, strOrgId);
                objDataSource.SelectParameters.Add("pOrgDescription", TypeCode.String, strOrgDescription);

                oEngine = new Engine();
                // The count comes from running the same filtered query and counting its rows. For
                // example, 25 matches give RowsCount "25".
                ViewState["RowsCount"] = oEngine.OrgGetAllByWhere(strOrgId, strOrgDescription).Rows.Count.ToString();
            }
            else
            {
                objDataSource.SelectParameters.Clear();

                objDataSource.SelectMethod = "OrgGetAllByWhereByUser";

                objDataSource.SelectParameters.Add("pOrgId", TypeCode.String, strOrgId);
                objDataSource.SelectParameters.Add("pOrgDescription", TypeCode.String, strOrgDescription);
                objDataSource.SelectParameters.Add("pUsrId", TypeCode.String, strUsrIdLogin);

                oEngine = new Engine();
                ViewState["RowsCount"] = oEngine.OrgGetAllByWhereByUser(strOrgId, strOrgDescription, strUsrIdLogin).Rows.Count.ToString();
            }

            // Saved so later postbacks rebuild this filtered query in Page_Load.
            ViewState["Filter"] = true;
            // Goes back to the first page; an old page index could be past the end of a shorter
            // result.
            gridOrg.PageIndex = 0;

            oEngine = null;
         }
        else
        {
            // With both fields empty, applying the filter does the same as a refresh.
            btnRefrescar_Click(null, null);
        }
    }

    protected void btnRefrescar_Click(object sender, EventArgs e)
    {
        Engine oEngine;

        // Same query choice as Page_Load's unfiltered branch, chosen again here because Page_Load
        // has already run in this request.
        if (strProfIdDefault == "SUPERADMIN")
        {
            objDataSource.SelectParameters.Clear();
            objDataSource.SelectMethod = "OrgGetAll";

            oEngine = new Engine();
            ViewState["RowsCount"] = oEngine.OrgGetAllCount().ToString();
        }
        else
        {
            objDataSource.SelectParameters.Clear();
            objDataSource.SelectParameters.Add("pUsrId", TypeCode.String, strUsrIdLogin);
            objDataSource.SelectMethod = "OrgGetAllByUser";

            oEngine = new Engine();
            ViewState["RowsCount"] = oEngine.OrgGetAllCountByUser(strUsrIdLogin).ToString();
        }

        gridOrg.PageIndex = 0;
        // The boxes are cleared so that, with Filter false, the next request does not search on
        // old text.
        txtOrgId.Text = String.Empty;
        txtOrgDescription.Text = String.Empty;
        ViewState["Filter"] = false;
    }

    /// <summary>
    /// Runs for each grid row as it is created. It marks the sorted header and rebuilds the pager
    /// row.
    /// </summary>
    protected void gridOrg_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null)
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                foreach (TableCell oHeaderCell in e.Row.Cells)
                {
                    if (oHeaderCell.HasControls())
                    {
                        // With sorting on, a header cell's first control is its sort link, whose
                        // CommandArgument is that column's sort expression.
                        LinkButton headerLink = oHeaderCell.Controls[0] as LinkButton;

                        if (headerLink != null)
                        {
                            // Only the column matching the grid's current sort expression gets an
                            // arrow image, chosen by the sort direction.
                            if (gridOrg.SortExpression == headerLink.CommandArgument)
                            {
                                Image sortImage = new Image();
                                sortImage.ImageAlign = ImageAlign.AbsMiddle;

                                if (gridOrg.SortDirection == SortDirection.Ascending)
                                {
                                    sortImage.ImageUrl = "~/Images/SortAsc.gif";
                                }
                                else
                                {
                                    sortImage.ImageUrl = "~/Images/SortDes.gif";
                                }

                                oHeaderCell.Controls.Add(new LiteralControl(" "));
                                oHeaderCell.Controls.Add(sortImage);
                                sortImage = null;
                            }
                        }
                    }
                }
            }
        }

        if (e.Row != null)
        {
            if (e.Row.RowType == DataControlRowType.Pager)
            {
                LiteralControl ltrInformation;
                LiteralControl ltrPage;
                LiteralControl ltrOf;
                LiteralControl ltrCount;
                LiteralControl ltrOrg;

                Int32 iPage;
                String cPageCount;

                // A two-cell table replaces the pager layout: page and count text on the left, the
                // grid's own page links on the right.
                Table oTable = new Table();
                oTable.BorderWidth = 0;
                oTable.Width = Unit.Percentage(100);
                oTable.EnableViewState = false;
                oTable.Rows.Add(new TableRow());
                oTable.Rows[0].Cells.Add(new TableCell());
                oTable.Rows[0].Cells.Add(new TableCell());
                oTable.Rows[0].Cells[0].Width = Unit.Percentage(50);

                ltrInformation = new LiteralControl();
                ltrInformation.ID = "ltrInformation";

                ltrPage = new LiteralControl();
                ltrPage.ID = "ltrPage";

                ltrOf = new LiteralControl();
                ltrOf.ID = "ltrOf";

                ltrCount = new LiteralControl();
                ltrCount.ID = "ltrCount";

                ltrOrg = new LiteralControl();
                ltrOrg.ID = "ltrOrg";


                ltrInformation.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingInformation", this) + ": </b>";
                ltrPage.Text = CultureHelper.GetCustomString(m_eCulture, "gridPagingPage", this) + " ";
                ltrOf.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOf", this) + " ";
                ltrCount.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingCount", this) + ": </b>";
                ltrOrg.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOrgs", this);


                // PageIndex starts at zero, so it is shown plus one. With index 0, 3 pages and
                // RowsCount "25", the left cell reads "1 of 3 | 25" around the translated labels.
                iPage = gridOrg.PageIndex + 1;
                // Throws if RowsCount was never stored; Page_Load and both buttons set it before
                // the grid binds.
                cPageCount = ViewState["RowsCount"].ToString();

                oTable.Rows[0].Cells[0].Controls.Add(ltrInformation);
                oTable.Rows[0].Cells[0].Controls.Add(ltrPage);
                oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(iPage.ToString()));
                oTable.Rows[0].Cells[0].Controls.Add(ltrOf);
                oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(gridOrg.PageCount.ToString()));
                oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(" | "));
                oTable.Rows[0].Cells[0].Controls.Add(ltrCount);
                oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(cPageCount));
                oTable.Rows[0].Cells[0].Controls.Add(ltrOrg);

                oTable.Rows[0].Cells[0].HorizontalAlign = HorizontalAlign.Left;

                // Copied into an ArrayList first because adding a control to another parent
                // removes it from this collection, which would break a loop over the live
                // collection.
                foreach (System.Web.UI.Control oControl in new System.Collections.ArrayList(e.Row.Cells[0].Controls))
                {
                    oTable.Rows[0].Cells[1].Controls.Add(oControl);
                }
                oTable.Rows[0].Cells[1].HorizontalAlign = HorizontalAlign.Right;

                // The table goes into the emptied cell, so the original pager links now sit in its
                // right-hand cell.
                e.Row.Cells[0].Controls.Add(oTable);
                e.Row.Cells[0].ForeColor = System.Drawing.Color.Black;

                oTable = null;
            }
        }
    }

    protected void gridOrg_DataBound(object sender,EventArgs e)
    {
        Image image;

        QueryStringHelper oQuery = new QueryStringHelper(Request.QueryString, Request["GUID"]);

        // The paging div is shown only when there are fewer than two pages and hidden otherwise.
        if (gridOrg.PageCount < 2)
        {
            divPaging.Visible = true;
        }
        else
        {
            divPaging.Visible = false;
        }

        // Adds an icon, localized button text and rights checks to each data row after binding.
        foreach (GridViewRow oGridRowItem in gridOrg.Rows)
        {
            if (oGridRowItem != null)
            {
                if (oGridRowItem.RowType == DataControlRowType.DataRow)
                {

                    image = new Image();
                    image.ImageUrl = "~/Images/Organization16.gif";
                    image.ImageAlign = ImageAlign.AbsMiddle;

                    String strOrg = String.Empty;
                    strOrg = oGridRowItem.Cells[0].Text.Trim();

                    // Once a cell has child controls, its Text no longer renders, so the id is
                    // added back as a literal after the icon.
                    oGridRowItem.Cells[0].Controls.Add(image);
                    oGridRowItem.Cells[0].Controls.Add(new LiteralControl(" " + strOrg));

                    Button oButtonDelete = new Button();
                    oButtonDelete = ((oGridRowItem.FindControl("btnDeleteOrg")) as Button) ;

                    if (oButtonDelete != null)
                    {
                        oButtonDelete.Text = strBtnDeleteText;
                        // The id is decoded and then JavaScript-encoded so it can sit in a
                        // single-quoted script string. validateDependence gets the translated
                        // messages, and the delete postback happens only if it returns true.
                        oButtonDelete.OnClientClick = "javascript:return validateDependence('" + HttpUtility.JavaScriptStringEncode(Server.HtmlDecode(oGridRowItem.Cells[0].Text).Trim())
                                                    + "', '" + CultureHelper.GetCustomString(m_eCulture, "altUosIsAssigned", this) + "', '" + CultureHelper.GetCustomString(m_eCulture, "altQuestion", this) + "', '" + CultureHelper.GetCustomString(m_eCulture, "altEntity", this) + "', '" + CultureHelper.GetCustomString(m_eCulture, "altConfirm", this) + "')";
                    }
                    Button oButtonEdit = new Button();
                    oButtonEdit = ((oGridRowItem.FindControl("btnEditOrg")) as Button);

                    if (oButtonEdit != null)
                    {
                        oButtonEdit.Text = strBtnEditText;
                    }

                    // The row whose id matches the OId query parameter, ignoring case, gets a
                    // disabled delete button.
                    if (oQuery.GetParam("OId").ToUpper() == strOrg.ToUpper())
                    {
                        oButtonDelete.Enabled = false;
                    }

                    // The rights lookups do not depend on the row, so each row gets the same
                    // visibility result; "0" or empty hides the button.
                    Jalrevik.ProfRights.Engine mEngine = new Jalrevik.ProfRights.Engine();

                    if (mEngine.USR_RGT_RgtGetAccessByPrf(oQuery.GetParam("PId"), "USRSEC", "OrgEdit") == "0" || String.IsNullOrEmpty(mEngine.USR_RGT_RgtGetAccessByPrf(oQuery.GetParam("PId"), "USRSEC", "OrgEdit")))
                    {
                        oButtonEdit.Visible = false;
                    }

                    if (mEngine.USR_RGT_RgtGetAccessByPrf(oQuery.GetParam("PId"), "USRSEC", "OrgDelete") == "0" || String.IsNullOrEmpty(mEngine.USR_RGT_RgtGetAccessByPrf(oQuery.GetParam("PId"), "USRSEC", "OrgDelete")))
                    {
                        oButtonDelete.Visible = false;
                    }
                    mEngine = null;
                }                    
            }
        }
    }
}
