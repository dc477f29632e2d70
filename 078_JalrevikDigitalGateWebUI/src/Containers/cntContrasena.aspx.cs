/*
 * Hosts a password web part inside an update panel. On each load, postbacks included, it points
 * the part's header image at the logo in the current theme's Images folder.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.DigitalGate.Web.UI.WebParts.Base;
using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using JALREVIK.BPMSuite.Utils.Sessions;
using CustomControls;

namespace Jalrevik.DigitalGate.Web.UI.Containers
{
    public partial class cntContrasena : Jalrevik.DigitalGate.Web.UI.WebParts.Base.pageBase
    {
        protected UpdatePanel udpPassword;
        /// <summary>
        /// This field must share its name with the control ID in the markup; otherwise it stays
        /// null and the Page_Load assignment throws.
        /// </summary>
        protected Jalrevik.DigitalGate.Web.UI.WebParts.contrasenaPart ContrasenaPart;

        protected void Page_Load(object sender, EventArgs e)
        {
            // {0} is the application path and {1} is the theme name. No separator is added, so the
            // path must carry its own trailing slash.
            ContrasenaPart.HeaderImage = string.Format("{0}App_Themes/{1}/Images/jalrevikLogo.gif", Helper.GetApplicationPath(), this.Page.Theme);
        }

    }
}
