public partial class Tools_RightsMng_Export_Export
{
    protected global::System.Web.UI.WebControls.TextBox txtNombre;
}
