/*
 * Checks the life of a session token through SessionManager. One instance creates a token for a
 * new user, and fresh instances then check it, resolve its owner or extend it, so only the token
 * string and the stored session link the steps. Every instance is built for the same host. An
 * expired session is made by giving CreateNewToken a start and a due time that are both already
 * past.
 */
using System;
using JALREVIK.BPMSuite.Utils.Sessions;
using Xunit;

namespace Enterprise.Tests.Sessions
{
    /// <summary>
    /// 073's session tokens as the login pages and portals use them, through DataHelper (default
    /// service Jalrevik, connection string from the registry that setup.sh writes) and the SQL Server
    /// stand-in to the USR_SSN_* procedures of db/Jalrevik/073_sessions.sql.
    /// </summary>
    public class SessionManagerTests
    {
        /// <summary>
        /// The reuse test needs both logins to come from this same address.
        /// </summary>
        private const string Host = "127.0.0.1";

        private static string NewUser()
        {
            // The prefix plus the first 12 hex digits of a new GUID gives a new user on each call,
            // so no earlier session of that user can be found.
            return "ssn" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        [Fact]
        public void A_new_token_passes_CheckToken_and_an_expired_one_is_refused_then_marked_expired()
        {
            var login = new SessionManager(Host);
            Assert.True(login.CreateNewToken(NewUser()), login.LastError);
            Assert.False(string.IsNullOrEmpty(login.Token));

            // A separate instance, so the check cannot lean on state kept by the login instance; a
            // passing check loads the token into Token.
            var page = new SessionManager(Host);
            Assert.True(page.CheckToken(login.Token), page.LastError);
            Assert.Equal(0, page.ErrorType);
            Assert.Equal(login.Token, page.Token);

            var oldLogin = new SessionManager(Host);
            // Started three hours ago and due two hours ago, so the session exists but is already
            // overdue.
            Assert.True(oldLogin.CreateNewToken(NewUser(), DateTime.Now.AddHours(-3), DateTime.Now.AddHours(-2)), oldLogin.LastError);

            var expiredCheck = new SessionManager(Host);
            Assert.False(expiredCheck.CheckToken(oldLogin.Token));
            // The first refusal of an overdue token reports ErrorType 3.
            Assert.Equal(3, expiredCheck.ErrorType);

            // The first refusal stored status 1, so the next check takes the expired-status branch.
            var nextCheck = new SessionManager(Host);
            Assert.False(nextCheck.CheckToken(oldLogin.Token));
            Assert.Equal(1, nextCheck.ErrorType);
        }

        [Fact]
        public void A_second_login_of_the_user_from_the_host_reuses_the_live_token_and_an_unknown_token_is_refused()
        {
            string user = NewUser();
            var first = new SessionManager(Host);
            Assert.True(first.CreateNewToken(user), first.LastError);
            var second = new SessionManager(Host);
            Assert.True(second.CreateNewToken(user), second.LastError);
            // The second login finds the first, still live session of the same user and host and
            // returns its token instead of making another.
            Assert.Equal(first.Token, second.Token);

            var check = new SessionManager(Host);
            // A fresh GUID matches no stored token, so the check fails with the no-records
            // message.
            Assert.False(check.CheckToken(Guid.NewGuid().ToString()));
            Assert.Equal("No se encontraron registros válidos.", check.LastError);
        }

        // GetTokenUser names a token's owner; UpdateDueDate then extends a live session, not an expired one.
        [Fact]
        public void After_GetTokenUser_UpdateDueDate_extends_a_live_session_and_refuses_an_expired_one()
        {
            string user = NewUser();
            var login = new SessionManager(Host);
            Assert.True(login.CreateNewToken(user), login.LastError);
            var page = new SessionManager(Host);
            // GetTokenUser names the owner of a live token and also of an expired one; only
            // UpdateDueDate tells the two apart.
            Assert.Equal(user, page.GetTokenUser(login.Token));
            Assert.True(page.UpdateDueDate(login.Token), page.LastError);

            string oldUser = NewUser();
            var oldLogin = new SessionManager(Host);
            Assert.True(oldLogin.CreateNewToken(oldUser, DateTime.Now.AddHours(-3), DateTime.Now.AddHours(-2)), oldLogin.LastError);
            var oldPage = new SessionManager(Host);
            Assert.Equal(oldUser, oldPage.GetTokenUser(oldLogin.Token));
            Assert.False(oldPage.UpdateDueDate(oldLogin.Token));
            // ErrorType 4 marks the refused extension, and the check after it confirms the failed
            // update left the session unusable.
            Assert.Equal(4, oldPage.ErrorType);
            Assert.False(new SessionManager(Host).CheckToken(oldLogin.Token));
        }
    }
}
