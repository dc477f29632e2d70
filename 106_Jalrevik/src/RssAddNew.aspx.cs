/*
 * Code-behind for a page that creates an RSS entry and assigns it to the profiles ticked in a
 * grid. It takes a title and a link, plus a description, author and publication date when TypeId
 * is not "1". Page_Load reads the TypeId query parameter on every request to lock or unlock the
 * descriptor boxes, and the grid handlers decorate header, pager and data rows as the GridView
 * builds and binds them. btnOk_Click joins the ticked profile ids into a ProfileId fragment,
 * passes it with the text fields to the RSS engine, stores the result in Session["_XmlRss"] and
 * redirects to RssManager.aspx; Cancel redirects without saving.
 */
using System;
using System.Xml;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;
using System.Xml.XPath;
using Jalrevik.Common.WebControls;
using Jalrevik.ProfInterface;
using Jalrevik.RssInterface;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Image = System.Web.UI.WebControls.Image;

public partial class RssAddNew : ObneDex
{
	/// <summary>
	/// Session document for the current RSS set; Page_Load loads it from Session["_XmlRss"], and
	/// btnOk_Click reloads it from a key chosen by TypeId.
	/// </summary>
	private XmlDocument oXmlRss;
	private Cultures m_eCulture;

	#region Main Event Handlers
	protected void Page_Init(object sender, EventArgs e)
	{
		m_eCulture = Cultures.English;
		// Translation runs only on the first request, not on postbacks.
		if (!IsPostBack) JALREVIK.BPMSuite.Utils.Culture.CultureHelper.TranslatePage(m_eCulture, this);
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		oXmlRss = (XmlDocument)Session["_XmlRss"];
		// With paging off and a page size of 10000, every profile row the data source returns is
		// on one page, so btnOk_Click sees every checkbox in gridRss.Rows.
		gridRss.PageSize = 10000;
		gridRss.AllowPaging = false;
		gridRss.AllowSorting = true;
		ObjDataSource.SelectMethod = "GetAll";
		// Each button runs the client-side ChangeStatusCheckBox with a mode and the shared
		// checkbox name; onclick returns that function's result, and a false result stops the
		// browser from posting the form.
		btnAll.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('CHECKALL', 'chkAddRss')");
		btnNone.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('UNCHECKALL', 'chkAddRss')");
		ntnReverse.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('REVERSE', 'chkAddRss')");
		Jalrevik.ProfInterface.Engine Engine = new Jalrevik.ProfInterface.Engine();
		ViewState["RowsCount"] = Engine.GetAllCount().ToString();
		QueryStringHelper oQs = new QueryStringHelper(Request.QueryString, Request["GUID"]);
		// Because this runs on postbacks too, the three descriptor boxes are locked or unlocked
		// from TypeId each time; any value other than "1" unlocks them with a white background.
		if (oQs.GetParam("TypeId") == "1") // If RSS source is a standard type, descriptors can not be inputs!!!
		{
			txtRssAuthor.Enabled = false;
			txtRssDesc.Enabled = false;
			txtRssPubDate.Enabled = false;
			txtRssDesc.BackColor = System.Drawing.Color.WhiteSmoke;
			txtRssAuthor.BackColor = System.Drawing.Color.WhiteSmoke;
			txtRssPubDate.BackColor = System.Drawing.Color.WhiteSmoke;
		}
		else
		{
			txtRssAuthor.Enabled = true;
			txtRssDesc.Enabled = true;
			txtRssPubDate.Enabled = true;
			txtRssDesc.BackColor = System.Drawing.Color.White;
			txtRssAuthor.BackColor = System.Drawing.Color.White;
			txtRssPubDate.BackColor = System.Drawing.Color.White;
		}
		Engine = null;
	}
	#endregion

