public partial class ServicesWindows
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl SpanSvcWvdTitle;
    protected global::System.Web.UI.WebControls.Panel pnlFilter;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl SvcWndFilter;
    protected global::System.Web.UI.WebControls.Button btnAplicarFiltro;
    protected global::System.Web.UI.WebControls.Button btnInidice;
    protected global::System.Web.UI.WebControls.Button btnRefrescar;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl SpanSvcWndId;
    protected global::System.Web.UI.WebControls.TextBox txtSrvWndId;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl SpanSvcWndDesc;
    protected global::System.Web.UI.WebControls.TextBox txtSrvWndDescription;
    protected global::System.Web.UI.WebControls.GridView gridSrvWnd;
    protected global::System.Web.UI.WebControls.ObjectDataSource objDataSource;
}
