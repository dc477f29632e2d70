namespace Jalrevik.UsrManager.FrontEnd
{
    public partial class NewGroup
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Image ImgSvcWnd;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanGrpExtProMgr;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanIdNewGrpExtProp;

        protected global::System.Web.UI.WebControls.TextBox txtGroupId;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanDesNewGrpExtProp;

        protected global::System.Web.UI.WebControls.TextBox txtGroupDes;

        protected global::System.Web.UI.WebControls.Button btnOk;

        protected global::System.Web.UI.WebControls.Button btnCancel;

        protected global::System.Web.UI.WebControls.PlaceHolder phCtl;
    }
}
