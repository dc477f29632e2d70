public partial class Profiles_Profile_ProfLanguages_ProfLanguages
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Panel pnlFilter;
    protected global::System.Web.UI.WebControls.Image imgTitle;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanPageTitle;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanLanguages;
    protected global::System.Web.UI.WebControls.Button btnUnCheckAllLanguages;
    protected global::System.Web.UI.WebControls.Button btnCheckAllLanguages;
    protected global::System.Web.UI.WebControls.Button btnReverseLanguages;
    protected global::System.Web.UI.WebControls.GridView gridLanguages;
    protected global::System.Web.UI.WebControls.ObjectDataSource objDataSourceLanguages;
    protected global::System.Web.UI.WebControls.Button btnOk;
    protected global::System.Web.UI.WebControls.Button btnCancel;
}
