namespace FrontEndLayer_Jalrevik.UserManager
{
	public partial class ToolsSysInfo
	{
		protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
		protected global::System.Web.UI.ScriptManager ScripMan1;
		protected global::System.Web.UI.UpdatePanel UdPnl1;
		protected global::System.Web.UI.WebControls.Image ImgProps;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl ExtRightManager;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl SpanRigthGroups;
		protected global::System.Web.UI.WebControls.GridView grdGroup;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl SpanRightItem;
		protected global::System.Web.UI.WebControls.GridView grdItem;
		protected global::System.Web.UI.WebControls.Button btnAddGroup;
		protected global::System.Web.UI.WebControls.Button btnImport;
		protected global::System.Web.UI.WebControls.Button btnExport;
		protected global::System.Web.UI.WebControls.HiddenField hdfGroup;
	}
}
