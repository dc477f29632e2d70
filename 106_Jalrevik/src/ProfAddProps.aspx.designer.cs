public partial class Profiles_Profile_ProfAddProps_ProfAddProps
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanExtPropTitle;
    protected global::System.Web.UI.WebControls.Repeater rptAddProps;
    protected global::System.Web.UI.WebControls.Button btnCancel;
}
