/*
 * Code-behind for a web part whose Page_Load does nothing. The catalog labels, header image and
 * collapsible panel it declares are filled by no code in this class.
 */
using System;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Jalrevik.DigitalGate.Web.UI.WebParts.Base;

using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Common.Entities;
using JALREVIK.BPMSuite.Services.EntityMethods;
using JALREVIK.BPMSuite.Services.EntityServices;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.DigitalGate.SiteHelper;

namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public partial class sensorDocumentationPart : webPartBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
