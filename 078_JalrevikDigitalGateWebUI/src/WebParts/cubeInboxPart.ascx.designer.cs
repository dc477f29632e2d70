namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public partial class cubeInboxPart
    {
        protected global::System.Web.UI.WebControls.Panel pnlInfo_Header;
        protected global::System.Web.UI.WebControls.Image imgMinusPlus;
        protected global::System.Web.UI.WebControls.Label lblInformation;
        protected global::System.Web.UI.WebControls.Button btnDocumentation;
        protected global::System.Web.UI.WebControls.Panel pnlInfo_Content;
        protected global::System.Web.UI.WebControls.Label lblCatalogID;
        protected global::System.Web.UI.WebControls.Label lblCatalogIDInfo;
        protected global::System.Web.UI.WebControls.Label lblCatalogDescription;
        protected global::System.Web.UI.WebControls.Label lblCatalogDescriptionInfo;
        protected global::AjaxControlToolkit.CollapsiblePanelExtender cpeCatalogInfo;
        protected global::System.Web.UI.WebControls.Panel pnlCubes;
        protected global::System.Web.UI.WebControls.GridView gridCubes;
        protected global::System.Web.UI.WebControls.Panel pnlPaging;
        protected global::System.Web.UI.WebControls.Label lblQuantity;
        protected global::System.Web.UI.WebControls.Label lblTotalCount;
        protected global::System.Web.UI.WebControls.Label lblCubes;
    }
}
