/*
 * Code-behind for a page that edits one stored RSS entry, identified by the RssId and TypeId query
 * parameters, together with the profiles it is assigned to. On the first request Page_Load fetches
 * the entry with RSS_GetOneRss, and Page_LoadControls copies its fields into the text boxes,
 * choosing element names by TypeId. When the profile grid binds, gridSrvWnd_DataBound fetches the
 * entry again and ticks each row whose id appears as a ProfileId. btnOk_Click1 rebuilds the
 * ProfileId list from the ticked rows, sends it with the text fields to RSS_EditData or
 * RSS_EditDataLocal, stores the result in Session["_XmlRss"] and returns to RssManager.aspx;
 * Cancel returns without saving.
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

public partial class RssEdit : ObneDex
{
	private XmlDocument oXmlRss;
	/// <summary>
	/// Both engines live only for one Page_Load and are set to null at its end, so later handlers
	/// build their own.
	/// </summary>
	private Jalrevik.ProfInterface.Engine objEngine;
	private Jalrevik.RssInterface.Engine objRssEngine;
	private Cultures m_eCulture;

	#region Main Event Handlers
	protected void Page_Init(object sender, EventArgs e)
	{
		m_eCulture = Cultures.English;
		// Translation runs on the first request only.
		if (!IsPostBack) JALREVIK.BPMSuite.Utils.Culture.CultureHelper.TranslatePage(m_eCulture, this);
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		oXmlRss = (XmlDocument)Session["_XmlRss"];
		// Paging off with a 10000 page size puts every profile on one page, so btnOk_Click1 reads
		// every checkbox.
		gridRss.PageSize = 10000;
		gridRss.AllowPaging = false;
		gridRss.AllowSorting = true;
		objEngine = new Jalrevik.ProfInterface.Engine();
		objRssEngine = new Jalrevik.RssInterface.Engine(Server.MapPath("/JalrevikPortal"));
		ObjDataSource.SelectMethod = "GetAll";
		// Each button returns the result of the client-side ChangeStatusCheckBox for the shared
		// checkbox name; a false result keeps the form from posting.
		btnAll.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('CHECKALL', 'chkAddRss')");
		btnNone.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('UNCHECKALL', 'chkAddRss')");
		ntnReverse.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('REVERSE', 'chkAddRss')");
		ViewState["RowsCount"] = objEngine.GetAllCount().ToString();
		QueryStringHelper oQsCol;
		oQsCol = new QueryStringHelper(Request.QueryString, Request["GUID"]);
		// Fields are filled only on the first request; on a postback the posted values stay, so
		// btnOk_Click1 saves what the user typed rather than the stored values.
		if (!Page.IsPostBack)
		{
			//* Load all fields
			Page_LoadControls(objRssEngine.RSS_GetOneRss(oQsCol.GetParam("RssId"), oQsCol.GetParam("TypeId")), oQsCol.GetParam("TypeId"));
		}
		objEngine = null;
		objRssEngine = null;
	}
	#endregion

	#region GridView Methods
	protected void gridSrvWnd_RowCreated(object sender, GridViewRowEventArgs e)
	{
		if (e.Row != null)
		{
			#region GridView Header
			// Adds an ascending or descending arrow after the header link whose CommandArgument
			// matches the grid's current SortExpression.
			if (e.Row.RowType == DataControlRowType.Header)
			{
				foreach (TableCell tc in e.Row.Cells)
				{
					if (tc.HasControls())
					{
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
			// Builds a two-cell table with "Información: Página x de y" on the left, where x is
			// PageIndex + 1, and moves the pager buttons into the right cell.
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
	/// Runs after the grid is bound: each data row gets a profile icon, and its checkbox is ticked
	/// when the stored entry already lists that profile.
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
					QueryStringHelper oQsCol;
					oQsCol = new QueryStringHelper(Request.QueryString, Request["GUID"]);
					// objRssEngine was cleared at the end of Page_Load, so a fresh engine is built
					// here, and the entry is fetched once for each data row.
					objRssEngine = new Jalrevik.RssInterface.Engine(Server.MapPath("/JalrevikPortal"));
					// The leading // makes the XPath absolute, so it matches every ProfileId
					// element in the document that holds the returned node, not only those under
					// that node.
					XmlNodeList oXmlNodeList = objRssEngine.RSS_GetOneRss(oQsCol.GetParam("RssId"), oQsCol.GetParam("TypeId")).SelectNodes("//ProfileId");
					Image oImg = new Image();
					oImg.ImageAlign = ImageAlign.AbsMiddle;
					oImg.ImageUrl = "~/Images/PrfItem.gif";
					row.Cells[0].Controls.Add(oImg);
					// A cell with child controls renders them instead of its Text, so the text is
					// re-added as a literal after the icon.
					row.Cells[0].Controls.Add(new LiteralControl("     " + row.Cells[0].Text));
					oImg = null;
					foreach (XmlNode oNode in oXmlNodeList)
					{
						// A row is ticked when its trimmed first-cell text equals a ProfileId's
						// InnerText exactly; "5" matches <ProfileId>5</ProfileId> but not one
						// holding " 5 ", and a repeated id only ticks the same box again.
						if (row.Cells[0].Text.Trim() == oNode.InnerText)
						{
							((CheckBox)row.FindControl("chkAddRss")).Checked = true;
						}
					}
					objRssEngine = null;

				}
			}
			if (row != null && row.RowType == DataControlRowType.DataRow)
			{
				// Gives the checkbox a name attribute of chkAddRss, the name the select buttons
				// pass to the client script; removing it first leaves a single entry.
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
	#endregion

	#region overlaods
	/// <summary>
	/// Fills the text boxes from the entry node. TypeId "1" reads Title and Definition/Url and
	/// locks the descriptor boxes; any other type reads title, link, description, author and
	/// pubDate and locks the title box. A missing element makes SelectSingleNode return null, and
	/// the InnerText access then throws a NullReferenceException.
	/// </summary>
	protected void Page_LoadControls(XmlNode poXmlNode, string pszRssType)
	{
		if (pszRssType.ToString() == "1")
		{  // Previously created RSS
			txtRssTitulo.Text = poXmlNode.SelectSingleNode("Title").InnerText;
			txtRssTitulo.Enabled = true;
			txtRssTitulo.BackColor = System.Drawing.Color.WhiteSmoke;
			txtRssEnlace.Text = poXmlNode.SelectSingleNode("Definition/Url").InnerText;
			txtRssDes.Enabled = false;
			txtRssAuthor.Enabled = false;
			txtRssPubDate.Enabled = false;
			txtRssDes.BackColor = System.Drawing.Color.WhiteSmoke;
			txtRssAuthor.BackColor = System.Drawing.Color.WhiteSmoke;
			txtRssPubDate.BackColor = System.Drawing.Color.WhiteSmoke;
		}
		else
		{ // User RSS
			txtRssTitulo.Text = poXmlNode.SelectSingleNode("title").InnerText;
			txtRssTitulo.Enabled = false;
			txtRssTitulo.BackColor = System.Drawing.Color.WhiteSmoke;
			txtRssEnlace.Text = poXmlNode.SelectSingleNode("link").InnerText;
			txtRssDes.Text = poXmlNode.SelectSingleNode("description").InnerText;
			txtRssAuthor.Text = poXmlNode.SelectSingleNode("author").InnerText;
			txtRssPubDate.Text = poXmlNode.SelectSingleNode("pubDate").InnerText;
		}
	}

	protected void btnCancel_Click1(object sender, EventArgs e)
	{
		// Leaves without saving, passing the current query string back to the manager page.
		Response.Redirect("../RssManager.aspx?" + Request["QUERY_STRING"]);
	}

	protected void btnOk_Click1(object sender, EventArgs e)
	{
		// Title and link must both be non-blank after trimming; otherwise nothing is saved and the
		// page stays.
		if (txtRssTitulo.Text.Trim() != "" && txtRssEnlace.Text.Trim() != "")
		{
			Jalrevik.RssInterface.Engine objRssEngine = new Jalrevik.RssInterface.Engine(Server.MapPath("/JalrevikPortal"));

			oXmlRss = (XmlDocument)Session["_XmlRss"];
			String pszProfilesToAssign = "";
			// Each checked row adds its trimmed first-cell text as a ProfileId element; ticking
			// "2" and "9" gives "<ProfileId>2</ProfileId><ProfileId>9</ProfileId>".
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

			QueryStringHelper oQsCol = new QueryStringHelper(Request.QueryString, Request["GUID"]);
			// TypeId "1" calls RSS_EditData with the RssId; other types call RSS_EditDataLocal
			// with description, author and publication date but no RssId. Both results replace
			// Session["_XmlRss"].
			if (oQsCol.GetParam("TypeId") == "1")
				Session["_XmlRss"] = objRssEngine.RSS_EditData(txtRssTitulo.Text.Trim(), txtRssEnlace.Text.Trim(), pszProfilesToAssign.ToString(), oQsCol.GetParam("TypeId"), oQsCol.GetParam("RssId"));
			else
				Session["_XmlRss"] = objRssEngine.RSS_EditDataLocal(txtRssTitulo.Text.Trim(), txtRssEnlace.Text.Trim(), txtRssDes.Text.Trim(), txtRssAuthor.Text.Trim(), txtRssPubDate.Text.Trim(), pszProfilesToAssign.ToString(), oQsCol.GetParam("TypeId"));

			// The raw query string is passed on, so the manager page keeps the same GUID, TypeId
			// and RssId parameters.
			Response.Redirect("../RssManager.aspx?" + Request["QUERY_STRING"]);
		}
	}
	#endregion
}
