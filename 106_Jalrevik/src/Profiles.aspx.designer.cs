public partial class Profiles_Profiles
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanProfiles;
    protected global::System.Web.UI.WebControls.Panel pnlFilter;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanFilter;
    protected global::System.Web.UI.WebControls.Button btnAplicarFiltro;
    protected global::System.Web.UI.WebControls.Button btnAgregar;
    protected global::System.Web.UI.WebControls.Button btnRefrescar;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanProfId;
    protected global::System.Web.UI.WebControls.TextBox txtProfId;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanDescription;
    protected global::System.Web.UI.WebControls.TextBox txtProfDescription;
    protected global::System.Web.UI.WebControls.GridView gridProf;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPaging;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanInformation;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanPageOnetoOne;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanCount;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanOrgs;
    protected global::System.Web.UI.WebControls.ObjectDataSource objDataSource;
}
