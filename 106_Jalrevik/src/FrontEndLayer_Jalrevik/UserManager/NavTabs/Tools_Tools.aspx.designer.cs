namespace FrontEndLayer_Jalrevik.UserManager.NavTabs
{
	public partial class Tools_Tools
	{
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanToolsTitle;
		protected global::System.Web.UI.HtmlControls.HtmlTable tblOrgTabs;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanTools;
		protected global::System.Web.UI.WebControls.Menu mnuSvcWnd;
		protected global::System.Web.UI.WebControls.Panel pnlEdit;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl ContentArea;
	}
}
