/*
 * Signs users in against the GeneralDomain service and signs them out of every authentication
 * type. The POST Login first calls IGDService.Login for a session token and the default language.
 * It then calls UsrGetOneUser with that token for the name, e-mail and picture, serializes both
 * results into one LoginViewModel claim and signs in a non-persistent OWIN identity. An exception
 * anywhere in that path comes back to the same view as a model error. LogOff clears the OWIN and
 * forms sign-ins and the session, then returns to Login.
 */
using System;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Jalrevik.DG.GDService;
using Jalrevik.DG.Helpers;
using Jalrevik.DG.Models;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using Microsoft.Owin.Security;
using Newtonsoft.Json;

namespace Jalrevik.DG.Controllers
{
    /// <summary>
    /// Sign-in with the suite's user and password (IGDService.Login): the session token and the
    /// user's data go into the sign-in cookie as claims, where SessionTokenAttribute reads them.
    /// Every missing or expired session is sent to Login.
    /// </summary>
    public class AccountController : Controller
    {
        public ActionResult Login(string returnUrl)
        {
            ViewBag.ReturnUrl = returnUrl;
            return View();
        }

        [HttpPost]
        public async Task<ActionResult> Login(string UsrId, string Password, string returnUrl)
        {
            ViewBag.ReturnUrl = returnUrl;
            // The password is tested with IsNullOrEmpty, not IsNullOrWhiteSpace, so a password
            // made only of spaces still goes to the service.
            if (string.IsNullOrWhiteSpace(UsrId) || string.IsNullOrEmpty(Password))
            {
                ModelState.AddModelError("", "Ingrese usuario y contraseña.");
                return View();
            }
            try
            {
                // LanguageId comes from the first Accept-Language entry; with no header the ?.
                // gives null, and GetJalrevikCulture returns null for it.
                LoginRequest oReq = new LoginRequest
                {
                    UsrId = UsrId,
                    UsrPwd = Password,
                    LanguageId = CultureHelper.GetJalrevikCulture(Request.UserLanguages?.FirstOrDefault())
                };
                LoginResponse oRes = null;
                // Use runs the lambda on a channel of the endpoint configuration named here; the
                // reply leaves the lambda through the captured oRes.
                new ClientProxyHelper<IGDService>().Use(serviceProxy => { oRes = serviceProxy.Login(oReq); }, HttpContext, "WSHttpBinding_IGDService");
                // This call needs the token and the language returned by Login, so the two calls
                // must run in this order.
                UsrGetOneUserRequest oReqU = new UsrGetOneUserRequest(oRes.SessionToken, UsrId, oRes.User.DefaultLanguage.LanguageId);
                UsrGetOneUserResponse oUserRes = null;
                new ClientProxyHelper<IGDService>().Use(serviceProxy => { oUserRes = serviceProxy.UsrGetOneUser(oReqU); }, HttpContext, "WSHttpBinding_IGDService");

                LoginViewModel loggedUsr = new LoginViewModel
                {
                    UsrId = UsrId,
                    SessionToken = oRes.SessionToken,
                    Email = oUserRes.User.UsrEMail,
                    FirstName = oUserRes.User.UsrFirstName,
                    LastName = oUserRes.User.UsrLastName,
                    LanguageId = oRes.User.DefaultLanguage.LanguageId,
                    HasPicture = oUserRes.User.UsrPicture != null && oUserRes.User.UsrPicture.Length > 0
                };
                // The ApplicationUser is built in memory from the login name;
                // GenerateUserIdentityAsync only turns it into the claims identity for the cookie.
                ApplicationUser oUser = new ApplicationUser { Id = UsrId, UserName = UsrId, NameIdentifier = UsrId, Email = loggedUsr.Email };
                ClaimsIdentity oIdentity;
                using (var manager = new UserManager<ApplicationUser>(new UserStore<ApplicationUser>(ApplicationDbContext.Create())))
                {
                    oIdentity = await oUser.GenerateUserIdentityAsync(manager);
                }
                // The claim type is the full type name of LoginViewModel and its value is the JSON
                // of loggedUsr, so any reader must look the claim up by that same type string.
                oIdentity.AddClaim(new Claim(typeof(LoginViewModel).ToString(), JsonConvert.SerializeObject(loggedUsr)));
                HttpContext.GetOwinContext().Authentication.SignIn(new AuthenticationProperties { IsPersistent = false }, oIdentity);

                // Values cached for this user in an earlier session are dropped.
                MemoryCacher.Remove(UsrId);
                // IsLocalUrl rejects absolute URLs to other hosts, so only paths inside the site
                // are followed; anything else goes to Dashboard.
                if (Url.IsLocalUrl(returnUrl))
                    return Redirect(returnUrl);
                return RedirectToAction("Dashboard", "Home");
            }
            catch (Exception ex)
            {
                // Any exception from either service call or the sign-in shows its message above
                // the login form.
                ModelState.AddModelError("", ex.Message);
                return View();
            }
        }

        [HttpPost]
        public ActionResult LogOff()
        {
            var authenticationManager = HttpContext.GetOwinContext().Authentication;
            // Every registered authentication type is signed out, not only the application cookie.
            authenticationManager.SignOut(authenticationManager.GetAuthenticationTypes().Select(o => o.AuthenticationType).ToArray());
            FormsAuthentication.SignOut();
            // Abandoning the session drops its items, such as the organizations, units and
            // profiles that Dashboard loaded.
            Session.Abandon();
            return RedirectToAction("Login");
        }
    }
}
