public partial class Users_User_Password_Change
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
    protected global::System.Web.UI.WebControls.Panel pnlFilter;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanPwd;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanusrid;
    protected global::System.Web.UI.WebControls.TextBox txtUsrId;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanpwd1;
    protected global::System.Web.UI.WebControls.TextBox txtPass;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator valEmpty;
    protected global::System.Web.UI.WebControls.CustomValidator CustomValidatorMin;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanpwdconfirm;
    protected global::System.Web.UI.WebControls.TextBox txtPassConfirm;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator valEmptyConfirmPass;
    protected global::System.Web.UI.WebControls.CompareValidator compVal;
    protected global::System.Web.UI.WebControls.Label lblCustomError;
    protected global::System.Web.UI.WebControls.Button btnOk;
    protected global::System.Web.UI.WebControls.Button btnCancel;
    protected global::System.Web.UI.WebControls.PlaceHolder phCtl;
}
