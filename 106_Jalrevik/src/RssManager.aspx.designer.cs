public partial class RssManager
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.ScriptManager oScrMan;
    protected global::System.Web.UI.UpdateProgress updateProgress;
    protected global::System.Web.UI.WebControls.Menu mnuMain;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLoggedUser;
    protected global::System.Web.UI.WebControls.Label lblLoggedUser;
    protected global::System.Web.UI.UpdatePanel updContent;
    protected global::System.Web.UI.WebControls.Label lblType;
    protected global::System.Web.UI.WebControls.Image ImgRss;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanRssmanager;
    protected global::System.Web.UI.WebControls.Panel HeaderRssLocal;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanRssTitle;
    protected global::System.Web.UI.WebControls.TextBox txtRssTitulo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanRssLink;
    protected global::System.Web.UI.WebControls.TextBox txtRssEnlace;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanRssDescription;
    protected global::System.Web.UI.WebControls.TextBox txtRssDescripcion;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanRssDate;
    protected global::System.Web.UI.WebControls.TextBox txtRssPublicacion;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanRssCategory;
    protected global::System.Web.UI.WebControls.TextBox txtRssCategoria;
    protected global::System.Web.UI.WebControls.GridView grdRssLocal;
    protected global::System.Web.UI.WebControls.GridView grdRss;
    protected global::System.Web.UI.WebControls.Button btnAddRss;
}
