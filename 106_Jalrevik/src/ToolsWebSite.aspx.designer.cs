public partial class ToolsWebSite
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Image ImgSvcWnd;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanWebSieSetupTitle;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanTVProf;
    protected global::System.Web.UI.WebControls.CheckBox chkTreePrf;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanTVProfByOrg;
    protected global::System.Web.UI.WebControls.CheckBox chkTreePrfByOrg;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanTVExpan;
    protected global::System.Web.UI.WebControls.CheckBox chkTreeExp;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanInboxLaunchFnc;
    protected global::System.Web.UI.WebControls.CheckBox chkInstBlock;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanIELogin;
    protected global::System.Web.UI.WebControls.CheckBox chkCHeckIE;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanInboxCant;
    protected global::System.Web.UI.WebControls.TextBox txtCantInstInbox;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanCnnCant;
    protected global::System.Web.UI.WebControls.TextBox txtCantCnn;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanUsrCant;
    protected global::System.Web.UI.WebControls.TextBox txtCantUsr;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanLotsCant;
    protected global::System.Web.UI.WebControls.TextBox txtCantLots;
    protected global::System.Web.UI.WebControls.Button btnOk;
    protected global::System.Web.UI.WebControls.Button btnCancel;
    protected global::System.Web.UI.WebControls.PlaceHolder phCtl;
}
