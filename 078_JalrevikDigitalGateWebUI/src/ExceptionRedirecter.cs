using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;

namespace Jalrevik.DigitalGate.Web.UI
{
	/// <summary>
	/// Summary description for ExceptionRedirecter.
	/// </summary>
	public static class ExceptionRedirecter
	{
		/// <summary>
		/// Handle exception and redirect user to error.htm page.
		/// </summary>
		/// <param name="ex">Exception occurred.</param>
		public static void HandleException(System.Exception ex)
		{			
			// DatosError is built from the exception first; its Mensaje becomes the Message shown
			// on error.htm.
			DatosError datosError = new DatosError(ex);
	
			// This instruction store in log as the exception have ocurred						
			Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "Digital Gate Service"));
			
			// The whole return URL is encoded as one value so its query and DeleteCookie flag
			// reach error.htm as a single ReturnURL parameter. An empty query string yields
			// "Login/?&DeleteCookie=true".
			string sReturnURL = HttpContext.Current.Server.UrlEncode(HttpContext.Current.Application["SiteLocation"].ToString() + "Login/?" + HttpContext.Current.Request["QUERY_STRING"] + "&DeleteCookie=true");

			HttpContext.Current.Response.Redirect("~/error.htm?Message=" + datosError.Mensaje + "&ReturnURL=" + sReturnURL, true);

			try
			{
				HttpContext.Current.Session.RemoveAll();
			}
			catch
			{}
		}
	}
}
