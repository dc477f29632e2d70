public partial class OperationalUnits_OperationalUnits
{
    protected global::System.Web.UI.WebControls.TextBox txtUoId;
    protected global::System.Web.UI.WebControls.TextBox txtUoDescription;
    protected global::System.Web.UI.WebControls.Button btnAgregar;
    protected global::System.Web.UI.WebControls.GridView gridUo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPaging;
    protected global::System.Web.UI.WebControls.ObjectDataSource objDataSource;
}
