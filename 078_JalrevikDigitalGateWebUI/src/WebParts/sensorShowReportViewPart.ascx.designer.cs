namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public partial class sensorShowReportViewPart
    {
        protected global::System.Web.UI.WebControls.Panel pnlSensorInfo_Header;
        protected global::System.Web.UI.WebControls.Image imgSensorMinusPlus;
        protected global::System.Web.UI.WebControls.Label lblSensorInformation;
        protected global::System.Web.UI.WebControls.Button btnSensorDocumentation;
        protected global::System.Web.UI.WebControls.Panel pnlSensorInfo_Content;
        protected global::System.Web.UI.WebControls.Label lblSensorID;
        protected global::System.Web.UI.WebControls.Label lblSensorIDInfo;
        protected global::System.Web.UI.WebControls.Label lblSensorDescription;
        protected global::System.Web.UI.WebControls.Label lblSensorDescriptionInfo;
        protected global::AjaxControlToolkit.CollapsiblePanelExtender cpeSensorInformation;
        protected global::System.Web.UI.WebControls.Panel pnlFilterInfo_Header;
        protected global::System.Web.UI.WebControls.Image imgFilterMinusPlus;
        protected global::System.Web.UI.WebControls.Label lblFilter;
        protected global::System.Web.UI.WebControls.Button btnFilter;
        protected global::System.Web.UI.WebControls.Panel pnlFilterInfo_Content;
        protected global::System.Web.UI.WebControls.Label lblFrom;
        protected global::System.Web.UI.WebControls.TextBox txtFrom;
        protected global::AjaxControlToolkit.CalendarExtender cldFrom;
        protected global::System.Web.UI.WebControls.Image imgCalendarFrom;
        protected global::System.Web.UI.WebControls.Label lblTo;
        protected global::System.Web.UI.WebControls.TextBox txtTo;
        protected global::AjaxControlToolkit.CalendarExtender cldTo;
        protected global::System.Web.UI.WebControls.Image imgCalendarTo;
        protected global::System.Web.UI.WebControls.Label lblInterval;
        protected global::System.Web.UI.WebControls.Label lblExtendedData;
        protected global::System.Web.UI.WebControls.CheckBox chkExtendedData;
        protected global::AjaxControlToolkit.CollapsiblePanelExtender cpeFilter;
        protected global::System.Web.UI.WebControls.Panel pnlSensorValues;
        protected global::System.Web.UI.WebControls.GridView gridSensorValues;
    }
}
