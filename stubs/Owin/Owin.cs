// Stand-in for OWIN/Katana (Owin, Microsoft.Owin, Microsoft.Owin.Security, .Security.Cookies,
// .Host.SystemWeb), the sign-in service of the DG site (076): the members it calls. There is no OWIN
// pipeline here: OwinHttpModule (added to the site's modules at application start) runs the site's
// [OwinStartup] class once and reads the sign-in cookie of each request into HttpContext.User; the
// authentication manager writes and removes that cookie (a forms-authentication-encrypted ticket
// holding the identity's claims).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Claims;
using System.Web;
using System.Web.Compilation;
using System.Web.Script.Serialization;
using System.Web.Security;
using Microsoft.Owin;
using Microsoft.Owin.Host.SystemWeb;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.Cookies;

[assembly: PreApplicationStartMethod(typeof(OwinHttpModule), "RegisterModule")]

namespace Owin
{
    public interface IAppBuilder
    {
    }

    public static class CookieAuthenticationExtensions
    {
        public static IAppBuilder UseCookieAuthentication(this IAppBuilder app, CookieAuthenticationOptions options)
        {
            options.CookieName = options.CookieName ?? ".AspNet." + options.AuthenticationType;
            // Katana's version adds cookie middleware to the app's pipeline, but this stub only
            // appends the options to a static list read by sign-in, sign-out and the module, and
            // the app builder is left untouched.
            OwinHttpModule.CookieOptions.Add(options);
            return app;
        }
    }
}

namespace Microsoft.Owin
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class OwinStartupAttribute : Attribute
    {
        public OwinStartupAttribute(Type startupType) : this(startupType, "Configuration") { }
        public OwinStartupAttribute(Type startupType, string methodName) { StartupType = startupType; MethodName = methodName; }
        public Type StartupType { get; }
        public string MethodName { get; }
    }

    public struct PathString
    {
        public PathString(string value) { Value = value; }
        public string Value { get; }
        public override string ToString() => Value;
    }

    public interface IOwinContext
    {
        IAuthenticationManager Authentication { get; }
    }

    public class OwinContext : IOwinContext
    {
        public OwinContext(HttpContextBase context) { Authentication = new AuthenticationManager(context); }
        public IAuthenticationManager Authentication { get; }
    }
}

namespace Microsoft.Owin.Security
{
    public class AuthenticationProperties
    {
        public bool IsPersistent { get; set; }
    }

    public class AuthenticationResponseGrant
    {
        public AuthenticationResponseGrant(ClaimsPrincipal principal, AuthenticationProperties properties)
        {
            Principal = principal;
            Properties = properties;
        }
        public ClaimsPrincipal Principal { get; }
        public AuthenticationProperties Properties { get; }
    }

    public class AuthenticationDescription
    {
        public string AuthenticationType { get; set; }
    }

    public interface IAuthenticationManager
    {
        AuthenticationResponseGrant AuthenticationResponseGrant { get; set; }
        IEnumerable<AuthenticationDescription> GetAuthenticationTypes();
        void SignIn(AuthenticationProperties properties, params ClaimsIdentity[] identities);
        void SignOut(params string[] authenticationTypes);
    }

    /// <summary>Signs in and out with the cookies of the registered cookie authentications.</summary>
    public class AuthenticationManager : IAuthenticationManager
    {
        private readonly HttpContextBase context;
        private AuthenticationResponseGrant grant;

        public AuthenticationManager(HttpContextBase context) { this.context = context; }

        public AuthenticationResponseGrant AuthenticationResponseGrant
        {
            get { return grant; }
            set { grant = value; if (value != null) SignIn(value.Properties, value.Principal.Identities.ToArray()); }
        }

        public IEnumerable<AuthenticationDescription> GetAuthenticationTypes()
        {
            return OwinHttpModule.CookieOptions.Select(o => new AuthenticationDescription { AuthenticationType = o.AuthenticationType });
        }

        public void SignIn(AuthenticationProperties properties, params ClaimsIdentity[] identities)
        {
            foreach (ClaimsIdentity identity in identities)
            {
                CookieAuthenticationOptions options = OwinHttpModule.CookieOptions.FirstOrDefault(o => o.AuthenticationType == identity.AuthenticationType);
                if (options == null)
                    continue;
                DateTime expires = DateTime.UtcNow.Add(options.ExpireTimeSpan);
                string claims = new JavaScriptSerializer().Serialize(identity.Claims.Select(c => new[] { c.Type, c.Value }).ToList());
                var ticket = new FormsAuthenticationTicket(1, identity.AuthenticationType, DateTime.UtcNow, expires, properties != null && properties.IsPersistent, claims, "/");
                var cookie = new HttpCookie(options.CookieName, FormsAuthentication.Encrypt(ticket)) { HttpOnly = true };
                if (ticket.IsPersistent)
                    cookie.Expires = expires;
                context.Response.Cookies.Set(cookie);
                // Katana only writes the cookie on sign-in, with its own data-protected ticket,
                // and sets no user until the next request. This stub writes a forms-authentication
                // ticket and sets HttpContext.User at once.
                context.User = new ClaimsPrincipal(identity);
            }
        }

