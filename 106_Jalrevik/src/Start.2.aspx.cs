/*
 * Shows a paged grid of log entries for one user and a date range, and only to profiles that hold
 * the "UsrLogs" right under "USRSEC". Page_Init checks that right, picks the culture from the
 * session, sets date-format tooltips and translates the grid headers. Page_Load sets the page size
 * from a site setting, fills in the filter on the first request, and reloads the data source's
 * three select parameters on every request. The refresh button does the same reload. After
 * binding, gridUsers_DataBound rewrites each row's description cell as a key/value sub-grid, a
 * long-text label or a short-text label.
 */
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.ProfRights;
using Jalrevik.UsrSettings;
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Xml;
using Jalrevik.Common.WebControls;

public partial class Start : ObneDex
{
    #region Miembros privados

    /// <summary>
    /// Starts as English and is set again in Page_Init before anything is translated or any date
    /// tooltip is chosen.
    /// </summary>
    private
      Cultures m_eCulture = Cultures.English;


    #endregion
    #region Eventos De utilidad

    protected void Page_Init(object sender, EventArgs e)
    {

      // "PId" is read through this helper, which is built from the query string and the request's
      // "GUID" value.
      QueryStringHelper qshQuery = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
        Engine objRights = new Engine();


        // The same lookup runs twice with the same arguments. A result of "0", null or empty
        // denies access. Any other value lets the page continue. Passing true to Redirect ends the
        // response, so nothing below runs for a denied caller, and the original query string is
        // passed on.
        if (objRights.USR_RGT_RgtGetAccessByPrf(qshQuery.GetParam("PId"), "USRSEC", "UsrLogs") == "0" || String.IsNullOrEmpty(objRights.USR_RGT_RgtGetAccessByPrf(qshQuery.GetParam("PId"), "USRSEC", "UsrLogs")))
          Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);


        objRights = null; 

      // Only the exact session text "Spanish" selects Spanish and the DD/MM/YYYY tooltip. Any
      // other value gives English with MM/DD/YYYY. When there is no session value, the culture is
      // English and no tooltip is set.
      if (Session["Lng"] != null)
        {
            if (Session["Lng"].ToString() == "Spanish")
            {
                m_eCulture = Cultures.Spanish;
                txt_Desde.Attributes.Remove("title");
                txt_Desde.Attributes.Add("title", "DD/MM/YYYY");
                txt_Hasta.Attributes.Add("title", "DD/MM/YYYY");
            }
            else 
            {
                 m_eCulture = Cultures.English;
                txt_Desde.Attributes.Remove("title");
                txt_Desde.Attributes.Add("title", "MM/DD/YYYY");
                txt_Hasta.Attributes.Add("title", "MM/DD/YYYY");
            }
            

        }
      else
          m_eCulture = Cultures.English;

