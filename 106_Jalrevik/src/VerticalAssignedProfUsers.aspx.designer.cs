public partial class Profiles_Profile_AssignedProfUsers_VerticalAssignedProfUsers
{
    protected global::System.Web.UI.ScriptManager scrManager;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divNote;
    protected global::System.Web.UI.WebControls.Image imgInformationNote;
    protected global::System.Web.UI.WebControls.Button btnUnCheckAllUsersAsg;
    protected global::System.Web.UI.WebControls.Button btnCheckAllUsersAsg;
    protected global::System.Web.UI.WebControls.Button btnReverseUsersAsg;
    protected global::System.Web.UI.WebControls.TextBox txtUsrIdAssigned;
    protected global::System.Web.UI.WebControls.TextBox txtUsrFirstNameAssigned;
    protected global::System.Web.UI.WebControls.TextBox txtUsrLastNameAssigned;
    protected global::System.Web.UI.WebControls.GridView gridAssignedUsr;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPagingAssigned;
    protected global::System.Web.UI.WebControls.Button btnOk1;
    protected global::System.Web.UI.WebControls.Button btnCancel1;
    protected global::System.Web.UI.WebControls.Button btnUnCheckAllUsersUnAsg;
    protected global::System.Web.UI.WebControls.Button btnCheckAllUsersUnAsg;
    protected global::System.Web.UI.WebControls.Button btnReverseUsersUnAsg;
    protected global::System.Web.UI.WebControls.TextBox txtUsrIdUnAssigned;
    protected global::System.Web.UI.WebControls.TextBox txtUsrFirstNameUnAssigned;
    protected global::System.Web.UI.WebControls.TextBox txtUsrLastNameUnAssigned;
    protected global::System.Web.UI.WebControls.GridView gridUnAssignedUsr;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPagingUnAssigned;
    protected global::System.Web.UI.WebControls.Button btnOk2;
    protected global::System.Web.UI.WebControls.Button btnCancel2;
    protected global::System.Web.UI.WebControls.PlaceHolder phCtl;
}
