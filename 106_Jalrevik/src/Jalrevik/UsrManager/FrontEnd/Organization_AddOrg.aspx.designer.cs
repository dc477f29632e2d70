namespace Jalrevik.UsrManager.FrontEnd
{
    public partial class Organizations_Organization_AddOrg
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanOrg;
        protected global::System.Web.UI.WebControls.Panel pnlFilter;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanAddOrg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanOrgId;
        protected global::System.Web.UI.WebControls.TextBox txtOrgId;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanDescription;
        protected global::System.Web.UI.WebControls.TextBox txtOrgDescription;
        protected global::System.Web.UI.WebControls.Button btnOk1;
        protected global::System.Web.UI.WebControls.Button btnCancel1;
        protected global::System.Web.UI.WebControls.Image img5;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanUosTitle;
        protected global::System.Web.UI.WebControls.Button btnUnCheckAllUsers;
        protected global::System.Web.UI.WebControls.Button btnCheckAllUsers;
        protected global::System.Web.UI.WebControls.Button btnReverseUsers;
        protected global::System.Web.UI.WebControls.Panel pnlFilter2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanFilter;
        protected global::System.Web.UI.WebControls.Button btnAplicarFiltro;
        protected global::System.Web.UI.WebControls.Button btnRefrescar;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanUsrId;
        protected global::System.Web.UI.WebControls.TextBox txtUsrId;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanUsrFirstName;
        protected global::System.Web.UI.WebControls.TextBox txtUsrFirstName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanUsrLastName;
        protected global::System.Web.UI.WebControls.TextBox txtUsrLastName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanEMail;
        protected global::System.Web.UI.WebControls.TextBox txtUsrEMail;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanGenero;
        protected global::System.Web.UI.WebControls.DropDownList cboUsrGenero;
        protected global::System.Web.UI.WebControls.GridView gridUsers;
        protected global::System.Web.UI.WebControls.ObjectDataSource objDataSourceUsers;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPaging;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanInformation;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanPageOnetoOne;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanCount;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanUsers;
        protected global::System.Web.UI.WebControls.Button btnOk2;
        protected global::System.Web.UI.WebControls.Button btnCancel2;
    }
}