	#region GridView Methods
	protected void gridSrvWnd_RowCreated(object sender, GridViewRowEventArgs e)
	{
		if (e.Row != null)
		{
			#region GridView Header
			// In the header row, the column whose sort link's CommandArgument equals the current
			// SortExpression gets an arrow image after its link, ascending or descending to match
			// SortDirection.
			if (e.Row.RowType == DataControlRowType.Header)
			{
				foreach (TableCell tc in e.Row.Cells)
				{
					if (tc.HasControls())
					{
						// The as cast yields null when the first control is not a LinkButton,
						// which skips that cell.
						LinkButton oLink = tc.Controls[0] as LinkButton; //Ref: http://msdn.microsoft.com/es-es/library/ms972829.aspx#datapresent_topic14
						if (null != oLink && gridRss.SortExpression == oLink.CommandArgument)
						{
							Image oImg = new Image();
							oImg.ImageAlign = ImageAlign.AbsMiddle;
							if (gridRss.SortDirection == SortDirection.Ascending)
							{
								oImg.ImageUrl = "~/Images/SortAsc.gif";
							}
							else
							{
								oImg.ImageUrl = "~/Images/SortDes.gif";
							}
							tc.Controls.Add(new LiteralControl(" "));
							tc.Controls.Add(oImg);
							oImg = null;
						}
					}
				}
			}
			#endregion

			#region GridView Footer
			// Builds a one-row, two-cell table: the left half shows text such as "Información:
			// Página 1 de 3" from PageIndex + 1 and PageCount, and the right half receives the
			// pager's own buttons.
			if (e.Row.RowType == DataControlRowType.Pager)
			{//Ref: http://www.codeproject.com/Articles/21294/Display-the-text-Page-x-of-y-in-the-footer-row-of
				Table tblPage = new Table();
				tblPage.BorderWidth = 0;
				tblPage.Width = Unit.Percentage(100);
				tblPage.EnableViewState = false;
				tblPage.Rows.Add(new TableRow());
				tblPage.Rows[0].Cells.Add(new TableCell());
				tblPage.Rows[0].Cells.Add(new TableCell());
				tblPage.Rows[0].Cells[0].Width = Unit.Percentage(50);
				LiteralControl LtrlInformation = new LiteralControl();
				LtrlInformation.ID = "ltrInformation";
				LiteralControl LtrlPage = new LiteralControl();
				LtrlPage.ID = "ltrPage";
				LiteralControl LtrlOf = new LiteralControl();
				LtrlOf.ID = "ltrOf";
				LiteralControl LtrlCount = new LiteralControl();
				LtrlCount.ID = "ltrCount";
				LiteralControl LtrlSrvWnd = new LiteralControl();
				LtrlSrvWnd.ID = "ltrSrvWnd";
				LtrlInformation.Text = "<b>Información: </b>";
				LtrlPage.Text = "Página ";
				LtrlOf.Text = " de ";
				// PageIndex is zero-based, so index 0 prints as page 1.
				int PageNumber = this.gridRss.PageIndex + 1;
				tblPage.Rows[0].Cells[0].Controls.Add(LtrlInformation);
				tblPage.Rows[0].Cells[0].Controls.Add(LtrlPage);
				tblPage.Rows[0].Cells[0].Controls.Add(new LiteralControl(PageNumber.ToString()));
				tblPage.Rows[0].Cells[0].Controls.Add(LtrlOf);
				tblPage.Rows[0].Cells[0].Controls.Add(new LiteralControl(this.gridRss.PageCount.ToString()));
				tblPage.Rows[0].Cells[0].Controls.Add(new LiteralControl(" "));
				tblPage.Rows[0].Cells[0].Controls.Add(LtrlCount);
				tblPage.Rows[0].Cells[0].Controls.Add(new LiteralControl(""));
				tblPage.Rows[0].Cells[0].Controls.Add(LtrlSrvWnd);
				tblPage.Rows[0].Cells[0].HorizontalAlign = HorizontalAlign.Left;

				foreach (Control ctrl in e.Row.Cells[0].Controls)
				{
					tblPage.Rows[0].Cells[1].Controls.Add(ctrl); // Add paging buttons inside footer table
				}
				tblPage.Rows[0].Cells[1].HorizontalAlign = HorizontalAlign.Right;
				e.Row.Cells[0].ForeColor = Color.Black;
				// Add controls in footer
				e.Row.Cells[0].Controls.Add(tblPage);
			}
			#endregion
		}
	}


