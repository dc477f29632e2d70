/*
 * Edits the description of an operational unit inside a page framed by a parent window. Page_Init
 * picks Spanish or English from the session and translates the page on first load. Page_Load fills
 * the fields from parameters read through QueryStringHelper with the GUID request value, and wires
 * Cancel to send the parent back to OperationalUnits.aspx. Saving updates the description through
 * the engine, adds an audit entry, sets a ViewState flag and reruns Page_Load, which then
 * registers a script returning the parent to that page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jalrevik.ProfRights ;
using Jalrevik.ProfSvcWnds;
using Jalrevik.WebSettings;
using Jalrevik.UoInterface;
using Jalrevik.UoOrganizations;
using Jalrevik.ProfInterface;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfile;
using JALREVIK.BPMSuite.Common.Entities.UserManagerOperationalUnit;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using Jalrevik.ProfUo;
using Jalrevik.UoUsers;
using Jalrevik.Common.WebControls;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.AuditInterface;

public partial class OperationalUnits_OperationalUnit_UoDefinition_UoDefinition : ObneDex
{
    private Cultures m_eCulture;

    protected void Page_Init(object sender, EventArgs e)
    {
        // No language in the session, or any value other than "Spanish", gives English.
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

        if (!Page.IsPostBack)
        {
            CultureHelper.TranslatePage(m_eCulture, this);
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        String UoID = string.Empty;
        String UoDescription = string.Empty;

        // A missing or empty parameter leaves the matching field empty.
        QueryStringHelper oQuery = new QueryStringHelper(Request.QueryString, Request["GUID"]);

        if (!string.IsNullOrEmpty(oQuery.GetParam("UoId")))
        {
            UoID = oQuery.GetParam("UoId");
        }

        if (!string.IsNullOrEmpty(oQuery.GetParam("UoDescription")))
        {
            UoDescription = oQuery.GetParam("UoDescription");
        }

        // The id is locked and reset from the query string on every request, so btnOk_Click always
        // saves against that id.
        txtUoId.Enabled = false;
        txtUoId.Text = UoID;

        txtUoDescription.Focus();
        txtUoDescription.Attributes.Add("onfocus", "javascript:this.select()");

        // Only the first load fills the description; on postback the user's typed text must
        // survive for btnOk_Click to read.
        if (!Page.IsPostBack)
        {
            txtUoDescription.Text = UoDescription;
        }

        // Encoding keeps the raw query string from breaking out of the single-quoted URL in the
        // scripts below.
        String strQueryString = HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]);

        btnCancel.OnClientClick = "javascript:parent.validNavigation=true;window.parent.location='../../OperationalUnits.aspx?" + strQueryString + "';return false";

        //detectar retorno a formulario de busqueda
        if (ViewState["ReturnParent"] != null)
        {
            // Either button handler sets "S"; ViewState keeps it, so the return script is
            // registered whenever Page_Load runs afterwards.
            if (ViewState["ReturnParent"].ToString() == "S")
            {
                String strScript = "parent.validNavigation=true;window.parent.location='../../OperationalUnits.aspx?" + strQueryString + "'";
                // Handlers call Page_Load again within one request, so this check avoids adding
                // the block twice.
                if (!Page.ClientScript.IsClientScriptBlockRegistered("returnParent"))
                {
                    Page.ClientScript.RegisterClientScriptBlock(typeof(string), "returnParent", strScript, true);
                }
            }
        }

        oQuery = null;
        GC.Collect();
    }

    protected void btnOk_Click(object sender, EventArgs e)
    {
        String strUoId = txtUoId.Text ;
        String strUoDescription = txtUoDescription.Text.Trim();

        Jalrevik.UoInterface.Engine m_engine_UopUpdate = new Jalrevik.UoInterface.Engine();
        //actualizar la description de la unidad operacional
        m_engine_UopUpdate.UoUpdate(strUoId, strUoDescription);

        QueryStringHelper oQuery = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        //Auditar la actualizacion de la O.U.
        Jalrevik.AuditInterface.Engine engine = new Jalrevik.AuditInterface.Engine();
        // The audited user comes from the UId parameter, read through the same helper as in
        // Page_Load.
        engine.AddUsrAudit(oQuery.GetParam("UId"), 7, 3, 3, null, null, null);
        
        Session["UoDescription"] = strUoDescription;
        //se activa la retorno a administracion de O.U.
        ViewState["ReturnParent"] = "S";
        // Rerunning Page_Load after setting the flag registers the return script in this response,
        // so the parent navigates back once the page renders.
        Page_Load(null, null);
    }
    
    /// <summary>
    /// The client script on Cancel returns false, so this runs only if a postback still happens.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        //se activa la retorno a administracion de O.U.
        ViewState["ReturnParent"] = "S";
        Page_Load(null, null);
      }
}
