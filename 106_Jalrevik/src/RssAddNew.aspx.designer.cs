public partial class RssAddNew
{
	protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
	protected global::System.Web.UI.HtmlControls.HtmlForm form1;
	protected global::System.Web.UI.ScriptManager oScrMan;
	protected global::System.Web.UI.WebControls.Panel pnlFilter;
	protected global::System.Web.UI.UpdateProgress updateProgress;
	protected global::System.Web.UI.UpdatePanel updContent;
	protected global::System.Web.UI.WebControls.Image ImgSvcWnd;
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanNewRss;
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanNewRssTitle;
	protected global::System.Web.UI.WebControls.TextBox txtRssTitulo;
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanNewRssLink;
	protected global::System.Web.UI.WebControls.TextBox txtRssEnlace;
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanNewRssDes;
	protected global::System.Web.UI.WebControls.TextBox txtRssDesc;
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanNewRssDate;
	protected global::System.Web.UI.WebControls.TextBox txtRssPubDate;
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanNewRssAuthor;
	protected global::System.Web.UI.WebControls.TextBox txtRssAuthor;
	protected global::System.Web.UI.WebControls.Image Image1;
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanNewRssProfiles;
	protected global::System.Web.UI.WebControls.Button btnAll;
	protected global::System.Web.UI.WebControls.Button btnNone;
	protected global::System.Web.UI.WebControls.Button ntnReverse;
	protected global::System.Web.UI.WebControls.ObjectDataSource ObjDataSource;
	protected global::System.Web.UI.WebControls.GridView gridRss;
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanNewRssInfo;
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanNewRssCant;
	protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanNewRssProf;
	protected global::System.Web.UI.WebControls.Button btnOk;
	protected global::System.Web.UI.WebControls.Button btnCancel;
}
