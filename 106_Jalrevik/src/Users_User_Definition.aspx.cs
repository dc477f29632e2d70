/*
 * Edits a user's first name, last name, e-mail address and gender. Page_Init picks the culture
 * and, on the first request, translates the page and the gender labels. Page_Load, on the first
 * request, loads the user named by "UsrId" into ViewState, fills in the form, and sets up the
 * client-side validation and cancel scripts. btnOk_Click copies the form onto the stored user,
 * throws when a name is empty, saves through the engine, writes an audit entry, and registers a
 * script that returns the parent window to Users.aspx.
 */
using Jalrevik.UsrInterface;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Jalrevik.Common.WebControls;


public partial class UsrDefinition : ObneDex
{
    #region Miembros privados

    private
      Cultures m_eCulture = Cultures.English;


    #endregion

    #region Eventos de utilidad


    protected void Page_Init(object sender, EventArgs e)
    {



      if (Session["Lng"] != null)
        if (Session["Lng"].ToString() == "Spanish")
          m_eCulture = Cultures.Spanish;
        else
          m_eCulture = Cultures.English;
      else
        m_eCulture = Cultures.English;

      // Translation happens on the first request only.
      if (!IsPostBack)
      {
        CultureHelper.TranslatePage(m_eCulture, this);
        rdoMale.Text = CultureHelper.GetCustomString(m_eCulture, "GeneroM", this);
        rdoFemale.Text = CultureHelper.GetCustomString(m_eCulture, "GeneroF", this);


      }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
          QueryStringHelper qshQuery = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
          string strUsrId = qshQuery.GetParam("UsrId");

            // Without "UsrId", the form stays empty, the button scripts are never set, and
            // btnOk_Click finds no stored user.
            if (!string.IsNullOrEmpty(strUsrId))
            {

                Jalrevik.UsrInterface.Engine objUsrEngine = new Engine();
                Users objUser = objUsrEngine.UsrGetOneUser(strUsrId);
                this.ViewState["__EntitiesUser"] = objUser;

                // The id is shown but is read-only, so only the other fields can change.
                txtUsrId.Enabled = false;
                txtUsrFirstName.Focus();
                txtUsrFirstName.Attributes.Add("onfocus", "javascript:this.select()");
                
                txtUsrId.Text = objUser[0].UsrId;
                txtUsrFirstName.Text = objUser[0].UsrFirstName;
                txtUsrLastName.Text = objUser[0].UsrLastName;
                txtUsrEMail.Text = objUser[0].UsrEMail;
                // Only "F", in any letter case, selects Female. Any other stored value, including
                // "M", selects Male.
                if (objUser[0].UsrGender.ToUpper() == "F")
                    rdoFemale.Checked = true;
                else
                    rdoMale.Checked = true;




                // The client check receives the client ids of the three boxes and three localized
                // messages. Its return value decides whether the click posts back.
                btnOk.OnClientClick = "javascript:return ValidateEmptyUsrDefinition('" + txtUsrFirstName.ClientID + "', '" + txtUsrLastName.ClientID + "', '" + txtUsrEMail.ClientID + "', '" + CultureHelper.GetCustomString(m_eCulture, "altFirstName", this) + "', '" + CultureHelper.GetCustomString(m_eCulture, "altLastName", this) + "', '" + CultureHelper.GetCustomString(m_eCulture, "altEMail", this) + "')";
                btnCancel.OnClientClick = "javascript:parent.validNavigation=true;window.parent.location='../../Users.aspx?" + System.Web.HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "'";
            }
        }

    }

    protected void btnOk_Click(object sender, EventArgs e)
    {
        try
        {
            string script;

            if (this.ViewState["__EntitiesUser"] != null)
            {
                List<string> lstResult = new List<string>();
                Users objUser = (Users)this.ViewState["__EntitiesUser"];
                Jalrevik.UsrInterface.Engine objUsrEngine = new Engine();

                // Trimming makes a name made only of spaces count as empty in the check below.
                objUser[0].UsrFirstName = txtUsrFirstName.Text.Trim();
                objUser[0].UsrLastName = txtUsrLastName.Text.Trim();
                objUser[0].UsrEMail = txtUsrEMail.Text.Trim();
                // Gender is always saved as "F" or "M".
                if (rdoFemale.Checked)
                    objUser[0].UsrGender = "F";
                else
                    objUser[0].UsrGender = "M";


                // Validate User
                if (string.IsNullOrEmpty(objUser[0].UsrFirstName) || string.IsNullOrEmpty(objUser[0].UsrLastName))
                {
                    lstResult.Add("Falta FirstName y/o LastName");
                }

                // With an empty name, this throws "Falta FirstName y/o LastName.", which is caught
                // below, where the stored user is removed and the exception is rethrown.
                if (lstResult.Count > 0)
                {
                    throw new Exception(string.Join(", ", lstResult.ToArray()) + ".");
                    
                }

                // The engine's result replaces the local user, and its id is what the audit entry
                // records.
                objUser = objUsrEngine.UsrUpdateProperties(objUser);
                QueryStringHelper qshQuery = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
                Jalrevik.AuditInterface.Engine eng = new Jalrevik.AuditInterface.Engine();
                eng.AddUsrAudit(qshQuery.GetParam("UId"), 7, 1, 3, null, objUser[0].UsrId, null);
            }
            // The return script is built even when no user was stored. The "returnParent" key
            // keeps it from being registered twice.
            script = "parent.validNavigation=true;window.parent.location='../../Users.aspx?" + System.Web.HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "'";
            if (!ClientScript.IsClientScriptBlockRegistered("returnParent"))
            {
                ClientScript.RegisterClientScriptBlock(typeof(string), "returnParent", script, true);
            }
        }
        catch (Exception)
        {
            // The edited user is dropped from ViewState before the exception propagates.
            this.ViewState.Remove("__EntitiesUser");
            throw;
        }
    }
    #endregion
}
