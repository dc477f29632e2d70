/*
 * Reads and writes which users belong to which organizations inside one UO, making each database
 * call through a new DataService. The write path loads the UO's current user/org rows into a
 * DataTable, flips their Activo flags or appends rows to match two caller-supplied collections,
 * and hands the whole table back to the service in one call. The read paths load flat rows, one
 * per user and organization, and fold each run of rows that share a UsrId into one
 * UserOrganization holding an OrganizationCollection. The unassigned readers also drop every row
 * whose decrypted UsrValidate value does not match its UsrId followed by a trailing "1", and the
 * filtered readers build a SQL WHERE fragment from name and id search text. Every method except
 * the profile check sends errors to the log message queue before rethrowing or wrapping them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrganization;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;

using JALREVIKDataEncode;
namespace Jalrevik.UoUsers
{
    /// <summary>
    /// Has no fields, so each public method creates its own DataService and DataTable and nothing
    /// carries over from one call to the next.
    /// </summary>
    public class Engine
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL string literal; for
        /// example, O'Neil becomes O''Neil, and a null input returns null. Only quotes are changed,
        /// so % and _ in the input keep their LIKE wildcard meaning inside the patterns built
        /// below.
        /// </summary>
        private static string EscapeSqlLiteral(string pValue)
        {
            return pValue == null ? null : pValue.Replace("'", "''");
        }

        #region User

        #region Insert

        /// <summary>
        /// Makes the stored user/org rows of one UO match two collections: pairs in
        /// pUnAssignedUserOrgCollection are deactivated, and pairs in pAssignedUserOrgCollection
        /// are reactivated or added. Rows are never deleted; only Activo changes. The unassigned
        /// loop runs first, so a pair present in both collections ends up active: the first loop
        /// sets it false, then the second loop finds it inactive and sets it true again.
        /// </summary>
        public void UsersAddToUoByOrg(string pUoId, UserOrganizationCollection pUnAssignedUserOrgCollection, UserOrganizationCollection pAssignedUserOrgCollection)
        {
            DataService lDS;
            DataTable lState = null;
            // Set to true for each org of each assigned user and cleared by any matching row, so a
            // row is added only when no row at all, active or not, exists for that user, UO and
            // org.
            bool lInsertNew = false;

            try
            {
                lDS = new DataService();
                lState = new DataTable();
                // All rows of the UO, active or not, are loaded here. Load leaves them Unchanged,
                // so after the loops only the flipped or appended rows differ in RowState when the
                // table reaches the service.
                lState.Load(lDS.USER_UO_UsrGetAllByUo(pUoId.Trim()));


                foreach (UserOrganization lUsrOrg in pUnAssignedUserOrgCollection)
                {
                    foreach (Organization lOrg in lUsrOrg.OrganizationCollection)
                    {
                        foreach (DataRow lRow in lState.Rows)
                        {
                            // Database values are trimmed before comparing, but lOrg.OrgId and
                            // lUsrOrg.UsrId are used as given, so a caller id with trailing spaces
                            // does not match. Because of &&, the bool cast runs only when all
                            // three ids match; a DBNull Activo in such a row throws
                            // InvalidCastException, which goes to the catch below.
                            if (lRow["OrgId"].ToString().Trim() == lOrg.OrgId &&
                                lRow["UoId"].ToString().Trim() == pUoId.Trim() &&
                                lRow["UsrId"].ToString().Trim() == lUsrOrg.UsrId &&
                                (bool)lRow["Activo"])
                            {
                                // Only active matches are changed, so an already inactive row for
                                // an unassigned pair keeps its Unchanged RowState.
                                lRow["Activo"] = false;
                            }
                        }
                    }
                }

                foreach (UserOrganization lUsrOrg in pAssignedUserOrgCollection)
                {
                    foreach (Organization lOrg in lUsrOrg.OrganizationCollection)
                    {
                        lInsertNew = true;

                        // The scan continues after a match, so if duplicate rows exist for the
                        // same user, UO and org, each inactive one is reactivated.
                        foreach (DataRow lRow in lState.Rows)
                        {
                            // An active match means the pair is already assigned, so no row is
                            // changed or added for it.
                            if (lRow["OrgId"].ToString().Trim() == lOrg.OrgId &&
                                lRow["UoId"].ToString().Trim() == pUoId.Trim() &&
                                lRow["UsrId"].ToString().Trim() == lUsrOrg.UsrId &&
                                (bool)lRow["Activo"])
                            {
                                lInsertNew = false;
                            }

                            if (lRow["OrgId"].ToString().Trim() == lOrg.OrgId &&
                                lRow["UoId"].ToString().Trim() == pUoId.Trim() &&
                                lRow["UsrId"].ToString().Trim() == lUsrOrg.UsrId &&
                                !(bool)lRow["Activo"])
                            {
                                // An inactive match is reused rather than inserting a second row
                                // for the same user, UO and org.
                                lRow["Activo"] = true;
                                lInsertNew = false;
                            }
                        }
                        if (lInsertNew)
                        {
                            // NewRow takes the schema of the loaded table, so only the four
                            // columns set here get values and any other column keeps its column
                            // default.
                            DataRow lRowNew = lState.NewRow();
                            lRowNew["OrgId"] = lOrg.OrgId;
                            lRowNew["UoId"] = pUoId.Trim();
                            lRowNew["UsrId"] = lUsrOrg.UsrId;
                            lRowNew["Activo"] = true;
                            // The foreach over lState.Rows has already finished for this org, so
                            // appending does not disturb that enumeration. If the same org appears
                            // again for this user, the next scan finds this row active and adds
                            // nothing.
                            lState.Rows.Add(lRowNew);
                        }
                    }
                }
                // This is the method's only call that takes the changed table, and it passes every
                // loaded row, touched or not. If anything throws before this line, the table is
                // never handed over.
                lDS.USER_UO_UsrUpdateByUo(lState);

            }
            catch (Exception lError)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(lError, "UserManager"));
                // The original exception survives only as text from ToString, not as
                // InnerException, so callers catching by type see a plain Exception. A null pUoId
                // fails at Trim above and ends up here too.
                throw new Exception("Error: problems when try to update the AddProps of one Profile. Please check the connection with the server" + "\n\r" + "Detail: " + lError.ToString());
            }
            finally
            {
                // Clearing these locals only drops references early; the outcome of the method is
                // unchanged.
                lState = null;
                lDS = null;
            }

        }




        #endregion

        #region Select

        #region Assigned

        /// <summary>
        /// Turns the UO's assigned-user rows into one UserOrganization per user. Rows are grouped
        /// by consecutive UsrId, so the query must return each user's rows together; a user whose
        /// rows are split by another user's gets more than one entry. Example: rows (U1,O1),
        /// (U1,O2), (U2,O3) give U1 with {O1,O2} and U2 with {O3}. An empty table gives an empty
        /// collection.
        /// </summary>
        public UserOrganizations UsrAssignedGetAllByUo(string pUoId)
        {
            DataService lDS;
            DataTable lState;
            UserOrganizations lUserOrganizations;
            UserOrganization lUserOrganization = null;
            Organization lOrganization;
            OrganizationCollection lOrganizationCollection;
            try
            {
                lDS = new DataService();
                lState = new DataTable();
                lUserOrganizations = new UserOrganizations();
                lState.Load(lDS.USER_UO_UsrAssignedGetAllByUo(pUoId));
                // Overwritten before first use, because each row creates its own Organization
                // below.
                lOrganization = new Organization();
                lOrganizationCollection = new OrganizationCollection();
                string lLastName = string.Empty;
                string lFirstName = string.Empty;
                string lOldUsrId = string.Empty;
                for (int i = 0; i < lState.Rows.Count; i++)
                {
                    // A changed UsrId closes the previous user's group. The i != 0 test stops the
                    // empty starting group from being flushed on the first row. In the example, at
                    // i = 2 U2 differs from U1, so U1 is added with {O1,O2}.
                    if (lState.Rows[i]["UsrId"].ToString() != lOldUsrId && i != 0)
                    {
                        lUserOrganization = new UserOrganization();
                        lUserOrganization.UsrLastName = lLastName;
                        lUserOrganization.UsrFirstName = lFirstName;
                        lUserOrganization.UsrId = lOldUsrId;
                        lUserOrganization.OrganizationCollection = lOrganizationCollection;

                        lUserOrganizations.Add(lUserOrganization);

                        // A new collection is started so the next user's organizations go into a
                        // different object than the one just assigned.
                        lOrganizationCollection = new OrganizationCollection();
                    }
                    lOrganization = new Organization();
                    lOrganization.OrgId = lState.Rows[i]["OrgId"].ToString();
                    lOrganization.OrgDescription = lState.Rows[i]["OrgDescription"].ToString();
                    // Names are read from every row, so the values from the group's last row are
                    // the ones used when the group is flushed.
                    lLastName = lState.Rows[i]["UsrLastName"].ToString();
                    lFirstName = lState.Rows[i]["UsrFirstName"].ToString();
                    lOldUsrId = lState.Rows[i]["UsrId"].ToString();
                    lOrganizationCollection.Add(lOrganization);
                    // True only on the last row (Count - i == 1). It flushes the open group
                    // because no later row with a different UsrId will do it; in the example, i =
                    // 2 adds U2 with {O3}.
                    if (lState.Rows.Count - i == 1)
                    {
                        lUserOrganization = new UserOrganization();
                        lUserOrganization.UsrLastName = lLastName;
                        lUserOrganization.UsrFirstName = lFirstName;
                        lUserOrganization.UsrId = lOldUsrId;
                        lUserOrganization.OrganizationCollection = lOrganizationCollection;
                        lUserOrganizations.Add(lUserOrganization);
                        lOrganizationCollection = new OrganizationCollection();
                    }
                }
                // The finally block runs after this value has been taken, so nulling
                // lUserOrganizations there does not change what the caller receives.
                return lUserOrganizations;
            }
            catch (Exception lError)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(lError, "UserManager"));
                // A bare throw keeps the original exception and its stack trace for the caller
                // after logging.
                throw;
            }
            finally
            {
                lDS = null;
                lState = null;
                lUserOrganizations = null;
                lUserOrganization = null;
                lOrganization = null;
                lOrganizationCollection = null;
            }
        }

        /// <summary>
        /// Uses the same consecutive-UsrId grouping as UsrAssignedGetAllByUo on rows from a query
        /// that also takes pUsrId. If several users come back, each still gets its own entry, as
        /// long as each user's rows are adjacent.
        /// </summary>
        public UserOrganizations UsrAssignedGetAllByUoByUser(string pUoId, string pUsrId)
        {
            DataService lDS;
            DataTable lState;
            UserOrganizations lUserOrganizations;
            UserOrganization lUserOrganization = null;
            Organization lOrganization;
            OrganizationCollection lOrganizationCollection;
            try
            {
                lDS = new DataService();
                lState = new DataTable();
                lUserOrganizations = new UserOrganizations();
                // Both ids are passed untrimmed, whereas UsersAddToUoByOrg trims pUoId before
                // using it.
                lState.Load(lDS.USER_UO_UsrAssignedGetAllByUoByUser(pUoId, pUsrId));
                lOrganization = new Organization();
                lOrganizationCollection = new OrganizationCollection();
                string lLastName = string.Empty;
                string lFirstName = string.Empty;
                string lOldUsrId = string.Empty;
                for (int i = 0; i < lState.Rows.Count; i++)
                {
                    // Nothing has been collected before the first row, so only later rows can
                    // close a group.
                    if (lState.Rows[i]["UsrId"].ToString() != lOldUsrId && i != 0)
                    {
                        lUserOrganization = new UserOrganization();
                        lUserOrganization.UsrLastName = lLastName;
                        lUserOrganization.UsrFirstName = lFirstName;
                        lUserOrganization.UsrId = lOldUsrId;
                        lUserOrganization.OrganizationCollection = lOrganizationCollection;

                        lUserOrganizations.Add(lUserOrganization);

                        lOrganizationCollection = new OrganizationCollection();
                    }
                    lOrganization = new Organization();
                    lOrganization.OrgId = lState.Rows[i]["OrgId"].ToString();
                    lOrganization.OrgDescription = lState.Rows[i]["OrgDescription"].ToString();
                    lLastName = lState.Rows[i]["UsrLastName"].ToString();
                    lFirstName = lState.Rows[i]["UsrFirstName"].ToString();
                    lOldUsrId = lState.Rows[i]["UsrId"].ToString();
                    lOrganizationCollection.Add(lOrganization);
                    // With a single row, i = 0 both starts and closes the only group.
                    if (lState.Rows.Count - i == 1)
                    {
                        lUserOrganization = new UserOrganization();
                        lUserOrganization.UsrLastName = lLastName;
                        lUserOrganization.UsrFirstName = lFirstName;
                        lUserOrganization.UsrId = lOldUsrId;
                        lUserOrganization.OrganizationCollection = lOrganizationCollection;
                        lUserOrganizations.Add(lUserOrganization);
                        lOrganizationCollection = new OrganizationCollection();
                    }
                }
                return lUserOrganizations;
            }
            catch (Exception lError)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(lError, "UserManager"));
                throw;
            }
            finally
            {
                lDS = null;
                lState = null;
                lUserOrganizations = null;
                lUserOrganization = null;
                lOrganization = null;
                lOrganizationCollection = null;
            }
        }

        /// <summary>
        /// Returns assigned users grouped as in UsrAssignedGetAllByUo, filtered by up to three
        /// search texts. Each non-empty text becomes a contains-style LIKE on its UsrDefinition
        /// column, and the parts are joined with AND, so every given text must match. Example: last
        /// name O'Neil, empty first name and id 7 produce [UsrDefinition].[UsrLastName] LIKE
        /// '%O''Neil%' AND [UsrDefinition].[UsrId] LIKE '%7%', with extra spaces around each part.
        /// </summary>
        public UserOrganizations UsrAssignedGetAllByUoByWhere(string pUoId, string pUsrLastName, string pUsrFirstName, string pUsrId)
        {
            DataService lDS;
            DataTable lState;
            UserOrganizations lUserOrganizations;
            UserOrganization lUserOrganization = null;
            Organization lOrganization;
            OrganizationCollection lOrganizationCollection;
            StringBuilder lStringWhere = new StringBuilder();
            const string LastName = "[UsrDefinition].[UsrLastName]";
            const string FirstName = "[UsrDefinition].[UsrFirstName]";
            const string Id = "[UsrDefinition].[UsrId]";



            // Only string.Empty skips a part. A null text passes this test, EscapeSqlLiteral
            // returns null, and null concatenates as nothing, giving LIKE '%%'.
            if (pUsrLastName != string.Empty)
            {
                lStringWhere.Append(" " + LastName + " LIKE '%" + EscapeSqlLiteral(pUsrLastName) + "%' ");
            }
            if (pUsrFirstName != string.Empty)
            {
                // AND is added only after an earlier part, so the fragment never starts with AND.
                // The builder is turned into a string each time just for this check.
                if (lStringWhere.ToString() != string.Empty)
                {
                    lStringWhere.Append(" AND ");
                }
                lStringWhere.Append(" " + FirstName + " LIKE '%" + EscapeSqlLiteral(pUsrFirstName) + "%' ");
            }


            if (pUsrId != string.Empty)
            {
                if (lStringWhere.ToString() != string.Empty)
                {
                    lStringWhere.Append(" AND ");
                }
                // The id is matched with LIKE as well, so 7 also matches ids such as 17 or 70.
                lStringWhere.Append(" " + Id + " LIKE '%" + EscapeSqlLiteral(pUsrId) + "%' ");
            }

            // The fragment is built before the try, so only the loading and grouping below are
            // covered by the logging catch.
            try
            {
                lDS = new DataService();
                lState = new DataTable();
                lUserOrganizations = new UserOrganizations();
                // When all three texts are empty, the fragment passed here is an empty string.
                lState.Load(lDS.USER_UO_UsrAssignedGetAllByUoWhere(pUoId, lStringWhere.ToString()));
                lOrganization = new Organization();
                lOrganizationCollection = new OrganizationCollection();
                string lLastName = string.Empty;
                string lFirstName = string.Empty;
                string lOldUsrId = string.Empty;
                for (int i = 0; i < lState.Rows.Count; i++)
                {
                    // Closes the previous user's group when UsrId changes, skipping the first row
                    // as in the other assigned readers.
                    if (lState.Rows[i]["UsrId"].ToString() != lOldUsrId && i != 0)
                    {
                        lUserOrganization = new UserOrganization();
                        lUserOrganization.UsrLastName = lLastName;
                        lUserOrganization.UsrFirstName = lFirstName;
                        lUserOrganization.UsrId = lOldUsrId;
                        lUserOrganization.OrganizationCollection = lOrganizationCollection;

                        lUserOrganizations.Add(lUserOrganization);

                        lOrganizationCollection = new OrganizationCollection();
                    }
                    lOrganization = new Organization();
                    lOrganization.OrgId = lState.Rows[i]["OrgId"].ToString();
                    lOrganization.OrgDescription = lState.Rows[i]["OrgDescription"].ToString();
                    lLastName = lState.Rows[i]["UsrLastName"].ToString();
                    lFirstName = lState.Rows[i]["UsrFirstName"].ToString();
                    lOldUsrId = lState.Rows[i]["UsrId"].ToString();
                    lOrganizationCollection.Add(lOrganization);
                    // Flushes the final group on the last row; the loop body never runs on an
                    // empty table, so nothing is added.
                    if (lState.Rows.Count - i == 1)
                    {
                        lUserOrganization = new UserOrganization();
                        lUserOrganization.UsrLastName = lLastName;
                        lUserOrganization.UsrFirstName = lFirstName;
                        lUserOrganization.UsrId = lOldUsrId;
                        lUserOrganization.OrganizationCollection = lOrganizationCollection;
                        lUserOrganizations.Add(lUserOrganization);
                        lOrganizationCollection = new OrganizationCollection();
                    }
                }
                return lUserOrganizations;
            }
            catch (Exception lError)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(lError, "UserManager"));
                throw;
            }
            finally
            {
                lDS = null;
                lState = null;
                lUserOrganizations = null;
                lUserOrganization = null;
                lOrganization = null;
                lOrganizationCollection = null;
            }
        }

        /// <summary>
        /// Builds the same filter and grouping as UsrAssignedGetAllByUoByWhere. pUsrIdLogin goes to
        /// the query unchanged as a separate argument and is not part of the built fragment.
        /// </summary>
        public UserOrganizations UsrAssignedGetAllByUoByWhereByUser(string pUoId, string pUsrLastName, string pUsrFirstName, string pUsrId, string pUsrIdLogin)
        {
            DataService lDS;
            DataTable lState;
            UserOrganizations lUserOrganizations;
            UserOrganization lUserOrganization = null;
            Organization lOrganization;
            OrganizationCollection lOrganizationCollection;
            StringBuilder lStringWhere = new StringBuilder();
            const string LastName = "[UsrDefinition].[UsrLastName]";
            const string FirstName = "[UsrDefinition].[UsrFirstName]";
            const string Id = "[UsrDefinition].[UsrId]";



            // A null last name is not skipped and becomes a LIKE '%%' part, as in the other
            // filtered readers.
            if (pUsrLastName != string.Empty)
            {
                lStringWhere.Append(" " + LastName + " LIKE '%" + EscapeSqlLiteral(pUsrLastName) + "%' ");
            }
            if (pUsrFirstName != string.Empty)
            {
                // Joins with AND only if the last-name part was already appended.
                if (lStringWhere.ToString() != string.Empty)
                {
                    lStringWhere.Append(" AND ");
                }
                lStringWhere.Append(" " + FirstName + " LIKE '%" + EscapeSqlLiteral(pUsrFirstName) + "%' ");
            }


            if (pUsrId != string.Empty)
            {
                // AND is needed here if either name part was added.
                if (lStringWhere.ToString() != string.Empty)
                {
                    lStringWhere.Append(" AND ");
                }
                lStringWhere.Append(" " + Id + " LIKE '%" + EscapeSqlLiteral(pUsrId) + "%' ");
            }

            try
            {
                lDS = new DataService();
                lState = new DataTable();
                lUserOrganizations = new UserOrganizations();
                // The fragment, pUoId and pUsrIdLogin all go to the service in one call; the rows
                // come back flat, one per user and organization.
                lState.Load(lDS.USER_UO_UsrAssignedGetAllByUoWhereByUser(pUoId, lStringWhere.ToString(), pUsrIdLogin));
                lOrganization = new Organization();
                lOrganizationCollection = new OrganizationCollection();
                string lLastName = string.Empty;
                string lFirstName = string.Empty;
                string lOldUsrId = string.Empty;
                for (int i = 0; i < lState.Rows.Count; i++)
                {
                    // Grouping relies on rows for the same UsrId arriving next to each other.
                    if (lState.Rows[i]["UsrId"].ToString() != lOldUsrId && i != 0)
                    {
                        lUserOrganization = new UserOrganization();
                        lUserOrganization.UsrLastName = lLastName;
                        lUserOrganization.UsrFirstName = lFirstName;
                        lUserOrganization.UsrId = lOldUsrId;
                        lUserOrganization.OrganizationCollection = lOrganizationCollection;

                        lUserOrganizations.Add(lUserOrganization);

                        lOrganizationCollection = new OrganizationCollection();
                    }
                    lOrganization = new Organization();
                    lOrganization.OrgId = lState.Rows[i]["OrgId"].ToString();
                    lOrganization.OrgDescription = lState.Rows[i]["OrgDescription"].ToString();
                    lLastName = lState.Rows[i]["UsrLastName"].ToString();
                    lFirstName = lState.Rows[i]["UsrFirstName"].ToString();
                    lOldUsrId = lState.Rows[i]["UsrId"].ToString();
                    lOrganizationCollection.Add(lOrganization);
                    // The last-row check flushes the group still open at the end.
                    if (lState.Rows.Count - i == 1)
                    {
                        lUserOrganization = new UserOrganization();
                        lUserOrganization.UsrLastName = lLastName;
                        lUserOrganization.UsrFirstName = lFirstName;
                        lUserOrganization.UsrId = lOldUsrId;
                        lUserOrganization.OrganizationCollection = lOrganizationCollection;
                        lUserOrganizations.Add(lUserOrganization);
                        lOrganizationCollection = new OrganizationCollection();
                    }
                }
                return lUserOrganizations;
            }
            catch (Exception lError)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(lError, "UserManager"));
                throw;
            }
            finally
            {
                lDS = null;
                lState = null;
                lUserOrganizations = null;
                lUserOrganization = null;
                lOrganization = null;
                lOrganizationCollection = null;
            }
        }

        #endregion

        #region UnAssigned

        /// <summary>
        /// Returns the UO's unassigned users grouped one per user, keeping only rows that pass the
        /// UsrValidate check below. Unlike the assigned readers, rejected rows are skipped
        /// completely and do not end a group, and the final group is flushed after the loop under
        /// Addrow rather than on the last index. Example: accepted U1/O1, rejected U2/O2, accepted
        /// U1/O3 give a single U1 entry with {O1,O3}.
        /// </summary>
        public UserOrganizations UsrUnAssignedGetAllByUo(string pUoId)
        {
            DataService lDS;
            DataTable lState;
            UserOrganizations lUserOrganizations;
            UserOrganization lUserOrganization = null;
            Organization lOrganization;
            OrganizationCollection lOrganizationCollection;
            try
            {
                lDS = new DataService();
                lState = new DataTable();
               

                // One EncodeClass instance serves every row of this call.
                JALREVIKDataEncode.EncodeClass objEncode = new JALREVIKDataEncode.EncodeClass();

                lUserOrganizations = new UserOrganizations();
                lState.Load(lDS.USER_UO_UsrUnAssignedGetAllByUo(pUoId));
                lOrganization = new Organization();
                lOrganizationCollection = new OrganizationCollection();
                string UsrValidate, retorno, LastName, FirstName, lOldUsrId;
                bool Addrow = false;
                LastName = string.Empty;
                FirstName = string.Empty;
                lOldUsrId = string.Empty;
                for (int i = 0; i < lState.Rows.Count; i++)
                {
                    // A DBNull UsrValidate turns into an empty string here and is passed to
                    // Decrypt like any other value.
                    UsrValidate = lState.Rows[i]["UsrValidate"].ToString();
                    retorno = objEncode.Decrypt(ref UsrValidate);
                    // The decrypted text is split into everything except its last character, which
                    // is compared with UsrId, and that last character, which must be "1". Example:
                    // decrypted ABC1 on a row whose UsrId is ABC is accepted; ABC0 is not. An
                    // empty decrypted value makes Substring(0, -1) throw
                    // ArgumentOutOfRangeException, which the catch logs and rethrows.
                    string lUsrId = retorno.Substring(0, retorno.Length - 1);
                    // Removing all but the last character leaves just the flag character.
                    retorno = retorno.Remove(0, retorno.Length - 1);

                    // Only the decrypted part is trimmed, so the row's UsrId must match it
                    // exactly, including any trailing spaces stored in the column.
                    if (lUsrId.Trim() == lState.Rows[i]["UsrId"].ToString() && retorno == "1")
                    {
                        // A new accepted UsrId closes the previous group, but only once Addrow
                        // shows that an earlier row was accepted; this replaces the i != 0 guard
                        // of the assigned readers.
                        if (lState.Rows[i]["UsrId"].ToString() != lOldUsrId)
                        {
                            if (Addrow)
                            {
                                lUserOrganization = new UserOrganization();
                                lUserOrganization.UsrLastName = LastName;
                                lUserOrganization.UsrFirstName = FirstName;
                                lUserOrganization.UsrId = lOldUsrId;
                                lUserOrganization.OrganizationCollection = lOrganizationCollection;

                                lUserOrganizations.Add(lUserOrganization);

                                lOrganizationCollection = new OrganizationCollection();
                            }
                        }
                        lOrganization = new Organization();
                        lOrganization.OrgId = lState.Rows[i]["OrgId"].ToString();
                        lOrganization.OrgDescription = lState.Rows[i]["OrgDescription"].ToString();
                        LastName = lState.Rows[i]["UsrLastName"].ToString();
                        FirstName = lState.Rows[i]["UsrFirstName"].ToString();
                        lOldUsrId = lState.Rows[i]["UsrId"].ToString();
                        // Set on every accepted row. It stays false only when no row passes, which
                        // leaves the result empty.
                        Addrow = true;
                        lOrganizationCollection.Add(lOrganization);
                    }
                }
                // The last group still open is added, whether or not the table's last row was accepted.
                if (Addrow)
                {
                    lUserOrganization = new UserOrganization();
                    lUserOrganization.UsrLastName = LastName;
                    lUserOrganization.UsrFirstName = FirstName;
                    lUserOrganization.UsrId = lOldUsrId;
                    lUserOrganization.OrganizationCollection = lOrganizationCollection;
                    lUserOrganizations.Add(lUserOrganization);
                }
                return lUserOrganizations;
            }
            catch (Exception lError)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(lError, "UserManager"));
                throw;
            }
            finally
            {
                lDS = null;
                lState = null;
                lUserOrganizations = null;
                lUserOrganization = null;
                lOrganization = null;
                lOrganizationCollection = null;
            }
        }

        /// <summary>
        /// Applies the same UsrValidate filter and Addrow grouping as UsrUnAssignedGetAllByUo to a
        /// query that also takes pUsrId.
        /// </summary>
        public UserOrganizations UsrUnAssignedGetAllByUoByUser(string pUoId, string pUsrId)
        {
            DataService lDS;
            DataTable lState;
            UserOrganizations lUserOrganizations;
            UserOrganization lUserOrganization = null;
            Organization lOrganization;
            OrganizationCollection lOrganizationCollection;
            try
            {
                lDS = new DataService();
                lState = new DataTable();

                JALREVIKDataEncode.EncodeClass objEncode = new JALREVIKDataEncode.EncodeClass();

                lUserOrganizations = new UserOrganizations();
                // Rows arrive flat, one per user and organization, and only the checks below
                // decide which of them are kept.
                lState.Load(lDS.USER_UO_UsrUnAssignedGetAllByUoByUser(pUoId, pUsrId));
                lOrganization = new Organization();
                lOrganizationCollection = new OrganizationCollection();
                string UsrValidate, retorno, LastName, FirstName, lOldUsrId;
                bool Addrow = false;
                LastName = string.Empty;
                FirstName = string.Empty;
                lOldUsrId = string.Empty;
                for (int i = 0; i < lState.Rows.Count; i++)
                {
                    UsrValidate = lState.Rows[i]["UsrValidate"].ToString();
                    // Decrypt takes UsrValidate by ref; UsrValidate is a per-row local that is
                    // reassigned before each call, so nothing it changes reaches the next row.
                    retorno = objEncode.Decrypt(ref UsrValidate);
                    string lUsrId = retorno.Substring(0, retorno.Length - 1);
                    retorno = retorno.Remove(0, retorno.Length - 1);

                    // A row is kept only if both the id comparison and the "1" flag hold.
                    if (lUsrId.Trim() == lState.Rows[i]["UsrId"].ToString() && retorno == "1")
                    {

                        if (lState.Rows[i]["UsrId"].ToString() != lOldUsrId)
                        {
                            // The previous group is flushed only if at least one earlier row was
                            // accepted.
                            if (Addrow)
                            {
                                lUserOrganization = new UserOrganization();
                                lUserOrganization.UsrLastName = LastName;
                                lUserOrganization.UsrFirstName = FirstName;
                                lUserOrganization.UsrId = lOldUsrId;
                                lUserOrganization.OrganizationCollection = lOrganizationCollection;

                                lUserOrganizations.Add(lUserOrganization);

                                lOrganizationCollection = new OrganizationCollection();
                            }
                        }
                        lOrganization = new Organization();
                        lOrganization.OrgId = lState.Rows[i]["OrgId"].ToString();
                        lOrganization.OrgDescription = lState.Rows[i]["OrgDescription"].ToString();
                        LastName = lState.Rows[i]["UsrLastName"].ToString();
                        FirstName = lState.Rows[i]["UsrFirstName"].ToString();
                        lOldUsrId = lState.Rows[i]["UsrId"].ToString();
                        Addrow = true;
                        lOrganizationCollection.Add(lOrganization);
                    }
                }
                // Closes the last open group; without this, the final accepted user would be
                // missing from the result.
                if (Addrow)
                {
                    lUserOrganization = new UserOrganization();
                    lUserOrganization.UsrLastName = LastName;
                    lUserOrganization.UsrFirstName = FirstName;
                    lUserOrganization.UsrId = lOldUsrId;
                    lUserOrganization.OrganizationCollection = lOrganizationCollection;
                    lUserOrganizations.Add(lUserOrganization);
                }
                return lUserOrganizations;
            }
            catch (Exception lError)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(lError, "UserManager"));
                throw;
            }
            finally
            {
                lDS = null;
                lState = null;
                lUserOrganizations = null;
                lUserOrganization = null;
                lOrganization = null;
                lOrganizationCollection = null;
            }
        }

        /// <summary>
        /// Combines the LIKE fragment of the assigned filtered readers with the UsrValidate filter
        /// and Addrow grouping of the unassigned ones.
        /// </summary>
        public UserOrganizations UsrUnAssignedGetAllByUoByWhere(string pUoId, string pUsrLastName, string pUsrFirstName, string pUsrId)
        {
            DataService lDS;
            DataTable lState;
            UserOrganizations lUserOrganizations;
            UserOrganization lUserOrganization = null;
            Organization lOrganization;
            OrganizationCollection lOrganizationCollection;
            StringBuilder lStringWhere = new StringBuilder();

            const string LastName = "[UsrDefinition].[UsrLastName]";
            const string FirstName = "[UsrDefinition].[UsrFirstName]";
            const string Id = "[UsrDefinition].[UsrId]";



            // An empty last name adds nothing; any other text, including null, adds a LIKE part.
            if (pUsrLastName != string.Empty)
            {
                lStringWhere.Append(" " + LastName + " LIKE '%" + EscapeSqlLiteral(pUsrLastName) + "%' ");
            }
            if (pUsrFirstName != string.Empty)
            {
                // AND is only placed between parts, never in front of the first one.
                if (lStringWhere.ToString() != string.Empty)
                {
                    lStringWhere.Append(" AND ");
                }
                lStringWhere.Append(" " + FirstName + " LIKE '%" + EscapeSqlLiteral(pUsrFirstName) + "%' ");
            }


            if (pUsrId != string.Empty)
            {
                if (lStringWhere.ToString() != string.Empty)
                {
                    lStringWhere.Append(" AND ");
                }
                // The id part uses the same contains-style pattern, so partial ids match.
                lStringWhere.Append(" " + Id + " LIKE '%" + EscapeSqlLiteral(pUsrId) + "%' ");
            }


            try
            {
                lDS = new DataService();
                lState = new DataTable();
                JALREVIKDataEncode.EncodeClass objEncode = new JALREVIKDataEncode.EncodeClass();

                lUserOrganizations = new UserOrganizations();
                // The fragment narrows the rows before the UsrValidate check, which then runs on
                // every row returned.
                lState.Load(lDS.USER_UO_UsrUnAssignedGetAllByUoWhere(pUoId, lStringWhere.ToString()));
                lOrganization = new Organization();
                lOrganizationCollection = new OrganizationCollection();

                string UsrValidate, retorno, lLastName, lFirstName, lOldUsrId;
                bool Addrow = false;

                lLastName = string.Empty;
                lFirstName = string.Empty;
                lOldUsrId = string.Empty;
                for (int i = 0; i < lState.Rows.Count; i++)
                {
                    UsrValidate = lState.Rows[i]["UsrValidate"].ToString();
                    retorno = objEncode.Decrypt(ref UsrValidate);
                    // The flag is the final character of the decrypted text, and the rest must
                    // equal the row's UsrId; an empty decrypted value throws here.
                    string lUsrId = retorno.Substring(0, retorno.Length - 1);
                    retorno = retorno.Remove(0, retorno.Length - 1);

                    // Rejected rows neither add an organization nor close the current group.
                    if (lUsrId.Trim() == lState.Rows[i]["UsrId"].ToString() && retorno == "1")
                    {

                        if (lState.Rows[i]["UsrId"].ToString() != lOldUsrId)
                        {
                            if (Addrow)
                            {
                                lUserOrganization = new UserOrganization();
                                lUserOrganization.UsrLastName = lLastName;
                                lUserOrganization.UsrFirstName = lFirstName;
                                lUserOrganization.UsrId = lOldUsrId;
                                lUserOrganization.OrganizationCollection = lOrganizationCollection;

                                lUserOrganizations.Add(lUserOrganization);

                                lOrganizationCollection = new OrganizationCollection();
                            }
                        }
                        lOrganization = new Organization();
                        lOrganization.OrgId = lState.Rows[i]["OrgId"].ToString();
                        lOrganization.OrgDescription = lState.Rows[i]["OrgDescription"].ToString();
                        lLastName = lState.Rows[i]["UsrLastName"].ToString();
                        lFirstName = lState.Rows[i]["UsrFirstName"].ToString();
                        lOldUsrId = lState.Rows[i]["UsrId"].ToString();
                        Addrow = true;
                        lOrganizationCollection.Add(lOrganization);
                    }
                }
                // Flushes the last accepted user's group; if nothing was accepted, the returned
                // collection stays empty.
                if (Addrow)
                {
                    lUserOrganization = new UserOrganization();
                    lUserOrganization.UsrLastName = lLastName;
                    lUserOrganization.UsrFirstName = lFirstName;
                    lUserOrganization.UsrId = lOldUsrId;
                    lUserOrganization.OrganizationCollection = lOrganizationCollection;
                    lUserOrganizations.Add(lUserOrganization);
                }
                return lUserOrganizations;
            }
            catch (Exception lError)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(lError, "UserManager"));
                throw;
            }
            finally
            {
                lDS = null;
                lState = null;
                lUserOrganizations = null;
                lUserOrganization = null;
                lOrganization = null;
                lOrganizationCollection = null;
            }
        }

        /// <summary>
        /// Same as UsrUnAssignedGetAllByUoByWhere, with pUsrIdLogin passed to the query as a
        /// separate argument that is not part of the built fragment.
        /// </summary>
        public UserOrganizations UsrUnAssignedGetAllByUoByWhereByUser(string pUoId, string pUsrLastName, string pUsrFirstName, string pUsrId, string pUsrIdLogin)
        {
            DataService lDS;
            DataTable lState;
            UserOrganizations lUserOrganizations;
            UserOrganization lUserOrganization = null;
            Organization lOrganization;
            OrganizationCollection lOrganizationCollection;
            StringBuilder lStringWhere = new StringBuilder();

            const string LastName = "[UsrDefinition].[UsrLastName]";
            const string FirstName = "[UsrDefinition].[UsrFirstName]";
            const string Id = "[UsrDefinition].[UsrId]";



            // A null last name still produces a LIKE '%%' part.
            if (pUsrLastName != string.Empty)
            {
                lStringWhere.Append(" " + LastName + " LIKE '%" + EscapeSqlLiteral(pUsrLastName) + "%' ");
            }
            if (pUsrFirstName != string.Empty)
            {
                if (lStringWhere.ToString() != string.Empty)
                {
                    lStringWhere.Append(" AND ");
                }
                lStringWhere.Append(" " + FirstName + " LIKE '%" + EscapeSqlLiteral(pUsrFirstName) + "%' ");
            }


            if (pUsrId != string.Empty)
            {
                if (lStringWhere.ToString() != string.Empty)
                {
                    lStringWhere.Append(" AND ");
                }
                // Only quotes in pUsrId are doubled before it is placed in the pattern.
                lStringWhere.Append(" " + Id + " LIKE '%" + EscapeSqlLiteral(pUsrId) + "%' ");
            }


            try
            {
                lDS = new DataService();
                lState = new DataTable();
                JALREVIKDataEncode.EncodeClass objEncode = new JALREVIKDataEncode.EncodeClass();

                lUserOrganizations = new UserOrganizations();
                // The service receives the UO, the built fragment and pUsrIdLogin together.
                lState.Load(lDS.USER_UO_UsrUnAssignedGetAllByUoWhereByUser(pUoId, lStringWhere.ToString(), pUsrIdLogin));
                lOrganization = new Organization();
                lOrganizationCollection = new OrganizationCollection();

                string UsrValidate, retorno, lLastName, lFirstName, lOldUsrId;
                bool Addrow = false;

                lLastName = string.Empty;
                lFirstName = string.Empty;
                lOldUsrId = string.Empty;
                for (int i = 0; i < lState.Rows.Count; i++)
                {
                    UsrValidate = lState.Rows[i]["UsrValidate"].ToString();
                    retorno = objEncode.Decrypt(ref UsrValidate);
                    // Everything except the final character must equal the row's UsrId once
                    // trimmed.
                    string lUsrId = retorno.Substring(0, retorno.Length - 1);
                    retorno = retorno.Remove(0, retorno.Length - 1);

                    // The flag must be exactly "1"; any other final character rejects the row.
                    if (lUsrId.Trim() == lState.Rows[i]["UsrId"].ToString() && retorno == "1")
                    {

                        if (lState.Rows[i]["UsrId"].ToString() != lOldUsrId)
                        {
                            if (Addrow)
                            {
                                lUserOrganization = new UserOrganization();
                                lUserOrganization.UsrLastName = lLastName;
                                lUserOrganization.UsrFirstName = lFirstName;
                                lUserOrganization.UsrId = lOldUsrId;
                                lUserOrganization.OrganizationCollection = lOrganizationCollection;

                                lUserOrganizations.Add(lUserOrganization);

                                lOrganizationCollection = new OrganizationCollection();
                            }
                        }
                        lOrganization = new Organization();
                        lOrganization.OrgId = lState.Rows[i]["OrgId"].ToString();
                        lOrganization.OrgDescription = lState.Rows[i]["OrgDescription"].ToString();
                        lLastName = lState.Rows[i]["UsrLastName"].ToString();
                        lFirstName = lState.Rows[i]["UsrFirstName"].ToString();
                        lOldUsrId = lState.Rows[i]["UsrId"].ToString();
                        Addrow = true;
                        lOrganizationCollection.Add(lOrganization);
                    }
                }
                // Adds the group still open after the loop, but only if some row was accepted.
                if (Addrow)
                {
                    lUserOrganization = new UserOrganization();
                    lUserOrganization.UsrLastName = lLastName;
                    lUserOrganization.UsrFirstName = lFirstName;
                    lUserOrganization.UsrId = lOldUsrId;
                    lUserOrganization.OrganizationCollection = lOrganizationCollection;
                    lUserOrganizations.Add(lUserOrganization);
                }
                return lUserOrganizations;
            }
            catch (Exception lError)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(lError, "UserManager"));
                throw;
            }
            finally
            {
                lDS = null;
                lState = null;
                lUserOrganizations = null;
                lUserOrganization = null;
                lOrganization = null;
                lOrganizationCollection = null;
            }
        }

        #endregion

        /// <summary>
        /// Returns true when the profile query returns at least one row for the given org, UO and
        /// user, and false for an empty result; the row contents are never read. Unlike the other
        /// methods, failures are not sent to the log queue. They are only wrapped, with the
        /// original exception kept as text in the message.
        /// </summary>
        public bool GetStateProfileIsAssignedByUserUoOrg(string pOrgId, string pUoId, string pUserId)
        {
            DataTable lState;
            DataService lDS;
            try
            {
                lState = new DataTable();
                lDS = new DataService();


                // The whole result is loaded into a table even though only its row count is used.
                lState.Load(lDS.USR_UT_ValidateProfilesAssignedByUserUoOrg(pOrgId, pUoId, pUserId));

                if (lState.Rows.Count > 0)
                {
                    return true;
                }
                return false;

            }
            catch (Exception lError)
            {
                throw new Exception("Error: problem when try to consult the state of a Profile is assigned." + "\n\r" + "Detail: " + lError.ToString());
            }
        }
        #endregion
        #endregion
    }
}
