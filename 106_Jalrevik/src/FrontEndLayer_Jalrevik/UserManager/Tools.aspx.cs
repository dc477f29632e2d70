/*
 * Manages rights groups and their items: grdGroup lists every group, and selecting one fills
 * grdItem with that group's items. Page_Init checks the RightsMng right, picks the culture and
 * loads the localized button labels, which the DataBound handlers apply each time a grid binds.
 * The selected group id is kept in hdfGroup between postbacks and is read by the item edit,
 * delete, sort and reload handlers. Add and edit actions redirect to the Group or Item pages with
 * parameters packed by QueryStringHelper, while deletes run here, write an audit entry and rebind
 * the grids.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Jalrevik.Common.WebControls;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;

namespace FrontEndLayer_Jalrevik.UserManager
{
	public partial class ToolsSysInfo : ObneDex
	{
		#region delcarations
		protected JALREVIK.BPMSuite.Utils.Culture.Cultures m_eCulture;
		/// <summary>
		/// Localized labels for the row buttons, loaded in Page_Init on every request because a
		/// grid can bind on any postback; the edit and delete labels are shared by group rows and
		/// item rows.
		/// </summary>
		string strBtnEditText;
		string strBtnDeleteText;
		string strBtnNewText;
		/// <summary>
		/// Shared by all handlers for reading the group and item tables and for deletes.
		/// </summary>
		Jalrevik.ToolsInterface.Engine oEngineRgt = new Jalrevik.ToolsInterface.Engine();
		#endregion

		#region EVENTS
		protected void Page_Init(object sender, EventArgs e)
		{
			QueryStringHelper oGlobalParameters = new QueryStringHelper(Request.QueryString, Request["GUID"]);
			Jalrevik.ProfRights.Engine oEngineRight = new Jalrevik.ProfRights.Engine();
			// Denied when the profile has "0" or no value for USR/RightsMng; redirecting with true
			// ends the request before any event handler runs.
			string strValue = oEngineRight.USR_RGT_RgtGetAccessByPrf(oGlobalParameters.GetParam("PId"), "USR", "RightsMng");
			if (strValue == "0" || String.IsNullOrEmpty(strValue))
			{
				Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);
			}
			oEngineRight = null;

			//Get Cultures
			if (Session["Lng"] != null)
			{
				// Only the exact value "Spanish" selects Spanish; anything else, or a missing
				// session value, gives English.
				if (Session["Lng"].ToString() == "Spanish")
					m_eCulture = JALREVIK.BPMSuite.Utils.Culture.Cultures.Spanish;
				else
					m_eCulture = JALREVIK.BPMSuite.Utils.Culture.Cultures.English;
			}
			else
				m_eCulture = JALREVIK.BPMSuite.Utils.Culture.Cultures.English;

			// Page text and grid headers are translated only on the first request; column 0 of
			// grdGroup keeps the header from its markup.
			if (!Page.IsPostBack)
			{
				CultureHelper.TranslatePage(m_eCulture, Page);

				//Headers
				grdGroup.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdGroupGripColId", Page);
				grdGroup.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdGroupGripColDescription", Page);
				grdGroup.Columns[3].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdGroupGripColDate", Page);
				grdGroup.Columns[4].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdGroupGripColUser", Page);
				grdGroup.Columns[5].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdGroupGripColAction", Page);

				//Headers		
				grdItem.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdItemGripColId", Page);
				grdItem.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdItemGripColDescription", Page);
				grdItem.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdItemGripColValue", Page);
				grdItem.Columns[3].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdItemGripColDate", Page);
				grdItem.Columns[4].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdItemGripColType", Page);
				grdItem.Columns[5].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdItemGripColAction", Page);
			}

			//LLenando valores
			strBtnEditText = CultureHelper.GetCustomString(m_eCulture, "btnEditGroup", Page);
			strBtnDeleteText = CultureHelper.GetCustomString(m_eCulture, "btnDeleteGroup", Page);
			strBtnNewText = CultureHelper.GetCustomString(m_eCulture, "btnAddItem", Page);
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			// Paging and sorting settings are applied on every load, with 10 rows per page for
			// both grids.
			grdGroup.PageSize = 10;
			grdGroup.AllowPaging = true;
			grdGroup.AllowSorting = true;

			grdItem.AllowPaging = true;
			grdItem.AllowSorting = true;
			grdItem.PageSize = 10;

			if (!Page.IsPostBack)
			{
				// Both sort toggles start at ASC, so the first header click sorts ascending.
				ViewState["OrderItem"] = "ASC";
				ViewState["OrderGroup"] = "ASC";

				// Only groups are bound at first; grdItem stays empty until a group is selected.
				grdGroup.DataSource = oEngineRgt.RgtGetAll();
				grdGroup.DataBind();
			}
		}

		protected void btnExport_Click(object sender, EventArgs e)
		{
			// Redirecting with false lets the page finish its lifecycle instead of ending the
			// request; the current query string is passed on unchanged.
			Response.Redirect("Export/ExportRgt.aspx?" + Request["QUERY_STRING"], false);
		}

		protected void btnImport_Click(object sender, EventArgs e)
		{
			Response.Redirect("Import/ImportRgt.aspx?" + Request["QUERY_STRING"], false);
		}

		protected void btnAddGroup_Click(object sender, EventArgs e)
		{
			string strId = string.Empty;
			QueryStringHelper oParameters = new QueryStringHelper(Request.QueryString, Request["GUID"]);
			// UId from the incoming parameters is copied as UsrId, and GroupItemAction tells the
			// target page to create a new group.
			oParameters.AddParam("UsrId", oParameters.GetParam("UId").Trim());
			oParameters.AddParam("GroupItemAction", Server.HtmlDecode("groupnew").Trim());

			Response.Redirect("Group/GroupRgt.aspx" + oParameters.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=" + "USR", false);
		}

		protected void btnEditGroup_Click(object sender, EventArgs e)
		{
			string strId = string.Empty;
			Button btn = new Button();

			btn = (Button)sender;
			// The button sits in a template cell, so Parent is the cell and Parent.Parent the
			// GridViewRow; cell 1 holds the group id and cell 2 its description, matching the
			// headers set in Page_Init.
			string grupoid = ((GridViewRow)(btn.Parent.Parent)).Cells[1].Text.Trim();
			string desripcion = ((GridViewRow)(btn.Parent.Parent)).Cells[2].Text.Trim();

			QueryStringHelper oParameters = new QueryStringHelper(Request.QueryString, Request["GUID"]);
			oParameters.AddParam("UsrId", oParameters.GetParam("UId").Trim());
			oParameters.AddParam("GroupItemAction", Server.HtmlDecode("groupedit").Trim());
			oParameters.AddParam("GroupDescription", desripcion.ToString());
			oParameters.AddParam("GroupId", grupoid);
			// ToolId=USR and the raw GUID are appended after the encrypted parameters.
			Response.Redirect("Group/GroupRgt.aspx" + oParameters.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=" + "USR", false);
		}

		protected void btnDeleteGroup_Click(object sender, EventArgs e)
		{
			string strId = string.Empty;
			Button btn = new Button();
			btn = (Button)sender;
			string grupoid = ((GridViewRow)(btn.Parent.Parent)).Cells[1].Text.Trim();
			//eliminando  elrupo seleccionado
			oEngineRgt.RgtDeleteGroup(grupoid.ToString().Trim());
			QueryStringHelper oGlobalParameters = new QueryStringHelper(Request.QueryString, Request["GUID"]);
			Jalrevik.AuditInterface.Engine RightsAudit = new Jalrevik.AuditInterface.Engine();
			RightsAudit.AddUsrAudit(oGlobalParameters.GetParam("UId"), 7, 9, 36, null, null, null);
			//listando basssandome en el nuevo grupo por default

			grdGroup.DataSource = oEngineRgt.RgtGetAll();
			grdGroup.DataBind();
			grdItem.DataSource = oEngineRgt.RgtItemGetAll("");
			grdItem.DataBind();
		}

		protected void btnEditItem_Click(object sender, EventArgs e)
		{
			string strId = string.Empty;
			Button btn = new Button();
			btn = (Button)sender;
			// Item rows have no leading column, so id, description and value sit in cells 0, 1 and
			// 2; the group id comes from hdfGroup, which is set when a group was selected.
			string itemid = ((GridViewRow)(btn.Parent.Parent)).Cells[0].Text.Trim();
			string description = ((GridViewRow)(btn.Parent.Parent)).Cells[1].Text.Trim();
			string value = ((GridViewRow)(btn.Parent.Parent)).Cells[2].Text.Trim();

			QueryStringHelper oParameters = new QueryStringHelper(Request.QueryString, Request["GUID"]);
			oParameters.AddParam("UsrId", oParameters.GetParam("UId").Trim());
			oParameters.AddParam("GroupItemAction", Server.HtmlDecode("itemedit").Trim());
			oParameters.AddParam("ItemId", itemid.ToString().Trim());
			oParameters.AddParam("ItemDescription", description.ToString());
			oParameters.AddParam("ItemValue", value.ToString());
			oParameters.AddParam("GroupId", hdfGroup.Value);
			Response.Redirect("Item/ItemRgt.aspx" + oParameters.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=" + "USR", false);
		}

		protected void btnDeleteItem_Click(object sender, EventArgs e)
		{
			string strId = string.Empty;
			Button btn = new Button();
			btn = (Button)sender;
			string itemid = ((GridViewRow)(btn.Parent.Parent)).Cells[0].Text.Trim();
			//eliminando  item seleccionado
			oEngineRgt.RgtDeleteItem(hdfGroup.Value, itemid.ToString().Trim());
			QueryStringHelper oGlobalParameters = new QueryStringHelper(Request.QueryString, Request["GUID"]);
			Jalrevik.AuditInterface.Engine RightsAudit = new Jalrevik.AuditInterface.Engine();
			// Same audit call as the group deletion except for the third numeric argument.
			RightsAudit.AddUsrAudit(oGlobalParameters.GetParam("UId"), 7, 9, 39, null, null, null);
			grdItem.DataSource = oEngineRgt.RgtItemGetAll(hdfGroup.Value);
			grdItem.DataBind();
		}

		protected void btnAddItem_Click(object sender, EventArgs e)
		{
			string strId = string.Empty;
			Button btn = new Button();
			btn = (Button)sender;
			// The Add Item button lives in grdGroup rows, so cell 1 is the id of the group that
			// the new item goes into.
			string grupoid = ((GridViewRow)(btn.Parent.Parent)).Cells[1].Text.Trim();

			QueryStringHelper oParameters = new QueryStringHelper(Request.QueryString, Request["GUID"]);
			oParameters.AddParam("UsrId", oParameters.GetParam("UId").Trim());
			oParameters.AddParam("GroupItemAction", Server.HtmlDecode("itemnew").Trim());
			oParameters.AddParam("GroupId", grupoid.ToString().Trim());

			Response.Redirect("Item/ItemRgt.aspx" + oParameters.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=" + "USR", false);
		}

		protected void grdGroup_RowCreated(object sender, GridViewRowEventArgs e)
		{

		}

		protected void grdGroup_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			// Walks every row already in grdGroup.Rows rather than only e.Row, so earlier rows are
			// set again each time a row is bound.
			foreach (GridViewRow row in grdGroup.Rows)
			{
				// On data rows the delete button gets a confirmation prompt: when ConfirmDelete
				// returns false, the return in OnClientClick cancels the postback.
				if (row != null && row.RowType == DataControlRowType.DataRow)
				{
					//variables para acceder a controles del grid
					Button btn = new Button();


					//Manejar el evento de boton de borrado
					btn = row.FindControl("btnDeleteGroup") as Button;
					//Validando que el boton exista
					if (btn != null)
					{
						//Confirmando la eliminacion
						btn.OnClientClick = "javascript:return ConfirmDelete('Group', '" + row.Cells[1].Text + "')";
					}
				}

				// This part runs for any row holding ibtnSelect, outside the data-row check.
				ImageButton ibtn = new ImageButton();
				ibtn = row.FindControl("ibtnSelect") as ImageButton;
				//Validando que el boton exista
				if (ibtn != null)
				{
					ibtn.OnClientClick = "javascript:calcHeight('ContentArea');";
				}

			}
		}

		protected void grdGroup_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Reloads the items for the group id held in hdfGroup, which ibntSelect_Click sets.
			grdItem.DataSource = oEngineRgt.RgtItemGetAll(hdfGroup.Value);
			grdItem.DataBind();
		}

		protected void grdGroup_Sorting(object sender, GridViewSortEventArgs e)
		{
			DataTable info;

			info = oEngineRgt.RgtGetAll();
			// Reloads all groups and flips the stored direction after each use; one toggle serves
			// every column, so e.g. sorting Id ascending and then clicking Date sorts Date
			// descending.
			if (ViewState["OrderGroup"].ToString().Trim() == "ASC")
			{
				info.DefaultView.Sort = string.Format("{0} {1}", e.SortExpression.ToString(), "ASC");
				ViewState["OrderGroup"] = "DESC";
			}
			else
			{
				info.DefaultView.Sort = string.Format("{0} {1}", e.SortExpression.ToString(), "DESC");
				ViewState["OrderGroup"] = "ASC";
			}
			grdGroup.DataSource = info;
			grdGroup.DataBind();
			info = null;

		}

		protected void grdItem_Sorting(object sender, GridViewSortEventArgs e)
		{
			DataTable info;

			info = oEngineRgt.RgtItemGetAll(hdfGroup.Value);
			// Same toggle as grdGroup_Sorting, applied to the items of the group in hdfGroup.
			if (ViewState["OrderItem"].ToString().Trim() == "ASC")
			{
				info.DefaultView.Sort = string.Format("{0} {1}", e.SortExpression.ToString(), "ASC");
				ViewState["OrderItem"] = "DESC";
			}
			else
			{
				info.DefaultView.Sort = string.Format("{0} {1}", e.SortExpression.ToString(), "DESC");
				ViewState["OrderItem"] = "ASC";
			}
			grdItem.DataSource = info;
			grdItem.DataBind();
			info = null;
		}

		protected void grdGroup_PageIndexChanged(object sender, EventArgs e)
		{
		}

		protected void grdItem_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
			{
				// Cell 2 is rewritten for display: "1" shows as Default, and any other value as No
				// Default.
				if (e.Row.Cells[2].Text.ToString().Trim() == "1")
					e.Row.Cells[2].Text = "Default";
				else
					e.Row.Cells[2].Text = "No Default";

				//variables para acceder a controles del grid
				Button btn = new Button();

				//Manejar el evento de boton de borrado
				btn = e.Row.FindControl("btnDeleteItem") as Button;

				//Validando que el boton exista
				if (btn != null)
				{
					//Confirmando la eliminacion
					btn.OnClientClick = "javascript:return ConfirmDelete('Item', '" + e.Row.Cells[0].Text + "')";
				}
			}

		}

		/// <summary>
		/// Handles the select image in a group row: stores the group id from cell 1 in hdfGroup for
		/// the later item handlers and binds that group's items. Any failure surfaces as a new
		/// Exception with a fixed message.
		/// </summary>
		protected void ibntSelect_Click(object sender, ImageClickEventArgs e)
		{
			DataTable dtItem;
			string vGroup;
			ImageButton ibtn = new ImageButton();

			try
			{
				ibtn = (ImageButton)sender;
				vGroup = ((GridViewRow)(ibtn.Parent.Parent)).Cells[1].Text.Trim();
				hdfGroup.Value = vGroup;
				dtItem = oEngineRgt.RgtItemGetAll(vGroup);
				grdItem.DataSource = dtItem;
				grdItem.DataBind();
			}
			catch (Exception)
			{
				throw new Exception("Error: problemas al intentar traer todos los Item relacionado al grupo del usuario logeado.\n\rDetalle: ");
			}
		}

		protected void grdGroup_DataBound(object sender, EventArgs e)
		{
			// Runs after the whole grid binds and puts the localized labels on each data row's
			// edit, delete and add-item buttons; rows without a given button are skipped.
			foreach (GridViewRow row in grdGroup.Rows)
			{

				if (row != null && row.RowType == DataControlRowType.DataRow)
				{
					//variables para acceder a controles del grid
					Button btn = new Button();

					btn = row.FindControl("btnEditGroup") as Button;
					//Validando que el boton exista
					if (btn != null)
					{
						btn.Text = strBtnEditText;
					}

					btn = new Button();
					//Manejar el evento de boton de borrado
					btn = row.FindControl("btnDeleteGroup") as Button;
					//Validando que el boton exista
					if (btn != null)
					{
						btn.Text = strBtnDeleteText;
					}

					btn = new Button();
					btn = row.FindControl("btnAddItem") as Button;
					//Validando que el boton exista
					if (btn != null)
					{
						btn.Text = strBtnNewText;
					}
				}
			}
		}

		protected void grdItem_DataBound(object sender, EventArgs e)
		{
			// Relabels the item row buttons with the same edit and delete texts used for groups.
			foreach (GridViewRow row in grdItem.Rows)
			{

				if (row != null && row.RowType == DataControlRowType.DataRow)
				{
					//variables para acceder a controles del grid
					Button btn = new Button();

					btn = row.FindControl("btnEditItem") as Button;
					//Validando que el boton exista
					if (btn != null)
					{
						btn.Text = strBtnEditText;
					}

					btn = new Button();
					//Manejar el evento de boton de borrado
					btn = row.FindControl("btnDeleteItem") as Button;
					//Validando que el boton exista
					if (btn != null)
					{
						btn.Text = strBtnDeleteText;
					}
				}
			}

			// Group rows are relabeled here as well, repeating grdGroup_DataBound.
			foreach (GridViewRow row in grdGroup.Rows)
			{

				if (row != null && row.RowType == DataControlRowType.DataRow)
				{
					//variables para acceder a controles del grid
					Button btn = new Button();

					btn = row.FindControl("btnEditGroup") as Button;
					//Validando que el boton exista
					if (btn != null)
					{
						btn.Text = strBtnEditText;
					}

					btn = new Button();
					//Manejar el evento de boton de borrado
					btn = row.FindControl("btnDeleteGroup") as Button;
					//Validando que el boton exista
					if (btn != null)
					{
						btn.Text = strBtnDeleteText;
					}

					btn = new Button();
					btn = row.FindControl("btnAddItem") as Button;
					//Validando que el boton exista
					if (btn != null)
					{
						btn.Text = strBtnNewText;
					}
				}
			}
		}
		#endregion


    }
}
