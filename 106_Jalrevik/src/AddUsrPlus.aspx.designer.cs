public partial class AddUsrPlus
{
    protected global::System.Web.UI.WebControls.Button btnCheckAllVerticals;
    protected global::System.Web.UI.WebControls.Button btnOk;
    protected global::System.Web.UI.WebControls.Button btnReverseVerticals;
    protected global::System.Web.UI.WebControls.Button btnUnCheckAllVerticals;
    protected global::System.Web.UI.WebControls.CheckBox chkShowUoProf;
    protected global::System.Web.UI.WebControls.DropDownList ddlOrg;
    protected global::System.Web.UI.WebControls.DropDownList ddlPrf;
    protected global::System.Web.UI.WebControls.DropDownList ddlUo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divVerticals;
    protected global::System.Web.UI.WebControls.GridView gridVerticals;
    protected global::System.Web.UI.WebControls.Label lblInicio;
    protected global::System.Web.UI.WebControls.Label lblPrf;
    protected global::System.Web.UI.WebControls.Label lnlFinal;
    protected global::System.Web.UI.WebControls.TextBox txtFinal;
    protected global::System.Web.UI.WebControls.TextBox txtInicio;
    protected global::System.Web.UI.WebControls.TextBox txtprefijo;
    protected global::System.Web.UI.WebControls.PlaceHolder phCtl;
}
