/*
 * Lets a user create a profile and assign it operational units, which are grouped by organization
 * in a two-level grid. Page_Init picks the language and caches translated header texts, and the
 * child-grid row handlers use them later. Page_Load runs on every request: it wires client
 * scripts, rebinds the report-to list and either loads all organizations or reapplies the stored
 * filter. Filter state is kept in ViewState across postbacks. btnOk_Click walks the nested grid's
 * checkboxes and radio buttons to collect the chosen units, saves the profile, writes an audit
 * entry and redirects back to the profile list.
 */
#region Using namespaces
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Jalrevik.Common.WebControls;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Utils.LogManager;
using Jalrevik.ProfRights;
using Jalrevik.ProfInterface;
using Jalrevik.UoOrganizations;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfile;
using Jalrevik.UsrSettings;
using JALREVIK.BPMSuite.Common.Entities.UserManagerOrganizationOperationalUnit;
using Jalrevik.AuditInterface;


#endregion
public partial class Profiles_Profile_AddProf : ObneDex
{

	#region Properties

	/// <summary>
	/// Language chosen in Page_Init; every later lookup of a translated string depends on it.
	/// </summary>
	private Cultures m_eCulture;

	/// <summary>
	/// Translated header texts for the nested unit grids, cached here because those grids build
	/// their header rows after Page_Init has run.
	/// </summary>
	private string strUoIdHeader;
	private string strUoDescriptionHeader;
	private string strAssignHeader;
	private string strDefaultHeader;

	/// <summary>
	/// Both values come from the query string in Page_Load, which runs before any postback event
	/// handler reads them.
	/// </summary>
	private string strUsrIdLogin;
	private string strProfIdDefault;

	#endregion
	#region Events

	protected void Page_Init(object sender, System.EventArgs e)
	{
		// Only the exact session value "Spanish" selects Spanish; a missing value or any other
		// value falls back to English.
		if (Session["Lng"] != null)
		{
			if (Session["Lng"].ToString() == "Spanish")
			{
				this.m_eCulture = Cultures.Spanish;
			}
			else
			{
				this.m_eCulture = Cultures.English;
			}
		}
		else
		{
			this.m_eCulture = Cultures.English;
		}
		JALREVIK.BPMSuite.Utils.Culture.CultureHelper.TranslatePage(this.m_eCulture, this);

		// Only the outer grid's headers can be set here; the nested grids get theirs row by row in
		// gridChild_RowCreated.
		gridOrg.Columns[0].HeaderText = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(this.m_eCulture, "ColumnHeaderOrgId", this);
		gridOrg.Columns[1].HeaderText = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(this.m_eCulture, "ColumnHeaderOrgDescription", this);
		gridOrg.Columns[2].HeaderText = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(this.m_eCulture, "ColumnHeaderUos", this);

		strUoIdHeader = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(this.m_eCulture, "ColumnHeaderUoId", this);
		strUoDescriptionHeader = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(this.m_eCulture, "ColumnHeaderUoDescription", this);
		strAssignHeader = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(this.m_eCulture, "ColumnHeaderAssign", this);
		strDefaultHeader = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(this.m_eCulture, "ColumnHeaderDefault", this);
	}

	protected void Page_Load(object sender, System.EventArgs e)
	{
		Jalrevik.ProfInterface.Engine ePos;
		Jalrevik.UoOrganizations.Engine eUoOrg;
		OrganizationOperationalUnits oUoOrgs;
		QueryStringHelper qsh;
		Jalrevik.UsrSettings.Tools sUsrUt;
		
		qsh = new QueryStringHelper(this.Request.QueryString, Request["GUID"]);

		strUsrIdLogin = qsh.GetParam("UId");
		// The value is upper-cased, so the "SUPERADMIN" checks below ignore the case of the value
		// passed in.
		strProfIdDefault = qsh.GetParam("PId").ToUpper();

		qsh = null;

		if (!IsPostBack)
        {
            // Defines the expand and collapse image paths as global script variables, presumably
            // for the included collapsible-panel script; both are registered on the first load
            // only.
            string szScriptURLs = "\r\n                  var szPlus = \"../../Images/Plus.gif\";\r\n                  var szMinus = \"../../Images/Minus.gif\";\r\n                  ";

            this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "Script", szScriptURLs, true);

            this.Page.ClientScript.RegisterClientScriptInclude("ScriptInclude", "../../Includes/CollapsablePanels.js");
		}

