public partial class StartFirstLogin
{
    protected global::System.Web.UI.WebControls.TextBox txtUsrId;
    protected global::System.Web.UI.WebControls.TextBox txtOrgId;
    protected global::System.Web.UI.WebControls.TextBox txtProfId;
    protected global::System.Web.UI.WebControls.TextBox txtFirstDate;
    protected global::System.Web.UI.WebControls.TextBox txtUsrLog;
    protected global::System.Web.UI.WebControls.TextBox txtServer;
    protected global::System.Web.UI.WebControls.TextBox txtSOVer;
    protected global::System.Web.UI.WebControls.TextBox txtSoInfo;
    protected global::System.Web.UI.WebControls.TextBox txtJalrevikVer;
}
