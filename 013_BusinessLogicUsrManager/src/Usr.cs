/*
 * Changes a user's password against the user row loaded by a stored procedure. The new password is
 * checked against the current one, against the password history kept in the user's XML definition,
 * and against the definition's length limits. On success, one transaction stores the new password,
 * appends the old one to the history, resets the account flags and writes two log entries. Each
 * rejected case throws its own exception type.
 */
using BusinessLogic.Common;
using System;
using System.Linq;
using System.Text;
using BusinessEntities.UsrManager;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.UsrManager.Exceptions;
using System.Xml;
using JALREVIK.BPMSuite.Common.DorteRen;
using Dapper;
using System.Data;

namespace BusinessLogic.UsrManager
{
    /// <summary>
    /// Holds one operation, UsrChangePassword; the constructor only forwards the language id to
    /// BaseBL.
    /// </summary>
    public class Usr : BaseBL
    {
        public Usr(string pszLanguageId)
            : base(pszLanguageId)
        {
        }

        public void UsrChangePassword(string pszUsrId, string pszCurrentPassword, string pszNewPassword)
        {
            // A null argument throws NullReferenceException here, before the checks below.
            // Whitespace-only input trims to empty and is rejected as an invalid parameter.
            string sUsrId = pszUsrId.Trim();
            string sCurrentPassword = pszCurrentPassword.Trim();
            string sNewPassword = pszNewPassword.Trim();

            if (string.IsNullOrEmpty(sUsrId))
            {
                throw new InvalidParameterException(this.GetString("InvalidParameter", "UserId"));
            }
            if (string.IsNullOrEmpty(sCurrentPassword))
            {
                throw new InvalidParameterException(this.GetString("InvalidParameter", "CurrentPassword"));
            }
            if (string.IsNullOrEmpty(sNewPassword))
            {
                throw new InvalidParameterException(this.GetString("InvalidParameter", "NewPassword"));
            }

            using (IDbConnection oConn = ResourceAccess.Common.BaseDAC.GetConnection())
            {
                // FirstOrDefault returns null when no row matches the id, which leads to
                // UserNotFoundException at the end. A row whose UsrPwd is null is handled the same
                // way.
                var oUsr = oConn.Query("USR_DG_GetOneUsr", new { pUsrId = sUsrId }, commandType: CommandType.StoredProcedure).FirstOrDefault();
                
                if (oUsr != null && oUsr.UsrPwd != null)
                {
                    // The trimmed current password must equal the value ShieldData returns for the
                    // stored UsrPwd.
                    string sDecPassword = JALREVIK.BPMSuite.Common.DorteRen.Engine.ShieldData(oUsr.UsrPwd);

                    // The checks run in order: a wrong current password is reported first. A new
                    // password equal to that value falls to NewAndCurrentAreEqualException further
                    // down.
                    if (sCurrentPassword != sDecPassword)
                    {
                        throw new IncorrectCurrentPasswordException(this.GetString("IncorrectCurrentPassword"));
                    }
                    else if (sNewPassword != sDecPassword)
                    {
                        // Builds the candidate in the same form used by the history entries: the
                        // ShieldData result of the untrimmed new password, as ASCII bytes, then
                        // Base64. ASCII turns any non-ASCII character into '?'.
                        string sDecNewPassword = JALREVIK.BPMSuite.Common.DorteRen.Engine.ShieldData(pszNewPassword);
                        string sDecNewPasswordBase64 = Convert.ToBase64String(Encoding.ASCII.GetBytes(sDecNewPassword));
                        XmlDocument oUsrDefinition = new XmlDocument();

                        if (oUsr.UsrDefinition != null)
                        {
                            // The definition column holds UTF-16 bytes, the same encoding used to
                            // write it back later.
                            oUsrDefinition.LoadXml(Encoding.Unicode.GetString((byte[])oUsr.UsrDefinition));

                            XmlNodeList aOldPassword = oUsrDefinition.SelectNodes("/UsrDefinition/UsrPwds/UsrPwd/Password");
                            if (aOldPassword != null)
                            {
                                foreach (XmlNode oOldPassword in aOldPassword)
                                {
                                    // An entry is rejected if it matches either the Base64 form or
                                    // the raw untrimmed new password. One match anywhere in the
                                    // history stops the change.
                                    if (oOldPassword.InnerText == sDecNewPasswordBase64 || oOldPassword.InnerText == pszNewPassword)
                                    {
                                        throw new NewWasBeUsedException(this.GetString("NewWasBeUsed"));
                                    }
                                }
                            }

                            XmlNode oPwdLength = oUsrDefinition.SelectSingleNode("/UsrDefinition/Account/PwdLength");
                            if (oPwdLength != null)
                            {
                                int iPwdLength = 0;
                                if (int.TryParse(oPwdLength.InnerText, out iPwdLength))
                                {
                                    // PwdLength is an upper bound; zero, negative or unparsable
                                    // values disable it. For example, with PwdLength 8 a
                                    // 10-character password throws and an 8-character one passes.
                                    if (iPwdLength > 0 && sNewPassword.Length > iPwdLength)
                                    {
                                        throw new IncorrectPwdLengthException(string.Format(this.GetString("IncorrectPwdLength"), iPwdLength));
                                    }
                                }
                            }

                            XmlNode oPwdLengthMin = oUsrDefinition.SelectSingleNode("/UsrDefinition/Account/PwdLengthMin");
                            if (oPwdLengthMin != null)
                            {
                                int iPwdLengthMin = 0;
                                if (int.TryParse(oPwdLengthMin.InnerText, out iPwdLengthMin))
                                {
                                    // PwdLengthMin is the lower bound under the same rules. For
                                    // example, with a minimum of 6 a 4-character password throws.
                                    if (iPwdLengthMin > 0 && sNewPassword.Length < iPwdLengthMin)
                                    {
                                        throw new IncorrectPwdLengthException(string.Format(this.GetString("IncorrectPwdLengthMin"), iPwdLengthMin));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a definition, no history or length rule can be checked, so
                            // the change is refused.
                            throw new Exception("Error obteniendo definición del usuario");
                        }

                        // All four writes share this transaction. Any exception rolls back every
                        // one of them and is rethrown, so the password never changes without its
                        // history and log entries.
                        using (IDbTransaction oTransaction = oConn.BeginTransaction())
                        {
                            try
                            {
                                var oParameters = new DynamicParameters();
                                oParameters.Add("@pUsrId", sUsrId);
                                // The stored value is ShieldData of the trimmed new password. That
                                // stored form is what a later change's history check compares
                                // against.
                                oParameters.Add("@pUsrPwd", JALREVIK.BPMSuite.Common.DorteRen.Engine.ShieldData(sNewPassword));

                                oConn.Execute("USR_US_UpdatePwd", oParameters, oTransaction, commandType: CommandType.StoredProcedure);

                                XmlNode oNode;
                                XmlNode oSubNode;
                                XmlNode oSubSubNode;
                                XmlNode oCData;

                                oNode = oUsrDefinition.CreateElement("UsrPwd");
                                oSubNode = oUsrDefinition.CreateElement("Date");
                                // The date uses local time formatted by the current culture.
                                oSubNode.InnerText = DateTime.Now.ToString();
                                oSubSubNode = oUsrDefinition.CreateElement("Password");
                                oCData = (oUsrDefinition.CreateCDataSection(""));
                                // Records the previous stored UsrPwd as ASCII bytes in Base64,
                                // matching the form built for the candidate above.
                                oCData.InnerText = Convert.ToBase64String(Encoding.ASCII.GetBytes(oUsr.UsrPwd));

                                oNode.AppendChild(oSubNode);
                                oNode.AppendChild(oSubSubNode);
                                oSubSubNode.AppendChild(oCData);

                                // If the definition has no UsrPwds element, this call fails on
                                // null, which triggers the rollback.
                                oUsrDefinition.SelectSingleNode("/UsrDefinition/UsrPwds").AppendChild(oNode);


                                // A successful change clears the forced-change flag, the lock and
                                // the failed-attempt counter. Each is set to "0" only if its
                                // element already exists.
                                oSubNode = oUsrDefinition.SelectSingleNode("/UsrDefinition/Account/ChangeNextLogon");
                                if (oSubNode != null)
                                {
                                    oSubNode.InnerText = "0";
                                }

                                oSubNode = oUsrDefinition.SelectSingleNode("/UsrDefinition/Account/Locked");
                                if (oSubNode != null)
                                {
                                    oSubNode.InnerText = "0";
                                }

                                oSubNode = oUsrDefinition.SelectSingleNode("/UsrDefinition/Account/InvalidsAttempsCount");
                                if (oSubNode != null)
                                {
                                    oSubNode.InnerText = "0";
                                }

                                oParameters = new DynamicParameters();
                                oParameters.Add("@pUsrId", sUsrId);
                                // The definition is saved as UTF-16 bytes, mirroring how it was
                                // read.
                                oParameters.Add("@pUsrDefinition", Encoding.Unicode.GetBytes(oUsrDefinition.OuterXml));

                                oConn.Execute("USR_US_UpdateDefinition", oParameters, oTransaction, commandType: CommandType.StoredProcedure);

                                // Writes the first of two log entries, with empty data.
                                oParameters = new DynamicParameters();
                                oParameters.Add("@psUsrId", sUsrId);
                                oParameters.Add("@psActivity", "Password Change");
                                oParameters.Add("@poData", Encoding.Unicode.GetBytes(string.Empty));

                                oConn.Execute("USR_DG_AddUsrLog", oParameters, oTransaction, commandType: CommandType.StoredProcedure);

                                // Writes a second entry recording that the account was unlocked by
                                // this password update.
                                oParameters = new DynamicParameters();
                                oParameters.Add("@psUsrId", sUsrId);
                                oParameters.Add("@psActivity", "UnLock Account");
                                oParameters.Add("@poData", Encoding.Unicode.GetBytes("Additional Data: Update Password"));

                                oConn.Execute("USR_DG_AddUsrLog", oParameters, oTransaction, commandType: CommandType.StoredProcedure);

                                oTransaction.Commit();
                            }
                            catch
                            {
                                oTransaction.Rollback();
                                throw;
                            }
                        }

                    }
                    else
                    {
                        // Reached when the current password is correct but the new one equals it.
                        throw new NewAndCurrentAreEqualException(this.GetString("NewAndCurrentAreEqual"));
                    }
                }
                else
                {
                    // Covers both a missing user row and a row with no stored password.
                    throw new UserNotFoundException(this.GetString("UserNotFound"));
                }
            }


        }
    }
}
