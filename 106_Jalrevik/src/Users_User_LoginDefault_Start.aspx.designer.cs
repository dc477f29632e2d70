public partial class Users_User_LoginDefault_Start
{
    protected global::System.Web.UI.WebControls.GridView gridOrg;
    protected global::System.Web.UI.WebControls.Button btnCancel;
}
