/*
 * Entry page of the business process service. It picks the page culture from the Lng parameter
 * while no session Query exists. On a first request it stores the service id and service text and
 * removes the session keys that hold tree view, marquee and news state.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using Jalrevik.DigitalGate.Web.UI.WebParts.Base;
using Jalrevik.DigitalGate.Web.UI.WebParts;

namespace Jalrevik.DigitalGate.Web.UI
{
	/// <summary>
	///		Summary description for _default.
	/// </summary>
	public class _default : pageBase
	{
		protected Jalrevik.DigitalGate.Web.UI.WebParts.welcomePart WelcomePart1;
		protected override void OnPreInit(EventArgs e)
		{
			base.OnPreInit(e);
			string sCulture = "en-US"; //Default...
			//Culture will be specific...
			if (Session["Query"] == null)
			{
				QueryStringHelper oQueryStringHelper = new QueryStringHelper(Request.QueryString,Request["GUID"]);
				if (oQueryStringHelper != null)
				{
					try
					{
						// Matching ignores case and surrounding spaces: "Spanish" gives es-ES, and
						// any other value gives en-US. If GetParam returns null, Trim throws and
						// the empty catch keeps the en-US default.
						switch (oQueryStringHelper.GetParam("Lng").Trim().ToUpper())
						{
							case "ENGLISH" : sCulture = "en-US" ; break;
							case "SPANISH" : sCulture = "es-ES" ; break;
							default: sCulture = "en-US" ; break;
						}
					}
					catch
					{}
				}
				// Culture and UICulture are set only for a session without a Query; otherwise the
				// page's own setting stands.
				Culture = sCulture;
				UICulture = sCulture;
			}

			if(!IsPostBack) 
			{
				// Init de session variables...
				Session["ServiceId"]="BusinessProcess";
				//Init ServiceText...
				Session["ServiceText"] = string.Format("<img alt='' src='{0}App_Themes/{1}/Images/services/bpm_16.gif' />Business Process", Helper.GetApplicationPath(), this.Page.Theme);
				//Delete NodeValuePath...
				Session.Remove("NodeValuePath");
				Session.Remove("TreeViewMode");
				Session.Remove("LoadTreeView");
				Session.Remove("TreeViewXml");
				Session.Remove("DictionaryInstancesCount");
				Session.Remove("MarqueeXML");
				Session.Remove("ShowNews");
				Session.Remove("LoadTreeViewService");
				Session.Remove("ShowMarquee");

            }
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			WelcomePart1.HeaderImage = "~/App_Themes/" + this.Theme + "/Images/jalrevikLogo.gif";
		}
	}
}
