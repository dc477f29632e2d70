namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public partial class functionShowPart
    {
        protected global::System.Web.UI.WebControls.Panel pnlGeneralContent;
        protected global::System.Web.UI.WebControls.Panel pnlInfo_Header;
        protected global::System.Web.UI.WebControls.Image imgMinusPlus;
        protected global::System.Web.UI.WebControls.Label lblInformation;
        protected global::System.Web.UI.WebControls.Label lblMenuItemName;
        protected global::System.Web.UI.WebControls.Label lblProcessName;
        protected global::System.Web.UI.WebControls.Button btnDocumentation;
        protected global::System.Web.UI.WebControls.Button btnProfilesUsers;
        protected global::System.Web.UI.WebControls.Panel pnlInfo_Content;
        protected global::System.Web.UI.WebControls.Label lblProcessID;
        protected global::System.Web.UI.WebControls.Label lblProcessIDInfo;
        protected global::System.Web.UI.WebControls.Label lblProcessVersionInfo;
        protected global::System.Web.UI.WebControls.Label lblProcessDescription;
        protected global::System.Web.UI.WebControls.Label lblProcessDescriptionInfo;
        protected global::System.Web.UI.WebControls.Label lblActivityID;
        protected global::System.Web.UI.WebControls.Label lblSubProcessInfo;
        protected global::System.Web.UI.WebControls.Label lblActivityIDInfo;
        protected global::System.Web.UI.WebControls.Label lblActivityDescription;
        protected global::System.Web.UI.WebControls.Label lblActivityDescriptionInfo;
        protected global::AjaxControlToolkit.CollapsiblePanelExtender cpeProcessInfo;
        protected global::System.Web.UI.WebControls.Panel pnlConnectors;
        protected global::System.Web.UI.WebControls.GridView gridConnectors;
        protected global::System.Web.UI.WebControls.Button btnExecuteFunctionHidden;
        protected global::System.Web.UI.WebControls.HiddenField hidConnectorID;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl iFrameShowFunction;
    }
}
