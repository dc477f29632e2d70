/*
 * Manages login session tokens stored in a database, each scoped to a user and a remote host.
 * Every database call is a stored procedure run through DataHelper. CreateNewToken first tries to
 * reuse the user's latest session by validating it with CheckToken, and otherwise issues a fresh
 * GUID. CheckToken and GetTokenUser look a token up and store its session id, and UpdateDueDate
 * needs that id. Results come back as booleans or strings, while ErrorType and LastError hold the
 * reason for the last failure.
 */
using System;
using System.Web;

namespace JALREVIK.BPMSuite.Utils.Sessions
{
    using System.Data;

    using Elrevio.LorneZa.Helpers.Data;

    public class SessionManager
    {

        #region Variables Internas

        /// <summary>
        /// Session id from the last successful lookup or creation; zero until then, which
        /// UpdateDueDate rejects.
        /// </summary>
        private int m_iSessionId;
        /// <summary>
        /// Error codes set in this class: 0 ok, 1 stored as expired, 2 invalid, 3 past its due
        /// minute, 4 UpdateDueDate misuse, 5 token creation failed, -1 exception.
        /// </summary>
        private int m_iErrorType;
        /// <summary>
        /// Every lookup and insert is filtered by this host, so one token is only valid from the
        /// host it was created for.
        /// </summary>
        private string m_szRemoteHost;
        private string m_szLastError;
        private string m_szToken;

        #endregion Variables Internas

        #region Propiedades

        public int ErrorType { get { return this.m_iErrorType; } }

        public string LastError { get { return this.m_szLastError; } }

        public string Token { get { return this.m_szToken; } }

        #endregion Propiedades

        #region Constructores

        /// <summary>
        /// Reads the client host from the current HTTP request, so this constructor needs a live
        /// HttpContext.
        /// </summary>
        public SessionManager()
        {
            this.m_szRemoteHost = HttpContext.Current.Request.ServerVariables["REMOTE_HOST"];
        }

        /// <summary>
        /// Takes the host directly, so no HTTP context is required.
        /// </summary>
        public SessionManager(string pszRemoteHost)
        {
            this.m_szRemoteHost = pszRemoteHost;
        }

        #endregion Constructores

        #region Métodos Públicos

        public bool CheckToken(string pszGuid)
        {
            int iSessionId = 0;
            // Default status 2 is only used if no row is read; each branch that reads a row
            // overwrites it.
            int iStatus = 2;
            DateTime dueDate = DateTime.Now;
            try
            {
                using (IDataReader myReader = DataHelper.SPExecuteDataReader("USR_SSN_GetLastNewOne", new object[]{ pszGuid, this.m_szRemoteHost }))
                {
                    if (myReader.Read())
                    {
                        iSessionId = Convert.ToInt32(myReader["SessionId"]);
                        dueDate = (DateTime)myReader["DueDate"];
                        this.m_szToken = myReader["GUID"].ToString();
                        iStatus = Convert.ToInt32(myReader["Status"]);
                        // For a status outside 0 to 2, no case matches and the result depends on
                        // the error type left by an earlier call.
                        switch (iStatus)
                        {
                            case 0:
                                this.m_szLastError = "";
                                DateTime now = DateTime.Now;

                                // 10,000,000 ticks is one second, so this drops the sub-second
                                // part; the next line drops the seconds, e.g. 10:15:42.3 becomes
                                // 10:15:00.
                                now = now.AddTicks(0 - (now.Ticks - (now.Ticks / 10000000L * 10000000L)));
                                now = now.AddTicks(0 - (now.Ticks - (now.Ticks / 600000000L * 600000000L)));
                                dueDate = dueDate.AddTicks(0 - (dueDate.Ticks - (dueDate.Ticks / 10000000L * 10000000L)));
                                dueDate = dueDate.AddTicks(0 - (dueDate.Ticks - (dueDate.Ticks / 600000000L * 600000000L)));

                                // Both times are truncated to the minute, so a session due at
                                // 10:15 is still valid at 10:15:59.
                                if (now > dueDate)
                                {
                                    this.m_szLastError = "Sesión Caducada";
                                    this.m_iErrorType = 3;

                                    // The id is kept even though the call fails, so UpdateDueDate
                                    // afterwards is turned away by the error-type-3 check and not
                                    // the missing-id check.
                                    this.m_iSessionId = iSessionId;

                                    DataHelper.SPExecuteNonQuery("USR_SSN_SetStatus", new object[] { iSessionId, 1 });
                                }
                                else
                                {
                                    // Skips the write when the due date is already exactly one
                                    // hour ahead at minute precision. At 10:15 a due date of 11:15
                                    // is left alone, but 11:00 is moved to 11:15.
                                    if (now != dueDate.AddHours(-1))
                                        DataHelper.SPExecuteNonQuery("USR_SSN_UpdateDueDate", new object[] { iSessionId, now.AddHours(1) });

                                    this.m_iErrorType = 0;
                                }
                                break;
                            case 1:
                                this.m_szLastError = "Sesión Caducada";
                                this.m_iErrorType = 1;
                                break;
                            case 2:
                                this.m_szLastError = "Sesión Inválida";
                                this.m_iErrorType = 2;
                                break;
                        }
                        // Only expired and invalid sessions fail here; a valid status-0 session
                        // falls through to store its id.
                        if (this.m_iErrorType > 0) return false;
                    }
                    else
                    {
                        this.m_szLastError = "No se encontraron registros válidos.";
                        return false;
                    }
                }
                this.m_iSessionId = iSessionId;
                return true;
            }
            catch (Exception ex)
            {
                this.m_szLastError = "Se produjo un error en tiempo de ejecución: " + ex.Message;
                this.m_iErrorType = -1;
                return false;
            }
        }

