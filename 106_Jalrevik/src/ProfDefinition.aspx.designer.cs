public partial class Profiles_Profile_ProfDefinition_ProfDefinition
{
    protected global::System.Web.UI.WebControls.TextBox txtProfId;
    protected global::System.Web.UI.WebControls.TextBox txtProfDescription;
    protected global::System.Web.UI.WebControls.CheckBox chkOrganizationalProf;
    protected global::System.Web.UI.WebControls.DropDownList ddlReportTo;
    protected global::System.Web.UI.WebControls.Button btnCancel;
}
