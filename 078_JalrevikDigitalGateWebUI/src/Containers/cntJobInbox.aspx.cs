/*
 * Sets up a job inbox. Each load sets the inbox part's header logo, then calls
 * UpdateTreeViewToolbar. That method hides two master-page toolbar cells and marks
 * LoadTreeViewService as true in session.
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
    public partial class cntJobInbox : pageBase
    {
        protected UpdatePanel udpInbox;
        protected Jalrevik.DigitalGate.Web.UI.WebParts.jobInboxPart JobInbox;

        protected void Page_Load(object sender, EventArgs e)
        {
            JobInbox.HeaderImage = string.Format("{0}App_Themes/{1}/Images/jalrevikLogo.gif", Helper.GetApplicationPath(), this.Page.Theme);

            // System return message error (If Configure tool enable all working, leave others toolbar button disable)
            UpdateTreeViewToolbar();
        }
        
        /// <summary>
        /// Both td004 and td005 must exist in the master page. A missing one makes FindControl
        /// return null and the Visible assignment throw.
        /// </summary>
        protected void UpdateTreeViewToolbar()
        {
            this.Master.FindControl("td004").Visible = false;
            this.Master.FindControl("td005").Visible = false;

            // Written on every request and not cleared by this page, so other pages reading this
            // key will see true after a visit here.
            Session["LoadTreeViewService"] = true;
        }
    }
}
