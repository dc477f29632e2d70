/*
 * Lets a user move users, with their verticals and their org/Uo entries, between an unassigned and
 * an assigned grid for one profile, then saves both sides in one call. Page_Init checks page
 * access, picks the culture and caches localized header texts in fields that the nested grids'
 * RowCreated handlers read later. Page_Load reads the login user and PId from the query string and
 * the profile id from session. It binds both grids through FillUsrUnAssigned and FillUsrAssigned,
 * which reapply any filter flagged in view state. btnOk_Click walks the nested grids and splits
 * checked from unchecked entries into four collections for UsersAddToProfileVertical, then writes
 * an audit record and rebinds. The row handlers stamp matching group keys on header and row
 * checkboxes so the client-side check-all script can pair them.
 */
using System;
using Jalrevik.ProfUsers;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfile;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;
using System.Data;
using JALREVIK.BPMSuite.Utils.Culture;
using Jalrevik.AuditInterface;
using System.Drawing;
using Jalrevik.Common.WebControls;
using Jalrevik.ProfRights;


public partial class Profiles_Profile_AssignedProfUsers_VerticalAssignedProfUsers : ObneDex
{
    /// <summary>
    /// Id of the profile being edited, passed to every engine call. It is set from the session
    /// profile entity on first load and from Session["ProfId"] on every request.
    /// </summary>
    private string strProfId;
    /// <summary>
    /// Spanish only when Session["Lng"] is exactly "Spanish"; English in every other case,
    /// including a missing session value.
    /// </summary>
    private Cultures m_eCulture;
    /// <summary>
    /// The first six, and strVerticalNameText, are localized header texts that the nested grids'
    /// RowCreated handlers write into their header cells. strUsrIdLogin and strProfIdDefault come
    /// from the UId and PId query parameters on each load; strProfIdDefault is upper-cased so that
    /// it can be compared with "SUPERADMIN".
    /// </summary>
    private string strUoIdText, strUoDescriptionText, strAssignText, strOrgIdText, strOrgDescriptionText,
                   strUosText, strUsrIdLogin, strProfIdDefault, strVerticalNameText;

    protected void Page_Init(object sender, EventArgs e)
    {

        // The helper reads parameters from the query string together with the GUID request value;
        // PId is the profile of the logged-in user that is checked against the rights engine.
        QueryStringHelper queryHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        //Verificando el acceso a la página
        Jalrevik.ProfRights.Engine ObjRights = new Jalrevik.ProfRights.Engine();
        // The rights lookup is made twice with the same arguments. A result of "0", null or empty
        // counts as no access.
        if (ObjRights.USR_RGT_RgtGetAccessByPrf(queryHelper.GetParam("PId"), "USRSEC", "PrfUsers") == "0"
            || string.IsNullOrEmpty(ObjRights.USR_RGT_RgtGetAccessByPrf(queryHelper.GetParam("PId"), "USRSEC", "PrfUsers")))
        {
            // Passing true ends the response here, so the culture setup and the header translation
            // below never run for a denied user.
            Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);
        }
        ObjRights = null;
        //Se obtiene el lenguaje
        if (Session["Lng"] != null)
            if (Session["Lng"].ToString() == "Spanish")
                m_eCulture = Cultures.Spanish;
            else
                m_eCulture = Cultures.English;
        else
            m_eCulture = Cultures.English;

        // Column header texts are only set on the first request; the grid columns keep their
        // HeaderText across postbacks, so they do not need setting again.
        if (!IsPostBack)
        {
            //Se coloca el lenguaje
            CultureHelper.TranslatePage(m_eCulture, this);
            // The four columns of the unassigned grid are last name, first name, user id and the
            // nested verticals/organizations cell; btnOk_Click reads the user id from index 2 and
            // the nested grids from index 3, so this order must hold.
            gridUnAssignedUsr.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnLastName", this);
            gridUnAssignedUsr.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnFirstName", this);
            gridUnAssignedUsr.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnUsrId", this);
            gridUnAssignedUsr.Columns[3].HeaderText = CultureHelper.GetCustomString(m_eCulture, "gridColumnVerticalsOrganizations", this);
            // The assigned grid reuses the headers just computed, so both grids always show the
            // same labels in the same column order.
            gridAssignedUsr.Columns[0].HeaderText = gridUnAssignedUsr.Columns[0].HeaderText;
            gridAssignedUsr.Columns[1].HeaderText = gridUnAssignedUsr.Columns[1].HeaderText;
            gridAssignedUsr.Columns[2].HeaderText = gridUnAssignedUsr.Columns[2].HeaderText;
            gridAssignedUsr.Columns[3].HeaderText = gridUnAssignedUsr.Columns[3].HeaderText;
        }
        //Se toman los textos de los formularios que se estan usando
        strUoIdText = CultureHelper.GetCustomString(m_eCulture, "gridColumnUoId", this);
        // These texts are read on every request, postbacks included, because the nested grids
        // raise RowCreated again whenever they are rebuilt, and their handlers use these fields
        // for the header cells.
        strUoDescriptionText = CultureHelper.GetCustomString(m_eCulture, "gridColumnUoDescription", this);
        strAssignText = CultureHelper.GetCustomString(m_eCulture, "gridColumnAssign", this);
        strOrgIdText = CultureHelper.GetCustomString(m_eCulture, "gridColumnOrgId", this);
        strOrgDescriptionText = CultureHelper.GetCustomString(m_eCulture, "gridColumnOrgDescription", this);
        strUosText = CultureHelper.GetCustomString(m_eCulture, "gridColumnOperationalUnits", this);