	/// <summary>
	/// Runs after the grid is bound and prefixes each data row's first cell with a profile icon.
	/// </summary>
	protected void gridSrvWnd_DataBound(object sender, EventArgs e)
	{
		foreach (GridViewRow row in gridRss.Rows)
		{
			#region DataRows
			if (row != null)
			{
				if (row.RowType == DataControlRowType.DataRow)
				{
					Image oImg = new Image();
					oImg.ImageAlign = ImageAlign.AbsMiddle;
					oImg.ImageUrl = "~/Images/PrfItem.gif";
					row.Cells[0].Controls.Add(oImg);
					// Once a cell holds child controls it renders them instead of its Text, so the
					// text is re-added as a literal after the image; the leading spaces collapse
					// to one space in HTML.
					row.Cells[0].Controls.Add(new LiteralControl("     " + row.Cells[0].Text));
					oImg = null;
				}
			}
			if (row != null && row.RowType == DataControlRowType.DataRow)
			{
				// Gives the row checkbox a name attribute of chkAddRss, the same name the select
				// buttons pass to the client script; removing the old entry first leaves a single
				// one.
				CheckBox oChkBox = row.FindControl("chkAddRss") as CheckBox;
				if (null != oChkBox)
				{
					oChkBox.Attributes.Remove("name");
					oChkBox.Attributes.Add("name", "chkAddRss");
				}
			}
			#endregion
		}
	}
	#endregion

	#region Control Event Handlers
	protected void btnAll_Click(object sender, EventArgs e)
	{ }

	protected void btnNone_Click(object sender, EventArgs e)
	{ }

	protected void ntnReverse_Click(object sender, EventArgs e)
	{ }

	protected void btnOk_Click(object sender, EventArgs e)
	{
		// Title and link must both be non-blank after trimming; otherwise the click does nothing,
		// with no message and no redirect.
		if (txtRssTitulo.Text.Trim() != "" && txtRssEnlace.Text.Trim() != "")
		{
			Jalrevik.RssInterface.Engine objRssEngine = new Jalrevik.RssInterface.Engine(Server.MapPath("/JalrevikPortal"));
			QueryStringHelper oQs = new QueryStringHelper(Request.QueryString, Request["GUID"]);
			// TypeId "1" reads the document from Session["_XmlRss"], any other value from
			// Session["_XmlRssLocal"].
			if (oQs.GetParam("TypeId").ToString() == "1")
				oXmlRss = (XmlDocument)Session["_XmlRss"];
			else
				oXmlRss = (XmlDocument)Session["_XmlRssLocal"];
			String pszProfilesToAssign = "";
			// Each checked row adds its trimmed first-cell text as a ProfileId element; ticking
			// rows "3" and "7" gives "<ProfileId>3</ProfileId><ProfileId>7</ProfileId>", and no
			// ticks give an empty string.
			foreach (GridViewRow row in gridRss.Rows)
			{
				#region "Rows"
				if (row != null)
					if (row.RowType == DataControlRowType.DataRow)
					{
						if (((CheckBox)row.FindControl("chkAddRss")).Checked)
						{
							pszProfilesToAssign = pszProfilesToAssign + "<ProfileId>" + row.Cells[0].Text.Trim() + "</ProfileId>";
						}
					}
				#endregion "Rows"
			}

			oQs = new QueryStringHelper(Request.QueryString, Request["GUID"]);
			// TypeId "1" saves only title, link and profiles through RSS_SaveData; other types
			// also pass description, author and publication date to RSS_SaveDataLocal. Both
			// results go to Session["_XmlRss"].
			if (oQs.GetParam("TypeId").ToString() == "1")
				Session["_XmlRss"] = objRssEngine.RSS_SaveData(txtRssTitulo.Text.Trim(), txtRssEnlace.Text.Trim(), pszProfilesToAssign.ToString(), oQs.GetParam("TypeId"));
			else
				Session["_XmlRss"] = objRssEngine.RSS_SaveDataLocal(txtRssTitulo.Text.Trim(), txtRssEnlace.Text.Trim(), txtRssDesc.Text.Trim(), txtRssAuthor.Text.Trim(), txtRssPubDate.Text.Trim(), pszProfilesToAssign.ToString(), oQs.GetParam("TypeId"));


			// The raw query string is passed on unchanged, so the manager page receives the same
			// GUID and TypeId parameters.
			Response.Redirect("../RssManager.aspx?" + Request["QUERY_STRING"]);
		}
	}


	protected void btnCancel_Click1(object sender, EventArgs e)
	{
		// Leaves without saving, keeping the current query string.
		Response.Redirect("../RssManager.aspx?" + Request["QUERY_STRING"]);
	}
	#endregion
}
