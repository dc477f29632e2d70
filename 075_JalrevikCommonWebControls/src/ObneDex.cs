/*
 * Base ASP.NET page that sets the request culture from the "Lng" query parameter and, on load,
 * sends the user to the site login page when the "GUID" token fails a session manager check
 * against the loopback address. ASP.NET calls InitializeCulture before OnLoad, so the culture is
 * already set when the token is checked.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Jalrevik.Common.WebControls
{
    public class ObneDex : System.Web.UI.Page
    {
        protected override void InitializeCulture()
        {
            // Gets the language selected by the user
            string strCurrentLenguaje = (new JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper(this.Request.QueryString).GetParam("Lng"));
            // A null or blank value becomes "English"; any other unrecognized value also ends up
            // in the default branch, which uses en-us.
            if (strCurrentLenguaje == null) strCurrentLenguaje = "English"; if (strCurrentLenguaje.Trim().Length == 0) strCurrentLenguaje = "English";

            switch (strCurrentLenguaje)
            {
                case "English":
                    this.Culture = "en-us";
                    this.UICulture = "en-us";
                    break;
                case "Spanish":
                    this.Culture = "es-ar";
                    this.UICulture = "es-ar";
                    break;
                default:
                    // English as default
                    this.Culture = "en-us";
                    this.UICulture = "en-us";
                    break;
            }

            base.InitializeCulture();
        }

        protected override void OnLoad(EventArgs e)
        {
            JALREVIK.BPMSuite.Utils.Sessions.SessionManager oSessionManager = new JALREVIK.BPMSuite.Utils.Sessions.SessionManager(
                    Socket.OSSupportsIPv6 ? IPAddress.IPv6Loopback.ToString() : IPAddress.Loopback.ToString());

            JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper qsHelper = new JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper(this.Request.QueryString);
            // A missing GUID becomes an empty string, which is then passed to CheckToken.
            string strSessionID = (Request["GUID"] != null ? Request["GUID"] : String.Empty);

            string strToolId = qsHelper.GetParam("ToolId");
            // The tool id is taken from the helper first, then from the general Request
            // collections, then "DG", so the login URL always carries one.
            if (strToolId == null) strToolId = (Request["ToolId"] != null ? Request["ToolId"] : "DG");
            if (strToolId.Trim().Length == 0) strToolId = (Request["ToolId"] != null ? Request["ToolId"] : "DG");

            // Response.Redirect with no second argument ends the response, so base.OnLoad only
            // runs when the token check passes.
            if (!oSessionManager.CheckToken(strSessionID))
                Response.Redirect(Application["SiteLocation"].ToString() + "Login/?ToolId=" + strToolId);

            base.OnLoad(e);
        }
    }
}
