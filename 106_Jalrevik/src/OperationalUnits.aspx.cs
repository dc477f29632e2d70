/*
 * Shows operational units in a paged, sortable grid, with filter, refresh, add, edit and delete
 * actions, translated to Spanish or English. Page_Init picks the culture from session, and
 * Page_Load reads the user and profile from a query string helper keyed by the request's GUID
 * value, then sets the data source's select method and parameters. The filter and refresh handlers
 * swap that select method and store the row count and a Filter flag in view state, so the next
 * Page_Load can rebuild the same query. The "SUPERADMIN" profile queries all units, while any
 * other profile's queries also take the login user id. The row-created and data-bound handlers
 * then decorate the header, pager and data rows.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.ProfRights;
using Jalrevik.UoInterface;
using Jalrevik.UoOrganizations;
using Jalrevik.UoUsers;
using Jalrevik.UsrSettings;
using Jalrevik.WebSettings;

public partial class OperationalUnits_OperationalUnits : Jalrevik.Common.WebControls.ObneDex
{

	#region Attributes

	/// <summary>
	/// Set in Page_Init and read by every translation call, so it must be assigned before Page_Load
	/// and the grid events run.
	/// </summary>
	private Cultures m_eCulture;
	/// <summary>
	/// These four are filled in Page_Load on every request, so click and grid handlers that run
	/// after load can rely on them.
	/// </summary>
	private string strBtnEditText;
	private string strBtnDeleteText;
	private string strUsrIdLogin;
	private string strProfIdDefault;
	
	#endregion

	#region Life-Cycle Events

	protected void Page_Init(object sender, EventArgs e)
	{
        // A missing session value, or any value other than "Spanish", falls back to English.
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
    }

	protected void Page_Load(object sender, EventArgs e)
	{
        // Configuración de gridView de Unidades Operativas
        QueryStringHelper oQueryString = new QueryStringHelper(Request.QueryString, this.Request["GUID"]);
		strUsrIdLogin = oQueryString.GetParam("UId");
		// Upper-cased so the "SUPERADMIN" checks below match regardless of the case used in the
		// query string.
		strProfIdDefault = oQueryString.GetParam("PId").ToUpper();
		strBtnEditText = CultureHelper.GetCustomString(m_eCulture, "btnEdit", this);
		strBtnDeleteText = CultureHelper.GetCustomString(m_eCulture, "btnDelete", this);
                
		Jalrevik.UsrSettings.Tools oUsrTab = new Jalrevik.UsrSettings.Tools();
        // The page size comes from a website setting parsed with int.Parse, which throws if the
        // setting is not numeric.
        gridUo.PageSize = int.Parse(oUsrTab.UsrTabsGetWebSiteValue("UsrMngGridItemsCount"));

		// A filter applied on an earlier postback is rebuilt from the text boxes, which keep their
		// posted values. This branch neither recounts nor binds, so the RowsCount stored when the
		// filter was applied stays in view state.
		if (ViewState["Filter"] != null && (bool)ViewState["Filter"] == true)
		{
			objDataSource.SelectMethod = strProfIdDefault == "SUPERADMIN" ? "UoGetAllByWhere" : "UoGetAllByWhereByUser";
			objDataSource.SelectParameters.Clear();
			objDataSource.SelectParameters.Add("pUoId", TypeCode.String, txtUoId.Text.Trim());
			objDataSource.SelectParameters.Add("pUoDescription", TypeCode.String, txtUoDescription.Text.Trim());
			if (strProfIdDefault != "SUPERADMIN")
				objDataSource.SelectParameters.Add("pUsrId", TypeCode.String, strUsrIdLogin); 
		}
		else
		{
			// With no filter active, the unfiltered count is stored as a string for the pager row
			// and the grid is bound explicitly.
			Jalrevik.UoInterface.Engine oEngineUo = new Jalrevik.UoInterface.Engine();
			if (strProfIdDefault == "SUPERADMIN")
			{
				ViewState["RowsCount"] = oEngineUo.UoGetAllCount().ToString();
				objDataSource.SelectParameters.Clear();
				objDataSource.SelectMethod = "UoGetAll";
			}
			else
			{
				ViewState["RowsCount"] = oEngineUo.UoGetAllCountByUser(strUsrIdLogin).ToString();
				objDataSource.SelectParameters.Clear();
				objDataSource.SelectParameters.Add("pUsrId", TypeCode.String, strUsrIdLogin);
				objDataSource.SelectMethod = "UoGetAllByUser";
			}

			gridUo.DataBind();
		}

        // The paging div is shown only when the grid has one page or none.
        if (gridUo.PageCount > 1)
        {
            divPaging.Visible = false;
        }
        else
        {
            divPaging.Visible = true;
        }

		//Permisos de acceso
		Jalrevik.ProfRights.Engine oEngineProfRights = new Jalrevik.ProfRights.Engine();
		string strAccesProfRgtAction;
		// The add right is looked up with the raw PId value, not the upper-cased copy. A result of
		// "0" or an empty result hides the add button.
		strAccesProfRgtAction = oEngineProfRights.USR_RGT_RgtGetAccessByPrf(oQueryString.GetParam("PId"), "USRSEC", "UoAdd");
        //CONFIGURACIÓN DE PERMISOS
        if (strAccesProfRgtAction == "0" || String.IsNullOrEmpty(strAccesProfRgtAction))
		{
			btnAgregar.Visible = false;
        }

        // Column headers are set after the page translation, by index, so columns 0 to 2 must stay
        // in this order.
        CultureHelper.TranslatePage(m_eCulture, this);
        gridUo.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnUoId", this);
		gridUo.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnDescription", this);
		gridUo.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnActions", this);
    }

	#endregion

	#region Events

	protected void btnAplicarFiltro_Click(object sender, EventArgs e)
	{
                
        // Se obtiene la cadena ingresada por el usuario para realizar filtro
        string strUoId = txtUoId.Text.Trim();
		// Both values are trimmed. If both end up empty, the filter falls back to a full refresh.
		string strUoDescription = txtUoDescription.Text.Trim();

		if (strUoId != string.Empty || strUoDescription != string.Empty)
		{
			if (strProfIdDefault == "SUPERADMIN")
			{
				objDataSource.SelectMethod = "UoGetAllByWhere";
				objDataSource.SelectParameters.Clear();
				objDataSource.SelectParameters.Add("pUoId", TypeCode.String, strUoId);
				objDataSource.SelectParameters.Add("pUoDescription", TypeCode.String, strUoDescription);
				Jalrevik.UoInterface.Engine oEngineUo = new Jalrevik.UoInterface.Engine();
				// The count is taken when the filter is applied and kept in view state. The pager
				// shows it until the next filter or refresh.
				ViewState["RowsCount"] = oEngineUo.UoGetAllCountByWhere(strUoId, strUoDescription).ToString();
			}
			else
			{
				objDataSource.SelectMethod = "UoGetAllByWhereByUser";
				objDataSource.SelectParameters.Clear();
				objDataSource.SelectParameters.Add("pUoId", TypeCode.String, strUoId);
				objDataSource.SelectParameters.Add("pUoDescription", TypeCode.String, strUoDescription);
				objDataSource.SelectParameters.Add("pUsrId", TypeCode.String, strUsrIdLogin);
				Jalrevik.UoInterface.Engine oEngineUo = new Jalrevik.UoInterface.Engine();
				ViewState["RowsCount"] = oEngineUo.UoGetAllCountByWhereByUser(strUoId, strUoDescription, strUsrIdLogin).ToString();
			}
			// Setting the flag makes the next Page_Load rebuild the filtered query. Resetting to
			// page 0 keeps the grid from pointing at a page the smaller result may not have.
			ViewState["Filter"] = true;
			gridUo.PageIndex = 0;
		}
		else
		{
			// The refresh handler ignores its arguments, so nulls are passed.
			btnRefrescar_Click(null, null);
		}
	}

	/// <summary>
	/// Click events run after Page_Load, so this overrides whatever select method Page_Load set. It
	/// also clears the filter text and flag, and resets to the first page with a fresh count.
	/// </summary>
	protected void btnRefrescar_Click(object sender, EventArgs e)
	{
		Jalrevik.UoInterface.Engine oEngineUo;
		if (strProfIdDefault == "SUPERADMIN")
		{
			objDataSource.SelectParameters.Clear();
			objDataSource.SelectMethod = "UoGetAll";
			oEngineUo = new Jalrevik.UoInterface.Engine();
			ViewState["RowsCount"] = oEngineUo.UoGetAllCount().ToString();
		}
		else
		{
			objDataSource.SelectParameters.Clear();
			objDataSource.SelectParameters.Add("pUsrId", TypeCode.String, strUsrIdLogin);
			objDataSource.SelectMethod = "UoGetAllByUser";
			oEngineUo = new Jalrevik.UoInterface.Engine();
			ViewState["RowsCount"] = oEngineUo.UoGetAllCountByUser(strUsrIdLogin).ToString();
		}
		gridUo.PageIndex = 0;
		txtUoId.Text = string.Empty;
		txtUoDescription.Text = string.Empty;
		ViewState["Filter"] = false;
	}

	protected void btnAgregar_Click(object sender, EventArgs e)
	{
		// The current query string is forwarded unchanged to the add page.
		Response.Redirect("OperationalUnit/AddUo.aspx?" + Request["QUERY_STRING"]);
	}

	protected void btnEditUo_Click(object sender, EventArgs e)
	{
        JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper oQueryString;
        string strId = string.Empty;
		string strDescription = string.Empty;

		Button btnEdit = (Button)sender;
		// The button sits in a cell inside the row, so Parent.Parent is the GridViewRow. Cells 0
		// and 1 hold the id and description.
		strId = ((GridViewRow)btnEdit.Parent.Parent).Cells[0].Text;
		strDescription = ((GridViewRow)btnEdit.Parent.Parent).Cells[1].Text;

		// Se crean los querystring necesarios para enviarlos por url
		oQueryString = new JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
		// HtmlDecode undoes the HTML encoding of the cell text before the values are put into the
		// query string.
		oQueryString.AddParam("UoId", Server.HtmlDecode(strId).Trim());
		oQueryString.AddParam("UoDescription", Server.HtmlDecode(strDescription).Trim());

		// The id and description travel in the encrypted query string, while GUID and ToolId are
		// appended in plain form.
		Response.Redirect("OperationalUnit/EditUo.aspx" + oQueryString.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=USR");
	}

	protected void btnDeleteUo_Click(object sender, EventArgs e)
	{
		Button btnDelete = (Button)sender;
		string strUoId = string.Empty;
		QueryStringHelper oQueryString = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
		if (btnDelete != null)
		{
			// The unit id is read from the first cell of the clicked button's row.
			strUoId = ((GridViewRow)btnDelete.Parent.Parent).Cells[0].Text.Trim();
		}

		Jalrevik.UoInterface.Engine oEngineUo = new Jalrevik.UoInterface.Engine();
		// The delete runs before the audit record is written.
		oEngineUo.UoDelete(strUoId);

        //AUDITORIA//
        Jalrevik.AuditInterface.Engine oAuditEngine;
        oAuditEngine = new Jalrevik.AuditInterface.Engine();
        // The audit entry records the acting user from the query string, the USRUO tool, the
        // Delete action and the Acept result.
        oAuditEngine.AddUsrAudit(oQueryString.GetParam("UId"), (int)Jalrevik.AuditInterface.auditTools.USRUO, (int)Jalrevik.AuditInterface.auditActions.Delete, (int)Jalrevik.AuditInterface.auditResults.Acept, null, null, null);

        // Refreshing after the delete resets the grid to the unfiltered first page and recounts
        // the rows.
        btnRefrescar_Click(null, null);
	}

    protected void gridUo_RowCreated(object sender, GridViewRowEventArgs e)
    {
        int PageIndex;
        string strRowsCount;

        // In the header row, only the sorted column's link button gets a space and an arrow image
        // matching the sort direction.
        if (e.Row != null && e.Row.RowType == DataControlRowType.Header)
        {
            foreach (TableCell tc in e.Row.Cells)
            {
                if (tc.HasControls())
                {
                    //funcionalidad del sorting de gridview con imagen
                    LinkButton lnk = tc.Controls[0] as LinkButton;
                    if (lnk != null && gridUo.SortExpression == lnk.CommandArgument)
                    {
                        System.Web.UI.WebControls.Image image = new System.Web.UI.WebControls.Image();
                        image.ImageAlign = ImageAlign.AbsMiddle;
                        if (gridUo.SortDirection == SortDirection.Ascending)
                        {
                            image.ImageUrl = "~/Images/SortAsc.gif";
                        }
                        else
                        {
                            image.ImageUrl = "~/Images/SortDes.gif";
                        }
                        tc.Controls.Add(new LiteralControl(" "));
                        tc.Controls.Add(image);
                    }
                }

            }
        }
        // The pager row is rebuilt as a two-cell table. The left cell shows localized page and
        // count text, and the right cell holds the grid's own pager controls.
        if (e.Row != null && e.Row.RowType == DataControlRowType.Pager)
        {
            Table t = new Table();
            t.BorderWidth = Unit.Pixel(0);
            t.Width = Unit.Percentage(100);
            t.EnableViewState = false;

            t.Rows.Add(new TableRow());
            t.Rows[0].Cells.Add(new TableCell());
            t.Rows[0].Cells.Add(new TableCell());
            t.Rows[0].Cells[0].Width = Unit.Percentage(50);

            LiteralControl ltrInformation = new LiteralControl();
            ltrInformation.ID = "ltrInformation";
            LiteralControl ltrPage = new LiteralControl();
            ltrPage.ID = "ltrPage";
            LiteralControl ltrOf = new LiteralControl();
            ltrOf.ID = "ltrOf";
            LiteralControl ltrCount = new LiteralControl();
            ltrCount.ID = "ltrCount";
            LiteralControl ltrUo = new LiteralControl();
            ltrUo.ID = "ltrUo";

            ltrInformation.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingInformation", this) + ": </b>";
            ltrPage.Text = CultureHelper.GetCustomString(m_eCulture, "gridPagingPage", this) + " ";
            ltrOf.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOf", this) + " ";
            ltrCount.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingCount", this) + ": </b>";
            ltrUo.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingUos", this);

            // PageIndex is zero-based, so it is shown plus one. For example, index 0 with
            // PageCount 3 and RowsCount "25" renders page 1 of 3 and a count of 25.
            PageIndex = gridUo.PageIndex + 1;
            // This reads a count that an earlier step must have stored in view state.
            strRowsCount = ViewState["RowsCount"].ToString();

            t.Rows[0].Cells[0].Controls.Add(ltrInformation);
            t.Rows[0].Cells[0].Controls.Add(ltrPage);
            t.Rows[0].Cells[0].Controls.Add(new LiteralControl(PageIndex.ToString()));
            t.Rows[0].Cells[0].Controls.Add(ltrOf);
            t.Rows[0].Cells[0].Controls.Add(new LiteralControl(gridUo.PageCount.ToString()));
            t.Rows[0].Cells[0].Controls.Add(new LiteralControl(" | "));
            t.Rows[0].Cells[0].Controls.Add(ltrCount);
            t.Rows[0].Cells[0].Controls.Add(new LiteralControl(strRowsCount));
            t.Rows[0].Cells[0].Controls.Add(ltrUo);
            t.Rows[0].Cells[0].HorizontalAlign = HorizontalAlign.Left;
            // The controls are copied to an ArrayList first. Adding a control to another
            // collection removes it from its old parent, and doing that while enumerating the live
            // collection would throw.
            foreach (Control c in new System.Collections.ArrayList(e.Row.Cells[0].Controls))
            {
                t.Rows[0].Cells[1].Controls.Add(c);
            }
            t.Rows[0].Cells[1].HorizontalAlign = HorizontalAlign.Right;
            // The table goes into the first cell, which is now emptied of its original pager
            // controls.
            e.Row.Cells[0].Controls.Add(t);
                        
            e.Row.Cells[0].ForeColor = Color.Black;
        }
    }

	/// <summary>
	/// Runs after binding. It re-applies the paging-div rule for the new PageCount, then prepares
	/// each data row's icon, buttons and rights.
	/// </summary>
	protected void gridUo_DataBound(object sender, EventArgs e)
	{
        string strUId;
		System.Web.UI.WebControls.Image imgProfile;
        QueryStringHelper oQueryString = new QueryStringHelper(Request.QueryString, this.Request["GUID"]);

        if (gridUo.PageCount < 2)
        {
            divPaging.Visible = true;
        }
        else
        {
            divPaging.Visible = false;
        }

        foreach (GridViewRow grd in gridUo.Rows)
        {
            if (grd != null && grd.RowType == DataControlRowType.DataRow)
            {
                // The trimmed text of the first cell is the unit id. It is used for display, for
                // the delete confirmation and for the disable checks.
                strUId = grd.Cells[0].Text.Trim();
                imgProfile = new System.Web.UI.WebControls.Image();
                imgProfile.ImageUrl = "~/Images/OperationalUnit16.gif";
                imgProfile.ImageAlign = ImageAlign.AbsMiddle;
                grd.Cells[0].Controls.Add(imgProfile);

                grd.Cells[0].Controls.Add(new LiteralControl(" " + strUId));

                Button btnDelete = new Button();
                btnDelete = grd.FindControl("btnDeleteUo") as Button;
                if (btnDelete != null)
                {
                    btnDelete.Text = strBtnDeleteText;
                    // The delete postback goes ahead only if validateDependence returns true. It
                    // receives the unit id and four localized texts.
                    btnDelete.OnClientClick = "javascript:return validateDependence('" + strUId + "', '"
                        + CultureHelper.GetCustomString(m_eCulture, "altProfileIsAssigned", this) + "', '" 
                        + CultureHelper.GetCustomString(m_eCulture, "altQuestion", this) + "', '"
                        + CultureHelper.GetCustomString(m_eCulture, "altEntity", this) + "', '"
                        + CultureHelper.GetCustomString(m_eCulture, "altConfirm", this) + "')";
                }
                
                Button btnEdit = new Button();
                btnEdit = grd.FindControl("btnEditUo") as Button;
                if (btnEdit != null)
                {
                    btnEdit.Text = strBtnEditText;
                }
                
                //deshabilitar UO_NO_ASSIGNED
                if (strUId == "1")
                {
                    btnDelete.Enabled = false;
                }

                // The unit named by UoId in the query string is also protected from deletion,
                // using a case-insensitive comparison.
                if (oQueryString.GetParam("UoId").ToUpper() == strUId.ToUpper())
                {
                    btnDelete.Enabled = false;
                }

                //Configuración de botones de la grilla de acuerdo a permisos
                Jalrevik.ProfRights.Engine oEngineProfRights = new Jalrevik.ProfRights.Engine();
                string strAccesProfRgtAction;

                strAccesProfRgtAction = oEngineProfRights.USR_RGT_RgtGetAccessByPrf(oQueryString.GetParam("PId"), "USRSEC", "UoEdit");
                if (strAccesProfRgtAction == "0" || String.IsNullOrEmpty(strAccesProfRgtAction))
                {
                    btnEdit.Visible = false;
                }

                strAccesProfRgtAction = oEngineProfRights.USR_RGT_RgtGetAccessByPrf(oQueryString.GetParam("PId"), "USRSEC", "UoDelete");
                if (strAccesProfRgtAction == "0" || String.IsNullOrEmpty(strAccesProfRgtAction))
                {
                    btnDelete.Visible = false;
                }
            }
        }
    }

	#endregion

}
