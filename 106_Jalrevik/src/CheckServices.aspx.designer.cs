public partial class CheckServices
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Image ImgSvcWnd;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanTitle;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanCheckServices;
}
