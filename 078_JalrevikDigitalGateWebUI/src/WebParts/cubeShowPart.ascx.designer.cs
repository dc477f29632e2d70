namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public partial class cubeShowPart
    {
        protected global::System.Web.UI.WebControls.Panel pnlInfo_Header;
        protected global::System.Web.UI.WebControls.Image imgMinusPlus;
        protected global::System.Web.UI.WebControls.Label lblInformation;
        protected global::System.Web.UI.WebControls.Button btnDocumentation;
        protected global::System.Web.UI.WebControls.Panel pnlInfo_Content;
        protected global::System.Web.UI.WebControls.Label lblCubeID;
        protected global::System.Web.UI.WebControls.Label lblCubeIDInfo;
        protected global::System.Web.UI.WebControls.Label lblCubeDescription;
        protected global::System.Web.UI.WebControls.Label lblCubeDescriptionInfo;
        protected global::System.Web.UI.WebControls.Label lblCubeUpdateDate;
        protected global::System.Web.UI.WebControls.Label lblCubeUpdateDateInfo;
        protected global::AjaxControlToolkit.CollapsiblePanelExtender cpeCubeInfo;
        protected global::System.Web.UI.WebControls.Panel pnlCubes;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl iFrameShowCube;
    }
}
