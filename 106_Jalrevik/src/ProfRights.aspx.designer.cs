public partial class ProfRights
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanProfRights;
    protected global::System.Web.UI.WebControls.Button btnUnCheckAllPR;
    protected global::System.Web.UI.WebControls.Button btnCheckAllPR;
    protected global::System.Web.UI.WebControls.Button btnReversePR;
    protected global::System.Web.UI.WebControls.GridView gridJalrevikRights;
    protected global::System.Web.UI.WebControls.Button btnOk1;
    protected global::System.Web.UI.WebControls.Button btnCancel1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanUserRights;
    protected global::System.Web.UI.WebControls.Button btnUnCheckAllUR;
    protected global::System.Web.UI.WebControls.Button btnCheckAllUR;
    protected global::System.Web.UI.WebControls.Button btnReverseUR;
    protected global::System.Web.UI.WebControls.GridView gridUserRights;
    protected global::System.Web.UI.WebControls.Button btnOk2;
    protected global::System.Web.UI.WebControls.Button btnCancel2;
}