        // Used as the header of the first column of both vertical child grids.
        strVerticalNameText = CultureHelper.GetCustomString(m_eCulture, "gridColumnName", this);
    }

    /// <summary>
    /// Runs after Page_Init, so m_eCulture and the cached header texts are ready when the grids
    /// bind here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //Registrando script
        string Script = @"var szPlus = """ + Page.ResolveUrl("~/Images/Plus.gif") + @""";
                var szMinus = """ + Page.ResolveUrl("~/Images/Minus.gif") + @""";
               ";
        // The key "Script" with the type string makes a second registration on the same page a
        // no-op.
        Page.ClientScript.RegisterClientScriptBlock(typeof(string), "Script", Script, true);
        Page.ClientScript.RegisterClientScriptInclude("ScriptInclude", Page.ResolveUrl("~/Includes/CollapsablePanels.js"));

        //Tomo los parámetros de GET.
        QueryStringHelper queryHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        // The login user id is used to restrict the lists for profiles other than SUPERADMIN.
        this.strUsrIdLogin = queryHelper.GetParam("UId");
        this.strProfIdDefault = queryHelper.GetParam("PId").ToUpper();
        queryHelper = null;
        // Only filled on the first request; on postbacks it stays null.
        Profiles entidadProfiles = null;
        if (!Page.IsPostBack)
        {
            entidadProfiles = new Profiles();
            // On first load the profile id comes from the first entity of the profile collection
            // kept in session, and is copied into Session["ProfId"] for later postbacks.
            if (Session["__EntitiesProf"] != null)
            {
                entidadProfiles = (Profiles)Session["__EntitiesProf"];
                Session["ProfId"] = entidadProfiles[0].ProfId;
                this.strProfId = entidadProfiles[0].ProfId;
            }
            // These fills run before the Session["ProfId"] read below. On first load, strProfId
            // therefore only has a value here when the session entity was present.
            FillUsrUnAssigned();
            FillUsrAssigned();
        }
        // Restores the profile id on every request, including postbacks, before the grid-triggered
        // rebind and before any button handler runs.
        if (Session["ProfId"] != null)
        {
            this.strProfId = Session["ProfId"].ToString();
        }

        // A GridView postback, such as a page change, needs both grids rebound in Page_Load. That
        // way the PageIndexChanging handlers, which run later, find a DataSource to bind. Worked
        // case: clicking page 3 posts __EVENTTARGET naming gridAssignedUsr, so FindControl returns
        // that GridView and both Fill methods run.
        System.Web.UI.Control postBackControl = GetPostBackControl();
        if (postBackControl != null && postBackControl.GetType() == typeof(System.Web.UI.WebControls.GridView))
        {
            FillUsrUnAssigned();
            FillUsrAssigned();
        }

        Jalrevik.UsrSettings.Tools objSettings = new Jalrevik.UsrSettings.Tools();
        // Both grids share one page size taken from the site setting UsrMngGridItemsCount;
        // int.Parse throws if that setting is not a whole number.
        gridUnAssignedUsr.PageSize = int.Parse(objSettings.UsrTabsGetWebSiteValue("UsrMngGridItemsCount"));
        gridAssignedUsr.PageSize = gridUnAssignedUsr.PageSize;
        //Add javascript
        btnUnCheckAllUsersUnAsg.Attributes.Add("onclick", "javascript:ChangeStatusCheckBoxComplex('UNCHECKALL', 'OperationalUnitUnAssigned', 'HeaderUnAssigned');return ChangeStatusCheckBoxComplex('UNCHECKALL', 'VerticalUnAssigned', 'aVerticalUnAssigned')");
        // Each check-all button runs the same client routine twice: first over the Uo checkboxes
        // and their header group, then over the vertical checkboxes. Only the second call's return
        // value decides whether the click continues.
        btnCheckAllUsersUnAsg.Attributes.Add("onclick", "javascript:ChangeStatusCheckBoxComplex('CHECKALL', 'OperationalUnitUnAssigned', 'HeaderUnAssigned');return ChangeStatusCheckBoxComplex('CHECKALL', 'VerticalUnAssigned', 'aVerticalUnAssigned')");
        btnReverseUsersUnAsg.Attributes.Add("onclick", "javascript:ChangeStatusCheckBoxComplex('REVERSE', 'OperationalUnitUnAssigned', 'HeaderUnAssigned');return ChangeStatusCheckBoxComplex('REVERSE', 'VerticalUnAssigned', 'aVerticalUnAssigned')");
        btnUnCheckAllUsersAsg.Attributes.Add("onclick", "javascript:ChangeStatusCheckBoxComplex('UNCHECKALL', 'OperationalUnitAssigned', 'HeaderAssigned');return ChangeStatusCheckBoxComplex('UNCHECKALL', 'VerticalAssigned', 'aVerticalAssigned')");
        btnCheckAllUsersAsg.Attributes.Add("onclick", "javascript:ChangeStatusCheckBoxComplex('CHECKALL', 'OperationalUnitAssigned', 'HeaderAssigned');return ChangeStatusCheckBoxComplex('CHECKALL', 'VerticalAssigned', 'aVerticalAssigned')");
        btnReverseUsersAsg.Attributes.Add("onclick", "javascript:ChangeStatusCheckBoxComplex('REVERSE', 'OperationalUnitAssigned', 'HeaderAssigned');return ChangeStatusCheckBoxComplex('REVERSE', 'VerticalAssigned', 'aVerticalAssigned')");
        // The client function's return value decides whether the OK postback goes ahead.
        btnOk1.Attributes.Add("onclick", "javascript:return validateDataBaseIsModificated();");
        // The second OK and Cancel buttons copy the first ones' handlers, so both button pairs
        // always behave the same.
        btnOk2.Attributes.Add("onclick", btnOk1.Attributes["onclick"]);
        // The query string is JavaScript-encoded before it goes inside the single-quoted literal.
        // The script sets parent.validNavigation, sends the parent window back to Profiles.aspx
        // with the same query, and returns false so no postback happens.
        btnCancel1.Attributes.Add("onclick", "javascript:parent.validNavigation=true;window.parent.location='../../Profiles.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false;");
        btnCancel2.Attributes.Add("onclick", btnCancel1.Attributes["onclick"]);

        // para desplegar el mensaje de error cuando no hayan unidades operativas asignadas o padres a los vertical y usuarios
        if (gridUnAssignedUsr.Rows.Count < 1 && gridAssignedUsr.Rows.Count < 1)
        {
            // Shown when both grids have no rows on the current page. The alert text is the
            // localized altOperationalUnitUnAssigned string followed by a period, placed in the
            // phCtl placeholder.
            HtmlGenericControl script = new HtmlGenericControl("script");
            script.Attributes.Add("language", "javascript");
            script.Attributes.Add("type", "text/javascript");
            script.InnerHtml = "alert('" + CultureHelper.GetCustomString(m_eCulture, "altOperationalUnitUnAssigned", this) + ".');";
            phCtl.Controls.Add(script);
            script = null;
        }
        entidadProfiles = null;
        postBackControl = null;

    }


    /// <summary>
    /// Binds the unassigned grid with the full list for the current profile. When a filter is
    /// active, it reruns the filter instead.
    /// </summary>
    protected void FillUsrUnAssigned()
    {
        // When a filter is active, paging and rebinding must keep it. The filter handler is called
        // with null arguments, and it reads the filter textboxes itself.
        if (this.ViewState["FilterUnAssigned"] != null && (bool)this.ViewState["FilterUnAssigned"])
        {
            btnAplicarFiltroUnAssigned_Click(null, null);  // Contengencia por paginación
            return;
        }

        Jalrevik.ProfUsers.Engine core = new Jalrevik.ProfUsers.Engine();
        UserCollection entity = null;

        // SUPERADMIN gets every unassigned user for the profile; any other profile gets only the
        // list tied to the login user.
        if (strProfIdDefault == "SUPERADMIN")
        {
            entity = core.UsrVerticalsUnAssignedGetAllByProf(strProfId);
        }
        else
        {
            entity = core.UsrVerticalsUnAssignedGetAllByProfByUser(strProfId, strUsrIdLogin);
        }

        // Stored as a display value and cleared to empty only by the filter handler. It marks that
        // no filter is applied.
        this.ViewState["DisplayFilterUnAssigned"] = "none";
        // The total row count, not the page count, is kept in view state for the pager row's
        // label; a null result would throw here.
        this.ViewState["UnAssignedRowsCount"] = entity.Count.ToString();
        gridUnAssignedUsr.DataSource = entity;
        gridUnAssignedUsr.DataBind();
        core = null;
        entity = null;
    }


    /// <summary>
    /// Mirror of FillUsrUnAssigned for the assigned grid, using the FilterAssigned and
    /// AssignedRowsCount view state keys.
    /// </summary>
    protected void FillUsrAssigned()
    {
        // Rerunning the filter with null arguments keeps the filtered list while paging; the
        // handler clears the flag before it calls back here, so the two cannot loop.
        if (this.ViewState["FilterAssigned"] != null && (bool)this.ViewState["FilterAssigned"])
        {
            btnAplicarFiltroAssigned_Click(null, null); // Contengencia por paginación
            return;
        }

        Jalrevik.ProfUsers.Engine core = new Jalrevik.ProfUsers.Engine();
        UserCollection entity = null;

        // Same SUPERADMIN split as the unassigned side: the full list, or a list limited to the
        // login user.
        if (strProfIdDefault == "SUPERADMIN")
        {
            entity = core.UsrVerticalsAssignedGetAllByProf(strProfId);
        }
        else
        {
            entity = core.UsrVerticalsAssignedGetAllByProfByUser(strProfId, strUsrIdLogin);
        }

        this.ViewState["DisplayFilterAssigned"] = "none";
        // Read by gridAssignedUsr_RowCreated to show the total user count in the pager.
        this.ViewState["AssignedRowsCount"] = entity.Count.ToString();
        gridAssignedUsr.DataSource = entity;
        gridAssignedUsr.DataBind();
        core = null;
        entity = null;
    }


    /// <summary>
    /// Returns the control that caused the postback, or null on a first request, where there is
    /// neither an event target nor form fields.
    /// </summary>
    protected System.Web.UI.Control GetPostBackControl()
    {
        System.Web.UI.Control control = null;
        string ctrlname = string.Empty;

        // __EVENTTARGET holds the unique id of the control that called __doPostBack.
        // Page.FindControl resolves it through the naming containers.
        ctrlname = Page.Request.Params.Get("__EVENTTARGET");
        if (ctrlname != null && ctrlname != string.Empty)
        {
            // Buscar el control asociado al parameroetro __EVENTTARGET
            control = Page.FindControl(ctrlname);
        }
        else
        {
            // En el caso de los UpdatePanel no existe el parameño __EVENTTARGET asi que hay que buscar en lo que hubiera hecho el postback.
            foreach (string ctl in Page.Request.Form)
            {
                // Every posted form key is tried, but only a GridView is ever returned from this
                // branch. Other controls, such as buttons, are skipped, so a button submit gives
                // null unless some key resolves to a GridView.
                System.Web.UI.Control c = Page.FindControl(ctl);
                if (c is System.Web.UI.WebControls.GridView)
                {
                    control = c;
                    break;
                }
                c = null;
            }
        }
        return control;
    }


    /// <summary>
    /// Evento Click del botón Aceptar.
    /// </summary>
    /// <param name="sender">Referencia a Control que provoca el evento.</param>
    /// <param name="e">Arreglo con los argumentos del evento.</param>
    protected void btnOk_Click(object sender, EventArgs e)
    {
        #region Original

        // Builds four collections from the nested grids and saves them in one call.
        // oUsersColAssigned and oUsersColUnAssigned hold one User per Uo row, split by its
        // checkbox. oUsersFatherColAssigned and oUsersFatherColUnAssigned hold one User per user
        // and state, carrying that user's checked or unchecked verticals.
        Jalrevik.UsrInterface.Engine
            objUsrInterface = new Jalrevik.UsrInterface.Engine();
        UserCollection
            oUsersColAssigned = new UserCollection(),
            oUsersColUnAssigned = new UserCollection();
        UserCollection
            oUsersFatherColAssigned = new UserCollection(),
            oUsersFatherColUnAssigned = new UserCollection();
        User objUser = null, objUser2 = null, objUserColFather1 = null,
            objUserColFather2 = null;
        Vertical objVertical = null;
        VerticalCollection
            objVerticalCol = null;


        HtmlInputCheckBox
            oUoChildCheckBox = null,
            oUoParentCheckBox = null,
            oVerticalCheckBox = null;
        GridView
            grdUoParentUnAssigned = null,
            grdUoChildUnAssigned = null,
            grdVerticalUnAssigned = null,
            grdUoParentAssigned = null,
            grdUoChildAssigned = null,
            grdVerticalAssigned = null;
        string
            strOrgIdAssigned,
            strOrgIdUnAssigned,
            strUoIdAssigned,
            strUoIdUnAssigned,
            strUsrIdUnAssigned,
            strUsrIdAssigned;
        // Filled by the save call through its ref parameters and then written to the audit record.
        string
            strIPAddress = null,
            strHost = null;

        // Only data rows whose user cell holds controls, meaning the nested vertical and org
        // grids, are read. Header, footer and pager rows are skipped.
        foreach (GridViewRow oUsrRowUnAssigned in this.gridUnAssignedUsr.Rows)
        {
            if (oUsrRowUnAssigned != null && oUsrRowUnAssigned.RowType == DataControlRowType.DataRow
                && oUsrRowUnAssigned.Cells[3].HasControls())
            {

                // The user id is the bound text of column 2, trimmed of surrounding spaces.
                strUsrIdUnAssigned = oUsrRowUnAssigned.Cells[2].Text.Trim();
                grdVerticalUnAssigned = oUsrRowUnAssigned.Cells[3].FindControl("gridUnAssignedVerticalChild") as GridView;
                grdUoParentUnAssigned = oUsrRowUnAssigned.Cells[3].FindControl("gridUnAssignedOrgChild") as GridView;

                objVerticalCol = new VerticalCollection();
                // Two User objects with the same id: Father1 gathers the user's unchecked
                // verticals and Father2 the checked ones, so one grid row can feed both father
                // collections.
                objUserColFather1 = new User();
                objUserColFather2 = new User();

                objUserColFather1.UsrId = strUsrIdUnAssigned;
                objUserColFather2.UsrId = strUsrIdUnAssigned;

                if (grdVerticalUnAssigned != null)
                {
                    foreach (GridViewRow oVerticalRow in grdVerticalUnAssigned.Rows)
                    {
                        if (oVerticalRow != null && oVerticalRow.RowType == DataControlRowType.DataRow)
                        {
                            objVertical = new Vertical();
                            objVertical.Name = ((Label)oVerticalRow.Cells[0].FindControl("lblVerticalName")).Text;
                            // The vertical id comes from a hidden field and is parsed as an int; a
                            // non-numeric value throws and stops the whole save.
                            objVertical.Id = int.Parse(((HiddenField)oVerticalRow.Cells[0].FindControl("hidVerticalId")).Value);
                            oVerticalCheckBox = oVerticalRow.FindControl("chkUnAssignedGridVertical") as HtmlInputCheckBox;
                            if (oVerticalCheckBox != null)
                            {
                                // A checked vertical in the unassigned grid is meant to become
                                // assigned. Worked case: user U1 with vertical A checked and B
                                // unchecked gives Father2 {U1, [A]} in the assigned father
                                // collection and Father1 {U1, [B]} in the unassigned one. A row
                                // whose checkbox is not found is left out of both.
                                if (oVerticalCheckBox.Checked)
                                {
                                    objUserColFather2.VerticalCollection.Add(objVertical);
                                }
                                else
                                {
                                    objUserColFather1.VerticalCollection.Add(objVertical);
                                }
                            }
                        }
                    }
                }
                // A user with no verticals in a given state is not added, so no empty User reaches
                // the save call.
                if (objUserColFather1.VerticalCollection.Count > 0)
                {
                    oUsersFatherColUnAssigned.Add(objUserColFather1);
                }
                if (objUserColFather2.VerticalCollection.Count > 0)
                {
                    oUsersFatherColAssigned.Add(objUserColFather2);
                }

                if (grdUoParentUnAssigned != null)
                {
                    foreach (GridViewRow oUoParentRow in grdUoParentUnAssigned.Rows)
                    {
                        if (oUoParentRow != null && oUoParentRow.RowType == DataControlRowType.DataRow)
                        {

                            // The organization id comes from the label in the first cell of each
                            // nested org row.
                            strOrgIdUnAssigned = ((Label)oUoParentRow.Cells[0].FindControl("lblOrgIdImage")).Text.Trim();

                            // The Uo grid sits in cell 2 of the org row, one level deeper than the
                            // org grid.
                            grdUoChildUnAssigned = oUoParentRow.Cells[2].FindControl("gridUnAssignedUoChild") as GridView;
                            if (grdUoChildUnAssigned != null)
                            {
                                foreach (GridViewRow oUoChildRow in grdUoChildUnAssigned.Rows)
                                {
                                    if (oUoChildRow != null && oUoChildRow.RowType == DataControlRowType.DataRow)
                                    {
                                        strUoIdUnAssigned = ((Label)oUoChildRow.Cells[0].FindControl("lblUoIdImage")).Text.Trim();
                                        // Each checked or unchecked Uo becomes its own User with
                                        // one organization holding one OperationalUnits entry.
                                        // Worked case: U1 under org O1 with Uo X and Y gives two
                                        // separate User entries, O1/X and O1/Y.
                                        objUser = new User();
                                        objUser.UsrId = strUsrIdUnAssigned;
                                        JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.Organizations objParent = new JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.Organizations();
                                        objParent.OrgId = strOrgIdUnAssigned;
                                        OperationalUnits objChild = new OperationalUnits();
                                        objChild.UoId = strUoIdUnAssigned;
                                        objParent.OperationalUnitsCollection.Add(objChild);

                                        objUser.OrganizationsCollection.Add(objParent);
                                        if (objVerticalCol.Count > 0)
                                        {
                                            objUser.VerticalCollection = objVerticalCol;
                                        }

                                        oUoChildCheckBox = oUoChildRow.Cells[2].FindControl("chkUnAssignedGridUo") as HtmlInputCheckBox;
                                        if (oUoChildCheckBox != null)
                                        {
                                            // Unchecked stays unassigned, and checked moves to the
                                            // assigned collection. A row whose checkbox is missing
                                            // is left out of both.
                                            if (!oUoChildCheckBox.Checked)
                                            {
                                                oUsersColUnAssigned.Add(objUser);
                                            }
                                            else
                                            {
                                                oUsersColAssigned.Add(objUser);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        // Same walk over the assigned grid. A checked box here keeps the entry assigned and an
        // unchecked box moves it to the unassigned collections, so both loops fill the collections
        // by final checkbox state, whichever grid the row came from.
        foreach (GridViewRow oUsrRowAssigned in this.gridAssignedUsr.Rows)
        {
            // There is no HasControls test here; a row without nested grids gives null from the as
            // casts below, and those blocks are skipped.
            if (oUsrRowAssigned != null && oUsrRowAssigned.RowType == DataControlRowType.DataRow)
            {

                strUsrIdAssigned = oUsrRowAssigned.Cells[2].Text.Trim();
                grdUoChildAssigned = oUsrRowAssigned.Cells[3].FindControl("gridAssignedOrgChild") as GridView;
                grdVerticalAssigned = oUsrRowAssigned.Cells[3].FindControl("gridAssignedVerticalChild") as GridView;

                objVerticalCol = new VerticalCollection();
                objUserColFather1 = new User();
                objUserColFather2 = new User();

                objUserColFather1.UsrId = strUsrIdAssigned;
                objUserColFather2.UsrId = strUsrIdAssigned;

                if (grdVerticalAssigned != null)
                {
                    foreach (GridViewRow verticalRow in grdVerticalAssigned.Rows)
                    {
                        if (verticalRow != null && verticalRow.RowType == DataControlRowType.DataRow)
                        {
                            objVertical = new Vertical();
                            objVertical.Name = ((Label)verticalRow.Cells[0].FindControl("lblVerticalName")).Text;
                            objVertical.Id = int.Parse(((HiddenField)verticalRow.Cells[0].FindControl("hidVerticalId")).Value);
                            oVerticalCheckBox = verticalRow.FindControl("chkAssignedGridVertical") as HtmlInputCheckBox;
                            if (oVerticalCheckBox != null)
                            {
                                if (oVerticalCheckBox.Checked)
                                {
                                    objUserColFather2.VerticalCollection.Add(objVertical);
                                }
                                else
                                {
                                    objUserColFather1.VerticalCollection.Add(objVertical);
                                }
                            }
                        }
                    }
                }
                if (objUserColFather1.VerticalCollection.Count > 0)
                {
                    oUsersFatherColUnAssigned.Add(objUserColFather1);
                }
                if (objUserColFather2.VerticalCollection.Count > 0)
                {
                    oUsersFatherColAssigned.Add(objUserColFather2);
                }

                if (grdUoChildAssigned != null)
                {
                    foreach (GridViewRow uoParentRow in grdUoChildAssigned.Rows)
                    {
                        if (uoParentRow != null && uoParentRow.RowType == DataControlRowType.DataRow)
                        {

                            strOrgIdAssigned = ((Label)uoParentRow.Cells[0].FindControl("lblOrgIdImage")).Text.Trim();

                            grdUoParentAssigned = uoParentRow.Cells[2].FindControl("gridAssignedUoChild") as GridView;
                            if (grdUoParentAssigned != null)
                            {
                                foreach (GridViewRow uoChildRow in grdUoParentAssigned.Rows)
                                {
                                    if (uoChildRow != null && uoChildRow.RowType == DataControlRowType.DataRow)
                                    {
                                        strUoIdAssigned = ((Label)uoChildRow.Cells[0].FindControl("lblUoIdImage")).Text.Trim();

                                        objUser2 = new User();
                                        objUser2.UsrId = strUsrIdAssigned;

                                        JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.Organizations oParent = new JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.Organizations();
                                        oParent.OrgId = strOrgIdAssigned;
                                        OperationalUnits oChild = new OperationalUnits();
                                        oChild.UoId = strUoIdAssigned;
                                        oParent.OperationalUnitsCollection.Add(oChild);
                                        objUser2.OrganizationsCollection.Add(oParent);
                                        if (objVerticalCol.Count > 0)
                                        {
                                            objUser2.VerticalCollection = objVerticalCol;
                                        }
                                        // The checkbox is searched on the whole Uo row, while the
                                        // unassigned loop searches cell 2.
                                        oUoParentCheckBox = uoChildRow.FindControl("chkAssignedGridUo") as HtmlInputCheckBox;
                                        if (oUoParentCheckBox != null)
                                        {
                                            if (oUoParentCheckBox.Checked)
                                            {
                                                oUsersColAssigned.Add(objUser2);
                                            }
                                            else
                                            {
                                                oUsersColUnAssigned.Add(objUser2);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        // Reset right before the call so that only what the save call writes through its ref
        // parameters reaches the audit record.
        strIPAddress = null;
        strHost = null;

        QueryStringHelper pQueryHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        Jalrevik.ProfUsers.Engine objProfUser = new Jalrevik.ProfUsers.Engine();

        // Argument order matters: the Uo-level unassigned collection comes before the assigned
        // one, while the vertical-level collections go in as assigned and then unassigned. The
        // culture name is passed as the enum's string, for example "English".
        objProfUser.UsersAddToProfileVertical(this.strProfId, oUsersColUnAssigned, oUsersColAssigned,
            oUsersFatherColAssigned, oUsersFatherColUnAssigned, m_eCulture.ToString(), ref strIPAddress,
            ref strHost);
        Jalrevik.AuditInterface.Engine objAudit = new Jalrevik.AuditInterface.Engine();
        // The audit row records the UId query parameter as the actor, with a modify action on the
        // vertical-assigned-profile-users object. If the save call throws, this line is not
        // reached.
        objAudit.AddUsrAudit(pQueryHelper.GetParam("UId"), (int)AUDIT_USR_APPLICATION.PROFILES,
            (int)AUDIT_USR_ACTION.MODIFY, (int)AUDIT_USR_OBJECT.VERTICAL_ASSIGNED_PROFILE_USERS, strIPAddress,
            null, strHost);
        // Rebinding shows the saved state; an active filter flag makes each Fill method rerun its
        // filter instead of loading the full list.
        FillUsrUnAssigned();
        FillUsrAssigned();
        oUsersColUnAssigned = null;
        oUsersColAssigned = null;
        oUsersFatherColUnAssigned = null;
        oUsersFatherColAssigned = null;
        objUser = null;
        objUser2 = null;
        objUserColFather1 = null;
        objUserColFather2 = null;
        objVertical = null;
        objVerticalCol = null;
        #endregion

    }

    /// <summary>
    /// For async postbacks, the message of the thrown exception is what the script manager sends
    /// back to the browser.
    /// </summary>
    protected void scrManager_AsyncPostBackError(object sender, AsyncPostBackErrorEventArgs e)
    {
        scrManager.AsyncPostBackErrorMessage = e.Exception.Message;
    }

    /// <summary>
    /// Applies the user id and name filters to the assigned grid. It is also called with null
    /// arguments from FillUsrAssigned to keep an active filter while paging.
    /// </summary>
    protected void btnAplicarFiltroAssigned_Click(object sender, EventArgs e)
    {
        Jalrevik.ProfUsers.Engine objProfUser = null;
        UserCollection objColUsers = null;
        string strUsrIdAssigned = string.Empty;
        string strUsrFirstNameAssigned = string.Empty;
        string strUsrLastNameAssigned = string.Empty;

        strUsrIdAssigned = txtUsrIdAssigned.Text.Trim();
        strUsrFirstNameAssigned = txtUsrFirstNameAssigned.Text.Trim();
        strUsrLastNameAssigned = txtUsrLastNameAssigned.Text.Trim();

        // Any one non-empty field after trimming is enough to filter. Worked case: user id "  ab "
        // becomes "ab", and the empty name fields are passed as empty strings.
        if (strUsrIdAssigned != string.Empty || strUsrFirstNameAssigned != string.Empty || strUsrLastNameAssigned != string.Empty)
        {
            objProfUser = new Jalrevik.ProfUsers.Engine();
            if (strProfIdDefault == "SUPERADMIN")
            {
                objColUsers = objProfUser.UsrVerticalsAssignedGetAllByProfWhere(this.strProfId,
                    strUsrIdAssigned, strUsrFirstNameAssigned, strUsrLastNameAssigned);
            }
            else
            {
                objColUsers = objProfUser.UsrVerticalsAssignedGetAllByProfWhereByUser(this.strProfId,
                    strUsrIdAssigned, strUsrFirstNameAssigned, strUsrLastNameAssigned, this.strUsrIdLogin);
            }

            // The filtered count replaces the total, so the pager label shows how many users
            // matched.
            this.ViewState["AssignedRowsCount"] = objColUsers.Count.ToString();
            gridAssignedUsr.DataSource = objColUsers;
            gridAssignedUsr.DataBind();
            // Marks the filter as active so that later FillUsrAssigned calls, for example after OK
            // or on paging, rerun this query instead of the full one.
            this.ViewState["FilterAssigned"] = true;
            this.ViewState["DisplayFilterAssigned"] = "";

            objProfUser = null;
            objColUsers = null;

        }
        else
        {
            // With all fields empty, the flag is cleared first; FillUsrAssigned then takes its
            // unfiltered path and does not call back here.
            this.ViewState["FilterAssigned"] = false;
            FillUsrAssigned();
        }
    }

    protected void btnRefrescarAssigned_Click(object sender, EventArgs e)
    {
        // Clears the assigned filter and rebinds both grids. The unassigned grid keeps its own
        // filter if FilterUnAssigned is still set.
        this.ViewState["FilterAssigned"] = false;
        FillUsrUnAssigned();
        FillUsrAssigned();
        // The page index goes back to the first page and the filter boxes are emptied, so the next
        // filter starts from blank fields.
        gridAssignedUsr.PageIndex = 0;
        txtUsrIdAssigned.Text = string.Empty;
        txtUsrFirstNameAssigned.Text = string.Empty;
        txtUsrLastNameAssigned.Text = string.Empty;
        this.ViewState["DisplayFilterAssigned"] = "none";
    }



    /// <summary>
    /// Mirror of the assigned filter for the unassigned grid, using the FilterUnAssigned,
    /// UnAssignedRowsCount and DisplayFilterUnAssigned view state keys.
    /// </summary>
    protected void btnAplicarFiltroUnAssigned_Click(object sender, EventArgs e)
    {
        Jalrevik.ProfUsers.Engine objUsers = null;
        UserCollection colUsers = null;
        string strUsrIdUnAssigned = string.Empty;
        string strUsrFirstNameUnAssigned = string.Empty;
        string strUsrLastNameUnAssigned = string.Empty;

        strUsrIdUnAssigned = txtUsrIdUnAssigned.Text.Trim();
        strUsrFirstNameUnAssigned = txtUsrFirstNameUnAssigned.Text.Trim();
        strUsrLastNameUnAssigned = txtUsrLastNameUnAssigned.Text.Trim();

        // Trimmed values decide the branch; three blank boxes fall through to the unfiltered
        // reload below.
        if (strUsrIdUnAssigned != string.Empty || strUsrFirstNameUnAssigned != string.Empty || strUsrLastNameUnAssigned != string.Empty)
        {
            objUsers = new Jalrevik.ProfUsers.Engine();
            if (strProfIdDefault == "SUPERADMIN")
            {
                colUsers = objUsers.UsrVerticalsUnAssignedGetAllByProfWhere(this.strProfId, strUsrIdUnAssigned,
                    strUsrFirstNameUnAssigned, strUsrLastNameUnAssigned);
            }
            else
            {
                colUsers = objUsers.UsrVerticalsUnAssignedGetAllByProfWhereByUser(this.strProfId, strUsrIdUnAssigned,
                    strUsrFirstNameUnAssigned, strUsrLastNameUnAssigned, this.strUsrIdLogin);
            }

            this.ViewState["UnAssignedRowsCount"] = colUsers.Count.ToString();
            gridUnAssignedUsr.DataSource = colUsers;
            gridUnAssignedUsr.DataBind();

            // Once set, FillUsrUnAssigned reruns this handler on every later rebind until the
            // refresh button or an empty filter clears it.
            this.ViewState["FilterUnAssigned"] = true;
            this.ViewState["DisplayFilterUnAssigned"] = "";
            objUsers = null;
            colUsers = null;
        }
        else
        {
            this.ViewState["FilterUnAssigned"] = false;
            FillUsrUnAssigned();
        }
    }

    /// <summary>
    /// Clears the unassigned filter, rebinds both grids, and resets paging and the filter fields on
    /// the unassigned side only.
    /// </summary>
    protected void btnRefrescarUnAssigned_Click(object sender, EventArgs e)
    {
        this.ViewState["FilterUnAssigned"] = false;
        FillUsrUnAssigned();
        FillUsrAssigned();
        gridUnAssignedUsr.PageIndex = 0;
        txtUsrIdUnAssigned.Text = string.Empty;
        txtUsrFirstNameUnAssigned.Text = string.Empty;
        txtUsrLastNameUnAssigned.Text = string.Empty;
        this.ViewState["DisplayFilterUnAssigned"] = "none";
    }



    #region eventos para el grid de usuarios SIN asignar
    protected void gridUnAssignedUsr_DataBound(object sender, EventArgs e)
    {
        // With zero or one page, the div is shown; with two or more pages, it is hidden.
        if (gridUnAssignedUsr.PageCount < 2)
        {
            divPagingUnAssigned.Visible = true;
            return;
        }
        divPagingUnAssigned.Visible = false;
    }

    /// <summary>
    /// Replaces the pager row's content with a two-cell table: on the left, "Information: Page n of
    /// m | Count: total users", and on the right, the grid's own pager links moved in unchanged.
    /// </summary>
    protected void gridUnAssignedUsr_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Pager)
        {
            Table oTable = new Table();
            oTable.BorderWidth = Unit.Pixel(0);
            oTable.Width = Unit.Percentage(100);
            oTable.EnableViewState = false;

            oTable.Rows.Add(new TableRow());
            oTable.Rows[0].Cells.Add(new TableCell());
            oTable.Rows[0].Cells.Add(new TableCell());
            oTable.Rows[0].Cells[0].Width = Unit.Percentage(50);

            LiteralControl ltrInformation = new LiteralControl();
            ltrInformation.ID = "ltrInformation";
            LiteralControl ltrPage = new LiteralControl();
            ltrPage.ID = "ltrPage";
            LiteralControl ltrOf = new LiteralControl();
            ltrOf.ID = "ltrOf";
            LiteralControl ltrCount = new LiteralControl();
            ltrCount.ID = "ltrCount";
            LiteralControl ltrUsr = new LiteralControl();
            ltrUsr.ID = "ltrUsr";

            ltrInformation.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingInformation", this) + ": </b>";
            ltrPage.Text = CultureHelper.GetCustomString(m_eCulture, "gridPagingPage", this) + " ";
            ltrOf.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOf", this) + " ";
            ltrCount.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingCount", this) + ": </b>";
            ltrUsr.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingUsers", this);


            // PageIndex is zero-based, so the label shows it plus one. Worked case: PageIndex 2 of
            // 5 pages with 47 stored rows gives "Page 3 of 5 | Count: 47".
            int intPage = gridUnAssignedUsr.PageIndex + 1;
            string pCount;

            // The count comes from the last fill or filter; with no stored value, the label shows
            // "0".
            if (this.ViewState["UnAssignedRowsCount"] != null)
            {
                pCount = this.ViewState["UnAssignedRowsCount"].ToString();
            }
            else
            {
                pCount = "0";
            }

            oTable.Rows[0].Cells[0].Controls.Add(ltrInformation);
            oTable.Rows[0].Cells[0].Controls.Add(ltrPage);
            oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(intPage.ToString()));
            oTable.Rows[0].Cells[0].Controls.Add(ltrOf);
            oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(gridUnAssignedUsr.PageCount.ToString()));
            oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(" | "));
            oTable.Rows[0].Cells[0].Controls.Add(ltrCount);
            oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(pCount));
            oTable.Rows[0].Cells[0].Controls.Add(ltrUsr);

            oTable.Rows[0].Cells[0].HorizontalAlign = HorizontalAlign.Left;

            // The pager controls are copied into an ArrayList first, because adding a control to
            // the new cell removes it from its old parent, which would change the collection
            // during enumeration.
            foreach (Control oControl in new System.Collections.ArrayList(e.Row.Cells[0].Controls))
            {
                oTable.Rows[0].Cells[1].Controls.Add(oControl);
            }

            oTable.Rows[0].Cells[1].HorizontalAlign = HorizontalAlign.Right;

            // The table is added after the original pager controls have been moved out, so the
            // cell ends up holding only this table.
            e.Row.Cells[0].Controls.Add(oTable);
            e.Row.Cells[0].ForeColor = Color.Black;
            oTable = null;
            ltrInformation = null;
            ltrPage = null;
            ltrOf = null;
            ltrCount = null;
            ltrUsr = null;
        }
    }

    /// <summary>
    /// Binds with the DataSource that Page_Load set during this postback, when it saw the GridView
    /// as the postback control and called both Fill methods.
    /// </summary>
    protected void gridUnAssignedUsr_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        this.gridUnAssignedUsr.PageIndex = e.NewPageIndex;
        this.gridUnAssignedUsr.DataBind();
    }

    /// <summary>
    /// The header text comes from fields filled in Page_Init on every request, so it is available
    /// when the nested org grids are rebuilt on postback.
    /// </summary>
    protected void gridUnAssignedOrgChild_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[0].Text = strOrgIdText;
            e.Row.Cells[1].Text = strOrgDescriptionText;
            e.Row.Cells[2].Text = strUosText;
        }
    }

    /// <summary>
    /// The header keeps the localized Assign text and adds a check-all box. Its group key is
    /// "UnAssig" + OrgId + "-" + UsrIdParent, read from the parent org row's DataItem.
    /// </summary>
    protected void gridUnAssignedUoChild_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[0].Text = strUoIdText;
            e.Row.Cells[1].Text = strUoDescriptionText;
            e.Row.Cells[2].Text = strAssignText;

            HtmlTable HtmlTable1;
            HtmlTableCell HtmlTableCell1,
                HtmlTableCell2;
            HtmlTableRow HtmlTableRow1;
            HtmlInputCheckBox CheckBoxTmp = new HtmlInputCheckBox();

            // The nested grid's parent is the table cell, and the cell's parent is the org row of
            // the enclosing grid, hence the two Parent steps.
            GridViewRow rowOrg = (GridViewRow)((GridView)sender).Parent.Parent;

            CheckBoxTmp.Attributes.Add("category", "HeaderUnAssignedOperationalUnit");
            CheckBoxTmp.Attributes.Add("onclick", "javascript:CheckUnCheckAll(this, 'UnAssig" +
                DataBinder.Eval(rowOrg.DataItem, "OrgId") + "-"
                + DataBinder.Eval(rowOrg.DataItem, "UsrIdParent") + "')");

            string strTmp = string.Empty;
            // The text is copied into a literal, because a table cell with child controls renders
            // those controls instead of its Text. Without the literal the header would show only
            // the checkbox.
            strTmp = e.Row.Cells[2].Text.Trim();
            HtmlTable1 = new HtmlTable();
            HtmlTableCell1 = new HtmlTableCell();
            HtmlTableCell2 = new HtmlTableCell();
            HtmlTableRow1 = new HtmlTableRow();
            HtmlTableCell1.Controls.Add(new LiteralControl(strTmp + " "));
            HtmlTableCell2.Controls.Add(CheckBoxTmp);
            HtmlTableRow1.Cells.Add(HtmlTableCell1);
            HtmlTableRow1.Cells.Add(HtmlTableCell2);
            HtmlTable1.Rows.Add(HtmlTableRow1);
            HtmlTable1.Style.Add(HtmlTextWriterStyle.VerticalAlign, "middle");
            HtmlTable1.CellSpacing = 0;

            e.Row.Cells[2].Controls.Add(HtmlTable1);
            HtmlTable1 = null;
            HtmlTableCell1 = null;
            HtmlTableCell2 = null;
            HtmlTableRow1 = null;
            CheckBoxTmp = null;
            rowOrg = null;
        }
        #region crear control asociado
        // Each Uo checkbox in a data row gets an organizationId equal to the key passed by its
        // header's CheckUnCheckAll. Worked case: OrgId 10 and UsrIdParent u7 give "UnAssig10-u7"
        // on both.
        if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            foreach (Control oControl in e.Row.Cells[2].Controls)
            {
                if (oControl.GetType() == typeof(HtmlInputCheckBox))
                {
                    HtmlInputCheckBox oCheckBoxTmp = oControl as HtmlInputCheckBox;
                    GridViewRow rowOrg = (GridViewRow)((GridView)sender).Parent.Parent;

                    oCheckBoxTmp.Attributes.Add("organizationId", "UnAssig" +
                        DataBinder.Eval(rowOrg.DataItem, "OrgId") + "-"
                        + DataBinder.Eval(rowOrg.DataItem, "UsrIdParent"));


                }
            }
        }
        #endregion
    }
    #endregion

    #region eventos para el grid de usuarios Asignados
    /// <summary>
    /// Same paging-div rule as the unassigned grid: shown with fewer than two pages, hidden
    /// otherwise.
    /// </summary>
    protected void gridAssignedUsr_DataBound(object sender, EventArgs e)
    {
        if (gridAssignedUsr.PageCount < 2)
        {
            divPagingAssigned.Visible = true;
            return;
        }
        divPagingAssigned.Visible = false;
    }

    /// <summary>
    /// Builds the same two-cell pager layout as the unassigned grid, with the assigned page index,
    /// page count and AssignedRowsCount.
    /// </summary>
    protected void gridAssignedUsr_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Pager)
        {
            Table oTable = new Table();
            oTable.BorderWidth = Unit.Pixel(0);
            oTable.Width = Unit.Percentage(100);
            oTable.EnableViewState = false;

            oTable.Rows.Add(new TableRow());
            oTable.Rows[0].Cells.Add(new TableCell());
            oTable.Rows[0].Cells.Add(new TableCell());
            oTable.Rows[0].Cells[0].Width = Unit.Percentage(50);

            LiteralControl ltrInformation = new LiteralControl();
            ltrInformation.ID = "ltrInformation";
            LiteralControl ltrPage = new LiteralControl();
            ltrPage.ID = "ltrPage";
            LiteralControl ltrOf = new LiteralControl();
            ltrOf.ID = "ltrOf";
            LiteralControl ltrCount = new LiteralControl();
            ltrCount.ID = "ltrCount";
            LiteralControl ltrUsr = new LiteralControl();
            ltrUsr.ID = "ltrUsr";




            ltrInformation.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingInformation", this) + ": </b>";
            ltrPage.Text = CultureHelper.GetCustomString(m_eCulture, "gridPagingPage", this) + " ";
            ltrOf.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingOf", this) + " ";
            ltrCount.Text = "<b>" + CultureHelper.GetCustomString(m_eCulture, "gridPagingCount", this) + ": </b>";
            ltrUsr.Text = " " + CultureHelper.GetCustomString(m_eCulture, "gridPagingUsers", this);



            int intPage = gridAssignedUsr.PageIndex + 1;
            string pCount;
            if (this.ViewState["AssignedRowsCount"] != null)
            {
                pCount = this.ViewState["AssignedRowsCount"].ToString();
            }
            else
            {
                pCount = "0";
            }

            oTable.Rows[0].Cells[0].Controls.Add(ltrInformation);
            oTable.Rows[0].Cells[0].Controls.Add(ltrPage);
            oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(intPage.ToString()));
            oTable.Rows[0].Cells[0].Controls.Add(ltrOf);
            oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(gridAssignedUsr.PageCount.ToString()));
            oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(" | "));
            oTable.Rows[0].Cells[0].Controls.Add(ltrCount);
            oTable.Rows[0].Cells[0].Controls.Add(new LiteralControl(pCount));
            oTable.Rows[0].Cells[0].Controls.Add(ltrUsr);
            oTable.Rows[0].Cells[0].HorizontalAlign = HorizontalAlign.Left;

            // The copy into an ArrayList allows the pager controls to move into the new cell while
            // iterating.
            foreach (Control oControl in new System.Collections.ArrayList(e.Row.Cells[0].Controls))
            {
                oTable.Rows[0].Cells[1].Controls.Add(oControl);
            }

            oTable.Rows[0].Cells[1].HorizontalAlign = HorizontalAlign.Right;

            e.Row.Cells[0].Controls.Add(oTable);
            e.Row.Cells[0].ForeColor = Color.Black;

            oTable = null;
            ltrInformation = null;
            ltrPage = null;
            ltrOf = null;
            ltrCount = null;
            ltrUsr = null;
        }
    }

    /// <summary>
    /// Relies on Page_Load having rebound both grids for this GridView postback, so that DataBind
    /// here has data to page over.
    /// </summary>
    protected void gridAssignedUsr_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        this.gridAssignedUsr.PageIndex = e.NewPageIndex;
        this.gridAssignedUsr.DataBind();
    }

    protected void gridAssignedOrgChild_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[0].Text = strOrgIdText;
            e.Row.Cells[1].Text = strOrgDescriptionText;
            e.Row.Cells[2].Text = strUosText;
        }
    }

    /// <summary>
    /// Same header and row setup as the unassigned Uo grid, with the prefix "Assig" and the header
    /// category HeaderAssignedOperationalUnit.
    /// </summary>
    protected void gridAssignedUoChild_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[0].Text = strUoIdText;
            e.Row.Cells[1].Text = strUoDescriptionText;
            e.Row.Cells[2].Text = strAssignText;

            HtmlTable HtmlTable1;
            HtmlTableCell HtmlTableCell1,
                HtmlTableCell2;
            HtmlTableRow HtmlTableRow1;
            HtmlInputCheckBox CheckBoxTmp = new HtmlInputCheckBox();

            GridViewRow rowOrg = (GridViewRow)((GridView)sender).Parent.Parent;

            CheckBoxTmp.Attributes.Add("category", "HeaderAssignedOperationalUnit");
            CheckBoxTmp.Attributes.Add("onclick", "javascript:CheckUnCheckAll(this, 'Assig" +
                DataBinder.Eval(rowOrg.DataItem, "OrgId") + "-"
                + DataBinder.Eval(rowOrg.DataItem, "UsrIdParent") + "')");

            string strTmp = string.Empty;
            strTmp = e.Row.Cells[2].Text.Trim();
            HtmlTable1 = new HtmlTable();
            HtmlTableCell1 = new HtmlTableCell();
            HtmlTableCell2 = new HtmlTableCell();
            HtmlTableRow1 = new HtmlTableRow();
            HtmlTableCell1.Controls.Add(new LiteralControl(strTmp + " "));
            HtmlTableCell2.Controls.Add(CheckBoxTmp);
            HtmlTableRow1.Cells.Add(HtmlTableCell1);
            HtmlTableRow1.Cells.Add(HtmlTableCell2);
            HtmlTable1.Rows.Add(HtmlTableRow1);
            HtmlTable1.Style.Add(HtmlTextWriterStyle.VerticalAlign, "middle");
            HtmlTable1.CellSpacing = 0;

            e.Row.Cells[2].Controls.Add(HtmlTable1);
            HtmlTable1 = null;
            HtmlTableCell1 = null;
            HtmlTableCell2 = null;
            HtmlTableRow1 = null;
            CheckBoxTmp = null;
            rowOrg = null;
        }
        #region crear control asociado
        // The organizationId stamped here must match the header's CheckUnCheckAll key, so both are
        // built from the same parent-row fields.
        if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            foreach (Control oControl in e.Row.Cells[2].Controls)
            {
                if (oControl.GetType() == typeof(HtmlInputCheckBox))
                {
                    HtmlInputCheckBox oCheckBoxTmp = oControl as HtmlInputCheckBox;
                    GridViewRow rowOrg = (GridViewRow)((GridView)sender).Parent.Parent;

                    oCheckBoxTmp.Attributes.Add("organizationId", "Assig" +
                        DataBinder.Eval(rowOrg.DataItem, "OrgId") + "-"
                        + DataBinder.Eval(rowOrg.DataItem, "UsrIdParent"));


                }
            }
        }
        #endregion
    }

    /// <summary>
    /// After each nested assigned Uo grid binds, every Uo checkbox receives usrid, orgid and uoid
    /// attributes. The user and org ids come from the enclosing org row and the Uo id from the
    /// row's label, so each box carries its full identity in the rendered markup.
    /// </summary>
    protected void gridAssignedUoChild_DataBound(object sender, EventArgs e)
    {
        GridView grdUoChild = sender as GridView;
        if (grdUoChild != null)
        {
            GridViewRow row = grdUoChild.Parent.Parent as GridViewRow;
            if (row != null)
            {
                Label lblUoIdImage;
                HtmlInputCheckBox CheckBoxTmp;
                foreach (GridViewRow oUoChildRow in grdUoChild.Rows)
                {
                    if (oUoChildRow.RowType == DataControlRowType.DataRow)
                    {
                        // Rows without the checkbox get no attributes. The uoid attribute is added
                        // only when the label is found.
                        CheckBoxTmp = oUoChildRow.Cells[2].FindControl("chkAssignedGridUo") as HtmlInputCheckBox;
                        if (CheckBoxTmp != null)
                        {
                            CheckBoxTmp.Attributes.Add("usrid", DataBinder.Eval(row.DataItem, "UsrIdParent").ToString());
                            CheckBoxTmp.Attributes.Add("orgid", DataBinder.Eval(row.DataItem, "OrgId").ToString());
                            lblUoIdImage = oUoChildRow.Cells[0].FindControl("lblUoIdImage") as Label;
                            if (lblUoIdImage != null)
                            {
                                CheckBoxTmp.Attributes.Add("uoid", lblUoIdImage.Text.Trim());
                            }
                        }
                    }
                }
            }
        }

    }
    #endregion




    #region Eventos del grid que contiene a los verticales que se pueden asignar al perfil
    /// <summary>
    /// The vertical header gets the localized Assign text plus a check-all box keyed "UnAssig" +
    /// UsrId of the enclosing user row. Its category, HeaderUnAssigned, is the same string that the
    /// unassigned check-all buttons in Page_Load pass as their header group.
    /// </summary>
    protected void gridUnAssignedVerticalChild_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[0].Text = strVerticalNameText;
            e.Row.Cells[1].Text = strAssignText;

            HtmlInputCheckBox CheckBoxTmp = new HtmlInputCheckBox();
            GridViewRow rowUser = (GridViewRow)((GridView)sender).Parent.Parent;
            CheckBoxTmp.Attributes.Add("category", "HeaderUnAssigned");
            CheckBoxTmp.Attributes.Add("onclick", "javascript:CheckUnCheckAll(this, 'UnAssig" +
                DataBinder.Eval(rowUser.DataItem, "UsrId") + "');");
            string strTmp = string.Empty;

            // Copied into a literal for the same reason as in the Uo header: once the cell has
            // controls, its Text is no longer rendered.
            strTmp = e.Row.Cells[1].Text.Trim();

            e.Row.Cells[1].Controls.Add(new LiteralControl(strTmp + " "));
            e.Row.Cells[1].Controls.Add(CheckBoxTmp);

            CheckBoxTmp = null;
            rowUser = null;
        }
        #region crear control asociado
        // Each vertical checkbox gets a userId attribute equal to its header's CheckUnCheckAll
        // key, which ties the row boxes to that one user's header box.
        if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            foreach (Control oControl in e.Row.Cells[1].Controls)
            {
                if (oControl.GetType() == typeof(HtmlInputCheckBox))
                {
                    HtmlInputCheckBox oCheckBoxTmp = oControl as HtmlInputCheckBox;
                    GridViewRow rowUser = (GridViewRow)((GridView)sender).Parent.Parent;
                    oCheckBoxTmp.Attributes.Add("userId", "UnAssig" +
                        DataBinder.Eval(rowUser.DataItem, "UsrId"));
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Locks a vertical that is tied to a different secondary profile. Worked case: strProfId
    /// "ADMIN" and hidden value "sales" differ after upper-casing, so the row is locked. Hidden "
    /// admin " trims and upper-cases to "ADMIN", so that row is left editable.
    /// </summary>
    protected void gridUnAssignedVerticalChild_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e != null)
        {
            HiddenField hidSecondaryProfile = e.Row.Cells[0].FindControl("hidSecondaryProfile") as HiddenField;
            if (hidSecondaryProfile != null)
            {
                string strSecondaryProfId = hidSecondaryProfile.Value.Trim();
                if (strSecondaryProfId != string.Empty && strSecondaryProfId.ToUpper() != this.strProfId.Trim().ToUpper())
                {
                    HtmlInputCheckBox CheckBoxTmp = e.Row.Cells[1].FindControl("chkUnAssignedGridVertical") as HtmlInputCheckBox;
                    if (CheckBoxTmp != null)
                    {
                        // Beyond disabling the box, removing category and userId takes it out of
                        // the groups that the check-all scripts select by those attributes.
                        CheckBoxTmp.Disabled = true;
                        CheckBoxTmp.Attributes.Remove("category");
                        CheckBoxTmp.Attributes.Remove("userId");
                    }
                    Label lblVerticalName;
                    System.Web.UI.WebControls.Image infoImage;
                    string strVerticalName = string.Empty;
                    lblVerticalName = e.Row.Cells[0].FindControl("lblVerticalName") as Label;
                    if (lblVerticalName != null)
                    {
                        strVerticalName = lblVerticalName.Text.Trim();
                    }
                    infoImage = new System.Web.UI.WebControls.Image();
                    infoImage.ImageUrl = imgInformationNote.ImageUrl;
                    infoImage.ImageAlign = ImageAlign.AbsMiddle;
                    // The tooltip joins the msgTheSecondaryUsers text, the quoted vertical name,
                    // the msgAssigned text and the quoted secondary profile id, ending with a
                    // period.
                    infoImage.ToolTip = CultureHelper.GetCustomString(m_eCulture, "msgTheSecondaryUsers", this).Trim()
                        + " '" + strVerticalName + "' " + CultureHelper.GetCustomString(m_eCulture, "msgAssigned", this).Trim() + " '"
                        + strSecondaryProfId + "'.";
                    e.Row.Cells[1].Controls.Add(infoImage);
                    // The explanatory note is shown once any row on the page is locked this way.
                    divNote.Visible = true;

                    CheckBoxTmp.Dispose();
                    lblVerticalName.Dispose();
                    infoImage.Dispose();

                }
            }
            hidSecondaryProfile = null;
        }
    }


    /// <summary>
    /// Mirror of the unassigned vertical header for the assigned grid, using the prefix "Assig" and
    /// the category HeaderAssigned, which the assigned check-all buttons pass.
    /// </summary>
    protected void gridAssignedVerticalChild_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[0].Text = strVerticalNameText;
            e.Row.Cells[1].Text = strAssignText;

            HtmlInputCheckBox CheckBoxTmp = new HtmlInputCheckBox();
            GridViewRow rowUser = (GridViewRow)((GridView)sender).Parent.Parent;
            CheckBoxTmp.Attributes.Add("category", "HeaderAssigned");
            CheckBoxTmp.Attributes.Add("onclick", "javascript:CheckUnCheckAll(this, 'Assig" +
                DataBinder.Eval(rowUser.DataItem, "UsrId") + "')");
            string strTmp = string.Empty;

            strTmp = e.Row.Cells[1].Text.Trim();

            e.Row.Cells[1].Controls.Add(new LiteralControl(strTmp + " "));
            e.Row.Cells[1].Controls.Add(CheckBoxTmp);

            CheckBoxTmp = null;
            rowUser = null;
        }
        #region crear control asociado
        // Row checkboxes get userId "Assig" + UsrId, the same key as the header's CheckUnCheckAll
        // argument, so each user's header box acts only on that user's vertical boxes.
        if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            foreach (Control oControl in e.Row.Cells[1].Controls)
            {
                if (oControl.GetType() == typeof(HtmlInputCheckBox))
                {
                    HtmlInputCheckBox oCheckBoxTmp = oControl as HtmlInputCheckBox;
                    GridViewRow rowUser = (GridViewRow)((GridView)sender).Parent.Parent;
                    oCheckBoxTmp.Attributes.Add("userId", "Assig" +
                        DataBinder.Eval(rowUser.DataItem, "UsrId"));
                }
            }
        }
        #endregion
    }

    #endregion
}
