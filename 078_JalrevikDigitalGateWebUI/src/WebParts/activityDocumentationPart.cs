using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using Jalrevik.DigitalGate.Web.UI.WebParts.Base;

namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
	/// <summary>
	///		Summary description for activityDocumentationPart.
	/// </summary>
	public class activityDocumentationPart : webPartBase
	{
		protected actitivityProcessDescriptionPart ActitivityProcessDescriptionPart;

		/// <summary>
		/// Setting the flag to false makes the embedded description part check rights and load the
		/// documentation.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			HeaderText=this.GetLocalResourceObject("zHeader").ToString();
			//In this case, until user visit the process documentation,
			// etc. tabs, never will see their dynamic content.
			Session["ViewProfilesUsers"]=false;

		}
	}
}
