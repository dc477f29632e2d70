/*
 * Reads the caller's SessionToken and DefaultLanguage claims into out values, setting either one
 * to null when its claim is absent, so callers must handle null.
 */
using System.Security.Claims;
using System.Web.Http;

namespace JalrevikForms.WebApplication.BackEnd.API.Controllers
{
    /// <summary>The engine's session data the forms' controllers take from the caller's claims.</summary>
    public class JalrevikController : ApiController
    {
        public static void ExtractDataFromClaims(ClaimsPrincipal poIdentity, out string pszSessionToken, out string pszDefaultLanguage)
        {
            // FindFirst returns the first match, so a repeated claim type yields only its first
            // value.
            Claim oSessionToken = poIdentity.FindFirst("SessionToken");
            Claim oDefaultLanguage = poIdentity.FindFirst("DefaultLanguage");
            pszSessionToken = oSessionToken == null ? null : oSessionToken.Value;
            pszDefaultLanguage = oDefaultLanguage == null ? null : oDefaultLanguage.Value;
        }
    }
}
