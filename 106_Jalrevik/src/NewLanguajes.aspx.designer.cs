public partial class NewLanguajes
{
    protected global::System.Web.UI.WebControls.TextBox txtLanguagesDes;
    protected global::System.Web.UI.WebControls.Button btnCancel;
}
