namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public partial class jobDocumentationPart
    {
        protected global::System.Web.UI.WebControls.Panel pnlInfo_Header;

        protected global::System.Web.UI.WebControls.Image imgMinusPlus;

        protected global::System.Web.UI.WebControls.Label lblInformation;

        protected global::System.Web.UI.WebControls.Panel pnlInfo_Content;

        protected global::System.Web.UI.WebControls.Label lblCatalogID;

        protected global::System.Web.UI.WebControls.Label lblCatalogIDInfo;

        protected global::System.Web.UI.WebControls.Label lblCatalogDescription;

        protected global::System.Web.UI.WebControls.Label lblCatalogDescriptionInfo;

        protected global::AjaxControlToolkit.CollapsiblePanelExtender cpeCatalogInfo;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl taActDoc;
    }
}
