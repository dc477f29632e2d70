/*
 * Shows the sensor graph page inside a frame. Page_Load hides the web part header and sets the
 * frame source to the DGSensorsShow application value plus GraphicShow.asp? and this request's raw
 * query string, passed through unchanged.
 */
using System;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Jalrevik.DigitalGate.Web.UI.WebParts.Base;

using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using JALREVIK.BPMSuite.Utils.LogManager;

namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    /// <summary>
    /// Sensor Show
    /// </summary>
    public partial class sensorShowPart : webPartBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Start BPMSuite.Util.DigitalGate
            HeaderVisible   = false;

            // Throws if the DGSensorsShow application value is not set.
            string pszUrlSensor = Application["DGSensorsShow"].ToString() + "GraphicShow.asp?";

            pszUrlSensor += Request["QUERY_STRING"];

            iFrameShowSensor.Attributes.Add("src", pszUrlSensor);


            // End BPMSuite.Util.DigitalGate
        }
    }
}
