/*
 * Exposes the head, form and news part declared in the markup. The load handler is empty, so the
 * news part gets no header image from this page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Jalrevik.DigitalGate.Web.UI.WebParts.Base;

namespace Jalrevik.DigitalGate.Web.UI.Containers
{
    public partial class cntNews : Jalrevik.DigitalGate.Web.UI.WebParts.Base.pageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm frmNews;
        protected Jalrevik.DigitalGate.Web.UI.WebParts.newsPart News;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
