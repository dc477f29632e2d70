public partial class _Default
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Image imgLogo;
    protected global::System.Web.UI.WebControls.Label lblUsername;
    protected global::System.Web.UI.WebControls.TextBox txtUsername;
    protected global::System.Web.UI.WebControls.Image imgBtnBlankUserName;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator valUsername;
    protected global::System.Web.UI.WebControls.Label lblPassword;
    protected global::System.Web.UI.WebControls.TextBox txtPassword;
    protected global::System.Web.UI.WebControls.ImageButton btnLogin;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator valPassword;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow trDomain;
    protected global::System.Web.UI.WebControls.Label lblDomain;
    protected global::System.Web.UI.WebControls.TextBox txtDomain;
    protected global::System.Web.UI.WebControls.Image imgBtnBlankDoamin;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator valDomain;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow trRemember;
    protected global::System.Web.UI.WebControls.CheckBox chkRemember;
    protected global::System.Web.UI.WebControls.Label lblRemember;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow trReCaptcha;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblReCaptchaMessage;
    protected global::System.Web.UI.WebControls.ValidationSummary valSummary;
}
