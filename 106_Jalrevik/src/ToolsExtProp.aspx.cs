/*
 * Shows extended property groups in grdGroup and, for the selected group, that group's items in
 * grdItem, reading both from the ToolsInterface engine. Page_Init first requires a non-empty,
 * non-"0" "AddProps" right for the PId profile and picks the culture; Page_Load sets page sizes
 * and binds groups on the first request only. Selecting a group stores its id in hdfGroup, which
 * item sorting, paging, editing and deleting later read back. Adds and edits redirect to
 * Groups/NewGroup.aspx or Items/NewItem.aspx with an encrypted query string, while deletes run
 * here, write an audit entry and rebind. Each grid keeps its own sort direction in ViewState,
 * flipped on each sort.
 */
using System;
using System.Data;
using System.Xml;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using OrgChartGenerator;
using Jalrevik.UsrSettings;
using Jalrevik.OrgInterface;
using Jalrevik.ProfInterface;
using Jalrevik.UsrInterface;
using Jalrevik.ToolsInterface;
using Jalrevik.AuditInterface;
using Jalrevik.ProfRights;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using System.Web.UI.WebControls.WebParts;

public partial class ToolsExtProp : Jalrevik.Common.WebControls.ObneDex
{
    #region private Variables

    /// <summary>
    /// Source of the group and item DataTables and of the delete operations used by every handler
    /// below.
    /// </summary>
    private Jalrevik.ToolsInterface.Engine oEngineProps = new Jalrevik.ToolsInterface.Engine();
    private JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools objTools = new JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools.UsrTools();
    /// <summary>
    /// Read only in Page_Init, which sets it to null after the access check, so later handlers in
    /// the same request cannot use it.
    /// </summary>
    private Jalrevik.ProfRights.Engine oEngineRights = new Jalrevik.ProfRights.Engine();

    private XmlDocument oXmlProps;
    private XmlNodeList oXmlList;
    private XmlNodeList oXmlListItem;
    
    /// <summary>
    /// Filled in Page_Init on every request, not only the first, so the DataBound handlers have
    /// captions on postback rebinds too.
    /// </summary>
    private string strBtnEditText;
    private string strBtnDeleteText;
    private string strBtnNewText;
    private Cultures m_eCulture;

    #endregion

