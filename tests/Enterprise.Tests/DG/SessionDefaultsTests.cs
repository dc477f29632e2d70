/*
 * Tests BaseController's action filter and the error page. Without the organizations, units and
 * profiles in the session, a page is redirected to the Dashboard action; the Dashboard itself and
 * a request that posts OrgUoProfs are not, and the posted value is stored in the session. A second
 * test binds ErrorController.Index's redirect values into GenericError.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Security.Claims;
using System.Web.Mvc;
using System.Web.Routing;
using Jalrevik.DG;
using Jalrevik.DG.Controllers;
using Jalrevik.DG.Extensions;
using Jalrevik.DG.Models;
using Xunit;

namespace Enterprise.Tests.DG
{
    /// <summary>
    /// 076 BaseController: a page asked for without the user's organizations, units and profiles
    /// in the session goes to the "Default" route (the home dashboard, which loads them); the
    /// default page itself and a request that posts them stay. The error page binds what
    /// ErrorController.Index redirects with.
    /// </summary>
    public class SessionDefaultsTests
    {
        /// <summary>
        /// RouteTable.Routes is shared by the whole process, so the routes are registered only
        /// once, under a lock, whatever test class gets there first.
        /// </summary>
        static SessionDefaultsTests()
        {
            lock (RouteTable.Routes)
                if (RouteTable.Routes["Default"] == null)
                    RouteConfig.RegisterRoutes(RouteTable.Routes);
        }

        [Theory]
        [InlineData(typeof(DocumentationController), "Index", null, true)]
        [InlineData(typeof(HomeController), "Dashboard", null, false)]
        [InlineData(typeof(DocumentationController), "Index", "{\"Organizations\":[]}", false)]
        public void PagesWithoutOrganizationsInTheSessionGoToTheDefaultRoute(System.Type controllerType, string action, string postedOrgUoProfs, bool redirected)
        {
            // Each case makes its controller by type so one theory covers several controllers.
            var controller = (Controller)System.Activator.CreateInstance(controllerType);
            var context = new WebDoubles.Context(new ClaimsPrincipal(new ClaimsIdentity()), false);
            var parameters = new Dictionary<string, object>();
            if (postedOrgUoProfs != null)
                parameters["OrgUoProfs"] = postedOrgUoProfs;
            ActionExecutingContext executing = WebDoubles.Executing(controller, action, context, parameters);

            ((IActionFilter)controller).OnActionExecuting(executing);

            var redirect = executing.Result as RedirectToRouteResult;
            Assert.Equal(redirected, redirect != null);
            if (redirected)
                Assert.Equal("Dashboard", redirect.RouteValues["action"]);
            // The session holds an OrgUoProfViewModel exactly when OrgUoProfs was posted.
            Assert.Equal(postedOrgUoProfs != null, context.Session.GetItem<OrgUoProfViewModel>() != null);
        }

        /// <summary>
        /// Makes the invoker's protected GetParameterValues callable, so the action's parameters
        /// are bound the way MVC binds them.
        /// </summary>
        private class Invoker : ControllerActionInvoker
        {
            public IDictionary<string, object> Parameters(ActionExecutingContext executing) { return GetParameterValues(executing, executing.ActionDescriptor); }
        }

        [Fact]
        public void TheGenericErrorPageBindsTheValuesThatTheErrorIndexRedirectsWith()
        {
            var controller = new ErrorController();
            var redirect = (RedirectToRouteResult)controller.Index();
            // Called for its effect of attaching the request context to the controller; the
            // returned context is then used to run the action.
            ActionExecutingContext executing = WebDoubles.Executing(controller, "GenericError", new WebDoubles.Context(new ClaimsPrincipal(new ClaimsIdentity()), false));
            // The value provider is fed the redirect's route values, so GenericError binds what
            // Index sent.
            controller.ValueProvider = new DictionaryValueProvider<object>(redirect.RouteValues, CultureInfo.InvariantCulture);

            var result = (ViewResult)executing.ActionDescriptor.Execute(executing, new Invoker().Parameters(executing));

            Assert.Equal("ErrorController", ((HandleErrorInfo)result.Model).ControllerName);
            Assert.Equal("Index", ((HandleErrorInfo)result.Model).ActionName);
        }
    }
}
