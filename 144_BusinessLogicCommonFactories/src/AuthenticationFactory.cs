/*
 * Authenticates users and manages session tokens. Login and LoginConSeguridadIntegrada both look
 * the user up through the USR_DG_GetOneUsr stored procedure. Both then share OpenSession, which
 * creates a token bound to the remote IP and fills the returned user info with the user's default
 * organization, unit and profile. CheckToken validates a token on later calls and can replace the
 * caller's user id with the token's owner. Logout expires the user's sessions.
 */
using System.Data;
using System.Linq;
using BusinessEntities.Common.User;
using BusinessLogic.Common.Exceptions;
using Dapper;
using JALREVIK.BPMSuite.Utils.Sessions;
using ResourceAccess.Common;

namespace BusinessLogic.Common.Factories
{
    public static class AuthenticationFactory
    {
        public static AuthenticationBL Create(string pszLanguageId)
        {
            return new AuthenticationBL(pszLanguageId);
        }
    }

    /// <summary>
    /// Sessions of the core services: log in (the user's password, as the user manager keeps
    /// it) opens a session token (073 SessionManager), every call checks it, log out expires
    /// the user's sessions.
    /// </summary>
    public class AuthenticationBL : BaseBL
    {
        public AuthenticationBL(string pszLanguageId) : base(pszLanguageId)
        { }

        public AuthenticatedUserInfoBE Login(string pszUsrId, string pszPassword, string pszDomain, string pszRemoteIP)
        {
            using (IDbConnection oConn = BaseDAC.GetConnection())
            {
                var oUsr = oConn.Query("USR_DG_GetOneUsr", new { pUsrId = pszUsrId }, commandType: CommandType.StoredProcedure).FirstOrDefault();
                // Login fails with PermissionDeniedException in three cases: the user is unknown,
                // the user has no stored password, or the stored password passed through
                // ShieldData differs from the given one. The comparison is ordinal and
                // case-sensitive.
                if (oUsr == null || oUsr.UsrPwd == null
                    || JALREVIK.BPMSuite.Common.DorteRen.Engine.ShieldData((string)oUsr.UsrPwd) != pszPassword)
                    throw new PermissionDeniedException(GetString("LoginFailed"));
            }
            // The using block has already closed the lookup connection before the session is
            // opened.
            return OpenSession(pszUsrId, pszRemoteIP);
        }

        /// <summary>
        /// The Windows identity was already authenticated by the host; the user must exist.
        /// </summary>
        public AuthenticatedUserInfoBE LoginConSeguridadIntegrada(string pszUsrId, string pszDomain, string pszRemoteIP)
        {
            using (IDbConnection oConn = BaseDAC.GetConnection())
            {
                if (oConn.Query("USR_DG_GetOneUsr", new { pUsrId = pszUsrId }, commandType: CommandType.StoredProcedure).FirstOrDefault() == null)
                    throw new PermissionDeniedException(GetString("LoginFailed"));
            }
            return OpenSession(pszUsrId, pszRemoteIP);
        }

        public void Logout(string pszUsrId)
        {
            new SessionManager(string.Empty).MakeExpired(pszUsrId);
        }

        /// <summary>
        /// The token must be a live session of this client; pszUsrId becomes the session's user.
        /// </summary>
        public void CheckToken(string pszToken, string pszRemoteIP, ref string pszUsrId)
        {
            SessionManager oSession = new SessionManager(pszRemoteIP);
            if (!oSession.CheckToken(pszToken))
            {
                // Error types 1 and 3 from the session manager become ExpiredSessionException. Any
                // other failed check becomes InvalidSessionException.
                if (oSession.ErrorType == 1 || oSession.ErrorType == 3)
                    throw new ExpiredSessionException(GetString("ExpiredSession"));
                throw new InvalidSessionException(GetString("InvalidSession"));
            }
            string szTokenUsr = oSession.GetTokenUser(pszToken);
            // pszUsrId keeps the caller's value when the token has no user recorded, whether null
            // or empty.
            if (!string.IsNullOrEmpty(szTokenUsr))
                pszUsrId = szTokenUsr;
        }

        public bool CheckOrgUoProfUserExists(string pszUsrId, string pszPrfId, string pszUoId, string pszOrgId)
        {
            return ServiceDAC.USR_PF_OrgUoProfExists(pszUsrId, pszPrfId, pszUoId, pszOrgId);
        }

        private AuthenticatedUserInfoBE OpenSession(string pszUsrId, string pszRemoteIP)
        {
            SessionManager oSession = new SessionManager(pszRemoteIP);
            // If a token cannot be created, login stops with InvalidSessionException, so user info
            // is never returned without a token.
            if (!oSession.CreateNewToken(pszUsrId))
                throw new InvalidSessionException(GetString("InvalidSession"));

            AuthenticatedUserInfoBE oUser = new AuthenticatedUserInfoBE { Token = oSession.Token, LanguageId = LanguageId };
            DataTable dtDefault = ServiceDAC.USR_US_ProfGetDefaultProfile(pszUsrId);
            // Without a default-profile row, the user info holds only the token and language, and
            // the organization, unit and profile fields stay null.
            if (dtDefault.Rows.Count > 0)
            {
                DataRow oRow = dtDefault.Rows[0];
                oUser.OrgId = Column(oRow, "OrgId");
                oUser.OrgDescription = Column(oRow, "OrgDescription");
                oUser.UoId = Column(oRow, "UoId");
                oUser.OrgUoDescription = Column(oRow, "UoDescription");
                oUser.ProfId = Column(oRow, "PrfId");
                oUser.ProfDescription = Column(oRow, "PrfDescription");
            }
            return oUser;
        }

        private static string Column(DataRow poRow, string pszColumn)
        {
            // A missing column and a database null both give null here, unlike AddPropsBL's empty
            // string. Any other value is trimmed.
            return poRow.Table.Columns.Contains(pszColumn) && poRow[pszColumn] != System.DBNull.Value
                ? poRow[pszColumn].ToString().Trim() : null;
        }
    }
}
