/*
 * Reads single claim values from the current user's identity. Each public IIdentity overload casts
 * to ClaimsIdentity and returns "" for an identity that is not claims-based; otherwise the private
 * overload returns the first claim of a fixed type, or null when there is none.
 */
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using Jalrevik.DG.Helpers;

namespace Jalrevik.DG.Extensions
{
    public static class ClaimsExtensions
    {
        private static string GetUserEmail(this ClaimsIdentity identity)
        {
            //Get email from identity
            return identity.Claims?.FirstOrDefault(c => c.Type == "Jalrevik.DG.Models.LoginViewModel.Email")?.Value;
        }

        public static string GetUserEmail(this IIdentity identity)
        {
            //Get the email of the current user
            var claimsIdentity = identity as ClaimsIdentity;

            // Callers see "" for a non-claims identity but null for a claims identity that lacks
            // the claim.
            return claimsIdentity == null ? "" : GetUserEmail(claimsIdentity);
        }

        private static string GetUserNameIdentifier(this ClaimsIdentity identity)
        {
            //Get username from the identity
            return identity.Claims?.FirstOrDefault(c => c.Type == "Jalrevik.DG.Models.LoginViewModel.NameIdentifier")?.Value;
        }

        public static string GetUserNameIdentifier(this IIdentity identity)
        {
            //Geneate the username of the current user
            var claimsIdentity = identity as ClaimsIdentity;

            return claimsIdentity == null ? "" : GetUserNameIdentifier(claimsIdentity);
        }
    }
}
