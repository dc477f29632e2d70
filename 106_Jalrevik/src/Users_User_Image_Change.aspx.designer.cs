public partial class Change
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
    protected global::System.Web.UI.WebControls.Panel pnlFilter;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanImage;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanid;
    protected global::System.Web.UI.WebControls.TextBox txtUsrId;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanselectimg;
    protected global::System.Web.UI.WebControls.FileUpload FileUploadImg;
    protected global::System.Web.UI.WebControls.RegularExpressionValidator RegExpValidImg;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanimg;
    protected global::System.Web.UI.WebControls.Button btnOk;
    protected global::System.Web.UI.WebControls.Button btnCancel;
}
