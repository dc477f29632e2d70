public partial class ToolsLenguages
{
    protected global::System.Web.UI.WebControls.GridView grdLanguajes;
}
