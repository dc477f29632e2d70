public partial class Tools_RightsMng_Item_Item
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.Image ImgSvcWnd;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanItemExtRgtMgr;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanItemMgrId;

    protected global::System.Web.UI.WebControls.TextBox txtItemId;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanItemMgrDes;

    protected global::System.Web.UI.WebControls.TextBox txtItemDes;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanItemMgrValue;

    protected global::System.Web.UI.WebControls.CheckBox chkDefault;

    protected global::System.Web.UI.WebControls.Button btnOk;

    protected global::System.Web.UI.WebControls.Button btnCancel;

    protected global::System.Web.UI.WebControls.PlaceHolder phCtl;
}
