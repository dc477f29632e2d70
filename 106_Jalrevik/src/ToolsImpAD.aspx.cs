/*
 * Lets a user with the ADSI right search a directory server for groups by name prefix, tick users
 * in those groups and import them into a chosen organization and unit, and also saves the
 * directory login settings. The search result is kept in Session["lstADGroups"] as a list of
 * ADGroup entries, and each group's Id equals its list index. The checkbox, expand, edit and
 * paging handlers read that list, change one entry, write it back and rebind the groups grid
 * through BoundDataGrid. On each postback, Page_Load copies the checkbox states from the nested
 * user grids into the session list before any click handler runs, so the import sees what was
 * ticked. The list is cleared on first load and by the filter button, and either one forces a new
 * directory query.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.DirectoryServices;
using System.Text.RegularExpressions;
using System.Transactions;
using System.Collections.Generic;
using System.Text;

using System.DirectoryServices;
using System.DirectoryServices.Protocols;

using Jalrevik.UsrSettings;
using Jalrevik.UsrInterface;
using Jalrevik.UoInterface;
using Jalrevik.UoOrganizations;
using Jalrevik.Common.WebControls;
using Jalrevik.ProfInterface;
using Jalrevik.ProfLanguages;
using Jalrevik.OrgInterface;
using Jalrevik.ProfRights;
using Jalrevik.ToolsInterface;
using System.IO;

using JALREVIK.BPMSuite.Common.Entities.UserManagerVertical;

using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.Sessions;
using JALREVIK.BPMSuite.Utils.DigitalGate;

public partial class ToolsImpAD : ObneDex
{
    #region Atributos
    /// <summary>
    /// Reads and writes the stored directory settings (LDAPServer, Enabled and the external login
    /// flag); the two engines below load the unit list and the organization list.
    /// </summary>
    private Tools oEngineTools = new Tools();
    private Jalrevik.ToolsInterface.Engine oEngineToolsUo = new Jalrevik.ToolsInterface.Engine();
    private Jalrevik.ToolsInterface.Engine oEngineOrg = new Jalrevik.ToolsInterface.Engine();
    /// <summary>
    /// Working copy of the session group list; handlers load it from the session, change it, store
    /// it back and set it to null. BoundDataGrid declares a local of the same name that hides this
    /// field.
    /// </summary>
    private List<ADGroup> lstGroup;
    /// <summary>
    /// Only a starting value, because Page_Init always assigns the culture before anything uses it.
    /// </summary>
    private Cultures m_eCulture = JALREVIK.BPMSuite.Utils.Culture.Cultures.Spanish;
    /// <summary>
    /// Set in Page_Load from the "UId" query parameter and passed to ImportUsers as the user who
    /// performs the import.
    /// </summary>
    private string strUsrIdLogin;

    /// <summary>
    /// Filled through the out parameter of ImportUsers with the user names it reports as
    /// duplicates.
    /// </summary>
    private List<string> _lstUsrDuplicates = new List<string>();
    /// <summary>
    /// Resolved to site-relative URLs in Page_Init; the plus image marks a collapsed group and the
    /// minus image marks an expanded group.
    /// </summary>
    private string imgPlus;
    private string imgMinus;

    /// <summary>
    /// Set on every Page_Load; it gates gridVerticals_RowDataBound and is passed to the client-side
    /// validation of the import button.
    /// </summary>
    private bool blnExistAnyVertical = false;
    private string strVerticalsImagePath = String.Empty;

    /// <summary>
    /// Filled in Page_Load only when verticals are installed: the user types go into each
    /// vertical's dropdown, and the two strings are the localized labels for the main type and for
    /// every other type.
    /// </summary>
    private string[] aUserTypes;
    private string strFullUserType;
    private string strTrimmedUserType;
    #endregion Atributos

    #region Metodos
    /// <summary>
    /// Carga todos los valores de los usuarios activos de AD
    /// </summary>
    private void BoundDataGrid()
    {
        // These separators are stripped from a group name to build its suggested name. For
        // example, "Sales Team-North.A" becomes "SalesTeamNorthA".
        string[] form = { " " , ",", ".", "_", "-" };
        // Only user names made of letters, digits, underscore, hyphen and dot are imported. For
        // example, "j.doe" is kept and "j doe" is skipped.
        string pattern = @"^[a-zA-Z0-9_\-\.]+$";
        // The directory is queried only when no cached result exists. Otherwise the cached list is
        // rebound, so paging, editing and selections keep their state across postbacks.
        if (Session["lstADGroups"] == null)
        {
            List<ADGroup> lstGroup = new List<ADGroup>();
            try
            {
                string domain = txtADDomain.Text.Trim();
                // Reads the server's first naming context to use as the search root; if the server
                // reports none, the path ends in a bare "/".
                string szBaseDn = GetBaseDNs(domain);
                // Binds anonymously with no user name or password.
                using (DirectoryEntry root = new DirectoryEntry("LDAP://" + domain + "/" + szBaseDn, null, null, AuthenticationTypes.None))
                {
                    // Matches groups (objectCategory Group or objectClass posixGroup) whose cn
                    // starts with the filter text. Escaping makes a typed "*" match literally, and
                    // an empty filter gives "cn=*", which matches every group.
                    using (DirectorySearcher searchGroups = new DirectorySearcher(root, string.Format("(&((|(objectCategory=Group)(objectClass=posixGroup)))(cn={0}*))", EscapeLdapFilterValue(txtGroupFilter.Text.Trim()))))
                    {
                        SearchResultCollection resultGroups = searchGroups.FindAll();

                        if (resultGroups != null)
                        {
                            foreach (SearchResult result in resultGroups)
                            {
                                // Active Directory groups carry "name", while posix groups may
                                // only have "cn".
                                string szSearior = result.Properties.Contains("name") ? "name" : "cn";
                                if (result.Properties.Contains(szSearior))
                                {
                                    ADGroup newGroup = new ADGroup();
                                    newGroup.Member = new List<ADMember>();
                                    newGroup.Users = new List<ADUser>();
                                    newGroup.Name = result.Properties[szSearior][0].ToString();
                                    newGroup.SugestedName = newGroup.Name;
                                    foreach (string item in form)
                                    {
                                        newGroup.SugestedName = newGroup.SugestedName.Replace(item,"");
                                    }

                                    // Every group starts collapsed, with Expanded set to "none"
                                    // and the plus image; ActualizarNodoDeGrupo switches it
                                    // between "none" and empty.
                                    newGroup.Expanded = "none";
                                    newGroup.Image = imgPlus;
                                    // Active Directory groups list members as distinguished names
                                    // in "member", and posix groups list user ids in "memberuid";
                                    // each value is kept as raw text to resolve below.
                                    string szMember = result.Properties.Contains("member")?"member":"memberuid";
                                    if (result.Properties.Contains(szMember))
                                    {
                                        for (int intCounter = 0; intCounter < result.Properties[szMember].Count; intCounter++)
                                        {
                                            newGroup.Member.Add(new ADMember(result.Properties[szMember][intCounter].ToString()));
                                        }
                                    }
                                    lstGroup.Add(newGroup);
                                }
                            }
                        }
                    }

                    // Caches resolved members by their member string, so a user listed in several
                    // groups is looked up only once. A member that failed to resolve is not cached
                    // and is queried again for each group that lists it.
                    Dictionary<string, ADUser> lstAltUsers = new Dictionary<string, ADUser>();

                    foreach (ADGroup group in lstGroup)
                    {
                        foreach (ADMember member in group.Member)
                        {
                            if (lstAltUsers.ContainsKey(member.Name))
                            {
                                group.Users.Add(lstAltUsers[member.Name]);
                                continue;
                            }
                            // The member text can be a distinguished name or a plain uid, so the
                            // filter tries it against distinguishedName, cn and uid, for objects
                            // of class user or person.
                            string szMemberFilter = EscapeLdapFilterValue(member.Name);
                            using (DirectorySearcher searchUsers = new DirectorySearcher(root, "(&(|(objectClass=user)(objectClass=person))(|(distinguishedName=" + szMemberFilter + ")(cn=" + szMemberFilter + ")(uid=" + szMemberFilter + ")))", null, System.DirectoryServices.SearchScope.Subtree))
                            {
                                // FindOne returns the first match or null; a member with no
                                // matching user object is skipped.
                                SearchResult resultUser = searchUsers.FindOne();

                                if (resultUser == null)
                                    continue;

                                // Active Directory stores the login in samaccountname, and posix
                                // directories store it in uid; a user that has neither is skipped.
                                string szSearior = resultUser.Properties.Contains("samaccountname") ? "samaccountname" : "uid";
                                if (resultUser.Properties.Contains(szSearior) == false)
                                    continue;

                                string szUserName = resultUser.Properties[szSearior][0].ToString();
                                if (System.Text.RegularExpressions.Regex.IsMatch(szUserName, pattern) == false)
                                    continue;

                                ADUser altUser = new ADUser();
                                altUser.Username = szUserName;

                                // A missing attribute yields an empty value collection, so the
                                // Count checks leave a name or mail field unset instead of
                                // throwing.
                                if (resultUser.Properties["givenname"].Count > 0)
                                    altUser.FirstName = resultUser.Properties["givenname"][0].ToString();
                                if (resultUser.Properties["sn"].Count > 0)
                                    altUser.LastName = resultUser.Properties["sn"][0].ToString();
                                if (resultUser.Properties["mail"].Count > 0)
                                    altUser.Mail = resultUser.Properties["mail"][0].ToString();

                                group.Users.Add(altUser);
                                lstAltUsers.Add(member.Name, altUser);
                            }
                        }
                    }
                }

                // Groups that ended up with no users are dropped, and the rest get consecutive Ids
                // starting at 0, so each Id equals the list index the selection handlers use. For
                // example, groups A with 3 users, B with 0 users and C with 1 user become A with
                // Id 0 and C with Id 1. Each user gets its group's Id.
                int intId = 0;
                List<ADGroup> lstActiveGroups = new List<ADGroup>();

                for (int intGroup = 0; intGroup < lstGroup.Count; intGroup++)
                {
                    ADGroup group = lstGroup[intGroup];
                    if (group.Users.Count <= 0)
                        continue;

                    group.Id = intId;

                    List<ADUser> lstActiveUsers = new List<ADUser>();
                    for (int intUser = 0; intUser < group.Users.Count; intUser++)
                    {
                        ADUser user = group.Users[intUser];
                        user.Id = intId;
                        lstActiveUsers.Add(user);
                    }
                    group.Users = lstActiveUsers;
                    lstActiveUsers = null;

                    lstActiveGroups.Add(group);
                    intId++;
                }
                lstGroup = lstActiveGroups;
                lstActiveGroups = null;

                // The result is cached only on success. After a failure the session stays null,
                // the grid shows its empty text, and the next call queries again.
                Session["lstADGroups"] = lstGroup;

                ScriptManager.RegisterStartupScript(this, GetType(), "ServerControlScript", "calcHeight('ContentArea');", true);
            }
            catch (Exception ex)
            {
                // The alert text is chosen by the exception source: errors raised from
                // System.DirectoryServices (including its Protocols namespace, which GetBaseDNs
                // uses) get the wrong-domain message, and any other error gets the generic search
                // error.
                string szScript = "//<![CDATA[\n";
                szScript += "alert(\"{0}\");\n calcHeight('ContentArea');";
                szScript += "//]]>\n";

                string szMessage = string.Empty;
                if (ex.Source.Contains("System.DirectoryServices") == true)
                    szMessage = CultureHelper.GetCustomString(m_eCulture, "alertDominioIncorrecto", this);
                else
                    szMessage = CultureHelper.GetCustomString(m_eCulture, "alertErrorBusqueda", this);

                ScriptManager.RegisterStartupScript(this, GetType(), "ServerControlScript", string.Format(szScript, szMessage), true);
            }
            lstGroup = null;
        }

        // Binds from the session in every case, including right after a failed query.
        gvwADGroups.DataSource = Session["lstADGroups"];
        gvwADGroups.DataBind();
    }

    /// <summary>
    /// Escapa los caracteres especiales de un valor para usarlo en un filtro LDAP
    /// </summary>
    /// <param name="pszValue"></param>
    /// <returns></returns>
    private static string EscapeLdapFilterValue(string pszValue)
    {
        // Null or empty input is returned unchanged, so an empty group filter turns into "cn=*" in
        // the caller.
        if (string.IsNullOrEmpty(pszValue))
            return pszValue;

        StringBuilder sbEscaped = new StringBuilder();
        // Each special filter character becomes a backslash and its two-digit hex code in one
        // pass, so the backslashes added here are never escaped again. For example, "a*(b)"
        // becomes "a\2a\28b\29".
        foreach (char c in pszValue)
        {
            switch (c)
            {
                case '\\':
                    sbEscaped.Append(@"\5c");
                    break;
                case '*':
                    sbEscaped.Append(@"\2a");
                    break;
                case '(':
                    sbEscaped.Append(@"\28");
                    break;
                case ')':
                    sbEscaped.Append(@"\29");
                    break;
                case '\0':
                    sbEscaped.Append(@"\00");
                    break;
                default:
                    sbEscaped.Append(c);
                    break;
            }
        }
        return sbEscaped.ToString();
    }

    /// <summary>
    /// Busca los namingContexts del servidor LDAP
    /// </summary>
    /// <param name="pszServerNameOrIP"></param>
    /// <returns></returns>
    private string GetBaseDNs(string pszServerNameOrIP)
    {
        string szBaseDNs = string.Empty;

        // Queries the server's root entry: an anonymous LDAP v3 search with a null base DN, base
        // scope and the filter "(objectclass=*)". A connection failure throws and is handled by
        // BoundDataGrid's catch.
        System.DirectoryServices.Protocols.LdapConnection oConnection = new System.DirectoryServices.Protocols.LdapConnection(pszServerNameOrIP);

        // Configura la conexion
        oConnection.AuthType = System.DirectoryServices.Protocols.AuthType.Anonymous;
        oConnection.SessionOptions.ProtocolVersion = 3;

        // "*" asks for all user attributes and "+" for operational attributes, so namingContexts
        // is returned even by servers that treat it as operational.
        string[] atDesiredAttributes = new string[] { "+", "*" };
        System.DirectoryServices.Protocols.SearchRequest oSearchRequest = new System.DirectoryServices.Protocols.SearchRequest(null, "(objectclass=*)",
            System.DirectoryServices.Protocols.SearchScope.Base, atDesiredAttributes);

        System.DirectoryServices.Protocols.SearchResponse oSearchResponse = (System.DirectoryServices.Protocols.SearchResponse)oConnection.SendRequest(oSearchRequest);

        if(oSearchResponse.Entries != null && oSearchResponse.Entries.Count > 0)
        {
            System.DirectoryServices.Protocols.SearchResultEntry oResult = oSearchResponse.Entries[0];

            if(oResult.Attributes != null && oResult.Attributes.Contains("namingContexts") == true)
            {
                // When the server lists several naming contexts, only the first value is used; the
                // method returns an empty string when there are no entries or no namingContexts.
                szBaseDNs = (string)oSearchResponse.Entries[0].Attributes["namingContexts"].GetValues(typeof(string))[0];
            }
        }
        return szBaseDNs;
    }
    #endregion Metodos

    /// <summary>
    /// Configuracion de idiomas e imagenes de la pagina
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
        // Only the exact value "Spanish" selects Spanish; any other value or a missing setting
        // selects English.
        if (Session["Lng"] != null)
        {
            if (Session["Lng"].ToString() == "Spanish")
                m_eCulture = Cultures.Spanish;
            else
                m_eCulture = Cultures.English;
        }
        else
            m_eCulture = Cultures.English;

        // Resolved here because BoundDataGrid and ActualizarNodoDeGrupo, which run from Page_Load
        // onward, assign these URLs to groups.
        imgMinus = Page.ResolveUrl("~/Images/Minus.gif");
        imgPlus = Page.ResolveUrl("~/Images/Plus.gif");
    }//Page_Init

    /// <summary>
    /// Evento que dispara la carga de la pagina
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        QueryStringHelper oQSHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);

        //Verificacion de derechos de ventana
        #region Verificacion global de derecho de vetana

        strUsrIdLogin = oQSHelper.GetParam("UId");

        // Verificacion global de derecho de ventana
        Jalrevik.ProfRights.Engine ProfRgts = new Jalrevik.ProfRights.Engine();
        // Users whose profile (the PId parameter) has no ADSI right on USR, shown by "0" or an
        // empty answer, are redirected with endResponse true, so the rest of the page lifecycle
        // does not run.
        if (ProfRgts.USR_RGT_RgtGetAccessByPrf(oQSHelper.GetParam("PId"), "USR", "ADSI") == "0"
            || string.IsNullOrEmpty(ProfRgts.USR_RGT_RgtGetAccessByPrf(oQSHelper.GetParam("PId"), "USR", "ADSI")))
        {
            Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);
        }
        ProfRgts = null;
        #endregion Verificacion global de derecho de vetana

        // The header indexes below must match the column order of the grids in the page markup.
        CultureHelper.TranslatePage(m_eCulture, this);
        gvwADGroups.EmptyDataText = CultureHelper.GetCustomString(m_eCulture, "noResultado", this);
        gvwADGroups.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "HeadGroupUsers", this);
        gvwADGroups.Columns[3].HeaderText = CultureHelper.GetCustomString(m_eCulture, "HeadGroupName", this);
        gvwADGroups.Columns[4].HeaderText = CultureHelper.GetCustomString(m_eCulture, "HeadSugestedName", this);

        gridVerticals.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "vtlId", this);
        gridVerticals.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "vtlTypeUser", this);
        gridVerticals.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "vtlAssign", this);

        if (IsPostBack == false) //Primera carga de pagina
        {
            // Fills the organizations and then calls the change handler directly, so the unit list
            // starts with the units of the first organization.
            ddlOrg.DataSource = oEngineOrg.MsvGetAllOrg();
            ddlOrg.DataTextField = "OrgDescription";
            ddlOrg.DataValueField = "OrgId";
            ddlOrg.DataBind();
            ddlOrg_SelectedIndexChanged(null, null);

            // Drops any group list left in the session from an earlier visit, so the grid starts
            // empty until the user filters.
            Session["lstADGroups"] = null;
            HtmlGenericControl libarray = new HtmlGenericControl("script");
            libarray.Attributes.Add("language", "javascript");
            libarray.Attributes.Add("type", "text/javascript");

            phTmp.Controls.Clear();
            phTmp.Controls.Add(libarray);
            libarray = null;

            //Cargar LDAPServer
            txtLDAPServer.Text = oEngineTools.UsrTabsGetADValue("LDAPServer");
            // The enable box is ticked when either login mode is stored as on; the radio buttons
            // below then show which mode it is.
            if (oEngineTools.UsrTabsGetADValue("Enabled").ToString() == "1" || oEngineTools.UsrTabsGetExternalLoginValue())
                chkEnableAD.Checked = true;
            else
                chkEnableAD.Checked = false;

            if (oEngineTools.UsrTabsGetExternalLoginValue())
                rbtnExternalLogin.Checked = true;
            else
                rbtnLDAPServer.Checked = true;

            //Registrar llamada js
            btnImportar.Attributes.Add("OnClick", "javascript:calcHeight('ContentArea');");
        }
        else // Postback
        {
            // A postback whose event argument contains "ChangeGroupStatus" carries a group Id
            // after the first '='. For example, "ChangeGroupStatus=3" gives "3", which toggles
            // group 3 and asks for a rebind so the change shows.
            bool blnRefreshUI = false;

            if (Request["__EVENTARGUMENT"] != null && Request["__EVENTARGUMENT"].Contains("ChangeGroupStatus") == true)
            {
                int intPos = Request["__EVENTARGUMENT"].IndexOf('=');
                string inId = Request["__EVENTARGUMENT"].Substring(intPos+1);
                ActualizarNodoDeGrupo(inId);
                blnRefreshUI = true;
            }

            // Runs on every postback before the click and checkbox handlers, so they and the
            // import work on the selections currently shown.
            ActualizarUsuariosSel(blnRefreshUI);
        }

        Jalrevik.UsrInterface.Engine oEngineUsers = new Jalrevik.UsrInterface.Engine();

        // Primero verificamos si estan instalados la verticales
        if (oEngineUsers.IsOnlyJalrevikBPMSuiteInstalled() == true)
        {
            // With only the base suite installed, the verticals section is hidden and the import
            // does not require any vertical choice.
            blnExistAnyVertical = false;
            divVerticals.Visible = false;
        }
        else// Estan instaladas las verticales
        {
            blnExistAnyVertical = true;
            divVerticals.Visible = true;

            // User types and labels are loaded on every request because gridVerticals_RowDataBound
            // needs them whenever that grid binds; the grid itself is bound only on first load and
            // is restored from view state after that.
            aUserTypes = oEngineUsers.GetAllUserTypes();

            strFullUserType = CultureHelper.GetCustomString(m_eCulture, "MainUserType", this);
            strTrimmedUserType = CultureHelper.GetCustomString(m_eCulture, "SecundaryUserType", this);

            Verticals vrtls = oEngineUsers.GetAllVerticals();

            if (IsPostBack == false)
            {
                gridVerticals.DataSource = vrtls.VerticalCollection;
                gridVerticals.DataBind();
            }
        }

        // Before posting back, the client function receives the vertical flag as a JavaScript
        // boolean and the localized warning; if it returns false, the postback is cancelled.
        btnImportar.OnClientClick = "javascript:return ValidateMsvCreation(" + blnExistAnyVertical.ToString().ToLower() + ", '" + CultureHelper.GetCustomString(m_eCulture, "altAssignVerticals", this) + "')";
    }//Page_Load

    /// <summary>
    /// Clic del boton Guardar
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnGuardar_Click(object sender, EventArgs e)
    {
        //Guardar LDAPServer
        oEngineTools.UsrTabsSetADValue("LDAPServer", txtLDAPServer.Text);
        // Maps the two controls onto the two stored flags: enabled with external login stores
        // Enabled "0" and external "1"; enabled with the LDAP server stores "1" and "0"; disabled
        // stores "0" for both. Page_Load reverses this when it fills the controls.
        if (chkEnableAD.Checked == true)
        {
            if (rbtnExternalLogin.Checked == true)
            {
                oEngineTools.UsrTabsSetADValue("Enabled", "0");
                oEngineTools.UsrTabsSetExternalLoginValue("1");
            }
            else
            {
                oEngineTools.UsrTabsSetADValue("Enabled", "1");
                oEngineTools.UsrTabsSetExternalLoginValue("0");
            }
        }
        else
        {
            oEngineTools.UsrTabsSetADValue("Enabled", "0");
            oEngineTools.UsrTabsSetExternalLoginValue("0");
        }

        //Guardado de Log
        QueryStringHelper oQSHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);

        Jalrevik.AuditInterface.Engine oAudit = new Jalrevik.AuditInterface.Engine();
        // Records an audit entry for the UId user with the fixed codes used for this save action.
        oAudit.AddUsrAudit(oQSHelper.GetParam("UId"), 7, 9, 29, null, null, null);

        string szScript = "alert(\"" + CultureHelper.GetCustomString(m_eCulture, "alertGuardadoSuccessfull", this) + "\");";
        ScriptManager.RegisterStartupScript(this, GetType(), "ServerControlScript", szScript, true);
    }//btnGuardar_Click

    /// <summary>
    /// Clic del boton Importar
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnImportar_Click(object sender, EventArgs e)
    {
        // Selections were already copied from the screen into this list by Page_Load, which runs
        // before this handler.
        lstGroup = (List<ADGroup>)Session["lstADGroups"];

        bool blnExistAnySelect = false;

        if (lstGroup != null)
        {
            foreach (ADGroup group in lstGroup)
            {
                // The import goes ahead only if at least one user in any group is selected;
                // otherwise the user is asked to select users.
                if (group.Users.Exists(delegate(ADUser u) { return u.Selected; }))
                {
                    blnExistAnySelect = true;
                    break;
                }
            }
        }

        if (blnExistAnySelect == true)
        {
            try
            {
                // Obtenemos el objeto Verticals seleccionado por el usuario
                Verticals _vrtlsSel = ObtenerVerticalesSel();
                // Transformamos el objeto anterior agregando el id de selección por cada vertical
                Verticals _vrtlsSelId = ObtenerVerticalesId(_vrtlsSel);

                Jalrevik.ToolsInterface.Engine oEngineUsrTools = new Jalrevik.ToolsInterface.Engine();
                // The organization and unit come from the two dropdowns; ImportUsers returns the
                // names it found as duplicates.
                oEngineUsrTools.ImportUsers(lstGroup, ddlOrg.SelectedItem.Value.Trim(), ddlUo.SelectedValue.ToString(), strUsrIdLogin, _vrtlsSelId, _vrtlsSel, out _lstUsrDuplicates);

                //Guardado de Log
                QueryStringHelper oQSHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);

                Jalrevik.AuditInterface.Engine oAudit = new Jalrevik.AuditInterface.Engine();
                oAudit.AddUsrAudit(oQSHelper.GetParam("UId"), 7, 9, 30, null, null, null);

                if (_lstUsrDuplicates.Count == 0)
                {
                    string szScript = "alert(\"" + CultureHelper.GetCustomString(m_eCulture, "alertFinalizada", this) + "\");";
                    ScriptManager.RegisterStartupScript(this, GetType(), "ServerControlScript", szScript, true);
                }
                else
                {
                    String _szUsersDuplicates = String.Empty;
                    // Each duplicate name is appended with a leading comma and a trailing space.
                    // For example, ["ana","bo"] gives ", ana , bo ", which follows the localized
                    // messages in the alert.
                    _lstUsrDuplicates.ForEach(delegate(String _usr)
                    {
                        _szUsersDuplicates += ", " + _usr + " ";
                    });
                    string szScript = "alert(\"" + CultureHelper.GetCustomString(m_eCulture, "alertFinalizada", this) + CultureHelper.GetCustomString(m_eCulture, "alertUsuariosDuplicados", this) + _szUsersDuplicates + "\");";
                    ScriptManager.RegisterStartupScript(this, GetType(), "ServerControlScript", szScript, true);
                }
            }
            catch (Exception ex)
            {
                // Any failure from the vertical lookup, the import or the audit is shown to the
                // user as the exception message.
                string szScript = "alert(\"" + ex.Message + "\");";
                ScriptManager.RegisterStartupScript(this, GetType(), "ServerControlScript", szScript, true);
            }
        }
        else //No hay usuarios seleccionados
        {
            string szScript = "alert(\"" + CultureHelper.GetCustomString(m_eCulture, "alertSelUsuarios", this) + "\");";
            ScriptManager.RegisterStartupScript(this, GetType(), "ServerControlScript", szScript, true);
        }

        lstGroup = null;
    }

    /// <summary>
    /// Clic del boton Filtrar
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnFiltrar_Click(object sender, EventArgs e)
    {
        // Clearing the cache makes BoundDataGrid query the directory again with the current domain
        // and filter.
        Session["lstADGroups"] = null;
        BoundDataGrid();
    }

    /// <summary>
    /// paginacion del grid y sub grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvwADUsers_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        ((GridView)sender).PageIndex = e.NewPageIndex;
        // Only the groups grid is rebound here; for any other grid that raises this event, only
        // its page index is changed.
        if (sender.Equals(gvwADGroups))
            BoundDataGrid();
    }

    /// <summary>
    /// Seteo inicial para los spans de texto
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvwADUsers_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // Cell 2 of each groups-grid row holds the expand label and the nested user grid; rows
        // with fewer cells are skipped.
        if (e.Row.Cells.Count > 2)
        {
            HtmlGenericControl spnExpnd = (HtmlGenericControl)e.Row.Cells[2].FindControl("spnExpand");

            if (spnExpnd != null)
                spnExpnd.InnerText = CultureHelper.GetCustomString(m_eCulture, "spnExpand", this);

            GridView gvwADUsers = (GridView)e.Row.Cells[2].FindControl("gvwADUsers");
            // Headers are set only when the nested grid has more than four columns, because
            // columns 1 to 4 are written.
            if (gvwADUsers != null && gvwADUsers.Columns.Count > 4)
            {
                gvwADUsers.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "HeadLastName", this);
                gvwADUsers.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "HeadFirstName", this);
                gvwADUsers.Columns[3].HeaderText = CultureHelper.GetCustomString(m_eCulture, "HeadMail", this);
                gvwADUsers.Columns[4].HeaderText = CultureHelper.GetCustomString(m_eCulture, "HeadUserName", this);
            }
        }
    }

    /// <summary>
    /// Clic en los encabezados de columna para el ordenamiento
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvwADUsers_Sorting(object sender, GridViewSortEventArgs e)
    {

    }

    /// <summary>
    /// Clic en el boton Editar
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvwADGroups_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // Edit mode is applied by rebinding from the cached list.
        gvwADGroups.EditIndex = e.NewEditIndex;
        BoundDataGrid();
    }

    /// <summary>
    /// Clic en el boton Cancelar edicion
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvwADGroups_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        // An edit index of -1 leaves edit mode.
        gvwADGroups.EditIndex = -1;
        BoundDataGrid();
    }

    /// <summary>
    /// Clic en el boton Actualizar
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvwADGroups_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        // The suggested name is edited in the first control of cell 4; an empty or blank value
        // cancels the update and shows an alert.
        if (!String.IsNullOrEmpty(((TextBox)gvwADGroups.Rows[e.RowIndex].Cells[4].Controls[0]).Text.Trim()))
        {
            lstGroup = (List<ADGroup>)Session["lstADGroups"];

            int intPos = e.RowIndex;

            // The row index counts from the top of the current page, so the page offset is added
            // to reach the list index. For example, page index 2 with page size 10 and row 3 gives
            // entry 23.
            if (gvwADGroups.PageIndex > 0)
                intPos += gvwADGroups.PageIndex * gvwADGroups.PageSize;

            ADGroup group = lstGroup[intPos];
            // Removing the entry and inserting it again at the same index puts the updated group
            // back in its slot, so list order and the Id-to-index mapping stay the same.
            lstGroup.RemoveAt(intPos);

            group.SugestedName = ((TextBox)gvwADGroups.Rows[e.RowIndex].Cells[4].Controls[0]).Text.Trim();
            lstGroup.Insert(intPos, group);
            Session["lstADGroups"] = lstGroup;
            lstGroup = null;
            gvwADGroups.EditIndex = -1;
            BoundDataGrid();
        }
        else
        {
            e.Cancel = true;
            string szScript = "alert(\"" + CultureHelper.GetCustomString(m_eCulture, "alertNombreSugerido", this) + "\");";
            ScriptManager.RegisterStartupScript(this, GetType(), "ServerControlScript", szScript, true);
        }
    }

    /// <summary>
    /// Seleccion de usuario selecciona y deselecciona todos los nodos en el grupo
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void chkSelGroup_CheckedChanged(object sender, EventArgs e)
    {
        bool isChecked = ((CheckBox)sender).Checked;
        // The selId attribute holds the group's Id, which equals its index in the session list.
        int selId = Convert.ToInt32(((CheckBox)sender).Attributes["selId"]);
        int gridId = selId;

        lstGroup = (List<ADGroup>)Session["lstADGroups"];
        ADGroup group = lstGroup[gridId];
        lstGroup.RemoveAt(gridId);
        // The visible row is the Id minus the page offset. For example, Id 12 on page index 1 with
        // page size 10 is row 2.
        if (gvwADGroups.PageIndex > 0)
            selId -= gvwADGroups.PageIndex * gvwADGroups.PageSize;
        // Controls[3] of cell 2 is taken as the nested user grid, so this depends on the control
        // order in the row template.
        GridView gvwADUsers = (GridView)gvwADGroups.Rows[selId].Cells[2].Controls[3];

        group.Selected = isChecked;

        // The group's state is copied to every user, and each updated user goes back into its own
        // slot.
        for (int intCounter = 0; intCounter < group.Users.Count; intCounter++)
        {
            ADUser user = group.Users[intCounter];
            group.Users.RemoveAt(intCounter);
            user.Selected = isChecked;
            group.Users.Insert(intCounter, user);

        }

        // Ticks or clears every checkbox in the nested grid to match, before the rebind below
        // redraws from the session list.
        foreach (GridViewRow row in gvwADUsers.Rows)
        {
            ((CheckBox)row.Cells[0].Controls[1]).Checked = isChecked;
        }

        lstGroup.Insert(gridId, group);
        Session["lstADGroups"] = lstGroup;
        lstGroup = null;

        gvwADUsers = null;
        BoundDataGrid();
    }

    /// <summary>
    /// Seleccion de usuario selecciona y deselecciona los nodos y los padres.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void chkSelUser_CheckedChanged(object sender, EventArgs e)
    {
        bool isChecked = ((CheckBox)sender).Checked;
        string userName = ((CheckBox)sender).Attributes["selUser"];
        // selUser names the user, and selId gives the group index, which is turned into a page row
        // the same way as in chkSelGroup_CheckedChanged.
        int selId = Convert.ToInt32(((CheckBox)sender).Attributes["selId"]);
        int gridId = selId;
        lstGroup = (List<ADGroup>)Session["lstADGroups"];
        ADGroup group = lstGroup[gridId];
        lstGroup.RemoveAt(gridId);
        if (gvwADGroups.PageIndex > 0)
            selId -= gvwADGroups.PageIndex * gvwADGroups.PageSize;
        GridView gvwADUsers = (GridView)gvwADGroups.Rows[selId].Cells[2].Controls[3];

        for (int intCounter = 0; intCounter < group.Users.Count; intCounter++)
        {
            ADUser user = group.Users[intCounter];
            group.Users.RemoveAt(intCounter);
            // Only users with the clicked user name change; every other user keeps its selection.
            if (user.Username == userName)
                user.Selected = (user.Username == userName && isChecked);
            group.Users.Insert(intCounter, user);
        }

        foreach (GridViewRow row in gvwADUsers.Rows)
        {
            // Cell 4 of the nested grid shows the user name and is used to find the matching
            // checkbox row.
            if (row.Cells[4].Text == userName)
                ((CheckBox)row.Cells[0].Controls[1]).Checked = (row.Cells[4].Text == userName && isChecked);
        }

        lstGroup.Insert(gridId, group);
        Session["lstADGroups"] = lstGroup;
        lstGroup = null;
        gvwADUsers = null;

        BoundDataGrid();
    }

    /// <summary>
    /// Cambio de expanded a children(metodo, propiedad)
    /// </summary>
    /// <param name="psz_Id"></param>
    private void ActualizarNodoDeGrupo(string psz_Id)
    {
        // Empty input is ignored, and an Id outside the cached list leaves everything unchanged;
        // text that is not a number makes Convert.ToInt32 throw.
        if (!String.IsNullOrEmpty(psz_Id))
        {
            int id = Convert.ToInt32(psz_Id);
            List<ADGroup> lstGroup;
            lstGroup = (List<ADGroup>)Session["lstADGroups"];

            if (lstGroup != null && id < lstGroup.Count)
            {
                ADGroup group = lstGroup[id];

                // An empty Expanded value means the group is open, so it is closed with the plus
                // image; any other value opens it with the minus image.
                if (group.Expanded == "")
                {
                    group.Expanded = "none";
                    group.Image = imgPlus;
                }
                else
                {
                    group.Expanded = "";
                    group.Image = imgMinus;
                }

                lstGroup.RemoveAt(id);
                lstGroup.Insert(id, group);

                Session["lstADGroups"] = lstGroup;
            }
        }
    }

    /// <summary>
    /// Actualizacion de datos de seleccion de checkbox.
    /// </summary>
    /// <param name="pbActualizaUI"></param>
    private void ActualizarUsuariosSel(bool pbActualizaUI)
    {
        List<ADGroup> lstGroups = (List<ADGroup>)Session["lstADGroups"];

        if (lstGroups != null && gvwADGroups != null)
        {
            int intIndex;
            foreach (GridViewRow row in gvwADGroups.Rows)
            {
                // Each nested grid carries its group index in its selId attribute; a grid without
                // a numeric value is skipped.
                GridView gvwADUsers = (GridView)row.Cells[2].FindControl("gvwADUsers");
                if (gvwADUsers != null && int.TryParse(gvwADUsers.Attributes["selId"].ToString(), out intIndex))
                {
                    foreach (GridViewRow dr in gvwADUsers.Rows)
                    {
                        // Cell 4 holds the user name and the second control of cell 0 holds the
                        // checkbox, matching the row layout used by the checkbox handlers.
                        string szUser = dr.Cells[4].Text;
                        bool blnSelection = ((CheckBox)dr.Cells[0].Controls[1]).Checked;

                        int intCounter = 0;
                        // Only the first user with that name in the group is considered, and it is
                        // rewritten only when its stored selection differs from the checkbox.
                        foreach (ADUser user in lstGroups[intIndex].Users)
                        {
                            if (user.Username == szUser)
                            {
                                ADUser usr = lstGroups[intIndex].Users[intCounter];
                                if (usr.Selected == blnSelection)
                                    break;
                                usr.Selected = blnSelection;
                                lstGroups[intIndex].Users.RemoveAt(intCounter);
                                lstGroups[intIndex].Users.Insert(intCounter, usr);
                                break;
                            }
                            intCounter++;
                        }
                    }
                }
            }

            Session["lstADGroups"] = lstGroups;

            // The grid is rebound only when asked; otherwise the postback's event handler does its
            // own rebind.
            if (pbActualizaUI)
            {
                gvwADGroups.DataSource = lstGroups;
                gvwADGroups.DataBind();
            }
        }
    }

    /// <summary>
    /// Clic del control provisto por ASP al momento de cambiar el elemento seleccionado
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlOrg_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Clears the unit list first, so units from the previous organization do not remain after
        // the new bind.
        ddlUo.Items.Clear();
        ddlUo.DataSource = oEngineToolsUo.MsvGetAllUoByOrg(ddlOrg.SelectedValue.ToString());
        ddlUo.DataTextField = "UoDescription";
        ddlUo.DataValueField = "UoId";
        ddlUo.DataBind();
    }

    protected void gridVerticals_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Runs only for data rows, and only when verticals are installed, because aUserTypes and
        // the labels are loaded only in that case.
        if (blnExistAnyVertical && e != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            Image _img;
            string _szId = e.Row.Cells[0].Text.Trim();
            string _szFileExtImg = ".ico";

            _img = new Image();
            // Uses the vertical's own .ico file when it exists and the generic organization icon
            // when it does not; the image and a literal with the id are added to the id cell so
            // the icon shows beside the id.
            if (File.Exists(strVerticalsImagePath + @"\" + _szId + _szFileExtImg))
                _img.ImageUrl = @"~/../Images/VerticalsImages/" + _szId + _szFileExtImg;
            else
                _img.ImageUrl = @"~/Images/Organization16.gif";

            _img.Width = _img.Height = Unit.Pixel(16);
            _img.ImageAlign = ImageAlign.AbsMiddle;
            e.Row.Cells[0].Controls.Add(_img);
            e.Row.Cells[0].Controls.Add(new LiteralControl(" " + _szId));

            // Loops over a copy of the cell's controls, because a dropdown may be removed from the
            // live collection inside the loop.
            foreach (Control item in new System.Collections.ArrayList(e.Row.Cells[1].Controls))
            {
                if (item.GetType() == typeof(DropDownList))
                {
                    // The one vertical whose id, uppercased and with spaces removed, equals the
                    // fixed name checked here gets no user-type dropdown.
                    if (e.Row.Cells[0].Text.ToString().Trim().ToUpper().Replace(" ", "") == "PECTRABPMSUITE")
                    {
                        e.Row.Cells[1].Controls.Remove(item);
                        continue;
                    }

                    DropDownList _ddlMacUserType = item as DropDownList;
                    // Each user type becomes one item with the raw type as its value. For example,
                    // with types "UsrMain" and "UsrLite", "UsrMain" gets the main label and is
                    // selected, and "UsrLite" gets the secondary label.
                    foreach (string uType in aUserTypes)
                    {
                        ListItem _li = new ListItem();
                        if (uType.Trim().ToUpper() == "USRMAIN")
                        {
                            _li.Text = strFullUserType;
                            _li.Selected = true;
                            _ddlMacUserType.Attributes["userTypeName"] = uType.Trim();
                        }
                        else
                            _li.Text = strTrimmedUserType;
                        _li.Value = uType;
                        _ddlMacUserType.Items.Add(_li);
                    }
                }
            }
            _img = null;
        }
    }

    /// <summary>
    /// Builds one Vertical for each data row whose chkSelVertical box is ticked. The id cell text
    /// is used as both Id and Description, and the user type starts as "UsrMain".
    /// </summary>
    private Verticals ObtenerVerticalesSel()
    {
        Verticals _vrtls = new Verticals();
        if (gridVerticals != null && gridVerticals.Rows.Count > 0)
        {
            Vertical _vrtl;
            DropDownList _ddlUType;

            foreach (GridViewRow row in gridVerticals.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow && row.Cells[2].FindControl("chkSelVertical") != null && (row.Cells[2].FindControl("chkSelVertical") as CheckBox).Checked == true)
                {
                    _vrtl = new Vertical();
                    _vrtl.Id = row.Cells[0].Text.Trim();
                    _vrtl.Description = _vrtl.Id;
                    _vrtl.UserType = "UsrMain";

                    _ddlUType = row.Cells[1].FindControl("ddlUserType") as DropDownList;

                    // The dropdown's value replaces the default only when a dropdown exists and
                    // has a non-blank selection, so a vertical whose dropdown was removed keeps
                    // "UsrMain".
                    if (_ddlUType != null && !_ddlUType.SelectedValue.Trim().Equals(string.Empty))
                        _vrtl.UserType = _ddlUType.SelectedValue.Trim();

                    _vrtls.Add(_vrtl);

                    _vrtl = null;
                }
            }
        }
        return _vrtls;
    }

    /// <summary>
    /// Copies each vertical in the same order, keeping its Description and UserType, and replaces
    /// the Id with the value the user engine returns for that Description.
    /// </summary>
    private Verticals ObtenerVerticalesId(Verticals poVerticales)
    {
        Verticals _vrtlsId = new Verticals();
        Vertical _vrtlId;
        Jalrevik.UsrInterface.Engine oEngine = new Jalrevik.UsrInterface.Engine();
        foreach (Vertical vrtl in poVerticales)
        {
            _vrtlId = new Vertical();
            _vrtlId.Id = oEngine.GetOneVerticalId(vrtl.Description).ToString();
            _vrtlId.Description = vrtl.Description;
            _vrtlId.UserType = vrtl.UserType;
            _vrtlsId.Add(_vrtlId);
        }
        return _vrtlsId;
    }
}
