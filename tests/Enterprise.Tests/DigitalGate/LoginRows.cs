/*
 * Writes a fixed set of user-manager rows over a single connection. It first deletes whatever an
 * earlier Write left behind, then inserts an organization, a unit, two profiles and their rights,
 * and then seven users through User, which itself goes through Run. Inserts depend on order: rows
 * that name a profile or user come after the rows they name. StoredPassword and SessionStatus each
 * open their own connection to read back what a login changed.
 */
using System.Data.SqlClient;
using System.Text;

namespace Enterprise.Tests.DigitalGate
{
    /// <summary>
    /// Rows of the user manager (db/Jalrevik/090_usrmanager.sql) that the login tests log in with,
    /// written afresh through the SQL Server stand-in: an organization, unit and two profiles (one
    /// with the right to log in to DG and to change its password, one with no right) and users,
    /// all with password "pwd1", each with the vertical the user manager gives a user.
    /// </summary>
    public static class LoginRows
    {
        public const string Password = "pwd1";
        /// <summary>
        /// Every method here opens its own connection with this string.
        /// </summary>
        private const string CNN = "Data Source=127.0.0.1;Initial Catalog=Jalrevik;User ID=sa;Password=sa;";

        public static void Write()
        {
            using (SqlConnection oCnn = new SqlConnection(CNN))
            {
                oCnn.Open();
                // Removes rows from a previous Write. Users are matched by the 'tstlogin' prefix
                // and profiles by 'TSTLOGIN', so repeated calls end with the same rows rather than
                // adding more.
                Run(oCnn, "DELETE FROM UsrDefinition WHERE UsrId LIKE 'tstlogin%'");
                Run(oCnn, "DELETE FROM UsrLoginDefault WHERE UsrId LIKE 'tstlogin%'");
                Run(oCnn, "DELETE FROM VtlVerticalUsers WHERE UsrId LIKE 'tstlogin%'");
                // Rights are deleted before the profiles they belong to, matching the reverse of
                // the insert order below.
                Run(oCnn, "DELETE FROM UsrPrfRgtItems WHERE PrfId LIKE 'TSTLOGIN%'");
                Run(oCnn, "DELETE FROM UsrProfDefinition WHERE ProfId LIKE 'TSTLOGIN%'");
                Run(oCnn, "DELETE FROM UsrOrgDefinition WHERE OrgId = 'TSTLOGIN'");
                Run(oCnn, "DELETE FROM UsrUoDefinition WHERE UoId = 'TSTLOGIN'");
                Run(oCnn, "INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES ('TSTLOGIN', 'Org login')");
                Run(oCnn, "INSERT INTO UsrUoDefinition (UoId, UoDescription) VALUES ('TSTLOGIN', 'UO login')");
                // @p1 fills both the profile's id and its description, and its definition XML
                // carries the same id.
                foreach (string szPrf in new[] { "TSTLOGIN_PRF", "TSTLOGIN_NORIGHT" })
                    Run(oCnn, "INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition) VALUES (@p1, @p1, @p2)", szPrf,
                        Encoding.Unicode.GetBytes("<ProfDefinition><Properties><ProfId>" + szPrf + "</ProfId></Properties><Languages><Language>" +
                            "<Description>English</Description><Default>1</Default></Language></Languages></ProfDefinition>"));
                // Only TSTLOGIN_PRF gets rights (DG Login and USRSEC UsrPwd). TSTLOGIN_NORIGHT has
                // none, which is what the "noright" users depend on.
                Run(oCnn, "INSERT INTO UsrPrfRgtItems (PrfId, GrpId, ItemId, ItemDefValue) VALUES ('TSTLOGIN_PRF', 'DG', 'Login', '1')");
                Run(oCnn, "INSERT INTO UsrPrfRgtItems (PrfId, GrpId, ItemId, ItemDefValue) VALUES ('TSTLOGIN_PRF', 'USRSEC', 'UsrPwd', '1')");

                // Arguments are profile, Locked, ChangeNextLogon. For example, "tstlogin_expired"
                // has Locked 0 and ChangeNextLogon 1, while "tstlogin_noprof" gets no
                // default-login row at all.
                User(oCnn, "tstlogin_ok", "TSTLOGIN_PRF", "0", "0");
                User(oCnn, "tstlogin_locked", "TSTLOGIN_PRF", "1", "0");
                User(oCnn, "tstlogin_noright", "TSTLOGIN_NORIGHT", "0", "0");
                User(oCnn, "tstlogin_noprof", null, "0", "0");
                User(oCnn, "tstlogin_expired", "TSTLOGIN_PRF", "0", "1");
                User(oCnn, "tstlogin_chpwd", "TSTLOGIN_PRF", "0", "1");
                User(oCnn, "tstlogin_expnoright", "TSTLOGIN_NORIGHT", "0", "1");
            }
        }

