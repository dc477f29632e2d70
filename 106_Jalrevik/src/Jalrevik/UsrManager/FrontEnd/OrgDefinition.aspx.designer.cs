namespace Jalrevik.UsrManager.FrontEnd
{
    public partial class Organizations_Organization_OrgDefinition_OrgDefinition
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Panel pnlFilter;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanEditOrg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanOrgId;
        protected global::System.Web.UI.WebControls.TextBox txtOrgId;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanDescription;
        protected global::System.Web.UI.WebControls.TextBox txtOrgDescription;
        protected global::System.Web.UI.WebControls.Button btnOk;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
