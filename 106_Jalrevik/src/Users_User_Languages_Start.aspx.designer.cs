public partial class Users_User_Languages_Start
{
    protected global::System.Web.UI.WebControls.Button btnUnCheckAllUsers;
    protected global::System.Web.UI.WebControls.Button btnCheckAllUsers;
    protected global::System.Web.UI.WebControls.Button btnReverseUsers;
    protected global::System.Web.UI.WebControls.GridView gridIdiomas;
    protected global::System.Web.UI.WebControls.Button btnOk;
    protected global::System.Web.UI.WebControls.Button btnCancel;
}
