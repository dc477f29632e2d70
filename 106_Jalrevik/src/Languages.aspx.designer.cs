public partial class Languages
{
    protected global::System.Web.UI.WebControls.GridView gridLng;
}
