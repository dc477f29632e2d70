namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public partial class cubeDocumentationPart
    {
        protected global::System.Web.UI.WebControls.Panel pnlInfo_Header;
        protected global::System.Web.UI.WebControls.Image imgMinusPlus;
        protected global::System.Web.UI.WebControls.Label lblInformation;
        protected global::System.Web.UI.WebControls.Panel pnlInfo_Content;
        protected global::System.Web.UI.WebControls.Label lblJobID;
        protected global::System.Web.UI.WebControls.Label lblJobIDInfo;
        protected global::System.Web.UI.WebControls.Label lblJobDescription;
        protected global::System.Web.UI.WebControls.Label lblJobDescriptionInfo;
        protected global::AjaxControlToolkit.CollapsiblePanelExtender cpeProcessInfo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl taActDoc;
    }
}
