public partial class Organizations
{
    protected global::System.Web.UI.WebControls.TextBox txtOrgId;
    protected global::System.Web.UI.WebControls.TextBox txtOrgDescription;
    protected global::System.Web.UI.WebControls.Button btnAgregar;
    protected global::System.Web.UI.WebControls.GridView gridOrg;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPaging;
    protected global::System.Web.UI.WebControls.ObjectDataSource objDataSource;
}
