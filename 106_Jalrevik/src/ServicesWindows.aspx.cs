/*
 * Shows service windows in a paged GridView fed by an ObjectDataSource whose select method
 * switches between an unfiltered method and a filtered one. ViewState["Filter"] records which one
 * is active, so Page_Load can restore it on each postback. The filter, letter and refresh buttons
 * change that state. ViewState["RowsCount"] supplies the total shown in the custom pager that
 * gridSrvWnd_RowCreated builds. gridSrvWnd_DataBound pads the ids, adds type icons and hides the
 * edit button when the profile lacks the edit right.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jalrevik.UsrSettings;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.ProfRights;
using Jalrevik.Common.WebControls;

///-------------------------------------------------------------------------------------------------
/// <summary>
/// Clase para el manejo de service's windows.
/// </summary>
/// -------------------------------------------------------------------------------------------------
public partial class ServicesWindows : Jalrevik.Common.WebControls.ObneDex
{
    #region Variables

    /// <summary>
    /// Chosen on every load from Session["Lng"]: "Spanish" gives Spanish; any other value, or no
    /// value, gives English.
    /// </summary>
    Cultures m_eCulture;

    /// <summary>
    /// Resolved in every Page_Load and applied to each row in gridSrvWnd_DataBound.
    /// </summary>
    private string strBtnEditText;
    #endregion 

    #region Methods

    protected void Page_Load(object sender, EventArgs e)
    {
        // The Filter flag survives postbacks in ViewState; when it is true, the filtered select
        // method is restored.
        if (ViewState["Filter"] != null && (bool)ViewState["Filter"] == true)
            objDataSource.SelectMethod = "SrvWndGetAllByWhere";
        else
        {
            // When unfiltered, the total is counted again on every load so the pager always shows
            // a current number.
            objDataSource.SelectMethod = "SrvWndGetAll";
            Jalrevik.SrvWndInterface.Engine engine = new Jalrevik.SrvWndInterface.Engine();
            ViewState["RowsCount"] = engine.SrvWndGetAllCount().ToString();
        }

        Tools UsrTools = new Tools();
        // Page size comes from a website setting; int.Parse throws if that value is not numeric.
        gridSrvWnd.PageSize = int.Parse(UsrTools.UsrTabsGetWebSiteValue("UsrMngGridItemsCount"));

        if (Session["Lng"] != null)
        {
            if (Session["Lng"].ToString() == "Spanish")
                m_eCulture = Cultures.Spanish;
            else
                m_eCulture = Cultures.English;
        }
        else { m_eCulture = Cultures.English; }
        // Unlike the RSS page, translation runs on every request, not only the first.
        CultureHelper.TranslatePage(m_eCulture, this);
        gridSrvWnd.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdSvcWndColId", this);
        gridSrvWnd.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdSvcWndColType", this);
        gridSrvWnd.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdSvcWndColDescription", this);
        gridSrvWnd.Columns[3].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdSvcWndColAction", this);

        strBtnEditText = CultureHelper.GetCustomString(m_eCulture, "btnEditSrvWnd", this);
    }
    /// <summary>
    /// Evento para los botones por letra
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void tmpBtnByLetter_Click(object sender, EventArgs e)
    {
        // The clicked button's text becomes the description filter. Both "*" and "123" map to "%",
        // so those two buttons produce the same filter.
        string result = ((Button)sender).Text;
        switch (result)
        {
            case "*":
                result = "%";
                break;
            case "123":
                result = "%";
                break;
            default:
                break;
        }

        txtSrvWndDescription.Text = result;
        // The filter handler ignores its arguments, so null is passed for both.
        btnAplicarFiltro_Click(null, null);
    }

    protected void btnAgregar_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Evento para la edicion de services windows
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnEditSrvWnd_Click(object sender, EventArgs e)
    {
        string strSvcWndId = string.Empty;
        string strSvcWndDescription = string.Empty;

        Button boton = (Button)sender;
        GridViewRow fila = (GridViewRow)boton.Parent.Parent;
        // Cell 0 holds the id and cell 2 the description, following the column order set in
        // Page_Load.
        strSvcWndId = fila.Cells[0].Text.Trim();
        strSvcWndDescription = fila.Cells[2].Text.Trim();

        QueryStringHelper oQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        oQueryString.AddParam("SvcWndId", Server.HtmlDecode(strSvcWndId).Trim());
        oQueryString.AddParam("SvcWndDescription", Server.HtmlDecode(strSvcWndDescription).Trim());

        // The description travels inside the encrypted string; ToolId is fixed to "USR".
        Response.Redirect("ServiceWindow/EditSvcWnd.aspx" + oQueryString.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=USR");

        oQueryString = null;
        GC.Collect();
    }

    /// <summary>
    /// Evento para filtrar los resultados en el grid, por ID y/o descripción
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAplicarFiltro_Click(object sender, EventArgs e)
    {
        string strId = txtSrvWndId.Text.Trim();
        string strDesc = txtSrvWndDescription.Text.Trim();

        // The filter applies when at least one field has text. If both are empty, it falls back to
        // the unfiltered refresh.
        if (strId != string.Empty || strDesc != string.Empty)
        {
            objDataSource.SelectMethod = "SrvWndGetAllByWhere";
            // Clears the parameters first so that repeated filtering does not add duplicate
            // parameters.
            objDataSource.SelectParameters.Clear();
            objDataSource.SelectParameters.Add("pSrvWndId", TypeCode.String, strId);
            objDataSource.SelectParameters.Add("pSrvWndDescription", TypeCode.String, strDesc);

            Jalrevik.SrvWndInterface.Engine engine = new Jalrevik.SrvWndInterface.Engine();
            // The pager reads ViewState["RowsCount"], so it is refreshed here with the filtered
            // result; Session["Rows"] receives a copy.
            ViewState["RowsCount"] = engine.SrvWndGetAllByWhere(strId, strDesc);
            Session["Rows"] = ViewState["RowsCount"];

            // Lets Page_Load keep the filtered select method on later postbacks.
            ViewState["Filter"] = true;

            engine = null;
        }
        else
        {
            btnRefrescar_Click(null, null);
        }
    }

    /// <summary>
    /// Evento para regresar al estatus inicial del grid sin búsquedas
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnRefrescar_Click(object sender, EventArgs e)
    {
        objDataSource.SelectParameters.Clear();
        objDataSource.SelectMethod = "SrvWndGetAll";
        // Returns to the first page so the unfiltered list is not shown at a page index taken from
        // the filtered one.
        gridSrvWnd.PageIndex = 0;
        txtSrvWndId.Text = string.Empty;
        txtSrvWndDescription.Text = string.Empty;
        ViewState["Filter"] = false;
    }

    /// <summary>
    /// Evento
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gridSrvWnd_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // Adds an arrow image after the header whose sort command matches the current
        // SortExpression.
        if (e.Row != null)
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                foreach (TableCell tableCell in e.Row.Cells)
                {
                    if (tableCell.HasControls())
                    {
                        LinkButton linkButton = tableCell.Controls[0] as LinkButton;
                        if (linkButton != null)
                        {
                            if (gridSrvWnd.SortExpression == linkButton.CommandArgument)
                            {
                                Image image = new Image();
                                image.ImageAlign = ImageAlign.AbsMiddle;
                                if (gridSrvWnd.SortDirection == SortDirection.Ascending)
                                {
                                    image.ImageUrl = "~/Images/SortAsc.gif";
                                }
                                else
                                {
                                    image.ImageUrl = "~/Images/SortDes.gif";
                                }
                                tableCell.Controls.Add(new LiteralControl(" "));
                                tableCell.Controls.Add(image);
                                image = null;
                            }
                        }
                    }
                }
            }
        }

        // Rebuilds the pager row as a two-cell table: the left half shows text such as
        // "Information: Page 3 of 5 Count: 42 …", and the right cell receives the original pager
        // links.
        if (e.Row != null && e.Row.RowType == DataControlRowType.Pager)
        {
            Table tmpTable = new Table();
            tmpTable.BorderWidth = 0;
            tmpTable.Width = Unit.Percentage(100);
            tmpTable.EnableViewState = false;
            tmpTable.Rows.Add(new TableRow());
            tmpTable.Rows[0].Cells.Add(new TableCell());
            tmpTable.Rows[0].Cells.Add(new TableCell());
            tmpTable.Rows[0].Cells[0].Width = Unit.Percentage(50);

            LiteralControl inicio =  new LiteralControl();
            inicio.ID = "ltrInformation";
            LiteralControl intermedio = new LiteralControl();
            intermedio.ID = "ltrPage";
            LiteralControl intermedio2 = new LiteralControl();
            intermedio2.ID = "ltrOf";
            LiteralControl intermedio3 = new LiteralControl();
            intermedio3.ID = "ltrCount";
            LiteralControl fin =  new LiteralControl();
            fin.ID = "ltrSrvWnd";

//INICIO            
//<b>Información:</b> Página 
            inicio.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingInformation", this) + ": </b>";
            intermedio.Text = CultureHelper.GetCustomString(m_eCulture, "gridPagingPage", this) + " ";
//TEXTO
            int pageNumber = gridSrvWnd.PageIndex + 1;

//INICIO INTERMEDIO
//de 10 
            intermedio2.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOf", this) + " ";
//INICIO FINAL
// <b>Número:</b> 25 Servicios Windows
            intermedio3.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingCount", this) + ": </b>";

            fin.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOrgs", this);

            tmpTable.Rows[0].Cells[0].Controls.Add(inicio);
            tmpTable.Rows[0].Cells[0].Controls.Add(intermedio);
            tmpTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(pageNumber.ToString()));
            tmpTable.Rows[0].Cells[0].Controls.Add(intermedio2);
            tmpTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(gridSrvWnd.PageCount.ToString()));
            tmpTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(" "));
            tmpTable.Rows[0].Cells[0].Controls.Add(intermedio3);
            // ViewState["RowsCount"] must be set before the pager is created, or ToString on null
            // throws. Page_Load sets it when unfiltered and the filter handler sets it when
            // filtered.
            tmpTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(ViewState["RowsCount"].ToString()));
            tmpTable.Rows[0].Cells[0].Controls.Add(fin);
            tmpTable.Rows[0].Cells[0].HorizontalAlign = HorizontalAlign.Left;

            // Adding a control to a new parent removes it from the old collection. Taking index 0
            // each time therefore moves every pager control in order, and the loop stops once cell
            // 0 is empty.
            while (e.Row.Cells[0].Controls.Count > 0)
            {
                tmpTable.Rows[0].Cells[1].Controls.Add(e.Row.Cells[0].Controls[0]);
            }
            tmpTable.Rows[0].Cells[1].HorizontalAlign = HorizontalAlign.Right;
            e.Row.Cells[0].ForeColor = System.Drawing.Color.Black;
            // Cell 0 is now empty and holds only the new table.
            e.Row.Cells[0].Controls.Add(tmpTable);

            tmpTable = null;

        }
    }

    /// <summary>
    /// Acciones para el binding de datos en el grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gridSrvWnd_DataBound(object sender, EventArgs e)
    {
        // Provides the PId used for the per-row rights check below.
        QueryStringHelper objQueryString = new QueryStringHelper(Request.QueryString,Request["GUID"]);
        foreach (GridViewRow row in gridSrvWnd.Rows)
        {
            if (row != null)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    TableCell tableCell = row.Cells[0];
                    // Cell 0 must hold an integer, otherwise int.Parse throws. The "00000" format
                    // pads it to five digits, so 42 becomes "00042".
                    int num = int.Parse(row.Cells[0].Text.ToString());
                    tableCell.Text = num.ToString("00000");

                    Image image = new Image();
                    image.ImageAlign = ImageAlign.AbsMiddle;
                    // Compares the type code in cell 1 without regard to case; an unknown code
                    // leaves the image without a URL.
                    switch (row.Cells[1].Text.ToUpper())
                    {
                        case "ANL":
                            image.ImageUrl = "~/Images/SvcWndAnl16.gif";
                            break;
                        case "SSR":
                            image.ImageUrl = "~/Images/SvcWndSsr16.gif";
                            break;
                        case "RSS":
                            image.ImageUrl = "~/Images/SvcWndRss16.png";
                            break;
                        case "BPR":
                            image.ImageUrl = "~/Images/SvcWndBP16.gif";
                            break;
                        case "BAM":
                            image.ImageUrl = "~/Images/SvcWndBam16.gif";
                            break;
                        case "JOB":
                            image.ImageUrl = "~/Images/SvcWndJob16.gif";
                            break;
                        case "SDB":
                            image.ImageUrl = "~/Images/SvcWndSDB16.png";
                            break;
                        default:
                            break;
                    }
                    row.Cells[0].Controls.Add(image);
                    // Appends the icon and then the padded id after five spaces.
                    row.Cells[0].Controls.Add(new LiteralControl("     " + row.Cells[0].Text));

                    image = null;

                    Button btnEditText = new Button();
                    btnEditText = row.FindControl("btnEditSrvWnd") as Button;
                    if (btnEditText != null)
                    {
                        btnEditText.Text = strBtnEditText;
                    }

                    Jalrevik.ProfRights.Engine engine = new Jalrevik.ProfRights.Engine();

                    // Hides the edit button when the right lookup for the profile in PId returns
                    // "0", null or empty. The lookup can run twice for each row.
                    if ((engine.USR_RGT_RgtGetAccessByPrf(objQueryString.GetParam("PId"), "USRSEC", "SvcWndEdit") == "0") || (String.IsNullOrEmpty(engine.USR_RGT_RgtGetAccessByPrf(objQueryString.GetParam("PId"), "USRSEC", "SvcWndEdit"))))
                    {
                        btnEditText.Visible = false;
                    }

                    engine = null;

                }
            }
        }
    }
    #endregion 
}
