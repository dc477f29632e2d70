namespace Jalrevik.UsrManager.FrontEnd
{
    public partial class Organizations_Organization_EditOrg
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanOrg;
        protected global::System.Web.UI.WebControls.Panel pnlActions;
        protected global::System.Web.UI.HtmlControls.HtmlTable tblOrgTabs;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanActions;
        protected global::System.Web.UI.WebControls.Menu mnuOrg;
        protected global::System.Web.UI.WebControls.Panel pnlEdit;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ContentArea;
    }
}
