using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin.Security;

namespace Jalrevik.DG.Models
{
    // Puede agregar datos del perfil del usuario mediante la incorporación de más propiedades a su clase ApplicationUser; para más información, visite http://go.microsoft.com/fwlink/?LinkID=317594.

    public class CustomIdentityUser : IdentityUser
    {
        public string NameIdentifier { get; set; }
    }
    public class ApplicationUser : CustomIdentityUser
    {
        /// <summary>
        /// The claim type names are built from the LoginViewModel type name, so code reading
        /// these claims must build the same names.
        /// </summary>
        public async Task<ClaimsIdentity> GenerateUserIdentityAsync(UserManager<ApplicationUser> manager)
        {
            // Tenga en cuenta que el authenticationType debe coincidir con el definido en CookieAuthenticationOptions.AuthenticationType
            var userIdentity = await manager.CreateIdentityAsync(this, DefaultAuthenticationTypes.ApplicationCookie);
               
            // Custom claims are added after the base identity so they travel in the application
            // cookie.
            userIdentity.AddClaim(new System.Security.Claims.Claim(typeof(LoginViewModel).ToString() +
                                                                  "." + "NameIdentifier", this.NameIdentifier));
            userIdentity.AddClaim(new System.Security.Claims.Claim(typeof(LoginViewModel).ToString() +
                                                                   "." + "Email", this.Email));
           

            return userIdentity;
        }
    }

    public class ApplicationDbContext : IdentityDbContext<ApplicationUser>
    {
        /// <summary>
        /// Uses the "DefaultConnection" connection string; throwIfV1Schema false skips the check
        /// for an old Identity schema.
        /// </summary>
        public ApplicationDbContext()
            : base("DefaultConnection", throwIfV1Schema: false)
        {
        }

        /// <summary>
        /// Factory so OWIN can create one context per request.
        /// </summary>
        public static ApplicationDbContext Create()
        {
            return new ApplicationDbContext();
        }

    }
}