      // These run on every request. Header indexes 0 to 4 must match the column order in the
      // markup, and column 4 is the description cell that gridUsers_DataBound reads.
      CultureHelper.TranslatePage(m_eCulture, this);
      gridUsers.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "Id", this);
      gridUsers.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UsrId", this);
      gridUsers.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "date", this);
      gridUsers.Columns[3].HeaderText = CultureHelper.GetCustomString(m_eCulture, "event", this);
      gridUsers.Columns[4].HeaderText = CultureHelper.GetCustomString(m_eCulture, "Des", this);

     
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        Tools objParameters = new Tools();
        // This runs outside the try block. Int32.Parse throws if the site value is missing or not
        // numeric.
        gridUsers.PageSize = Int32.Parse(objParameters.UsrTabsGetWebSiteValue("UsrMngGridItemsCount"));
		 
        try
        {
			
            // On the first request only: a "Return" value of TOOLS, in any letter case, clears the
            // user filter. When "Return" is present with any other value, "UsrId" is ignored. Only
            // when "Return" is absent does "UsrId" fill in the filter.
            if (!IsPostBack)
            {
				
                QueryStringHelper qshQuery = new QueryStringHelper(Request.QueryString, Request["GUID"]);
                if (!string.IsNullOrEmpty(qshQuery.GetParam("Return")))
                {
                    if (qshQuery.GetParam("Return").ToUpper() == "TOOLS")
                    {
                        txtUser.Text = "";
                    }
                }
                else
                {
                    string strUsrId = qshQuery.GetParam("UsrId");
                    if (!string.IsNullOrEmpty(strUsrId))
                    {
                        txtUser.Text = strUsrId;

                    }
                }
                // The default range runs from one day before now to today, formatted as short
                // dates in the current thread culture.
                txt_Desde.Value = System.DateTime.Now.AddDays(-1).ToShortDateString();
                txt_Hasta.Value = System.DateTime.Now.ToShortDateString();
            }
            
            

            // The parameters are rebuilt on every request, including postbacks, so the data source
            // always sees the current box values. Clearing first avoids duplicate names. The dates
            // travel as text with TypeCode.DateTime and are converted when the select runs.
            this.oDataSourceLogs.SelectParameters.Clear();
            this.oDataSourceLogs.SelectParameters.Add("pUsrId", txtUser.Text);
            this.oDataSourceLogs.SelectParameters.Add("pFechaDesde", TypeCode.DateTime , txt_Desde.Value );
            this.oDataSourceLogs.SelectParameters.Add("pFechaHasta", TypeCode.DateTime, txt_Hasta.Value);
        }

        catch (Exception)
        {
            throw;
        }

    }

    /// <summary>
    /// Rebuilds exactly the parameter set that Page_Load already built on this postback from the
    /// same control values.
    /// </summary>
    protected void btnRefrescar_Click(object sender, EventArgs e)
    {
        this.oDataSourceLogs.SelectParameters.Clear();
        this.oDataSourceLogs.SelectParameters.Add("pUsrId", txtUser.Text);
        this.oDataSourceLogs.SelectParameters.Add("pFechaDesde", TypeCode.DateTime, txt_Desde.Value);
        this.oDataSourceLogs.SelectParameters.Add("pFechaHasta", TypeCode.DateTime, txt_Hasta.Value);
    }

    /// <summary>
    /// A single two-column table is reused for every XML row and is cleared before each one is
    /// filled.
    /// </summary>
    protected void gridUsers_DataBound(object sender, EventArgs e)
    {

        DataTable dt = new DataTable();
        dt.Columns.Add("Key", typeof(string));
        dt.Columns.Add("Value", typeof(string));

        for (int i = 0; i < gridUsers.Rows.Count; i++)
        {
          

           
            // The cell text is HTML-encoded, so "&lt;IISData&gt;..." finds "IISData" at index 4.
            // Because the test is > 0, text whose very first characters are "IISData" does not
            // match.
            if (gridUsers.Rows[i].Cells[4].Text.IndexOf("IISData") > 0)
            {
              
              
                // XML rows show the panel and its sub-grid and hide both labels.
                gridUsers.Rows[i].FindControl("lblLogDetails").Visible = false;
                gridUsers.Rows[i].FindControl("pnlGrillaLog").Visible = true;
                gridUsers.Rows[i].FindControl("lblLogDetailsExtraLong").Visible = false;


                XmlDocument docLog = new XmlDocument();
                // Only &lt; and &gt; are decoded before parsing, and any other entity stays as it
                // is. LoadXml throws on malformed text, which stops the data binding.
                docLog.LoadXml(gridUsers.Rows[i].Cells[4].Text.Replace("&lt;", "<").Replace("&gt;", ">"));

                dt.Rows.Clear();
                // Each child of the IISData root becomes one row, with its element name as Key and
                // its inner text as Value.
                foreach (XmlNode item in docLog.SelectSingleNode("IISData"))
                {

                    DataRow newRow = dt.NewRow();
                    newRow["Key"] = item.Name.ToString();
                    newRow["Value"] = item.InnerText;
                    dt.Rows.Add(newRow);

                }

                // Paging is turned off so that every key/value pair shows in a single page.
                GridView objGrid = gridUsers.Rows[i].FindControl("grdLogDetails") as GridView;

                objGrid.AllowPaging = false;
                objGrid.DataSource = dt;
                objGrid.DataBind();
               
            }
            else if (gridUsers.Rows[i].Cells[4].Text.Length > 200)
            {

              
                // Text longer than 200 characters, counted in its encoded form, goes into the
                // extra-long label inside the visible panel.
                gridUsers.Rows[i].FindControl("lblLogDetails").Visible = false;
                gridUsers.Rows[i].FindControl("pnlGrillaLog").Visible = true;
                gridUsers.Rows[i].FindControl("lblLogDetailsExtraLong").Visible = true;

                (gridUsers.Rows[i].FindControl("lblLogDetailsExtraLong") as Label).Text = gridUsers.Rows[i].Cells[4].Text;
            }
            else
            {
                // Short non-XML text hides the panel and goes into the plain label.
                gridUsers.Rows[i].FindControl("pnlGrillaLog").Visible = false;
                (gridUsers.Rows[i].FindControl("lblLogDetails") as Label).Text = gridUsers.Rows[i].Cells[4].Text;
            }


            
        }

    }
    #endregion
}
