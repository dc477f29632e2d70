namespace JALREVIK.BPMSuite.Login.FrontEnd
{
    public partial class ChangePwd
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblHeader;
        protected global::System.Web.UI.WebControls.Label lblUserID;
        protected global::System.Web.UI.WebControls.TextBox txtUserID;
        protected global::System.Web.UI.WebControls.Label lblCurrentPassword;
        protected global::System.Web.UI.WebControls.TextBox txtCurrentPassword;
        protected global::System.Web.UI.WebControls.Label lblNewPassword;
        protected global::System.Web.UI.WebControls.TextBox txtNewPassword;
        protected global::System.Web.UI.WebControls.Label lblConfirmNewPassword;
        protected global::System.Web.UI.WebControls.TextBox txtConfirmNewPassword;
        protected global::System.Web.UI.WebControls.Literal FailureText;
        protected global::System.Web.UI.WebControls.CustomValidator CustomValidatorMin;
        protected global::System.Web.UI.WebControls.Button btnAcept;
        protected global::System.Web.UI.WebControls.Button btnContinuar;
        protected global::System.Web.UI.WebControls.HiddenField hidRedirUrl;
        protected global::System.Web.UI.WebControls.HiddenField hidPwd;
    }
}
