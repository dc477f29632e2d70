/*
 * Exposes a form and an access-denied web part declared in the markup. The load handler is empty,
 * so unlike cntAccessDenied this page sets no header image on the part.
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
    public partial class cntAccessDeniedPart : Jalrevik.DigitalGate.Web.UI.WebParts.Base.pageBase
    {
        protected HtmlForm form1;
        protected Jalrevik.DigitalGate.Web.UI.WebParts.accessDeniedPart AccessDeniedPart;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