        public void SignOut(params string[] authenticationTypes)
        {
            // With no types given, this stub removes no cookie, whereas Katana's active cookie
            // middleware treats an empty list as all types.
            foreach (CookieAuthenticationOptions options in OwinHttpModule.CookieOptions.Where(o => authenticationTypes.Contains(o.AuthenticationType)))
                context.Response.Cookies.Set(new HttpCookie(options.CookieName, "") { Expires = DateTime.UtcNow.AddYears(-1) });
        }

        /// <summary>The identity held by a sign-in cookie, or null when it is absent, unreadable or expired.</summary>
        public static ClaimsIdentity ReadCookie(HttpCookie cookie)
        {
            if (string.IsNullOrEmpty(cookie?.Value))
                return null;
            FormsAuthenticationTicket ticket;
            try { ticket = FormsAuthentication.Decrypt(cookie.Value); }
            catch (Exception) { return null; }
            if (ticket == null || ticket.Expired)
                return null;
            var claims = new JavaScriptSerializer().Deserialize<List<string[]>>(ticket.UserData);
            return new ClaimsIdentity(claims.Select(c => new Claim(c[0], c[1])), ticket.Name);
        }
    }
}

namespace Microsoft.Owin.Security.Cookies
{
    public class CookieAuthenticationOptions
    {
        public string AuthenticationType { get; set; } = "Cookies";
        /// <summary>
        /// LoginPath is stored but never read, so unlike Katana nothing here redirects an
        /// unauthorized response to it.
        /// </summary>
        public PathString LoginPath { get; set; }
        public string CookieName { get; set; }
        public TimeSpan ExpireTimeSpan { get; set; } = TimeSpan.FromDays(14);
    }
}

namespace Microsoft.Owin.Host.SystemWeb
{
    /// <summary>Runs the site's OWIN startup once and sets HttpContext.User from the sign-in cookie.</summary>
    public class OwinHttpModule : IHttpModule
    {
        internal static readonly List<CookieAuthenticationOptions> CookieOptions = new List<CookieAuthenticationOptions>();
        private static readonly object startLock = new object();
        private static bool started;

        private class AppBuilder : global::Owin.IAppBuilder
        {
        }

        /// <summary>Adds this module to the site's modules when the application starts (as Katana's host does).</summary>
        public static void RegisterModule() { HttpApplication.RegisterModule(typeof(OwinHttpModule)); }

        public void Init(HttpApplication application)
        {
            lock (startLock)
            {
                if (!started)
                {
                    started = true;
                    // Only [OwinStartup] attributes on referenced assemblies are searched. Katana
                    // also honours the owin:AppStartup app setting and a class named Startup.
                    foreach (Assembly assembly in BuildManager.GetReferencedAssemblies().Cast<Assembly>())
                        foreach (OwinStartupAttribute startup in assembly.GetCustomAttributes(typeof(OwinStartupAttribute), false))
                            startup.StartupType.GetMethod(startup.MethodName).Invoke(Activator.CreateInstance(startup.StartupType), new object[] { new AppBuilder() });
                }
            }
            application.AuthenticateRequest += (sender, e) =>
            {
                HttpContext context = ((HttpApplication)sender).Context;
                foreach (CookieAuthenticationOptions options in CookieOptions)
                {
                    ClaimsIdentity identity = AuthenticationManager.ReadCookie(context.Request.Cookies[options.CookieName]);
                    if (identity != null) { context.User = new ClaimsPrincipal(identity); break; }
                }
            };
        }

        public void Dispose() { }
    }
}

namespace System.Web
{
    public static class HttpContextExtensions
    {
        public static IOwinContext GetOwinContext(this HttpContext context) => new HttpContextWrapper(context).GetOwinContext();
    }

    public static class HttpContextBaseExtensions
    {
        public static IOwinContext GetOwinContext(this HttpContextBase context)
        {
            var owin = context.Items["owin.Context"] as IOwinContext;
            if (owin == null)
                context.Items["owin.Context"] = owin = new OwinContext(context);
            return owin;
        }
    }
}
