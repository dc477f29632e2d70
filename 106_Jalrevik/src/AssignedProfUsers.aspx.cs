/*
 * Lets an operator assign users to a profile, per organization and operational unit, through two
 * three-level grids: one lists users who do not hold the profile and one lists users who do.
 * Page_Init checks the caller's rights from the query string, then sets the culture and the
 * localized labels. Page_Load fixes the profile ID from session state, loads both grids on the
 * first request, and supplies their data again when a grid raised the postback, so paging can
 * rebind. The filter, refresh and paging handlers rebind one or both grids, and ViewState flags
 * keep an applied filter in force across later refills. The OK handler reads every
 * operational-unit checkbox on the shown pages, splits them into assign and unassign lists, saves
 * them, writes an audit entry and reloads both grids.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Net.Sockets;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Web.SessionState;
using System.Runtime.CompilerServices;

using Jalrevik.Common.WebControls;
using Jalrevik.ProfInterface;
using JALREVIK.BPMSuite.Utils.Sessions;


/// <summary>
/// Page class whose plain fields hold only per-request state. The culture, the profile IDs and the
/// child-grid labels are recomputed on every request in Page_Init and Page_Load. Filter flags,
/// filter display markers and row counts survive postbacks in ViewState.
/// </summary>
public class Profiles_Profile_AssignedProfUsers_AssignedProfUsers : ObneDex
{
    /// <summary>
    /// Culture used for every localized string. It is Spanish only when Session["Lng"] is exactly
    /// "Spanish"; any other value, or a missing session entry, gives English.
    /// </summary>
    JALREVIK.BPMSuite.Utils.Culture.Cultures m_eCulture;
    /// <summary>
    /// Profile being edited. On the first request it comes from the first entry of the session
    /// profile collection, and from Session["ProfId"] on any request where that key is set. It is
    /// passed to every load, filter and save call.
    /// </summary>
    private string strProfId;

    /// <summary>
    /// Localized header texts for the organization and operational-unit child grids. They are
    /// filled in Page_Init on every request because the child grids' RowCreated handlers read them,
    /// and those handlers also run on postbacks.
    /// </summary>
    private string strUoIdText;
    private string strUoDescriptionText;
    private string strAssignText;
    private string strOrgIdText;
    private string strOrgDescriptionText;
    private string strUosText;

    /// <summary>
    /// Logged-in user ID from the UId query parameter. It scopes the user lists whenever the caller
    /// is not SUPERADMIN.
    /// </summary>
    private string strUsrIdLogin;
    /// <summary>
    /// Caller's profile ID (the PId query parameter) in upper case. The value SUPERADMIN switches
    /// every load and filter call to the engine variants that are not scoped by user.
    /// </summary>
    private string strProfIdDefault;

    /// <summary>
    /// Fields matched by ID to the server controls declared in the page markup.
    /// </summary>
    protected HtmlHead Head1;
    protected HtmlForm frmAssignedUsers;
    protected Panel pnlFilter;
    protected HtmlTableCell tdFilterCaption;
    protected Image Image3;
    protected HtmlGenericControl spanAssingUsers;
    protected HiddenField hidState;
    protected Image Image2;
    protected HtmlGenericControl spanUsersUnAssigned;
    protected Button btnUnCheckAllUsersUnAsg;
    protected Button btnCheckAllUsersUnAsg;
    protected Button btnReverseUsersUnAsg;
    protected Panel Panel2;
    protected HtmlGenericControl spanFilter;
    protected Button btnAplicarFiltroUnAssigned;
    protected Button btnRefrescarUnAssigned;
    protected HtmlGenericControl spanUsrIdUnAssigned;
    protected TextBox txtUsrIdUnAssigned;
    protected HtmlGenericControl spanUsrFirstNameUnAssigned;
    protected TextBox txtUsrFirstNameUnAssigned;
    protected HtmlGenericControl spanUsrLastNameUnAssigned;
    protected TextBox txtUsrLastNameUnAssigned;
    protected GridView gridUnAssignedUsr;
    protected HtmlGenericControl divPagingUnAssigned;
    protected HtmlGenericControl span1;
    protected HtmlGenericControl span2;
    protected HtmlGenericControl span3;
    protected HtmlGenericControl span4;
    protected Button btnOk1;
    protected Button btnCancel1;
    protected Image Image1;
    protected HtmlGenericControl spanUsersAssigned;
    protected Button btnUnCheckAllUsersAsg;
    protected Button btnCheckAllUsersAsg;
    protected Button btnReverseUsersAsg;
    protected Panel Panel1;
    protected HtmlGenericControl spanFilter2;
    protected Button btnAplicarFiltroAssigned;
    protected Button btnRefrescarAssigned;
    protected HtmlGenericControl spanUsrIdAssigned;
    protected TextBox txtUsrIdAssigned;
    protected HtmlGenericControl spanUsrFirstNameAssigned;
    protected TextBox txtUsrFirstNameAssigned;
    protected HtmlGenericControl spanUsrLastNameAssigned;
    protected TextBox txtUsrLastNameAssigned;
    protected GridView gridAssignedUsr;
    protected HtmlGenericControl divPagingAssigned;
    protected HtmlGenericControl spanInformation2;
    protected HtmlGenericControl spanPageOneToOne2;
    protected HtmlGenericControl spanCount2;
    protected HtmlGenericControl spanUsers2;
    protected Button btnOk2;
    protected Button btnCancel2;
    protected PlaceHolder phCtl;

    /// <summary>
    /// Runs before view state is loaded: checks access, reads the caller's identity and culture,
    /// and translates the page on the first request.
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
        JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper QueryString;
        Jalrevik.ProfRights.Engine X;
        string strAccessType;


        // Query string parameters are read through a helper built from the request query string
        // and the GUID request value. btnOk_Click builds the same helper again for its audit call.
        QueryString = new JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper(Request.QueryString, Request["GUID"]);
        X = new Jalrevik.ProfRights.Engine();

        strAccessType = string.Empty;
        // Asks the rights engine for the caller's access to PrfUsers under USRSEC for profile PId.
        // A result of "0", or an empty or null string, redirects to the access-denied page with
        // the original query string; passing true ends the response, so nothing below runs for a
        // denied caller.
        strAccessType = X.USR_RGT_RgtGetAccessByPrf(QueryString.GetParam("PId"), "USRSEC", "PrfUsers");

        if (strAccessType == "0" || string.IsNullOrEmpty(strAccessType))
        {
            Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);
        }

        strUsrIdLogin = QueryString.GetParam("UId");
        // ToUpper makes the later SUPERADMIN comparisons case-insensitive with respect to the
        // query value.
        strProfIdDefault = QueryString.GetParam("PId").ToUpper();

        if (Session["Lng"] != null)
        {
            if (Session["Lng"].ToString() == "Spanish")
            {
                m_eCulture = JALREVIK.BPMSuite.Utils.Culture.Cultures.Spanish;
            }
            else
            {
                m_eCulture = JALREVIK.BPMSuite.Utils.Culture.Cultures.English;
            }
        }
        else
        {
            m_eCulture = JALREVIK.BPMSuite.Utils.Culture.Cultures.English;
        }

        // Translation and grid header texts are applied only on the first request; column header
        // text is kept in the grids' view state across postbacks.
        if (!IsPostBack)
        {
            string strGridUnAssignedId;
            string strGridAssignedId;
            // Each grid's DataSourceID is saved and emptied while TranslatePage walks the page,
            // then restored to its previous value. The translation pass therefore runs with no
            // declared data source on either grid.
            strGridUnAssignedId = gridUnAssignedUsr.DataSourceID;
            strGridAssignedId = gridAssignedUsr.DataSourceID;
            gridUnAssignedUsr.DataSourceID = string.Empty;
            gridAssignedUsr.DataSourceID = string.Empty;
            JALREVIK.BPMSuite.Utils.Culture.CultureHelper.TranslatePage(m_eCulture, this);
            gridUnAssignedUsr.DataSourceID = strGridUnAssignedId;
            gridAssignedUsr.DataSourceID = strGridAssignedId;

            // Headers of the unassigned grid come from resource keys, and the assigned grid copies
            // them, so both grids show the same headings in columns 0 to 3. Both grids must
            // therefore have at least four columns.
            gridUnAssignedUsr.Columns[0].HeaderText = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridColumnLastName", this);
            gridUnAssignedUsr.Columns[1].HeaderText = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridColumnFirstName", this);
            gridUnAssignedUsr.Columns[2].HeaderText = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridColumnUsrId", this);
            gridUnAssignedUsr.Columns[3].HeaderText = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridColumnOrganizations", this);

            gridAssignedUsr.Columns[0].HeaderText = gridUnAssignedUsr.Columns[0].HeaderText;
            gridAssignedUsr.Columns[1].HeaderText = gridUnAssignedUsr.Columns[1].HeaderText;
            gridAssignedUsr.Columns[2].HeaderText = gridUnAssignedUsr.Columns[2].HeaderText;
            gridAssignedUsr.Columns[3].HeaderText = gridUnAssignedUsr.Columns[3].HeaderText;
        }

        strUoIdText = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridColumnUoId", this);
        strUoDescriptionText = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridColumnUoDescription", this);
        strAssignText = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridColumnAssign", this);
        strOrgIdText = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridColumnOrgId", this);
        strOrgDescriptionText = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridColumnOrgDescription", this);
        strUosText = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridColumnOperationalUnits", this);
    }

    /// <summary>
    /// Runs after view state is restored and before postback event handlers, so the data bound here
    /// is the data that the paging handlers rebind.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        JALREVIK.BPMSuite.Common.Entities.UserManagerProfile.Profiles oProfiles;
        Control postBackControl;
        Jalrevik.UsrSettings.Tools oTools;

        // Exposes the resolved URLs of the plus and minus images as the global script variables
        // szPlus and szMinus, for use next to the collapsible-panel script included just below.
        string strScript =
            "var szPlus = \"" + ResolveUrl("~/Images/Plus.gif") + "\";\r\n" +
                "                var szMinus = \"" + ResolveUrl("~/Images/Minus.gif") + "\";\r\n" +
               "               ";
        Page.ClientScript.RegisterClientScriptBlock(typeof(string), "Script", strScript, true);
        Page.ClientScript.RegisterClientScriptInclude("ScriptInclude", ResolveUrl("~/Includes/CollapsablePanels.js"));

        if (!Page.IsPostBack)
        {
            // On the first request the profile comes from the Profiles collection in
            // Session["__EntitiesProf"], and its first entry is used, so the collection must hold
            // at least one profile. The ID is copied to Session["ProfId"] so later postbacks can
            // recover it.
            oProfiles = new JALREVIK.BPMSuite.Common.Entities.UserManagerProfile.Profiles();

            if (Session["__EntitiesProf"] != null)
            {
                oProfiles = (JALREVIK.BPMSuite.Common.Entities.UserManagerProfile.Profiles)Session["__EntitiesProf"];

                Session["ProfId"] = oProfiles[0].ProfId;

                this.strProfId = oProfiles[0].ProfId;
            }

            // Both grids are loaded once on the first request. On postbacks they rely on view
            // state unless a grid raised the postback or a handler refills them.
            FillUsrUnAssigned();
            FillUsrAssigned();
        }

        // On every request the session value takes precedence, so strProfId is set again on
        // postbacks, where the page fields start out empty.
        if (Session["ProfId"] != null)
        {
            this.strProfId = Session["ProfId"].ToString();
        }

        postBackControl = GetPostBackControl();

        // When a GridView raised the postback, for example through paging, both grids get their
        // DataSource again. A DataSource object is not kept across requests, and the
        // PageIndexChanging handlers that run later call DataBind on it.
        if (postBackControl != null && postBackControl.GetType() == typeof(GridView))
        {
            FillUsrUnAssigned();
            FillUsrAssigned();
        }

        oTools = new Jalrevik.UsrSettings.Tools();
        // The page size comes from the site setting UsrMngGridItemsCount and is shared by both
        // grids; int.Parse throws if the setting is not an integer.
        gridUnAssignedUsr.PageSize = int.Parse(oTools.UsrTabsGetWebSiteValue("UsrMngGridItemsCount"));
        gridAssignedUsr.PageSize = gridUnAssignedUsr.PageSize;

        // The bulk buttons call ChangeStatusCheckBoxComplex with an action (UNCHECKALL, CHECKALL
        // or REVERSE), a checkbox category and a header category. The header categories match the
        // category attribute given to the header checkboxes in the operational-unit child grids.
        // Returning the script's result lets the script cancel the postback.
        btnUnCheckAllUsersUnAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('UNCHECKALL', 'OperationalUnitUnAssigned', 'HeaderUnAssigned')");
        btnCheckAllUsersUnAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('CHECKALL', 'OperationalUnitUnAssigned', 'HeaderUnAssigned')");
        btnReverseUsersUnAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('REVERSE', 'OperationalUnitUnAssigned', 'HeaderUnAssigned')");

        btnUnCheckAllUsersAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('UNCHECKALL', 'OperationalUnitAssigned', 'HeaderAssigned')");
        btnCheckAllUsersAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('CHECKALL', 'OperationalUnitAssigned', 'HeaderAssigned')");
        btnReverseUsersAsg.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBoxComplex('REVERSE', 'OperationalUnitAssigned', 'HeaderAssigned')");

        // Both OK buttons run IsDefaultProfile with the trimmed profile ID and a localized
        // message. A false return cancels the postback, so btnOk_Click runs only when the script
        // returns true.
        btnOk1.Attributes.Add("onclick", "javascript:return IsDefaultProfile('" + strProfId.Trim() + "', '"
            + JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "altIsDefaultProfile", this) + "')");
        btnOk2.OnClientClick = btnOk1.Attributes["onclick"];
        // Cancel never posts back: it sets parent.validNavigation, sends the parent window to
        // Profiles.aspx with the current query string encoded for a JavaScript string literal, and
        // returns false. Cancel2 reuses the same handler text.
        btnCancel1.Attributes.Add("onclick", "javascript:parent.validNavigation=true;window.parent.location='../../Profiles.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false;");
        btnCancel2.Attributes.Add("onclick", btnCancel1.Attributes["onclick"]);

        // On the first request, when neither grid has a row on its first page (that is, both lists
        // are empty), a script element added to phCtl shows a localized alert in the browser.
        if (!Page.IsPostBack && gridUnAssignedUsr.Rows.Count < 1 && gridAssignedUsr.Rows.Count < 1)
        {
            HtmlGenericControl jscr = new HtmlGenericControl("script");
            jscr.Attributes.Add("language", "javascript");
            jscr.Attributes.Add("type", "text/javascript");

            jscr.InnerHtml = "alert('" + JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "altOperationalUnitUnAssigned", this) + ".');";
            phCtl.Controls.Add(jscr);

            jscr = null;
        }

        oProfiles = null;
        postBackControl = null;
    }

    /// <summary>
    /// Loads the full list of users without the profile into the unassigned grid, unless a filter
    /// is active on that grid.
    /// </summary>
    protected void FillUsrUnAssigned()
    {
        Jalrevik.ProfUsers.Engine x;
        JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.UserCollection oUserUn = null;

        // When the filter flag is set, the filter handler runs instead, so refills after OK,
        // paging or the other grid's refresh keep the filtered result. No loop arises: if the
        // filter boxes are now all empty, the handler clears the flag before calling back here,
        // and the second call takes the unfiltered path.
        if (this.ViewState["FilterUnAssigned"] != null && (bool)this.ViewState["FilterUnAssigned"])
        {
            btnAplicarFiltroUnAssigned_Click(null, null);
            return;
        }

        x = new Jalrevik.ProfUsers.Engine();
        // SUPERADMIN callers get every user without the profile; other callers get a list scoped
        // by their login ID, with an empty string as the third argument.
        if (strProfIdDefault == "SUPERADMIN")
        {
            oUserUn = x.UserUnAssignedGetAllByProf(strProfId);
        } else
        {
            oUserUn = x.UserUnAssignedGetAllByProfByUser(strProfId, strUsrIdLogin, string.Empty);
        }

        // Marks the list as unfiltered with "none", while the filter handler stores "" instead.
        // The full row count goes into ViewState because the pager row shows it on postbacks, when
        // the collection itself is no longer available.
        this.ViewState["DisplayFilterUnAssigned"] = "none";
        this.ViewState["UnAssignedRowsCount"] = oUserUn.Count.ToString();

        gridUnAssignedUsr.DataSource = oUserUn;
        gridUnAssignedUsr.DataBind();

        x = null;
        oUserUn = null;
    }

    /// <summary>
    /// Mirrors FillUsrUnAssigned for users who hold the profile, using the FilterAssigned flag, the
    /// assigned-user engine calls and the AssignedRowsCount key.
    /// </summary>
    protected void FillUsrAssigned()
    {
        Jalrevik.ProfUsers.Engine x;
        JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.UserCollection oUserAs = null;

        if (this.ViewState["FilterAssigned"] != null && (bool)this.ViewState["FilterAssigned"])
        {
            btnAplicarFiltroAssigned_Click(null, null);
            return;
        }

        x = new Jalrevik.ProfUsers.Engine();
        if (strProfIdDefault == "SUPERADMIN")
        {
            oUserAs = x.UserAssignedGetAllByProf(strProfId);
        } else
        {
            oUserAs = x.UserAssignedGetAllByProfByUser(strProfId, strUsrIdLogin, string.Empty);
        }

        this.ViewState["DisplayFilterAssigned"] = "none";
        this.ViewState["AssignedRowsCount"] = oUserAs.Count.ToString();

        gridAssignedUsr.DataSource = oUserAs;
        gridAssignedUsr.DataBind();

        x = null;
        oUserAs = null;
    }

    /// <summary>
    /// Returns the control that raised the postback, or null. Page.FindControl gives null for a
    /// name it cannot resolve, and the form scan stops at the first key that resolves to a
    /// GridView. Page_Load only tests the result for being a GridView.
    /// </summary>
    protected Control GetPostBackControl()
    {
        Control x = null;
        string p_postbackControlName = string.Empty;

        // first we will check the "__EVENTTARGET" because if post was triggered by ASP.NET event 
        // like TextBox's OnTextChange event handler this would be only place to get post back control's name
        p_postbackControlName = Page.Request.Params.Get("__EVENTTARGET");
        if (p_postbackControlName != null && p_postbackControlName != string.Empty)
        {
            x = Page.FindControl(p_postbackControlName);
        }
        else
        {
            // if __EVENTTARGET is null, iterate through the 
            // Request.Form keys to find a grid control
            foreach (string ctl in Page.Request.Form)
            {
                Control postbackcontrol1 = Page.FindControl(ctl);
                if (postbackcontrol1 is GridView)
                {
                    x = postbackcontrol1;
                    break;
                }

                postbackcontrol1 = null;
            }
        }

        return x;
    }

    /// <summary>
    /// Saves the checkbox state of both grids. Only the rows in GridView.Rows are read, and those
    /// hold the current page only, so users on other pages are not sent.
    /// </summary>
    protected void btnOk_Click(object sender, EventArgs e)
    {
        JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.UserCollection oUsersUnAssigned = new JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.UserCollection();
        JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.UserCollection oUsersAssigned = new JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.UserCollection();
        JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.User oUserUnAssigned, oUserAssigned;
        JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.Vertical oVertical;
        HtmlInputCheckBox chkMethod;
        Jalrevik.UsrInterface.Engine y;
        

        y = new Jalrevik.UsrInterface.Engine();
            
        // One Vertical object, whose Id is looked up by the name "JALREVIK BPM Suite", is shared
        // by every User built below.
        oVertical = new JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.Vertical();
        oVertical.Name = "JALREVIK BPM Suite";
        oVertical.Id = y.GetOneVerticalId(oVertical.Name);            

        // Walks the unassigned grid: the user ID comes from cell 2, the organization grid sits in
        // cell 3, and the unit grid sits in cell 2 of each organization row. User rows whose cell
        // 3 has no controls are skipped.
        foreach (GridViewRow row in gridUnAssignedUsr.Rows)
        {
            if (row != null && row.RowType == DataControlRowType.DataRow && row.Cells[3].HasControls())
            {
                string strUsrId;
                string strOrgId;
                string strUoId;

                GridView gridUnAssignedOrgChild;
                GridView gridUnAssignedUoChild;

                strUsrId = row.Cells[2].Text.Trim(); //1 nivel

                gridUnAssignedOrgChild = row.Cells[3].FindControl("gridUnAssignedOrgChild") as GridView;
                if (gridUnAssignedOrgChild != null)
                {
                    foreach (GridViewRow rowOrg in gridUnAssignedOrgChild.Rows)
                    {
                        if (rowOrg != null && rowOrg.RowType == DataControlRowType.DataRow)
                        {
                            // The organization ID comes from the lblOrgIdImage label in the
                            // organization row's first cell; the cast assumes that label is
                            // present in every data row.
                            strOrgId = ((Label)rowOrg.Cells[0].FindControl("lblOrgIdImage")).Text.Trim(); //2 nivel
                            
                            gridUnAssignedUoChild = rowOrg.Cells[2].FindControl("gridUnAssignedUoChild") as GridView;
                            if (gridUnAssignedUoChild != null)
                            {
                                foreach (GridViewRow rowUo in gridUnAssignedUoChild.Rows)
                                {
                                    if (rowUo != null && rowUo.RowType == DataControlRowType.DataRow)
                                    {
                                        strUoId = ((Label)rowUo.Cells[0].FindControl("lblUoIdImage")).Text.Trim(); //3 nivel

                                        // Each operational-unit row yields its own User with one
                                        // organization holding one unit. A user with two units in
                                        // one organization is therefore sent as two User entries.
                                        oUserUnAssigned = new JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.User();
                                        oUserUnAssigned.UsrId = strUsrId;

                                        JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.Organizations org = new JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.Organizations();
                                        org.OrgId = strOrgId;

                                        JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.OperationalUnits uo = new JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.OperationalUnits();
                                        uo.UoId = strUoId;
                                        org.OperationalUnitsCollection.Add(uo);

                                        oUserUnAssigned.OrganizationsCollection.Add(org);
                                        oUserUnAssigned.VerticalCollection.Add(oVertical);

                                        // In the unassigned grid, a checked box puts the unit in
                                        // the assign list and an unchecked box puts it in the
                                        // unassign list; a row without chkUnAssignedGridUo is not
                                        // sent. Example: user U1, organization O1, unit A checked
                                        // and unit B unchecked gives (U1,O1,A) in oUsersAssigned
                                        // and (U1,O1,B) in oUsersUnAssigned.
                                        chkMethod = rowUo.Cells[2].FindControl("chkUnAssignedGridUo") as HtmlInputCheckBox;
                                        if (chkMethod != null)
                                        {
                                            if (!chkMethod.Checked)
                                            {
                                                oUsersUnAssigned.Add(oUserUnAssigned);
                                            } else
                                            {
                                                oUsersAssigned.Add(oUserUnAssigned);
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

        // The assigned grid is walked the same way, except that its user rows are not filtered on
        // cell 3 having controls, and the checkbox is searched in the whole unit row rather than
        // in cell 2.
        foreach (GridViewRow row in gridAssignedUsr.Rows)
        {
            if (row != null && row.RowType == DataControlRowType.DataRow)
            {
                string strUsrId;
                string strOrgId;
                string strUoId;

                GridView gridAssignedOrgChild;
                GridView gridAssignedUoChild;

                strUsrId = row.Cells[2].Text.Trim(); //1 nivel

                gridAssignedOrgChild = row.Cells[3].FindControl("gridAssignedOrgChild") as GridView;
                if (gridAssignedOrgChild != null)
                {
                    foreach (GridViewRow rowOrg in gridAssignedOrgChild.Rows)
                    {
                        if (rowOrg != null && rowOrg.RowType == DataControlRowType.DataRow)
                        {
                            strOrgId = ((Label)rowOrg.Cells[0].FindControl("lblOrgIdImage")).Text.Trim(); //2 nivel

                            gridAssignedUoChild = rowOrg.Cells[2].FindControl("gridAssignedUoChild") as GridView;                            
                            if (gridAssignedUoChild != null)
                            {
                                foreach (GridViewRow rowUo in gridAssignedUoChild.Rows)
                                {
                                    if (rowUo != null && rowUo.RowType == DataControlRowType.DataRow)
                                    {
                                        strUoId = ((Label)rowUo.Cells[0].FindControl("lblUoIdImage")).Text.Trim(); //3 nivel

                                        oUserAssigned = new JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.User();
                                        oUserAssigned.UsrId = strUsrId;

                                        JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.Organizations org = new JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.Organizations();
                                        org.OrgId = strOrgId;

                                        JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.OperationalUnits uo = new JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.OperationalUnits();
                                        uo.UoId = strUoId;

                                        org.OperationalUnitsCollection.Add(uo);

                                        oUserAssigned.OrganizationsCollection.Add(org);
                                        oUserAssigned.VerticalCollection.Add(oVertical);

                                        // A checked box keeps the unit in the assign list and an
                                        // unchecked box moves it to the unassign list, so both
                                        // grids feed the same two lists and the engine receives
                                        // the full visible state.
                                        chkMethod = rowUo.FindControl("chkAssignedGridUo") as HtmlInputCheckBox;
                                        if (chkMethod != null)
                                        {
                                            if (chkMethod.Checked)
                                            {
                                                oUsersAssigned.Add(oUserAssigned);
                                            }
                                            else
                                            {
                                                oUsersUnAssigned.Add(oUserAssigned);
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

        string strMessageForTranslate, strMessageForAudit;

        strMessageForTranslate = null;
        strMessageForAudit = null;

        // Both lists go to the engine in one call. It fills the two ref strings, one holding a
        // message for translation and one holding audit text, and both are passed unchanged to the
        // audit entry.
        new Jalrevik.ProfUsers.Engine().UsersAddToProfile(strProfId, oUsersUnAssigned, oUsersAssigned, ref strMessageForTranslate, ref strMessageForAudit);

        JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper QueryString;
        Jalrevik.AuditInterface.Engine AuditObject;

        QueryString = new JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper(Request.QueryString, Request["GUID"]);
        AuditObject = new Jalrevik.AuditInterface.Engine();

        // The audit entry is recorded against the UId query parameter; the numeric arguments are
        // passed as they stand.
        AuditObject.AddUsrAudit(QueryString.GetParam("UId"), 7, 2, 17, strMessageForTranslate, null, strMessageForAudit);

        // Both grids are reloaded, still honouring any active filter, so they show the saved
        // state.
        FillUsrUnAssigned();
        FillUsrAssigned();

        oUsersUnAssigned = null;
        oUsersAssigned = null;
        oUserUnAssigned = null;
        oUserAssigned = null;
        oVertical = null;
        chkMethod = null;
        y = null;
    }

    /// <summary>
    /// Applies the assigned-grid filter from the three trimmed textboxes. If at least one box is
    /// non-empty, the filtered query runs (scoped by login unless the caller is SUPERADMIN), the
    /// grid is bound, the count is stored and the flag is set, after which FillUsrAssigned keeps
    /// calling back here. If all three are empty, the flag is cleared and the full list is loaded
    /// instead.
    /// </summary>
    protected void btnAplicarFiltroAssigned_Click(object sender, EventArgs e)
    {
        Jalrevik.ProfUsers.Engine y;
        JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.UserCollection oUserAs = null;
        string strUsrId = string.Empty;
        string strUsrFirstName = string.Empty;
        string strUsrLastName = string.Empty;

        strUsrId = txtUsrIdAssigned.Text.Trim();
        strUsrFirstName = txtUsrFirstNameAssigned.Text.Trim();
        strUsrLastName = txtUsrLastNameAssigned.Text.Trim();

        if (strUsrId != string.Empty || strUsrFirstName != string.Empty || strUsrLastName != string.Empty)
        {
            y = new Jalrevik.ProfUsers.Engine();

            if (strProfIdDefault =="SUPERADMIN")
            {
                oUserAs = y.UserAssignedGetAllByProfByWhere(strProfId, strUsrId, strUsrFirstName, strUsrLastName);
            } else
            {
                oUserAs = y.UserAssignedGetAllByProfByWhereByUser(strProfId, strUsrId, strUsrFirstName, strUsrLastName, strUsrIdLogin);
            }

            gridAssignedUsr.DataSource = oUserAs;
            gridAssignedUsr.DataBind();

            this.ViewState["AssignedRowsCount"] = oUserAs.Count.ToString();
            this.ViewState["FilterAssigned"] = true;
            // The empty string marks the assigned list as filtered; the unfiltered load stores
            // "none" under the same key.
            this.ViewState["DisplayFilterAssigned"] = "";
            y = null;
            oUserAs = null;
        } else
        {
            this.ViewState["FilterAssigned"] = false;
            // Clearing the flag first is what keeps FillUsrAssigned from calling straight back
            // into this handler.
            FillUsrAssigned();
        }
    }

    /// <summary>
    /// Clears only the assigned filter, then reloads both grids; the unassigned grid keeps its own
    /// filter because FillUsrUnAssigned still honours its flag. The page index is reset to 0 and
    /// the textboxes are emptied to match the cleared filter.
    /// </summary>
    protected void btnRefrescarAssigned_Click(object sender, EventArgs e)
    {
        this.ViewState["FilterAssigned"] = false;
        FillUsrUnAssigned();
        FillUsrAssigned();
        gridAssignedUsr.PageIndex = 0;
        txtUsrIdAssigned.Text = string.Empty;
        txtUsrFirstNameAssigned.Text = string.Empty;
        txtUsrLastNameAssigned.Text = string.Empty;
        this.ViewState["DisplayFilterAssigned"] = "none";
    }

    /// <summary>
    /// Same as the assigned filter handler, but for the unassigned grid, with its own textboxes,
    /// flag, count key and display marker.
    /// </summary>
    protected void btnAplicarFiltroUnAssigned_Click(object sender, EventArgs e)
    {
        Jalrevik.ProfUsers.Engine x;
        JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.UserCollection oUserUn = null;
        string strUsrId = string.Empty;
        string strUsrFirstName = string.Empty;
        string strUsrLastName = string.Empty;

        strUsrId = txtUsrIdUnAssigned.Text.Trim();
        strUsrFirstName = txtUsrFirstNameUnAssigned.Text.Trim();
        strUsrLastName = txtUsrLastNameUnAssigned.Text.Trim();

        if (strUsrId != string.Empty || strUsrFirstName != string.Empty || strUsrLastName != string.Empty)
        {
            x = new Jalrevik.ProfUsers.Engine();
            if (strProfIdDefault == "SUPERADMIN")
            {
                oUserUn = x.UserUnAssignedGetAllByProfByWhere(strProfId, strUsrId, strUsrFirstName, strUsrLastName);
            } else
            {
                oUserUn = x.UserUnAssignedGetAllByProfByWhereByUser(strProfId, strUsrId, strUsrFirstName, strUsrLastName, strUsrIdLogin);
            }

            gridUnAssignedUsr.DataSource = oUserUn;
            gridUnAssignedUsr.DataBind();

            this.ViewState["UnAssignedRowsCount"] = oUserUn.Count.ToString();
            this.ViewState["FilterUnAssigned"] = true;
            this.ViewState["DisplayFilterUnAssigned"] = "";
            x = null;
            oUserUn = null;
        } else
        {
            this.ViewState["FilterUnAssigned"] = false;
            FillUsrUnAssigned();
        }
    }

    /// <summary>
    /// Same as the assigned refresh, but it clears only the unassigned filter and resets the
    /// unassigned grid's page index and textboxes.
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

    #region GridUnAssigned

    /// <summary>
    /// A GridView does not display its pager row when there is only one page, so the page and count
    /// text built in RowCreated is not visible then. divPagingUnAssigned is shown when PageCount is
    /// below 2 and hidden once the grid has two or more pages.
    /// </summary>
    protected void gridUnAssignedUsr_DataBound(object sender, EventArgs e)
    {
        if (gridUnAssignedUsr.PageCount < 2)
        {
            divPagingUnAssigned.Visible = true;            
        } else
        {
            divPagingUnAssigned.Visible = false;
        }
    }

    protected void gridUnAssignedUsr_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Header)
        {
            foreach (TableCell cell in e.Row.Cells)
            {
                if (cell.HasControls())
                {
                    Response.Write(cell.Controls[0].ToString());
                    Response.End();
                }
            }
        }

        // For the pager row, the grid's generated page links move into the right cell of a
        // two-cell table, and the left cell gets "Information: Page X of Y | Count: N users" from
        // localized strings. Example: PageIndex 1, PageCount 4 and UnAssignedRowsCount "37" give
        // "Page 2 of 4 | Count: 37 users". N falls back to "0" when ViewState holds no count.
        if (e.Row != null && e.Row.RowType == DataControlRowType.Pager)
        {
            LiteralControl ltrInformation, ltrPage, ltrOf, ltrCount, ltrUsr;
            Table tblPagerContainer = new Table();
            int iCurrentPage;
            string strTotalRows;

            tblPagerContainer.BorderWidth = 0;
            tblPagerContainer.Width = Unit.Percentage(100);
            // The table is rebuilt in RowCreated on every request, so it is kept out of view
            // state.
            tblPagerContainer.EnableViewState = false;
            tblPagerContainer.Rows.Add(new TableRow());
            tblPagerContainer.Rows[0].Cells.Add(new TableCell());
            tblPagerContainer.Rows[0].Cells.Add(new TableCell());
            tblPagerContainer.Rows[0].Cells[0].Width = Unit.Percentage(50);

            ltrInformation = new LiteralControl();
            ltrInformation.ID = "ltrInformation";
            ltrPage = new LiteralControl();
            ltrPage.ID = "ltrPage";
            ltrOf = new LiteralControl();
            ltrOf.ID = "ltrOf";
            ltrCount = new LiteralControl();
            ltrCount.ID = "ltrCount";
            ltrUsr = new LiteralControl();
            ltrUsr.ID = "ltrUsr";

            ltrInformation.Text = "<b>" + JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridPagingInformation", this) + ": </b>";
            ltrPage.Text = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridPagingPage", this) + " ";
            ltrOf.Text = " " + JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridPagingOf", this) + " ";
            ltrCount.Text = "<b>" + JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridPagingCount", this) + ": </b>";
            ltrUsr.Text = " " + JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridPagingUsers", this);

            iCurrentPage = gridUnAssignedUsr.PageIndex + 1;
            if (this.ViewState["UnAssignedRowsCount"] != null)
            {
                strTotalRows = this.ViewState["UnAssignedRowsCount"].ToString();
            } else
            {
                strTotalRows = "0";
            }

            tblPagerContainer.Rows[0].Cells[0].Controls.Add(ltrInformation);
            tblPagerContainer.Rows[0].Cells[0].Controls.Add(ltrPage);
            tblPagerContainer.Rows[0].Cells[0].Controls.Add(new LiteralControl(iCurrentPage.ToString()));
            tblPagerContainer.Rows[0].Cells[0].Controls.Add(ltrOf);
            tblPagerContainer.Rows[0].Cells[0].Controls.Add(new LiteralControl(gridUnAssignedUsr.PageCount.ToString()));
            tblPagerContainer.Rows[0].Cells[0].Controls.Add(new LiteralControl(" | "));
            tblPagerContainer.Rows[0].Cells[0].Controls.Add(ltrCount);
            // N is the size of the whole result stored at bind time, not the number of rows on the
            // current page.
            tblPagerContainer.Rows[0].Cells[0].Controls.Add(new LiteralControl(strTotalRows));
            tblPagerContainer.Rows[0].Cells[0].Controls.Add(ltrUsr);
            tblPagerContainer.Rows[0].Cells[0].HorizontalAlign = HorizontalAlign.Left;

            // The links are copied to an ArrayList first: adding a control to another collection
            // removes it from e.Row.Cells[0].Controls, and changing that collection while
            // enumerating it would throw.
            foreach (Control item in new System.Collections.ArrayList(e.Row.Cells[0].Controls))
            {
                tblPagerContainer.Rows[0].Cells[1].Controls.Add(item);
            }

            tblPagerContainer.Rows[0].Cells[1].HorizontalAlign = HorizontalAlign.Right;
            e.Row.Cells[0].Controls.Add(tblPagerContainer);
            e.Row.Cells[0].ForeColor = System.Drawing.Color.Black;

            tblPagerContainer = null;
            ltrInformation = null;
            ltrPage = null;
            ltrOf = null;
            ltrCount = null;
            ltrUsr = null;
        }
    }

    /// <summary>
    /// Rebinds with the DataSource that Page_Load set again because a GridView raised this
    /// postback; without that, DataBind would have no data.
    /// </summary>
    protected void gridUnAssignedUsr_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gridUnAssignedUsr.PageIndex = e.NewPageIndex;
        gridUnAssignedUsr.DataBind();
    }

    /// <summary>
    /// Replaces the header texts of each organization child grid with the localized labels computed
    /// in Page_Init.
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
    /// Besides the localized texts, the header's cell 2 gets a small table holding its text and a
    /// select-all checkbox with category HeaderUnAssigned. The parent user/organization row is
    /// reached through sender.Parent.Parent (grid, then cell, then row), and its DataItem supplies
    /// OrgId and UsrIdParent, so the parent row must be data bound at this point.
    /// </summary>
    protected void gridUnAssignedUoChild_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[0].Text = strUoIdText;
            e.Row.Cells[1].Text = strUoDescriptionText;
            e.Row.Cells[2].Text = strAssignText;

            HtmlTable oHTableAssign;
            HtmlTableCell oHTableCell1, oHTableCell2;
            HtmlTableRow oHTableRow;
            HtmlInputCheckBox chkAssignedByUO = new HtmlInputCheckBox();
            GridViewRow parentItem1 = ((GridView)sender).Parent.Parent as GridViewRow;
            chkAssignedByUO.Attributes.Add("category", "HeaderUnAssigned");

            // Key passed to CheckUnCheckAll: for OrgId O1 and UsrIdParent U7 it is UnAssigO1-U7,
            // the same value written below to the organizationId attribute of that group's row
            // checkboxes.
            chkAssignedByUO.Attributes.Add("onclick", "javascript:CheckUnCheckAll(this, " + "'" + "UnAssig" + DataBinder.Eval(parentItem1.DataItem, "OrgId") + "-" + DataBinder.Eval(parentItem1.DataItem, "UsrIdParent") + "'" + ")");

            string strText;
            // The header text is read back after being set above and placed next to the checkbox,
            // because a table cell that has child controls renders them instead of its Text.
            strText = e.Row.Cells[2].Text.Trim();

            oHTableAssign = new HtmlTable();
            oHTableCell1 = new HtmlTableCell();
            oHTableCell2 = new HtmlTableCell();
            oHTableRow = new HtmlTableRow();

            oHTableCell1.Controls.Add(new LiteralControl(strText + " "));

            oHTableCell2.Controls.Add(chkAssignedByUO);

            oHTableRow.Cells.Add(oHTableCell1);
            oHTableRow.Cells.Add(oHTableCell2);

            oHTableAssign.Rows.Add(oHTableRow);
            oHTableAssign.Style.Add(HtmlTextWriterStyle.VerticalAlign, "middle");
            oHTableAssign.CellSpacing = 0;

            e.Row.Cells[2].Controls.Add(oHTableAssign);

            oHTableAssign = null;
            oHTableCell1 = null;
            oHTableCell2 = null;
            oHTableRow = null;
            chkAssignedByUO = null;
            parentItem1 = null;

        }

        // For data rows, every HtmlInputCheckBox placed directly in cell 2 gets organizationId set
        // to the same key as its header checkbox, tying it to that user and organization group on
        // the client.
        if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            foreach (Control ctl in e.Row.Cells[2].Controls)
            {
                if (ctl.GetType() == typeof(HtmlInputCheckBox))
                {
                    HtmlInputCheckBox chkAssignedByOrganization = (ctl as HtmlInputCheckBox);

                    GridViewRow parentItem = ((GridView)sender).Parent.Parent as GridViewRow;

                    chkAssignedByOrganization.Attributes.Add("organizationId", "UnAssig" + DataBinder.Eval(parentItem.DataItem, "OrgId") + "-" + DataBinder.Eval(parentItem.DataItem, "UsrIdParent"));
                }
            }

        }
    }


    #endregion

    #region GridAssigned

    /// <summary>
    /// Same rule as the unassigned grid: divPagingAssigned is visible only while the grid has fewer
    /// than two pages.
    /// </summary>
    protected void gridAssignedUsr_DataBound(object sender, EventArgs e)
    {
        if (gridAssignedUsr.PageCount < 2)
        {
            divPagingAssigned.Visible = true;            
        } else
        {
            divPagingAssigned.Visible = false;
        }
    }

    /// <summary>
    /// Same pager layout as the unassigned grid, using AssignedRowsCount; header rows of this grid
    /// are left untouched.
    /// </summary>
    protected void gridAssignedUsr_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Pager)
        {
            LiteralControl ltrInformation, ltrPage, ltrOf, ltrCount, ltrUsr;
            Table tblPagerContainer = new Table();
            int iCurrentPage;
            string strTotalRows;

            tblPagerContainer.BorderWidth = 0;
            tblPagerContainer.Width = Unit.Percentage(100);
            tblPagerContainer.EnableViewState = false;
            tblPagerContainer.Rows.Add(new TableRow());
            tblPagerContainer.Rows[0].Cells.Add(new TableCell());
            tblPagerContainer.Rows[0].Cells.Add(new TableCell());
            tblPagerContainer.Rows[0].Cells[0].Width = Unit.Percentage(50);

            ltrInformation = new LiteralControl();
            ltrInformation.ID = "ltrInformation";
            ltrPage = new LiteralControl();
            ltrPage.ID = "ltrPage";
            ltrOf = new LiteralControl();
            ltrOf.ID = "ltrOf";
            ltrCount = new LiteralControl();
            ltrCount.ID = "ltrCount";
            ltrUsr = new LiteralControl();
            ltrUsr.ID = "ltrUsr";

            ltrInformation.Text = "<b>" + JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridPagingInformation", this) + ": </b>";
            ltrPage.Text = JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridPagingPage", this) + " ";
            ltrOf.Text = " " + JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridPagingOf", this) + " ";
            ltrCount.Text = "<b>" + JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridPagingCount", this) + ": </b>";
            ltrUsr.Text = " " + JALREVIK.BPMSuite.Utils.Culture.CultureHelper.GetCustomString(m_eCulture, "gridPagingUsers", this);

            iCurrentPage = gridAssignedUsr.PageIndex + 1;
            if (this.ViewState["AssignedRowsCount"] != null)
            {
                strTotalRows = this.ViewState["AssignedRowsCount"].ToString();
            } else
            {
                strTotalRows = "0";
            }

            tblPagerContainer.Rows[0].Cells[0].Controls.Add(ltrInformation);
            tblPagerContainer.Rows[0].Cells[0].Controls.Add(ltrPage);
            tblPagerContainer.Rows[0].Cells[0].Controls.Add(new LiteralControl(iCurrentPage.ToString()));
            tblPagerContainer.Rows[0].Cells[0].Controls.Add(ltrOf);
            tblPagerContainer.Rows[0].Cells[0].Controls.Add(new LiteralControl(gridAssignedUsr.PageCount.ToString()));
            tblPagerContainer.Rows[0].Cells[0].Controls.Add(new LiteralControl(" | "));
            tblPagerContainer.Rows[0].Cells[0].Controls.Add(ltrCount);
            tblPagerContainer.Rows[0].Cells[0].Controls.Add(new LiteralControl(strTotalRows));
            tblPagerContainer.Rows[0].Cells[0].Controls.Add(ltrUsr);
            tblPagerContainer.Rows[0].Cells[0].HorizontalAlign = HorizontalAlign.Left;

            foreach (Control item in new System.Collections.ArrayList(e.Row.Cells[0].Controls))
            {
                tblPagerContainer.Rows[0].Cells[1].Controls.Add(item);
            }

            tblPagerContainer.Rows[0].Cells[1].HorizontalAlign = HorizontalAlign.Right;
            e.Row.Cells[0].Controls.Add(tblPagerContainer);
            e.Row.Cells[0].ForeColor = System.Drawing.Color.Black;

            tblPagerContainer = null;
            ltrInformation = null;
            ltrPage = null;
            ltrOf = null;
            ltrCount = null;
            ltrUsr = null;
        }
    }

    /// <summary>
    /// Relies on the DataSource that Page_Load set again after a GridView postback, as the
    /// unassigned grid does.
    /// </summary>
    protected void gridAssignedUsr_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gridAssignedUsr.PageIndex = e.NewPageIndex;
        gridAssignedUsr.DataBind();
    }

    /// <summary>
    /// Applies the localized organization labels to the header of each assigned organization child
    /// grid.
    /// </summary>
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
    /// Builds the same header table and select-all checkbox as the unassigned unit grid, with
    /// category HeaderAssigned, and tags the data-row checkboxes to match.
    /// </summary>
    protected void gridAssignedUoChild_RowCreated(object sender, GridViewRowEventArgs e)
    {

        if (e.Row != null && e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[0].Text = strUoIdText;
            e.Row.Cells[1].Text = strUoDescriptionText;
            e.Row.Cells[2].Text = strAssignText;

            HtmlInputCheckBox chkAssignedByUO;
            HtmlTable oHTableAssign;
            HtmlTableCell oHTableCell1, oHTableCell2;
            HtmlTableRow oHTableRow;

            GridViewRow parentItem1 = ((GridView)sender).Parent.Parent as GridViewRow;
            chkAssignedByUO = new HtmlInputCheckBox();
            chkAssignedByUO.Attributes.Add("category", "HeaderAssigned");

            // Uses the Assig prefix, so for the same organization and user these keys differ from
            // the unassigned grid's UnAssig keys.
            chkAssignedByUO.Attributes.Add("onclick", "javascript:CheckUnCheckAll(this, " + "'" + "Assig" + DataBinder.Eval(parentItem1.DataItem, "OrgId") + "-" + DataBinder.Eval(parentItem1.DataItem, "UsrIdParent") + "'" + ")");

            string strText;
            strText = e.Row.Cells[2].Text.Trim();

            oHTableAssign = new HtmlTable();
            oHTableCell1 = new HtmlTableCell();
            oHTableCell2 = new HtmlTableCell();
            oHTableRow = new HtmlTableRow();
        

            oHTableCell1.Controls.Add(new LiteralControl(strText + " "));

            oHTableCell2.Controls.Add(chkAssignedByUO);
            

            oHTableRow.Cells.Add(oHTableCell1);
            oHTableRow.Cells.Add(oHTableCell2);

            oHTableAssign.Rows.Add(oHTableRow);
            oHTableAssign.Style.Add(HtmlTextWriterStyle.VerticalAlign, "middle");
            oHTableAssign.CellSpacing = 0;

            e.Row.Cells[2].Controls.Add(oHTableAssign);

            oHTableAssign = null;
            oHTableCell1 = null;
            oHTableCell2 = null;
            oHTableRow = null;
            chkAssignedByUO = null;
            parentItem1 = null;


        }

        if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            foreach (Control ctl in e.Row.Cells[2].Controls)
            {
                if (ctl.GetType() == typeof(HtmlInputCheckBox))
                {
                    HtmlInputCheckBox chkAssignedByOrganization = (ctl as HtmlInputCheckBox);

                    GridViewRow parentItem = ((GridView)sender).Parent.Parent as GridViewRow;

                    chkAssignedByOrganization.Attributes.Add("organizationId", "Assig" + DataBinder.Eval(parentItem.DataItem, "OrgId") + "-" + DataBinder.Eval(parentItem.DataItem, "UsrIdParent"));
                }
            }

        }
    }

    /// <summary>
    /// After each unit child grid binds, stamps every chkAssignedGridUo with usrid and orgid from
    /// the parent row's data item, and with uoid from the trimmed lblUoIdImage text. The uoid
    /// attribute is skipped when the label is missing, and nothing is stamped when the grid's
    /// grandparent is not a GridViewRow.
    /// </summary>
    protected void gridAssignedUoChild_DataBound(object sender, EventArgs e)
    {
        //check the assign checkbox by user not by userid
        GridView gridAssignedChild = sender as GridView;

        if (gridAssignedChild != null)
        {
            Label lblUoId;
            HtmlInputCheckBox chkMethod;            
            GridViewRow parentItem = gridAssignedChild.Parent.Parent as GridViewRow;
            if (parentItem != null)
            {
                foreach (GridViewRow row in gridAssignedChild.Rows)
                {
                    if (row.RowType == DataControlRowType.DataRow)
                    {
                        chkMethod = row.Cells[2].FindControl("chkAssignedGridUo") as HtmlInputCheckBox;
                        if (chkMethod != null)
                        {
                            chkMethod.Attributes.Add("usrid", DataBinder.Eval(parentItem.DataItem, "UsrIdParent").ToString());
                            chkMethod.Attributes.Add("orgid", DataBinder.Eval(parentItem.DataItem, "OrgId").ToString());

                            lblUoId = row.Cells[0].FindControl("lblUoIdImage") as Label;                            
                            if (lblUoId != null)
                            {
                                chkMethod.Attributes.Add("uoid", lblUoId.Text.Trim());
                            }
                        }
                    }
                }
            }
        }
    }


    #endregion
}