        /// <summary>
        /// Works only after a lookup has set the session id; the argument is not used for the
        /// update.
        /// </summary>
        public bool UpdateDueDate(string pszGuid)
        {
            try
            {
                if (this.m_iSessionId == 0)
                {
                    this.m_iErrorType = 4;
                    this.m_szLastError = "No puede utilizar este método sin utilizar CheckToken antes.";
                    return false;
                }
                if (this.m_iErrorType == 3)
                {
                    this.m_iErrorType = 4;
                    this.m_szLastError = "No se puede actualizar la fecha de vencimiento de una sesión caducada.";
                    return false;
                }
                // New due date is one hour from now, truncated to the minute in the same way as in
                // CheckToken.
                DateTime dueDate = DateTime.Now.AddHours(1);

                dueDate = dueDate.AddTicks(0 - (dueDate.Ticks - (dueDate.Ticks / 10000000L * 10000000L)));
                dueDate = dueDate.AddTicks(0 - (dueDate.Ticks - (dueDate.Ticks / 600000000L * 600000000L)));

                DataHelper.SPExecuteNonQuery("USR_SSN_UpdateDueDate", new object[] { this.m_iSessionId, dueDate });
                return true;
            }
            catch (Exception ex)
            {
                this.m_szLastError = "Se produjo un error en tiempo de ejecución: " + ex.Message;
                this.m_iErrorType = -1;
                return false;
            }
        }

        public bool CreateNewToken(string pszUsrId)
        {
            // The shorter overloads default to a due date one hour after creation and status 0.
            return this.CreateNewToken(pszUsrId, DateTime.Now, DateTime.Now.AddHours(1), 0);
        }

        public bool CreateNewToken(string pszUsrId, DateTime poCreateDate)
        {
            return this.CreateNewToken(pszUsrId, poCreateDate, poCreateDate.AddHours(1), 0);
        }

        public bool CreateNewToken(string pszUsrId, DateTime poCreateDate, DateTime poDueDate)
        {
            return this.CreateNewToken(pszUsrId, poCreateDate, poDueDate, 0);
        }

