public partial class Group
{
    protected global::System.Web.UI.WebControls.TextBox txtGroupId;
    protected global::System.Web.UI.WebControls.TextBox txtGroupDes;
    protected global::System.Web.UI.WebControls.Button btnCancel;
    protected global::System.Web.UI.WebControls.PlaceHolder phCtl;
}
