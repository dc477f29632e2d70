/*
 * Tests how the signed-in user's claims are written at sign-in and read back. An ApplicationUser's
 * identity, generated through a UserManager, must give back email and name identifier through the
 * claims extensions. A claim named after LoginViewModel and holding its JSON must reach
 * ViewBag.LoggedUsr through SessionTokenAttribute and set the thread's culture from the language.
 * Without sign-in, SessionTokenAttribute throws SessionException for Ajax calls only, and the cube
 * download redirects to Account/Login.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Security.Claims;
using System.Security.Principal;
using System.Globalization;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Jalrevik.DG.ActionFilters;
using Jalrevik.DG.Controllers;
using Jalrevik.DG.Exceptions;
using Jalrevik.DG.Extensions;
using Jalrevik.DG.Models;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using Newtonsoft.Json;
using Xunit;

namespace Enterprise.Tests.DG
{
    /// <summary>
    /// 076: the signed-in user's claims as the sign-in writes them (ApplicationUser, the
    /// LoginViewModel claim) and as the site reads them back (ClaimsExtensions, SessionTokenAttribute).
    /// </summary>
    public class SignedInUserTests
    {
        /// <summary>
        /// Builds a HomeController and a Dashboard request context for the given user, with Ajax on
        /// or off.
        /// </summary>
        private static ActionExecutingContext Executing(IPrincipal user, bool ajax, out HomeController controller)
        {
            controller = new HomeController();
            return WebDoubles.Executing(controller, "Dashboard", new WebDoubles.Context(user, ajax));
        }

        [Fact]
        public void ClaimsOfTheSignedInUserAreReadBackByTheirNames()
        {
            var user = new ApplicationUser { Id = "jperez", UserName = "jperez", NameIdentifier = "jperez", Email = "jperez@example.org" };
            ClaimsIdentity identity;
            using (var manager = new UserManager<ApplicationUser>(new UserStore<ApplicationUser>(ApplicationDbContext.Create())))
                identity = user.GenerateUserIdentityAsync(manager).Result;

            Assert.Equal("jperez@example.org", ((IIdentity)identity).GetUserEmail());
            Assert.Equal("jperez", ((IIdentity)identity).GetUserNameIdentifier());
        }

        [Fact]
        public void TheLoginClaimGivesTheLoggedUserAndItsCulture()
        {
            var logged = new LoginViewModel { UsrId = "jperez", SessionToken = "1b4e28ba-2fa1-11d2-883f-0016d3cca427", LanguageId = "Spanish" };
            // The claim type is the full type name of LoginViewModel and its value the JSON of the
            // object.
            var identity = new ClaimsIdentity(new[] { new Claim(typeof(LoginViewModel).ToString(), JsonConvert.SerializeObject(logged)) }, DefaultAuthenticationTypes.ApplicationCookie);
            // The attribute changes the thread's culture, so the previous one is saved and
            // restored in finally to keep it from leaking into other tests on the thread.
            CultureInfo previous = Thread.CurrentThread.CurrentUICulture;
            try
            {
                new SessionTokenAttribute().OnActionExecuting(Executing(new ClaimsPrincipal(identity), false, out HomeController controller));

                LoginViewModel read = controller.ViewBag.LoggedUsr;
                Assert.Equal("jperez", read.UsrId);
                Assert.Equal(logged.SessionToken, read.SessionToken);
                // The language "Spanish" maps to the culture es-ES.
                Assert.Equal("es-ES", Thread.CurrentThread.CurrentUICulture.Name);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = previous;
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void WithoutSignInOnlyAjaxCallsAreRefused(bool ajax)
        {
            var anonymous = new ClaimsPrincipal(new ClaimsIdentity());
            ActionExecutingContext executing = Executing(anonymous, ajax, out HomeController controller);

            if (ajax)
                Assert.Throws<SessionException>(() => new SessionTokenAttribute().OnActionExecuting(executing));
            else
            {
                new SessionTokenAttribute().OnActionExecuting(executing);
                // A plain page request passes through, and no logged user is set.
                Assert.Null(controller.ViewBag.LoggedUsr);
            }
        }

        [Fact]
        public void WithoutSignInTheCubeDownloadGoesToTheLogin()
        {
            var controller = new AnalyzeController();
            // Called only to attach an anonymous request context to the controller before calling
            // the action directly.
            WebDoubles.Executing(controller, "CubeShow", new WebDoubles.Context(new ClaimsPrincipal(new ClaimsIdentity()), false));

            var redirect = (RedirectToRouteResult)controller.CubeShow(1, "x");

            Assert.Equal("Account", redirect.RouteValues["controller"]);
            Assert.Equal("Login", redirect.RouteValues["action"]);
        }
    }
}
