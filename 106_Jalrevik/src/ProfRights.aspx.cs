/*
 * Edits two sets of rights, each shown as a grid of groups where every group holds a nested grid
 * of item checkboxes. Page_Load denies access without the "PrfRights" right, registers the
 * plus/minus image paths and the CollapsablePanels.js include, and translates the page. On the
 * first request it also binds the profile's rights and the "Administrator" rights list.
 * btnOk_Click rebuilds the Rights/Groups section of the profile's XML definition from the first
 * grid, stores it and audits the change, then saves the second grid as user rights for the UId
 * user. The nested-grid handlers translate headers and item labels and give the checkboxes the
 * shared name that the bulk-select buttons use.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jalrevik.Common.WebControls;
using Jalrevik.ProfRights;
using Jalrevik.WebSettings;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfileRights;
using System.Xml;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Utils.Sessions;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfile;
using JALREVIK.BPMSuite.Utils.Culture;


public partial class ProfRights : ObneDex
{
    #region Private Variables
    private Cultures m_eCulture;
    /// <summary>
    /// Localised header texts, filled in Page_Load before any binding so the nested grids'
    /// RowDataBound handlers can apply them to their header rows.
    /// </summary>
    string strDescriptionHeader;
    string strAssignHeader;
    #endregion

    #region Events Handlers

    protected void Page_Load(object sender, EventArgs e)
    {
        QueryStringHelper classQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        
        Jalrevik.ProfRights.Engine classRights = new Jalrevik.ProfRights.Engine();
        // Access is denied when the lookup returns "0", null or an empty string; Redirect with
        // true ends the response here.
        if ((classRights.USR_RGT_RgtGetAccessByPrf (classQueryString.GetParam("PId"),
                                                    "USRSEC", 
                                                    "PrfRights") == "0") ||
                                                    (string.IsNullOrEmpty(classRights.USR_RGT_RgtGetAccessByPrf(
                                                    classQueryString.GetParam("PId"),
                                                    "USRSEC", 
                                                    "PrfRights"))))
        {
            Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);
        }
        classRights = null;

        // Defines the client variables szPlus and szMinus holding the resolved application URLs of
        // the plus and minus images. The final true argument of the registration wraps this block
        // in script tags.
        string strJS = "var szPlus = \"" + Page.ResolveUrl("~/Images/Plus.gif") + "\";\r\n" +
                       "                var szMinus = \"" + Page.ResolveUrl("~/Images/Minus.gif") + "\";\r\n" + 
                       "               ";


        
        Page.ClientScript.RegisterClientScriptBlock(typeof (string), "Script", strJS, true);
        Page.ClientScript.RegisterClientScriptInclude("ScriptInclude", Page.ResolveUrl("~/Includes/CollapsablePanels.js"));



        #region Culture
        // Only the exact value "Spanish" selects Spanish; anything else, or no value, gives
        // English.
        if (Session["Lng"] != null)
        {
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

        CultureHelper.TranslatePage(m_eCulture, this);

        strDescriptionHeader = CultureHelper.GetCustomString (m_eCulture, "gridDescription", this);
        strAssignHeader = CultureHelper.GetCustomString(m_eCulture, "gridAssign", this);

        SetFunctionsJS();

        // Both cancel buttons share one client handler that returns false, so neither posts back.
        // The query string is JavaScript-encoded to fit inside the quoted literal.
        btnCancel1.OnClientClick = "javascript:parent.validNavigation=true;window.parent.location='../../Profiles.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false;";
        btnCancel2.OnClientClick = btnCancel1.OnClientClick;
        #endregion

        Profiles m_collectionProf = new Profiles();
        if (Session["__EntitiesProf"] != null)
        {
            m_collectionProf = (Profiles)Session["__EntitiesProf"];

            //Turn off paging
            gridJalrevikRights.AllowPaging = false;
            // With paging off every group is present in Rows, which btnOk_Click walks to save. A
            // paged grid would expose only the current page's rows.
            gridUserRights.AllowPaging = false;

            //Set Values
            if (!Page.IsPostBack)
            {
                // Binding only on the first request keeps the posted checkbox states; a rebind
                // here would reset them before btnOk_Click reads the grids.
                ProfileRights m_collectionProfileRightsProf = new Jalrevik.ProfRights.Engine().RightsGetAllByPrfId(m_collectionProf[0].ProfId);
                // The user-rights grid is filled from the rights returned for "Administrator", not
                // from this profile.
                ProfileRights m_collectionProfileRightsSystemAdmin = new Rights().RightsGetAll("Administrator");


                gridJalrevikRights.DataSource = m_collectionProfileRightsProf.GroupsCollection;
                gridJalrevikRights.DataBind();

                gridUserRights.DataSource = m_collectionProfileRightsSystemAdmin.GroupsCollection;
                gridUserRights.DataBind();
            }

        }
    }



    #endregion

    #region Public Methods

    /// <summary>
    /// Does nothing without a session profile. Otherwise the profile's Rights/Groups node is
    /// emptied and rebuilt from gridJalrevikRights, so a group missing from the grid, or one
    /// without items, disappears from the definition. The same groups go to ProfSetJalrevikRights,
    /// and the updated XML is stored through UpdateDefinition.
    /// </summary>
    protected void btnOk_Click(object sender, EventArgs e)
    {
        if (Session["__EntitiesProf"] != null)
        {
            Jalrevik.ProfRights.Engine m_engineProfiles;
            ProfileRights m_collectionProfileRights;
            Groups m_pGroup;
            Items m_pItem;
            QueryStringHelper m_QueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);


            Profiles m_collectionProf = new Profiles();

            m_collectionProf = (Profiles)Session["__EntitiesProf"];
            
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(System.Text.Encoding.Unicode.GetString(m_collectionProf[0].ProfDefinition));
            
            // RemoveAll drops every existing group before the rebuild. The definition must already
            // contain ProfDefinition/Rights/Groups, because SelectSingleNode returns null
            // otherwise.
            xmlDoc.SelectSingleNode("ProfDefinition/Rights/Groups").RemoveAll();

            m_collectionProfileRights = new ProfileRights ();

            for (int g = 0; g < gridJalrevikRights.Rows.Count; g++)
            {
                m_pGroup = new Groups();
                // Outer rows carry the group id in cell 0 and the description in cell 1; the
                // nested item grid sits in cell 2.
                m_pGroup.Id = gridJalrevikRights.Rows[g].Cells[0].Text;
                m_pGroup.Description = gridJalrevikRights.Rows[g].Cells[1].Text;
                m_pGroup.User = "Jalrevik";

                GridView o_GridViewRights = gridJalrevikRights.Rows[g].Cells[2].FindControl("grdJalrevikItems") as GridView;

                if (o_GridViewRights != null)
                {
                    for (int i = 0; i < o_GridViewRights.Rows.Count; i++)
                    {
                        m_pItem = new Items();
                        m_pItem.Id = o_GridViewRights.Rows[i].Cells[0].Text;
                        m_pItem.Description = ((Label)o_GridViewRights.Rows[i].Cells[1].FindControl("lblDescription")).Text;
                        // A ticked box stores Value 1 and an unticked one stores 0; Type is always
                        // 0 here.
                        m_pItem.Value = (((CheckBox)o_GridViewRights.Rows[i].Cells[2].FindControl("chkJalrevikRights")).Checked == true ? 1 : 0);
                        m_pItem.Type = 0;
                        m_pItem.User = "Jalrevik";

                        m_pGroup.ItemsCollection.Add(m_pItem);
                    }
                }
                // Groups with no item rows are neither saved nor written to the XML.
                if (m_pGroup.ItemsCollection.Count > 0)
                {
                    m_collectionProfileRights.Add(m_pGroup);
                    AddNodeGroup(ref xmlDoc, m_pGroup);
                }
            }

            m_engineProfiles = new Jalrevik.ProfRights.Engine();
            m_engineProfiles.ProfSetJalrevikRights(m_collectionProf[0].ProfId, m_QueryString.GetParam("UId"), m_collectionProfileRights);
            // The definition is written back with the same UTF-16 encoding used to read it, so
            // later readers decode it the same way.
            m_collectionProf[0].ProfDefinition = System.Text.Encoding.Unicode.GetBytes (xmlDoc.OuterXml);
            new Jalrevik.ProfInterface.Engine().UpdateDefinition(m_collectionProf);

            Jalrevik.AuditInterface.Engine classAuditEngine = new Jalrevik.AuditInterface.Engine();
            classAuditEngine.AddUsrAudit(m_QueryString.GetParam("UId"), 7, 2, 15, null, null, null);

            //USER RIGHTS

            ProfileRights m_collectionProfileRightsUsr = new ProfileRights();

            // User rights use the same walk over gridUserRights, but the nested grid puts the item
            // id in cell 1 and the description label in cell 0. These rights go only to
            // ProfSetUserRights, keyed by the UId parameter, and not into the profile XML.
            for (int g = 0; g < gridUserRights.Rows.Count; g++)
            {
                m_pGroup = new Groups();
                m_pGroup.Id = gridUserRights.Rows[g].Cells[0].Text;
                m_pGroup.Description = gridUserRights.Rows[g].Cells[1].Text;
                m_pGroup.User = "Jalrevik";

                GridView o_GridUserItems = gridUserRights.Rows[g].Cells[2].FindControl("grdUserItems") as GridView;

                if (o_GridUserItems != null)
                {
                    for (int i = 0; i < o_GridUserItems.Rows.Count; i++)
                    {
                        m_pItem = new Items();
                        m_pItem.Id = o_GridUserItems.Rows[i].Cells[1].Text;
                        m_pItem.Description = ((Label)o_GridUserItems.Rows[i].Cells[0].FindControl("lblDescription")).Text;
                        m_pItem.Value = (((CheckBox)o_GridUserItems.Rows[i].Cells[2].FindControl("chkUserRights")).Checked == true ? 1 : 0);
                        m_pItem.Type = 0;
                        m_pItem.User = "Jalrevik";

                        m_pGroup.ItemsCollection.Add(m_pItem);
                    }
                }
                if (m_pGroup.ItemsCollection.Count > 0)
                    m_collectionProfileRightsUsr.Add(m_pGroup);
            }
            m_engineProfiles.ProfSetUserRights(m_QueryString.GetParam("UId"), m_collectionProfileRightsUsr);
        }
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// Appends a Group element under ProfDefinition/Rights/Groups. It has a CDATA Id, a CDATA
    /// Description and an Items element with one Item per entry. For example, an item with Id I1
    /// and Value 1 gives an Item with plain-text Id I1, a CDATA Description, Value 1 and Type 0.
    /// </summary>
    private void AddNodeGroup(ref XmlDocument pXmlDoc, Groups pGroupAdd)
    {
        XmlNode xmlNode = pXmlDoc.CreateNode(XmlNodeType.Element, "Group", null);

        AddNodeElement(ref xmlNode, "Id", pGroupAdd.Id, true);
        AddNodeElement(ref xmlNode, "Description", pGroupAdd.Description, true);
        AddNodeElement(ref xmlNode, "Items", "", false);

        foreach (Items o_item in pGroupAdd.ItemsCollection)
        {
            XmlNode xmlNodeItem = pXmlDoc.CreateNode(XmlNodeType.Element, "Item", null);

            AddNodeElement(ref xmlNodeItem, "Id", o_item.Id, false);
            AddNodeElement(ref xmlNodeItem, "Description", o_item.Description, true);
            AddNodeElement(ref xmlNodeItem, "Value", o_item.Value.ToString(), false);
            AddNodeElement(ref xmlNodeItem, "Type", o_item.Type.ToString(), false);

            // Items are appended to the Items child created just above, found by its name.
            xmlNode.SelectSingleNode ("Items").AppendChild(xmlNodeItem);
        }

        pXmlDoc.SelectSingleNode("ProfDefinition/Rights/Groups").AppendChild(xmlNode);
    }

    /// <summary>
    /// Creates an element named pNameNode in the owning document and appends it to pXmlNode. When
    /// TypeCData is true the value goes into a CDATA section; otherwise it is set as escaped text.
    /// Either way, characters such as &amp; and &lt; are kept intact.
    /// </summary>
    private void AddNodeElement(ref XmlNode pXmlNode, string pNameNode, string pValueNode, bool TypeCData)
    {
        XmlNode xmlNode = pXmlNode.OwnerDocument.CreateElement(pNameNode);

        if (!TypeCData)
        {
            xmlNode.InnerText = pValueNode;
        }
        else
        {
            XmlCDataSection cData = xmlNode.OwnerDocument.CreateCDataSection(pValueNode);
            xmlNode.AppendChild(cData);
        }

        pXmlNode.AppendChild(xmlNode);
    }
    #endregion Private Methods
    /// <summary>
    /// Runs as each nested item row is created, postbacks included. It resets the checkbox's name
    /// attribute to the fixed string chkJalrevikRights, the same name the PR bulk buttons pass to
    /// ChangeStatusCheckBox.
    /// </summary>
    protected void grdJalrevikItems_RowCreated(object sender, GridViewRowEventArgs e)
    {

        if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox o_checkBox = e.Row.Cells[2].FindControl("chkJalrevikRights") as CheckBox;
            if (o_checkBox != null)
            {
                o_checkBox.Attributes.Remove("name");
                o_checkBox.Attributes.Add("name", "chkJalrevikRights");
            }
        }
    }
    /// <summary>
    /// Same as above for the user-rights grid, using the name chkUserRights that the UR buttons
    /// pass.
    /// </summary>
    protected void grdUserItems_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox o_checkBox = e.Row.Cells[2].FindControl("chkUserRights") as CheckBox;
            if (o_checkBox != null)
            {
                o_checkBox.Attributes.Remove("name");
                o_checkBox.Attributes.Add("name", "chkUserRights");
            }
        }
    }
    /// <summary>
    /// Wires the check-all, uncheck-all and reverse buttons to ChangeStatusCheckBox, using the
    /// names set in the RowCreated handlers. The PR buttons target the first grid and the UR
    /// buttons the second.
    /// </summary>
    protected void SetFunctionsJS()
    {
        btnCheckAllPR.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('CHECKALL', 'chkJalrevikRights')");
        btnUnCheckAllPR.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('UNCHECKALL', 'chkJalrevikRights')");
        btnReversePR.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('REVERSE', 'chkJalrevikRights')");
        btnCheckAllUR.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('CHECKALL', 'chkUserRights')");
        btnUnCheckAllUR.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('UNCHECKALL', 'chkUserRights')");
        btnReverseUR.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('REVERSE', 'chkUserRights')");
    }
    /// <summary>
    /// Header cells 1 and 2 get the localised texts. For data rows the translation key is the
    /// parent group id followed by the item id, so group G1 and item I2 look up G1I2.
    /// sender.Parent.Parent reaches the outer GridViewRow because the nested grid sits inside that
    /// row's cell.
    /// </summary>
    protected void grdJalrevikItems_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[1].Text = strDescriptionHeader;
            e.Row.Cells[2].Text = strAssignHeader;
        }
        if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            string strGroup = string.Empty;
            string strItem = string.Empty;

            strGroup = (((GridView)sender).Parent.Parent as GridViewRow).Cells[0].Text.Trim();
            strItem = e.Row.Cells[0].Text.Trim();

            Label o_itemTranslation = new Label();
            o_itemTranslation = e.Row.Cells[1].FindControl("lblDescriptionTraduccion") as Label;
            if (o_itemTranslation != null)
                o_itemTranslation.Text = CultureHelper.GetCustomString(m_eCulture, strGroup + strItem, this);
        }
    }
    /// <summary>
    /// The user-items grid has its description header in cell 0, matching the item layout
    /// btnOk_Click reads.
    /// </summary>
    protected void grdUserItems_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[0].Text = strDescriptionHeader;
            e.Row.Cells[2].Text = strAssignHeader;
        }
    }
}
