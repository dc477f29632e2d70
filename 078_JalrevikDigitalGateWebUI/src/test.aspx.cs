/*
 * Local-only page that creates a session token for a fixed user. It then redirects to default.aspx
 * with that token as GUID and the login parameters in the query string.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using JALREVIK.BPMSuite.Utils.Sessions;

namespace Jalrevik.DigitalGate.Web.UI
{
	/// <summary>
	///		Summary description for Test.
	/// </summary>
	public class Test : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Remote requests get a 403 status, and Response.End stops the response.
			if (!Request.IsLocal)
			{
				Response.StatusCode = 403;
				Response.End();
				return;
			}

			// The token stays empty when CreateNewToken fails, so the redirect then carries an
			// empty GUID.
			string sSessionToken = string.Empty;

			SessionManager oSessionManager = new SessionManager();

			//User ID...
			if (oSessionManager.CreateNewToken("jalrevik"))
			{
				sSessionToken = oSessionManager.Token;
			}
			oSessionManager = null;

			Response.Redirect("default.aspx?GUID=" + sSessionToken + "&OId=JalrevikAdmin&UoId=1&PId=SuperAdmin&UId=jalrevik&UPwd=YOUR_PASSWORD&Lng=English&Login=1");
		}
	}
}