        public bool CreateNewToken(string pszUsrId, DateTime poCreateDate, DateTime poDueDate, int piStatus)
        {
            int iSessionId = 0;
            try
            {
                string _szNewToken = string.Empty;
                // Only the first row is used, because of the break, as the candidate session to
                // reuse.
                using (IDataReader myReader = DataHelper.SPExecuteDataReader("USR_SSN_GetLastNewOneConnectedByUser", new object[] { pszUsrId, this.m_szRemoteHost }))
                {
                    while (myReader.Read())
                    {
                        _szNewToken = myReader["GUID"].ToString();
                        iSessionId = Convert.ToInt32(myReader["SessionId"]);
                        break;
                    }
                    if (!myReader.IsClosed)
                        myReader.Close();
                }
                // If no row was found, CheckToken still runs with the empty token. When it
                // succeeds, it has already stored the session id and token, and no new row is
                // written.
                if (!this.CheckToken(_szNewToken))
                {
                    _szNewToken = Guid.NewGuid().ToString();

                    // The stored procedure's return value is used as a count of matching tokens,
                    // and new GUIDs are drawn until it reports none.
                    while (DataHelper.SPExecuteNonQuery("USR_SSN_ExistCount", new object[] { pszUsrId, _szNewToken, this.m_szRemoteHost}) > 0)
                        _szNewToken = Guid.NewGuid().ToString();

                    // All earlier sessions of the user are expired before the insert, leaving the
                    // new row as the only live one.
                    DataHelper.SPExecuteNonQuery("USR_SSN_MakeAllExpired", new object[] { pszUsrId });

                    using (IDataReader myReader = DataHelper.SPExecuteDataReader("USR_SSN_AddOne", new object[] { pszUsrId, _szNewToken, this.m_szRemoteHost, poCreateDate, poDueDate, piStatus }))
                    {
                        // Reads the new row's identity; if no row comes back, the id from the
                        // earlier lookup is kept.
                        while (myReader.Read())
                            iSessionId = Convert.ToInt32(myReader["Identity"]);
                    }
                }
                // A missing id, from either the reuse path or the insert, counts as failure (error
                // 5).
                if (iSessionId <= 0)
                {
                    this.m_szLastError = "No se pudo generar el Token en este momento. Intentelo nuevamente más tarde.";
                    this.m_iErrorType = 5;
                    return false;
                }
                // Clears the error values that the inner CheckToken call may have set.
                this.m_iSessionId = iSessionId;
                this.m_iErrorType = 0;
                this.m_szLastError = "";
                this.m_szToken = _szNewToken;
                return true;
            }
            catch (Exception ex)
            {
                this.m_szLastError = "Se produjo un error en tiempo de ejecución: " + ex.Message;
                this.m_iErrorType = -1;
                return false;
            }
        }

        public string GetTokenUser(string pszGuid)
        {
            int iSessionId = 0;
            string szUser = string.Empty;
            try
            {
                // Unlike CheckToken, this neither checks status nor extends the expiry. It reports
                // the owner and marks a session past its due minute with error type 3.
                using (IDataReader myReader = DataHelper.SPExecuteDataReader("USR_SSN_GetLastNewOneConnected", new object[] { pszGuid, this.m_szRemoteHost }))
                {
                    if (myReader.Read())
                    {
                        iSessionId = Convert.ToInt32(myReader["SessionId"]);
                        DateTime dueDate = (DateTime)myReader["DueDate"];
                        this.m_szToken = myReader["GUID"].ToString();
                        szUser = myReader["UsrId"].ToString();
                        DateTime now = DateTime.Now;
                        // Taking the remainder modulo one minute of ticks truncates to the minute
                        // in one step. This gives the same result as the two-step form in
                        // CheckToken.
                        now = now.AddTicks(0 - (now.Ticks % 600000000L));
                        dueDate = dueDate.AddTicks(0 - (dueDate.Ticks % 600000000L));
                        this.m_iErrorType = now > dueDate ? 3 : 0;
                    }
                    else
                    {
                        // The error type is not changed here, so it keeps its value from an
                        // earlier call.
                        this.m_szLastError = "No se encontraron registros válidos.";
                        return string.Empty;
                    }
                }

                // Stored even for a session past its due minute, so callers must check ErrorType
                // as well as the returned user.
                this.m_iSessionId = iSessionId;
                return szUser;

            }
            catch (Exception ex)
            {
                this.m_szLastError = "Se produjo un error en tiempo de ejecución: " + ex.Message;
                this.m_iErrorType = -1;
                return string.Empty;
            }
        }

        public bool MakeExpired(string pszUsrId)
        {
            // True only when the stored procedure reports at least one affected row. Exceptions
            // are not caught here, unlike the other methods.
            return DataHelper.SPExecuteNonQuery("USR_SSN_MakeAllExpired", new object[] { pszUsrId }) > 0;
        }
        #endregion Métodos Públicos
    }
}
