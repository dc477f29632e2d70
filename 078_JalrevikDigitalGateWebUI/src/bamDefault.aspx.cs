/*
 * Hosts the BAM part and sets Session["LoadTreeViewService"] to true on every request, postbacks
 * included. This is the same flag the service pages set.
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

namespace Jalrevik.DigitalGate.Web.UI
{
	/// <summary>
	///		Summary description for bamDefault. 
	/// </summary>
	public class bamDefault : pageBase
	{
		protected Jalrevik.DigitalGate.Web.UI.WebParts.bamDefault BamPart;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			//Required to see part...
			Session["LoadTreeViewService"]=true;
		}
	}
}
