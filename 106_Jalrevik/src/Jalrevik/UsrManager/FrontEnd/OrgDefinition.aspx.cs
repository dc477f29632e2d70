/*
 * Edits the description of an existing organization. The organization's id and current description
 * come from the query string, read through QueryStringHelper with the request's GUID. Page_Init
 * chooses Spanish or English from the session and translates the controls. Page_Load fills the
 * read-only id box and, on the first request only, the description box. Both buttons set the
 * ViewState flag ReturnParent to "S" and then call Page_Load again. That second pass registers a
 * script that sends the parent window back to Organizations.aspx with the same query string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Jalrevik.Common.WebControls;
using Jalrevik.UsrSettings;
using Jalrevik.OrgInterface;
using Jalrevik.AuditInterface;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;

namespace Jalrevik.UsrManager.FrontEnd
{
    public partial class Organizations_Organization_OrgDefinition_OrgDefinition : ObneDex
    {

        #region Atributos de clase
        private Cultures m_eCulture;
        #endregion

        #region Manejo de Eventos de Página

        protected void Page_Init(object sender, System.EventArgs e)
        {
            // Set culture
            if (Session["Lng"] != null)
            {
                // Only the exact session value "Spanish" selects Spanish. Any other value, such as
                // "spanish", or no value at all gives English.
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
            
            // Translate page
            if (!IsPostBack)
            { 
                CultureHelper.TranslatePage(m_eCulture, this);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            string strOrgId = string.Empty;
            string strOrgDescription = string.Empty;
            QueryStringHelper qsHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);        
            
            if (!String.IsNullOrEmpty(qsHelper.GetParam("OrgId")))
                strOrgId = qsHelper.GetParam("OrgId");

            if (!String.IsNullOrEmpty(qsHelper.GetParam("OrgDescription")))
                strOrgDescription = qsHelper.GetParam("OrgDescription");


            // The id box is disabled and refilled from the query string on every request, so
            // btnOk_Click always updates the organization named in the URL.
            this.txtOrgId.Enabled = false;
            this.txtOrgId.Text = strOrgId;
            this.txtOrgDescription.Focus();
            this.txtOrgDescription.Attributes.Add("onfocus", "javascript:this.select()");

            // Filling the description only on the first request keeps what the user typed when the
            // form posts back.
            if (!Page.IsPostBack)
                this.txtOrgDescription.Text = strOrgDescription;

            // The button handlers set this flag after the normal Page_Load has already run. They
            // then call Page_Load themselves, so this block runs within the same request.
            if (this.ViewState["ReturnParent"] != null && this.ViewState["ReturnParent"].ToString() == "S")
            {
                string scriptReturnParent = "parent.validNavigation=true;window.parent.location='../../Organizations.aspx?"
                                            + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"])
                                            + "'";                
                // The guard stops a second registration under the same key when Page_Load runs
                // twice in one request.
                if (!Page.ClientScript.IsClientScriptBlockRegistered("returnParent"))
                {
                    Page.ClientScript.RegisterClientScriptBlock(typeof(string), "returnParent", scriptReturnParent, true);
                }
            }
            
            // JavaScriptStringEncode escapes the raw query string so it can sit inside the
            // single-quoted script literal.
            this.btnCancel.OnClientClick = "javascript:parent.validNavigation=true;window.parent.location='../../Organizations.aspx?" +
                                            HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "'";
            qsHelper = null;
            System.GC.Collect();                       
        }
        #endregion

        #region  Manejo de Eventos  de controles
        protected void btnOk_Click(object sender, EventArgs e)
        {         
            string strOrgId, strOrgDescription;
            Jalrevik.OrgInterface.Engine oEngine;
            QueryStringHelper qsHelper; 
            
            strOrgId = this.txtOrgId.Text;
            strOrgDescription = this.txtOrgDescription.Text.Trim();
                        
            
            oEngine = new Jalrevik.OrgInterface.Engine();
            // The description is trimmed before the update; the id is sent as shown in the box.
            oEngine.OrgUpdate(strOrgId, strOrgDescription);

            // Auditoría.
            qsHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);
            // Records a Modify on organization settings with result OK, under the UId from the
            // query string. It runs only after OrgUpdate returns, so an exception there skips the
            // audit entry.
            new Jalrevik.AuditInterface.Engine().AddUsrAudit(qsHelper.GetParam("UId"), 
                                    (int)UsrAuditReferences.OrganizationsSettings, 
                                    (int)UsrAuditResults.OK,
                                    (int)Actions.Modify, 
                                    null, null, null);

            // Triggers the ReturnParent block in Page_Load, which sends the parent window back to
            // the list.
            this.ViewState["ReturnParent"] = "S";
            Page_Load(null, null);
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            this.ViewState["ReturnParent"] = "S";
            Page_Load(null, null);
        }
        #endregion        
    }
}
