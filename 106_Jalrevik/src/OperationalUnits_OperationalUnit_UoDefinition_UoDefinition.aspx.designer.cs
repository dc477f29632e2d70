public partial class OperationalUnits_OperationalUnit_UoDefinition_UoDefinition
{
    protected global::System.Web.UI.WebControls.TextBox txtUoId;
    protected global::System.Web.UI.WebControls.TextBox txtUoDescription;
    protected global::System.Web.UI.WebControls.Button btnCancel;
}
