public partial class Users_User_EditUsr
{
    protected global::System.Web.UI.WebControls.Label lblIdUser;
    protected global::System.Web.UI.WebControls.Menu mnuUsr;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ContentArea;
}
