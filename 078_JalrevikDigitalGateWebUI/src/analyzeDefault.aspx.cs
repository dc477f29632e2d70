/*
 * Sets up the Analyze service page. On the first request it stores the service id and drops the
 * saved tree path and tree mode. On every load it sets the welcome logo, hides two toolbar cells
 * of the master page and sets Session["LoadTreeViewService"].
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Jalrevik.DigitalGate.Web.UI.WebParts.Base;
using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.DigitalGate.Web.UI.WebParts;

namespace Jalrevik.DigitalGate.Web.UI
{
	/// <summary>
	///		Summary description for analyzeDefault.
	/// </summary>
	public class analyzeDefault : pageBase
	{
		protected Jalrevik.DigitalGate.Web.UI.WebParts.welcomePart WelcomePart1;
		protected override void OnPreInit(EventArgs e)
		{
			base.OnPreInit(e);
			// Postbacks keep the tree state; only a fresh visit resets it.
			if(!IsPostBack) 
			{
				// Init de session variables...
				Session["ServiceId"]="Analyze";
				//Delete NodeValuePath...
				Session.Remove("NodeValuePath");
				Session.Remove("TreeViewMode");
			}
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			WelcomePart1.HeaderImage = string.Format("{0}App_Themes/{1}/Images/jalrevikLogo.gif", Helper.GetApplicationPath(), this.Page.Theme);
			//UpdateTreeViewToolbar...
			UpdateTreeViewToolbar();
		}

		/// <summary>
		/// The master page must contain td004 and td005; otherwise FindControl returns null and
		/// setting Visible throws.
		/// </summary>
		protected void UpdateTreeViewToolbar()
		{
			// View Definitions...
			this.Master.FindControl("td004").Visible = false;
		
			// View Instances...
			this.Master.FindControl("td005").Visible = false;

			//Indicates that user view TreeViewService
			Session["LoadTreeViewService"] = true;
		}
	}
}
