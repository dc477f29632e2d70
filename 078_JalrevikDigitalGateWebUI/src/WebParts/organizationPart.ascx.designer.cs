namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public partial class organizationPart
    {
        protected global::System.Web.UI.WebControls.Panel pnlFilter;
        protected global::System.Web.UI.WebControls.Panel pnlFilter_Header;
        protected global::System.Web.UI.WebControls.Image imgMinusPlus;
        protected global::System.Web.UI.WebControls.Label lblFilter;
        protected global::System.Web.UI.WebControls.Button btnFilter;
        protected global::System.Web.UI.WebControls.Panel pnlFilter_Content;
        protected global::System.Web.UI.WebControls.Label lblOrganization;
        protected global::System.Web.UI.WebControls.TextBox txtOrganization;
        protected global::System.Web.UI.WebControls.Label lblOperationalUnit;
        protected global::System.Web.UI.WebControls.TextBox txtOperationalUnit;
        protected global::System.Web.UI.WebControls.Label lblProfile;
        protected global::System.Web.UI.WebControls.TextBox txtProfile;
        protected global::AjaxControlToolkit.CollapsiblePanelExtender cpeUserInfo;
        protected global::System.Web.UI.WebControls.Panel pnlSelection_Header;
        protected global::System.Web.UI.WebControls.Label lblSelection;
        protected global::System.Web.UI.WebControls.Panel pnlSelection_Content;
        protected global::System.Web.UI.WebControls.TreeView tvwOrgUoProfiles;
    }
}
