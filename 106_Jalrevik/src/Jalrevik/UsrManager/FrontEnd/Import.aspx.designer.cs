namespace Jalrevik.UsrManager.FrontEnd
{
    public partial class Tools_AddProps_Import_Import
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell tdFilterCaption;

        protected global::System.Web.UI.WebControls.Image ImgSvcWnd;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanImportExtProp;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanPathImportExtProp;

        protected global::System.Web.UI.WebControls.FileUpload FlUpXML;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanImportExtPropOp;

        protected global::System.Web.UI.WebControls.RadioButtonList rblOption;

        protected global::System.Web.UI.WebControls.Button btnOk;

        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
