namespace Jalrevik.Forms.FrontEnd.Host.Web.v2
{
public partial class Default
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtTrxId;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtUsId;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtProyectoId;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtProcesoId;
    protected global::System.Web.UI.HtmlControls.HtmlButton Button2;
}
}