        /// <summary>The user's password as stored, shown again in clear.</summary>
        public static string StoredPassword(string pszUsrId)
        {
            using (SqlConnection oCnn = new SqlConnection(CNN))
            {
                oCnn.Open();
                SqlCommand oCmd = new SqlCommand("SELECT UsrPwd FROM UsrDefinition WHERE UsrId = @p1", oCnn);
                oCmd.Parameters.AddWithValue("@p1", pszUsrId);
                // Runs the stored value through the same ShieldData call that User applies when
                // writing the password.
                return JALREVIK.BPMSuite.Common.DorteRen.Engine.ShieldData((string)oCmd.ExecuteScalar());
            }
        }

        /// <summary>The status of the session token (073: 0 connected).</summary>
        public static int SessionStatus(string pszGuid)
        {
            using (SqlConnection oCnn = new SqlConnection(CNN))
            {
                oCnn.Open();
                SqlCommand oCmd = new SqlCommand("SELECT Status FROM UsrSessions WHERE GUID = @p1", oCnn);
                oCmd.Parameters.AddWithValue("@p1", pszGuid);
                // If no session has that GUID, ExecuteScalar returns null and the unboxing cast
                // throws instead of returning a status.
                return (int)oCmd.ExecuteScalar();
            }
        }

        private static void User(SqlConnection poCnn, string pszUsrId, string pszPrfId, string pszLocked, string pszChangeNextLogon)
        {
            // Only ChangeNextLogon and Locked vary between users. Expiry days, invalid-attempt
            // counters and password lengths are the same for every user.
            string szDefinition = "<UsrDefinition><Account><ChangeNextLogon>" + pszChangeNextLogon + "</ChangeNextLogon><DaysToExpire>0</DaysToExpire>" +
                "<InvalidsAttemps>0</InvalidsAttemps><InvalidsAttempsCount>0</InvalidsAttempsCount><PwdLength>12</PwdLength>" +
                "<PwdLengthMin>4</PwdLengthMin><Locked>" + pszLocked + "</Locked><ExpireDate></ExpireDate></Account>" +
                "<Languages><Language><Description>English</Description><Default>1</Default></Language></Languages><UsrPwds /></UsrDefinition>";
            // @p1 supplies the id and both name columns, @p2 the password as ShieldData returns
            // it, and @p3 the definition as UTF-16 bytes.
            Run(poCnn, "INSERT INTO UsrDefinition (UsrId, UsrPwd, UsrFirstName, UsrLastName, UsrDefinition) VALUES (@p1, @p2, @p1, @p1, @p3)",
                pszUsrId, JALREVIK.BPMSuite.Common.DorteRen.Engine.ShieldData(Password), Encoding.Unicode.GetBytes(szDefinition));
            // Every user, whatever its profile, gets a vertical-1 row.
            Run(poCnn, "INSERT INTO VtlVerticalUsers (VerticalId, UsrId, UsrType, Validate) VALUES (1, @p1, '1', 'x')", pszUsrId);
            // A null profile leaves the user with no UsrLoginDefault row, so it has no default
            // organization, unit or profile.
            if (pszPrfId != null)
                Run(poCnn, "INSERT INTO UsrLoginDefault (UsrId, OrgId, UoId, ProfId) VALUES (@p1, 'TSTLOGIN', 'TSTLOGIN', @p2)", pszUsrId, pszPrfId);
        }

        private static void Run(SqlConnection poCnn, string pszSql, params object[] poValues)
        {
            using (SqlCommand oCmd = new SqlCommand(pszSql, poCnn))
            {
                for (int i = 0; i < poValues.Length; i++)
                    oCmd.Parameters.AddWithValue("@p" + (i + 1), poValues[i]);
                oCmd.ExecuteNonQuery();
            }
        }
    }
}
