/*
 * Applies a profile's requested service assignments and unassignments and lists its assigned
 * services, using DataService for all database work. SvcsAddToProfile loads the profile's relation
 * rows into a DataTable, reactivates or adds rows for assigned entries, deactivates rows for
 * unassigned ones, and writes the table back in one batch only when something changed. Each
 * service entry is a string array of service id, OrgId and UoId, and rows are matched on all
 * three. Both methods log failures to the message queue and rethrow them unchanged.
 */
using System;
using System.Data;
using System.Collections.Generic;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using JALREVIK.BPMSuite.Utils.LogManager;

namespace Jalrevik.ProfSvcWnds
{
    public class Engine
    {
        #region Routines

        /// <summary>
        /// Entries in both lists need at least three elements, the first an integer string; a
        /// non-numeric id makes int.Parse throw, which is logged and rethrown before anything is
        /// saved.
        /// </summary>
        public void SvcsAddToProfile(string pProfId, List<string[]> pSvcsAssigned, List<string[]> pSvcsUnAssigned)
        {
            #region Variables and Constants
            DataService objDataService;
            DataTable dtProfSvcWnds;
            string svcOrgId, svcUoId, profId; int svcId;
            bool isNew = true;
            bool mustUpdate = false;
            #endregion

            // Trimmed outside the try, so a null pProfId throws NullReferenceException without
            // being logged.
            profId = pProfId.Trim();

            try
            {
                // for to process the solicited Services to assign to the Profile.
                // It uses the FIFO desing.
                objDataService = new DataService();
                dtProfSvcWnds = new DataTable();
                dtProfSvcWnds.Load(objDataService.USR_SW_SvcsGetAllByProf(profId));

                for (int i = 0; i < pSvcsAssigned.Count; i++)
                {
                    // Reset for each entry; every row is scanned rather than stopping at the first
                    // match.
                    isNew = true;
                    svcId = int.Parse(pSvcsAssigned[i][0].Trim());
                    svcOrgId = pSvcsAssigned[i][1].Trim();
                    svcUoId = pSvcsAssigned[i][2].Trim();
                    
                    foreach (DataRow drSvcWnd in dtProfSvcWnds.Rows)
                    { 
                        // The relation exists and is already assigned
                        if (int.Parse(drSvcWnd["SvcWndId"].ToString().Trim()) == svcId && drSvcWnd["OrgId"].ToString().Trim() == svcOrgId
                            && drSvcWnd["UoId"].ToString().Trim() == svcUoId && (bool)drSvcWnd["Activo"] == true)
                        {
                            isNew = false;
                        }

                        // The relation exists but is not assigned
                        if (int.Parse(drSvcWnd["SvcWndId"].ToString().Trim()) == svcId && drSvcWnd["OrgId"].ToString().Trim() == svcOrgId
                            && drSvcWnd["UoId"].ToString().Trim() == svcUoId && (bool)drSvcWnd["Activo"] == false)
                        {
                            // Changing the value marks the row Modified, which routes it to the
                            // update procedure.
                            drSvcWnd["Activo"] = true;
                            isNew = false;
                            mustUpdate = true;
                        }
                    }

                    // Add new relation
                    if (isNew)
                    {
                        // Reached when no row matches; the row is Added and goes to the insert
                        // procedure. Later entries see it in Rows, so a repeated entry in
                        // pSvcsAssigned matches it as active and adds nothing.
                        DataRow drNewSvc = dtProfSvcWnds.NewRow();
                        drNewSvc["OrgId"] = svcOrgId;
                        drNewSvc["UoId"] = svcUoId;
                        drNewSvc["ProfId"] = profId;
                        drNewSvc["SvcWndId"] = svcId;
                        // A new relation starts at order 0.
                        drNewSvc["SvcWndOrder"] = 0;
                        drNewSvc["SvcWndDefinition"] = System.Text.Encoding.Unicode.GetBytes(string.Empty);
                        drNewSvc["Activo"] = true;
                        dtProfSvcWnds.Rows.Add(drNewSvc);
                        mustUpdate = true;
                    }
                }

                // for to process the unsolicited Services to unassign to the Profile.
                // It uses the FIFO desing.
                for (int i = 0; i < pSvcsUnAssigned.Count; i++)
                {
                    // This loop runs after the assignment loop, so an entry in both lists ends
                    // inactive; a row added above is then inserted with Activo false.
                    svcId = int.Parse(pSvcsUnAssigned[i][0].Trim());
                    svcOrgId = pSvcsUnAssigned[i][1].Trim();
                    svcUoId = pSvcsUnAssigned[i][2].Trim();

                    foreach (DataRow drSvcWnd in dtProfSvcWnds.Rows)
                    {
                        if (int.Parse(drSvcWnd["SvcWndId"].ToString().Trim()) == svcId && drSvcWnd["OrgId"].ToString().Trim() == svcOrgId
                            && drSvcWnd["UoId"].ToString().Trim() == svcUoId && (bool)drSvcWnd["Activo"] == true)
                        {                            
                            // Set to false, Active flag for this Profile - Service relation in the DB.
                            drSvcWnd["Activo"] = false;
                            mustUpdate = true;
                        }
                    }
                }

                // Rows already in the wanted state leave mustUpdate false, so an unchanged profile
                // skips the database write entirely.
                if (mustUpdate)
                {
                    // Save all the changes on the DB.
                    objDataService.USR_SW_SvcsUpdateByProf(dtProfSvcWnds);
                }
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));

                // throw; keeps the original stack trace for the caller.
                throw;
            }
            finally
            {
                objDataService = null;
                dtProfSvcWnds = null;
                GC.Collect();
            }
        }
        /// <summary>
        /// Returns one string array per row of the reader, built from its first three columns.
        /// </summary>
        public List<string[]> SvcsAssignedGetAllByProfile(string pProfId)
        {
            #region Variables and Constants
            DataService objDataService;
            IDataReader idrSvcsAssignedByProf = null;
            List<string[]> lstSvcsAssigned = new List<string[]>();
            #endregion

            try
            {
                // CONNECT TO DB Call SP to returns Services assigned to the Profile
                objDataService = new DataService();
                idrSvcsAssignedByProf = objDataService.USR_SW_SvcsAssignedGetAllByProf(pProfId);

                while (idrSvcsAssignedByProf.Read())
                {
                    lstSvcsAssigned.Add(new string[] { idrSvcsAssignedByProf.GetValue(0).ToString(), idrSvcsAssignedByProf.GetValue(1).ToString(), idrSvcsAssignedByProf.GetValue(2).ToString() });
                }

                return lstSvcsAssigned;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));

                throw;
            }
            finally
            {
                objDataService = null;
                // Runs on success and failure alike, so the reader is always disposed once it was
                // obtained.
                if (idrSvcsAssignedByProf != null)
                {
                    idrSvcsAssignedByProf.Dispose();
                }
                idrSvcsAssignedByProf = null;
                // Nulling the local does not affect the caller, because the return value was
                // already taken when return ran.
                lstSvcsAssigned = null;
                GC.Collect();
            }
        }
        #endregion
    }
}
