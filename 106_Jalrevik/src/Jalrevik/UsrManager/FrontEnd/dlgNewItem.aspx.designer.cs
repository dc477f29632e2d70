namespace Jalrevik.UsrManager.FrontEnd
{
    public partial class NewItem
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Image ImgSvcWnd;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanNewItemTitle;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanNewItemIdExtProp;

        protected global::System.Web.UI.WebControls.TextBox txtItemId;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanNewItemDesExtProp;

        protected global::System.Web.UI.WebControls.TextBox txtItemDes;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanNewItemDefaultExtProp;

        protected global::System.Web.UI.WebControls.TextBox txtItemValue;

        protected global::System.Web.UI.WebControls.Button btnOk;

        protected global::System.Web.UI.WebControls.Button btnCancel;

        protected global::System.Web.UI.WebControls.PlaceHolder phCtl;
    }
}
