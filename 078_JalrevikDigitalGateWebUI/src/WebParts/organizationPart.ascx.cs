/*
 * Builds a selectable tree of the organizations, operational units and profiles the current user
 * may use, and turns a chosen profile into the session Query and a redirect to the main page.
 * Page_Load takes the Query from session, then calls SetRights, which asks the PDGS service for
 * three profile rights that decide whether the filter panel shows, whether the tree opens expanded
 * and whether it fills on first load. ShowOrgUoProfiles fetches the user's
 * organization/unit/profile list and default profile, then rebuilds the tree through the three
 * text filters. Picking a profile node walks up to its unit and organization, uses
 * GetDefaultLanguage to set the Query's language, and redirects with those values in an encrypted
 * query string. m_oQuery must be assigned before SetRights or ShowOrgUoProfiles run, because both
 * read its IDs.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using Jalrevik.DigitalGate.Web.UI;
using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using Elrevio.LorneZa.Helpers.Serialization;
using System.Text;
using TalraNor = Jalrevik.DigitalGate.Web.UI.TalraNor;
using JALREVIK.BPMSuite.Common.Entities.UserManagerOrgUoPerf;
using JALREVIK.BPMSuite.Utils.DigitalGate;


namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public partial class organizationPart : Base.webPartBase
    {
        /// <summary>
        /// Query for the current request, taken from session when present; its UserID, ProfileID,
        /// OperationalUnitID and OrganizationID drive the service calls and the bold marking of the
        /// current selection.
        /// </summary>
        private Query m_oQuery;
        /// <summary>
        /// Right flags filled by SetRights from the service answers; they stay false until
        /// SetRights has run.
        /// </summary>
        private bool m_bShowFilterPanel;
        private bool m_bShowOrganizationsExpanded;
        private bool m_bShowOrganizationOnPageLoad;

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            m_oQuery = new Query();
            // The Query from session replaces the new instance; if the session holds none,
            // the new instance is kept.
            m_oQuery = Session["Query"] as Query ?? m_oQuery;

            // Must run before the visibility check and the first-load test below, since those read
            // the flags it sets.
            SetRights();

            if (m_bShowFilterPanel == false)
            {
                pnlFilter.Visible = false;
            }

            else
            {
                pnlFilter.Visible = true;
            }

            // On first load the tree is filled only when the fill-on-load right is granted;
            // passing nulls works because btnFilter_Click never reads sender or e.
            if (!IsPostBack)
            {
                if (m_bShowOrganizationOnPageLoad)
                { 
                    btnFilter_Click(null, null);
                }
            }

            else
            {
                // Every postback rebuilds the tree with empty filters, so every entry passes; a
                // filter button click is handled after Load and rebuilds it again with the typed
                // values.
                Filter oFilter = new Filter();
                oFilter.Organization = String.Empty;
                oFilter.OperationalUnit = string.Empty;
                oFilter.Profile = string.Empty;
                ShowOrgUoProfiles(oFilter);
                oFilter = null;

               
            }

            HeaderText = GetLocalResourceObject("zHeaderText").ToString();
        }

        /// <summary>
        /// Only profile nodes use the Select action, so the selected node is a profile whose parent
        /// is its unit and grandparent its organization; each node stores its ID in Value and its
        /// description in Target, which ShowOrgUoProfiles sets when it builds the tree.
        /// </summary>
        protected void tvwOrgUoProfiles_SelectedNodeChanged(object sender, EventArgs e)
        {
            Query oQuery;
            QueryStringHelper oQueryStringHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);


            oQuery = Session["Query"] as Query;

            // Without a session Query or a selected node no parameters are added, but the redirect
            // below still happens.
            if (oQuery != null && tvwOrgUoProfiles.SelectedNode != null)
            {
                oQuery.ProfileID = tvwOrgUoProfiles.SelectedNode.Value;
                oQuery.ProfileDescription = tvwOrgUoProfiles.SelectedNode.Target;

                if (tvwOrgUoProfiles.SelectedNode.Parent != null)
                {
                    oQuery.OperationalUnitID = tvwOrgUoProfiles.SelectedNode.Parent.Value;
                    oQuery.OrgUoDescription = tvwOrgUoProfiles.SelectedNode.Parent.Target;

                    if (tvwOrgUoProfiles.SelectedNode.Parent.Parent != null)
                    {
                        oQuery.OrganizationID = tvwOrgUoProfiles.SelectedNode.Parent.Parent.Value;
                        oQuery.OrganizationDescription = tvwOrgUoProfiles.SelectedNode.Parent.Parent.Target;

                        // The language is looked up, and the Query written back to session, only
                        // when the full organization/unit/profile path exists.
                        oQuery.LanguageID = GetDefaultLanguage(oQuery.UserID,oQuery.ProfileID).Trim();

                        Session["Query"] = oQuery;
                    }
                }

                // These parameters are added even when the parent nodes were missing, in which
                // case the unit and organization values are whatever the Query already held.
                oQueryStringHelper.AddParam("PId", oQuery.ProfileID);
                oQueryStringHelper.AddParam("PDesc", oQuery.ProfileDescription);
                oQueryStringHelper.AddParam("UoId", oQuery.OperationalUnitID);
                oQueryStringHelper.AddParam("OUoDesc", oQuery.OrgUoDescription);
                oQueryStringHelper.AddParam("OId", oQuery.OrganizationID);
                oQueryStringHelper.AddParam("ODesc", oQuery.OrganizationDescription);
            }

            // Session values are set before the redirect because Response.Redirect ends the
            // response, so nothing after it runs.
            Session["LoadTreeView"] = true;
            Session["MarqueeXML"] = null;
            Response.Redirect("../default.aspx" + oQueryStringHelper.GetEncryptedQueryString() + "&GUID=" + HttpUtility.UrlEncode(Request["GUID"]) + "&ToolId=DG");
        }

        /// <summary>
        /// Builds the filter from the three text boxes, trimming each; a missing control gives an
        /// empty string, which means no restriction at that level. For example " ab " becomes "ab"
        /// and matches the ID "XAB1", since matching is case-insensitive.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Filter oFilter = new Filter();

            if (txtOrganization != null)
            {
                oFilter.Organization = txtOrganization.Text.Trim();
            }

            else
            {
                oFilter.Organization = String.Empty;
            }

            if (txtOperationalUnit != null)
            {
                oFilter.OperationalUnit = txtOperationalUnit.Text.Trim();
            }

            else
            {
                oFilter.OperationalUnit = string.Empty;
            }

            if (txtProfile != null)
            {
                oFilter.Profile = txtProfile.Text.Trim();
            }

            else
            {
                oFilter.Profile = string.Empty;
            }

            ShowOrgUoProfiles(oFilter);

            // The SelOrgExpand right decides whether the rebuilt tree opens fully expanded or
            // fully collapsed.
            if (m_bShowOrganizationsExpanded == true)
            {
                tvwOrgUoProfiles.ExpandAll();
            }

            else
            {
                tvwOrgUoProfiles.CollapseAll();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sends three ProfileGetRight requests with the same ProfileID and GroupID "DG", differing
        /// only in ItemID (SelOrgFilter, SelOrgExpand, SelOrgFillOnLoad), over one client
        /// connection; each right is granted only when the body is exactly "1".
        /// </summary>
        protected void SetRights()
        {
            TalraNor.PDGSClient client;

            TalraNor.InvokeSimpleRequest request = new TalraNor.InvokeSimpleRequest();
            request.MethodName = "ProfileGetRight";

            TalraNor.InvokeSimpleRequest request2;
            TalraNor.InvokeSimpleRequest request3;
            TalraNor.InvokeResponse response;
            TalraNor.InvokeResponse response2;
            TalraNor.InvokeResponse response3;

            ParamList oParamList = new ParamList();
            oParamList.Add("ProfileID", m_oQuery.ProfileID);
            oParamList.Add("GroupID", "DG");
            oParamList.Add("ItemID", "SelOrgFilter");
            request.ParamList = oParamList.ToString();

            request2 = new TalraNor.InvokeSimpleRequest();
            request2.MethodName = "ProfileGetRight";

            oParamList = new ParamList();
            oParamList.Add("ProfileID", m_oQuery.ProfileID);
            oParamList.Add("GroupID", "DG");
            oParamList.Add("ItemID", "SelOrgExpand");
            request2.ParamList = oParamList.ToString();

            request3 = new TalraNor.InvokeSimpleRequest();
            request3.MethodName = "ProfileGetRight";

            oParamList = new ParamList();
            oParamList.Add("ProfileID", m_oQuery.ProfileID);
            oParamList.Add("GroupID", "DG");
            oParamList.Add("ItemID", "SelOrgFillOnLoad");
            request3.ParamList = oParamList.ToString();


            client = new TalraNor.PDGSClient();
            // If opening or any invoke fails, the exception goes to ExceptionRedirecter and is
            // rethrown, so no flag is set and page loading stops.
            try
            {
                client.Open();
             
                response = client.Invoke(request);
                response2 = client.Invoke(request2);
                response3 = client.Invoke(request3);

                client.Close();
            }
            catch (Exception ex)
            {
                ExceptionRedirecter.HandleException(ex);
                throw;
            }

            // The comparison is exact, so a body such as " 1" or "true" leaves the right off.
            if (response.Body == "1")
            {
                m_bShowFilterPanel = true;
            }

            else
            {
                m_bShowFilterPanel = false;
            }

            if (response2.Body == "1")
            {
                m_bShowOrganizationsExpanded = true;
            }

            else
            {
                m_bShowOrganizationsExpanded = false;
            }

            if (response3.Body == "1")
            {
                m_bShowOrganizationOnPageLoad = true;
            }

            else
            {
                m_bShowOrganizationOnPageLoad = false;
            }

            request = null;
            request2 = null;
            request3 = null;
            response = null;
            response2 = null;
            response3= null;
            client = null;
        }

        /// <summary>
        /// Returns a language description for the user: first the languages linked to the user ID,
        /// and when that list has no children, those linked to the profile. It scans the Language
        /// nodes and stops at the first whose Default is "1". Example: A (Default 0), B (Default
        /// 1), C gives B; with no default the last one listed wins; an empty body or no Language
        /// node gives "English".
        /// </summary>
        protected string GetDefaultLanguage(string pszUserID, string pszProfileID)
        {
            TalraNor.PDGSClient client;
            TalraNor.InvokeSimpleRequest request;
            TalraNor.InvokeResponse response;
            ParamList oParamList;

            XmlDocument oXmlDocument = new XmlDocument();
            string pszLanguage = "English";

            request = new TalraNor.InvokeSimpleRequest();
            request.MethodName = "DigitalGate|LngGetAllByUsrId";

            oParamList = new ParamList();
            oParamList.Add("UsrId", pszUserID.Trim());
            request.ParamList = oParamList.ToString();

            client = new TalraNor.PDGSClient();
            try
            {
                client.Open();
                response = client.Invoke(request);
            }
            catch (Exception ex)
            {
                ExceptionRedirecter.HandleException(ex);
                throw;
            }

            if (response.Body.Trim() != String.Empty)
            {
                oXmlDocument.LoadXml(response.Body);

                // Checks only the document's first node; when it has no child nodes the
                // profile-based list is requested instead.
                if (!oXmlDocument.FirstChild.HasChildNodes)
                {
                    request = new TalraNor.InvokeSimpleRequest();
                    request.MethodName = "DigitalGate|LngGetAllByProfId";

                    oParamList = new ParamList();
                    oParamList.Add("PrfId", pszProfileID.Trim());
                    request.ParamList = oParamList.ToString();

                    // Reuses the client opened above; if this body is empty, the user-based
                    // document stays loaded and is scanned below.
                    response = client.Invoke(request);

                    if (response.Body.Trim() != String.Empty)
                    {
                        oXmlDocument.LoadXml(response.Body);
                    }
                }
           
                if (oXmlDocument.SelectSingleNode("//Language") != null)
                {
                    foreach (XmlNode oXmlNode in oXmlDocument.SelectNodes("//Language"))
                     {
                         pszLanguage = oXmlNode.SelectSingleNode("Description").InnerText.Trim();

                         if (oXmlNode.SelectSingleNode("Default").InnerText.Trim() == "1")
                         {
                             break;
                         }
                     }
                }
            }

            // The client is closed here only on the success path; a failed invoke leaves through
            // the rethrow above.
            client.Close();
            return pszLanguage;
            
        }


        /// <summary>
        /// Makes two service calls for the Query's user: the full organization/unit/profile list,
        /// deserialized into OrgUoPerf, and the default profile as XML with OrgId, UoId and ProfId
        /// found anywhere in the document. It then clears and refills the tree, keeping entries
        /// whose IDs contain the filter text, ignoring case. It marks the default profile with a
        /// label and bolds the profile that matches the current Query.
        /// </summary>
        protected void ShowOrgUoProfiles(Filter pFilter)
        {
            TalraNor.PDGSClient client;
            TalraNor.InvokeSimpleRequest request;
            TalraNor.InvokeSimpleRequest request2;
            TalraNor.InvokeResponse response;
            TalraNor.InvokeResponse response2;
            ParamList oParamList;

            OrgUoPerf oOrgUoPerf;
            XmlDocument oXmlDocument;
            TreeNode treeNodeOrganization;
            TreeNode treeNodeOrganizationUnit;
            TreeNode treeNodeProile;
            string pszDefaultOrgID = String.Empty;
            string pszDefaultUoID = String.Empty;
            string pszDefaultProfID = String.Empty;

            request = new TalraNor.InvokeSimpleRequest();
            request.MethodName = "UserGetAllOrgUoProf";

            oParamList = new ParamList();
            oParamList.Add("UserID", m_oQuery.UserID);
            request.ParamList = oParamList.ToString();

            request2 = new TalraNor.InvokeSimpleRequest();
            request2.MethodName = "UserGetDefaultOrgUoProfile";

            oParamList = new ParamList();
            oParamList.Add("UserID", m_oQuery.UserID);
            request2.ParamList = oParamList.ToString();

            client = new TalraNor.PDGSClient();
            try
            {
                client.Open();
                response = client.Invoke(request);
                response2 = client.Invoke(request2);
            }
            catch (Exception ex)
            {
                ExceptionRedirecter.HandleException(ex);
                throw;
            }

            oOrgUoPerf = new OrgUoPerf();
            // The body string is encoded as UTF-16 bytes before deserializing, and the object
            // created on the line above is replaced; when the result is not an OrgUoPerf it is
            // null and the tree stays empty.
            oOrgUoPerf = SerializationHelper.Deserialize(Encoding.Unicode.GetBytes(response.Body), typeof(OrgUoPerf)) as OrgUoPerf;

            oXmlDocument = new XmlDocument();
            oXmlDocument.LoadXml(response2.Body);

            // Any default ID the response lacks stays empty, so it cannot match a non-empty
            // profile ID below.
            if (oXmlDocument.SelectSingleNode("//OrgId") != null)
            {
                pszDefaultOrgID = oXmlDocument.SelectSingleNode("//OrgId").InnerText.Trim();
            }

            if (oXmlDocument.SelectSingleNode("//UoId") != null)
            {
                pszDefaultUoID = oXmlDocument.SelectSingleNode("//UoId").InnerText.Trim();
            }

            if (oXmlDocument.SelectSingleNode("//ProfId") != null)
            {
                pszDefaultProfID = oXmlDocument.SelectSingleNode("//ProfId").InnerText.Trim();
            }


            bool pShowTreeView = false;

            // Cleared first so repeated calls in one request do not duplicate nodes.
            tvwOrgUoProfiles.Nodes.Clear();

            if (oOrgUoPerf != null)
			{
				foreach (Organizations oOrganizations in oOrgUoPerf.OrganizationsCollection)
				{
                    // Reset for each organization, so an organization is added only when at least
                    // one profile beneath it passed all three filters. Units are added even when
                    // none of their profiles pass: with a profile filter "P1", unit U1 (P1, P2)
                    // and unit U2 (P3) give the organization, U1 with P1, and an empty U2.
                    pShowTreeView = false;
                    // Filters
                    if ((pFilter.Organization == String.Empty) || (oOrganizations.OrgId.ToUpper().Contains(pFilter.Organization.ToUpper())))
                    {
                        treeNodeOrganization = new TreeNode();
                        // Display text is "Description [ID]", HTML-encoded; Target carries the
                        // plain description that tvwOrgUoProfiles_SelectedNodeChanged reads back.
                        treeNodeOrganization.Text = Server.HtmlEncode(oOrganizations.OrgDescription + " [" + oOrganizations.OrgId + "]");
                        treeNodeOrganization.Value = oOrganizations.OrgId;
                        treeNodeOrganization.Target = oOrganizations.OrgDescription;
                        // Expand makes a click on an organization or unit toggle it, so only
                        // profile nodes raise SelectedNodeChanged.
                        treeNodeOrganization.SelectAction = TreeNodeSelectAction.Expand;

                        foreach (OperationalUnits oOperationalUnits in oOrganizations.OperationalUnitsCollection)
                        {
                            // Filters
                            if ((pFilter.OperationalUnit == String.Empty) || (oOperationalUnits.UoId.ToUpper().Contains(pFilter.OperationalUnit.ToUpper())))
                            {
                                treeNodeOrganizationUnit = new TreeNode();
                                treeNodeOrganizationUnit.Text = Server.HtmlEncode(oOperationalUnits.OrgUoDescription + " [" + oOperationalUnits.UoId + "]");
                                treeNodeOrganizationUnit.Value = oOperationalUnits.UoId;
                                treeNodeOrganizationUnit.Target = oOperationalUnits.OrgUoDescription;
                                treeNodeOrganizationUnit.SelectAction = TreeNodeSelectAction.Expand;

                                foreach (Profiles oProfiles in oOperationalUnits.ProfilesCollection)
                                {
                                    // Filters
                                    if ((pFilter.Profile == String.Empty) || (oProfiles.ProfId.ToUpper().Contains(pFilter.Profile.ToUpper())))
                                    {

                                        treeNodeProile = new TreeNode();
                                        // Decoding "&nbsp;&nbsp;" yields two non-breaking space
                                        // characters that indent the encoded description.
                                        treeNodeProile.Text = Server.HtmlDecode("&nbsp;&nbsp;") + Server.HtmlEncode(oProfiles.ProfDescription);
                                        treeNodeProile.Value = oProfiles.ProfId;
                                        treeNodeProile.Target = oProfiles.ProfDescription;
                                        // The icon path is built from the current page theme.
                                        treeNodeProile.ImageUrl = "../App_Themes/" + Page.Theme + "/Images/entities/Profile.gif";
                                        treeNodeProile.SelectAction = TreeNodeSelectAction.Select;


                                        // IDs are trimmed and compared case-insensitively with the
                                        // user's default; on a match the localized
                                        // "zDefaultProfile" label is appended in bold.
                                        if ((oOrganizations.OrgId.ToUpper().Trim() == pszDefaultOrgID.Trim().ToUpper()) &&
                                            (oOperationalUnits.UoId.Trim().ToUpper() == pszDefaultUoID.Trim().ToUpper()) &&
                                            (oProfiles.ProfId.Trim().ToUpper() == pszDefaultProfID.Trim().ToUpper()))
                                        {
                                            treeNodeProile.Text = treeNodeProile.Text + Server.HtmlDecode("<b>") + " (" + GetLocalResourceObject("zDefaultProfile").ToString() + ")" + Server.HtmlDecode("</b>");
                                        }

                                        // Bolds the profile currently held in the Query; a profile
                                        // that is both default and current gets both markings.
                                        if ((oOrganizations.OrgId.ToUpper().Trim() == m_oQuery.OrganizationID.Trim().ToUpper()) &&
                                            (oOperationalUnits.UoId.Trim().ToUpper() == m_oQuery.OperationalUnitID.Trim().ToUpper()) &&
                                            (oProfiles.ProfId.Trim().ToUpper() == m_oQuery.ProfileID.Trim().ToUpper()))
                                        {
                                            treeNodeProile.Text = Server.HtmlDecode("<b>") + treeNodeProile.Text + Server.HtmlDecode("</b>");
                                        }

                                        treeNodeOrganizationUnit.ChildNodes.Add(treeNodeProile);

                                        pShowTreeView = true;

                                        treeNodeProile = null;
                                    }
                                }
                                treeNodeOrganization.ChildNodes.Add(treeNodeOrganizationUnit);

                                treeNodeOrganizationUnit = null;
                            }

                        }

                        if (pShowTreeView)
                        {
                            tvwOrgUoProfiles.Nodes.Add(treeNodeOrganization);
                        }
                        treeNodeOrganization = null;
                    }
				}
			}
            // The client stays open through tree building and is closed only after it.
            client.Close();
            client = null;

            request = null;
            response = null;
            oXmlDocument = null;
        }

        #endregion

        /// <summary>
        /// Filter text for each tree level, matched as a case-insensitive substring of the ID; an
        /// empty string means no restriction. Callers set all three to non-null strings, because
        /// ShowOrgUoProfiles calls ToUpper on any value that is not empty.
        /// </summary>
        protected class Filter
        {
            private string m_szOrganization;
            private string m_szOperationalUnit;
            private string m_szProfile;

            public string Organization
            {
                get
                {
                    return m_szOrganization;
                }

                set
                {
                    m_szOrganization = value;
                }
            }

            public string OperationalUnit
            {
                get
                {
                    return m_szOperationalUnit;
                }

                set
                {
                    m_szOperationalUnit = value;
                }
            }

            public string Profile
            {
                get
                {
                    return m_szProfile;
                }

                set
                {
                    m_szProfile = value;
                }
            }
        }
    }
}
