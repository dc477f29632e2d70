/*
 * Lists the system languages in a grid and lets the user add or delete them, after checking the
 * caller's profile for the Languages right. On first load, Page_Init translates the page, sets the
 * grid headers and loads three confirmation messages. grdLanguajes_RowDataBound writes those
 * messages into each delete button's client-side confirm call. Page_Load binds the grid once and
 * disables delete for Spanish and English. btnDelete_Click deletes the row's language, audits it
 * and rebinds. Adding a language redirects to NewLanguajes.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Jalrevik.ToolsInterface;
using System.Data.SqlClient;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools;
using Jalrevik.ProfRights;
using System.Xml;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.Common.WebControls;

public partial class ToolsLenguages : ObneDex
{
    #region Metodos privados de la clase

        protected void Page_Init(object sender, EventArgs e)
        {
            QueryStringHelper helper = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
            Jalrevik.ProfRights.Engine objRgt = new Jalrevik.ProfRights.Engine();
            // Access is denied when the value for the profile is "0", null or empty. Redirect with
            // true stops the page before anything else in Page_Init runs.
            if ((objRgt.USR_RGT_RgtGetAccessByPrf(helper.GetParam("PId"), "USR", "Languages") == "0") ||
                (string.IsNullOrEmpty(objRgt.USR_RGT_RgtGetAccessByPrf(helper.GetParam("PId"), "USR", "Languages"))))
            {
                //*** REDIRECCIONO A LA PAGINA DE ACCESO DENEGADO.
                Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + this.Request["QUERY_STRING"], true);
            }
            objRgt = null;

            if (Session["Lng"] != null)
            {
                if (Session["Lng"].ToString() == "Spanish")
                { m_eCulture = Cultures.Spanish; }
                else
                { m_eCulture = Cultures.English; }
            }
            else
            { m_eCulture = Cultures.English; }

            if (!IsPostBack) //Primera Vez
            {
                //----------------------------------
                // LLAMADA A función de traducción
                //---------------------------------- 
                CultureHelper.TranslatePage(m_eCulture, this.Page);

                // Column 0 shows the language id and column 1 holds the actions, including the
                // delete button.
                grdLanguajes.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdLanguegesColId", this.Page);
                grdLanguajes.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "grdLanguegesColActions", this.Page);
                strMsgDelete = CultureHelper.GetCustomString(m_eCulture, "altQuestion", this.Page); 
                strMsgConfirm = CultureHelper.GetCustomString(m_eCulture, "altConfirm", this.Page);
                strMsgLastLanguage = CultureHelper.GetCustomString(m_eCulture, "altMsgLastLanguage", this.Page);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!IsPostBack)
                {
                    // DataSource must stay a DataTable, because grdLanguajes_RowDataBound casts it
                    // to read the row count.
                    grdLanguajes.DataSource = oEngineProps.Props_GetAllLanguajes();
                    grdLanguajes.DataBind();

                    foreach (GridViewRow row in grdLanguajes.Rows)
                    {
                        // The match is trimmed and case-insensitive, so " English " also counts.
                        // The delete button is taken as control 1 of the actions cell.
                        if (row.Cells[0].Text.Trim().ToLower() == "spanish" || row.Cells[0].Text.Trim().ToLower() == "english")
                        {
                            ((Button)row.Cells[1].Controls[1]).Enabled = false;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while loading or binding is replaced by a new exception with a fixed
                // message; the original exception is not attached.
                throw new Exception("Error: problemas al intentar los lenguajes del sistema.\n\rDetalle: ");
            }
        }

        protected void btnAddLanguaje_Click(object sender, EventArgs e)
        {
            string IdSvc = string.Empty;

            QueryStringHelper oQueryString1 = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
            // UsrId is added with the value of UId before the parameters are encrypted into the
            // redirect URL.
            oQueryString1.AddParam("UsrId", oQueryString1.GetParam("UId"));

            // GUID and ToolId=USR are appended in clear text after the encrypted parameters.
            Response.Redirect("AddNew/NewLanguajes.aspx" + oQueryString1.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=USR",false);
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            string idLanguages = string.Empty;
            Button btnLanguages = new Button();

            btnLanguages = (Button)sender;
            // The button sits in a cell, and the cell sits in the row, so Parent.Parent is the
            // grid row. Its first cell is the language id.
            idLanguages = ((GridViewRow)btnLanguages.Parent.Parent).Cells[0].Text.Trim();

            // This repeats the grid guard on the server side: English and Spanish are never
            // deleted here, whatever the button state was.
            if (idLanguages.Trim().ToLower() != "english" && idLanguages.Trim().ToLower() != "spanish")
            {
                oEngineProps.Props_DeleteLanguajes(idLanguages.ToString().Trim());

                QueryStringHelper oQueryString1 = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);

                Jalrevik.AuditInterface.Engine oAuditInt = new Jalrevik.AuditInterface.Engine();
                oAuditInt.AddUsrAudit(oQueryString1.GetParam("UId"), 7, 9, 31, null, null, null);

                // Rebinding reloads the list from the engine, so the removed language disappears
                // and RowDataBound runs again for the remaining rows.
                grdLanguajes.DataSource = oEngineProps.Props_GetAllLanguajes();
                grdLanguajes.DataBind();

            }
        }

        protected void grdLanguajes_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Button linkbutton = new Button();
                linkbutton = e.Row.FindControl("btnDelete") as Button;
                if (linkbutton != null)
                {
                    // The confirm call receives the three messages, this row's language id and the
                    // number of bound languages. With three languages bound, the last argument is
                    // 3.
                    linkbutton.OnClientClick = "javascript:return ConfirmDeleteLenguage('" + strMsgDelete + "', '" + strMsgConfirm +
                                               "', '" + strMsgLastLanguage +"', '" + e.Row.Cells[0].Text + "', " + ((DataTable)grdLanguajes.DataSource).Rows.Count.ToString() + ")";
                }
            }
        }
    #endregion

    #region Variables privadas
    /// <summary>
    /// The single engine instance used for listing and deleting languages.
    /// </summary>
    Jalrevik.ToolsInterface.Engine oEngineProps = new Jalrevik.ToolsInterface.Engine();
    UsrTools objTools = new UsrTools();

    private Cultures m_eCulture = new Cultures();
    private XmlDocument oXmlProps = new XmlDocument();
    private XmlNodeList oXmlList;
    private XmlNodeList oXmlListItem;

    private string strMsgDelete = "";
    private string strMsgConfirm = "";
    private string strMsgLastLanguage = "";
    #endregion
}
