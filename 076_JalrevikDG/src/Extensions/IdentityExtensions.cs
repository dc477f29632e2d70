/*
 * Stores and reads a user's login data on the current principal. AddUpdateClaim serializes a
 * LoginViewModel to JSON and saves it one of two ways. A non-anonymous Windows identity gets an
 * encrypted forms-authentication cookie that carries the JSON as user data. A claims identity has
 * a single claim replaced, and OWIN is asked to reissue its cookie. GetClaimValue reads a claim
 * back by type. Both write paths use HttpContext.Current and so work only during a request.
 */
using System;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using Microsoft.Owin.Security;
using Jalrevik.DG.Models;
using Newtonsoft.Json;

namespace Jalrevik.DG.Extensions
{
    public static class IdentityExtensions
    {
        public static string GetLogin(this IIdentity identity)
        {
            var name = identity.Name;
            var index = name.IndexOf("\\");
            return index <= -1 ? string.Empty : name.Substring(index + 1, name.Length - index - 1);

        }

        public static void AddUpdateClaim(this IPrincipal currentPrincipal, LoginViewModel value)
        {
            string serializeValue = JsonConvert.SerializeObject(value);

            if (currentPrincipal.Identity is WindowsIdentity && !((WindowsIdentity)currentPrincipal.Identity).IsAnonymous)
            {
                // The ticket is version 1 and is named by UsrId. It expires seven days after the
                // current UTC time, is not persistent and carries the JSON as its user data.
                var authTicket = new FormsAuthenticationTicket(1, value.UsrId, DateTime.UtcNow, DateTime.UtcNow.AddDays(7), false, serializeValue, FormsAuthentication.FormsCookiePath);

                // Encrypt the ticket.
                string encTicket = FormsAuthentication.Encrypt(authTicket);

                // Removing any earlier cookie of the same name first leaves the response with one
                // authentication cookie.
                HttpContext.Current.Response.Cookies.Remove(FormsAuthentication.FormsCookieName);
                var authCookie = new HttpCookie(FormsAuthentication.FormsCookieName, encTicket);
                authCookie.HttpOnly = true;

                HttpContext.Current.Response.Cookies.Add(authCookie);
            }
            else
            {
                // A principal that is neither a non-anonymous WindowsIdentity nor a ClaimsIdentity
                // is left unchanged.
                var identity = currentPrincipal.Identity as ClaimsIdentity;
                if (identity != null)
                {
                    // The old claim is removed first so that only one LoginViewModel claim exists
                    // and FindFirst or GetClaimValue returns the latest value.
                    Claim claim = identity.FindFirst("Jalrevik.DG.Models.LoginViewModel");
                    if (claim != null)
                    {
                        identity.RemoveClaim(claim);
                    }

                    identity.AddClaim(new Claim("Jalrevik.DG.Models.LoginViewModel", serializeValue));

                    // The response grant makes the OWIN cookie middleware sign the updated
                    // identity back in with a persistent cookie.
                    HttpContext.Current.GetOwinContext().Authentication.AuthenticationResponseGrant = new AuthenticationResponseGrant(
                        new ClaimsPrincipal(identity), new AuthenticationProperties { IsPersistent = true });
                }
            }
        }

        public static string GetClaimValue(this IPrincipal currentPrincipal, string key)
        {
            var identity = currentPrincipal.Identity as ClaimsIdentity;
            // Returns null when the principal is not claims-based or has no claim of this type.
            return identity?.Claims.FirstOrDefault(c => c.Type == key)?.Value;
        }
    }
}
