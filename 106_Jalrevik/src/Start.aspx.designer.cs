public partial class Users_User_Delegates_Start
{
    protected global::System.Web.UI.WebControls.TextBox txtUsrId;
    protected global::System.Web.UI.WebControls.TextBox txtUsrFirstName;
    protected global::System.Web.UI.WebControls.TextBox txtUsrLastName;
    protected global::System.Web.UI.WebControls.TextBox txtUsrEMail;
    protected global::System.Web.UI.WebControls.DropDownList cboUsrGenero;
    protected global::System.Web.UI.WebControls.GridView gridNoDelegates;
    protected global::System.Web.UI.WebControls.ObjectDataSource oDSNoDelegates;
    protected global::System.Web.UI.WebControls.TextBox txtDelegUsrId;
    protected global::System.Web.UI.WebControls.TextBox txtDelegFirstName;
    protected global::System.Web.UI.WebControls.TextBox txtDelegLastName;
    protected global::System.Web.UI.WebControls.TextBox txtDelegMail;
    protected global::System.Web.UI.WebControls.DropDownList cboDelegGenero;
    protected global::System.Web.UI.WebControls.GridView gridDelegates;
    protected global::System.Web.UI.WebControls.ObjectDataSource oDSDelegates;
    protected global::System.Web.UI.WebControls.Button btnCancel1;
    protected global::System.Web.UI.WebControls.Button btnCancel2;
}
