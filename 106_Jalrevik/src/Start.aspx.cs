/*
 * Lets a profile with the right permission manage which users act as delegates for one target
 * user. The page shows two paged, filterable grids: users who are not yet delegates, and the
 * current delegates. Page_Init checks access and translates the labels. On the first request,
 * Page_Load stores the target user in ViewState, and both grid loaders and btnOk_Click only act
 * when that entry is present. btnOk_Click turns the checkbox states on the visible rows of both
 * grids into lists of IDs to add and remove, saves them, writes an audit entry and rebinds both
 * grids.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jalrevik.UsrInterface;
using Jalrevik.OrgInterface;
using Jalrevik.ProfInterface;
using Jalrevik.ProfRights;
using Jalrevik.UoInterface;
using Jalrevik.ToolsInterface;
using Jalrevik.SrvWndInterface;
using System.Collections.Generic;
using Jalrevik.AuditInterface;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.LogManager;

public partial class Users_User_Delegates_Start : Jalrevik.Common.WebControls.ObneDex
{
    /// <summary>
    /// Chosen in Page_Init from Session["Lng"]: exactly "Spanish" gives Spanish, and any other
    /// value or a missing entry gives English. It is only read during Page_Init, to translate the
    /// page.
    /// </summary>
    private Cultures m_eCulture;

    #region Event Methods

    protected void Page_Init(object sender, EventArgs e)
    {
        QueryStringHelper oQSHlp = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);

        // Se comprueba que el usuario firmado ha entrado a la Aplicación con un perfil con los permisos correctos
        // para acceder a esta página
        Jalrevik.ProfRights.Engine oPrfRights = new Jalrevik.ProfRights.Engine();
       
        // Access is refused when the profile's right for this page comes back as "0", null or
        // empty. Both calls use the same profile ID from the query string.
        if (oPrfRights.USR_RGT_RgtGetAccessByPrf(oQSHlp.GetParam("PId"), "USRSEC", "UsrDelegates") == "0" ||
            string.IsNullOrEmpty(oPrfRights.USR_RGT_RgtGetAccessByPrf(oQSHlp.GetParam("PId"), "USRSEC", "UsrDelegates")))
        {
            // Passing true ends the response here, so none of the translation code below runs for
            // a denied user. The original query string is forwarded to the access-denied page.
            this.Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + this.Request["QUERY_STRING"], true);
        }

        oPrfRights = null;


        if (this.Session["Lng"] != null)
        {
            if (this.Session["Lng"].ToString() == "Spanish")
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

        CultureHelper.TranslatePage(m_eCulture, this);

        // These column indexes must match the grid markup: 0 last name, 1 first name, 2 user ID, 3
        // gender, 4 e-mail, 5 action. btnOk_Click also reads the user ID from index 2.
        gridNoDelegates.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UsrLastName",this);
        gridNoDelegates.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UsrFirstName",this);
        gridNoDelegates.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UsrId", this);
        gridNoDelegates.Columns[3].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UsrGenero", this);
        gridNoDelegates.Columns[4].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UsrMail", this);
        gridNoDelegates.Columns[5].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UsrAction", this);

        // Item 0 of each gender combo is the "all" option. The loaders treat a selected value of
        // "ALL" (compared case-insensitively) as no gender filter.
        cboUsrGenero.Items[0].Text = CultureHelper.GetCustomString(m_eCulture, "GeneroAll", this);
        cboUsrGenero.Items[1].Text = CultureHelper.GetCustomString(m_eCulture, "GeneroF", this);
        cboUsrGenero.Items[2].Text = CultureHelper.GetCustomString(m_eCulture, "GeneroM", this);

        gridDelegates.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UsrLastName", this);
        gridDelegates.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UsrFirstName", this);
        gridDelegates.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UsrId", this);
        gridDelegates.Columns[3].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UsrGenero", this);
        gridDelegates.Columns[4].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UsrMail", this);
        gridDelegates.Columns[5].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UsrAction", this);

        cboDelegGenero.Items[0].Text = CultureHelper.GetCustomString(m_eCulture, "GeneroAll", this);
        cboDelegGenero.Items[1].Text = CultureHelper.GetCustomString(m_eCulture, "GeneroF", this);
        cboDelegGenero.Items[2].Text = CultureHelper.GetCustomString(m_eCulture, "GeneroM", this);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Both cancel buttons set parent.validNavigation and send the parent window to Users.aspx
        // with the current query string. JavaScriptStringEncode escapes that string so it stays
        // inside the quoted script literal.
        btnCancel1.OnClientClick = "javascript:parent.validNavigation=true;window.parent.location='../../Users.aspx?" + HttpUtility.JavaScriptStringEncode(this.Request["QUERY_STRING"]) + "'";
        btnCancel2.OnClientClick = "javascript:parent.validNavigation=true;window.parent.location='../../Users.aspx?" + HttpUtility.JavaScriptStringEncode(this.Request["QUERY_STRING"]) + "'";

        Jalrevik.UsrSettings.Tools oTools = new Jalrevik.UsrSettings.Tools();

        // The page size is set on every request, before any binding. int.Parse throws if the site
        // setting is missing or not a whole number.
        gridDelegates.PageSize = int.Parse(oTools.UsrTabsGetWebSiteValue("UsrMngGridItemsCount"));
        gridNoDelegates.PageSize = int.Parse(oTools.UsrTabsGetWebSiteValue("UsrMngGridItemsCount"));

        if (!this.IsPostBack)
        {
            // The target user's ID comes from the query string helper, which is built with the
            // request's GUID value.
            string sUsrID = (new QueryStringHelper(this.Request.QueryString, this.Request["GUID"])).GetParam("UsrId");

            if (!string.IsNullOrEmpty(sUsrID))
            {
                Jalrevik.UsrInterface.Engine oUsrRights = new Jalrevik.UsrInterface.Engine();
                // Keeping the user in ViewState lets postbacks reuse it without reading the query
                // string again. If UsrId is empty, nothing is stored, so both grids stay unbound
                // and btnOk_Click saves nothing.
                this.ViewState["__EntitiesUser"] = oUsrRights.UsrGetOneUser(sUsrID);
            }

            // Grids are bound only on the first request. After that they rebuild from their own
            // state unless a filter, refresh or OK button rebinds them.
            LoadGridNoDelegates();

            LoadGridDelegates();
        }
    }

    /// <summary>
    /// Runs for each data row whenever rows are created, on first binding and when rows are rebuilt
    /// on postback. It replaces any "name" entry in the checkbox's attribute collection with one
    /// shared value for every row.
    /// </summary>
    protected void gridNoDelegates_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (null != e.Row && DataControlRowType.DataRow == e.Row.RowType)
        {
            CheckBox chkSel = e.Row.FindControl("chkSelNoDelegate") as CheckBox;
            if (null != chkSel)
            {
                chkSel.Attributes.Remove("name");
                chkSel.Attributes.Add("name", "chkSelNoDelegate");
            }
        }
    }


    protected void gridDelegates_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (null != e.Row && DataControlRowType.DataRow == e.Row.RowType)
        {
            CheckBox chkSel = e.Row.FindControl("chkSelDelegate") as CheckBox;
            if (null != chkSel)
            {
                chkSel.Attributes.Remove("name");
                chkSel.Attributes.Add("name", "chkSelDelegate");
            }
        }
    }

    /// <summary>
    /// Runs after each bind. It puts an icon in front of the first column's text and replaces the
    /// gender code: "F" becomes "Female", and any other value, including an empty one, becomes
    /// "Male".
    /// </summary>
    protected void gridNoDelegates_DataBound(object sender, EventArgs e)
    {
        for (int i = 0; i < gridNoDelegates.Rows.Count; i++)
        {
            Image imgUser = new Image();
            imgUser.ImageUrl = "~/Images/User16.gif";
            imgUser.ImageAlign = ImageAlign.AbsMiddle;

            string sUsrId = string.Empty;
            sUsrId = gridNoDelegates.Rows[i].Cells[0].Text.Trim();

            // The cell's Text is read first and re-added as a literal after the image. Once a
            // table cell has child controls it renders those instead of its Text.
            gridNoDelegates.Rows[i].Cells[0].Controls.Add(imgUser);
            gridNoDelegates.Rows[i].Cells[0].Controls.Add(new LiteralControl(" " + sUsrId));

            if (gridNoDelegates.Rows[i].Cells[3].Text == "F")
            {
                gridNoDelegates.Rows[i].Cells[3].Text = "Female";
            }
            else
            {
                gridNoDelegates.Rows[i].Cells[3].Text = "Male";
            }
        }
    }

    /// <summary>
    /// Does the same as gridNoDelegates_DataBound, and also ticks every delegate checkbox.
    /// </summary>
    protected void gridDelegates_DataBound(object sender, EventArgs e)
    {
        for (int i = 0; i < gridDelegates.Rows.Count; i++)
        {
            Image imgUser = new Image();
            imgUser.ImageUrl = "~/Images/User16.gif";
            imgUser.ImageAlign = ImageAlign.AbsMiddle;

            string sUsrId = string.Empty;
            sUsrId = gridDelegates.Rows[i].Cells[0].Text.Trim();

            gridDelegates.Rows[i].Cells[0].Controls.Add(imgUser);
            gridDelegates.Rows[i].Cells[0].Controls.Add(new LiteralControl(" " + sUsrId));

            if (gridDelegates.Rows[i].Cells[3].Text == "F")
            {
                gridDelegates.Rows[i].Cells[3].Text = "Female";
            }
            else
            {
                gridDelegates.Rows[i].Cells[3].Text = "Male";
            }

            // Current delegates start ticked, so a delegate is removed only when the user unticks
            // them. Any rebind, such as a filter or the reload after saving, ticks them all again.
            CheckBox chkRejSel = gridDelegates.Rows[i].FindControl("chkSelDelegate") as CheckBox;

            if(null != chkRejSel)
            {
                chkRejSel.Checked = true;
            }
        }
    }

    /// <summary>
    /// Rebinds with the current filter fields while keeping the current page index.
    /// </summary>
    protected void btnAplicarFiltro_Click(object sender, EventArgs e)
    {
        LoadGridNoDelegates();
    }

    /// <summary>
    /// Clears the filter fields and returns to the first page, so LoadGridNoDelegates falls back to
    /// the unfiltered select method.
    /// </summary>
    protected void btnRefrescar_Click(object sender, EventArgs e)
    {
        gridNoDelegates.PageIndex = 0;

        txtUsrId.Text = string.Empty;
        txtUsrFirstName.Text = string.Empty;
        txtUsrLastName.Text = string.Empty;
        txtUsrEMail.Text = string.Empty;
        cboUsrGenero.SelectedIndex = 0;

        LoadGridNoDelegates();
    }

    protected void btnAplicarFiltroDeleg_Click(object sender, EventArgs e)
    {
        LoadGridDelegates();
    }

    protected void btnRefrescarDeleg_Click(object sender, EventArgs e)
    {
        gridDelegates.PageIndex = 0;

        txtDelegUsrId.Text = string.Empty;
        txtDelegFirstName.Text = string.Empty;
        txtDelegLastName.Text = string.Empty;
        txtDelegMail.Text = string.Empty;
        cboDelegGenero.SelectedIndex = 0;

        LoadGridDelegates();
    }

    #endregion

    #region Public & Private Methods

    /// <summary>
    /// Sets up the ObjectDataSource to call a method on Jalrevik.UsrInterface.Engine for the target
    /// user, taken as the first entry of the stored Users collection. If any text filter is
    /// non-blank or the gender is not "ALL", it uses UsrGetNoDelegatesByWhere with six parameters;
    /// otherwise it uses UsrGetNoDelegates with pUsrId only. For example, last name "Ru" with
    /// gender "ALL" sends an empty ID filter, "Ru", an empty first name, an empty gender and an
    /// empty e-mail.
    /// </summary>
    private void LoadGridNoDelegates()
    {
        if (null != this.ViewState["__EntitiesUser"])
        {
            JALREVIK.BPMSuite.Common.Entities.UserManagerUser.Users oUsers = (JALREVIK.BPMSuite.Common.Entities.UserManagerUser.Users)this.ViewState["__EntitiesUser"];

            oDSNoDelegates.TypeName = "Jalrevik.UsrInterface.Engine";
            // Parameters are cleared first, so repeated loads within one request do not add
            // duplicate parameters. The parameter names must match the Engine method's parameter
            // names, because the ObjectDataSource picks the method by name and parameters.
            oDSNoDelegates.SelectParameters.Clear();

            if (txtUsrId.Text.Trim() != string.Empty || txtUsrFirstName.Text.Trim() != string.Empty ||
                txtUsrLastName.Text.Trim() != string.Empty || txtUsrEMail.Text.Trim() != string.Empty ||
                cboUsrGenero.SelectedValue.ToUpper().Trim() != "ALL")
            {
                oDSNoDelegates.SelectMethod = "UsrGetNoDelegatesByWhere";
                oDSNoDelegates.SelectParameters.Add("pUsrId", TypeCode.String, oUsers[0].UsrId);
                oDSNoDelegates.SelectParameters.Add("pUsrIdFilter", TypeCode.String, txtUsrId.Text.Trim());
                oDSNoDelegates.SelectParameters.Add("pUsrLastNameFilter", TypeCode.String, txtUsrLastName.Text.Trim());
                oDSNoDelegates.SelectParameters.Add("pUsrFirstNameFilter", TypeCode.String, txtUsrFirstName.Text.Trim());
                                
                // This branch can be reached through a text filter while the gender is still
                // "ALL". In that case an empty string is sent, which is treated as no gender
                // filter.
                if (cboUsrGenero.SelectedValue.ToUpper().Trim() == "ALL")
                {
                    oDSNoDelegates.SelectParameters.Add("pUsrGenderFilter", TypeCode.String, string.Empty);
                }
                else
                {
                    oDSNoDelegates.SelectParameters.Add("pUsrGenderFilter", TypeCode.String, cboUsrGenero.SelectedValue.ToUpper().Trim());
                }

                oDSNoDelegates.SelectParameters.Add("pUsrEMailFilter", TypeCode.String, txtUsrEMail.Text.Trim());
            }
            else
            {
                oDSNoDelegates.SelectMethod = "UsrGetNoDelegates";
                oDSNoDelegates.SelectParameters.Add("pUsrId", TypeCode.String, oUsers[0].UsrId);
            }

            // DataBind runs the configured select method and then raises
            // gridNoDelegates_DataBound.
            gridNoDelegates.DataBind();
        }
    }

    /// <summary>
    /// Mirrors LoadGridNoDelegates for the delegates grid, using its own filter fields and the
    /// UsrGetDelegatesByWhere or UsrGetDelegates select method.
    /// </summary>
    private void LoadGridDelegates()
    {
        if (null != this.ViewState["__EntitiesUser"])
        {
            JALREVIK.BPMSuite.Common.Entities.UserManagerUser.Users oUsers = (JALREVIK.BPMSuite.Common.Entities.UserManagerUser.Users)this.ViewState["__EntitiesUser"];

            oDSDelegates.TypeName = "Jalrevik.UsrInterface.Engine";
            oDSDelegates.SelectParameters.Clear();

            if (txtDelegUsrId.Text.Trim() != string.Empty || txtDelegFirstName.Text.Trim() != string.Empty ||
                txtDelegLastName.Text.Trim() != string.Empty || txtDelegMail.Text.Trim() != string.Empty ||
                cboDelegGenero.SelectedValue.ToUpper().Trim() != "ALL")
            {
                oDSDelegates.SelectMethod = "UsrGetDelegatesByWhere";
                oDSDelegates.SelectParameters.Add("pUsrId", TypeCode.String, oUsers[0].UsrId);
                oDSDelegates.SelectParameters.Add("pUsrIdFilter", TypeCode.String, txtDelegUsrId.Text.Trim());
                oDSDelegates.SelectParameters.Add("pUsrLastNameFilter", TypeCode.String, txtDelegLastName.Text.Trim());
                oDSDelegates.SelectParameters.Add("pUsrFirstNameFilter", TypeCode.String, txtDelegFirstName.Text.Trim());
                                    
                if(cboDelegGenero.SelectedValue.ToUpper().Trim() == "ALL")
                {
                    oDSDelegates.SelectParameters.Add("pUsrGenderFilter", TypeCode.String, string.Empty);
                }
                else
                {
                    oDSDelegates.SelectParameters.Add("pUsrGenderFilter", TypeCode.String, cboDelegGenero.SelectedValue.ToUpper().Trim());
                }

                oDSDelegates.SelectParameters.Add("pUsrEMailFilter", TypeCode.String, txtDelegMail.Text.Trim());
            }
            else
            {
                oDSDelegates.SelectMethod = "UsrGetDelegates";
                oDSDelegates.SelectParameters.Add("pUsrId", TypeCode.String, oUsers[0].UsrId);
            }

            gridDelegates.DataBind();
        }
    }

    /// <summary>
    /// Only rows on the grids' current pages are inspected, because GridView.Rows holds just the
    /// displayed page. A user on another page is neither added nor removed. Each ID is taken from
    /// column 2, HTML-decoded because bound cell text is encoded, and then trimmed.
    /// </summary>
    protected void btnOk_Click(object sender, EventArgs e)
    {
        Jalrevik.UsrInterface.Engine oUsrRights = new Jalrevik.UsrInterface.Engine();

        if (null != this.ViewState["__EntitiesUser"])
        {
            JALREVIK.BPMSuite.Common.Entities.UserManagerUser.Users oUsr = (JALREVIK.BPMSuite.Common.Entities.UserManagerUser.Users)this.ViewState["__EntitiesUser"];

            QueryStringHelper oQSHlp = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);

            List<string> aDelIds, aAddIds;
            CheckBox chkSel;

            aDelIds = new List<string>();
            aAddIds = new List<string>();

            // Navigation through each row of the grid object for new delgates (No delegates)
            foreach (GridViewRow oRow in this.gridNoDelegates.Rows)
            {
                if (null != oRow && DataControlRowType.DataRow == oRow.RowType)
                {
                    chkSel = oRow.FindControl("chkSelNoDelegate") as CheckBox;

                    if (null != chkSel)
                    {
                        if (chkSel.Checked)
                        {
                            // adding the delgate to the collection
                            aAddIds.Add(this.Server.HtmlDecode(oRow.Cells[2].Text).Trim());
                        }
                        else
                        {
                            // An unticked row in the non-delegate grid also goes into the removal
                            // list, not only unticked current delegates.
                            aDelIds.Add(this.Server.HtmlDecode(oRow.Cells[2].Text).Trim());
                        }
                    }
                }
            }

            // nevegation through each row of the grid object for delegates
            foreach (GridViewRow oRow in this.gridDelegates.Rows)
            {
                if (null != oRow && DataControlRowType.DataRow == oRow.RowType)
                {
                    chkSel = oRow.FindControl("chkSelDelegate") as CheckBox;

                    if (chkSel.Checked)  
                    {
                        // adding the delgate to the collection
                        aAddIds.Add(this.Server.HtmlDecode(oRow.Cells[2].Text).Trim());
                    }
                    else
                    {
                        aDelIds.Add(this.Server.HtmlDecode(oRow.Cells[2].Text).Trim());
                    }
                }
            }

            // Both arrays are sent in a single call together with the stored user object. Users on
            // the non-delegate page and the delegate page each appear in exactly one of the two
            // lists.
            oUsrRights.UsrSetDelegates(oUsr, aAddIds.ToArray(), aDelIds.ToArray());

            // Audit
            new Jalrevik.AuditInterface.Engine().AddUsrAudit(oQSHlp.GetParam("UId"),
                                                            7,
                                                            1,
                                                            10,
                                                            null, oUsr[0].UsrId, null);
        }
        
        // Both grids are rebound so they show the saved state and the delegate boxes are ticked
        // again. Without the stored user, both loaders do nothing.
        LoadGridNoDelegates();

        LoadGridDelegates();
    }

    #endregion
}
