namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public partial class sensorShowPart
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl iFrameShowSensor;
    }
}
