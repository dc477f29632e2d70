/*
 * Lists RSS feeds in one of two modes, chosen by a type string: type "1" fills grdRss with
 * external services, and any other value fills grdRssLocal with the items of a local feed and
 * fills the header text boxes from its channel. LoadRss is the only loader. Page_Load calls it
 * with "1" on the first request, menu clicks call it with the item's value, and the delete
 * handlers reload with lblType.Text. Because of this, lblType carries the current mode across
 * postbacks and is also sent as TypeId to the edit and add pages. Button captions are resolved on
 * every load and applied in grdRss_DataBound, and the RowDataBound handlers attach a client-side
 * delete confirmation.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jalrevik.Common.WebControls;
using Jalrevik.UsrSettings;
using Jalrevik.RssInterface;
using System.Xml;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Utils.Culture;

///-------------------------------------------------------------------------------------------------
/// <summary>
/// Clase para el manejo de RSS's locales e externos.
/// </summary>
/// -------------------------------------------------------------------------------------------------
public partial class RssManager : Jalrevik.Common.WebControls.ObneDex
{
    #region Variables

    /// <summary>
    /// Holds the document the engine returned for the type last loaded; LoadRss also stores it in
    /// Session under "_XmlRss".
    /// </summary>
    private XmlDocument oXmlRss;
    /// <summary>
    /// Holds the rows of the last load: the RssService elements in external mode, or the item
    /// elements in local mode.
    /// </summary>
    private XmlNodeList oXmlList;
    /// <summary>
    /// Created in Page_Init on every request, so Page_Load and the event handlers can use it.
    /// </summary>
    private Engine oEngineRss;
    /// <summary>
    /// Rebuilt from the current query string by the edit and add handlers just before they
    /// redirect.
    /// </summary>
    private QueryStringHelper objQueryString;
    private string strEncryptedQueryString = string.Empty;

    /// <summary>
    /// Instance fields do not survive a postback, so Page_Load resolves these captions again on
    /// every request before the grids bind.
    /// </summary>
    private string strBtnEditText;
    private string strBtnDeleteText;

    private Cultures m_eCulture;

    #endregion 

    #region Methods

    protected void Page_Init (object sender, EventArgs e)
    {
        // The culture is fixed to Spanish for every request.
        m_eCulture = Cultures.Spanish;

        // Server.MapPath turns the portal's virtual path into the physical folder the engine works
        // from.
        oEngineRss = new Engine(Server.MapPath("/JalrevikPortal"));

        if (!IsPostBack)
        {
            // The page and column headers are translated only on the first request.
            CultureHelper.TranslatePage(m_eCulture, this);

            // These indexes must match the column order in the markup: id, title, link, action.
            grdRss.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdRssColId", this);
            grdRss.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdRssColTitle", this);
            grdRss.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdRssColLink", this);
            grdRss.Columns[3].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdRssColAction", this);

            // The local grid has three columns: title, date, action.
            grdRssLocal.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdRssLocalColTitle", this);
            grdRssLocal.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdRssLocalColDate", this);
            grdRssLocal.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdRssLocalColAction", this);

            strBtnEditText = CultureHelper.GetCustomString(m_eCulture, "btnEditOrg", this);
            strBtnDeleteText = CultureHelper.GetCustomString(m_eCulture, "btnDeleteRssLocal", this);
        }

    }
    protected void Page_Load(object sender, EventArgs e)
    {
        QueryStringHelper oQueryString = new QueryStringHelper(Request.QueryString);
        // Shows the user as "UId (PId)"; for example, UId=ana and PId=7 give "ana (7)". HtmlEncode
        // makes the query values render as plain text.
        lblLoggedUser.Text = Server.HtmlEncode(oQueryString.GetParam("UId") + " (" + oQueryString.GetParam("PId") + ")");
        if (!IsPostBack)
        {
            // The first request always opens the external list.
            LoadRss("1");

            HeaderRssLocal.Height = 0;
            HeaderRssLocal.Visible = false;

            grdRss.Visible = true;
            grdRssLocal.Visible = false;

            // Later handlers pass lblType back to LoadRss and to the edit and add pages, so it
            // must hold the mode just loaded. Here it takes the value of the second menu item.
            lblType.Text = mnuMain.Items[1].Value.ToString();
            // Records the upper-cased text of the selected menu item, as mnuMain_MenuItemClick
            // also does.
            ViewState["tipo"] = mnuMain.Items[1].Text.ToString().ToUpper();
        }
        // Resolved again on postbacks because grdRss_DataBound reads these fields whenever a grid
        // rebinds.
        strBtnEditText = CultureHelper.GetCustomString(m_eCulture, "btnEditOrg", this);
        strBtnDeleteText = CultureHelper.GetCustomString(m_eCulture, "btnDeleteRssLocal", this);
    }

    /// <summary>
    /// Método para cargar los datos en el grid
    /// </summary>
    /// <param name="pszType">Tipo de RSS</param>
    protected void LoadRss(string pszType)
    {
        // Builds a DataTable from the engine's XML for the given type and binds it to the grid for
        // that mode. The other grid and the header panel are shown or hidden to match.
        DataTable MyDataTable = new DataTable();
        DataRow NewRow;
        //Cargar rss externos
        if (pszType.ToString() == "1")
        {

            // External mode shows only grdRss.
            HeaderRssLocal.Height = 0;
            HeaderRssLocal.Visible = false;

            grdRss.Visible = true;
            grdRssLocal.Visible = false;

            // The type string is passed unchanged to the engine as its filter.
            oXmlRss = oEngineRss.RSSGetAllByWhere(pszType);

            // "//" selects every RssService element at any depth; each one becomes a row.
            oXmlList = oXmlRss.SelectNodes("//RssService");
            // Session.Add replaces any earlier "_XmlRss" entry, so the session keeps only the
            // latest document.
            Session.Add("_XmlRss", oXmlRss);
            MyDataTable.Columns.Add(new DataColumn("Id"));
            MyDataTable.Columns.Add(new DataColumn("Titulo"));
            MyDataTable.Columns.Add(new DataColumn("Enlace"));

            foreach (System.Xml.XmlNode tmpNode in oXmlList)
            {
                NewRow = MyDataTable.NewRow();
                // Each RssService needs Id, Title and Definition/Url children. If one is missing,
                // SelectSingleNode returns null and reading InnerText throws.
                NewRow["Id"] = tmpNode.SelectSingleNode("Id").InnerText.ToString();
                NewRow["Titulo"] = tmpNode.SelectSingleNode("Title").InnerText.ToString();
                NewRow["Enlace"] = tmpNode.SelectSingleNode("Definition/Url").InnerText.ToString();
                MyDataTable.Rows.Add(NewRow);
            }
            // Binding raises the RowDataBound handler for each row and then grdRss_DataBound.
            grdRss.DataSource = MyDataTable;
            grdRss.DataBind();
            NewRow = null;
            MyDataTable = null;
        }
        else
        {
            // Local mode shows the header panel at height 250 and only the local grid.
            HeaderRssLocal.Height = 250;

            grdRss.Visible = false;
            HeaderRssLocal.Visible = true;
            grdRssLocal.Visible = true;

            oXmlRss = oEngineRss.RSSGetAllByWhere(pszType);

            // Every item element in the document becomes a row of the local grid.
            oXmlList = oXmlRss.SelectNodes("//item");
            Session.Add("_XmlRss", oXmlRss);
            MyDataTable.Columns.Add(new DataColumn("Titulo"));
            MyDataTable.Columns.Add(new DataColumn("Fecha"));
            //rss principal

            txtRssCategoria.Text = oXmlRss.SelectSingleNode("//Definition/rss/channel/category").InnerText.ToString();
            // Each channel field comes from the first node that matches its path; a missing
            // element throws when InnerText is read.
            txtRssDescripcion.Text = oXmlRss.SelectSingleNode("//Definition/rss/channel/description").InnerText.ToString();
            txtRssEnlace.Text = oXmlRss.SelectSingleNode("//Definition/rss/channel/link").InnerText.ToString();
            txtRssPublicacion.Text = oXmlRss.SelectSingleNode("//Definition/rss/channel/pubDate").InnerText.ToString();
            txtRssTitulo.Text = oXmlRss.SelectSingleNode("//Definition/rss/channel/title").InnerText.ToString();

            foreach (System.Xml.XmlNode tmpNode in oXmlList)
            {
                NewRow = MyDataTable.NewRow();
                // Each item needs title and pubDate children, otherwise the read throws.
                NewRow["Titulo"] = tmpNode.SelectSingleNode("title").InnerText.ToString();
                NewRow["Fecha"] = tmpNode.SelectSingleNode("pubDate").InnerText.ToString();
                MyDataTable.Rows.Add(NewRow);
            }
            // This table has no id column, so cell 0 of the local grid is the title. That title
            // text is what btnDeleteRssLocal_Click sends as the identifier.
            grdRssLocal.DataSource = MyDataTable;
            grdRssLocal.DataBind();

            NewRow = null;
            MyDataTable = null;
        }
    }

    /// <summary>
    /// Evento para la edicion de rss's
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnEditOrg_Click(object sender, EventArgs e)
    {
        // The button's Parent is the cell and the cell's Parent is the row. The cast therefore
        // needs the button to sit directly inside a grid cell.
        Button boton = new Button();
        string strRssId = string.Empty;

        boton = (Button)sender;
        GridViewRow fila = (GridViewRow)boton.Parent.Parent;
        // In grdRss, cell 0 is the Id column.
        strRssId = fila.Cells[0].Text.Trim();

        // The new query string starts from the current one and the GUID; HtmlDecode undoes entity
        // encoding in the label and cell text.
        objQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        objQueryString.AddParam("TypeId", Server.HtmlDecode(lblType.Text).Trim());

        objQueryString.AddParam("RssId", Server.HtmlDecode(strRssId.ToString()).Trim());

        // GUID and ToolId are appended in plain form after the encrypted string.
        Response.Redirect("EditRss/RssEdit.aspx" + objQueryString.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=" + Request["ToolId"]);
    }

    /// <summary>
    /// Evento para eliminar rss externos
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDeleteOrg_Click(object sender, EventArgs e)
    {
        // This local engine hides the field of the same name and uses the same path.
        Engine oEngineRss = new Engine(Server.MapPath("/JalrevikPortal"));

        string strRssId = string.Empty;
        Button boton = new Button();
        boton = (Button)sender;
        GridViewRow fila = (GridViewRow)boton.Parent.Parent;
        strRssId = fila.Cells[0].Text.Trim();
        // Deletes by the id in cell 0, then reloads with lblType.Text so the list for the current
        // mode is rebuilt without the row.
        oEngineRss.RSS_DeleteData(strRssId.ToString());
        LoadRss(lblType.Text);
    }

    /// <summary>
    /// Evento para eliminar rss local
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDeleteRssLocal_Click(object sender, EventArgs e)
    {
        Engine oEngineRss = new Engine(Server.MapPath("/JalrevikPortal"));
        string strRssId = string.Empty;
        Button boton = new Button();
        boton = (Button)sender;
        GridViewRow fila = (GridViewRow)boton.Parent.Parent;
        strRssId = fila.Cells[0].Text.Trim();
        // Passes the first cell's text together with the current type, so the engine can find the
        // entry within that local feed.
        oEngineRss.RSS_DeleteDataLocal(strRssId.ToString(), lblType.Text);
        LoadRss(lblType.Text);
    }

    /// <summary>
    /// Evento para el menú
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void mnuMain_MenuItemClick(object sender, MenuEventArgs e)
    {
        // LoadRss takes the value directly, so lblType can be updated afterwards. The delete, edit
        // and add handlers read it later.
        LoadRss(e.Item.Value.ToString());
        lblType.Text = e.Item.Value.ToString();
        ViewState["tipo"] = e.Item.Text.ToString().ToUpper();
    }

    /// <summary>
    /// Evento
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grdRss_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // Finds the header cell whose sort LinkButton has a CommandArgument equal to the grid's
        // SortExpression, then appends a space and an arrow image after it. For example, sorting
        // by Titulo in ascending order adds SortAsc.gif to that header.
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
                            if (grdRss.SortExpression == linkButton.CommandArgument)
                            {
                                Image image = new Image();
                                image.ImageAlign = ImageAlign.AbsMiddle;
                                if (grdRss.SortDirection == SortDirection.Ascending)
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
    }

    /// <summary>
    /// Evento para los datos a llenar en el grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grdRss_DataBound(object sender, EventArgs e)
    {
        // Walks the rows of both grids, not only grdRss, and sets the edit and delete captions.
        // The local grid's delete button is btnDeleteRssLocal; the external grid's is
        // btnDeleteOrg.
        foreach (GridViewRow row in grdRssLocal.Rows)
        {
            if (row != null)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    Button btnEditText = new Button();
                    btnEditText = row.FindControl("btnEditOrg") as Button;
                    if (btnEditText != null)
                    {
                        btnEditText.Text = strBtnEditText;
                    }

                    Button btnDeleteText = new Button();
                    btnDeleteText = row.FindControl("btnDeleteRssLocal") as Button;
                    if (btnDeleteText != null)
                    {
                        btnDeleteText.Text = strBtnDeleteText;
                    }
                    btnEditText = null;
                    btnDeleteText = null;
                }
            }
        }

        foreach (GridViewRow row in grdRss.Rows)
        {
            if (row != null)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    Button btnEditText = new Button();
                    btnEditText = row.FindControl("btnEditOrg") as Button;
                    if (btnEditText != null)
                    {
                        btnEditText.Text = strBtnEditText;
                    }

                    Button btnDeleteText = new Button();
                    btnDeleteText = row.FindControl("btnDeleteOrg") as Button;
                    if (btnDeleteText != null)
                    {
                        btnDeleteText.Text = strBtnDeleteText;
                    }

                    btnEditText = null;
                    btnDeleteText = null;
                }
            }
        }
    }

    /// <summary>
    /// Evento para llamar a la pantalla para agregar rss's
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAddRss_Click(object sender, EventArgs e)
    {
        objQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        objQueryString.AddParam("TypeId", Server.HtmlDecode(lblType.Text).Trim());
        Response.Redirect("AddRss/RssAddNew.aspx" + objQueryString.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=" + Request["ToolId"]);
    }

    /// <summary>
    /// Evento para agregar el confirm de eliminar a el button
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grdRssLocal_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Every row already in the grid gets an OnClientClick that returns the result of
        // ConfirmDelete. When it returns false, the browser cancels the postback. Cell 0 text,
        // which is the title here, is placed between single quotes.
        foreach (GridViewRow row in grdRssLocal.Rows)
        {
            if (row != null)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    Button btnEditText = new Button();
                    btnEditText = row.FindControl("btnDeleteRssLocal") as Button;
                    if (btnEditText != null)
                    {
                        btnEditText.OnClientClick = "javascript:return ConfirmDelete('Rss', '" + row.Cells[0].Text + "')";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Evento para agregar el confirm de eliminar a el button
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grdRss_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Same confirmation for the external grid, where cell 0 holds the Id.
        foreach (GridViewRow row in grdRss.Rows)
        {
            if (row != null)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    Button btnEditText = new Button();
                    btnEditText = row.FindControl("btnDeleteOrg") as Button;
                    if (btnEditText != null)
                    {
                        btnEditText.OnClientClick = "javascript:return ConfirmDelete('Rss', '" + row.Cells[0].Text + "')";
                    }
                }
            }
        }
    }
    #endregion 
}
