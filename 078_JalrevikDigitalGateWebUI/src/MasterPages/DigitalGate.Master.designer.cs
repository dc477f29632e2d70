namespace Jalrevik.DigitalGate.Web.UI.MasterPages
{
    public partial class DigitalGate
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::CustomControls.SplitterBar spSeparadorTreeView;
        protected global::System.Web.UI.ScriptManager scrManager;
        protected global::System.Web.UI.UpdateProgress upProgress;
        protected global::System.Web.UI.WebControls.Menu mnuDigitalGate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divUserInfo;
        protected global::System.Web.UI.WebControls.Label lblUser;
        protected global::System.Web.UI.WebControls.Label lblUserInfo;
        protected global::System.Web.UI.WebControls.Label lblProfile;
        protected global::System.Web.UI.WebControls.Label lblProfileInfo;
        protected global::System.Web.UI.WebControls.Label lblOperationalUnit;
        protected global::System.Web.UI.WebControls.Label lblOperationalUnitInfo;
        protected global::System.Web.UI.WebControls.Label lblOrganization;
        protected global::System.Web.UI.WebControls.Label lblOrganizationInfo;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell tdTreeView;
        protected global::System.Web.UI.UpdatePanel upTreeView;
        protected global::System.Web.UI.WebControls.Button btn001;
        protected global::System.Web.UI.WebControls.Button btn004;
        protected global::System.Web.UI.WebControls.Button btn005;
        protected global::System.Web.UI.WebControls.Button btnShowTreeView;
        protected global::System.Web.UI.WebControls.Button btnUpdateTreeView;
        protected global::System.Web.UI.WebControls.Label lblServices;
        protected global::System.Web.UI.WebControls.Panel pnlServices;
        protected global::System.Web.UI.WebControls.LinkButton lnkAnl;
        protected global::System.Web.UI.WebControls.LinkButton lnkBmp;
        protected global::System.Web.UI.WebControls.LinkButton lnkDvw;
        protected global::System.Web.UI.WebControls.LinkButton lnkSns;
        protected global::System.Web.UI.WebControls.LinkButton lnkBam;
        protected global::System.Web.UI.WebControls.LinkButton lnkSDB;
        protected global::AjaxControlToolkit.DropDownExtender dwnExtender;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divTreeViewContainer;
        protected global::System.Web.UI.HtmlControls.HtmlTable tableToolbar;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell tdLoadTreeView;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell td002;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell td003;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell td004;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell td005;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell td006;
        protected global::System.Web.UI.WebControls.TreeView treeView;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell tdContentView;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divContentView;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder cphMainView;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell tdNews;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl iFrameNews;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trBottomBar;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell tdBottomBar;
        protected global::System.Web.UI.UpdatePanel updMarquee;
        protected global::System.Web.UI.WebControls.Button btnRefreshMarquee;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl mqMain;
        protected global::System.Web.UI.WebControls.HiddenField hidSpinnerText;
        protected global::System.Web.UI.WebControls.Button btnLogin;
        protected global::System.Web.UI.WebControls.Button btnShowHideNews;
        protected global::System.Web.UI.WebControls.Button btnShowHideMarquee;
        protected global::System.Web.UI.WebControls.HiddenField hidTreeViewWidth;
        protected global::System.Web.UI.WebControls.HiddenField hidTreeViewScrollPosition;
        protected global::System.Web.UI.WebControls.HiddenField hidPanelServiceVisible;
        protected global::System.Web.UI.WebControls.HiddenField hidBounds;
    }
}
