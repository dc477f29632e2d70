public partial class loginerror
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Label lblLoginTitle;
    protected global::System.Web.UI.WebControls.Label lblMessageTitle;
    protected global::System.Web.UI.WebControls.TextBox txtMessageTitle;
    protected global::System.Web.UI.WebControls.Label lblMessageType;
    protected global::System.Web.UI.WebControls.TextBox txtType;
    protected global::System.Web.UI.WebControls.Label lblMessageBody;
    protected global::System.Web.UI.WebControls.TextBox txtDescription;
    protected global::System.Web.UI.WebControls.Button btnBack;
}
