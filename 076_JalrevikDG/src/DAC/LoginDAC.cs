/*
 * Looks up login data in SQL Server through Dapper and reads the caller's remote IP address from a
 * WCF call. Both queries open their own SqlConnection from the "ConnectionStringKey" connection
 * string, pass the user id as a parameter, and keep only the first matching row, so calls share no
 * state. ValidateUserName returns the whole user definition row or null, and GetTokenSession
 * reduces an open session row to its GUID or an empty string. Database errors reach the caller,
 * while a failed IP lookup is logged and replaced by the loopback address.
 */
using Dapper;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using JALREVIK.BPMSuite.Utils.LogManager;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Exception = System.Exception;

namespace Jalrevik.DG.DAC
{
    public  class LoginDAC
    {
        /// <summary>
        /// Dapper fills these properties by matching column names, so they must keep the names of
        /// the selected UsrSessions columns.
        /// </summary>
        public class UsrSessionsDTO
        {
            public string UsrId { get; set; }
            public string GUID { get; set; }
            public int Status { get; set; }
        }

        /// <summary>
        /// The query selects every column, but Dapper copies only the columns whose names match
        /// these properties and ignores the rest.
        /// </summary>
        public class UsrDefinitionDTO
        {
            public string UsrId { get; set; }
            public string UsrPwd { get; set; }
            public Byte[] UsrDefinition { get; set; }
        }

        public static UsrDefinitionDTO ValidateUserName(string userid)
        {
            var lResult = new UsrDefinitionDTO();

            try
            {
                using (IDbConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["ConnectionStringKey"].ConnectionString))
                {
                    string sql = @"SELECT *
                                                               FROM [JalrevikBPMSuite].[dbo].[UsrDefinition]
                                                               where UsrId = @userid";

                    // FirstOrDefault yields null when no row has this id, so callers get null
                    // rather than the empty DTO created above.
                    lResult = conn.Query<UsrDefinitionDTO>(sql, new { userid }).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return lResult;
        }

        public static string GetTokenSession(string userid)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["ConnectionStringKey"].ConnectionString;
            var lResult = new UsrSessionsDTO();

            try
            {
                using (IDbConnection conn = new SqlConnection(connectionString))
                {
                    // Only sessions with Status 0 count; if several match, the first row the
                    // server returns wins.
                    string sql = @"SELECT UsrId,GUID,Status from UsrSessions where Status = 0 and UsrId = @userid ";

                    lResult = conn.Query<UsrSessionsDTO>(sql, new { userid }).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            // A user with no matching session gets an empty string, not null.
            return lResult == null ? string.Empty : lResult.GUID;
        }

        protected static string GetRemoteIPAddress()
        {
            string remoteIP = null;

            try
            {
                // Outside a WCF call OperationContext.Current is null, and a missing endpoint
                // property makes the indexer or the cast fail; each case throws here and ends in
                // the catch.
                remoteIP = (OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name]
                           as RemoteEndpointMessageProperty).Address;
            }
            catch (Exception ex)
            {
                // Any failure falls back to the loopback address, and the exception is queued for
                // logging instead of being rethrown.
                remoteIP = "127.0.0.1";

                LogEntity oLogEntity = LogEntityHelper.Fill(ex, "JALREVIK Core Services. IPAddress.");
                Engine.SendToMessageQueue(oLogEntity);
            }

            return remoteIP;
        }
    }
}
