public partial class Imagen
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
