/*
 * Creates an administrative organization and assigns users to it; the users are picked by ticking
 * rows of a paged, sortable grid. The grid's ObjectDataSource always targets
 * Jalrevik.UsrInterface.Engine. Its select method depends on two things: whether the upper-cased
 * PId query value is SUPERADMIN, which lists all users instead of those tied to the login UId, and
 * the ViewState Filter flag set by the filter and refresh buttons. Every select stores its row
 * count in ViewState, and the custom pager row reads that count back. On submit, the ids checked
 * on the current grid page are sent with the new id and description, an audit entry is written and
 * the browser returns to Organizations.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Drawing;
using System.Web.Configuration;
using Jalrevik.Common.WebControls;
using Jalrevik.UsrSettings;
using Jalrevik.OrgInterface;
using Jalrevik.UsrInterface;
using Jalrevik.AuditInterface;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Image = System.Web.UI.WebControls.Image;

namespace Jalrevik.UsrManager.FrontEnd
{    
    public partial class Organizations_Organization_AddOrg : ObneDex
    {

        #region Atributos de clase        
        /// <summary>
        /// Language chosen in Page_Init from the session value "Lng"; every translated string on
        /// the page uses it.
        /// </summary>
        private Cultures m_eCulture;
        /// <summary>
        /// Upper-cased PId query parameter. The value SUPERADMIN switches the grid to the select
        /// methods that list all users.
        /// </summary>
        private string strProfIdDefault;
        /// <summary>
        /// UId query parameter. It is passed to the per-user select methods and to
        /// AddAdministrativeOrg.
        /// </summary>
        private string strUsrIdLogin;          
        #endregion
        
        #region Manejo de Eventos de Página

        protected void Page_Init(object sender, System.EventArgs e)
        {
            // Set culture
            if (Session["Lng"] != null)
            {
                // Only the exact value "Spanish" selects Spanish; anything else, or no session
                // value, gives English.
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
            
            // Translate page
            CultureHelper.TranslatePage(m_eCulture, this);

            // Translate combostripped items
            cboUsrGenero.Items[0].Text = CultureHelper.GetCustomString(m_eCulture, "GeneroAll", this);
            // Translation here runs on every request, postbacks included. The combo items are
            // addressed by position: index 0 is the all option, 1 female and 2 male. Reordering
            // them in the markup would mislabel them.
            cboUsrGenero.Items[1].Text = CultureHelper.GetCustomString(m_eCulture, "GeneroF", this);
            cboUsrGenero.Items[2].Text = CultureHelper.GetCustomString(m_eCulture, "GeneroM", this);
            
            // Translate gridstripped columns
            gridUsers.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnLastName", this);
            // Headers are set by position 0 to 5: last name, first name, user id, gender, e-mail
            // and assign. btnOk_Click reads cell 2 and gridUsers_RowDataBound reads cell 3, so
            // these positions must match the markup.
            gridUsers.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnFirstName", this);
            gridUsers.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnUsrId", this);
            gridUsers.Columns[3].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnGender", this);
            gridUsers.Columns[4].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnEMail", this);
            gridUsers.Columns[5].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnAssign", this);
        }

        protected void Page_Load(object sender, EventArgs e)
        {   
            // The handler is attached on every request, because event subscriptions made in code
            // are not kept between requests. It is attached before the DataBind calls below, so
            // their select also records RowsCount.
            objDataSourceUsers.Selected += new ObjectDataSourceStatusEventHandler(this.UsersSelected);
            string strScript, strTag, strIncludeTag;
            Tools oUsrSettingsTools;            
            QueryStringHelper qsHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);
            
            strUsrIdLogin = qsHelper.GetParam("UId");            
            // ToUpper makes the later SUPERADMIN tests ignore case, e.g. "superAdmin" matches.
            strProfIdDefault = qsHelper.GetParam("PId").ToUpper();

            #region Manejo de la Secuencia de Clics

            // Pass Macro Values to javascript.
            strTag = "var szPlus = \"../../Images/Plus.gif\";\r\n" +
                       "                var szMinus = \"../../Images/Minus.gif\";\r\n" +
                       "               ";

            strScript = strTag;
            // Defines the image paths szPlus and szMinus as page-level JavaScript variables for
            // the collapsable panel script included next.
            Page.ClientScript.RegisterClientScriptBlock(typeof(string), "Script", strScript, true);

            // Register JS Script include.
            strIncludeTag = "../../Includes/CollapsablePanels.js";
            Page.ClientScript.RegisterClientScriptInclude("ScriptInclude", strIncludeTag);            
            #endregion

            this.txtOrgId.Focus();

            // Estableciendo número de usuarios por página.
            oUsrSettingsTools = new Tools();
            // Page size comes from the site setting UsrMngGridItemsCount; Int32.Parse throws if
            // the setting is not an integer.
            this.gridUsers.PageSize = Int32.Parse(oUsrSettingsTools.UsrTabsGetWebSiteValue("UsrMngGridItemsCount"));
            
            // Determinando si es necesario aplicar el filtro (Refresh Post Action)
            if (ViewState["Filter"] != null && (bool)ViewState["Filter"])
            {
                // Aplicando Filtro
                if (strProfIdDefault == "SUPERADMIN")
                {
                    // In the filtered case no select parameters are added here. The select runs
                    // with whatever SelectParameters the data source already holds, which
                    // btnAplicarFiltro fills.
                    objDataSourceUsers.TypeName = "Jalrevik.UsrInterface.Engine";
                    objDataSourceUsers.SelectMethod = "UsrGetAllByWhere";
                }
                else
                {
                    objDataSourceUsers.TypeName = "Jalrevik.UsrInterface.Engine";
                    objDataSourceUsers.SelectMethod = "UsrGetAllByWhereByUser";
                }

                // This binding happens before any button handler of the same request runs.
                gridUsers.DataBind();

                // DisplayFilter holds "" while a filter is active and "none" otherwise; the filter
                // and refresh handlers keep the same pairing.
                ViewState["DisplayFilter"] = "";
            }
            else
            {
                // Sin Filtro
                if (strProfIdDefault == "SUPERADMIN")
                {
                    objDataSourceUsers.TypeName = "Jalrevik.UsrInterface.Engine";
                    objDataSourceUsers.SelectMethod = "UsrGetAll";
                }
                else
                {
                   // For other profiles the parameter list is rebuilt to hold only pUsrId, set to
                   // the login UId, for UsrGetAllByUser.
                   objDataSourceUsers.SelectParameters.Clear();
                   objDataSourceUsers.TypeName = "Jalrevik.UsrInterface.Engine";
                   objDataSourceUsers.SelectMethod = "UsrGetAllByUser";
                   objDataSourceUsers.SelectParameters.Add("pUsrId", TypeCode.String, strUsrIdLogin);
                }

                gridUsers.DataBind();

                ViewState["DisplayFilter"] = "none";
            }

            // Registrando eventos
            this.btnUnCheckAllUsers.Attributes.Add("onclick","javascript:return ChangeStatusCheckBox('UNCHECKALL', 'chkGridUser')");
            // Each button calls the client function ChangeStatusCheckBox on the checkboxes named
            // chkGridUser. Returning its result lets the script cancel the postback.
            this.btnCheckAllUsers.Attributes.Add("onclick","javascript:return ChangeStatusCheckBox('CHECKALL', 'chkGridUser')");
            this.btnReverseUsers.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('REVERSE', 'chkGridUser')");

            // Botón Ok.
            this.btnOk1.OnClientClick = "javascript:return ValidateNewOrganization('" + 
                                          this.txtOrgId.ClientID + "', '" + CultureHelper.GetCustomString(m_eCulture, "altOrgIdEmpty", this) + ".', 'chkGridUser', '" +
                                          CultureHelper.GetCustomString(m_eCulture, "altUsersUnAssigned", this) + ".', '" +
                                          Properties.Recursos.altInvalidId + "')";
            // Both OK buttons share one client check, ValidateNewOrganization. It receives the id
            // box's client id, localized messages for an empty id and for no ticked user, the
            // checkbox name and the invalid-id resource text. A false return stops the postback,
            // and btnOk_Click repeats the id and user checks on the server.
            this.btnOk2.OnClientClick = this.btnOk1.OnClientClick;
            
            // Botón Cancel.
            this.btnCancel1.OnClientClick = "javascript:window.location='../Organizations.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false";
            // Cancel navigates to Organizations.aspx with the current query string, escaped for
            // the script literal. "return false" keeps the button from posting back.
            this.btnCancel2.OnClientClick = this.btnCancel1.OnClientClick;
        }
        #endregion
        
        #region Manejo de Eventos de Controles

        /// <summary>
        /// The id is trimmed and must match ^[a-zA-Z0-9]+$. So " ORG01 " passes as "ORG01", while
        /// "ORG-01", "ORG 01" or an empty id throws before anything is saved.
        /// </summary>
        protected void btnOk_Click(object sender, EventArgs e)
        {
            string strOrgId, strOrgDescription = string.Empty;
            List<string> aUsrIds;
            HtmlInputCheckBox chkGridUser;
            Jalrevik.OrgInterface.Engine oEngine;
            QueryStringHelper qsHelper;

          
            strOrgId = this.txtOrgId.Text.Trim();
            if (string.IsNullOrEmpty(strOrgId) || !Regex.IsMatch(strOrgId, "^[a-zA-Z0-9]+$"))
            {
                throw new Exception( "OrgId inválido. AddOrg.");
            }

            strOrgDescription = this.txtOrgDescription.Text.Trim();
            aUsrIds = new List<string>();

            #region Obtener usuarios que se van a asignar a la organización administrativa

            // gridUsers.Rows holds only the rows of the page being shown, so users ticked on other
            // pages are not collected.
            foreach (GridViewRow row in gridUsers.Rows)
            {
                if (row != null && row.RowType == DataControlRowType.DataRow)
                {
                    chkGridUser = row.FindControl("chkGridUser") as HtmlInputCheckBox;
                    if (chkGridUser != null && chkGridUser.Checked)
                    {
                        // Cell 2 holds the user id. Bound cell text arrives HTML-encoded, so it is
                        // decoded, e.g. "a&amp;b" becomes "a&b", and then trimmed.
                        aUsrIds.Add(Server.HtmlDecode(row.Cells[2].Text).Trim());
                    }
                }
            }

            // With no ticked user the method throws before the engine or the audit log is called.
            if (aUsrIds.Count == 0)
            {
                throw new Exception("Sin usuarios asignados. AddOrg.");
            }

            #endregion
                        
            oEngine = new Jalrevik.OrgInterface.Engine();
            // The login UId goes as the last argument; the audit call below reads UId from the
            // query string again.
            oEngine.AddAdministrativeOrg(strOrgId, strOrgDescription, aUsrIds.ToArray(), strUsrIdLogin);

            // Auditoría.
            qsHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);
            new Jalrevik.AuditInterface.Engine().AddUsrAudit(qsHelper.GetParam("UId"), 
                                     (int)UsrAuditReferences.OrganizationsSettings, 
                                     (int)UsrAuditResults.OK,
                                     (int)Actions.Add, 
                                     null, null, null);

            // Passes the raw query string back to the list page. This line is reached only if the
            // engine and audit calls did not throw.
            Response.Redirect("../Organizations.aspx?" + Request["QUERY_STRING"]);
        }

        /// <summary>
        /// Adds a sort arrow to the header of the sorted column and rebuilds the pager row with
        /// page and row counts.
        /// </summary>
        protected void gridUsers_RowCreated(object sender, GridViewRowEventArgs e)
        {
            Image imgSort;
            LinkButton lnkSort;

            if (e.Row != null && e.Row.RowType == DataControlRowType.Header)
            {
                foreach (TableCell cellPosition in e.Row.Cells)
                {
                    if (cellPosition.HasControls())
                    {
                        // A sortable header cell holds its LinkButton first, and the button's
                        // CommandArgument is the column's sort expression. So only the column
                        // currently sorted gets an image.
                        lnkSort = cellPosition.Controls[0] as LinkButton;
                        if (lnkSort != null && gridUsers.SortExpression == lnkSort.CommandArgument)
                        {
                            imgSort = new Image();
                            imgSort.ImageAlign = ImageAlign.AbsMiddle;

                            // Ascending shows SortAsc.gif; any other direction shows SortDes.gif.
                            if (this.gridUsers.SortDirection == SortDirection.Ascending)
                            {
                                imgSort.ImageUrl = "~/Images/SortAsc.gif";
                            }
                            else
                            {
                                imgSort.ImageUrl = "~/Images/SortDes.gif";
                            }

                            cellPosition.Controls.Add(new LiteralControl(" "));
                            cellPosition.Controls.Add(imgSort);

                            imgSort = null;
                        }
                    }
                }
            }
            else if (e.Row != null && e.Row.RowType == DataControlRowType.Pager)
            {
                LiteralControl ltrInformation, ltrPage, ltrOf, ltrCount, ltrUsrs;
                int intPage;
                string strCount;
                // The pager row becomes a full-width table with two cells: the left half gets the
                // summary text and the right cell gets the original page links. For example, with
                // PageIndex 1, PageCount 5 and RowsCount "43", the left cell reads the page label,
                // 2, the "of" label, 5, a bar, the count label, 43 and the users label.
                Table tableRoot = new Table();
                TableRow tableRootRow = new TableRow();
                TableCell tableRootCellText, tableRootCellPager;

                tableRoot.BorderWidth = 0;
                tableRoot.Width = Unit.Percentage(100);
                // The table is rebuilt each time the pager row is created, so it keeps no view
                // state of its own.
                tableRoot.EnableViewState = false;
                
                tableRootCellText = new TableCell();
                tableRootCellPager = new TableCell();

                tableRootCellText.Width = Unit.Percentage(50);
                
                tableRoot.Rows.Add(tableRootRow);
                tableRoot.Rows[0].Cells.Add(tableRootCellText);
                tableRoot.Rows[0].Cells.Add(tableRootCellPager);

                // Controles.
                ltrInformation = new LiteralControl();
                ltrInformation.ID = "ltrInformation";

                ltrPage = new LiteralControl();
                ltrPage.ID = "ltrPage";

                ltrOf = new LiteralControl();
                ltrOf.ID = "ltrOf";

                ltrCount = new LiteralControl();
                ltrCount.ID = "ltrCount";

                ltrUsrs = new LiteralControl();
                ltrUsrs.ID = "ltrUsr";

                ltrInformation.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingInformation", this) + ": </b>";
                ltrPage.Text = CultureHelper.GetCustomString(m_eCulture, "gridPagingPage", this) + " ";
                ltrOf.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOf", this) + " ";
                ltrCount.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingCount", this) + ": </b>";
                ltrUsrs.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingUsers", this);

                // PageIndex is zero-based, so the first page shows as 1.
                intPage = this.gridUsers.PageIndex + 1;
                // RowsCount is the string stored by UsersSelected on the most recent select.
                strCount = this.ViewState["RowsCount"].ToString();

                // Cálculos y textos.
                tableRoot.Rows[0].Cells[0].Controls.Add(ltrInformation);
                tableRoot.Rows[0].Cells[0].Controls.Add(ltrPage);
                tableRoot.Rows[0].Cells[0].Controls.Add(new LiteralControl(intPage.ToString()));
                tableRoot.Rows[0].Cells[0].Controls.Add(ltrOf);
                tableRoot.Rows[0].Cells[0].Controls.Add(new LiteralControl(this.gridUsers.PageCount.ToString()));
                tableRoot.Rows[0].Cells[0].Controls.Add(new LiteralControl(" | "));
                tableRoot.Rows[0].Cells[0].Controls.Add(ltrCount);
                tableRoot.Rows[0].Cells[0].Controls.Add(new LiteralControl(strCount));
                tableRoot.Rows[0].Cells[0].Controls.Add(ltrUsrs);
                tableRoot.Rows[0].Cells[0].HorizontalAlign = HorizontalAlign.Left;

                // Copiar Controles.
                foreach (Control ctrlLinkButton in new System.Collections.ArrayList(e.Row.Cells[0].Controls))
                {
                    tableRoot.Rows[0].Cells[1].Controls.Add(ctrlLinkButton);
                }

                tableRoot.Rows[0].Cells[1].HorizontalAlign = HorizontalAlign.Right;
                
                // Añadir Tabla
                e.Row.Cells[0].Controls.Add(tableRoot);
                e.Row.Cells[0].ForeColor = Color.Black;

                tableRoot = null;
                ltrInformation = null;
                ltrPage = null;
                ltrOf = null;
                ltrCount = null;
                ltrUsrs = null;
            }
        }

        protected void gridUsers_DataBound(object sender, EventArgs e)
        {
            // divPaging shows only when the grid has fewer than two pages, e.g. 0 or 1. In those
            // cases the grid renders no pager row of its own.
            divPaging.Visible = false;

            if (gridUsers.PageCount < 2)
            {
                divPaging.Visible = true;
            }
        }

        protected void gridUsers_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
            {
                // A gender cell of "F" in any case, e.g. "f", shows the female label. Every other
                // value, empty included, shows the male label.
                if (e.Row.Cells[3].Text.ToUpper() == "F")
                {
                    e.Row.Cells[3].Text = CultureHelper.GetCustomString(m_eCulture, "GeneroF", this);
                }
                else
                {
                    e.Row.Cells[3].Text = CultureHelper.GetCustomString(m_eCulture, "GeneroM", this);
                }
            }
        }

        /// <summary>
        /// Applies the filter fields to the data source. It runs after Page_Load has already bound
        /// the grid for this request.
        /// </summary>
        protected void btnAplicarFiltro_Click(object sender, EventArgs e)
        {
            String strUsrId;
            String strUsrFirstName;
            String strUsrLastName;
            String strUsrEMail;
            String strUsrGenero;
     
            // Captura el nuevo valor de los parámetros de Filtro
            strUsrId = this.txtUsrId.Text.Trim();
            strUsrFirstName = this.txtUsrFirstName.Text.Trim();
            strUsrLastName = this.txtUsrLastName.Text.Trim();
            strUsrEMail = this.txtUsrEMail.Text.Trim();
            strUsrGenero = this.cboUsrGenero.SelectedValue.Trim();

            // Verifica que se haya proporcionado al menos un criterio de búsqueda distinto de 'todos'
            if (strUsrId != String.Empty ||
                strUsrFirstName != String.Empty ||
                strUsrLastName != String.Empty ||
                strUsrEMail != String.Empty ||
                strUsrGenero.ToUpper() != "ALL")
            {
                // Both profile branches clear SelectParameters and add the same five filter
                // values. The non-SUPERADMIN branch also adds pUsrIdLogin for
                // UsrGetAllByWhereByUser.
                if (strProfIdDefault == "SUPERADMIN")
                {
                    objDataSourceUsers.TypeName = "Jalrevik.UsrInterface.Engine";
                    objDataSourceUsers.SelectMethod = "UsrGetAllByWhere";
                    objDataSourceUsers.SelectParameters.Clear();
                    objDataSourceUsers.SelectParameters.Add("pUsrId", TypeCode.String, strUsrId);
                    objDataSourceUsers.SelectParameters.Add("pUsrFirstName", TypeCode.String, strUsrFirstName);
                    objDataSourceUsers.SelectParameters.Add("pUsrLastName", TypeCode.String, strUsrLastName);
                    objDataSourceUsers.SelectParameters.Add("pUsrEMail", TypeCode.String, strUsrEMail);

                    if (strUsrGenero.ToUpper() == "ALL")
                    {
                        // The all option is sent as an empty string, e.g. SelectedValue "all"
                        // becomes "".
                        strUsrGenero = String.Empty;
                        objDataSourceUsers.SelectParameters.Add("pUsrGenero", TypeCode.String, strUsrGenero);
                    }
                    else
                    {
                        objDataSourceUsers.SelectParameters.Add("pUsrGenero", TypeCode.String, strUsrGenero);
                    }
                }
                else
                {
                    objDataSourceUsers.TypeName = "Jalrevik.UsrInterface.Engine";
                    objDataSourceUsers.SelectMethod = "UsrGetAllByWhereByUser";

                    objDataSourceUsers.SelectParameters.Clear();
                    objDataSourceUsers.SelectParameters.Add("pUsrId", TypeCode.String, strUsrId);
                    objDataSourceUsers.SelectParameters.Add("pUsrFirstName", TypeCode.String, strUsrFirstName);
                    objDataSourceUsers.SelectParameters.Add("pUsrLastName", TypeCode.String, strUsrLastName);
                    objDataSourceUsers.SelectParameters.Add("pUsrEMail", TypeCode.String, strUsrEMail);

                    if (strUsrGenero.ToUpper() == "ALL")
                    {
                        strUsrGenero = String.Empty;
                        objDataSourceUsers.SelectParameters.Add("pUsrGenero", TypeCode.String, strUsrGenero);
                    }
                    else
                    {
                        objDataSourceUsers.SelectParameters.Add("pUsrGenero", TypeCode.String, strUsrGenero);
                    }

                    objDataSourceUsers.SelectParameters.Add("pUsrIdLogin", TypeCode.String, strUsrIdLogin);
                }

                // Makes later Page_Load runs pick the ByWhere select methods instead of the
                // unfiltered ones.
                this.ViewState["Filter"] = true;
                this.ViewState["DisplayFilter"] = "";
            }
            else
            {
                // Si solicitó 'todos' se comporta como si se hubiera solicitado un refresh
                this.btnRefrescar_Click(null, null);
            }
        }

        /// <summary>
        /// Restores the unfiltered select method for the current profile. It also returns to page
        /// 0, empties the filter boxes and selects the first gender item. This handler is also run
        /// by btnAplicarFiltro when every filter is blank.
        /// </summary>
        protected void btnRefrescar_Click(object sender, EventArgs e)
        {
            if (strProfIdDefault == "SUPERADMIN")
            {
                objDataSourceUsers.TypeName = "Jalrevik.UsrInterface.Engine";
                objDataSourceUsers.SelectParameters.Clear();
                objDataSourceUsers.SelectMethod = "UsrGetAll";
            }
            else
            {
                objDataSourceUsers.TypeName = "Jalrevik.UsrInterface.Engine";
                objDataSourceUsers.SelectParameters.Clear();
                objDataSourceUsers.SelectMethod = "UsrGetAllByUser";
                objDataSourceUsers.SelectParameters.Add("pUsrId", TypeCode.String, strUsrIdLogin);
            }
            
            // Without this reset, a page number from the earlier result could point past the end
            // of the new one.
            gridUsers.PageIndex = 0;

            this.txtUsrId.Text = string.Empty;
            this.txtUsrFirstName.Text = string.Empty;
            this.txtUsrLastName.Text = string.Empty;
            this.txtUsrEMail.Text = string.Empty;
            this.cboUsrGenero.SelectedIndex = 0;

            this.ViewState["Filter"] = false;
            this.ViewState["DisplayFilter"] = "none";
        }

        /// <summary>
        /// Selected handler for the data source. When a select returns a value, its row count is
        /// stored as a string in ViewState RowsCount for the pager row. A null return leaves the
        /// previous count in place.
        /// </summary>
        public void UsersSelected(object source, ObjectDataSourceStatusEventArgs e)
        {
            if (e.ReturnValue != null)
            {
                // The cast requires every select method used by the grid to return a DataTable.
                DataTable tmpDataTable = (System.Data.DataTable)e.ReturnValue;
                ViewState["RowsCount"] = tmpDataTable.Rows.Count.ToString();
            }
        }
        #endregion        
    }
}