    #region events
    /// <summary>
    /// Runs before Page_Load, so a failed access check redirects before any grid is bound.
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
        //Query String
        QueryStringHelper oQry = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        // A result of "0", null or empty redirects with endResponse true, which ends the request
        // here; the original query string is passed on to the access-denied page.
        string strActionId = oEngineRights.USR_RGT_RgtGetAccessByPrf(oQry.GetParam("PId"), "USR", "AddProps");
        if (strActionId == "0" || string.IsNullOrEmpty(strActionId))
            Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);
        oEngineRights = null;

        if (Session["Lng"] != null)
        {
            // Only the exact value "Spanish" selects Spanish; any other session value, or none,
            // gives English.
            if (Session["Lng"].ToString() == "Spanish")
                m_eCulture = Cultures.Spanish;
            else
                m_eCulture = Cultures.English;
        }
        else
            m_eCulture = Cultures.English;

        //Translate the page.
        if (!IsPostBack)
        {
            //Translate text from web page
            CultureHelper.TranslatePage(m_eCulture, this);
            // Group headers are set for columns 1 to 3 and item headers for columns 0 to 3, and
            // only on the first request.
            grdGroup.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdGroupGripColId", this);
            grdGroup.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdGroupGripColDescription", this);
            grdGroup.Columns[3].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdGroupGripColAction", this);
            grdItem.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdItemGripColId", this);
            grdItem.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdItemGripColDescription", this);
            grdItem.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdItemGripColValue", this);
            grdItem.Columns[3].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdItemGripColAction", this);
        }
        //Recuperamos os textos traduzidos em variables globales
        strBtnEditText = CultureHelper.GetCustomString(m_eCulture, "btnEditGroup", this);
        strBtnDeleteText = CultureHelper.GetCustomString(m_eCulture, "btnDeleteGroup", this);
        strBtnNewText = CultureHelper.GetCustomString(m_eCulture, "btnAddItem", this);

    }
    protected void Page_Load(object sender, EventArgs e)
    {
        //Mediante javascript cambiamos el alto a través de la función calcHeight
        grdGroup.Attributes.Add("SelectedIndexChanged", "javascript:calcHeight('ContentArea');");
        try
        {
            Tools objMilTools = new Tools();
            // Both grids take their page size from the same website setting; int.Parse throws on a
            // missing or non-numeric value, which ends up as the exception in the catch block.
            grdGroup.PageSize = int.Parse(objMilTools.UsrTabsGetWebSiteValue("UsrMngGridItemsCount"));
            grdItem.PageSize = int.Parse(objMilTools.UsrTabsGetWebSiteValue("UsrMngGridItemsCount"));
            grdGroup.AllowPaging = true;
            grdGroup.AllowSorting = true;
            if (!IsPostBack)
            {
                // The sort handlers call ToString on these entries, so they must exist before the
                // first sort postback.
                ViewState["OrderItem"] = "ASC";
                ViewState["OrderGroup"] = "ASC";
                // Groups are bound here only on the first request; later rebinds happen in the
                // sort, page and delete handlers.
                grdGroup.DataSource = oEngineProps.ExtGetAll();
                grdGroup.DataBind();
            }
        }
        catch (Exception)
        {
            throw new Exception("Error: problemas al intentar traer todos los Grupos del usuario logeado.\n\rDetalle: ");
        }
    }
    /// <summary>
    /// Loads items for whatever group id hdfGroup already holds, which ibtnSelect_Click sets.
    /// </summary>
    protected void grdGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            grdItem.DataSource = oEngineProps.ExtItemGetAll(hdfGroup.Value);
            grdItem.DataBind();

        }
        catch (Exception)
        {
            throw new Exception("Error: problemas al intentar traer todos los Item relacionado al grupo del usuario logeado.\n\rDetalle: ");
        }
    }
    protected void grdGroup_RowCreated(object sender, GridViewRowEventArgs e)
    {
    }
    protected void grdGroup_RowDataBound(object sender, GridViewRowEventArgs e)
    {
       
        // Walks every row already in grdGroup.Rows rather than only the row being bound, and
        // rewrites the same client handlers each time.
        foreach (GridViewRow oRow in grdGroup.Rows)
        {
            if (oRow != null && oRow.RowType == DataControlRowType.DataRow)
            {
                Button oBtnDelete = new Button();
                oBtnDelete = oRow.FindControl("btnDeleteGroup") as Button;
                if (oBtnDelete != null)
                {
                    // Cell 1 holds the group id, so a row with id G1 gets "javascript:return
                    // ConfirmDelete('Group', 'G1')"; a false return from the script cancels the
                    // delete postback.
                    oBtnDelete.OnClientClick = "javascript:return ConfirmDelete('Group', '" + oRow.Cells[1].Text + "')";
                }

                ImageButton oBtnSelect = new ImageButton();
                oBtnSelect = oRow.FindControl("ibtnSelect") as ImageButton;
                if (oBtnSelect != null)
                {
                    oBtnSelect.OnClientClick = "javascript:calcHeight('ContentArea');";
                }
            }
        } 
    }
    /// <summary>
    /// Refetches all groups and sorts through the table's DefaultView, which is what the GridView
    /// shows when bound to the DataTable.
    /// </summary>
    protected void grdGroup_Sorting(object sender, GridViewSortEventArgs e)
    {
        string strSortExpression;
        DataTable dt = oEngineProps.ExtGetAll();
        // One direction is shared by all columns: clicking Id sorts "Id ASC" and stores DESC, so a
        // following click on any column sorts descending.
        if (ViewState["OrderGroup"].ToString().Trim() == "ASC")
        {
            strSortExpression = string.Format("{0} {1}", e.SortExpression.ToString(), "ASC");
            ViewState["OrderGroup"] = "DESC";
        }
        else
        {
            strSortExpression = string.Format("{0} {1}", e.SortExpression.ToString(), "DESC");
            ViewState["OrderGroup"] = "ASC";
        }
        dt.DefaultView.Sort = (strSortExpression);
        grdGroup.DataSource = dt;
        grdGroup.DataBind();
        dt = null;
    }

    /// <summary>
    /// Same scheme as grdGroup_Sorting, but for the items of the group in hdfGroup and with its own
    /// OrderItem direction.
    /// </summary>
    protected void grdItem_Sorting(object sender, GridViewSortEventArgs e)
    {
        string strSortExpression;
        DataTable dt = oEngineProps.ExtItemGetAll(hdfGroup.Value);
        if (ViewState["OrderItem"].ToString().Trim() == "ASC")
        {
            strSortExpression = string.Format("{0} {1}", e.SortExpression.ToString(), "ASC");
            ViewState["OrderItem"] = "DESC";
        }
        else
        {
            strSortExpression = string.Format("{0} {1}", e.SortExpression.ToString(), "DESC");
            ViewState["OrderItem"] = "ASC";
        }
        dt.DefaultView.Sort = (strSortExpression);
        grdItem.DataSource = dt;
        grdItem.DataBind();
        dt = null;
    }

    /// <summary>
    /// The button sits in a cell whose parent is the GridViewRow, so Parent.Parent gives the row;
    /// cells 1 and 2 are the group id and description.
    /// </summary>
    protected void btnEditGroup_Click(object sender, EventArgs e)
    {
        string strReturn = string.Empty;
        Button oItem = new Button();
        oItem = (Button)sender;
        string strGroupId = ((GridViewRow)(oItem.Parent.Parent)).Cells[1].Text.Trim();
        string strGroupDescription = ((GridViewRow)(oItem.Parent.Parent)).Cells[2].Text.Trim();

        QueryStringHelper oQry = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        // UsrGroupId carries the UId value from the incoming query string, not the selected group.
        oQry.AddParam("UsrGroupId", oQry.GetParam("UId"));
        // HtmlDecode leaves a literal with no entities unchanged, so the action is simply
        // "groupedit".
        oQry.AddParam("GroupItemAction", Server.HtmlDecode("groupedit").Trim());
        oQry.AddParam("GroupDescription", strGroupDescription.ToString());
        oQry.AddParam("GroupId", strGroupId);

        // endResponse is false, so the page lifecycle continues after the redirect header is set;
        // GUID and ToolId are appended in clear after the encrypted part.
        Response.Redirect("Groups/NewGroup.aspx" + oQry.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=USR", false);

        
    }
    /// <summary>
    /// Same redirect as editing, with action "groupnew" and no group id or description.
    /// </summary>
    protected void btnAddGroup_Click(object sender, EventArgs e)
    {
        string strReturn = string.Empty;
        
        QueryStringHelper oQry = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        oQry.AddParam("UsrGroupId", oQry.GetParam("UId"));
        oQry.AddParam("GroupItemAction", Server.HtmlDecode("groupnew").Trim());

        Response.Redirect("Groups/NewGroup.aspx" + oQry.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=USR", false);
    }

    /// <summary>
    /// Deletes the group whose id is in cell 1 of the clicked row, first from the constants file
    /// and then through ExtDeleteGroup.
    /// </summary>
    protected void btnDeleteGroup_Click(object sender, EventArgs e)
    {
        QueryStringHelper oQry = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        string strReturn = string.Empty;
        Button oItem = new Button();
        oItem = (Button)sender;
        string strGroupId = ((GridViewRow)(oItem.Parent.Parent)).Cells[1].Text.Trim();
       
        //Delete group from constants file
        oEngineProps.Props_DeleteGroup(oQry.GetParam("UId"), "Group", strGroupId.ToString().Trim());
        oEngineProps.ExtDeleteGroup(strGroupId.ToString().Trim());
        // Audit entry for the UId user; btnDeleteItem_Click passes 27 in the same argument
        // position.
        new Jalrevik.AuditInterface.Engine().AddUsrAudit(oQry.GetParam("UId"), 7, 9, 25, null, null, null);

        //Refresh group grip.
        grdGroup.DataSource = oEngineProps.ExtGetAll();
        // Rebinds groups from the engine with no sort expression, so any earlier sort order is not
        // reapplied.
        grdGroup.DataBind();

        //Refresh item grid.
        grdItem.DataSource = oEngineProps.ExtItemGetAll(strGroupId.ToString().Trim());
        grdItem.DataBind();

    }

    /// <summary>
    /// This button is inside grdGroup rows, so cell 1 is a group id and no prior selection is
    /// needed.
    /// </summary>
    protected void btnAddItem_Click(object sender, EventArgs e)
    {
        string strReturn = string.Empty;
        Button oItem = new Button();
        oItem = (Button)sender;
        string strGroupId = ((GridViewRow)(oItem.Parent.Parent)).Cells[1].Text.Trim();

        QueryStringHelper oQry = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        oQry.AddParam("UsrGroupId", oQry.GetParam("UId").Trim());
        oQry.AddParam("GroupItemAction", Server.HtmlDecode("itemnew").Trim());
        oQry.AddParam("GroupId", strGroupId.ToString().Trim());

        Response.Redirect("Items/NewItem.aspx" + oQry.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=USR", false);
    }

    /// <summary>
    /// Cells 0 to 2 of an item row are id, description and value, but the group id comes from
    /// hdfGroup, so a group must have been selected first.
    /// </summary>
    protected void btnEditItem_Click(object sender, EventArgs e)
    {
        string strReturn = string.Empty;
        Button oItem = new Button();
        oItem = (Button)sender;
        string strItemId = ((GridViewRow)(oItem.Parent.Parent)).Cells[0].Text.Trim();
        string strItemDescription = ((GridViewRow)(oItem.Parent.Parent)).Cells[1].Text.Trim();
        string strItemValue = ((GridViewRow)(oItem.Parent.Parent)).Cells[2].Text.Trim();

        QueryStringHelper oQry = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        oQry.AddParam("UsrGroupId", oQry.GetParam("UId").Trim());
        oQry.AddParam("GroupItemAction", Server.HtmlDecode("itemedit").Trim());
        oQry.AddParam("ItemId", strItemId.ToString().Trim());
        oQry.AddParam("ItemDescription", strItemDescription.ToString());
        oQry.AddParam("ItemValue", strItemValue.ToString());
        oQry.AddParam("GroupId", hdfGroup.Value);

        Response.Redirect("Items/NewItem.aspx" + oQry.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=USR", false);
    }

    /// <summary>
    /// The group comes from hdfGroup and the item id from cell 0 of the clicked row; both stores
    /// are updated before the audit entry.
    /// </summary>
    protected void btnDeleteItem_Click(object sender, EventArgs e)
    {
        QueryStringHelper oQry = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        string strReturn = string.Empty;
        Button oItem = new Button();
        oItem = (Button)sender;
        string strItemId = ((GridViewRow)(oItem.Parent.Parent)).Cells[0].Text.Trim();
               
        //Delete item from constants file
        oEngineProps.Props_DeleteItem(oQry.GetParam("UId").Trim(), "Group", hdfGroup.Value, strItemId.ToString().Trim());
        oEngineProps.ExtDeleteItem(hdfGroup.Value, strItemId.ToString().Trim());
        new Jalrevik.AuditInterface.Engine().AddUsrAudit(oQry.GetParam("UId"), 7, 9, 27, null, null, null);


        //Refresh item grid.
        grdItem.DataSource = oEngineProps.ExtItemGetAll(hdfGroup.Value);
        grdItem.DataBind();
    }

    /// <summary>
    /// Import and export receive the raw incoming query string, not a rebuilt encrypted one.
    /// </summary>
    protected void btnImport_Click(object sender, EventArgs e)
    {
        Response.Redirect("Import/Import.aspx?" + Request["QUERY_STRING"], false);
    }

    protected void btnExport_Click(object sender, EventArgs e)
    {
        Response.Redirect("Export/Export.aspx?" + Request["QUERY_STRING"], false);
    }

    /// <summary>
    /// Item rows confirm deletion with cell 0, the item id, e.g. "javascript:return
    /// ConfirmDelete('Item', 'I7')".
    /// </summary>
    protected void grdItem_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        foreach (GridViewRow oRow in grdItem.Rows)
        {
            if (oRow != null && oRow.RowType == DataControlRowType.DataRow)
            {
                Button btnChoose = new Button();
                btnChoose = oRow.FindControl("btnDeleteItem") as Button;
                if (btnChoose != null)
                {
                    btnChoose.OnClientClick = "javascript:return ConfirmDelete('Item', '" + oRow.Cells[0].Text + "')";
                }

            }
        }
    }

    /// <summary>
    /// Stores the clicked row's group id in hdfGroup before loading its items, which is the value
    /// the item handlers later depend on.
    /// </summary>
    protected void ibtnSelect_Click(object sender, ImageClickEventArgs e)
    {
        ImageButton oItem = new ImageButton();
        oItem = (ImageButton)sender;
        try
        {
            string strGroupId = ((GridViewRow)(oItem.Parent.Parent)).Cells[1].Text.Trim();
            hdfGroup.Value = strGroupId;

            //Search for Items in Group
            grdItem.DataSource = oEngineProps.ExtItemGetAll(strGroupId);
            grdItem.DataBind();
        }
        catch (Exception)
        {
            throw new Exception("Error: problemas al intentar traer todos los Item relacionado al grupo del usuario logeado.\n\rDetalle: ");
        }

    }

    /// <summary>
    /// Replaces the button captions in every group data row with the translated texts read in
    /// Page_Init.
    /// </summary>
    protected void grdGroup_DataBound(object sender, EventArgs e)
    {
        foreach (GridViewRow oRow in grdGroup.Rows)
        {
            if (oRow != null && oRow.RowType == DataControlRowType.DataRow)
            {
                Button oBtnEdit = new Button();
                oBtnEdit = oRow.FindControl("btnEditGroup") as Button;
                if (oBtnEdit != null)
                {
                    oBtnEdit.Text = strBtnEditText;
                }
                Button oBtnDelete = new Button();
                oBtnDelete = oRow.FindControl("btnDeleteGroup") as Button;
                if (oBtnDelete != null)
                {
                    oBtnDelete.Text = strBtnDeleteText;
                }
                Button oBtnAdd = new Button();
                oBtnAdd = oRow.FindControl("btnAddItem") as Button;
                if (oBtnAdd != null)
                {
                    oBtnAdd.Text = strBtnNewText;
                }
            }
        }

    }
    /// <summary>
    /// After items bind, captions are applied to both grids, so group buttons keep their translated
    /// text on item-only postbacks.
    /// </summary>
    protected void grdItem_DataBound(object sender, EventArgs e)
    {
        foreach (GridViewRow oRow in grdItem.Rows)
        {
            if (oRow != null && oRow.RowType == DataControlRowType.DataRow)
            {
                Button oBtnEditItem = new Button();
                oBtnEditItem = oRow.FindControl("btnEditItem") as Button;
                if (oBtnEditItem != null)
                {
                    oBtnEditItem.Text = strBtnEditText;
                }
                Button oBtnDeleteItem = new Button();
                oBtnDeleteItem = oRow.FindControl("btnDeleteItem") as Button;
                if (oBtnDeleteItem != null)
                {
                    oBtnDeleteItem.Text = strBtnDeleteText;
                }
            }
        }

        foreach (GridViewRow oRow in grdGroup.Rows)
        {
            if (oRow != null && oRow.RowType == DataControlRowType.DataRow)
            {
                Button oBtnEdit = new Button();
                oBtnEdit = oRow.FindControl("btnEditGroup") as Button;
                if (oBtnEdit != null)
                {
                    oBtnEdit.Text = strBtnEditText;
                }
                Button oBtnDelete = new Button();
                oBtnDelete = oRow.FindControl("btnDeleteGroup") as Button;
                if (oBtnDelete != null)
                {
                    oBtnDelete.Text = strBtnDeleteText;
                }
                Button oBtnAdd = new Button();
                oBtnAdd = oRow.FindControl("btnAddItem") as Button;
                if (oBtnAdd != null)
                {
                    oBtnAdd.Text = strBtnNewText;
                }
            }
        }
    }

    #endregion
    /// <summary>
    /// Refetches the selected group's items and sets the new page index before DataBind; the
    /// unsorted table is bound, so paging shows the engine's own order.
    /// </summary>
    protected void grdItem_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        DataTable dt = oEngineProps.ExtItemGetAll(hdfGroup.Value);
        grdItem.DataSource = dt;
        grdItem.PageIndex = e.NewPageIndex;
        grdItem.DataBind();
        dt = null;
    }
    /// <summary>
    /// Same as item paging, for all groups; no sort expression is applied to the refetched table.
    /// </summary>
    protected void grdGroup_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {

        DataTable dt = oEngineProps.ExtGetAll();
        grdGroup.DataSource = dt;
        grdGroup.PageIndex = e.NewPageIndex;
        grdGroup.DataBind();
        dt = null;
    }
}
