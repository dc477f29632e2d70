public partial class OperationalUnits_OperationalUnit_UoAssignedUsers_UoAssignedUsers
{
    protected global::System.Web.UI.WebControls.Button btnUnCheckAllUsersAsg;
    protected global::System.Web.UI.WebControls.Button btnCheckAllUsersAsg;
    protected global::System.Web.UI.WebControls.Button btnReverseUsersAsg;
    protected global::System.Web.UI.WebControls.TextBox txtUserIdAssigned;
    protected global::System.Web.UI.WebControls.TextBox txtFirstNameAssigned;
    protected global::System.Web.UI.WebControls.TextBox txtLastNameAssigned;
    protected global::System.Web.UI.WebControls.GridView gridAssignedUsers;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPagingAssinged;
    protected global::System.Web.UI.WebControls.Button btnOk1;
    protected global::System.Web.UI.WebControls.Button btnCancel1;
    protected global::System.Web.UI.WebControls.Button btnUnCheckAllUsersUnAsg;
    protected global::System.Web.UI.WebControls.Button btnCheckAllUsersUnAsg;
    protected global::System.Web.UI.WebControls.Button btnReverseUsersUnAsg;
    protected global::System.Web.UI.WebControls.TextBox txtUserIdUnAssigned;
    protected global::System.Web.UI.WebControls.TextBox txtFirstNameUnAssigned;
    protected global::System.Web.UI.WebControls.TextBox txtLastNameUnAssigned;
    protected global::System.Web.UI.WebControls.GridView gridUnAssignedUsers;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPagingUnAssigned;
    protected global::System.Web.UI.WebControls.Button btnOk2;
    protected global::System.Web.UI.WebControls.Button btnCancel2;
}
