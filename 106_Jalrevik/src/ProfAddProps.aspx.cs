/*
 * Lets a user edit the extended property values of either one user or one profile, depending on
 * the ModeEdit query value. Page_Init checks the caller's rights and sets the display language
 * from the session. Page_Load then works out the mode and the target id: the user id comes from
 * the query string, and the profile id comes from the session. FillGroups binds one repeater row
 * per property group, and each row holds a nested grid of items. On OK, every value typed into the
 * grids is gathered back into groups, saved for the user or the profile, and recorded in the audit
 * log.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

// Jalrevik
using Jalrevik.ProfRights;
using Jalrevik.ProfAddProps;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.AuditInterface;
using Jalrevik.Common.WebControls;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfile;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using JALREVIK.BPMSuite.Common.Entities.UserManagerExtProp;

/// <summary>
/// Página para asignar propiedades extendidas a un usuario o a un perfil
/// </summary>
public partial class Profiles_Profile_ProfAddProps_ProfAddProps : ObneDex
{        
    #region "Members"

    private Profiles objProfile;
    private Users objUser;
    private string strProfId;
    private string strUserId;
    private string strModeEdit;

    private Cultures m_eCulture;

    #endregion
   
    #region "Methods"

    protected void Page_Init(object sender, EventArgs e)
    {            
        QueryStringHelper qshQueryStringHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);

        Jalrevik.ProfRights.Engine objProfRights = new Jalrevik.ProfRights.Engine();

        // Access is denied when the rights lookup for the PId profile returns "0" or an empty
        // value. The redirect passes the original query string along and ends the request.
        if ((objProfRights.USR_RGT_RgtGetAccessByPrf(qshQueryStringHelper.GetParam("PId"), "USRSEC", "PrfExtProp") == "0") || 
            (string.IsNullOrEmpty(objProfRights.USR_RGT_RgtGetAccessByPrf(qshQueryStringHelper.GetParam("PId"), "USRSEC", "PrfExtProp"))))
            Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);

        objProfRights = null;

        // Only the exact session value "Spanish" selects Spanish; a missing or any other value
        // falls back to English.
        if (Session["Lng"] != null)
        {
            if (Session["Lng"].ToString() == "Spanish")
                m_eCulture = Cultures.Spanish;
            else
                m_eCulture = Cultures.English;
        }
        else
            m_eCulture = Cultures.English;

        if ((!IsPostBack))
        {
            CultureHelper.TranslatePage(m_eCulture, this);

            // The title check ignores case, so "user" or "User" also gives the user title. Any
            // other ModeEdit value, or none at all, gives the profile title.
            if (Request.QueryString["ModeEdit"] != null && Request.QueryString["ModeEdit"].ToUpper() == "USER")
            {
                spanExtPropTitle.InnerText = CultureHelper.GetCustomString(m_eCulture, "titleUser", this);
            }
            else
            {
                spanExtPropTitle.InnerText = CultureHelper.GetCustomString(m_eCulture, "titleProfile", this);
            }
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // When any ModeEdit value is present, the cached profile entity is removed from the
        // session. The target then comes only from UsrId, or from Session["ProfId"] in profile
        // mode.
        if (!string.IsNullOrEmpty(Request.QueryString["ModeEdit"]))
        {
            strModeEdit = Request.QueryString["ModeEdit"];
            QueryStringHelper qshQueryStringHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);
            strUserId = qshQueryStringHelper.GetParam("UsrId");

            Session.Remove("__EntitiesProf");
        }
        else
        {
            strModeEdit = "PROFILE";
        }

        // On postbacks the cached-entity block below is skipped, so this session value is the only
        // source of strProfId.
        if (Session["ProfId"] != null)
        {
            strProfId = Session["ProfId"].ToString();
        }

        if (!IsPostBack)
        {
            if (Session["__EntitiesProf"] != null)
            {
                objProfile = new Profiles();
                objProfile = (Profiles)Session["__EntitiesProf"];

                // The first cached profile's id is written back to the session so that later
                // postbacks can still find it through the lookup above.
                Session["ProfId"] = objProfile[0].ProfId;

                strProfId = objProfile[0].ProfId;
            }

            FillGroups();
        }

        // The query string is JavaScript-encoded because it sits inside a single-quoted script
        // literal. Returning false stops the button from posting back.
        btnCancel.Attributes.Add("onclick", "javascript:parent.validNavigation=true;window.parent.location='../../Profiles.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false;");
    }

    protected void FillGroups()
    {
        Jalrevik.ProfAddProps.Engine oExtProps = new Jalrevik.ProfAddProps.Engine();

        // ToUpper makes the mode match ignore case. The default mode "PROFILE" never matches
        // "USER".
        if (strModeEdit.ToUpper() == "USER")
        {
            rptAddProps.DataSource = oExtProps.GetAllPropsByUser(strUserId, false);
        }
        else
        {
            rptAddProps.DataSource = oExtProps.GetAllPropsByProf(strProfId, false);
        }

        rptAddProps.DataBind();

        oExtProps = null;
    }

    protected void grdItem_RowCreated(object sender, GridViewRowEventArgs e)
    {
        //Encabezados del grid 
        if (e.Row != null && (e.Row.RowType == DataControlRowType.Header))
        {
            //Cambio nombre a las columnas de acuerdo al idioma

            e.Row.Cells[0].Text = CultureHelper.GetCustomString(m_eCulture, "gridColumnDescription", this);
            // The header labels follow a fixed column order: description, id, value.
            e.Row.Cells[1].Text = CultureHelper.GetCustomString(m_eCulture, "gridColumnId", this);
            e.Row.Cells[2].Text = CultureHelper.GetCustomString(m_eCulture, "gridColumnValue", this);
        }
    }

    protected void btnOK_Click(object sender, EventArgs e)
    {
        QueryStringHelper oQueryStringHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);

        ExtPropCollection colExtProps;
        ExtProp oExtProp;
        Item oItem;

        colExtProps = new ExtPropCollection();

        foreach (RepeaterItem ri in rptAddProps.Items)
        {
            // Only data rows carry the group labels, so header, footer and separator rows are
            // skipped.
            if (ri.ItemType == ListItemType.Item || ri.ItemType == ListItemType.AlternatingItem)
            {
                //Se recorren los Grupos
                oExtProp = new ExtProp();
                oExtProp = new ExtProp();
                oExtProp.GrpDescription = ((Label)ri.FindControl("lblGroupDescription")).Text.Trim();
                oExtProp.GrpId = ((Label)ri.FindControl("lblGroupId")).Text.Trim();

                GridView gvItems = (GridView)ri.FindControl("grdItem");

                // If a row has no nested grid, its group is still added, but no items are read
                // from this row.
                if (gvItems != null)
                {
                    //Se recorren los Items
                    foreach (GridViewRow gvr in gvItems.Rows)
                    {
                        oItem = new Item();
                        oItem.ItemDescription = ((Label)gvr.FindControl("lblItemDescription")).Text.Trim();
                        oItem.ItemId = ((Label)gvr.FindControl("lblItemId")).Text.Trim();
                        // Values are trimmed, so leading or trailing spaces typed by the user are
                        // not saved.
                        oItem.ItemValue = ((TextBox)gvr.FindControl("txtItemValue")).Text.Trim();

                        oExtProp.ItemCollection.Add(oItem);

                        oItem = null;
                    }
                }

                colExtProps.Add(oExtProp);

                oExtProp = null;
            }
        }

        Jalrevik.ProfAddProps.Engine objAddProp = new Jalrevik.ProfAddProps.Engine();

        // The same mode test used when binding decides whether the collection is saved against the
        // user id or the profile id.
        if (strModeEdit.ToUpper() == "USER")
        {
            objAddProp.AddPropsSetByUser(strUserId, colExtProps);

            Jalrevik.AuditInterface.Engine objAudEngine = new Jalrevik.AuditInterface.Engine();
            // The acting user comes from the UId query parameter. A user assignment is logged as a
            // Create action that names the target user.
            objAudEngine.AddUsrAudit(oQueryStringHelper.GetParam("UId"), (int)AuditModuleId.Profiles, (int)AuditActionType.Create,
                                     (int)AuditActionIdUsers.AssignUserProps, null, strUserId, null);
        }
        else
        {
            objAddProp.AddPropsSetByProf(strProfId, colExtProps);

            Jalrevik.AuditInterface.Engine objAudEngine = new Jalrevik.AuditInterface.Engine();
            // A profile assignment is logged as a Modify action, and no target ids are recorded.
            objAudEngine.AddUsrAudit(oQueryStringHelper.GetParam("UId"), (int)AuditModuleId.Profiles, (int)AuditActionType.Modify,
                                     (int)AuditActionIdProfiles.AssignProfProps, null, null, null);
        }
    }

    #endregion
}
