namespace Jalrevik.Forms.FrontEnd.Host.Web.v2.Error
{
public partial class Error
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Label lblMessage;
}
}