		this.chkOrganizationalProf.Attributes.Add("onclick", "javascript:document.getElementById('" + this.ddlReportTo.ClientID + "').disabled=!document.getElementById('" + this.chkOrganizationalProf.ClientID + "').checked;");

		// Client-side check before submit, passing the profile id box, the translated alert texts
		// and the 'OperationalUnit' category. A false return cancels the postback. btnOk_Click
		// repeats the id check on the server.
		this.btnOk1.OnClientClick = "javascript:return ValidateNewProfile('" + this.txtProfId.ClientID + "', '" + JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(this.m_eCulture, "altProfIdEmpty", this) + "', 'OperationalUnit', '" + JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(this.m_eCulture, "altUoUnAssigned", this) + "', '" + global::Jalrevik.UsrManager.FrontEnd.Properties.Recursos.altInvalidId + "')";
		this.btnOk2.OnClientClick = this.btnOk1.OnClientClick;

		this.btnUnCheckAllUos.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('UNCHECKALL', 'OperationalUnit')");
		this.btnCheckAllUos.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('CHECKALL', 'OperationalUnit')");
		this.btnReverseUos.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('REVERSE', 'OperationalUnit')");

		ePos = new Jalrevik.ProfInterface.Engine();
		ddlReportTo.DataSource = ePos.GetAllPosition();
		ddlReportTo.DataTextField = "ProfId";
		ddlReportTo.DataBind();
		// The blank first entry stands for "reports to no one".
		ddlReportTo.Items.Insert(0, "");

		if (chkOrganizationalProf.Checked == true)
		{
			ddlReportTo.Enabled = true;
		}
		else
		{
			ddlReportTo.Enabled = false;
		}
		// Rebuilds the posted form key from ClientID by turning underscores into dollar signs,
		// e.g. "ctl00_Main_ddlReportTo" becomes "ctl00$Main$ddlReportTo". The entry whose text
		// matches the trimmed posted value is then selected again.
		if (Request.Form[ddlReportTo.ClientID.Replace("_", "$")] != null)
		{
			foreach (ListItem eListitem in ddlReportTo.Items)
			{
				if (eListitem.Text == Request.Form[ddlReportTo.ClientID.Replace("_", "$")].Trim())
				{
					eListitem.Selected = true;
				}
			}
		}

		txtProfId.Focus();


		sUsrUt = new global::Jalrevik.UsrSettings.Tools();
		// Page size comes from a site setting read through user settings; int.Parse throws if the
		// stored text is not a whole number.
		gridOrg.PageSize = int.Parse(sUsrUt.UsrTabsGetWebSiteValue("UsrMngGridItemsCount"));

		// Without an active filter, the full organization list is bound on every request.
		// SUPERADMIN sees every organization; anyone else sees only those tied to the logged-in
		// user id.
		if (ViewState["Filter"] == null || (bool)ViewState["Filter"] != true)
		{
			

			eUoOrg = new Jalrevik.UoOrganizations.Engine();
			ViewState["DisplayFilter"] = "none";
			if (strProfIdDefault == "SUPERADMIN")
			{
				oUoOrgs = eUoOrg.OrgUoGetAll();
			}
			else
			{
				oUoOrgs = eUoOrg.OrgUoGetAllByUser(strUsrIdLogin);
			}
			// The total is kept as text in ViewState because the pager row built in
			// gridOrg_RowCreated shows it.
			ViewState["RowsCount"] = oUoOrgs.Count.ToString();
			gridOrg.DataSource = oUoOrgs.OrganizationOperationalUnitCollection;
			gridOrg.DataBind();
		}

		// With an active filter, the filter handler runs again so the grid shows the same filtered
		// rows after any postback, including paging.
		if (ViewState["Filter"] != null && (bool)ViewState["Filter"] == true)
		{
			btnAplicarFiltro_Click(null, null);
		}

		if (this.gridOrg.PageCount > 1)
		{
			divPaging.Visible = false;
		}

