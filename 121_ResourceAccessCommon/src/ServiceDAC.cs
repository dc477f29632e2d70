/*
 * Runs single stored procedures on the SSO_SECURITY service through DataHelper, one static method
 * per procedure, with no state shared between calls. Results come back as a bool, as a DataTable
 * filled from a data reader, or not at all. Each method wraps any failure in a new Exception whose
 * message holds a Spanish description followed by the full text of the original exception.
 */
using Elrevio.LorneZa.Helpers.Data;
using System;
using System.Data;
using Elrevio.LorneZa.Helpers;
using JALREVIK.BPMSuite.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace ResourceAccess.Common
{
    /// <summary>
    /// Access to different services.
    /// </summary>
    public class ServiceDAC
    {
        public static bool USR_PF_OrgUoProfExists(string pUsrId,string pProfId,string pUOId,string pOrgId)
        {
          
            try
            {
                using (IDataReader rdr = DataHelper.SPExecuteDataReader(EService.SSO_SECURITY, "USR_PF_OrgUoProfExists", pUsrId, pProfId, pUOId,pOrgId ))
                {
                   // True when the procedure returns at least one row; the row's contents are
                   // never read, and the using block closes the reader.
                   return rdr.Read();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error validar Org/Uo/Prof para un usuario." + ex.ToString());
            }
        }
        public static DataTable USR_SSN_GetLastNewOneConnected( string pGUID)
        {
         
            try
            {
                // Sends pGUID and a null second argument to the procedure.
                IDataReader rdr = DataHelper.SPExecuteDataReader(EService.SSO_SECURITY, "USR_SSN_GetLastNewOneConnected", pGUID, null);
                DataTable dt = new DataTable();
                // DataTable.Load reads every result row into the table before returning.
                dt.Load(rdr);
                return dt;
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error validar Org/Uo/Prof para un usuario." + ex.ToString());
            }
        }

        /// <summary>
        /// Delete cache by user Id
        /// </summary>
        /// <param name="pszUserId">User Id to delete</param>
        public static void USP_BprPackageRepository_DeleteByUsrId(string pszUserId)
        {
         
            try
            {
                // Runs without returning rows, so the caller gets no sign of how many rows were
                // deleted.
                DataHelper.SPExecuteNonQuery(EService.SSO_SECURITY, "[USP_BprPackageRepository_DeleteByUsrId]", pszUserId);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al llamar a [USP_BprPackageRepository_DeleteByUsrId]. " + ex.ToString());
            }
        }
        public static DataTable USR_US_ProfGetDefaultProfile( string pUsrId, int pOrgDefault = 1)
        {
            
            try
            {
                // pOrgDefault is 1 when the caller omits it, and it is sent as the procedure's
                // second argument.
                IDataReader rdr= DataHelper.SPExecuteDataReader(EService.SSO_SECURITY, "[USR_US_ProfGetDefaultProfile]", pUsrId, pOrgDefault);
                DataTable dt = new DataTable();
                dt.Load(rdr);
                return dt;
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al llamar a [USP_BprPackageRepository_DeleteByUsrId]. " + ex.ToString());
            }
        }
    }
}
