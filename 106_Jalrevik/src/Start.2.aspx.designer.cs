public partial class Start
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
    protected global::System.Web.UI.WebControls.Panel pnlFilter;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanLogs;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanFilter;
    protected global::System.Web.UI.WebControls.Button btnRefrescar;
    protected global::System.Web.UI.WebControls.Button btnImprimir;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spandesde;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txt_Desde;
    protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanhasta;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txt_Hasta;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanuser;
    protected global::System.Web.UI.WebControls.TextBox txtUser;
    protected global::System.Web.UI.WebControls.GridView gridUsers;
    protected global::System.Web.UI.WebControls.ObjectDataSource oDataSourceLogs;
}
