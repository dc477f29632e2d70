/*
 * Fills the access-denied part from its local resources. The header text is set when the header is
 * shown, and the message label changes only when the request carries an ExecuteAction value, which
 * the rights-check redirects in the activity parts send as ExecuteAction=Yes.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using JALREVIK.BPMSuite.Utils.DigitalGate;


using Jalrevik.DigitalGate.Web.UI.WebParts.Base;

namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
	/// <summary>
	/// Summary description for accessDeniedPart.
	/// </summary>
	public class accessDeniedPart : webPartBase
	{
		protected System.Web.UI.WebControls.Panel pnlInfo; 
		protected System.Web.UI.WebControls.Image imgMinusPlus; 
		
		protected System.Web.UI.WebControls.Label lblMessage; 

		protected void Page_Load(object sender, System.EventArgs e)
		{
			QueryStringHelper oQueryStringHelper = new QueryStringHelper(Request.QueryString,Request["GUID"]);
			//To WebPart Header, in this case ...
			if (HeaderVisible)
			{
				HeaderText=this.GetLocalResourceObject("zHeaderText").ToString();
			}

			// Null and empty both count as absent, so the label keeps its markup text unless
			// ExecuteAction has a value.
			if (oQueryStringHelper.GetParam("ExecuteAction")!=null && oQueryStringHelper.GetParam("ExecuteAction")!= string.Empty)
			{
				lblMessage.Text=this.GetLocalResourceObject("zDontRight").ToString();
			}
			
			oQueryStringHelper = null;

		}
	}
}