		// Sends the browser back to the profile list with the current query string and returns
		// false so no postback happens. The query string is escaped for a JavaScript string
		// literal.
		btnCancel1.OnClientClick = "javascript:window.location='../Profiles.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false;";
		btnCancel2.OnClientClick = btnCancel1.OnClientClick;

		ePos = null;
		eUoOrg = null;
		oUoOrgs = null;

		sUsrUt = null;

		System.GC.Collect();
	}

	protected void btnAplicarFiltro_Click(object sender, System.EventArgs e)
	{
		Jalrevik.UoOrganizations.Engine eUoOrg;
		OrganizationOperationalUnits oUoOrgs;
		string strOrgIdFiltro;
		string strOrgDescFiltro;

		// Both criteria are trimmed. If both are empty the request counts as a reset and goes to
		// btnRefrescar_Click, which clears the filter.
		strOrgIdFiltro = this.txtOrgId.Text.Trim();
		strOrgDescFiltro = this.txtOrgDescription.Text.Trim();
		if (strOrgIdFiltro != string.Empty || strOrgDescFiltro != string.Empty)
		{
			eUoOrg = new Jalrevik.UoOrganizations.Engine();
			if (strProfIdDefault == "SUPERADMIN")
			{
				// The same SUPERADMIN rule as the unfiltered load decides whether the search
				// covers all organizations or only the user's own.
				oUoOrgs = eUoOrg.OrgUoGetAllByWhere(strOrgIdFiltro, strOrgDescFiltro);
			}
			else
			{
				oUoOrgs = eUoOrg.OrgUoGetAllByWhereByUser(strOrgIdFiltro, strOrgDescFiltro, strUsrIdLogin);
			}
			gridOrg.DataSource = oUoOrgs.OrganizationOperationalUnitCollection;
			gridOrg.DataBind();
			ViewState["RowsCount"] = oUoOrgs.Count.ToString();
			// Marks the filter active so Page_Load reapplies it on later postbacks; an empty
			// DisplayFilter presumably lets the filter panel show.
			ViewState["Filter"] = true;
			ViewState["DisplayFilter"] = "";

			eUoOrg = null;
			oUoOrgs = null;
		}
		else
		{
			btnRefrescar_Click(null, null);
		}
	}

	protected void btnRefrescar_Click(object sender, System.EventArgs e)
	{
		// Reloads the unfiltered list with the same SUPERADMIN rule as Page_Load. It returns to
		// the first page, clears both filter boxes and marks the filter inactive.
		Jalrevik.UoOrganizations.Engine eUoOrg = new Jalrevik.UoOrganizations.Engine();
		OrganizationOperationalUnits oUoOrgs;

		if (strProfIdDefault == "SUPERADMIN")
		{
			oUoOrgs = eUoOrg.OrgUoGetAll();
		}
		else
		{
			oUoOrgs = eUoOrg.OrgUoGetAllByUser(strUsrIdLogin);
		}
		ViewState["RowsCount"] = oUoOrgs.Count.ToString();
		gridOrg.DataSource = oUoOrgs.OrganizationOperationalUnitCollection;
		gridOrg.DataBind();
		ViewState["DisplayFilter"] = "none";
		gridOrg.PageIndex = 0;
		txtOrgId.Text = string.Empty;
		txtOrgDescription.Text = string.Empty;

		ViewState["Filter"] = false;
		ViewState["DisplayFilter"] = "none";

		eUoOrg = null;
		oUoOrgs = null;
	}

	protected void btnOk_Click(object sender, System.EventArgs e)
	{
		// Server-side repeat of the client check: the id must be non-empty and made only of ASCII
		// letters and digits, so "Sales01" passes and "Sales-01" throws.
		if (String.IsNullOrEmpty(txtProfId.Text.Trim()) || !System.Text.RegularExpressions.Regex.IsMatch(txtProfId.Text.Trim(), @"^[a-zA-Z0-9]+$"))
		{
			throw new Exception("ProfId inválido. AddProf.");
		}

		System.Collections.Generic.List<string[]> lUos;
		Profiles oProfs;
		string[] strDefaultUoId;

		// With no default radio button checked, this stays a two-element array of nulls when
		// passed to the save call.
		strDefaultUoId = new string[2];
		QueryStringHelper qsh;
		oProfs = new Profiles();
		oProfs.Add(new Profile());

		oProfs[0].ProfId = txtProfId.Text.Trim();
		oProfs[0].ProfDescription = txtProfDescription.Text.Trim();
		if (chkOrganizationalProf.Checked == true)
		{
			oProfs[0].ProfIsPosition = 1;
			// Reads the raw posted value under the same rebuilt form key as Page_Load rather than
			// the list's SelectedValue.
			oProfs[0].ProfParent = Request.Form[ddlReportTo.ClientID.Replace("_", "$")].Trim();
		}
		else
		{
			oProfs[0].ProfIsPosition = 0;
			oProfs[0].ProfParent = string.Empty;
		}

		lUos = new System.Collections.Generic.List<string[]>();
		string strOrgId = string.Empty;
		string strUoId = string.Empty;
		// Walks each organization row, finds the nested unit grid in its third cell, and reads the
		// organization and unit ids from the first cells. Server.HtmlDecode undoes the encoding
		// the grid applies to cell text.
		foreach (GridViewRow oRow in gridOrg.Rows)
		{
			strOrgId = string.Empty;
			if (oRow != null && oRow.RowType == DataControlRowType.DataRow && oRow.Cells[2].HasControls() == true)
			{
				strOrgId = Server.HtmlDecode(oRow.Cells[0].Text).Trim();
				foreach (Control oCtrl in oRow.Cells[2].Controls)
				{
					if (oCtrl.GetType() == typeof(GridView))
					{
						foreach (GridViewRow oRow2 in (oCtrl as GridView).Rows)
						{
							strUoId = string.Empty;
							if (oRow2 != null && oRow2.RowType == DataControlRowType.DataRow)
							{
								strUoId = Server.HtmlDecode(oRow2.Cells[0].Text).Trim();
								if (oRow2.Cells[2].HasControls() == true)
								{
									foreach (Control oCtrl2 in oRow2.Cells[2].Controls)
									{
										if (oCtrl2.GetType() == typeof(HtmlInputCheckBox) && (oCtrl2 as HtmlInputCheckBox).Checked == true)
										{
											// Each checked Assign box adds one [organization id,
											// unit id] pair; for example, two checked units in org
											// "A" give ["A","U1"] and ["A","U2"].
											lUos.Add(new string[] { strOrgId, strUoId });
										}
									}
								}
								if (oRow2.Cells[3].HasControls() == true)
								{
									foreach (Control oCtrl2 in oRow2.Cells[3].Controls)
									{
										if (oCtrl2.GetType() == typeof(HtmlInputRadioButton) && (oCtrl2 as HtmlInputRadioButton).Checked == true)
										{
											// If more than one Default radio is checked, the last
											// one in grid order wins.
											strDefaultUoId = new string[] { strOrgId, strUoId };
										}
									}
								}
							}
						}
					}
				}
			}
		}

		// Mirrors the client check that at least one unit is assigned.
		if (lUos.Count == 0)
		{
			throw new Exception("sin Uos Assigned, AddProf");
		}

		Jalrevik.ProfInterface.Engine ePosition = new Jalrevik.ProfInterface.Engine();
		qsh = new QueryStringHelper(this.Request.QueryString, Request["GUID"]);
		// The query string is parsed again here to pass the acting user id to the save and to the
		// audit entry.
		ePosition.Add(oProfs, lUos, strDefaultUoId, qsh.GetParam("UId"));
		new Jalrevik.AuditInterface.Engine().AddUsrAudit(qsh.GetParam("UId"), 7, 2, 1, null, null, null);
		Response.Redirect("../Profiles.aspx?" + Request["QUERY_STRING"]);

		lUos = null;
		oProfs = null;
	}

	protected void btnCancel_Click(object sender, System.EventArgs e)
	{
	}

	/// <summary>
	/// Runs for each row of every nested unit grid. sender.Parent.Parent is taken to be the outer
	/// organization row, whose first cell gives the organization id.
	/// </summary>
	protected void gridChild_RowCreated(object sender, GridViewRowEventArgs e)
	{
		if (e.Row != null && e.Row.RowType == DataControlRowType.Header)
		{
			// Fills the header cells with the translated texts cached in Page_Init.
			e.Row.Cells[0].Text = strUoIdHeader;
			e.Row.Cells[1].Text = strUoDescriptionHeader;
			e.Row.Cells[2].Text = strAssignHeader;
			e.Row.Cells[3].Text = strDefaultHeader;

			HtmlInputCheckBox hiCB = new HtmlInputCheckBox();
			GridViewRow parentRow = ((GridView)sender).Parent.Parent as GridViewRow;
			hiCB.Attributes.Add("category", "Header");
			// Header checkbox that checks or clears all units of this organization in the browser,
			// found through the organization id passed to CheckUnCheckAll.
			hiCB.Attributes.Add("onclick", "javascript:CheckUnCheckAll(this, '" + parentRow.Cells[0].Text.Trim() + "')");

			string strHeader = string.Empty;
			strHeader = e.Row.Cells[2].Text.Trim();

			// Once controls are added, a cell renders them instead of its Text, so the header text
			// is added back as a literal ahead of the checkbox.
			e.Row.Cells[2].Controls.Add(new LiteralControl(strHeader + " "));
			e.Row.Cells[2].Controls.Add(hiCB);

			hiCB = null;
		}

		if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
		{
			foreach (Control oCtrl in e.Row.Cells[2].Controls)
			{
				if (oCtrl.GetType() == typeof(HtmlInputCheckBox))
				{
					HtmlInputCheckBox hiCB = oCtrl as HtmlInputCheckBox;
					GridViewRow parentRow = ((GridView)sender).Parent.Parent as GridViewRow;
					// Tags each Assign box with its organization and an "org-unit" key such as
					// "ORG1-UO5"; the radio button below gets the same key.
					hiCB.Attributes.Add("organizationId", parentRow.Cells[0].Text.Trim());
					hiCB.Attributes.Add("orgIdUoId", parentRow.Cells[0].Text.Trim() + "-" + DataBinder.Eval(e.Row.DataItem, "UoId"));
				}
			}

			foreach (Control oCtrl in e.Row.Cells[3].Controls)
			{
				if (oCtrl.GetType() == typeof(HtmlInputRadioButton))
				{
					HtmlInputRadioButton hiRB = oCtrl as HtmlInputRadioButton;
					GridViewRow parentRow = ((GridView)sender).Parent.Parent as GridViewRow;
					hiRB.Attributes.Add("orgIdUoId", parentRow.Cells[0].Text.Trim() + "-" + DataBinder.Eval(e.Row.DataItem, "UoId"));
				}
			}
		}
	}

	protected void gridOrg_RowCreated(object sender, GridViewRowEventArgs e)
	{
		// Replaces the standard pager row with a two-column table. The left column shows, in
		// translated words, "page 2 of 5 | count: 43" followed by the organizations label. The
		// right column holds the original page links.
		if (e.Row != null && e.Row.RowType == DataControlRowType.Pager)
		{
			Table gridTable = new Table();

			gridTable.BorderWidth = 0;
			gridTable.Width = Unit.Percentage(100);
			gridTable.EnableViewState = false;

			gridTable.Rows.Add(new TableRow());

			gridTable.Rows[0].Cells.Add(new TableCell());
			gridTable.Rows[0].Cells.Add(new TableCell());
			gridTable.Rows[0].Cells[0].Width = Unit.Percentage(50);

			LiteralControl ltrInformation = new LiteralControl();
			ltrInformation.ID = "ltrInformation";
			LiteralControl ltrPage = new LiteralControl();
			ltrPage.ID = "ltrPage";
			LiteralControl ltrOf = new LiteralControl();
			ltrOf.ID = "ltrOf";
			LiteralControl ltrCount = new LiteralControl();
			ltrCount.ID = "ltrCount";
			LiteralControl ltrOrg = new LiteralControl();
			ltrOrg.ID = "ltrOrg";

			ltrInformation.Text = "<b>" + CultureHelper.GetCustomString(this.m_eCulture, "gridPagingInformation", this) + ": </b>";
			ltrPage.Text = CultureHelper.GetCustomString(this.m_eCulture, "gridPagingPage", this) + " ";
			ltrOf.Text = " " + CultureHelper.GetCustomString(this.m_eCulture, "gridPagingOf", this) + " ";
			ltrCount.Text = "<b>" + CultureHelper.GetCustomString(this.m_eCulture, "gridPagingCount", this) + ": </b>";
			ltrOrg.Text = " " + CultureHelper.GetCustomString(this.m_eCulture, "gridPagingOrgs", this);

			// PageIndex starts at zero, so one is added to show page numbers from one.
			int i = gridOrg.PageIndex + 1;

			string strPageSizeRowsCount = string.Empty;
			if (ViewState["RowsCount"] != null)
			{
				strPageSizeRowsCount = ViewState["RowsCount"].ToString();
			}
			else
				strPageSizeRowsCount = "0";


			gridTable.Rows[0].Cells[0].Controls.Add(ltrInformation);
			gridTable.Rows[0].Cells[0].Controls.Add(ltrPage);
			gridTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(i.ToString()));
			gridTable.Rows[0].Cells[0].Controls.Add(ltrOf);
			gridTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(gridOrg.PageCount.ToString()));
			gridTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(" | "));
			gridTable.Rows[0].Cells[0].Controls.Add(ltrCount);
			gridTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(strPageSizeRowsCount));
			gridTable.Rows[0].Cells[0].Controls.Add(ltrOrg);

			gridTable.Rows[0].Cells[0].HorizontalAlign = HorizontalAlign.Left;

			// The pager controls are copied into an ArrayList first, because adding a control to
			// another parent takes it out of the original collection while that collection is
			// being looped over.
			foreach (Control oCtrl in new System.Collections.ArrayList(e.Row.Cells[0].Controls))
			{
				gridTable.Rows[0].Cells[1].Controls.Add(oCtrl);
			}

			gridTable.Rows[0].Cells[1].HorizontalAlign = HorizontalAlign.Right;

			e.Row.Cells[0].Controls.Add(gridTable);
			e.Row.Cells[0].ForeColor = System.Drawing.Color.Black;

			gridTable = null;
			ltrInformation = null;
			ltrPage = null;
			ltrOf = null;
			ltrCount = null;
			ltrOrg = null;
		}
	}

	protected void gridOrg_DataBound(object sender, System.EventArgs e)
	{
		// The paging area is shown only when all rows fit on one page.
		if (this.gridOrg.PageCount < 2)
		{
			this.divPaging.Visible = true;
		}
		else
		{
			this.divPaging.Visible = false;
		}

		// Puts an icon before each organization id. The cell's text is re-added as a literal
		// because a cell with child controls no longer renders its Text.
		foreach (GridViewRow oRow in this.gridOrg.Rows)
		{
			if (oRow != null && oRow.RowType == DataControlRowType.DataRow)
			{
				Image img5 = new Image();
				img5.ImageUrl = "~/Images/OperationalUnit16.gif";
				img5.ImageAlign = ImageAlign.AbsMiddle;
				string strCell = string.Empty;
				strCell = oRow.Cells[0].Text.Trim();
				oRow.Cells[0].Controls.Add(img5);
				oRow.Cells[0].Controls.Add(new LiteralControl(" " + strCell));
				img5 = null;
			}
		}
	}

	protected void gridChild_DataBound(object sender, System.EventArgs e)
	{
		foreach (GridViewRow oRow in ((GridView)sender).Rows)
		{
			if (oRow != null && oRow.RowType == DataControlRowType.DataRow)
			{
				Image img5 = new Image();
				img5.ImageUrl = "~/Images/OperationalUnit16.gif";
				img5.ImageAlign = ImageAlign.AbsMiddle;
				string strCell = string.Empty;
				strCell = oRow.Cells[0].Text.Trim();
				oRow.Cells[0].Controls.Add(img5);
				oRow.Cells[0].Controls.Add(new LiteralControl(" " + strCell));
				img5 = null;
			}
		}
	}

	/// <summary>
	/// Rebinding works without assigning a source again because Page_Load has already bound the
	/// list for this request, filtered or not.
	/// </summary>
	protected void gridOrg_PageIndexChanging(object sender, GridViewPageEventArgs e)
	{
		gridOrg.PageIndex = e.NewPageIndex;
		gridOrg.DataBind();
	}
	#endregion
}
