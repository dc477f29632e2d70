/*
 * Fakes for the ASP.NET MVC request pipeline, so that a filter can run without a web server.
 * Context bundles a user, a Request whose only header is the optional AJAX marker, and an
 * in-memory Session. Callers build a Context first and pass it to Executing. Executing binds a
 * controller to that context, setting the controller's ControllerContext, and returns an
 * ActionExecutingContext for the named action.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace Enterprise.Tests.DG
{
    /// <summary>The request an MVC filter of 076 sees: user, AJAX header, session; and the executing action.</summary>
    internal static class WebDoubles
    {
        internal class Request : HttpRequestBase
        {
            private readonly NameValueCollection headers = new NameValueCollection();
            /// <summary>
            /// X-Requested-With set to XMLHttpRequest is what MVC's IsAjaxRequest looks for;
            /// without ajax the collection stays empty.
            /// </summary>
            public Request(bool ajax) { if (ajax) headers["X-Requested-With"] = "XMLHttpRequest"; }
            public override NameValueCollection Headers => headers;
            /// <summary>
            /// IsAjaxRequest also reads through the request indexer, so the indexer answers from
            /// the same headers; any other key gives null.
            /// </summary>
            public override string this[string key] => headers[key];
        }

        internal class Session : HttpSessionStateBase
        {
            private readonly Dictionary<string, object> items = new Dictionary<string, object>();
            public override object this[string name]
            {
                // A missing key reads as null, as real session state does, instead of throwing as
                // the dictionary indexer would.
                get { return items.TryGetValue(name, out object value) ? value : null; }
                set { items[name] = value; }
            }
        }

        internal class Context : HttpContextBase
        {
            private readonly HttpRequestBase request;
            private readonly HttpSessionStateBase session = new Session();
            public Context(IPrincipal user, bool ajax) { User = user; request = new Request(ajax); }
            public override IPrincipal User { get; set; }
            public override HttpRequestBase Request => request;
            public override HttpSessionStateBase Session => session;
        }

        internal static ActionExecutingContext Executing(Controller controller, string action, HttpContextBase context, IDictionary<string, object> parameters = null)
        {
            var controllerContext = new ControllerContext(context, new RouteData(), controller);
            controller.ControllerContext = controllerContext;
            // The parameterless overload is tried first, so an action that also has overloads with
            // arguments still resolves; otherwise GetMethod(action) is used, which throws
            // AmbiguousMatchException when several overloads remain.
            var descriptor = new ReflectedActionDescriptor(controller.GetType().GetMethod(action, Type.EmptyTypes) ?? controller.GetType().GetMethod(action),
                action, new ReflectedControllerDescriptor(controller.GetType()));
            // Parameters default to an empty dictionary, so filters can read ActionParameters
            // without a null check.
            return new ActionExecutingContext(controllerContext, descriptor, parameters ?? new Dictionary<string, object>());
        }
    }
}
