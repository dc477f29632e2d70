/*
 * Manages which organization and operational-unit pairs belong to a profile, reading and writing
 * through DataService and logging failures through LogManagerEngine under the source
 * "UserManager". UoOrgAddToProf loads a profile's current pairs from two stores and edits them in
 * memory: it activates, inserts, deactivates and marks the default. It then saves both tables
 * inside nested transaction scopes, handing the second table to UpdateJalrevikAnalyze. The lookup
 * methods each run one DataService query into a DataTable, and the listing ones fold consecutive
 * rows that share an OrgId into one OrganizationOperationalUnit holding its units. The filtered
 * listings first build a WHERE fragment from an optional org id and description, quoting each
 * value through EscapeSqlLiteral. No state is kept between calls, and each public method creates
 * its own DataService.
 */
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using JALREVIK.BPMSuite.Common.Entities.UserManagerOrganizationOperationalUnit;
using LogManagerEngine = JALREVIK.BPMSuite.Utils.LogManager.Engine;
using Jalrevik.UsrSettings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Transactions;

namespace Jalrevik.ProfUo
{
    /// <summary>
    /// Holds no fields, so any instance behaves the same and every call starts from fresh database
    /// reads.
    /// </summary>
    public class Engine
    {
        #region Public Methods

        /// <summary>
        /// Organizationaly Operationaly UnitsAssigned by Profile
        /// </summary>
        public void UoOrgAddToProf(string pProfId, List<String[]> pUosAssigned, List<String[]> pUosUnAssigned, string[] pOrgDefault)
        {
            // Merges the requested changes into the profile's stored rows. Each entry of
            // pUosAssigned and pUosUnAssigned is read as [0] = OrgId and [1] = UoId and trimmed,
            // and pOrgDefault names the default pair the same way, so every array needs at least
            // two elements or an IndexOutOfRangeException ends the call. Both tables are read
            // first and edited in memory, and they are written back only if a flag below was
            // raised. Any exception is logged and rethrown unchanged, including one already
            // wrapped by UpdateJalrevikAnalyze.
            DataService wDataService;
            DataTable wDataTableJalrevikDev;
            DataTable wDataTableJalrevikAnalyze;
            // Tells whether the current assigned pair still needs a new row; a match in the loop
            // below clears it.
            Boolean wNewAlta;


            // wRegAfectado records edits to the first table and wRegAfectadoPA records edits to
            // the second; either one is enough to trigger the save block.
            Boolean wRegAfectado = false;
            Boolean wRegAfectadoPA = false;
            wNewAlta = true;

            try
            {
                wDataService = new DataService();
                wDataTableJalrevikDev = new DataTable();
                wDataTableJalrevikAnalyze = new DataTable();

                // Rows for the profile in the first store. This table receives the insertions,
                // reactivations, deactivations and OrgDefault values, and it is the one passed to
                // USR_PF_OrgsUosUpdateByProf.
                wDataTableJalrevikDev.Load(wDataService.USR_PF_UoGetAllByProf(pProfId));
                // Rows for the profile in the second store. Only deactivations are applied to it,
                // and its rows are matched on PrfId as well as on the pair.
                wDataTableJalrevikAnalyze.Load(wDataService.USR_PF_UoGetAllByProfFromJalrevikAnalyze(pProfId));

                for (int i = 0; i < pUosAssigned.Count; i++)
                {
                    // Reset for every pair, so a match found for an earlier pair cannot suppress
                    // the insert for this one.
                    wNewAlta = true;
                    String _wOrgId = pUosAssigned[i][0].Trim();
                    String _wUoId = pUosAssigned[i][1].Trim();

                    //Recorro la tabla para ver si el Org y Uo del profile ya existe


                    //---USR_PF_UoGetAllByProf----
                    foreach (DataRow row in wDataTableJalrevikDev.Rows)
                    {
                        //Si existe y su estado es activo + alta = false
                        if (row["OrgId"].ToString().Trim() == _wOrgId
                        && row["UoId"].ToString().Trim() == _wUoId
                        && (Boolean)row["Activo"] == true)
                        {
                            // An active row for this pair already exists, so no row will be
                            // inserted. The (Boolean) cast on Activo needs a non-null boolean in
                            // that column; a DBNull throws InvalidCastException and aborts the
                            // whole call before anything is saved.
                            wNewAlta = false;
                        }

                        // OrgDefault is recomputed on every existing row on every pass, so rows
                        // matching pOrgDefault end with 1 and all others with 0. Row values are
                        // trimmed here, while pOrgDefault is compared exactly as passed. This
                        // happens only inside the assigned loop, so with an empty pUosAssigned no
                        // existing default is changed.
                        if (row["OrgId"].ToString().Trim() == pOrgDefault[0]
                        && row["UoId"].ToString().Trim() == pOrgDefault[1])
                        {
                            row["OrgDefault"] = 1;
                        }
                        else
                        {
                            row["OrgDefault"] = 0;
                        }

                        // Set for every existing row that is visited, so whenever pUosAssigned is
                        // non-empty and the first table has any row, the save block below runs.
                        wRegAfectado = true;
                        //Si existe y su estado es desactivo + alta = true
                        if (row["OrgId"].ToString().Trim() == _wOrgId
                        && row["UoId"].ToString().Trim() == _wUoId
                        && (Boolean)row["Activo"] == false)
                        {
                            // A deactivated row for this pair is switched back on instead of a
                            // second row being inserted. This branch and the one above are
                            // exclusive on Activo, so each matching row changes at most once per
                            // pair.
                            row["Activo"] = true;
                            wNewAlta = false;
                            wRegAfectado = true;
                        }
                    }

                    // A row is inserted only when no row for the pair exists at all. The new row
                    // joins the same table, so if a pair is repeated in pUosAssigned, its next
                    // pass finds the row active and does not insert it twice.
                    if (wNewAlta)
                    {
                        DataRow wDataRow = wDataTableJalrevikDev.NewRow();
                        wDataRow["OrgId"] = _wOrgId;
                        wDataRow["UoId"] = _wUoId;
                        wDataRow["ProfId"] = pProfId;

                        // The trimmed pair is compared with pOrgDefault. For example, pOrgDefault
                        // {"O1","U2"} and pair ("O1","U2") give 1, and any other pair gives 0.
                        if (_wOrgId == pOrgDefault[0]
                        && _wUoId == pOrgDefault[1])
                        {
                            wDataRow["OrgDefault"] = 1;
                        }
                        else
                        {
                            wDataRow["OrgDefault"] = 0;
                        }

                        // New rows always start active.
                        wDataRow["Activo"] = true;
                        // The row is added only to the in-memory table; nothing reaches the
                        // database until USR_PF_OrgsUosUpdateByProf below.
                        wDataTableJalrevikDev.Rows.Add(wDataRow);
                        wRegAfectado = true;
                    }
                }

                //Recorro las uos a desasignar
                for (int i = 0; i < pUosUnAssigned.Count; i++)
                {
                    // This loop runs after the assigned loop. A pair present in both lists is
                    // therefore first activated or inserted and then deactivated here, and it ends
                    // inactive.
                    String _wOrgId = pUosUnAssigned[i][0].Trim();
                    String _wUoId = pUosUnAssigned[i][1].Trim();

                    //---USR_PF_UoGetAllByProf----
                    foreach (DataRow row in wDataTableJalrevikDev.Rows)
                    {
                        // Rows are deactivated rather than deleted. A pair with no active row in
                        // the first table leaves that table untouched, and the flag is not raised.
                        if (row["OrgId"].ToString().Trim() == _wOrgId
                        && row["UoId"].ToString().Trim() == _wUoId
                        && (Boolean)row["Activo"] == true)
                        {
                            row["Activo"] = false;
                            wRegAfectado = true;
                        }
                    }

                    //---USR_PF_UoGetAllByProfFromJalrevikAnalyze-----
                    foreach (DataRow row in wDataTableJalrevikAnalyze.Rows)
                    {
                        // In the second table, a row also matches only when its PrfId column
                        // equals the trimmed pProfId; only rows that are still active are switched
                        // off.
                        if (row["OrgId"].ToString().Trim() == _wOrgId
                        && row["UoId"].ToString().Trim() == _wUoId
                        && row["PrfId"].ToString().Trim() == pProfId.Trim()
                        && (Boolean)row["Activo"] == true)
                        {
                            row["Activo"] = false;
                            wRegAfectadoPA = true;
                        }
                    }
                }

                // When no row changed, both writes and both transaction scopes are skipped.
                if (wRegAfectado || wRegAfectadoPA)
                {
                    // RequiresNew starts a transaction that is independent of any ambient one the
                    // caller holds. The first table is written before the second. If the second
                    // write throws, neither Complete call runs, and disposing this scope rolls
                    // back the first write.
                    using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                    {
                        // Actualizo Developer's UoOrg Profiles
                        wDataService.USR_PF_OrgsUosUpdateByProf(wDataTableJalrevikDev);

                        // Actualizo Analyze's UoOrg Profiles
                        using (TransactionScope scope2 = new TransactionScope(new Transactions().DTCDisponible ? TransactionScopeOption.Required : TransactionScopeOption.Suppress))
                        {
                            // Errors from this call arrive already logged and wrapped in a new
                            // Exception by UpdateJalrevikAnalyze. The catch below logs them again
                            // before rethrowing.
                            this.UpdateJalrevikAnalyze(wDataTableJalrevikAnalyze);
                            // When new Transactions().DTCDisponible is true, the inner scope uses
                            // Required and joins the outer transaction, so both stores commit
                            // together. Otherwise it uses Suppress: the second store's write then
                            // runs outside the transaction and is not undone if the outer scope
                            // later rolls back.
                            scope2.Complete();
                        }
                        // Marks the outer work for commit only after both writes have returned;
                        // the commit itself happens when the using block disposes the scope.
                        scope.Complete();
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is logged under "UserManager" and rethrown with throw;, so the
                // caller sees the original exception type and stack.
                LogManagerEngine.SendToMessageQueue(LogEntityHelper.Fill(exception, "UserManager"));
                throw;
            }
            finally
            {
                wDataService = null;
                wDataTableJalrevikDev = null;
            }
        }
        /// <summary>
        /// Update in Jalrevik Analyze
        /// </summary>
        public void UpdateJalrevikAnalyze(DataTable pDT)
        {
            // Writes the edited second-store table through a DataService of its own. A failure is
            // logged here and replaced by a new System.Exception whose message embeds the original
            // exception's ToString. The thrown type is therefore always Exception, with no inner
            // exception attached.
            try
            {
                DataService wDataService = new DataService();
                // Called from inside the inner scope of UoOrgAddToProf, so whether this write
                // joins the outer transaction depends on the scope option chosen there.
                wDataService.USR_PF_UserUpdateByProfFromJalrevikAnalyze(pDT);
            }
            catch (Exception exception)
            {
                LogManagerEngine.SendToMessageQueue(LogEntityHelper.Fill(exception, "UserManager"));
                // The "\n\r" separator puts the detail text on a new line after the fixed message.
                throw new Exception("Error: problems to try update in JalrevikAnalyze .\n\rDetail: " + exception.ToString());
            }
            finally
            {
            }
        }
        /// <summary>
        /// Returns the Organization and Operational Unit by default
        /// </summary>
        public String[] UoGetDefaultByProf(String pProfId)
        {
            // Returns the default pair as a two-element array whose items come from the first two
            // columns of the first row the query returns, in the query's column order.
            DataTable wDataTableJalrevikAnalyze;
            DataService wDataService;
            // Both items start as empty strings. With no rows, that is what the caller receives,
            // and it must treat this as "no default".
            String[] wOrgUoDefaul = new String[] { string.Empty, string.Empty };

            try
            {
                wDataTableJalrevikAnalyze = new DataTable();
                wDataService = new DataService();

                wDataTableJalrevikAnalyze.Load(wDataService.USR_PF_UoGetDefaultByProf(pProfId));

                if (wDataTableJalrevikAnalyze.Rows.Count > 0)
                {
                    // Example: a first row ("O1", "U3", ...) yields {"O1", "U3"}; later rows and
                    // further columns are ignored. A database null in either column becomes an
                    // empty string through DBNull.ToString.
                    for (int i = 0; i < 2; i++)
                    {
                        wOrgUoDefaul[i] = wDataTableJalrevikAnalyze.Rows[0].ItemArray.GetValue(i).ToString();
                    }
                }
                // The finally block runs after this return value is computed, so clearing the
                // locals does not affect the returned array.
                return wOrgUoDefaul;
            }
            catch (Exception exception)
            {
                LogManagerEngine.SendToMessageQueue(LogEntityHelper.Fill(exception, "UserManager"));
                // The exception is logged and then replaced by a plain Exception carrying the
                // original's text in its message, so the original type is not kept.
                throw new Exception("Error: problems to try return the Organization and Operational Unit by default.\n\rDetail: " + exception.ToString());
            }
            finally
            {
                wDataService = null;
                wDataTableJalrevikAnalyze = null;
            }
        }
        /// <summary>
        /// Returns the state of user assigned by the filter Org/Uo/Profile
        /// </summary>
        /// <param name="pOrgId">Organization</param>
        /// <param name="pUoId">Operational Unit</param>
        /// <param name="pProfId">Profile</param>
        public Boolean GetStateUsersAssigned(String pOrgId, String pUoId, String pProfId)
        {
            // Answers whether the query returns any row at all; the row's contents are never read.
            // A single row holding a count of zero therefore still yields true.
            DataService wDataService;
            DataTable wDataTable;
            try
            {
                wDataTable = new DataTable();
                wDataService = new DataService();

                wDataTable.Load(wDataService.USR_PF_GetCountUserAssigned(pOrgId, pUoId, pProfId));

                return wDataTable.Rows.Count > 0;
            }
            catch (Exception exception)
            {
                // Unlike most methods here, this one wraps the error without logging it first, so
                // only the caller can record it.
                throw new Exception("Error: problem when try to consult the state of a Org-Uo-Prof-Users.\n\rDetail: " + exception.ToString());
            }
        }
        /// <summary>
        /// Returns the state of process assigned by the filter Org/Uo/Profile
        /// </summary>
        /// <param name="pOrgId">Organization</param>
        /// <param name="pUoId">Operational Unit</param>
        /// <param name="pProfId">Profile</param>
        public Boolean GetStateProcessAssigned(String pOrgId, String pUoId, String pProfId)
        {
            // Works like GetStateUsersAssigned but runs the process query. It returns true as soon
            // as one row comes back, whatever that row holds.
            DataService wDataService;
            DataTable wDataTable;
            try
            {
                wDataTable = new DataTable();
                wDataService = new DataService();

                wDataTable.Load(wDataService.USR_PF_GetCountProcessAssigned(pOrgId, pUoId, pProfId));

                return wDataTable.Rows.Count > 0;
            }
            catch (Exception exception)
            {
                // As in GetStateUsersAssigned, no log entry is written before the new Exception is
                // thrown.
                throw new Exception("Error: problem when try to consult the state of a Org-Uo-Prof-Process.\n\rDetail: " + exception.ToString());
            }
        }

        /// <summary>
        /// Returns all Organizationaly Operational Uo that are assigned to a Profile. Returns a collection
        /// </summary>
        /// <param name="pProfId">Profile id</param>
        /// <param name="pUsrId">User Id</param>
        public OrganizationOperationalUnits UoOrgGetAllByProfByUser(String pProfId, String pUsrId)
        {
            // Builds the tree of pairs for a profile and a user. Each OrganizationOperationalUnit
            // holds one OrgId and the units of the consecutive rows that share it. The folding
            // relies on the query returning rows grouped by OrgId; an OrgId that reappears after a
            // different one becomes a second entry. An empty result returns an empty collection,
            // never null.
            DataService wDataService;
            DataTable wDataTable;
            OrganizationOperationalUnits wOrganizationOperationalUnits;
            OrganizationOperationalUnit wOrganizationOperationalUnit;
            OperationalUnits wOperationalUnit;
            OperationalUnitsCollection wOperationalUnitsCollection;

            try
            {
                wDataService = new DataService();
                wDataTable = new DataTable();

                wOrganizationOperationalUnits = new OrganizationOperationalUnits();
                wDataTable.Load(wDataService.USR_PF_UoOrgGetAllByProfByUser(pProfId, pUsrId));

                // The collection created here receives the first org's units, while
                // wOperationalUnit is replaced for every row.
                wOperationalUnit = new OperationalUnits();
                wOperationalUnitsCollection = new OperationalUnitsCollection();

                // These always hold the previous row's org, so a change of OrgId is detected by
                // comparing the current row with them.
                String wOrgId = String.Empty;
                String wOrgDescription = String.Empty;

                for (int r = 0; r < wDataTable.Rows.Count; r++)
                {
                    // Flushes the finished org when the OrgId changes. The r != 0 guard skips the
                    // first row, where wOrgId is still empty and would otherwise flush an org with
                    // no units. Example with rows (O1,U1), (O1,U2), (O2,U3): at r = 2, O1 is added
                    // with U1 and U2.
                    if (wDataTable.Rows[r]["OrgId"].ToString() != wOrgId && r != 0)
                    {
                        wOrganizationOperationalUnit = new OrganizationOperationalUnit();
                        wOrganizationOperationalUnit.OrgId = wOrgId;
                        wOrganizationOperationalUnit.OrgDescription = wOrgDescription;
                        wOrganizationOperationalUnit.OperationalUnitsCollection = wOperationalUnitsCollection;
                        wOrganizationOperationalUnits.Add(wOrganizationOperationalUnit);

                        // A fresh collection lets the flushed org keep only its own units;
                        // otherwise the units of the next org would be added to the same object.
                        wOperationalUnitsCollection = new OperationalUnitsCollection();
                    }

                    // A new unit object is created per row, so each entry in the collection is
                    // distinct.
                    wOperationalUnit = new OperationalUnits();
                    wOperationalUnit.UoId = wDataTable.Rows[r]["UoId"].ToString();
                    wOperationalUnit.UoDescription = wDataTable.Rows[r]["UoDescription"].ToString();

                    // Updated after the change test and before the last-row test, so the last-row
                    // flush uses the current row's org.
                    wOrgId = wDataTable.Rows[r]["OrgId"].ToString();
                    wOrgDescription = wDataTable.Rows[r]["OrgDescription"].ToString();

                    wOperationalUnitsCollection.Add(wOperationalUnit);

                    // Rows.Count - r == 1 holds only on the last row, which has no next row to
                    // trigger a flush. In the example, the final step adds O2 with U3. A
                    // single-row result is flushed here at r = 0.
                    if (wDataTable.Rows.Count - r == 1)
                    {
                        wOrganizationOperationalUnit = new OrganizationOperationalUnit();
                        wOrganizationOperationalUnit.OrgId = wOrgId;
                        wOrganizationOperationalUnit.OrgDescription = wOrgDescription;
                        wOrganizationOperationalUnit.OperationalUnitsCollection = wOperationalUnitsCollection;
                        wOrganizationOperationalUnits.Add(wOrganizationOperationalUnit);

                        wOperationalUnitsCollection = new OperationalUnitsCollection();
                    }
                }
                // The finally block clears only the local references; the returned collection is
                // unaffected.
                return wOrganizationOperationalUnits;
            }
            catch (Exception exception)
            {
                // The exception is logged and rethrown with throw;, keeping its type and stack.
                LogManagerEngine.SendToMessageQueue(LogEntityHelper.Fill(exception, "UserManager"));
                throw;
            }
            finally
            {
                wDataService = null;
                wDataTable = null;
                wOrganizationOperationalUnits = null;
                wOrganizationOperationalUnit = null;
                wOperationalUnit = null;
                wOperationalUnitsCollection = null;
            }
        }

        /// <summary>
        /// Return all unassigned Organizational Uo by profile. Returns a collection
        /// </summary>
        /// <param name="pProfId">Profile id</param>
        public OrganizationOperationalUnits UoUnAssignedGetAllByProf(string pProfId)
        {
            // Groups the profile's unassigned pairs exactly as UoOrgGetAllByProfByUser groups its
            // rows, but with no user filter. The query alone decides what counts as unassigned;
            // this method only reshapes the rows.
            DataService wDataService;
            DataTable wDataTable;
            OrganizationOperationalUnits wOrganizationOperationalUnits;
            OrganizationOperationalUnit wOrganizationOperationalUnit;
            OperationalUnits wOperationalUnit;
            OperationalUnitsCollection wOperationalUnitsCollection;

            try
            {
                wDataService = new DataService();
                wDataTable = new DataTable();

                wOrganizationOperationalUnits = new OrganizationOperationalUnits();
                wDataTable.Load(wDataService.USR_PF_UoUnAssignedGetAllByProf(pProfId));

                wOperationalUnit = new OperationalUnits();
                wOperationalUnitsCollection = new OperationalUnitsCollection();

                String wOrgId = String.Empty;
                String wOrgDescription = String.Empty;

                for (int r = 0; r < wDataTable.Rows.Count; r++)
                {
                    // Flushes the previous org on an OrgId change, and skips the first row because
                    // nothing has been collected yet.
                    if (wDataTable.Rows[r]["OrgId"].ToString() != wOrgId && r != 0)
                    {
                        wOrganizationOperationalUnit = new OrganizationOperationalUnit();
                        wOrganizationOperationalUnit.OrgId = wOrgId;
                        wOrganizationOperationalUnit.OrgDescription = wOrgDescription;
                        wOrganizationOperationalUnit.OperationalUnitsCollection = wOperationalUnitsCollection;
                        wOrganizationOperationalUnits.Add(wOrganizationOperationalUnit);

                        wOperationalUnitsCollection = new OperationalUnitsCollection();
                    }

                    // Each row contributes exactly one unit to the current org's collection.
                    wOperationalUnit = new OperationalUnits();
                    wOperationalUnit.UoId = wDataTable.Rows[r]["UoId"].ToString();
                    wOperationalUnit.UoDescription = wDataTable.Rows[r]["UoDescription"].ToString();

                    wOrgId = wDataTable.Rows[r]["OrgId"].ToString();
                    wOrgDescription = wDataTable.Rows[r]["OrgDescription"].ToString();

                    wOperationalUnitsCollection.Add(wOperationalUnit);

                    // Last-row flush; without it, the final org would be missing from the result,
                    // and a single-row result would return empty.
                    if (wDataTable.Rows.Count - r == 1)
                    {
                        wOrganizationOperationalUnit = new OrganizationOperationalUnit();
                        wOrganizationOperationalUnit.OrgId = wOrgId;
                        wOrganizationOperationalUnit.OrgDescription = wOrgDescription;
                        wOrganizationOperationalUnit.OperationalUnitsCollection = wOperationalUnitsCollection;
                        wOrganizationOperationalUnits.Add(wOrganizationOperationalUnit);
                        wOperationalUnitsCollection = new OperationalUnitsCollection();
                    }
                }
                return wOrganizationOperationalUnits;
            }
            catch (Exception exception)
            {
                LogManagerEngine.SendToMessageQueue(LogEntityHelper.Fill(exception, "UserManager"));
                // Logged and rethrown unchanged.
                throw;
            }
            finally
            {
                wDataService = null;
                wDataTable = null;
                wOrganizationOperationalUnits = null;
                wOrganizationOperationalUnit = null;
                wOperationalUnit = null;
                wOperationalUnitsCollection = null;
            }
        }

        /// <summary>
        /// Return all unassigned Organizational Uo by profile by user. Returns a collection
        /// </summary>
        /// <param name="pProfId">Profile id</param>
        /// <param name="pUsrId">User id</param>
        public OrganizationOperationalUnits UoUnAssignedGetAllByProfByUser(string pProfId, string pUsrId)
        {
            // Unassigned pairs for the profile, narrowed by pUsrId inside the query. The result
            // shape, the grouping and the empty-result behavior are those of
            // UoUnAssignedGetAllByProf.
            DataService wDataService;
            DataTable wDataTable;
            OrganizationOperationalUnits wOrganizationOperationalUnits;
            OrganizationOperationalUnit wOrganizationOperationalUnit;
            OperationalUnits wOperationalUnit;
            OperationalUnitsCollection wOperationalUnitsCollection;

            try
            {
                wDataService = new DataService();
                wDataTable = new DataTable();
                wOrganizationOperationalUnits = new OrganizationOperationalUnits();

                // pUsrId goes to the query as its own argument; this method does not check it.
                wDataTable.Load(wDataService.USR_PF_UoUnAssignedGetAllByProfByUser(pProfId, pUsrId));

                wOperationalUnit = new OperationalUnits();
                wOperationalUnitsCollection = new OperationalUnitsCollection();

                String wOrgId = String.Empty;
                String wOrgDescription = String.Empty;

                for (int r = 0; r < wDataTable.Rows.Count; r++)
                {
                    // An OrgId change closes the previous org. The rows must arrive with each
                    // OrgId contiguous, or the same org is split into several entries.
                    if (wDataTable.Rows[r]["OrgId"].ToString() != wOrgId && r != 0)
                    {
                        wOrganizationOperationalUnit = new OrganizationOperationalUnit();
                        wOrganizationOperationalUnit.OrgId = wOrgId;
                        wOrganizationOperationalUnit.OrgDescription = wOrgDescription;
                        wOrganizationOperationalUnit.OperationalUnitsCollection = wOperationalUnitsCollection;
                        wOrganizationOperationalUnits.Add(wOrganizationOperationalUnit);

                        wOperationalUnitsCollection = new OperationalUnitsCollection();
                    }

                    wOperationalUnit = new OperationalUnits();
                    wOperationalUnit.UoId = wDataTable.Rows[r]["UoId"].ToString();
                    wOperationalUnit.UoDescription = wDataTable.Rows[r]["UoDescription"].ToString();

                    wOrgId = wDataTable.Rows[r]["OrgId"].ToString();
                    wOrgDescription = wDataTable.Rows[r]["OrgDescription"].ToString();

                    wOperationalUnitsCollection.Add(wOperationalUnit);

                    // Adds the last org, which no later row could close.
                    if (wDataTable.Rows.Count - r == 1)
                    {
                        wOrganizationOperationalUnit = new OrganizationOperationalUnit();
                        wOrganizationOperationalUnit.OrgId = wOrgId;
                        wOrganizationOperationalUnit.OrgDescription = wOrgDescription;
                        wOrganizationOperationalUnit.OperationalUnitsCollection = wOperationalUnitsCollection;
                        wOrganizationOperationalUnits.Add(wOrganizationOperationalUnit);
                        wOperationalUnitsCollection = new OperationalUnitsCollection();
                    }
                }
                return wOrganizationOperationalUnits;
            }
            catch (Exception exception)
            {
                LogManagerEngine.SendToMessageQueue(LogEntityHelper.Fill(exception, "UserManager"));
                throw;
            }
            finally
            {
                wDataService = null;
                wDataTable = null;
                wOrganizationOperationalUnits = null;
                wOrganizationOperationalUnit = null;
                wOperationalUnit = null;
                wOperationalUnitsCollection = null;
            }
        }

        /// <summary>
        /// Return all unassigned Organizational Uo by where by profile. Returns a collection
        /// </summary>
        /// <param name="pProfId">Profile id</param>
        public OrganizationOperationalUnits UoUnAssignedGetAllByWhereByProf(String pProfId, String pOrgId, String pOrgDescription)
        {
            // Unassigned pairs filtered by optional substrings of the org id and the org
            // description. Each filter is tested against string.Empty, so a null argument is still
            // treated as a filter: EscapeSqlLiteral returns null, and the concatenation yields
            // LIKE '%%', which matches every non-null value.
            DataService wDataService;
            DataTable wDataTable;
            OrganizationOperationalUnits wOrganizationOperationalUnits;
            OrganizationOperationalUnit wOrganizationOperationalUnit;
            OperationalUnits wOperationalUnit;
            OperationalUnitsCollection wOperationalUnitsCollection;
            StringBuilder wSQLWhere;
            String wOrgId;
            String wOrgDescription;
            // Select para obtener los registros para pintar el tree
            String wSQLOrgId = "[UsrOrgDefinition].[OrgId]";
            // The column names are fixed text, so only the caller's values go through
            // EscapeSqlLiteral.
            String wSQLOrgDescription = "[UsrOrgDefinition].[OrgDescription]";

            wSQLWhere = new StringBuilder();

            if (pOrgId != string.Empty)
            {
                // Example: pOrgId "A'B" appends " [UsrOrgDefinition].[OrgId] LIKE '%A''B%' "; the
                // doubled quote keeps the value inside its literal, and the % on both sides make
                // it a substring match.
                wSQLWhere.Append(" " + wSQLOrgId + " LIKE '%" + EscapeSqlLiteral(pOrgId) + "%' ");
            }

            if (pOrgDescription != string.Empty)
            {
                // AND is inserted only when the org id condition has already been written. With
                // both filters empty, the fragment stays an empty string.
                if (wSQLWhere.ToString() != string.Empty)
                {
                    wSQLWhere.Append(" AND ");
                }

                wSQLWhere.Append(" " + wSQLOrgDescription + " LIKE '%" + EscapeSqlLiteral(pOrgDescription) + "%' ");
            }

            try
            {
                wDataService = new DataService();
                wDataTable = new DataTable();
                wOrganizationOperationalUnits = new OrganizationOperationalUnits();

                // The finished fragment is passed to the query as text, beside the profile id.
                wDataTable.Load(wDataService.USR_PF_UoUnAssignedGetAllByWhereByProf(pProfId, wSQLWhere.ToString()));

                wOperationalUnit = new OperationalUnits();
                wOperationalUnitsCollection = new OperationalUnitsCollection();

                wOrgId = string.Empty;
                wOrgDescription = string.Empty;

                for (int r = 0; r < wDataTable.Rows.Count; r++)
                {
                    // From here on, the grouping is the same as in the unfiltered listings: a new
                    // OrgId closes the previous org, except on the first row.
                    if (wDataTable.Rows[r]["OrgId"].ToString() != wOrgId && r != 0)
                    {
                        wOrganizationOperationalUnit = new OrganizationOperationalUnit();
                        wOrganizationOperationalUnit.OrgId = wOrgId;
                        wOrganizationOperationalUnit.OrgDescription = wOrgDescription;
                        wOrganizationOperationalUnit.OperationalUnitsCollection = wOperationalUnitsCollection;
                        wOrganizationOperationalUnits.Add(wOrganizationOperationalUnit);

                        wOperationalUnitsCollection = new OperationalUnitsCollection();
                    }

                    wOperationalUnit = new OperationalUnits();
                    wOperationalUnit.UoId = wDataTable.Rows[r]["UoId"].ToString();
                    wOperationalUnit.UoDescription = wDataTable.Rows[r]["UoDescription"].ToString();

                    wOrgId = wDataTable.Rows[r]["OrgId"].ToString();
                    wOrgDescription = wDataTable.Rows[r]["OrgDescription"].ToString();

                    wOperationalUnitsCollection.Add(wOperationalUnit);

                    // The last row closes the final org.
                    if (wDataTable.Rows.Count - r == 1)
                    {
                        wOrganizationOperationalUnit = new OrganizationOperationalUnit();
                        wOrganizationOperationalUnit.OrgId = wOrgId;
                        wOrganizationOperationalUnit.OrgDescription = wOrgDescription;
                        wOrganizationOperationalUnit.OperationalUnitsCollection = wOperationalUnitsCollection;
                        wOrganizationOperationalUnits.Add(wOrganizationOperationalUnit);

                        wOperationalUnitsCollection = new OperationalUnitsCollection();
                    }
                }
                return wOrganizationOperationalUnits;
            }
            catch (Exception exception)
            {
                LogManagerEngine.SendToMessageQueue(LogEntityHelper.Fill(exception, "UserManager"));
                // Logged and rethrown unchanged; errors from building the fragment above would
                // occur outside this try and would not be logged.
                throw;
            }
            finally
            {
                wDataService = null;
                wDataTable = null;
                wOrganizationOperationalUnits = null;
                wOrganizationOperationalUnit = null;
                wOperationalUnit = null;
                wOperationalUnitsCollection = null;
            }
        }

        /// <summary>
        /// Return all unassigned Organizational Uo by where by profile by user. Returns a collection
        /// </summary>
        /// <param name="pProfId">Profile id</param>
        /// <param name="pOrgId">Org id</param>
        /// <param name="pOrgDescription">Org Description</param>
        /// <param name="pUsrId">User id</param>
        public OrganizationOperationalUnits UoUnAssignedGetAllByWhereByProfByUser(string pProfId, string pOrgId, string pOrgDescription, string pUsrId)
        {
            // Combines the text filters of UoUnAssignedGetAllByWhereByProf with the user filter.
            // pUsrId is passed to the query as a separate argument and never goes into the WHERE
            // fragment.
            DataService wDataService;
            DataTable wDataTable;
            OrganizationOperationalUnits wOrganizationOperationalUnits;
            OrganizationOperationalUnit wOrganizationOperationalUnit;
            OperationalUnits wOperationalUnit;
            OperationalUnitsCollection wOperationalUnitsCollection;
            StringBuilder wSQLWhere;
            String wOrgId;
            String wOrgDescription;
            // Select para obtener los registros para pintar el tree
            String wSQLOrgId = "[UsrOrgDefinition].[OrgId]";
            String wSQLOrgDescription = "[UsrOrgDefinition].[OrgDescription]";

            wSQLWhere = new StringBuilder();

            if (pOrgId != string.Empty)
            {
                // Example with both filters, "x" and "y": the fragment becomes "
                // [UsrOrgDefinition].[OrgId] LIKE '%x%'  AND  [UsrOrgDefinition].[OrgDescription]
                // LIKE '%y%' ", and the extra spaces do no harm in SQL.
                wSQLWhere.Append(" " + wSQLOrgId + " LIKE '%" + EscapeSqlLiteral(pOrgId) + "%' ");
            }

            if (pOrgDescription != string.Empty)
            {
                if (wSQLWhere.ToString() != string.Empty)
                {
                    // This check looks at the text built so far, so AND never leads the fragment
                    // when only the description is given.
                    wSQLWhere.Append(" AND ");
                }

                wSQLWhere.Append(" " + wSQLOrgDescription + " LIKE '%" + EscapeSqlLiteral(pOrgDescription) + "%' ");
            }

            try
            {
                wDataService = new DataService();
                wDataTable = new DataTable();
                wOrganizationOperationalUnits = new OrganizationOperationalUnits();

                // The argument order here is profile, fragment, user.
                wDataTable.Load(wDataService.USR_PF_UoUnAssignedGetAllByWhereByProfByUser(pProfId, wSQLWhere.ToString(), pUsrId));

                wOperationalUnit = new OperationalUnits();
                wOperationalUnitsCollection = new OperationalUnitsCollection();

                wOrgId = string.Empty;
                wOrgDescription = string.Empty;

                for (int r = 0; r < wDataTable.Rows.Count; r++)
                {
                    // Closes the previous org on an OrgId change; the first row only starts the
                    // first group.
                    if (wDataTable.Rows[r]["OrgId"].ToString() != wOrgId && r != 0)
                    {
                        wOrganizationOperationalUnit = new OrganizationOperationalUnit();
                        wOrganizationOperationalUnit.OrgId = wOrgId;
                        wOrganizationOperationalUnit.OrgDescription = wOrgDescription;
                        wOrganizationOperationalUnit.OperationalUnitsCollection = wOperationalUnitsCollection;
                        wOrganizationOperationalUnits.Add(wOrganizationOperationalUnit);

                        wOperationalUnitsCollection = new OperationalUnitsCollection();
                    }

                    wOperationalUnit = new OperationalUnits();
                    wOperationalUnit.UoId = wDataTable.Rows[r]["UoId"].ToString();
                    wOperationalUnit.UoDescription = wDataTable.Rows[r]["UoDescription"].ToString();

                    wOrgId = wDataTable.Rows[r]["OrgId"].ToString();
                    wOrgDescription = wDataTable.Rows[r]["OrgDescription"].ToString();

                    wOperationalUnitsCollection.Add(wOperationalUnit);

                    // Closes the last org, so the result holds every org present in the rows.
                    if (wDataTable.Rows.Count - r == 1)
                    {
                        wOrganizationOperationalUnit = new OrganizationOperationalUnit();
                        wOrganizationOperationalUnit.OrgId = wOrgId;
                        wOrganizationOperationalUnit.OrgDescription = wOrgDescription;
                        wOrganizationOperationalUnit.OperationalUnitsCollection = wOperationalUnitsCollection;
                        wOrganizationOperationalUnits.Add(wOrganizationOperationalUnit);

                        wOperationalUnitsCollection = new OperationalUnitsCollection();
                    }
                }
                return wOrganizationOperationalUnits;
            }
            catch (Exception exception)
            {
                LogManagerEngine.SendToMessageQueue(LogEntityHelper.Fill(exception, "UserManager"));
                throw;
            }
            finally
            {
                wDataService = null;
                wDataTable = null;
                wOrganizationOperationalUnits = null;
                wOrganizationOperationalUnit = null;
                wOperationalUnit = null;
                wOperationalUnitsCollection = null;
            }
        }

        /// <summary>
        /// Return all assigned by profile Organizational Uo. Returns a collection
        /// </summary>
        /// <param name="pProfId">Profile id</param>
        public OrganizationOperationalUnits UoAssignedGetAllByProf(string pProfId)
        {
            // The profile's assigned pairs with no user filter. This mirrors
            // UoUnAssignedGetAllByProf with the assigned query in place of the unassigned one.
            DataService wDataService;
            DataTable wDataTable;
            OrganizationOperationalUnits wOrganizationOperationalUnits;
            OrganizationOperationalUnit wOrganizationOperationalUnit;
            OperationalUnits wOperationalUnit;
            OperationalUnitsCollection wOperationalUnitsCollection;

            try
            {
                wDataService = new DataService();
                wDataTable = new DataTable();

                wOrganizationOperationalUnits = new OrganizationOperationalUnits();
                // An empty result leaves the collection created above empty, and it is still
                // returned.
                wDataTable.Load(wDataService.USR_PF_UoAssignedGetAllByProf(pProfId));

                wOperationalUnit = new OperationalUnits();
                wOperationalUnitsCollection = new OperationalUnitsCollection();

                String wOrgId = String.Empty;
                String wOrgDescription = String.Empty;

                for (int r = 0; r < wDataTable.Rows.Count; r++)
                {
                    // A new OrgId closes the previous org and starts a fresh unit collection.
                    if (wDataTable.Rows[r]["OrgId"].ToString() != wOrgId && r != 0)
                    {
                        wOrganizationOperationalUnit = new OrganizationOperationalUnit();
                        wOrganizationOperationalUnit.OrgId = wOrgId;
                        wOrganizationOperationalUnit.OrgDescription = wOrgDescription;
                        wOrganizationOperationalUnit.OperationalUnitsCollection = wOperationalUnitsCollection;
                        wOrganizationOperationalUnits.Add(wOrganizationOperationalUnit);

                        wOperationalUnitsCollection = new OperationalUnitsCollection();
                    }

                    wOperationalUnit = new OperationalUnits();
                    wOperationalUnit.UoId = wDataTable.Rows[r]["UoId"].ToString();
                    wOperationalUnit.UoDescription = wDataTable.Rows[r]["UoDescription"].ToString();

                    wOrgId = wDataTable.Rows[r]["OrgId"].ToString();
                    wOrgDescription = wDataTable.Rows[r]["OrgDescription"].ToString();

                    wOperationalUnitsCollection.Add(wOperationalUnit);

                    // The final row triggers the last flush.
                    if (wDataTable.Rows.Count - r == 1)
                    {
                        wOrganizationOperationalUnit = new OrganizationOperationalUnit();
                        wOrganizationOperationalUnit.OrgId = wOrgId;
                        wOrganizationOperationalUnit.OrgDescription = wOrgDescription;
                        wOrganizationOperationalUnit.OperationalUnitsCollection = wOperationalUnitsCollection;
                        wOrganizationOperationalUnits.Add(wOrganizationOperationalUnit);

                        wOperationalUnitsCollection = new OperationalUnitsCollection();
                    }
                }
                return wOrganizationOperationalUnits;
            }
            catch (Exception exception)
            {
                LogManagerEngine.SendToMessageQueue(LogEntityHelper.Fill(exception, "UserManager"));
                throw;
            }
            finally
            {
                wDataService = null;
                wDataTable = null;
                wOrganizationOperationalUnits = null;
                wOrganizationOperationalUnit = null;
                wOperationalUnit = null;
                wOperationalUnitsCollection = null;
            }
        }

        /// <summary>
        /// Return all assigned by profile by user Organizational Uo. Returns a collection
        /// </summary>
        /// <param name="pProfId">Profile id</param>
        /// <param name="pUsrId">User Id</param>
        public OrganizationOperationalUnits UoAssignedGetAllByProfByUser(string pProfId, string pUsrId)
        {
            // The profile's assigned pairs narrowed by user. Compared with
            // UoOrgGetAllByProfByUser, it calls a different DataService query with the same two
            // arguments, and the reshaping of rows is identical.
            DataService wDataService;
            DataTable wDataTable;
            OrganizationOperationalUnits wOrganizationOperationalUnits;
            OrganizationOperationalUnit wOrganizationOperationalUnit;
            OperationalUnits wOperationalUnit;
            OperationalUnitsCollection wOperationalUnitsCollection;

            try
            {
                wDataService = new DataService();
                wDataTable = new DataTable();

                wOrganizationOperationalUnits = new OrganizationOperationalUnits();
                wDataTable.Load(wDataService.USR_PF_UoAssignedGetAllByProfByUser(pProfId, pUsrId));

                wOperationalUnit = new OperationalUnits();
                wOperationalUnitsCollection = new OperationalUnitsCollection();

                String wOrgId = String.Empty;
                String wOrgDescription = String.Empty;

                for (int r = 0; r < wDataTable.Rows.Count; r++)
                {
                    // Org boundaries are found by comparing each row's OrgId with the previous
                    // row's.
                    if (wDataTable.Rows[r]["OrgId"].ToString() != wOrgId && r != 0)
                    {
                        wOrganizationOperationalUnit = new OrganizationOperationalUnit();
                        wOrganizationOperationalUnit.OrgId = wOrgId;
                        wOrganizationOperationalUnit.OrgDescription = wOrgDescription;
                        wOrganizationOperationalUnit.OperationalUnitsCollection = wOperationalUnitsCollection;
                        wOrganizationOperationalUnits.Add(wOrganizationOperationalUnit);

                        wOperationalUnitsCollection = new OperationalUnitsCollection();
                    }

                    wOperationalUnit = new OperationalUnits();
                    wOperationalUnit.UoId = wDataTable.Rows[r]["UoId"].ToString();
                    wOperationalUnit.UoDescription = wDataTable.Rows[r]["UoDescription"].ToString();

                    wOrgId = wDataTable.Rows[r]["OrgId"].ToString();
                    wOrgDescription = wDataTable.Rows[r]["OrgDescription"].ToString();

                    wOperationalUnitsCollection.Add(wOperationalUnit);

                    // Adds the last org, whose group has no following row to close it.
                    if (wDataTable.Rows.Count - r == 1)
                    {
                        wOrganizationOperationalUnit = new OrganizationOperationalUnit();
                        wOrganizationOperationalUnit.OrgId = wOrgId;
                        wOrganizationOperationalUnit.OrgDescription = wOrgDescription;
                        wOrganizationOperationalUnit.OperationalUnitsCollection = wOperationalUnitsCollection;
                        wOrganizationOperationalUnits.Add(wOrganizationOperationalUnit);

                        wOperationalUnitsCollection = new OperationalUnitsCollection();
                    }
                }
                return wOrganizationOperationalUnits;
            }
            catch (Exception exception)
            {
                LogManagerEngine.SendToMessageQueue(LogEntityHelper.Fill(exception, "UserManager"));
                throw;
            }
            finally
            {
                wDataService = null;
                wDataTable = null;
                wOrganizationOperationalUnits = null;
                wOrganizationOperationalUnit = null;
                wOperationalUnit = null;
                wOperationalUnitsCollection = null;
            }
        }

        /// <summary>
        /// Return all assigned by profile by where Organizational Uo. Returns a collection
        /// </summary>
        /// <param name="pProfId">Profile id</param>
        public OrganizationOperationalUnits UoAssignedGetAllByWhereByProf(String pProfId, String pOrgId, String pOrgDescription)
        {
            // The profile's assigned pairs filtered by optional org id and description substrings,
            // built the same way as in UoUnAssignedGetAllByWhereByProf. Only the query called
            // differs.
            DataService wDataService;
            DataTable wDataTable;
            OrganizationOperationalUnits wOrganizationOperationalUnits;
            OrganizationOperationalUnit wOrganizationOperationalUnit;
            OperationalUnits wOperationalUnit;
            OperationalUnitsCollection wOperationalUnitsCollection;
            StringBuilder wSQLWhere;
            String wOrgId;
            String wOrgDescription;
            // Select para obtener los registros para pintar el tree
            String wSQLOrgId = "[UsrOrgDefinition].[OrgId]";
            String wSQLOrgDescription = "[UsrOrgDefinition].[OrgDescription]";

            wSQLWhere = new StringBuilder();

            if (pOrgId != string.Empty)
            {
                // Single quotes in pOrgId are doubled before the value is placed between '%' and
                // '%'.
                wSQLWhere.Append(" " + wSQLOrgId + " LIKE '%" + EscapeSqlLiteral(pOrgId) + "%' ");
            }

            if (pOrgDescription != string.Empty)
            {
                // AND joins the two conditions only when both are present.
                if (wSQLWhere.ToString() != string.Empty)
                {
                    wSQLWhere.Append(" AND ");
                }

                wSQLWhere.Append(" " + wSQLOrgDescription + " LIKE '%" + EscapeSqlLiteral(pOrgDescription) + "%' ");
            }

            try
            {
                wDataService = new DataService();
                wDataTable = new DataTable();
                wOrganizationOperationalUnits = new OrganizationOperationalUnits();

                // When neither filter is given, the empty fragment is passed on unchanged.
                wDataTable.Load(wDataService.USR_PF_UoAssignedGetAllByWhereByProf(pProfId, wSQLWhere.ToString()));

                wOperationalUnit = new OperationalUnits();
                wOperationalUnitsCollection = new OperationalUnitsCollection();

                wOrgId = string.Empty;
                wOrgDescription = string.Empty;

                for (int r = 0; r < wDataTable.Rows.Count; r++)
                {
                    // Grouping by contiguous OrgId, as in the other listings.
                    if (wDataTable.Rows[r]["OrgId"].ToString() != wOrgId && r != 0)
                    {
                        wOrganizationOperationalUnit = new OrganizationOperationalUnit();
                        wOrganizationOperationalUnit.OrgId = wOrgId;
                        wOrganizationOperationalUnit.OrgDescription = wOrgDescription;
                        wOrganizationOperationalUnit.OperationalUnitsCollection = wOperationalUnitsCollection;
                        wOrganizationOperationalUnits.Add(wOrganizationOperationalUnit);

                        wOperationalUnitsCollection = new OperationalUnitsCollection();
                    }

                    wOperationalUnit = new OperationalUnits();
                    wOperationalUnit.UoId = wDataTable.Rows[r]["UoId"].ToString();
                    wOperationalUnit.UoDescription = wDataTable.Rows[r]["UoDescription"].ToString();

                    wOrgId = wDataTable.Rows[r]["OrgId"].ToString();
                    wOrgDescription = wDataTable.Rows[r]["OrgDescription"].ToString();

                    wOperationalUnitsCollection.Add(wOperationalUnit);

                    // Last-row flush.
                    if (wDataTable.Rows.Count - r == 1)
                    {
                        wOrganizationOperationalUnit = new OrganizationOperationalUnit();
                        wOrganizationOperationalUnit.OrgId = wOrgId;
                        wOrganizationOperationalUnit.OrgDescription = wOrgDescription;
                        wOrganizationOperationalUnit.OperationalUnitsCollection = wOperationalUnitsCollection;
                        wOrganizationOperationalUnits.Add(wOrganizationOperationalUnit);
                        wOperationalUnitsCollection = new OperationalUnitsCollection();
                    }
                }
                return wOrganizationOperationalUnits;
            }
            catch (Exception exception)
            {
                LogManagerEngine.SendToMessageQueue(LogEntityHelper.Fill(exception, "UserManager"));
                throw;
            }
            finally
            {
                wDataService = null;
                wDataTable = null;
                wOrganizationOperationalUnits = null;
                wOrganizationOperationalUnit = null;
                wOperationalUnit = null;
                wOperationalUnitsCollection = null;
            }
        }

        /// <summary>
        /// Return all assigned by profile by where by user Organizational Uo. Returns a collection
        /// </summary>
        /// <param name="pProfId">Profile id</param>
        /// <param name="pOrgId">Org id</param>
        /// <param name="pOrgDescription">Org Description</param>
        /// <param name="pUsrId">User Id</param>
        public OrganizationOperationalUnits UoAssignedGetAllByWhereByProfByUser(String pProfId, String pOrgId, String pOrgDescription, String pUsrId)
        {
            // The assigned pairs for a profile and user, filtered by optional org id and
            // description substrings. pUsrId is passed separately, after the fragment.
            DataService wDataService;
            DataTable wDataTable;
            OrganizationOperationalUnits wOrganizationOperationalUnits;
            OrganizationOperationalUnit wOrganizationOperationalUnit;
            OperationalUnits wOperationalUnit;
            OperationalUnitsCollection wOperationalUnitsCollection;
            StringBuilder wSQLWhere;
            String wOrgId;
            String wOrgDescription;
            // Select para obtener los registros para pintar el tree
            String wSQLOrgId = "[UsrOrgDefinition].[OrgId]";
            String wSQLOrgDescription = "[UsrOrgDefinition].[OrgDescription]";

            wSQLWhere = new StringBuilder();

            if (pOrgId != string.Empty)
            {
                // pOrgId is escaped and wrapped in % wildcards.
                wSQLWhere.Append(" " + wSQLOrgId + " LIKE '%" + EscapeSqlLiteral(pOrgId) + "%' ");
            }

            if (pOrgDescription != string.Empty)
            {
                // Prevents a leading AND when only the description filter is given.
                if (wSQLWhere.ToString() != string.Empty)
                {
                    wSQLWhere.Append(" AND ");
                }

                wSQLWhere.Append(" " + wSQLOrgDescription + " LIKE '%" + EscapeSqlLiteral(pOrgDescription) + "%' ");
            }

            try
            {
                wDataService = new DataService();
                wDataTable = new DataTable();
                wOrganizationOperationalUnits = new OrganizationOperationalUnits();

                // Arguments are passed in the order profile, fragment, user, matching the query's
                // parameter order.
                wDataTable.Load(wDataService.USR_PF_UoAssignedGetAllByWhereByProfByUser(pProfId, wSQLWhere.ToString(), pUsrId));

                wOperationalUnit = new OperationalUnits();
                wOperationalUnitsCollection = new OperationalUnitsCollection();

                wOrgId = string.Empty;
                wOrgDescription = string.Empty;

                for (int r = 0; r < wDataTable.Rows.Count; r++)
                {
                    // An OrgId change ends the previous group, except on the first row.
                    if (wDataTable.Rows[r]["OrgId"].ToString() != wOrgId && r != 0)
                    {
                        wOrganizationOperationalUnit = new OrganizationOperationalUnit();
                        wOrganizationOperationalUnit.OrgId = wOrgId;
                        wOrganizationOperationalUnit.OrgDescription = wOrgDescription;
                        wOrganizationOperationalUnit.OperationalUnitsCollection = wOperationalUnitsCollection;
                        wOrganizationOperationalUnits.Add(wOrganizationOperationalUnit);

                        wOperationalUnitsCollection = new OperationalUnitsCollection();
                    }

                    wOperationalUnit = new OperationalUnits();
                    wOperationalUnit.UoId = wDataTable.Rows[r]["UoId"].ToString();
                    wOperationalUnit.UoDescription = wDataTable.Rows[r]["UoDescription"].ToString();

                    wOrgId = wDataTable.Rows[r]["OrgId"].ToString();
                    wOrgDescription = wDataTable.Rows[r]["OrgDescription"].ToString();

                    wOperationalUnitsCollection.Add(wOperationalUnit);

                    // Only the last row reaches this flush, so the final org is added exactly
                    // once.
                    if (wDataTable.Rows.Count - r == 1)
                    {
                        wOrganizationOperationalUnit = new OrganizationOperationalUnit();
                        wOrganizationOperationalUnit.OrgId = wOrgId;
                        wOrganizationOperationalUnit.OrgDescription = wOrgDescription;
                        wOrganizationOperationalUnit.OperationalUnitsCollection = wOperationalUnitsCollection;
                        wOrganizationOperationalUnits.Add(wOrganizationOperationalUnit);

                        wOperationalUnitsCollection = new OperationalUnitsCollection();
                    }
                }
                return wOrganizationOperationalUnits;
            }
            catch (Exception exception)
            {
                LogManagerEngine.SendToMessageQueue(LogEntityHelper.Fill(exception, "UserManager"));
                throw;
            }
            finally
            {
                wDataService = null;
                wDataTable = null;
                wOrganizationOperationalUnits = null;
                wOrganizationOperationalUnit = null;
                wOperationalUnit = null;
                wOperationalUnitsCollection = null;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Doubles single quotes so the value stays inside its SQL string literal
        /// </summary>
        private static String EscapeSqlLiteral(String pValue)
        {
            // Example: "a'b" becomes "a''b". A null input is returned as null, and the callers'
            // string concatenation then leaves nothing between the % signs.
            return pValue == null ? null : pValue.Replace("'", "''");
        }

        #endregion
    }
}
