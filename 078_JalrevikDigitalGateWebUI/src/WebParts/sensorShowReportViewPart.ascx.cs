/*
 * Prepares the report's date filter in the same way: en-US culture and a long date format for both
 * calendars on every request, and a default range from yesterday's midnight to today's on first
 * load only.
 */
using System;

using Jalrevik.DigitalGate.Web.UI.WebParts.Base;

using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Services.EntityMethods;
using JALREVIK.BPMSuite.Services.EntityServices;

using Jalrevik.DigitalGate.Web.UI.TalraNor;

namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public partial class sensorShowReportViewPart : webPartBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Culture                = "en-US";
            cldFrom.Format              = "dddd, MMMM dd, yyyy";
            cldTo.Format                = "dddd, MMMM dd, yyyy";

            if (!IsPostBack)
            {
                // AddDays(-1) on today's date gives a one-day default span.
                cldFrom.SelectedDate    = DateTime.Now.Date.AddDays(-1);
                cldTo.SelectedDate      = DateTime.Now.Date;
            }
        }
    }
}
