/*
 * Checks a request's login state by passing its GUID query parameter to SessionManager.CheckToken;
 * the Page overload reads that page's request query string.
 */
using System;
using System.Collections.Specialized;
using System.Web.UI;
using JALREVIK.BPMSuite.Utils.Sessions;

namespace JALREVIK.BPMSuite.Utils.DigitalGate
{
    [Obsolete("Utilice el espacio de nombres 'Jalrevik.Utils.Sessions' para utilizar validaciones de seguridad en DigitalGate.", false)]
    public static class Security
    {
        [Obsolete("Utilice el espacio de nombres 'Jalrevik.Utils.Sessions' para validar el estado de sesión.", false)]
        public static bool ValidateLogin(System.Web.UI.Page sender)
        {
            return ValidateLogin(sender.Request.QueryString);
        }

        [Obsolete("Utilice el espacio de nombres 'Jalrevik.Utils.Sessions' para validar el estado de sesión.", false)]
        public static bool ValidateLogin(System.Collections.Specialized.NameValueCollection pszQueryString)
        {
            try
            {
                // A manager local to this call, so concurrent calls do not share it.
                SessionManager oMngr = new SessionManager();

                // A missing GUID key passes null to CheckToken.
                return oMngr.CheckToken(pszQueryString["GUID"]);
            }
            catch (Exception ex)
            {
                // Rethrows as a plain Exception whose message is the original message followed by
                // its stack trace, so the original type and inner exception are not kept.
                throw new Exception(ex.Message + ex.StackTrace);
            }
        }
    }
}
