/*
 * Lets an operator choose a user's default login as one organization, organizational unit and
 * profile. Page_Load binds the user's organizations into gridOrg, and each organization row nests
 * a unit grid whose rows nest a profile grid. Page_Load also keeps the user id in ViewState. After
 * binding, the page adds icons and client handlers at all three levels and checks the radio for
 * the default read through the user engine. btnOk_Click takes the first checked profile radio,
 * saves its three ids through UsrSetLoginDefault and writes an audit entry.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;

using Jalrevik.Common.WebControls;
using Jalrevik.AuditInterface;
using JALREVIK.BPMSuite.Common.Entities.UserManagerOrgUoPerf;

public partial class Users_User_LoginDefault_Start : ObneDex
{
    /// <summary>
    /// Set in Page_Init from Session["Lng"]: "Spanish" selects Spanish, and anything else or no
    /// value selects English.
    /// </summary>
    Cultures m_eCulture;
    /// <summary>
    /// Translated header texts for the nested grids, filled in Page_Init before any binding so the
    /// RowCreated handlers have them ready.
    /// </summary>
    string strTranslateUoId;
    string strTranslateUoDesc;
    string strTranslateProfAssigned;
    string strTranslateProfId;
    string strTranslateProfDesc;

    protected void Page_Init(object sender, EventArgs e)
    {
        QueryStringHelper qs = new QueryStringHelper(Request.QueryString, Request["GUID"]);

        Jalrevik.ProfRights.Engine engineProfileRight = new Jalrevik.ProfRights.Engine();

        // Checks the "UsrDefaultPrf" right for the profile in PId; an empty or "0" result
        // redirects to the access-denied page and ends the request.
        if (
            Convert.ToString(engineProfileRight.USR_RGT_RgtGetAccessByPrf(qs.GetParam("PId"),
                                           "USRSEC", "UsrDefaultPrf")) ==
            "0" ||
            string.IsNullOrEmpty(
                engineProfileRight.USR_RGT_RgtGetAccessByPrf(qs.GetParam("PId"),
                                                             "USRSEC", "UsrDefaultPrf"))
            )
            Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);
        engineProfileRight = null;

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

        CultureHelper.TranslatePage(m_eCulture, this);

		gridOrg.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "OrgId", this);
        gridOrg.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "OrgDes", this);
        gridOrg.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "UoAssigned", this);

        strTranslateUoId = CultureHelper.GetCustomString(m_eCulture, "UoId", this);
        strTranslateUoDesc = CultureHelper.GetCustomString(m_eCulture, "UoDes", this);
        strTranslateProfAssigned = CultureHelper.GetCustomString(m_eCulture, "ProfAssigned", this);
        strTranslateProfId = CultureHelper.GetCustomString(m_eCulture, "ProfId", this);
        strTranslateProfDesc = CultureHelper.GetCustomString(m_eCulture, "ProfDes", this);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        btnCancel.OnClientClick = "javascript:parent.validNavigation=true;window.parent.location='../../Users.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "'";

        Jalrevik.UsrInterface.Engine engine = new Jalrevik.UsrInterface.Engine();
        OrgUoPerf engineEntitiesOrgUoPerf = new OrgUoPerf();
        QueryStringHelper qs = new QueryStringHelper(Request.QueryString, Request["GUID"]);

        string strUsrId = qs.GetParam("UsrId");
        // Without UsrId the grid is not bound and ViewState["UsrId"] stays unset, so btnOk_Click
        // and SetDefaultLoginGrid do nothing.
        if (!String.IsNullOrEmpty(strUsrId))
        {
            ViewState["UsrId"] = strUsrId;

            // Binds on every request, postbacks included, so DataSource is already set when
            // gridOrg_PageIndexChanging rebinds later in the same request.
            engineEntitiesOrgUoPerf = engine.UsrGetAllOrgUoProf(strUsrId);
            gridOrg.DataSource = engineEntitiesOrgUoPerf.OrganizationsCollection;
            gridOrg.DataBind();
        }

        engine = null;
        engineEntitiesOrgUoPerf = null;
    }

    protected void gridOrg_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Rebinding raises gridOrg_DataBound again, so icons, handlers and the saved default are
        // reapplied to the new page of rows.
        gridOrg.PageIndex = e.NewPageIndex;
        gridOrg.DataBind();
    }

    protected void gridChild_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null)
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                // Replaces the header cells of each unit grid with the strings captured in
                // Page_Init: unit id, unit description and assigned profiles.
                e.Row.Cells[0].Text = strTranslateUoId;
                e.Row.Cells[1].Text = strTranslateUoDesc;
                e.Row.Cells[2].Text = strTranslateProfAssigned;
            }
        }
    }

    protected void gridChildProfile_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null)
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                // Same for each profile grid's header: cells 0 and 1 become profile id and profile
                // description.
                e.Row.Cells[0].Text = strTranslateProfId;
                e.Row.Cells[1].Text = strTranslateProfDesc;
            }
        }
    }

    protected void gridOrg_DataBound(object sender, EventArgs e)
    {
        // Icons go in first; SetDefaultLoginGrid still matches on cell Text, which adding child
        // controls leaves readable.
        SetFunctionsJSGrid();
        SetDefaultLoginGrid();
    }

    protected void btnOk_Click(object sender, EventArgs e)
    {
        if (ViewState["UsrId"] != null)
        {
            QueryStringHelper qs = new QueryStringHelper(Request.QueryString, Request["GUID"]);

            string strOrgId = string.Empty;
            string strUoId = string.Empty;
            string strProfId = string.Empty;
            // Walks the organization rows, then the unit grid in cell 2 of each, then the profile
            // grid in cell 2 of each unit row. Only rows on the current gridOrg page are scanned.
            for (int a = 0; a < gridOrg.Rows.Count; a++)
            {
                GridView gridChild = gridOrg.Rows[a].Cells[2].FindControl("gridChild") as GridView;
                if (gridChild != null)
                {
                    for (int b = 0; b < gridChild.Rows.Count; b++)
                    {
                        GridView gridChildProf = gridChild.Rows[b].Cells[2].FindControl("gridChildProfile") as GridView;
                        if (gridChildProf != null)
                        {
                            for (int c = 0; c < gridChildProf.Rows.Count; c++)
                            {
                                RadioButton opt = gridChildProf.Rows[c].FindControl("optDefault") as RadioButton;
                                if (opt != null)
                                {
                                    if (opt.Checked)
                                    {
                                        // The ids are the cell 0 texts of the three rows. Setting
                                        // all three counters to their counts then ends every loop,
                                        // so the first checked radio wins.
                                        strOrgId = gridOrg.Rows[a].Cells[0].Text;
                                        strUoId = gridChild.Rows[b].Cells[0].Text;
                                        strProfId = gridChildProf.Rows[c].Cells[0].Text;

                                        c = gridChildProf.Rows.Count;
                                        b = gridChild.Rows.Count;
                                        a = gridOrg.Rows.Count;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            Jalrevik.UsrInterface.Engine engine = new Jalrevik.UsrInterface.Engine();

            // If no radio is checked, all three ids are still empty strings when they are passed
            // here.
            engine.UsrSetLoginDefault(strOrgId, strUoId, strProfId, ViewState["UsrId"].ToString());

            Jalrevik.AuditInterface.Engine Audit_GrupoUsuario = new Jalrevik.AuditInterface.Engine();
            // Audited with reason UPD_UMG_PRIMARY: the acting user comes from the UId query
            // parameter and the edited user from ViewState.
            Audit_GrupoUsuario.AddUsrAudit(qs.GetParam("UId"), (Int32)AuditType.ACT_USU,
                                            (Int32)AuditAction.UPD_REG,
                                            (Int32)AuditReason.UPD_UMG_PRIMARY, null, ViewState["UsrId"].ToString(),null);
        }
    }

    //Magic with the images
    protected void SetFunctionsJSGrid()
    {
        // Each level gets an icon before its id text: the organization icon for organizations and
        // units, the profile icon for profiles. Profile radios also get a client click handler
        // that receives their own client id.
        for (int i = 0; i < gridOrg.Rows.Count; i++)
        {
            Image imgIcon = new Image();
            imgIcon.ImageUrl = "~/Images/Organization16.gif";
            imgIcon.ImageAlign = ImageAlign.AbsMiddle;

            string strValueToCompare = string.Empty;
            // A cell with child controls renders them instead of its Text, so the id is re-added
            // as a literal after the icon.
            gridOrg.Rows[i].Cells[0].Controls.Add(imgIcon);
            strValueToCompare = gridOrg.Rows[i].Cells[0].Text.Trim();
            gridOrg.Rows[i].Cells[0].Controls.Add(new LiteralControl(" " + strValueToCompare));

            GridView gridChild = gridOrg.Rows[i].Cells[2].FindControl("gridChild") as GridView;

            if (gridChild != null)
            {
                for (int j = 0; j < gridChild.Rows.Count; j++)
                {
                    imgIcon = new Image();
                    imgIcon.ImageUrl = "~/Images/Organization16.gif";
                    imgIcon.ImageAlign = ImageAlign.AbsMiddle;

                    strValueToCompare = string.Empty;
                    gridChild.Rows[j].Cells[0].Controls.Add(imgIcon);
                    strValueToCompare = gridChild.Rows[j].Cells[0].Text.Trim();
                    gridChild.Rows[j].Cells[0].Controls.Add(new LiteralControl(" " + strValueToCompare));

                    GridView gridChildProfile = gridChild.Rows[j].Cells[2].FindControl("gridChildProfile") as GridView;

                    if (gridChildProfile != null)
                    {
                        for (int k = 0; k < gridChildProfile.Rows.Count; k++)
                        {
                            imgIcon = new Image();
                            imgIcon.ImageUrl = "~/Images/Profile16.gif";
                            imgIcon.ImageAlign = ImageAlign.AbsMiddle;

                            strValueToCompare = string.Empty;
                            gridChildProfile.Rows[k].Cells[0].Controls.Add(imgIcon);
                            strValueToCompare = gridChildProfile.Rows[k].Cells[0].Text.Trim();
                            gridChildProfile.Rows[k].Cells[0].Controls.Add(new LiteralControl(" " + strValueToCompare));

                            RadioButton opt = gridChildProfile.Rows[k].FindControl("optDefault") as RadioButton;
                            if (opt != null)
                            {
                                opt.Attributes.Add("onClick", "javascript: ChangeStatusRadioButton(" + opt.ClientID + ")");
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads the user's saved default login and checks the radio of the matching profile row, if
    /// one is shown.
    /// </summary>
    protected void SetDefaultLoginGrid()
    {
        Jalrevik.UsrInterface.Engine engine = new Jalrevik.UsrInterface.Engine();
        IDataReader objManager;
        string orgId = "";
        string uoId = "";
        string ProfId = "";

        if (ViewState["UsrId"] != null)
        {
            string stUsrId = ViewState["UsrId"].ToString();
            // The reader gives organization, unit and profile id in columns 0 to 2. When several
            // rows come back, the last row's values are kept.
            objManager = engine.UsrGetLoginDefault(stUsrId);
            try
            {
                while (objManager.Read())
                {
                    orgId = objManager[0].ToString();
                    uoId = objManager[1].ToString();
                    ProfId = objManager[2].ToString();
                }
            }
            finally
            {
                // Closed and disposed in finally, so the reader is released even if reading a row
                // throws.
                objManager.Close();
                objManager.Dispose();
            }
            // A partial default, with any id empty or no row returned, leaves every radio
            // unchecked.
            if (orgId != "" && uoId != "" && ProfId != "")
            {
                for (int i = 0; i < gridOrg.Rows.Count; i++)
                {
                    // Each level matches by exact cell 0 text: organization, then a unit under it,
                    // then a profile under that. Example: a saved ("O1","U2","P3") checks only the
                    // P3 radio inside U2 inside O1.
                    if (gridOrg.Rows[i].Cells[0].Text == orgId)
                    {
                        GridView gridChild = gridOrg.Rows[i].Cells[2].FindControl("gridChild") as GridView;

                        if (gridChild != null)
                        {
                            for (int j = 0; j < gridChild.Rows.Count; j++)
                            {
                                if (gridChild.Rows[j].Cells[0].Text == uoId)
                                {
                                    GridView gridChildProfile = gridChild.Rows[j].Cells[2].FindControl("gridChildProfile") as GridView;

                                    if (gridChildProfile != null)
                                    {
                                        for (int k = 0; k < gridChildProfile.Rows.Count; k++)
                                        {
                                            if (gridChildProfile.Rows[k].Cells[0].Text == ProfId)
                                            {
                                                RadioButton opt = gridChildProfile.Rows[k].FindControl("optDefault") as RadioButton;

                                                if (opt != null)
                                                {
                                                    opt.Checked = true;

                                                    // Setting all three counters to their counts stops
                                                    // every loop after the first match.
                                                    i = gridOrg.Rows.Count;
                                                    j = gridChild.Rows.Count;
                                                    k = gridChildProfile.Rows.Count;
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
        }
    }
}
