public partial class Profiles_Profile_EditProf
{
    protected global::System.Web.UI.WebControls.Label lblProfId;
    protected global::System.Web.UI.WebControls.Menu mnuProf;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ContentArea;
}
