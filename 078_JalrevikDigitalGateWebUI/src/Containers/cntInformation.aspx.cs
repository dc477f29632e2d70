/*
 * Exposes the head, form and information part declared in the markup. The load handler sets the
 * part's header image to the active theme's logo.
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

namespace Jalrevik.DigitalGate.Web.UI.Containers
{
    public partial class cntInformation : pageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm Form1;
        /// <summary>
        /// The field named Information must match the part's control ID in the markup, or the
        /// Page_Load assignment dereferences null.
        /// </summary>
        protected Jalrevik.DigitalGate.Web.UI.WebParts.informationPart Information;

        protected void Page_Load(object sender, EventArgs e)
        {
            Information.HeaderImage = string.Format("{0}App_Themes/{1}/Images/jalrevikLogo.gif", Helper.GetApplicationPath(), this.Page.Theme);
        }
    }
}
