/*
 * Lists the languages returned for the query string's PId in a grid and lets the user pick one.
 * Init resolves the culture from the session and localizes headers and the button caption on first
 * load; Load rebinds the grid on every request; DataBound writes the caption onto each row's
 * button; a click stores the row's first cell in the session and redirects with it encrypted.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.LngInterface;
using Jalrevik.ProfInterface;
using Jalrevik.ProfLanguages;
using Jalrevik.WebSettings;

public partial class Languages : Jalrevik.Common.WebControls.ObneDex
{

	#region Attributes

	private Jalrevik.LngInterface.Engine oEngineLng = new Jalrevik.LngInterface.Engine();
	private string strLngId;
	private Button btnSelect;
	private Cultures m_eCulture;
	private string strBtnEditText;

	#endregion

	#region Events

	protected void Page_Init(object sender, System.EventArgs e)
	{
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

		if (!IsPostBack)
		{
			CultureHelper.TranslatePage(m_eCulture, this);
 			gridLng.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "lngColDescription", this);
			gridLng.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "lngColAction", this);
			// Kept in a field so gridLng_DataBound, which runs after Page_Load binds, can apply it
			// to each row's button.
			strBtnEditText = CultureHelper.GetCustomString(m_eCulture, "btnSelect", this);
		}
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		QueryStringHelper oQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);
		gridLng.DataSource = oEngineLng.GetAllLanguages(oQueryString.GetParam("PId"));
		gridLng.DataBind();
	}

	protected void btnEditSrvWnd_Click(object sender, EventArgs e)
	{
		btnSelect = (Button)sender;
		// The button sits in a cell inside the row, so two Parent steps reach the GridViewRow; the
		// first cell's text is taken as the language id.
		strLngId = ((GridViewRow)btnSelect.Parent.Parent).Cells[0].Text.Trim();

		QueryStringHelper oQueryString = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
		oQueryString.AddParam("Lng", Server.HtmlDecode(strLngId).Trim());

		Session["Lng"] = strLngId;

		Response.Redirect("../Languages/Languages.aspx" + oQueryString.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=USR");
	}

	protected void gridLng_DataBound(object sender, EventArgs e)
	{
		foreach (GridViewRow grd in gridLng.Rows)
		{
			if (grd != null && grd.RowType == DataControlRowType.DataRow)
			{
				Button btnEdit = new Button();
				btnEdit = grd.FindControl("btnSelect") as Button;
				if (btnEdit != null)
				{
					btnEdit.Text = strBtnEditText;
				}
			}
		}
	}

	#endregion
}
