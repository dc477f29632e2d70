/*
 * Creates an operational unit from an id, a description and organizations ticked in a grid. On
 * every request, Page_Init sets the language from the session and translates the page and the grid
 * headers. Page_Load then reads the logged-in user and profile from the query string and points
 * the grid at one of two object data sources, chosen by whether the profile is SUPERADMIN. It
 * rebinds the grid and attaches client script to the buttons, while the row handlers add sort
 * arrows and organization icons. On OK, the id is validated, the checked rows are collected, the
 * unit and its organizations are inserted in one transaction, an audit entry is written and the
 * browser goes back to the list page.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using System.Web;
using System.Web.UI.WebControls;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.Common.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;




namespace Jalrevik.UsrManager.FrontEnd
{
    /// <summary>
    /// The user and profile fields are set in Page_Load on each request, so handlers that run after
    /// it in the same request can read them.
    /// </summary>
    public class OperationalUnits_OperationalUnit_AddUo : ObneDex
    {
        #region Variables

        //Variable que permite retornar el Id del usuario q ingresó al sistema
        string strUsrIdLogin;
        //Variable que guarda el Id del Profile por Default del Usuario q ingresó
        string strProfIdDefault;
        //Lenguaje elegido
        private Cultures m_eCulture;
        #endregion

        #region Controles

        protected HtmlGenericControl spanUo;
        protected Panel pnlFilter;
        protected HtmlGenericControl spanAddUo;
        protected HtmlGenericControl spanUoId;
        protected TextBox txtUoId;
        protected HtmlGenericControl spanDescription;
        protected TextBox txtUoDescription;
        protected Button btnOk;
        protected Button btnCancel;
        protected HtmlGenericControl spanAsigOrgs;
        protected Button btnUnCheckAllOrgs;
        protected Button btnCheckAllOrgs;
        protected Button btnReverseOrgs;
        protected GridView gridOrganizaciones;
        protected HtmlGenericControl divPaging;
        protected HtmlGenericControl spanInformation;
        protected HtmlGenericControl spanPageOnetoOne;
        protected HtmlGenericControl spanCount;
        protected HtmlGenericControl spanOrgsPaging;
        protected ObjectDataSource objDataSourceOrg;
        protected ObjectDataSource objDataSourceOrgByUser;
        protected Button btnOk2;
        protected Button btnCancel2;
        #endregion

        /// <summary>
        /// PAGE_INIT. Al cargar el idioma
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Init(object sender, EventArgs e)
        {
            // Any session value other than exactly "Spanish", including a missing value or
            // "spanish" in lower case, falls to English.
            if (Session["Lng"] != null)
            {
                if (Session["Lng"].ToString() == "Spanish")
                    m_eCulture = Cultures.Spanish;
                else
                    m_eCulture = Cultures.English;
            }
            else
            {
                m_eCulture = Cultures.English;
            }
            //Traducción de la página
            CultureHelper.TranslatePage(m_eCulture, this);

            //Traducción de los títulos
            gridOrganizaciones.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gdvOrgId", this);
            // These indexes follow the grid's column order: 0 is the organization id, 1 the
            // description and 2 the assign checkbox. Reordering the columns in markup means
            // changing these indexes, and also the cell index read in RowDataBound and
            // btnOk_Click.
            gridOrganizaciones.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gdvDescription", this);
            gridOrganizaciones.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gdvAssign", this);
        }

        /// <summary>
        /// PAGE_LOAD
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //Obtenemos los parametros
            QueryStringHelper oQueryStringHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);
            //Obtener el usuario q ingresó al sistema
            strUsrIdLogin = oQueryStringHelper.GetParam("UId");

            //Obtener el profile por default del usuario q ingresó
            strProfIdDefault = oQueryStringHelper.GetParam("PId").ToUpper();

            //Obtenemos la cantidad d registros que devuelve la consulta
            if (strProfIdDefault == "SUPERADMIN")
            {
                // The profile was upper-cased above, so "superadmin" in any case takes this
                // branch, which counts all organizations and binds the unfiltered source. The
                // count is kept in ViewState as a string.
                Jalrevik.OrgInterface.Engine obOrg = new Jalrevik.OrgInterface.Engine();
                this.ViewState["RowsCount"] = obOrg.OrgGetAllCount().ToString();
                //Linkear al objectdatasource correspondiente q lista todas las organizaciones
                gridOrganizaciones.DataSourceID = objDataSourceOrg.ID;
            }
            else
            {
                Jalrevik.OrgInterface.Engine obOrg = new Jalrevik.OrgInterface.Engine();
                this.ViewState["RowsCount"] = obOrg.OrgGetAllCountByUser(strUsrIdLogin).ToString();
                //Linkear al objectdatasource correspondiente q lista las organizaciones del usuario ingresado
                objDataSourceOrgByUser.SelectParameters.Clear();
                // Clearing first leaves exactly one select parameter, pUsrId, set to the logged-in
                // user's id, so the grid lists only that user's organizations.
                objDataSourceOrgByUser.SelectParameters.Add("pUsrId", System.TypeCode.String, strUsrIdLogin);
                gridOrganizaciones.DataSourceID = objDataSourceOrgByUser.ID;
            }

            //Bindear la grilla
            gridOrganizaciones.DataBind();

            //Registro de Java Scripts
            btnUnCheckAllOrgs.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('UNCHECKALL', 'Organization')");
            // Each onclick returns the result of ChangeStatusCheckBox, so whether the button posts
            // back depends on what that script returns; the checkbox changes happen in the
            // browser.
            btnCheckAllOrgs.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('CHECKALL', 'Organization')");
            btnReverseOrgs.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('REVERSE', 'Organization')");
            
            //Foco en el UoId
            txtUoId.Focus();

            //OnClientClick del botón OK
            btnOk.OnClientClick = "javascript:return ValidateEmptyUoId('" + txtUoId.ClientID + "', '" +
                CultureHelper.GetCustomString(m_eCulture, "altUoIdEmpty", this) + "', '" +
                Jalrevik.UsrManager.FrontEnd.Properties.Recursos.altInvalidId + "')";
            // Both OK buttons run the same client check. It receives the id box's client id, the
            // localized empty-id message and the invalid-id resource text. The server repeats its
            // own check in btnOk_Click.
            btnOk2.OnClientClick = btnOk.OnClientClick;

            //OnClientClick del botón CANCEL
            btnCancel.OnClientClick = "javascript:window.location='../OperationalUnits.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false";
            // Cancel navigates back to OperationalUnits.aspx with the current query string,
            // encoded for a JavaScript string literal, and returns false so no postback occurs.
            // Both Cancel buttons behave the same.
            btnCancel2.OnClientClick = btnCancel.OnClientClick;

        }

        /// <summary>
        /// Adds a direction arrow to the header cell whose sort link matches the grid's current
        /// SortExpression. For example, sorting by a column whose CommandArgument is "OrgId"
        /// ascending gives that header a space followed by SortAsc.gif.
        /// </summary>
        protected void gridOrg_RowCreated(object sender, GridViewRowEventArgs e)
        {
            if (e.Row != null)
            {
                if (e.Row.RowType == DataControlRowType.Header)
                {
                    foreach (TableCell oCell in e.Row.Cells)
                    {
                        if (oCell.HasControls())
                        {
                            // Only sortable columns have a LinkButton as the first header control;
                            // other cells yield null here and get no arrow.
                            LinkButton oLinkButton = oCell.Controls[0] as LinkButton;
                            if (oLinkButton != null && gridOrganizaciones.SortExpression == oLinkButton.CommandArgument)
                            {
                                Image oImage = new Image();
                                oImage.ImageAlign = ImageAlign.AbsMiddle;
                                if (gridOrganizaciones.SortDirection == SortDirection.Ascending)
                                    oImage.ImageUrl = "~/Images/SortAsc.gif";
                                else
                                    oImage.ImageUrl = "~/Images/SortDes.gif";
                                // The literal space keeps the arrow apart from the header link
                                // text.
                                oCell.Controls.Add(new LiteralControl(" "));
                                oCell.Controls.Add(oImage);
                                oImage = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ROW_DATABOUND de la grilla de organizaciones para poner la imágen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gridOrganizaciones_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row != null)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    Image oImg;
                    // The id text is read before any control is added, because a cell that has
                    // child controls renders those children instead of its Text. The id is
                    // therefore put back as a literal after the icon.
                    string orgId = e.Row.Cells[0].Text.Trim();

                    //Poner la imágen
                    oImg = new Image();
                    oImg.ImageUrl = "~/Images/Organization16.gif";
                    oImg.ImageAlign = ImageAlign.AbsMiddle;

                    e.Row.Cells[0].Controls.Add(oImg);
                    e.Row.Cells[0].Controls.Add(new LiteralControl(" " + orgId));
                }
            }
        }

        /// <summary>
        /// BTNCANCEL_CLICK no se usa
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// BTNOK_CLICK. Insert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOk_Click(object sender, EventArgs e)
        {
            Jalrevik.UoOrganizations.Engine objUoOrganizations;
            Jalrevik.UoInterface.Engine objUo;
            string strUoId;
            string strUoDescription;
            List<string> lOrgs = new List<string>();
            string orgId;
            HtmlInputCheckBox htmlChk;

            //Obtener strings parámetros
            strUoId = txtUoId.Text.Trim();
            // The trimmed id must be non-empty letters and digits only. For example, "UO01"
            // passes, while "UO-01" or "UO 01" throws before anything is written.
            if (string.IsNullOrEmpty(strUoId) || !Regex.IsMatch(strUoId, "^[a-zA-Z0-9]+$"))
                throw new Exception("UoId inválido. AddUo.");
            
            strUoDescription = txtUoDescription.Text.Trim();

            //Recorrer orgs seleccionadas y almacenarlas en el listado
            foreach (GridViewRow oRow in gridOrganizaciones.Rows)
            {
                //Obtener la fila
                if (oRow != null && oRow.RowType == DataControlRowType.DataRow)
                {
                    //Obtener la chk
                    htmlChk = oRow.FindControl("chkSelOrg") as HtmlInputCheckBox;
                    if (htmlChk != null && htmlChk.Checked)
                    {
                        // The organization id is taken from the first column's cell text, the same
                        // column that RowDataBound decorates.
                        orgId = oRow.Cells[0].Text.Trim();
                        // If no row is checked, the list stays empty and the method throws before
                        // any insert, so a unit added here has at least one organization.
                        lOrgs.Add(orgId);
                    }
                }
            }

            //Validar que haya al menos una org
            if (lOrgs.Count == 0)
                throw new Exception("Sin organizaciones asignadas. AddUo.");

            //Instanciar objetos
            objUo = new Jalrevik.UoInterface.Engine();
            objUoOrganizations = new Jalrevik.UoOrganizations.Engine();

            // The unit insert and the organization links share one ambient transaction. If
            // OrgsAddToUo throws, Complete is never reached and the unit insert is rolled back as
            // well, provided the engines' connections enlist in the scope.
            using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
            {
                //Insertar UO
                objUo.UoAdd(strUoId, strUoDescription);

                //Agregar orgs
                if (lOrgs.Count > 0)
                    objUoOrganizations.OrgsAddToUo(strUoId, lOrgs.ToArray(), new string[0]);
                // Complete only marks the scope for commit; the commit happens when the using
                // block disposes the scope.
                ts.Complete();
            }
            
            // The audit entry is written after the transaction has closed, so a failure here does
            // not undo the new unit. The user id is read again from the query string rather than
            // from the field.
            var oQueryStringHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);
            new Jalrevik.AuditInterface.Engine().AddUsrAudit(oQueryStringHelper.GetParam("UId"), 7, 3,
                1, null, null, null);

            //Retornar a la página principal
            Response.Redirect("../OperationalUnits.aspx?" + Request["QUERY_STRING"]);
            objUo = null;
            objUoOrganizations = null;
        }
    }
}
