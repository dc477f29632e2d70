/*
 * Exposes the sensor display part declared in the markup. The load handler is empty, so this page
 * sets no header image on it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Jalrevik.DigitalGate.Web.UI.Containers
{
    public partial class cntSensorShow : Jalrevik.DigitalGate.Web.UI.WebParts.Base.pageBase
    {
        protected Jalrevik.DigitalGate.Web.UI.WebParts.sensorShowPart SensorShowPart;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
