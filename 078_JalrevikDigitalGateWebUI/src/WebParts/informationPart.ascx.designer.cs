namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public partial class informationPart
    {
        protected global::System.Web.UI.WebControls.Panel pnlInfo;

        protected global::System.Web.UI.WebControls.Image imgMinusPlus;

        protected global::System.Web.UI.WebControls.Label lblMessage;
    }
}
