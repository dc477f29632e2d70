// Stand-in for ASP.NET Identity 2 (Microsoft.AspNet.Identity.Core, .EntityFramework, .Owin), the
// user accounts of the DG site's sign-in (076): the members it calls. Users are not kept in a
// store here; a user's identity is made from the user object itself (id and name claims).
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNet.Identity;

namespace Microsoft.AspNet.Identity
{
    public static class DefaultAuthenticationTypes
    {
        public const string ApplicationCookie = "ApplicationCookie";
        public const string ExternalCookie = "ExternalCookie";
    }

    public interface IUser
    {
        string Id { get; }
        string UserName { get; set; }
    }

    public interface IUserStore<TUser> : IDisposable where TUser : class, IUser
    {
    }

    public sealed class UserLoginInfo
    {
        public UserLoginInfo(string loginProvider, string providerKey) { LoginProvider = loginProvider; ProviderKey = providerKey; }
        public string LoginProvider { get; set; }
        public string ProviderKey { get; set; }
    }

    public class UserManager<TUser> : IDisposable where TUser : class, IUser
    {
        public UserManager(IUserStore<TUser> store) { Store = store; }

        protected IUserStore<TUser> Store { get; }

        /// <summary>The user's identity: name identifier (id), name and identity provider claims.</summary>
        public virtual Task<ClaimsIdentity> CreateIdentityAsync(TUser user, string authenticationType)
        {
            if (user == null)
                throw new ArgumentNullException(nameof(user));
            var identity = new ClaimsIdentity(authenticationType, ClaimTypes.Name, ClaimTypes.Role);
            identity.AddClaim(new Claim(ClaimTypes.NameIdentifier, user.Id));
            identity.AddClaim(new Claim(ClaimTypes.Name, user.UserName ?? user.Id));
            identity.AddClaim(new Claim("http://schemas.microsoft.com/accesscontrolservice/2010/07/claims/identityprovider", "ASP.NET Identity"));
            return Task.FromResult(identity);
        }

        public void Dispose() { Store?.Dispose(); }
    }
}

namespace Microsoft.AspNet.Identity.EntityFramework
{
    public class IdentityUser : IUser
    {
        public IdentityUser() { Id = Guid.NewGuid().ToString(); }
        public IdentityUser(string userName) : this() { UserName = userName; }
        public virtual string Id { get; set; }
        public virtual string UserName { get; set; }
        public virtual string Email { get; set; }
    }

    public class IdentityDbContext<TUser> : DbContext where TUser : IdentityUser
    {
        public IdentityDbContext(string nameOrConnectionString, bool throwIfV1Schema) : base(nameOrConnectionString)
        {
        }
    }

    public class UserStore<TUser> : IUserStore<TUser> where TUser : IdentityUser
    {
        public UserStore(DbContext context) { Context = context; }
        public DbContext Context { get; }
        public void Dispose() { Context?.Dispose(); }
    }
}

namespace Microsoft.AspNet.Identity.Owin
{
    // The namespace the site's files import (ErrorController, ExternalLinkController,
    // IdentityModels); none of its members is called.
    public static class OwinContextExtensions
    {
    }
}
