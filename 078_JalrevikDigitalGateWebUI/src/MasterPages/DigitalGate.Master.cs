/*
 * Runs a master page that sets up a user session from query-string parameters, builds a navigation
 * tree of business processes or catalogs from remote PDGS calls, shows news, a sensor marquee and
 * localised labels, and turns tree, menu and toolbar clicks into redirects to container pages.
 * State crosses requests through Session keys such as Query, TreeViewMode, TreeViewXml,
 * LoadTreeView, ShowMarquee and PageLayout. Every remote call opens a TalraNor.PDGSClient, invokes
 * one method with a ParamList-serialised request and closes it. Click handlers run after Page_Load
 * and rely on the m_oQuery and objQueryStringHelper it prepares.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using System.Xml;
using System.ServiceModel;
using Jalrevik.DigitalGate.Web.UI.TalraNor;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using System.Collections.Specialized;
using CustomControls;
using System.Collections.Generic;

namespace Jalrevik.DigitalGate.Web.UI.MasterPages
{
    public partial class DigitalGate : System.Web.UI.MasterPage
    {
        /// <summary>
        /// Rebuilt in every Page_Load from the incoming query string and the request GUID. Handlers
        /// add parameters to it and read GetEncryptedQueryString to build outgoing links, so every
        /// link built later in a request starts from the parameters accumulated on this one object.
        /// </summary>
        private QueryStringHelper objQueryStringHelper;
        /// <summary>
        /// Per-request reference to the Query object held in Session["Query"]. It starts null on
        /// each request and is filled by Page_Load, or lazily by the loaders, which re-read the
        /// session when it is still null.
        /// </summary>
        private JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query m_oQuery = null;

        /// <summary>
        /// Parameter names shared by the incoming query string, the outgoing encrypted query
        /// strings and the name=value data packed into tree node values, so changing one of these
        /// constants changes all of those uses at once.
        /// </summary>
        private const string c_ORGID = "OId";
        private const string c_UOID = "UoId";
        private const string c_PROFID = "PId";
        private const string c_NODEKEY = "NodeKey";
        private const string c_NODETYPE = "NodeType";
        private const string c_CONNECTOR = "ConnectorType";

        #region Control Definition

        

        /// <summary>
        /// Runs after the page's event handlers, so link text and script references are set on
        /// every request that was not ended by a redirect. Each service link's own text is used as
        /// a format string, with {0} filled by the application path and {1} by the page theme.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            this.lnkAnl.Text = string.Format(this.lnkAnl.Text, Helper.GetApplicationPath(), this.Page.Theme);
            this.lnkBam.Text = string.Format(this.lnkBam.Text, Helper.GetApplicationPath(), this.Page.Theme);
            this.lnkBmp.Text = string.Format(this.lnkBmp.Text, Helper.GetApplicationPath(), this.Page.Theme);
            this.lnkDvw.Text = string.Format(this.lnkDvw.Text, Helper.GetApplicationPath(), this.Page.Theme);
            this.lnkSns.Text = string.Format(this.lnkSns.Text, Helper.GetApplicationPath(), this.Page.Theme);
            this.lnkSDB.Text = string.Format(this.lnkSDB.Text, Helper.GetApplicationPath(), this.Page.Theme);

            // Every script path is the application path plus "Includes/" plus the file name, and
            // the references are appended to the ScriptManager in this fixed sequence.
            string script_string = "{0}Includes/{1}";
            this.scrManager.Scripts.Add(new ScriptReference(string.Format(script_string, Helper.GetApplicationPath(), "MochiKit/MochiKit.js")));
            this.scrManager.Scripts.Add(new ScriptReference(string.Format(script_string, Helper.GetApplicationPath(), "MochiKit/DragAndDrop.js")));
            this.scrManager.Scripts.Add(new ScriptReference(string.Format(script_string, Helper.GetApplicationPath(), "MochiKit/Visual.js")));
            this.scrManager.Scripts.Add(new ScriptReference(string.Format(script_string, Helper.GetApplicationPath(), "web20Common.js")));
            this.scrManager.Scripts.Add(new ScriptReference(string.Format(script_string, Helper.GetApplicationPath(), "toolbarFunctions.js")));
            this.scrManager.Scripts.Add(new ScriptReference(string.Format(script_string, Helper.GetApplicationPath(), "digitalGateMainFunctions.js")));
            this.scrManager.Scripts.Add(new ScriptReference(string.Format(script_string, Helper.GetApplicationPath(), "MicrosoftAjax.js")));
            this.scrManager.Scripts.Add(new ScriptReference(string.Format(script_string, Helper.GetApplicationPath(), "VwdCmsSplitterBar.js")));
            this.scrManager.Scripts.Add(new ScriptReference(string.Format(script_string, Helper.GetApplicationPath(), "jquery-1.3.2.min.js")));
        }

        #endregion

        #region Control Events

        /// <summary>
        /// Steps run in a fixed order: reconcile the session with the request GUID, build or
        /// refresh the Query on a first load, pick the tree view mode and check news rights, load
        /// or replay the tree, send expired sessions to login, then localise labels and store or
        /// restore layout.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Created before anything else because both the first-load Query build and every
            // outgoing link on this request read from it.
            this.objQueryStringHelper = new
                QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);

            // A GUID in the query string that differs from the one stored in session marks a new
            // launch: the cached Query is dropped, so the block below clears dependent session
            // state and the Query is rebuilt from this request's parameters.
            if (this.Session["GUID"] != null &&
                this.Session["GUID"].ToString().Trim() != this.Request.QueryString["GUID"].Trim())
            {
                this.Session["Query"] = null;

                this.Session["GUID"] = this.Request.QueryString["GUID"];
            }

            if (this.Session["Query"] == null)
            {
                // With no Query, every cached tree, layout, marquee and rights flag is removed so
                // nothing cached under an earlier GUID is reused. LoadTreeView being absent
                // afterwards forces a full tree load further down.
                this.Session.Remove("NodeValuePath");
                this.Session.Remove("TreeViewMode");
                this.Session.Remove("LoadTreeView");
                this.Session.Remove("TreeViewXml");
                this.Session.Remove("PageLayout");
                this.Session.Remove("DictionaryInstancesCount");
                this.Session.Remove("MarqueeXML");
                this.Session.Remove("ShowNews");
                this.Session.Remove("LoadTreeViewService");
                this.Session.Remove("ShowMarquee");
                this.Session.Remove("BPAttributes");
                this.Session.Remove("ExecuteSensor");

                this.Session["GUID"] = this.Request.QueryString["GUID"];
            }

            // Only a first load reads identity parameters from the query string; postbacks work
            // from the Query already held in session.
            if(!this.IsPostBack)
            {
                if (this.Session["Query"] == null)
                {
                    // Builds the Query straight from the query-string parameters UId, UPwd, PId,
                    // UoId, OId and the three description parameters.
                    m_oQuery = new JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query();

                    m_oQuery.UserID = this.objQueryStringHelper.GetParam("UId");

                    m_oQuery.UserPwd = this.objQueryStringHelper.GetParam("UPwd");

                    m_oQuery.ProfileID = this.objQueryStringHelper.GetParam(c_PROFID);

                    m_oQuery.OperationalUnitID = this.objQueryStringHelper.GetParam(c_UOID);

                    m_oQuery.OrganizationID = this.objQueryStringHelper.GetParam(c_ORGID);

                    m_oQuery.ProfileDescription = this.objQueryStringHelper.GetParam("PDesc");

                    m_oQuery.OrgUoDescription = this.objQueryStringHelper.GetParam("OUoDesc");

                    m_oQuery.OrganizationDescription = this.objQueryStringHelper.GetParam("ODesc");

                    // A missing or whitespace-only Lng falls back to "English". Later code
                    // compares LanguageID to "SPANISH" after upper-casing, so any other value
                    // selects the English resource set.
                    if (this.objQueryStringHelper.GetParam("Lng") != null &&
                        this.objQueryStringHelper.GetParam("Lng").Trim() != string.Empty)
                    {
                        m_oQuery.LanguageID = this.objQueryStringHelper.GetParam("Lng");
                    }
                    else
                    {
                        m_oQuery.LanguageID = "English";
                    }

                    this.Session["Query"] = m_oQuery;

                    // ShowMarquee reads m_oQuery.ProfileID, so it runs only after the Query is
                    // built; the flag it stores decides marquee visibility on later requests.
                    ShowMarquee();
                }
                else
                {
                    // An existing Query is kept but refreshed from the request: a supplied UPwd
                    // always replaces the stored one, while profile, unit and organisation change
                    // only when a non-empty id differs from the stored one.
                    m_oQuery = (JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query)this.Session["Query"];

                    if (m_oQuery != null)
                    {
                        if (this.objQueryStringHelper.GetParam("UPwd") != null)
                        {
                            m_oQuery.UserPwd = this.objQueryStringHelper.GetParam("UPwd");
                        }
                    }

                    if (m_oQuery != null)
                    {
                        string sProfileId = this.objQueryStringHelper.GetParam(c_PROFID);
                        // Example: stored ProfileID "P1" and request PId "P2" with no PDesc give
                        // ProfileID "P2" while ProfileDescription keeps its old text; an empty or
                        // equal PId leaves both untouched. The unit and organisation blocks below
                        // follow the same rule.
                        if (!string.IsNullOrEmpty(sProfileId) && !sProfileId.Equals(m_oQuery.ProfileID))
                        {
                            m_oQuery.ProfileID = sProfileId;
                            if (this.objQueryStringHelper.GetParam("PDesc") != null)
                            {
                                m_oQuery.ProfileDescription = this.objQueryStringHelper.GetParam("PDesc");
                            }
                        }

                        string sOuId = this.objQueryStringHelper.GetParam(c_UOID);
                        if (!string.IsNullOrEmpty(sOuId) && !sOuId.Equals(m_oQuery.OperationalUnitID))
                        {
                            m_oQuery.OperationalUnitID = sOuId;
                            if (this.objQueryStringHelper.GetParam("OUoDesc") != null)
                            {
                                m_oQuery.OrgUoDescription = this.objQueryStringHelper.GetParam("OUoDesc");
                            }
                        }

                        string sOrgId = this.objQueryStringHelper.GetParam(c_ORGID);
                        if (!string.IsNullOrEmpty(sOrgId) && !sOrgId.Equals(m_oQuery.OrganizationID))
                        {
                            m_oQuery.OrganizationID = sOrgId;
                            if (this.objQueryStringHelper.GetParam("ODesc") != null)
                            {
                                m_oQuery.OrganizationDescription = this.objQueryStringHelper.GetParam("ODesc");
                            }
                        }
                    }
                }

                // The cell's onclick clicks btnShowTreeView through its rendered client id, so a
                // click on the cell posts back to btnShowTreeView_Click and flips the tree view
                // mode.
                this.tdLoadTreeView.Attributes.Add(
                                                "onclick",
                                                "javascript:document.getElementById('" + this.btnShowTreeView.ClientID + "').click();");


                // Chooses the mode once per session: DGBPTVPrfShowAll true gives ByUser, or
                // ByUserByOrganization when DGBpTvPrfFilterOrg is also true; otherwise ByProfile.
                // Each GetUsrSetting is its own remote call and any failure counts as false, so an
                // unreachable service yields ByProfile.
                if (this.Session["TreeViewMode"] == null)
                {
                    string sSuffix = string.Empty;
                    // Any selected service other than business process switches to the "_CAT"
                    // variants of the tooltip resource keys; with no service in session the plain
                    // keys are used.
                    if (this.Session["ServiceId"] != null && !this.Session["ServiceId"].ToString().Equals(
                        JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_BusinessProcess)) {
                            sSuffix = "_CAT";
                    }

                    if (GetUsrSetting("DGBPTVPrfShowAll"))
                    {
                        if (GetUsrSetting("DGBpTvPrfFilterOrg"))
                        {
                            this.Session["TreeViewMode"] = "ByUserByOrganization";
                            // The tooltip always names the other mode, the one a click switches
                            // to: the user modes show C_BYPROFILE and ByProfile shows C_BYUSER.
                            this.tdLoadTreeView.Attributes["title"] = this.GetLocalResourceObject(
                                                                 "C_BYPROFILE" + sSuffix).ToString();
                        }
                        else
                        {
                            this.Session["TreeViewMode"] = "ByUser";
                            this.tdLoadTreeView.Attributes["title"] = this.GetLocalResourceObject(
                                                                 "C_BYPROFILE" + sSuffix).ToString();
                        }
                    }
                    else
                    {
                        this.Session["TreeViewMode"] = "ByProfile";
                        this.tdLoadTreeView.Attributes["title"] = this.GetLocalResourceObject(
                                                                 "C_BYUSER" + sSuffix).ToString();
                    }
                }

                if (m_oQuery == null)
                {
                    m_oQuery = this.Session["Query"] as JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query;
                }

                if (m_oQuery != null)
                {
                    // One remote call that also hides each service link the user lacks; when the
                    // business-process service is missing it clears the tree and sets LoadTreeView
                    // to false before the load step further down reads that flag.
                    if (this.NewsCheckRight(
                       m_oQuery.OrganizationID,
                       m_oQuery.OperationalUnitID,
                       m_oQuery.ProfileID,
                       m_oQuery.UserID))
                    {
                        // With the news right, the session identity and language go into the
                        // shared query helper, whose encrypted string becomes the news frame URL
                        // together with the raw GUID and ToolId=DG. A missing
                        // Application["SiteLocation"] makes the ToString call throw.
                        this.objQueryStringHelper.AddParam(c_ORGID, m_oQuery.OrganizationID);

                        this.objQueryStringHelper.AddParam(c_UOID, m_oQuery.OperationalUnitID);

                        this.objQueryStringHelper.AddParam(c_PROFID, m_oQuery.ProfileID);

                        this.objQueryStringHelper.AddParam("UId", m_oQuery.UserID);

                        this.objQueryStringHelper.AddParam("Lng", m_oQuery.LanguageID);

                        this.iFrameNews.Attributes["src"] = 
                            this.Application["SiteLocation"].ToString() + 
                            "DigitalGate60/Containers/cntNews.aspx" + 
                            this.objQueryStringHelper.GetEncryptedQueryString() +
                            "&GUID="+this.Request["GUID"]+
                            "&ToolId=DG";
                            
                    }
                    else
                    {
                        //HideNewsContainer
                        this.tdNews.Style[System.Web.UI.HtmlTextWriterStyle.Display] = "none";

                        // Without the news right the news cell is hidden and the NEWS menu entry
                        // removed; the break stops the enumeration right after the removal, so the
                        // loop never continues over the changed collection.
                        foreach (MenuItem oMenu in mnuDigitalGate.Items)
                        {
                            if (oMenu.Value.Trim().ToUpper() == "NEWS")
                            {
                                mnuDigitalGate.Items.Remove(oMenu);
                                break;
                            }
                        }
                    }
                }
            }

            // Runs on every request, postbacks included, so the tooltip follows any mode change
            // made by an earlier click; without a selected service it assumes business process.
            if (this.Session["TreeViewMode"] != null)
            {
                string sCurrentService = (this.Session["ServiceId"] != null) ? this.Session["ServiceId"].ToString() :
                  JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_BusinessProcess;

                string sSuffix = string.Empty;
                if (!sCurrentService.Equals(JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_BusinessProcess)) {
                     sSuffix = "_CAT";
                }

                if (this.Session["TreeViewMode"].ToString().Equals("ByProfile"))
                {
                    this.tdLoadTreeView.Attributes["title"] = 
                        this.GetLocalResourceObject("C_BYUSER"+sSuffix).ToString();
                   
                }
                else
                {
                    this.tdLoadTreeView.Attributes["title"] = 
                        this.GetLocalResourceObject("C_BYPROFILE" + sSuffix).ToString();
                }
            }
            
            
            if (!this.IsPostBack)
			{
                // Tree loading on a first load has three paths: a missing or true LoadTreeView
                // forces a full remote load and a marquee rights check; a true LoadTreeViewService
                // forces a reload for the selected service; otherwise cached TreeViewXml rebuilds
                // the tree locally.
                if (this.Session["LoadTreeView"] == null || Convert.ToBoolean(this.Session["LoadTreeView"]))
                {
                    // Called directly with null arguments, which it ignores. It loads the tree for
                    // the current service, and the loaders set LoadTreeView back to false, so the
                    // next first load replays the cache instead of calling the service.
                    this.btnUpdateTreeView_Click(null, null);

                    JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.UpdateTreeView(this.treeView.Nodes);

                    // Called here as well, so the marquee right is fetched again on every full
                    // reload and not only when the Query was just built.
                    this.ShowMarquee();
                    
                }
                else
                {
                    // After a reload for the selected service the flag stays set unless that
                    // service is business process, and TreeViewXml is cleared, leaving the
                    // cached-XML branch below with nothing to replay.
                    if (this.Session["LoadTreeViewService"] != null &&
                        Convert.ToBoolean(this.Session["LoadTreeViewService"]))
                    {
                        this.btnUpdateTreeView_Click(null, null);

                        if (this.Session["ServiceId"] != null &&
                            this.Session["ServiceId"].ToString().Equals(JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_BusinessProcess))
                        {
                            this.Session["LoadTreeViewService"] = false;
                        }

                        this.Session["TreeViewXml"] = null;
                    }


                    if (this.Session["TreeViewXml"] != null &&
                        this.Session["TreeViewXml"].ToString() != string.Empty)
                    {
                        // Rebuilds the tree from the stored XML without a remote call, using the
                        // organisation, unit and profile of the m_oQuery prepared earlier in this
                        // first-load pass.
                        JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.FillBPTree(this.treeView,
                        this.Session["TreeViewXml"].ToString(),
                        m_oQuery.OrganizationID, m_oQuery.OperationalUnitID, m_oQuery.ProfileID);

                        // Counts saved by ShowInstancesCountTreeView are replayed onto activity
                        // nodes by key, so the rebuilt tree shows the same figures with no
                        // per-activity remote calls.
                        if (this.Session["DictionaryInstancesCount"] != null)
                        {
                            m_oDictionaryInstancesCount =
                                    (Dictionary<string, long>)this.Session["DictionaryInstancesCount"];

                            if (m_oDictionaryInstancesCount != null && m_oDictionaryInstancesCount.Count > 0)
                            {
                                foreach (TreeNode oTVNode in this.treeView.Nodes)
                                {
                                    this.PopulateInstancesCount(oTVNode);
                                }
                            }

                        }
                    }
                    else if (this.Session["LoadTreeView"] == null
                        || Convert.ToBoolean(this.Session["LoadTreeView"]))
                    {
                        this.btnUpdateTreeView_Click(null, null);

                        JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.UpdateTreeView(this.treeView.Nodes);
                    }
                }
			}

            // A first load always stores a Query above, so this branch is reached only when a
            // postback lands in a brand-new session; the session is abandoned and btnLogin_Click
            // redirects to the login page.
            HttpContext Context = HttpContext.Current;

            if (Context.Session != null && Context.Session.IsNewSession
                && this.Session["Query"] == null)
            {
                this.Session.Abandon();
                this.btnLogin_Click(null, null);
            }

            // Re-read from session on every request because earlier steps may have replaced it.
            // Each header label shows the description when one is present and falls back to the
            // raw id.
            m_oQuery = this.Session["Query"] as JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query;
            if (m_oQuery != null)
            {
                this.lblUserInfo.Text = m_oQuery.UserID;

                if (!string.IsNullOrEmpty(m_oQuery.ProfileDescription))
                {
                    this.lblProfileInfo.Text = m_oQuery.ProfileDescription;
                }
                else
                {
                    this.lblProfileInfo.Text = m_oQuery.ProfileID;
                }

                if (!string.IsNullOrEmpty(m_oQuery.OrgUoDescription))
                {
                    this.lblOperationalUnitInfo.Text = m_oQuery.OrgUoDescription;
                }
                else
                {
                    this.lblOperationalUnitInfo.Text = m_oQuery.OperationalUnitID;
                }

                if (!string.IsNullOrEmpty(m_oQuery.OrganizationDescription))
                {
                    this.lblOrganizationInfo.Text = m_oQuery.OrganizationDescription;
                }
                else
                {
                    this.lblOrganizationInfo.Text = m_oQuery.OrganizationID;
                }
            }

            string strResource;
            // "SPANISH" in any letter case selects the DigitalGate resource set; every other
            // language, and a missing Query, selects DigitalGateEnglish.
            if (m_oQuery != null && m_oQuery.LanguageID.ToUpper() == "SPANISH")
            {
                strResource = "DigitalGate";
            }
            else
            {
                strResource = "DigitalGateEnglish";
            }

            // Menu items are matched by their trimmed, upper-cased Value; a value with no case
            // here gets empty text, so a new menu entry renders blank until it has its own case
            // and resource key.
            foreach (MenuItem oMenu in mnuDigitalGate.Items)
            {
                switch (oMenu.Value.Trim().ToUpper())
                {
                    case "LOGIN":
                        oMenu.Text = this.GetGlobalResourceObject(strResource, "mnuItemLogin").ToString();
                        break;
                    case "CONTRASENA":
                        oMenu.Text = this.GetGlobalResourceObject(strResource, "mnuItemPassword").ToString();
                        break;
                    case "ORGANIZACIONES":
                        oMenu.Text = this.GetGlobalResourceObject(strResource, "mnuItemOrganizations").ToString();
                        break;
                    case "IDIOMA":
                        oMenu.Text = this.GetGlobalResourceObject(strResource, "mnuItemLanguage").ToString();
                        break;
                    case "SERVICIOS":
                        oMenu.Text = this.GetGlobalResourceObject(strResource, "mnuItemServices").ToString();
                        break;
                    case "MARQUESINA":
                        oMenu.Text = this.GetGlobalResourceObject(strResource, "mnuItemMarquee").ToString();
                        break;
                    case "NEWS":
                        oMenu.Text = this.GetGlobalResourceObject(strResource, "mnuItemNews").ToString();
                        break;
                    default:
                        oMenu.Text = string.Empty;
                        break;
                }
            }

            // With the marquee explicitly switched off in session, the MARQUESINA entry is removed
            // from the menu; a missing flag leaves it in place.
            if (this.Session["ShowMarquee"] != null && !(bool)this.Session["ShowMarquee"])
            {
                for (int i = 0; i < this.mnuDigitalGate.Items.Count; i++)
                {
                    switch (this.mnuDigitalGate.Items[i].Value.Trim().ToUpper())
                    {
                        case "MARQUESINA":
                            this.mnuDigitalGate.Items.Remove(this.mnuDigitalGate.Items[i]);
                            break;
                    }
                }
            }

            // All captions and tooltips come from the same resource set, so a key has to exist in
            // both DigitalGate and DigitalGateEnglish; a missing key makes the ToString call fail.
            lblUser.Text = this.GetGlobalResourceObject(strResource, "zUser").ToString();
            lblProfile.Text = this.GetGlobalResourceObject(strResource, "zProfile").ToString();
            lblOperationalUnit.Text = this.GetGlobalResourceObject(strResource, "zOperationalUnit").ToString();
            lblOrganization.Text = this.GetGlobalResourceObject(strResource, "zOrganization").ToString();
            treeView.CollapseImageToolTip = this.GetGlobalResourceObject(strResource, "zCollapse").ToString();
            treeView.ExpandImageToolTip = this.GetGlobalResourceObject(strResource, "zExpand").ToString();
            hidSpinnerText.Value = this.GetGlobalResourceObject(strResource, "zSpinner").ToString();
            td002.Attributes.Add("title", this.GetGlobalResourceObject(strResource, "zExpandNodes").ToString());
            td003.Attributes.Add("title", this.GetGlobalResourceObject(strResource, "zCollapseNodes").ToString());
            td004.Attributes.Add("title", this.GetGlobalResourceObject(strResource, "zJalrevikForToday").ToString());
            td005.Attributes.Add("title", this.GetGlobalResourceObject(strResource, "zJalrevikForTodayExtended").ToString());
            td006.Attributes.Add("title", this.GetGlobalResourceObject(strResource, "zRefreshBusinessProcess").ToString());

            // A missing ShowNews or ShowMarquee flag counts as shown; only an explicit false hides
            // the news cell or bottom bar. The bottom bar visibility set here also feeds the
            // height offset in RetrievePageLayout, which runs later in this method.
            if (this.Session["ShowNews"] != null && !(bool)this.Session["ShowNews"])
            {
                this.tdNews.Visible = false;
            }
            else
            {
                this.tdNews.Visible = true;
            }

            if (this.Session["ShowMarquee"] != null && !(bool)this.Session["ShowMarquee"])
            {
                this.trBottomBar.Visible = false;
            }
            else
            {
                this.trBottomBar.Visible = true;
            }

            // When the business-process service is selected but the business-process link was
            // hidden for lack of rights, the services label asks the user to select a service and
            // the first toolbar row is hidden; otherwise the label shows the stored service text.
            if (Session["ServiceText"] != null )
            {
                if (this.Session["ServiceText"].ToString().ToUpper().Contains("BUSINESS PROCESS")
                    &&
                    this.lnkBmp.Visible == false)
                {
                    this.lblServices.Text = this.GetGlobalResourceObject(strResource,
                                                    "zSelectService").ToString();
                    this.tableToolbar.Rows[0].Visible = false;
                  }
                else
                {
                    this.lblServices.Text = Session["ServiceText"].ToString();
                }

                // td004 and td005 stay visible only when the service text contains
                // Helper.SL_BusinessProcess; the text is upper-cased before the test while the
                // constant is used as it is.
                if (!this.Session["ServiceText"].ToString().ToUpper().Contains(
                                                JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.SL_BusinessProcess))
                {
                    this.td004.Visible = false;
                    this.td005.Visible = false;
                }
            }

            // While the marquee is shown it is rebuilt on every request, reusing cached XML when
            // present.
            if (this.Session["ShowMarquee"] != null && (bool)this.Session["ShowMarquee"])
            {
                this.UpdateMarquee();
            }


            // Layout is saved on postbacks and restored on first loads, so tree width, scroll
            // position, services panel state and node expansion carry over to the next page that
            // uses this master.
            if (this.IsPostBack)
                StorePageLayout();
            else
                RetrievePageLayout();
        }

        /// <summary>
        /// Captures the client layout from hidden fields: node expansion via
        /// Helper.SaveTreeViewState, width with "px" stripped ("250px" gives 250), scroll position,
        /// services panel flag ("1" means visible) and bounds height. Convert.ToInt32 throws on
        /// text that is not a whole number. Click handlers run after Page_Load, so
        /// CleanTreeViewState later in the same request edits the object stored here.
        /// </summary>
        private void StorePageLayout()
        {
            PageLayout oPageLayout = new PageLayout();
            oPageLayout.TreeViewState = new List<string> ();

            Helper.SaveTreeViewState(this.treeView.Nodes, oPageLayout.TreeViewState);
            oPageLayout.TreeViewWidth = Convert.ToInt32( this.hidTreeViewWidth.Value.Replace("px", ""));
            oPageLayout.TreeViewScrollBarPosition = Convert.ToInt32( this.hidTreeViewScrollPosition.Value);
            oPageLayout.ServicePanelVisible = (this.hidPanelServiceVisible.Value == "1");
            oPageLayout.BoundsHeight = Convert.ToInt32(this.hidBounds.Value);

            this.Session["PageLayout"] = oPageLayout;
        }

        /// <summary>
        /// Rebuilds inline styles from the saved layout and falls back to InitTreeViewStyle when
        /// none is saved. Width example for 250: tree cell 250px, toolbar table 243px, services
        /// label 240px, tree container 245px.
        /// </summary>
        private void RetrievePageLayout()
        {
            if (this.Session["PageLayout"] != null)
            {
                PageLayout oPageLayout = (PageLayout)this.Session["PageLayout"];
                if (oPageLayout.TreeViewState != null)
                {
                    // The tree is collapsed first so RestoreTreeViewState starts from a known
                    // state; a null TreeViewState, left by CleanTreeViewState after a reload or
                    // service change, skips restoration and keeps the expansion set by the loader.
                    treeView.CollapseAll();
                    Helper.RestoreTreeViewState(this.treeView.Nodes, oPageLayout.TreeViewState);
                }

                string sStyle = "";
                string stdContentViewStyle = "";
                string sdivContentViewStyle = "";
                string stableToolbarStyle = "";

                if (oPageLayout.TreeViewWidth > 0)
                {
                    sStyle += "width:" + oPageLayout.TreeViewWidth.ToString() + "px;";
                    hidTreeViewWidth.Value = oPageLayout.TreeViewWidth.ToString();

                    int iWidth = oPageLayout.TreeViewWidth - 7;
                    stableToolbarStyle += "width: " + iWidth.ToString() + "px;";
                    tableToolbar.Attributes.Add("style", "width: " + iWidth.ToString() + "px;");
                    lblServices.Attributes.Add("style", "width: " + (oPageLayout.TreeViewWidth - 10).ToString() + "px;");
                    int iWidth2 = oPageLayout.TreeViewWidth - 5;
                    divTreeViewContainer.Attributes.Add("style", "width: " + iWidth2.ToString() + "px;");
                }

                // The panel flag is written back so the next postback stores the same value; a
                // hidden panel also hides the tree cell and gives the content cell a 5px left
                // padding.
                hidPanelServiceVisible.Value = oPageLayout.ServicePanelVisible ? "1" : "0";
                if (!oPageLayout.ServicePanelVisible)
                {
                    sStyle += "display: none;";
                    stdContentViewStyle = "padding-left: 5px;";
                }

                if (oPageLayout.TreeViewScrollBarPosition > 0)
                {
                    hidTreeViewScrollPosition.Value = oPageLayout.TreeViewScrollBarPosition.ToString();
                }
                // The tree's onscroll calls the client function TreeViewGetScroll; only a positive
                // saved scroll position or bounds height is written back to its hidden field.
                treeView.Attributes.Add("onscroll", "javascript:TreeViewGetScroll();");

                if (oPageLayout.BoundsHeight > 0)
                {
                    hidBounds.Value = oPageLayout.BoundsHeight.ToString();
                }

                // Heights derive from BoundsHeight minus an offset of 107 with the bottom bar
                // shown, or 85 without it. Example with BoundsHeight 800 and the bar shown: tree
                // cell 800 - 127 = 673px, content div and news frame 693px, toolbar string 633px.
                // A saved height of 0 yields negative values such as -127px.
                int iExtraOffset = Convert.ToInt32(109);

                if (this.trBottomBar.Visible)
                    iExtraOffset += -2;
                else
                    iExtraOffset += -24;

                int iDivHeight = oPageLayout.BoundsHeight - (iExtraOffset + 20);
                sStyle += "height: " + iDivHeight.ToString() + "px;";

                int ifdivContentViewHeight = oPageLayout.BoundsHeight - iExtraOffset;
                sdivContentViewStyle += "height: " + ifdivContentViewHeight.ToString() + "px;";
                iFrameNews.Attributes.Add("style", "height: " + ifdivContentViewHeight.ToString() + "px;");

                int itableToolbarHeight = oPageLayout.BoundsHeight - (iExtraOffset + 60);
                stableToolbarStyle += "height: " + itableToolbarHeight.ToString() + "px;";



                if (sStyle != String.Empty)
                {
                    tdTreeView.Attributes.Add("style", sStyle);
                }

                if (stdContentViewStyle != String.Empty)
                {
                    tdContentView.Attributes.Add("style", stdContentViewStyle);
                }
                if (sdivContentViewStyle != String.Empty)
                {
                    divContentView.Attributes.Add("style", sdivContentViewStyle);
                }

                // The string built for the toolbar, holding a width and a height, is applied to
                // the treeView's style attribute; tableToolbar itself received only its width
                // above.
                if (stableToolbarStyle != String.Empty)
                {
                    treeView.Attributes.Add("style", stableToolbarStyle);
                }
            }
            else
            {
                InitTreeViewStyle();
            }
        }


        /// <summary>
        /// Acts only on postbacks with a stored layout: nulling TreeViewState on that session
        /// object makes the next first load keep the freshly loaded expansion instead of restoring
        /// old node states. It edits the object in place, so it has to run after StorePageLayout,
        /// which click handlers do.
        /// </summary>
        private void CleanTreeViewState()
        {
            if (this.IsPostBack && this.Session["PageLayout"] != null)
            {
                PageLayout oPageLayout = (PageLayout)this.Session["PageLayout"];

                oPageLayout.TreeViewState = null;
            }
        }


        /// <summary>
        /// Used only when no layout was saved. Reads DG-treeview-default-width from appSettings and
        /// applies the same width arithmetic as RetrievePageLayout, so 300 gives 300, 293, 290 and
        /// 295px; a missing, empty or non-integer value leaves all styles unchanged. The PageLayout
        /// made here is never put in session.
        /// </summary>
        private void InitTreeViewStyle()
        {
            string sStyle = "";
            string stableToolbarStyle = "";

            if ( ConfigurationManager.AppSettings["DG-treeview-default-width"] == null)
            {
                return;
            }

            string sDefaultWidth = ConfigurationManager.AppSettings["DG-treeview-default-width"].ToString();


            int iDefaultWidth;
            if (!String.IsNullOrEmpty(sDefaultWidth) && Int32.TryParse(sDefaultWidth, out iDefaultWidth))
            {
                PageLayout oPageLayout = new PageLayout();
                oPageLayout.TreeViewWidth = iDefaultWidth;

                //Width formateando en CSS del control treeView
                sStyle += "width:" + oPageLayout.TreeViewWidth.ToString() + "px;";

                //Información en campo oculto de la Width
                hidTreeViewWidth.Value = oPageLayout.TreeViewWidth.ToString();

                int iWidth = oPageLayout.TreeViewWidth - 7;
                stableToolbarStyle += "width: " + iWidth.ToString() + "px;";
                tableToolbar.Attributes.Add("style", "width: " + iWidth.ToString() + "px;");
                lblServices.Attributes.Add("style", "width: " + (oPageLayout.TreeViewWidth - 10).ToString() + "px;");
                int iWidth2 = oPageLayout.TreeViewWidth - 5;
                divTreeViewContainer.Attributes.Add("style", "width: " + iWidth2.ToString() + "px;");

              
                if (sStyle != String.Empty)
                {
                    tdTreeView.Attributes.Add("style", sStyle);
                }

                if (stableToolbarStyle != String.Empty)
                {
                    treeView.Attributes.Add("style", stableToolbarStyle);
                }
            }
        }

        /// <summary>
        /// Holds the request thread for 3500 milliseconds and changes nothing else.
        /// </summary>
        protected void btnToolbar001_Click(object sender, EventArgs e)
        {
            System.Threading.Thread.Sleep(3500);
        }

        /// <summary>
        /// Sends the user to the today inbox with the full session identity and FilterMode 5. It
        /// relies on m_oQuery set in Page_Load and uses a fresh helper, so no parameters from the
        /// shared helper carry over.
        /// </summary>
        protected void btnToolbar004_Click(object sender, EventArgs e)
        {
            QueryStringHelper oQueryString = new
                QueryStringHelper(new NameValueCollection(), this.Request["GUID"]);

            oQueryString.AddParam(c_ORGID, m_oQuery.OrganizationID);

            oQueryString.AddParam(c_UOID, m_oQuery.OperationalUnitID);

            oQueryString.AddParam(c_PROFID, m_oQuery.ProfileID);

            oQueryString.AddParam("UId", m_oQuery.UserID);

            oQueryString.AddParam("Lng", m_oQuery.LanguageID);

            //Se agrega el parametro del combo donde está el filtro seleccionado.
            oQueryString.AddParam("FilterMode", "5");


            this.Response.Redirect("~/Containers/cntInboxJalrevikForToday.aspx" + oQueryString.GetEncryptedQueryString()
                + "&GUID=" + this.Request["GUID"]+ "&ToolId=DG");
        }

        /// <summary>
        /// Same target as btnToolbar004_Click but sends only user and language plus FilterMode 6,
        /// without organisation, unit or profile.
        /// </summary>
        protected void btnToolbar005_Click(object sender, EventArgs e)
        {
            QueryStringHelper oQueryString = new
                    QueryStringHelper(new NameValueCollection(), this.Request["GUID"]);

            oQueryString.AddParam("UId", m_oQuery.UserID);

            oQueryString.AddParam("Lng", m_oQuery.LanguageID);

            //Se agrega el parametro del combo donde está el filtro seleccionado.
            oQueryString.AddParam("FilterMode", "6");

            this.Response.Redirect("~/Containers/cntInboxJalrevikForToday.aspx" + oQueryString.GetEncryptedQueryString()
                + "&GUID=" + this.Request["GUID"]+ "&ToolId=DG");
        }

        /// <summary>
        /// The clicked link's Key attribute becomes the session service id and its text the service
        /// text, which Page_Load later uses for labels and tree loading. Response.Redirect ends the
        /// response, so only business monitor, or a key with no case, gets past the switch to the
        /// news toggle and the bam redirect below.
        /// </summary>
        protected void btnService_OnClick(object sender, EventArgs e)
        {
            LinkButton oLinkButton = (LinkButton)sender;
            string sKey = oLinkButton.Attributes["Key"];
            this.Session["ServiceId"] = sKey;
            this.Session["ServiceText"] = oLinkButton.Text;
            this.lblServices.Text = this.Session["ServiceText"].ToString();

            //Si el servicio seleccionado cambia borramos el estado que teníamos de treeview.
            if (m_oQuery == null && this.Session["Query"] != null)
            {
                m_oQuery = (JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query)this.Session["Query"];
            }

            // Saved tree expansion is cleared before any redirect so the next page's first load
            // does not restore node states from the previous service's tree.
            this.CleanTreeViewState();

            switch (sKey)
            {
                case JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_BusinessMonitor:
                    break;
                case JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_DeepView:
                    this.Response.Redirect(string.Format("{0}jobsDefault.aspx?{1}",
                    JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetApplicationPath(),
                    this.Request["QUERY_STRING"]));
                    break;
                case JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_Analyze:
                    this.Response.Redirect(string.Format("{0}analyzeDefault.aspx?{1}",
                    JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetApplicationPath(),
                    this.Request["QUERY_STRING"]));
                    break;
                case JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_Sensors:
                    this.Response.Redirect(string.Format("{0}sensorsDefault.aspx?{1}",
                    JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetApplicationPath(),
                    this.Request["QUERY_STRING"]));
                    break;
                case JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_BusinessProcess:
                    this.Response.Redirect(string.Format("{0}default.aspx?{1}",
                    JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetApplicationPath(),
                    this.Request["QUERY_STRING"]));
                    break;
                case JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_SDB:
                    this.Response.Redirect(string.Format("{0}Containers/cntServicesPanel.aspx?{1}",
                    JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetApplicationPath(),
                    this.Request["QUERY_STRING"]));
                    break;
            }

            // Called with nulls, this flips news visibility and stores the new state in session
            // before leaving for bamDefault.aspx with the encrypted identity, GUID and ToolId=DG.
            this.btnShowHideNews_Click(null, null);

            this.objQueryStringHelper.AddParam(c_ORGID, m_oQuery.OrganizationID);

            this.objQueryStringHelper.AddParam(c_UOID, m_oQuery.OperationalUnitID);

            this.objQueryStringHelper.AddParam(c_PROFID, m_oQuery.ProfileID);

            this.objQueryStringHelper.AddParam("UId", m_oQuery.UserID);

            this.objQueryStringHelper.AddParam("Lng", m_oQuery.LanguageID);

            this.Response.Redirect(string.Format("{0}bamDefault.aspx{1}",
                    JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetApplicationPath(),
                    this.objQueryStringHelper.GetEncryptedQueryString() + "&GUID=" 
                    + this.Request["GUID"] + "&ToolId=DG"));


        }

        /// <summary>
        /// Cycles the mode: ByProfile goes to ByUser, or to ByUserByOrganization when
        /// DGBpTvPrfFilterOrg is true; either user mode goes back to ByProfile. With no mode yet it
        /// starts at ByProfile, using the key without the _CAT suffix. The tree is then reloaded
        /// for the current service.
        /// </summary>
        protected void btnShowTreeView_Click(object sender, EventArgs e)
        {
            if (this.Session["TreeViewMode"] == null)
            {
                this.Session["TreeViewMode"] = "ByProfile";
                this.tdLoadTreeView.Attributes["title"] = this.GetLocalResourceObject("C_BYUSER").ToString();
            }
            else
            {
                string sSuffix = string.Empty;
                if (this.Session["ServiceId"] != null &&
                    !this.Session["ServiceId"].ToString().Equals(
                    JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_BusinessProcess))
                {
                    sSuffix = "_CAT";
                }

                if (this.Session["TreeViewMode"].ToString().Equals("ByProfile"))
                {
                    if (GetUsrSetting("DGBpTvPrfFilterOrg"))
                    {
                        this.Session["TreeViewMode"] = "ByUserByOrganization";
                        this.tdLoadTreeView.Attributes["title"] =
                            this.GetLocalResourceObject("C_BYPROFILE"+ sSuffix).ToString();
                    }
                    else
                    {
                        this.Session["TreeViewMode"] = "ByUser";
                        this.tdLoadTreeView.Attributes["title"] =
                            this.GetLocalResourceObject("C_BYPROFILE" + sSuffix).ToString();
                    }
                }
                else
                {
                    this.Session["TreeViewMode"] = "ByProfile";
                    this.tdLoadTreeView.Attributes["title"] =
                        this.GetLocalResourceObject("C_BYUSER" + sSuffix).ToString();
                }
            }
            this.btnUpdateTreeView_Click(null, null);
        }

        /// <summary>
        /// Loads the tree for the session service, defaulting to business process; business
        /// monitor, SDB or an unknown key load nothing and keep the old nodes. LoadTreeView is set
        /// true first and only the loaders reset it, so for those services it stays true and the
        /// next first load tries again.
        /// </summary>
        protected void btnUpdateTreeView_Click(object sender, EventArgs e)
        {
            this.Session["LoadTreeView"] = true;
            string szService = (this.Session["ServiceId"] != null) ? this.Session["ServiceId"].ToString() :
                JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_BusinessProcess;

            switch (szService)
            {
                case JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_BusinessProcess:
                    this.LoadBusinessProcesses();
                    break;
                case JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_Analyze:
                    this.LoadCatalogs(JALREVIK.BPMSuite.Utils.BPMSuiteConst.DG_MD_Analyze);
                    break;
                case JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_Sensors:
                    this.LoadCatalogs(JALREVIK.BPMSuite.Utils.BPMSuiteConst.DG_MD_Sensor);
                    break;
                case JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_DeepView:
                    this.LoadCatalogs(JALREVIK.BPMSuite.Utils.BPMSuiteConst.DG_MD_GenericJob);
                    break;
            }

            // Expansion follows the DGBPTVExpNodes user setting, and saved expansion is cleared
            // afterwards so a later restore does not override it.
            if (GetUsrSetting("DGBPTVExpNodes"))
            {
                this.treeView.ExpandAll();
            }
            else
            {
                this.treeView.CollapseAll();
            }

            this.CleanTreeViewState();
        }

        /// <summary>
        /// Clears BPAttributes and the tree, maps the session mode to a TVMode number (ByProfile 1,
        /// ByUser 0, ByUserByOrganization 2, anything else 1), calls BusinessProcessGetTreeView
        /// with the session identity and fills the tree from the returned XML. LoadTreeView is
        /// reset to false even when no Query exists.
        /// </summary>
        protected void LoadBusinessProcesses()
        {
            if (m_oQuery == null)
            {
                m_oQuery = this.Session["Query"] as JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query;
            }
            this.Session.Remove("BPAttributes");

            this.treeView.Nodes.Clear();

            int iParamTVMode;
            // Session["TreeViewMode"] has to be set already; Page_Load and btnShowTreeView_Click
            // both set it before this runs, and a null here throws.
            string strTVMode = this.Session["TreeViewMode"].ToString().ToUpper();

            switch (strTVMode)
            {
                case "BYPROFILE":
                    iParamTVMode = 1;
                    break;
                case "BYUSER":
                    iParamTVMode = 0;
                    break;
                case "BYUSERBYORGANIZATION":
                    iParamTVMode = 2;
                    break;
                default:
                    iParamTVMode = 1;
                    break;
            }

            if (m_oQuery != null)
            {
                TalraNor.PDGSClient oPDGSClient;
                TalraNor.InvokeSimpleRequest oPDGSRequest;
                TalraNor.InvokeResponse oPDGSResponse;

                oPDGSRequest = new TalraNor.InvokeSimpleRequest();

                oPDGSRequest.MethodName = "BusinessProcessGetTreeView";

                ParamList oParamList = new ParamList();
                oParamList.Add("OrgID", m_oQuery.OrganizationID);
                oParamList.Add("UoID", m_oQuery.OperationalUnitID);
                oParamList.Add("ProfID", m_oQuery.ProfileID);
                oParamList.Add("UserID", m_oQuery.UserID);
                oParamList.Add("LanguageID", m_oQuery.LanguageID);
                oParamList.Add("TVMode", iParamTVMode);
                oPDGSRequest.ParamList = oParamList.ToString();

                oPDGSClient = new TalraNor.PDGSClient();

                // A failed open or call is handed to ExceptionRedirecter.HandleException and then
                // rethrown, so nothing below runs without a response.
                try
                {
                    oPDGSClient.Open();

                    oPDGSResponse =
                        oPDGSClient.Invoke(oPDGSRequest);

                    oPDGSClient.Close();
                }
                catch (Exception ex)
                {
                    ExceptionRedirecter.HandleException(ex);
                    throw;
                }

                string tvXml = oPDGSResponse.Body;

                JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.FillBPTree(this.treeView, tvXml, m_oQuery.OrganizationID
                    , m_oQuery.OperationalUnitID, m_oQuery.ProfileID);

                // The raw XML is cached so later first loads can rebuild the tree through
                // FillBPTree without calling the service.
                this.Session["TreeViewXml"] = tvXml;

                // Instance counts are fetched only on a fresh remote load; the replay path in
                // Page_Load reuses the dictionary stored by this call.
                ShowInstancesCountTreeView();
            }

            this.Session["LoadTreeView"] = false;
        }

        /// <summary>
        /// The instances-counter setting turns counting off only when it is absent or equals FALSE
        /// in any letter case; any other value walks every root node and stores the filled
        /// dictionary in session for replay.
        /// </summary>
        protected void ShowInstancesCountTreeView()
        {
            if (ConfigurationManager.AppSettings["instances-counter"] == null)
            {
                return;
            }

            string sShowInstancesCount = ConfigurationManager.AppSettings["instances-counter"].ToString().ToUpper();

            if (sShowInstancesCount == "FALSE")
            {
                return;
            }

            foreach (TreeNode oTVNode in this.treeView.Nodes)
            {
                this.PopulateChildNodes(oTVNode);
            }

            this.Session["DictionaryInstancesCount"] = m_oDictionaryInstancesCount;
        }

        /// <summary>
        /// Asks ProfileGetRight for item MarqueeShowQuickInfoChart in group JOW for the session
        /// profile; a trimmed body of "0" hides the marquee and any other body shows it. The client
        /// is opened outside the try, so an open failure propagates without HandleException.
        /// m_oQuery has to be set before this runs.
        /// </summary>
        protected void ShowMarquee()
        {
            TalraNor.PDGSClient oPDGSClient = null;
            TalraNor.InvokeSimpleRequest oPDGSRequest = null;
            bool show = true;

            oPDGSRequest = new TalraNor.InvokeSimpleRequest();

            oPDGSRequest.MethodName = "ProfileGetRight";

            ParamList oParamList = new ParamList();
            oParamList.Add("ProfileID", m_oQuery.ProfileID);
            oParamList.Add("GroupID", "JOW");
            oParamList.Add("ItemID", "MarqueeShowQuickInfoChart");
            oPDGSRequest.ParamList = oParamList.ToString();

            oPDGSClient = new TalraNor.PDGSClient();

            oPDGSClient.Open();

            try
            {
                TalraNor.InvokeResponse oPDGSResponse =
                     oPDGSClient.Invoke(oPDGSRequest);

                oPDGSClient.Close();

                if (oPDGSResponse.Body.Trim() == "0")
                {
                    show = false;
                }
            }
            catch (Exception ex)
            {
                ExceptionRedirecter.HandleException(ex);
                throw;
            }

            this.Session["ShowMarquee"] = show;
        }

        /// <summary>
        /// Walks the tree depth-first: non-activity nodes only recurse, while each activity node
        /// gets one BusinessProcessInboxGetInstancesCount call and its children are not visited.
        /// The node text gains " (n)" inside a blue span and the count is recorded under a key for
        /// later replay.
        /// </summary>
        protected void PopulateChildNodes(TreeNode pTVNode)
        {
            string sOrgId = string.Empty;
            string sOuId = string.Empty;
            string sProfId = string.Empty;
            string sDescription = string.Empty;
            string sKey = string.Empty;
            string sDictonaryKey = string.Empty;
            long lPngId, lVersionId, lSubProId, lActId, lInstancesCount;

            lPngId = lVersionId = lSubProId = lActId = lInstancesCount = 0;

            if (JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam
                (c_NODETYPE, pTVNode.Value).Trim().ToUpper() ==
                JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.NodeType_Activity)
            {
                sOrgId = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam
                    (c_ORGID, pTVNode.Value).Trim();

                sOuId = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam
                    (c_UOID, pTVNode.Value).Trim();

                sProfId = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam
                    (c_PROFID, pTVNode.Value).Trim();

                sDescription = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam
                    ("ActDesc", pTVNode.Value).Trim();

                sKey = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam
                    (c_NODEKEY, pTVNode.Value).Trim();

                // Int64.Parse throws when the node value lacks a numeric PngId, VersionId,
                // SubProId or ActId, and that exception is not caught in this method.
                lPngId = Int64.Parse(JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam
                    ("PngId", pTVNode.Value).Trim());

                lVersionId = Int64.Parse(JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam
                    ("VersionId", pTVNode.Value).Trim());

                lSubProId = Int64.Parse(JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam
                    ("SubProId", pTVNode.Value).Trim());

                lActId = Int64.Parse(JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam
                    ("ActId", pTVNode.Value).Trim());

                string sUsrId = string.Empty;
                string sLngId = string.Empty;

                if (m_oQuery == null)
                {
                    m_oQuery = this.Session["Query"] as JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query;
                }

                if (m_oQuery != null)
                {
                    sUsrId = m_oQuery.UserID;
                    sLngId = m_oQuery.LanguageID;
                }

                TalraNor.PDGSClient oPDGSClient;
                TalraNor.InvokeSimpleRequest oPDGSRequest;
                TalraNor.InvokeResponse oPDGSResponse;

                oPDGSRequest = new TalraNor.InvokeSimpleRequest();

                oPDGSRequest.MethodName = "BusinessProcessInboxGetInstancesCount";

                ParamList oParamList = new ParamList();
                oParamList.Add("OrgID", sOrgId);
                oParamList.Add("UoID", sOuId);
                oParamList.Add("ProfID", sProfId);
                oParamList.Add("UserID", m_oQuery.UserID);
                oParamList.Add("PngID", lPngId);
                oParamList.Add("VersionID", lVersionId);
                oParamList.Add("SubProID", lSubProId);
                oParamList.Add("ActivityID", lActId);
                oParamList.Add("LanguageID", sLngId);
                oParamList.Add("Description", sDescription);
                oParamList.Add("Key", sKey);
                oPDGSRequest.ParamList = oParamList.ToString();

                oPDGSClient = new TalraNor.PDGSClient();

                try
                {
                    oPDGSClient.Open();

                    oPDGSResponse =
                        oPDGSClient.Invoke(oPDGSRequest);

                    oPDGSClient.Close();

                }
                catch
                {
                    // A failed count call is absorbed: an empty response replaces it and the count
                    // becomes 0 unless that response's Body parses as a number.
                    lInstancesCount = 0;

                    oPDGSResponse = new TalraNor.InvokeResponse();
                }


                // TryParse decides the value: a body of "12" gives 12, while null, empty or
                // non-numeric text gives 0.
                if (Int64.TryParse(oPDGSResponse.Body, out lInstancesCount))
                {
                    lInstancesCount = Int64.Parse(oPDGSResponse.Body);
                }
                else
                {
                    lInstancesCount = 0;
                }

                // HtmlDecode leaves these literal tags unchanged, so raw span markup is appended
                // to the node text and the count renders in blue after the label.
                pTVNode.Text = pTVNode.Text + this.Server.HtmlDecode("<span style=\"color:#0000FF\">") +
                    " (" + lInstancesCount.ToString() + ")" + this.Server.HtmlDecode("</span>");


                // Key layout is ProfId/PngId/ActId/NodeKey, for example "P1/12/3/K7"; the first
                // count stored for a key wins and later duplicates are ignored.
                sDictonaryKey = string.Format(
                    "{0}/{1}/{2}/{3}", sProfId, lPngId.ToString(), lActId.ToString(), sKey);

                if (! m_oDictionaryInstancesCount.ContainsKey(sDictonaryKey))
                {
                   m_oDictionaryInstancesCount.Add(sDictonaryKey, lInstancesCount);
                }
            }
            else
            {
                 foreach (TreeNode Node in pTVNode.ChildNodes)
                 {
                    this.PopulateChildNodes(Node);
                 }
            }
        }

        /// <summary>
        /// Counterpart of PopulateChildNodes without remote calls: each activity node rebuilds the
        /// same key from its value and, when the dictionary holds that key, gets the stored count
        /// appended; unmatched activities stay plain.
        /// </summary>
        protected void PopulateInstancesCount(TreeNode pTVNode)
        {
            string sOrgId = string.Empty;
            string sOuId = string.Empty;
            string sProfId = string.Empty;
            string sKey = string.Empty;
            string sDictonaryKey = string.Empty;

            long lPngId, lActId, lInstancesCount;

            lPngId = lActId = lInstancesCount = 0;

            if (JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam
                (c_NODETYPE, pTVNode.Value).Trim().ToUpper() ==
                JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.NodeType_Activity)
            {
                sKey = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam
                    (c_NODEKEY, pTVNode.Value).Trim();

                lPngId = Int64.Parse(JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam
                    ("PngId", pTVNode.Value).Trim());

                lActId = Int64.Parse(JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam
                    ("ActId", pTVNode.Value).Trim());

                sProfId = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam
                    (c_PROFID, pTVNode.Value).Trim();

                sDictonaryKey = string.Format(
                    "{0}/{1}/{2}/{3}", sProfId, lPngId.ToString(), lActId.ToString(), sKey);

                if (m_oDictionaryInstancesCount.ContainsKey(sDictonaryKey))
                {
                    lInstancesCount = m_oDictionaryInstancesCount[sDictonaryKey];

                    pTVNode.Text = pTVNode.Text + this.Server.HtmlDecode("<span style=\"color:#0000FF\">") +
                        " (" + lInstancesCount.ToString() + ")" + this.Server.HtmlDecode("</span>");
                }
            }
            else
            {
                 foreach (TreeNode Node in pTVNode.ChildNodes)
                 {
                    this.PopulateInstancesCount(Node);
                 }
            }

        }

        /// <summary>
        /// Fills the tree from CatalogsTreeViewGetDomNode for the given catalog type. In ByProfile
        /// mode the session organisation, unit and profile are sent; in the user modes they are
        /// sent empty so only user and language narrow the result. Unlike the business-process
        /// loader it caches no XML and adds no counts.
        /// </summary>
        protected void LoadCatalogs(string pszType)
        {
            if (m_oQuery == null)
            {
                m_oQuery = this.Session["Query"] as JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query;
            }

            this.treeView.Nodes.Clear();

            TalraNor.PDGSClient oPDGSClient;
            TalraNor.InvokeSimpleRequest oPDGSRequest = new TalraNor.InvokeSimpleRequest();
            TalraNor.InvokeResponse oPDGSResponse; 
            
            oPDGSRequest.MethodName = "CatalogsTreeViewGetDomNode";

            if (this.Session["TreeViewMode"].ToString().Equals("ByProfile"))
            {
                ParamList oParamList = new ParamList();
                oParamList.Add("OrgId", m_oQuery.OrganizationID);
                oParamList.Add("UoId", m_oQuery.OperationalUnitID);
                oParamList.Add("PrfId", m_oQuery.ProfileID);
                oParamList.Add("UsrId", m_oQuery.UserID);
                oParamList.Add("CatType", pszType);
                oParamList.Add("LanguageId", m_oQuery.LanguageID);
                oPDGSRequest.ParamList = oParamList.ToString();
            }
            else
            {
                ParamList oParamList = new ParamList();
                oParamList.Add("OrgId", string.Empty);
                oParamList.Add("UoId", string.Empty);
                oParamList.Add("PrfId", string.Empty);
                oParamList.Add("UsrId", m_oQuery.UserID);
                oParamList.Add("CatType", pszType);
                oParamList.Add("LanguageId", m_oQuery.LanguageID);
                oPDGSRequest.ParamList = oParamList.ToString();
            }
            
            oPDGSClient = new TalraNor.PDGSClient();

            try
            {
                oPDGSClient.Open();

                oPDGSResponse =
                    oPDGSClient.Invoke(oPDGSRequest);

                oPDGSClient.Close();
            }
            catch (Exception ex)
            {
                ExceptionRedirecter.HandleException(ex);
                throw;
            }

            string tvXml = oPDGSResponse.Body;
            JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.FillSSRTree(this.treeView, tvXml);

            this.Session["LoadTreeView"] = false;
        }

        /// <summary>
        /// Routes a tree selection by the session service, defaulting to business process; each
        /// selector ends in a redirect, and services without a case ignore the selection.
        /// </summary>
        protected void treeView_SelectedNodeChanged(object sender, EventArgs e)
        {
            string szService = (this.Session["ServiceId"] != null) ? this.Session["ServiceId"].ToString() :
                 JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_BusinessProcess;

            switch (szService)
            {
                case JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_BusinessProcess:
                    this.SelectBPItem(this.treeView.SelectedNode);
                    break;
                case JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_Sensors:
                    this.SelectSSRItem(this.treeView.SelectedNode);
                    break;
                case JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_DeepView:
                    this.SelectJOBItem(this.treeView.SelectedNode);
                    break;
                case JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.ServiceId_Analyze:
                    this.SelectANLItem(this.treeView.SelectedNode);
                    break;

            }
        }

        /// <summary>
        /// Node values use "||" as separator; replacing it with "&amp;" turns the value into
        /// query-string text appended after the encrypted string. The node's organisation, unit,
        /// profile, key and upper-cased type go into the shared helper before the redirect.
        /// </summary>
        private void SelectBPItem(System.Web.UI.WebControls.TreeNode poNode)
        {
            int i, j;
            string sNodeType = string.Empty;
            string sNodeKey = string.Empty;
            string sOrgId = string.Empty;
            string sUoId = string.Empty;
            string sProfId = string.Empty;
            string sPngId = string.Empty;
            string sConnectorType = string.Empty;

            string sValue = poNode.Value.Replace("||", "&");

            // The selected node's ValuePath is kept in session under NodeValuePath before the page
            // is left.
            this.Session["NodeValuePath"] = poNode.ValuePath;

            sNodeType = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam(c_NODETYPE, poNode.Value);
            sNodeKey = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam(c_NODEKEY, poNode.Value);
            sOrgId = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam(c_ORGID, poNode.Value);
            sUoId = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam(c_UOID, poNode.Value);
            sProfId = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam(c_PROFID, poNode.Value);

            this.objQueryStringHelper.AddParam(c_ORGID, sOrgId);
            this.objQueryStringHelper.AddParam(c_UOID, sUoId);
            this.objQueryStringHelper.AddParam(c_PROFID, sProfId);
            this.objQueryStringHelper.AddParam("UId", m_oQuery.UserID);
            this.objQueryStringHelper.AddParam("Lng", m_oQuery.LanguageID);
            this.objQueryStringHelper.AddParam(c_NODEKEY, sNodeKey);
            this.objQueryStringHelper.AddParam(c_NODETYPE, sNodeType.ToUpper());


            // Business-process values get a leading "&" so they attach as separate parameters; the
            // sensor, job and analysis selectors add the "&" unconditionally instead.
            if (sNodeType.Trim().ToUpper() == JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.NodeType_BusinessProcess &&
               !sValue.StartsWith("&"))
            {
                sValue = "&" + sValue;
            }

            // Business-process nodes open the today inbox, and initial activity, menu item and
            // AppNet nodes open the function page; Response.Redirect ends the request, so only
            // other node types reach the connector check below.
            switch (sNodeType.ToUpper())
            {
                case JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.NodeType_BusinessProcess:
                    // The two redirect forms avoid a doubled slash: ApplicationPath "/" gives
                    // "/Containers/...", while "/app" gives "/app/Containers/...".
                    if (Request.ApplicationPath == "/")
                        this.Response.Redirect(string.Format("{0}Containers/cntInboxJalrevikForToday.aspx{1}",
                       Request.ApplicationPath, this.objQueryStringHelper.GetEncryptedQueryString() + sValue
                       + "&GUID=" + this.Request["GUID"] + "&ToolId=DG"));
                    else
                        this.Response.Redirect(string.Format("{0}/Containers/cntInboxJalrevikForToday.aspx{1}",
                       Request.ApplicationPath, this.objQueryStringHelper.GetEncryptedQueryString() + sValue
                       + "&GUID=" + this.Request["GUID"] + "&ToolId=DG"));
                    break;
                case JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.NodeType_InitialActivity:
                case JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.NodeType_MenuItem:
                case JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.NodeType_AppNet:
                    if (Request.ApplicationPath == "/")
                        this.Response.Redirect(string.Format("{0}Containers/cntFunctionShow.aspx{1}",
                        Request.ApplicationPath, this.objQueryStringHelper.GetEncryptedQueryString() + sValue
                        + "&GUID=" + this.Request["GUID"] + "&ToolId=DG"));
                    else
                        this.Response.Redirect(string.Format("{0}/Containers/cntFunctionShow.aspx{1}",
                        Request.ApplicationPath, this.objQueryStringHelper.GetEncryptedQueryString() + sValue
                        + "&GUID=" + this.Request["GUID"] + "&ToolId=DG"));
                    break;
                default:
                    break;
            }

            // Reads the ConnectorType value from sValue. Example: in "&ConnectorType=ASPLOTS&X=1",
            // i lands just past "ConnectorType=" and j at the next "&", giving "ASPLOTS"; without
            // a following "&" the value runs to the end. When ConnectorType is absent, IndexOf
            // returns -1 and i becomes 13.
            i = sValue.IndexOf(c_CONNECTOR, 0) + (c_CONNECTOR.Length + 1);
            j = sValue.IndexOf("&", i);
            if (j == -1)
            {
                j = sValue.Length;
            }
            sConnectorType = sValue.Substring(i, j - i);
            // ASPTRACER and ASPLOTS connectors open the function page; every other connector opens
            // the general inbox.
            if (sConnectorType.ToUpper() == "ASPTRACER" || sConnectorType.ToUpper() == "ASPLOTS")
            {
                if (Request.ApplicationPath == "/")
                    this.Response.Redirect(string.Format("{0}Containers/cntFunctionShow.aspx{1}",
                        Request.ApplicationPath, this.objQueryStringHelper.GetEncryptedQueryString() + sValue
                        + "&GUID=" + this.Request["GUID"] + "&ToolId=DG"));
                else
                    this.Response.Redirect(string.Format("{0}/Containers/cntFunctionShow.aspx{1}",
                        Request.ApplicationPath, this.objQueryStringHelper.GetEncryptedQueryString() + sValue
                        + "&GUID=" + this.Request["GUID"] + "&ToolId=DG"));
            }
            else
            {
                if (Request.ApplicationPath == "/")
                    this.Response.Redirect(string.Format("{0}Containers/cntInbox.aspx{1}", Request.ApplicationPath,
                        this.objQueryStringHelper.GetEncryptedQueryString() + sValue
                        + "&GUID=" + this.Request["GUID"] + "&ToolId=DG"));
                else
                    this.Response.Redirect(string.Format("{0}/Containers/cntInbox.aspx{1}", Request.ApplicationPath,
                        this.objQueryStringHelper.GetEncryptedQueryString() + sValue
                        + "&GUID=" + this.Request["GUID"] + "&ToolId=DG"));
            }
        }

        /// <summary>
        /// Same parameter handling as SelectBPItem plus CatId from the node, redirecting to the
        /// sensor inbox; the decoded node value always follows an explicit "&amp;".
        /// </summary>
        private void SelectSSRItem(System.Web.UI.WebControls.TreeNode poNode)
        {
            string szNodeKey = string.Empty;
            string szOrgId = string.Empty;
            string szOuId = string.Empty;
            string szProfId = string.Empty;

            string sValue = poNode.Value.Replace("||", "&");

            this.Session["NodeValuePath"] = poNode.ValuePath;

            szNodeKey = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam(c_NODEKEY, poNode.Value);
            szOrgId = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam(c_ORGID, poNode.Value);
            szOuId = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam(c_UOID, poNode.Value);
            szProfId = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam(c_PROFID, poNode.Value);

            this.objQueryStringHelper.AddParam(c_ORGID, szOrgId);
            this.objQueryStringHelper.AddParam(c_UOID, szOuId);
            this.objQueryStringHelper.AddParam(c_PROFID, szProfId);
            this.objQueryStringHelper.AddParam("UId", m_oQuery.UserID);
            this.objQueryStringHelper.AddParam("Lng", m_oQuery.LanguageID);
            this.objQueryStringHelper.AddParam(c_NODEKEY, szNodeKey);

            this.objQueryStringHelper.AddParam("CatId",
                JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam("CatId", poNode.Value));

            this.Response.Redirect(string.Format("{0}Containers/cntSensorInbox.aspx{1}",
                JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetApplicationPath(),
                this.objQueryStringHelper.GetEncryptedQueryString() + "&" + sValue
                + "&GUID=" + this.Request["GUID"] + "&ToolId=DG"));

        }

        /// <summary>
        /// Same parameters as SelectSSRItem, sent to the job inbox instead.
        /// </summary>
        private void SelectJOBItem(System.Web.UI.WebControls.TreeNode poNode)
        {
            string szNodeKey = string.Empty;
            string szOrgId = string.Empty;
            string szOuId = string.Empty;
            string szProfId = string.Empty;

            string sValue = poNode.Value.Replace("||", "&");

            this.Session["NodeValuePath"] = poNode.ValuePath;

            szNodeKey = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam(c_NODEKEY, poNode.Value);
            szOrgId = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam(c_ORGID, poNode.Value);
            szOuId = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam(c_UOID, poNode.Value);
            szProfId = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam(c_PROFID, poNode.Value);

            this.objQueryStringHelper.AddParam(c_ORGID, szOrgId);
            this.objQueryStringHelper.AddParam(c_UOID, szOuId);
            this.objQueryStringHelper.AddParam(c_PROFID, szProfId);
            this.objQueryStringHelper.AddParam("UId", m_oQuery.UserID);
            this.objQueryStringHelper.AddParam("Lng", m_oQuery.LanguageID);
            this.objQueryStringHelper.AddParam(c_NODEKEY, szNodeKey);

            this.objQueryStringHelper.AddParam("CatId",
                JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam("CatId", poNode.Value));


            this.Response.Redirect(string.Format("{0}Containers/cntJobInbox.aspx{1}",
                JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetApplicationPath(),
                this.objQueryStringHelper.GetEncryptedQueryString() + "&" + sValue
                + "&GUID=" + this.Request["GUID"] + "&ToolId=DG"));

        }

        /// <summary>
        /// Same parameters as SelectSSRItem, sent to the cube inbox instead.
        /// </summary>
        private void SelectANLItem(System.Web.UI.WebControls.TreeNode poNode)
        {
            string szNodeKey = string.Empty;
            string szOrgId = string.Empty;
            string szOuId = string.Empty;
            string szProfId = string.Empty;

            string sValue = poNode.Value.Replace("||", "&");

            this.Session["NodeValuePath"] = poNode.ValuePath;

            szNodeKey = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam(c_NODEKEY, poNode.Value);
            szOrgId = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam(c_ORGID, poNode.Value);
            szOuId = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam(c_UOID, poNode.Value);
            szProfId = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam(c_PROFID, poNode.Value);

            this.objQueryStringHelper.AddParam(c_ORGID, szOrgId);
            this.objQueryStringHelper.AddParam(c_UOID, szOuId);
            this.objQueryStringHelper.AddParam(c_PROFID, szProfId);
            this.objQueryStringHelper.AddParam("UId", m_oQuery.UserID);
            this.objQueryStringHelper.AddParam("Lng", m_oQuery.LanguageID);
            this.objQueryStringHelper.AddParam(c_NODEKEY, szNodeKey);

            this.objQueryStringHelper.AddParam("CatId",
                JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetParam("CatId", poNode.Value));


            this.Response.Redirect(string.Format("{0}Containers/cntCubeInbox.aspx{1}",
                JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetApplicationPath(),
                this.objQueryStringHelper.GetEncryptedQueryString() + "&" + sValue
                + "&GUID=" + this.Request["GUID"] + "&ToolId=DG"));

        }

        /// <summary>
        /// Dropping MarqueeXML forces UpdateMarquee to fetch sensors and rights again instead of
        /// reusing the cached XML.
        /// </summary>
        protected void btnRefreshMarquee_Click(object sender, EventArgs e)
        {
            this.Session["MarqueeXML"] = null;
            this.UpdateMarquee();
        }

        /// <summary>
        /// Fills the marquee element with one icon and label per sensor from
        /// SensorsSensorOrgProfGetAllNode XML cached in Session["MarqueeXML"]. The show-all and
        /// graphic rights are fetched only with fresh XML, and the graphic right is cached in
        /// ExecuteSensor for cached runs. Every exception is swallowed, so a failure keeps whatever
        /// controls were added before it.
        /// </summary>
        protected void UpdateMarquee()
        {
            #region Get XML

            XmlDocument XmlDocument;
            TalraNor.PDGSClient oPDGSClient = new TalraNor.PDGSClient();
            TalraNor.InvokeResponse oPDGSResponse;
            TalraNor.InvokeSimpleRequest oPDGSRequest = new TalraNor.InvokeSimpleRequest();
            string strResource, sToolTip;

            bool bAllSensors = false;
            bool bExecuteSensors = false;

            try
            {
                if (this.Session["ExecuteSensor"] != null)
                {
                    bExecuteSensors = (bool)this.Session["ExecuteSensor"];
                }

                if (this.Session["MarqueeXML"] == null)
                {
                    bAllSensors = this.ShowAllProfiles(m_oQuery.ProfileID);
                    bExecuteSensors = this.ExecuteSensors(m_oQuery.ProfileID);
                    this.Session["ExecuteSensor"] = bExecuteSensors;

                    oPDGSRequest.MethodName = "SensorsSensorOrgProfGetAllNode";

                    ParamList oParamList = new ParamList();
                    oParamList.Add("OrgId", m_oQuery.OrganizationID);
                    oParamList.Add("UoId", m_oQuery.OperationalUnitID);
                    oParamList.Add("PrfId", m_oQuery.ProfileID);
                    oParamList.Add("UsrId", m_oQuery.UserID);
                    oParamList.Add("ValuesAdd", true);
                    oParamList.Add("GetFromAllProfiles", bAllSensors);
                    oParamList.Add("LanguageId", m_oQuery.LanguageID);
                    oPDGSRequest.ParamList = oParamList.ToString();

                    oPDGSClient.Open();

                    oPDGSResponse = oPDGSClient.Invoke(oPDGSRequest);

                    oPDGSClient.Close();

                    XmlDocument = new XmlDocument();
                    // With XmlResolver null the parser resolves no external references while
                    // loading the service body; the cached copy below is loaded the same way.
                    XmlDocument.XmlResolver = null;
                    XmlDocument.LoadXml(oPDGSResponse.Body);

                    this.Session["MarqueeXML"] = oPDGSResponse.Body;
                }
                else
                {
                    XmlDocument = new XmlDocument();
                    XmlDocument.XmlResolver = null;
                    XmlDocument.LoadXml(this.Session["MarqueeXML"].ToString());
                }

                #endregion

                // Setting InnerHtml empties the marquee before new controls are added, so repeated
                // calls do not stack entries.
                this.mqMain.InnerHtml = "";

                Label oLabel = new Label();
                Image imgStatus = new Image();
                imgStatus.CssClass = "analyze";
                imgStatus.AlternateText = "";
                Image imgShowGraphic = new Image();
                imgShowGraphic.CssClass = "analyze";

                if (XmlDocument.FirstChild.HasChildNodes)
                {
                    List<string> oSensorsList = new List<string> { };
                    string szStructPath;
                    // Links are relative: pages already under /Containers/ need no prefix, and
                    // other pages prepend "Containers/".
                    if (this.Request.Path.ToUpper().Trim().Contains("/CONTAINERS/"))
                    {
                        szStructPath = string.Empty;
                    }
                    else
                    {
                        szStructPath = "Containers/";
                    }

                    foreach (XmlNode xmlNode in XmlDocument.FirstChild.ChildNodes)
                    {
                        imgStatus = new Image();
                        imgStatus.CssClass = "analyze";
                        imgStatus.AlternateText = "";

                        oLabel = new Label();
                        imgShowGraphic = new Image();
                        imgShowGraphic.CssClass = "analyze";

                        string szDescription = xmlNode.SelectSingleNode(
                                            "Properties/SsrDescription").InnerText;

                        string szState = xmlNode.SelectSingleNode(
                                            "Properties/SsrState").InnerText;

                        string szValueExt = xmlNode.SelectSingleNode(
                                            "Properties/SsrValueExt").InnerText;
                        string szValueDate = xmlNode.SelectSingleNode(
                                            "Properties/SsrValueDate").InnerText;
                        string szKey = xmlNode.SelectSingleNode(
                                           "Properties/SsrId").InnerText.Trim();

                        // The first repeated SsrId ends the whole loop, so entries after it are
                        // not rendered.
                        if (oSensorsList.Contains(szKey))
                        {
                            break;
                        }

                        oSensorsList.Add(szKey);

                        // NodeKey and CatId are blanked and SsrId set to this sensor before the
                        // encrypted query string is read for its links below.
                        this.objQueryStringHelper.AddParam(c_NODEKEY, string.Empty);
                        this.objQueryStringHelper.AddParam("CatId", string.Empty);
                        this.objQueryStringHelper.AddParam("SsrId", szKey);

                        imgStatus.ImageUrl = getSensorIcon(szState);
                        oLabel.Text = string.Format("&nbsp;{0} ({1})", szDescription, szValueExt);

                        if (m_oQuery.LanguageID.ToUpper() == "SPANISH")
                        {
                            strResource = "DigitalGate";
                        }
                        else
                        {
                            strResource = "DigitalGateEnglish";
                        }

                        // The tooltip lists date, average, maximum with its date, minimum with its
                        // date and count, one per line separated by "\n\r". A missing Values child
                        // makes SelectSingleNode return null, InnerText then throws, and the outer
                        // catch stops the marquee at this sensor.
                        sToolTip = this.GetGlobalResourceObject(strResource, "zDate").ToString() +
                            "             " + xmlNode.SelectSingleNode(
                                            "Properties/SsrValueDate").InnerText.Trim() + "\n\r" +
                                            this.GetGlobalResourceObject(strResource, "zAverage").ToString()
                                            + "        " + xmlNode.SelectSingleNode("Values/SsrValueAvg").InnerText.Trim() + "\n\r" +
                                            this.GetGlobalResourceObject(strResource, "zMaxValue").ToString() + "  "
                                            + xmlNode.SelectSingleNode("Values/SsrValueMax").InnerText.Trim() + " ("
                                            + xmlNode.SelectSingleNode("Values/SsrValueMaxDate").InnerText.Trim() + ")" + "\n\r" +
                                            this.GetGlobalResourceObject(strResource, "zMinValue").ToString() + "   "
                                            + xmlNode.SelectSingleNode("Values/SsrValueMin").InnerText.Trim() + " ("
                                            + xmlNode.SelectSingleNode("Values/SsrValueMinDate").InnerText.Trim() + ")" + "\n\r" +
                                            this.GetGlobalResourceObject(strResource, "zCount").ToString() + "        "
                                            + xmlNode.SelectSingleNode("Values/SsrCount").InnerText.Trim();

                        imgStatus.ToolTip = sToolTip;
                        oLabel.ToolTip = imgStatus.ToolTip;
                        oLabel.Style.Add(System.Web.UI.HtmlTextWriterStyle.Cursor, "pointer");

                        // The GUID is JavaScript-encoded because it sits inside a single-quoted
                        // script string; the image then reuses the same onclick and the hover
                        // handlers that stop and start the marquee element.
                        oLabel.Attributes.Add("onclick",
                            "window.location='" + szStructPath + "cntSensorShow.aspx" + this.objQueryStringHelper.GetEncryptedQueryString() +
                            "&GUID=" + HttpUtility.JavaScriptStringEncode(this.Request["GUID"]) + "&ToolId=DG'");

                        imgStatus.Style.Add(System.Web.UI.HtmlTextWriterStyle.Cursor, "pointer");
                        imgStatus.Attributes.Add("onclick", oLabel.Attributes["onclick"]);
                        oLabel.Attributes.Add("onmouseover", "javascript:window.document.getElementById('" + this.mqMain.ClientID + "').stop();");
                        oLabel.Attributes.Add("onmouseout", "javascript:window.document.getElementById('" + this.mqMain.ClientID + "').start();");
                        imgStatus.Attributes.Add("onmouseover", oLabel.Attributes["onmouseover"]);
                        imgStatus.Attributes.Add("onmouseout", oLabel.Attributes["onmouseout"]);

                        // The graph icon opens PreviewShow.asp under Application["DGSensorsShow"]
                        // through OpenWindowEx. It is added below only when the right is granted
                        // and ValueExt parses to a positive whole number, so "0", "-1" or "1.5"
                        // show no icon.
                        if (bExecuteSensors)
                        {
                            imgShowGraphic.Style.Add(System.Web.UI.HtmlTextWriterStyle.Cursor, "pointer");
                            imgShowGraphic.Attributes.Add("onmouseover", oLabel.Attributes["onmouseover"]);
                            imgShowGraphic.Attributes.Add("onmouseout", oLabel.Attributes["onmouseout"]);
                            imgShowGraphic.ToolTip = this.GetGlobalResourceObject(strResource, "zShowGraphic").ToString();
                            imgShowGraphic.ImageUrl = string.Format("{0}App_Themes/{1}/Images/anlicons/chartBar.png", Helper.GetApplicationPath(), this.Page.Theme);
                            imgShowGraphic.Attributes.Add("onclick", "javascrip:OpenWindowEx('" + this.Application["DGSensorsShow"].ToString() + "Footer/PreviewShow.asp"
                            + this.objQueryStringHelper.GetEncryptedQueryString() + "&GUID="+HttpUtility.JavaScriptStringEncode(this.Request["GUID"])+ "&ToolId=DG');");
                        }

                        this.mqMain.Controls.Add(imgStatus);
                        this.mqMain.Controls.Add(oLabel);

                        long lValue;
                        long.TryParse(szValueExt, out lValue);
                        if (lValue > 0)
                        {
                            if (bExecuteSensors)
                            {
                                this.mqMain.Controls.Add(new LiteralControl("&nbsp;"));
                                this.mqMain.Controls.Add(imgShowGraphic);
                            }
                        }

                        this.mqMain.Controls.Add(new LiteralControl("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;"));

                        imgStatus = null;
                        oLabel = null;
                    }
                }
                else
                {
                    // With no sensor nodes, a single unknown-state icon and the localised
                    // zNoSynchronizedSensors text are shown.
                    imgStatus.ImageUrl = getSensorIcon("3"); //3 es Unknown
                    if (m_oQuery.LanguageID.ToUpper() == "SPANISH")
                    {
                        strResource = "DigitalGate";
                    }
                    else
                    {
                        strResource = "DigitalGateEnglish";
                    }
                    sToolTip = this.GetGlobalResourceObject(strResource, "zNoSynchronizedSensors").ToString();
                    oLabel.Text = "&nbsp;" + sToolTip;
                    this.mqMain.Controls.Add(imgStatus);
                    this.mqMain.Controls.Add(oLabel);
                }
            }
            catch
            {
            }
            oPDGSClient = null;
            oPDGSRequest = null;
        }

        /*******************************************************/
        /* Busca en todos los perfiles no solo en el de la sesión 
         * y muestra los sensores que hubiera.
         * 
         * **/
        private bool ShowAllProfiles(String pszProfileID)
        {
            // Returns true only when ProfileGetRight for item MarqueeShowAllSsr answers "1"; any
            // other body or any exception gives false. The result is sent as GetFromAllProfiles in
            // the sensor request.
            TalraNor.PDGSClient oPDGSClient = new TalraNor.PDGSClient();
            TalraNor.InvokeResponse oPDGSResponse;
            TalraNor.InvokeSimpleRequest oPDGSRequest = new TalraNor.InvokeSimpleRequest();
            bool show = false;

            oPDGSRequest = new TalraNor.InvokeSimpleRequest();
            oPDGSRequest.MethodName = "ProfileGetRight";

            ParamList oParamList = new ParamList();
            oParamList.Add("ProfileID", pszProfileID);
            oParamList.Add("GroupID", "JOW");
            oParamList.Add("ItemID", "MarqueeShowAllSsr");
            oPDGSRequest.ParamList = oParamList.ToString();

            try
            {
                oPDGSClient.Open();

                oPDGSResponse = oPDGSClient.Invoke(oPDGSRequest);

                oPDGSClient.Close();

                if (oPDGSResponse.Body.Trim() == "1")
                {
                    show = true;
                }
                else
                {
                    show = false;
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                oPDGSClient.Close();
                oPDGSClient = null;
                oPDGSResponse = null;
                oPDGSRequest = null;
            }
            return show;

        }

        /*******************************************************/
        /* Muestra gráfica
         * 
         * **/
        private bool ExecuteSensors(String pszProfileID)
        {
            // Same check for MarqueeShowReportGraphic; UpdateMarquee caches the result in
            // Session["ExecuteSensor"] and uses it to decide whether graph icons appear.
            TalraNor.PDGSClient oPDGSClient = new TalraNor.PDGSClient();
            TalraNor.InvokeResponse oPDGSResponse;
            TalraNor.InvokeSimpleRequest oPDGSRequest = new TalraNor.InvokeSimpleRequest();
            bool show = false;

            oPDGSRequest = new TalraNor.InvokeSimpleRequest();
            oPDGSRequest.MethodName = "ProfileGetRight";

            ParamList oParamList = new ParamList();
            oParamList.Add("ProfileID", pszProfileID);
            oParamList.Add("GroupID", "JOW");
            oParamList.Add("ItemID", "MarqueeShowReportGraphic");
            oPDGSRequest.ParamList = oParamList.ToString();

            try
            {
                oPDGSClient.Open();

                oPDGSResponse = oPDGSClient.Invoke(oPDGSRequest);

                oPDGSClient.Close();

                if (oPDGSResponse.Body.Trim() == "1")
                {
                    show = true;
                }
                else
                {
                    show = false;
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                oPDGSClient.Close();
                oPDGSClient = null;
                oPDGSResponse = null;
                oPDGSRequest = null;
            }
            return show;

        }

        /// <summary>
        /// Maps the trimmed state "0", "1" and "2" to the normal, warning and critical icons, so "
        /// 1 " still gives warning; "3" and any other value map to the unknown icon. Paths follow
        /// application path, App_Themes, theme name, then Images/anlicons.
        /// </summary>
        private string getSensorIcon(string pszState)
        {
            switch (pszState.Trim())
            {
                case "0":
                    return string.Format("{0}App_Themes/{1}/Images/anlicons/anlNormal_16.gif",
                        Helper.GetApplicationPath(), this.Page.Theme);

                case "1":
                    return string.Format("{0}App_Themes/{1}/Images/anlicons/anlWarning_16.gif",
                        Helper.GetApplicationPath(), this.Page.Theme);

                case "2":
                    return string.Format("{0}App_Themes/{1}/Images/anlicons/anlCritical_16.gif",
                        Helper.GetApplicationPath(), this.Page.Theme);

                case "3":
                default:
                    return string.Format("{0}App_Themes/{1}/Images/anlicons/anlUnknown_16.gif",
                        Helper.GetApplicationPath(), this.Page.Theme);
            }
        }



        /// <summary>
        /// Reads the user's service windows and hides each service link with no matching
        /// SvcWndType; a missing business-process entry also clears the tree, TreeViewXml and
        /// LoadTreeView. Returns true only when a News entry exists; an empty body hides nothing
        /// and returns false, and call failures are rethrown after HandleException.
        /// </summary>
        protected bool NewsCheckRight(
            string pszOrganizationID,
            string pszOperationalUnitID,
            string pszProfileID,
            string pszUserID)
        {
            TalraNor.PDGSClient oPDGSClient;

            TalraNor.InvokeSimpleRequest oPDGSRequest = new TalraNor.InvokeSimpleRequest();

            TalraNor.InvokeResponse oPDGSResponse;

            bool bNewsRegistry = false;

            oPDGSRequest.MethodName = "DigitalGate|UsrGetSvcWndsNode";

            ParamList oParamList = new ParamList();
            oParamList.Add("OrgId", pszOrganizationID);
            oParamList.Add("UoId", pszOperationalUnitID);
            oParamList.Add("ProfId", pszProfileID);
            oParamList.Add("UsrId", pszUserID);
            oPDGSRequest.ParamList = oParamList.ToString();

            oPDGSClient = new TalraNor.PDGSClient();

            try
            {
                oPDGSClient.Open();

                oPDGSResponse =
                    oPDGSClient.Invoke(oPDGSRequest);

                oPDGSClient.Close();
            }
            catch (Exception ex)
            {
                ExceptionRedirecter.HandleException(ex);
                throw;
            }

            if (oPDGSResponse.Body.Trim() != string.Empty)
            {
                XmlDocument oXMLDocument = new XmlDocument();
                oXMLDocument.XmlResolver = null;

                oXMLDocument.LoadXml(oPDGSResponse.Body);

                // Each service constant is spliced into the XPath between single quotes, so a
                // constant containing a quote would change the query.
                if (oXMLDocument.SelectSingleNode(
                    "//Properties[SvcWndType='" +
                    JALREVIK.BPMSuite.Utils.BPMSuiteConst.DG_SRV_BusinessProcessManager + "']") == null)
                {
                    this.lnkBmp.Visible = false;
                    this.Session["LoadTreeView"] = false;
                    this.Session["TreeViewXml"] = null;
                    this.treeView.Nodes.Clear();
                }
                if (oXMLDocument.SelectSingleNode(
                    "//Properties[SvcWndType='" +
                    JALREVIK.BPMSuite.Utils.BPMSuiteConst.DG_SRV_DeepView + "']") == null)
                {
                    this.lnkDvw.Visible = false;
                }
                if (oXMLDocument.SelectSingleNode(
                    "//Properties[SvcWndType='" +
                    JALREVIK.BPMSuite.Utils.BPMSuiteConst.DG_SRV_Sensors + "']") == null)
                {
                    this.lnkSns.Visible = false;
                }
                if (oXMLDocument.SelectSingleNode(
                    "//Properties[SvcWndType='" +
                    JALREVIK.BPMSuite.Utils.BPMSuiteConst.DG_SRV_Bam + "']") == null)
                {
                    this.lnkBam.Visible = false;
                }
                if (oXMLDocument.SelectSingleNode(
                    "//Properties[SvcWndType='" +
                    JALREVIK.BPMSuite.Utils.BPMSuiteConst.DG_SRV_Analize + "']") == null)
                {
                    this.lnkAnl.Visible = false;
                }
                if (oXMLDocument.SelectSingleNode(
                    "//Properties[SvcWndType='" +
                    JALREVIK.BPMSuite.Utils.BPMSuiteConst.DG_SRV_Sdb + "']") == null)
                {
                    this.lnkSDB.Visible = false;
                }
                if (oXMLDocument.SelectSingleNode(
                    "//Properties[SvcWndType='" +
                    JALREVIK.BPMSuite.Utils.BPMSuiteConst.DG_SRV_News + "']") == null)
                {
                    bNewsRegistry = false;
                }
                else
                {
                    bNewsRegistry = true;
                }
            }

            return bNewsRegistry;
        }

        /// <summary>
        /// Flips the news cell and stores the new state; Page_Load reads Session["ShowNews"] on
        /// later requests, so the choice persists.
        /// </summary>
        protected void btnShowHideNews_Click(object sender, EventArgs e)
        {
            this.tdNews.Visible = !this.tdNews.Visible;

            this.Session["ShowNews"] = this.tdNews.Visible;
        }

        /// <summary>
        /// Same toggle for the bottom bar, stored under ShowMarquee, which also drives the
        /// MARQUESINA menu entry; showing the bar rebuilds the marquee straight away.
        /// </summary>
        protected void btnShowHideMarquee_Click(object sender, EventArgs e)
        {
            this.trBottomBar.Visible = !this.trBottomBar.Visible;

            this.Session["ShowMarquee"] = this.trBottomBar.Visible;

            if (this.trBottomBar.Visible == true)
            {
                this.UpdateMarquee();
            }
        }

        /// <summary>
        /// Drops the session Query and sends the user to the login page under
        /// Application["SiteLocation"], keeping the current query string and adding
        /// DeleteCookie=true.
        /// </summary>
        protected void btnLogin_Click(object sender, EventArgs e)
        {
            if (this.Session["Query"] != null)
                this.Session["Query"] = null;

            this.Response.Redirect(this.Application["SiteLocation"].ToString() +
                "Login/?" + this.Request["QUERY_STRING"] + "&DeleteCookie=true");
        }

        /*******************************************************/
        /* Controlador de errores. 
         * 
         * **/
        protected void scrManager_AsyncPostBackError(object sender, AsyncPostBackErrorEventArgs e)
        {
            // Without a Query the user is sent to login, and Response.Redirect ends the request,
            // so the error message is set only when a Query exists.
            if (m_oQuery == null)
            {
                this.btnLogin_Click(null, null);
            }

            //Mostrar mensaje detallando el error.
            scrManager.AsyncPostBackErrorMessage = e.Exception.Message;

        }

        /*******************************************************/
        /* Lee config del usuario de webservice y lo devuelve.      
         * 
         * **/
        protected bool GetUsrSetting(string pszKey)
        {
            // Reads one user setting through UsrSettings|GetSettingValue. The trimmed body has to
            // be "True" or "False" in any letter case; anything else, an empty body or a failed
            // call returns false. Each call is a separate remote round trip.
            TalraNor.PDGSClient oPDGSClient;
            TalraNor.InvokeResponse oPDGSResponse;
            TalraNor.InvokeSimpleRequest oPDGSRequest = new TalraNor.InvokeSimpleRequest();

            oPDGSRequest = new TalraNor.InvokeSimpleRequest();
            oPDGSRequest.MethodName = "UsrSettings|GetSettingValue";

            ParamList oParamList = new ParamList();
            oParamList.Add("Key", pszKey);
            oPDGSRequest.ParamList = oParamList.ToString();

            oPDGSClient = new TalraNor.PDGSClient();

            try
            {
                oPDGSClient.Open();

                oPDGSResponse =
                    oPDGSClient.Invoke(oPDGSRequest);

                oPDGSClient.Close();

                return Convert.ToBoolean(oPDGSResponse.Body.Trim());
            }
            catch
            {
                return false;
            }
            finally
            {
                oPDGSClient = null;
                oPDGSRequest = null;
            }
        }

        /// <summary>
        /// Per-request map from ProfId/PngId/ActId/NodeKey to instance count; PopulateChildNodes
        /// fills it, ShowInstancesCountTreeView stores it in session, and Page_Load swaps in the
        /// session copy before replaying counts.
        /// </summary>
        private Dictionary<string, long> m_oDictionaryInstancesCount = new Dictionary<string, long> { };

        /// <summary>
        /// Password, organisation and language entries redirect to their container pages with the
        /// raw query string; other item values fall through without action.
        /// </summary>
        protected void mnuDigitalGate_MenuItemClick(object sender, MenuEventArgs e)
        {
            switch (e.Item.Value.ToUpper())
            {
                case "CONTRASENA":
                    this.Response.Redirect("~/Containers/cntContrasena.aspx?" + this.Request["QUERY_STRING"]);
                    break;
                case "ORGANIZACIONES":
                    this.Response.Redirect("~/Containers/cntOrganization.aspx?" + this.Request["QUERY_STRING"]);
                    break;
                case "IDIOMA":
                    this.Response.Redirect("~/Containers/cntLanguage.aspx?" + this.Request["QUERY_STRING"]);
                    break;
            }
        }

        #endregion
    }
}
