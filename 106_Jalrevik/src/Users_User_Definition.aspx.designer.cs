public partial class UsrDefinition
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Panel pnlFilter;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanedituser;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanid;
    protected global::System.Web.UI.WebControls.TextBox txtUsrId;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanname;
    protected global::System.Web.UI.WebControls.TextBox txtUsrFirstName;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spansurname;
    protected global::System.Web.UI.WebControls.TextBox txtUsrLastName;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanemail;
    protected global::System.Web.UI.WebControls.TextBox txtUsrEMail;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spangenero;
    protected global::System.Web.UI.WebControls.RadioButton rdoMale;
    protected global::System.Web.UI.WebControls.RadioButton rdoFemale;
    protected global::System.Web.UI.WebControls.Button btnOk;
    protected global::System.Web.UI.WebControls.Button btnCancel;
}
