/*
 * Edits one profile's description, position flag and parent position, starting from the Profiles
 * object that EditProf stored in the session under "__EntitiesProf". Page_Load rebinds the parent
 * list on every request but fills the fields only on the first one. btnOk_Click saves the form
 * through ProfInterface.Engine.Update and writes an audit entry. Both button handlers set
 * ViewState["ReturnParent"] and call Page_Load again, which then registers a script that sends the
 * parent window back to Profiles.aspx with the same query string.
 */
using System;
using System.Web;
using System.Web.UI;

// Jalrevik
using Jalrevik.ProfInterface;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.AuditInterface;
using Jalrevik.Common.WebControls;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfile;

public partial class Profiles_Profile_ProfDefinition_ProfDefinition : ObneDex
{
    #region "Atributos"
    private Cultures m_eCulture;
    #endregion
    
    #region "Metodos"
    protected void Page_Init(object sender, EventArgs e)
    {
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
            CultureHelper.TranslatePage(m_eCulture, this);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Designar puestos al select de reportar a.
        Jalrevik.ProfInterface.Engine engine = new Jalrevik.ProfInterface.Engine();
        ddlReportTo.DataSource = engine.GetAllPosition();
        ddlReportTo.DataTextField = "ProfId";
        ddlReportTo.DataBind();
        // The blank first item stands for no parent position.
        ddlReportTo.Items.Insert(0, "");

        //Load profile data
        if (!IsPostBack)
        {
            var profile = new Profiles();
            if (Session["__EntitiesProf"] != null)
                profile = (Profiles) Session["__EntitiesProf"];

            txtProfId.Text = profile[0].ProfId;
            txtProfDescription.Text = profile[0].ProfDescription;
            // ProfIsPosition is 1 for an organizational position, and only then is a parent
            // selectable.
            if (profile[0].ProfIsPosition == 1)
            {
                chkOrganizationalProf.Checked = true;
                ddlReportTo.Enabled = true;
            }
            else
            {
                chkOrganizationalProf.Checked = false;
                ddlReportTo.Enabled = false;
            }
            for (int i = 0; i < ddlReportTo.Items.Count; i++)
            {
                // The current parent is preselected, and the profile itself is removed so it
                // cannot be its own parent. i is decremented after RemoveAt because the next item
                // shifts into index i and would otherwise be skipped.
                if (ddlReportTo.Items[i].Text == profile[0].ProfParent)
                    ddlReportTo.Items[i].Selected = true;

                if (ddlReportTo.Items[i].Text == profile[0].ProfId)
                {
                    ddlReportTo.Items.RemoveAt(i);
                    i--;
                }
            }

            // On the client, ticking the checkbox enables or disables the list without a postback.
            chkOrganizationalProf.Attributes.Add("onclick", "javascript:document.getElementById('" + ddlReportTo.ClientID + "').disabled=!document.getElementById('" + chkOrganizationalProf.ClientID + "').checked;");
        }

        // Only the description, the flag and the parent are editable; the id stays read-only.
        txtProfId.Enabled = false;
        txtProfDescription.Focus();
        txtProfDescription.Attributes.Add("onfocus", "javascript:this.select()");
        // Cancel navigates the parent window on the client and returns false, so no postback
        // happens. The query string is JavaScript-encoded because it sits inside a single-quoted
        // literal.
        btnCancel.OnClientClick = "javascript:parent.validNavigation=true;window.parent.location='../../Profiles.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false;";

        if (ViewState["ReturnParent"] != null)
        {
            if (ViewState["ReturnParent"].ToString() == "S")
            {
                string activityScript = "parent.validNavigation=true;window.parent.location='../../Profiles.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "'";
                // Page_Load can run twice in one request when a handler calls it, so the block is
                // registered only once.
                if (!(ClientScript.IsClientScriptBlockRegistered("returnParent")))
                    ClientScript.RegisterClientScriptBlock(typeof(string), "returnParent", activityScript, true);
            }
        }

        engine = null;
        GC.Collect();
    }

    /// <summary>
    /// Btn ok click event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnOk_Click(object sender, EventArgs e)
    {
        var profiles = new Profiles();
        profiles.Add(new Profile());
        profiles[0].ProfId = txtProfId.Text.Trim();
        profiles[0].ProfDescription = txtProfDescription.Text.Trim();
        if (chkOrganizationalProf.Checked)
        {
            profiles[0].ProfIsPosition = 1;
            // The value is read from the raw posted form because Page_Load has already rebound the
            // list before this handler runs. The control's name is formed by replacing "_" with
            // "$" in ClientID.
            profiles[0].ProfParent = Request.Form[ddlReportTo.ClientID.Replace("_", "$")].Trim();
        }
        else
        {
            profiles[0].ProfIsPosition = 0;
            // A profile that is not a position is saved with an empty parent.
            profiles[0].ProfParent = string.Empty;
        }
        //Call method to update profile
        var engine = new Jalrevik.ProfInterface.Engine();
        engine.Update(profiles);

        //Log
        var queryStringHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        Jalrevik.AuditInterface.Engine engineLogs = new Jalrevik.AuditInterface.Engine();
        // The audit user id comes from the UId parameter of this page's query string.
        engineLogs.AddUsrAudit(queryStringHelper.GetParam("UId")
                                        , (int) AuditModuleId.Profiles
                                        , (int) AuditActionType.Modify
                                        , (int) AuditActionIdProfiles.ModifyProf
                                        , null, null, null);

        ViewState["ReturnParent"] = "S";
        // Page_Load already ran before this handler, so it is called again; this registers the
        // return-to-Profiles script now that ReturnParent is "S".
        Page_Load(null, null);
    }

    /// <summary>
    /// Btn cancel event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Same as after saving: the second Page_Load call registers the script that returns to
        // Profiles.aspx.
        ViewState["ReturnParent"] = "S";
        Page_Load(null, null);
    }
    #endregion
}
