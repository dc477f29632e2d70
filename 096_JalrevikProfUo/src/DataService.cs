/*
 * Reads and writes the links between a profile and its organizations and operational units, plus
 * user rows held in a second database. The constructor asks a COM connection manager for two
 * connection strings, one per key, and strips the Provider segment from each so SqlClient-based
 * code can use them. The read methods call stored procedures through DataHelper and hand the
 * resulting IDataReader back to the caller. The two bulk update methods push a DataTable's pending
 * row changes through insert, update and delete procedures using an Enterprise Library
 * SqlDatabase. Every method wraps any failure in a new Exception whose message carries the
 * original exception's text.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Elrevio.LorneZa.Helpers.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;


namespace Jalrevik.ProfUo
{
    /// <summary>
    /// Each instance resolves both connection strings once, in the constructor. Creating one
    /// therefore calls the COM component twice and throws if either lookup fails.
    /// </summary>
    internal class DataService
    {

        #region Properties

        /// <summary>
        /// Connection string from the "DigitalGate" lookup, with its Provider segment removed. It
        /// is used by USR_PF_OrgsUosUpdateByProf and by the three readers that pass StrCnn directly
        /// to DataHelper.
        /// </summary>
        private string strCnn;

        /// <summary>
        /// Connection string from the "BAM" lookup, also with Provider removed. Only
        /// USR_PF_UserUpdateByProfFromJalrevikAnalyze reads it.
        /// </summary>
        private string strCnnJalrevikAnalyze;

        private string StrCnn
        {
            get { return strCnn; }
            set { strCnn = value; }
        }

        private string StrCnnJalrevikAnalyze
        {
            get { return strCnnJalrevikAnalyze; }
            set { strCnnJalrevikAnalyze = value; }
        }
        #endregion

        public DataService()
        {
            // The DigitalGate lookup runs first. If it throws, the BAM lookup is never attempted
            // and no instance is created.
            strCnn = BuildCnnString();
            strCnnJalrevikAnalyze = BuildCnnStringJalrevikAnalyze();
        }

        /// <summary>
        /// Asks the COM connection manager for the string stored under "DigitalGate" and cuts out
        /// the Provider entry. OLE DB style strings carry a Provider keyword, and SqlConnection
        /// rejects that keyword.
        /// </summary>
        private string BuildCnnString()
        {
            Object jalrevikCnnManager;
            Object[] parametro;
            string prov = "Provider";
            string point = ";";
            int intIni = 0;
            int intCant = 0;

            parametro = new Object[] { "DigitalGate" };

            try
            {
                
                // The connection string comes from a COM component registered under this ProgID.
                // If it is not registered, the call fails, so the constructor fails.
                jalrevikCnnManager = new JALREVIK.BPMSuite.Utils.Reflection.ComApplication("JalrevikCnnManager.Engine"); //creo la instancia
                string str = ((JALREVIK.BPMSuite.Utils.Reflection.ComApplication)jalrevikCnnManager).InvokeString("GetCnnString", parametro);
                // This search is case-sensitive, so a lower-case "provider=" is not found and
                // IndexOf returns -1. The next IndexOf then throws ArgumentOutOfRangeException,
                // which surfaces through the catch below.
                intIni = str.IndexOf(prov);
                // The first semicolon at or after the Provider match ends the segment. If there is
                // none, intCant is -1, Remove gets a negative count and throws.
                intCant = str.IndexOf(point, intIni);
                // For "Provider=SQLOLEDB.1;Data Source=srv;Initial Catalog=db", intIni is 0 and
                // intCant is 19, so 20 characters are removed and "Data Source=srv;Initial
                // Catalog=db" is returned. The segment may sit anywhere in the string, not only at
                // its start.
                return str.Remove(intIni, intCant - intIni + 1);
            }

            catch (Exception ex)
            {
                // Any failure, including a missing COM registration or a string that does not
                // match the expected shape, is rethrown as a plain Exception. The original
                // survives only as text in the message, not as InnerException.
                throw new Exception("Error: problemas al intentar obtener la cadena de conexion de la base de datosde BAM.\n\rDetalle: " + ex.ToString());
            }

            finally
            {
                parametro = null;
            }
        }

        /// <summary>
        /// Performs the same lookup and Provider stripping as BuildCnnString; only the key passed
        /// to GetCnnString differs.
        /// </summary>
        private string BuildCnnStringJalrevikAnalyze()
        {
            Object jalrevikCnnManager;
            Object[] parametro;
            string prov = "Provider";
            string point = ";";
            int intIni = 0;
            int intCant = 0;

            // This argument selects the string for the analytics database, used by
            // StrCnnJalrevikAnalyze.
            parametro = new Object[] { "BAM" };

            try
            {

                jalrevikCnnManager = new JALREVIK.BPMSuite.Utils.Reflection.ComApplication("JalrevikCnnManager.Engine"); //creo la instancia
                string str = ((JALREVIK.BPMSuite.Utils.Reflection.ComApplication)jalrevikCnnManager).InvokeString("GetCnnString", parametro);
                intIni = str.IndexOf(prov);
                intCant = str.IndexOf(point, intIni);
                // The same removal arithmetic applies here, with the same exceptions when Provider
                // or the following semicolon is missing.
                return str.Remove(intIni, intCant - intIni + 1);
            }

            catch (Exception ex)
            {
                // This message is word for word the one BuildCnnString throws, so the text alone
                // does not show which of the two lookups failed.
                throw new Exception("Error: problemas al intentar obtener la cadena de conexion de la base de datosde BAM.\n\rDetalle: " + ex.ToString());
            }

            finally
            {
                parametro = null;
            }
        }
     
        #region Profile_Users_OperationalUnit_Organizations

        # region Funciones Publicas

        /// <summary>
        /// Return all the profiles-organizations-operation unit relation by one profile
        /// </summary>
        /// <param name="pProfId">Reference of the profile</param>
        public IDataReader USR_PF_UoGetAllByProf(string pProfId)
        {
            try
            {

                // Resolves its connection through the EService.Usuario entry rather than StrCnn.
                // The reader is returned to the caller and nothing here closes it, so the caller
                // is responsible for closing it.
                return DataHelper.SPExecuteDataReader(EService.Usuario, "USR_PF_UoGetAllByProf",
                pProfId);
            }

            catch (Exception ex)
            {
                throw new Exception("Error: problems when trying to return all the Organizations-OperationalUnits relation by one Profile.\n\rDetail: " + ex.ToString());
            }
        }

        public IDataReader USR_PF_UoGetAllByProfFromJalrevikAnalyze(string pProfId)
        {
            try
            {

                // Runs the user-by-profile procedure against the EService.AnalyzeRepository entry,
                // not against StrCnnJalrevikAnalyze.
                return DataHelper.SPExecuteDataReader(EService.AnalyzeRepository, "USR_US_UserGetAllByProfFromJalrevikAnalyze",
                pProfId);
            }

            catch (Exception ex)
            {
                // As in every method here, the wrapped exception keeps the original only as text
                // inside its message.
                throw new Exception("Error: problems when trying to return all the users by one profile from JalrevikAnalyze.\n\rDetail: " + ex.ToString());
            }
        }

           /// <summary>
        /// Actualiza en forma masiva la relacion profile-organizations-operation unit relation 
        /// </summary>
        public void USR_PF_OrgsUosUpdateByProf(DataTable pDT)
        {
            // pDT must have OrgId, UoId, ProfId, OrgDefault and Activo columns, because each
            // parameter below is bound to a source column by name. dsSet starts as null so the
            // finally block can tell whether the table was ever attached.
            DataSet dsSet = null;
            DbCommand iCmdInsert, iCmdUpdate, iCmdDelete;

            try
            {
                // Built from StrCnn, so these writes go to the DigitalGate database. SqlDatabase
                // needs a SqlClient string, which is why the Provider segment was stripped
                // earlier.
                SqlDatabase pDatabase = new SqlDatabase(StrCnn);

                #region Add by profile Org Uo

                // Rows in the Added state go to this procedure. For each row, the adapter fills
                // every parameter from that row's Current value in the named column.
                iCmdInsert = pDatabase.GetStoredProcCommand("USR_PF_OrgsUosAddByProf");
                pDatabase.AddInParameter(iCmdInsert, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdInsert, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdInsert, "pProfId", SqlDbType.VarChar, "ProfId", DataRowVersion.Current);
                // OrgDefault is sent as an int and Activo as a bit, so those columns must hold
                // values that convert to those types.
                pDatabase.AddInParameter(iCmdInsert, "pOrgDefault", SqlDbType.Int, "OrgDefault", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdInsert, "pActivo", SqlDbType.Bit, "Activo", DataRowVersion.Current);

                #endregion

                #region Update by profile Org Uo

                // Rows in the Modified state go here. Because every parameter reads Current, a
                // changed OrgId, UoId or ProfId reaches this procedure only as its new value; the
                // old key is never sent.
                iCmdUpdate = pDatabase.GetStoredProcCommand("USR_PF_OrgsUosUpdateByProf");
                pDatabase.AddInParameter(iCmdUpdate, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdUpdate, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdUpdate, "pProfId", SqlDbType.VarChar, "ProfId", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdUpdate, "pOrgDefault", SqlDbType.Int, "OrgDefault", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdUpdate, "pActivo", SqlDbType.Bit, "Activo", DataRowVersion.Current);

                #endregion

                #region Delete by profile Org Uo

                // The key columns are read from the row's Original version, since deleted rows
                // have no Current values.
                iCmdDelete = pDatabase.GetStoredProcCommand("USR_PF_OrgsUosDeleteByProf");
                pDatabase.AddInParameter(iCmdDelete, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Original);
                pDatabase.AddInParameter(iCmdDelete, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Original);
                // Deleted rows send only these three key columns; OrgDefault and Activo are not
                // passed.
                pDatabase.AddInParameter(iCmdDelete, "pProfId", SqlDbType.VarChar, "ProfId", DataRowVersion.Original);

                #endregion

                // DataSet.Tables.Add throws if pDT already belongs to another DataSet, so the
                // caller must pass a table that is not attached elsewhere.
                dsSet = new DataSet();
                // Renaming the table lets UpdateDataSet find it as "UsrOrgUoProf". The new name
                // stays on the caller's table after the method returns.
                pDT.TableName = "UsrOrgUoProf";
                dsSet.Tables.Add(pDT);

                // With UpdateBehavior.Standard the rows are sent one at a time with no enclosing
                // transaction. The first failing row stops the run, rows already sent stay
                // written, and the exception reaches the catch below. Unchanged rows are skipped,
                // and rows that succeed have their changes accepted.
                pDatabase.UpdateDataSet(dsSet, "UsrOrgUoProf", iCmdInsert, iCmdUpdate, iCmdDelete, UpdateBehavior.Standard);

                return;
            }

            catch (Exception ex)
            {
                throw new Exception("Error: problems when trying to update the Operatinal Units assigned to an Profile.\n\rDetail: " + ex.ToString());
            }

            finally
            {
                // Detaching the table from the temporary DataSet lets the caller pass pDT to
                // Tables.Add again without it throwing. The checks cover the case where Add was
                // never reached or failed.
                if (dsSet != null && pDT != null && pDT.DataSet == dsSet)
                    dsSet.Tables.Remove(pDT);
                dsSet = null;
                pDT = null;
                iCmdInsert = null;
                iCmdUpdate = null;
                iCmdDelete = null;
            }
        }

        public void USR_PF_UserUpdateByProfFromJalrevikAnalyze(DataTable pDT)
        {
            // Follows the same bulk-update pattern as USR_PF_OrgsUosUpdateByProf, but against the
            // BAM connection string. pDT needs UsrId, PrfId, UoId, OrgId, UsrDescription,
            // PrfDescription, OrgDescription and Activo columns.
            DataSet dsSet = null;
            DbCommand iCmdInsert, iCmdUpdate, iCmdDelete;

            try
            {
                //Solo para mssql este metodo
                SqlDatabase pDatabase = new SqlDatabase(StrCnnJalrevikAnalyze);

                #region Add Account from Source

                // Added rows go to USR_US_Add with all eight Current values, including the three
                // description columns.
                iCmdInsert = pDatabase.GetStoredProcCommand("USR_US_Add");
                pDatabase.AddInParameter(iCmdInsert, "pUsrId", SqlDbType.VarChar, "UsrId", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdInsert, "pPrfId", SqlDbType.VarChar, "PrfId", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdInsert, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdInsert, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdInsert, "pUsrDescription", SqlDbType.VarChar, "UsrDescription", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdInsert, "pPrfDescription", SqlDbType.VarChar, "PrfDescription", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdInsert, "pOrgDescription", SqlDbType.VarChar, "OrgDescription", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdInsert, "pActivo", SqlDbType.Bit, "Activo", DataRowVersion.Current);

                #endregion

                #region Update Account from Source

                // Modified rows send the same eight Current values, so a changed key column
                // reaches USR_US_Update only as its new value.
                iCmdUpdate = pDatabase.GetStoredProcCommand("USR_US_Update");
                pDatabase.AddInParameter(iCmdUpdate, "pUsrId", SqlDbType.VarChar, "UsrId", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdUpdate, "pPrfId", SqlDbType.VarChar, "PrfId", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdUpdate, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdUpdate, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdUpdate, "pUsrDescription", SqlDbType.VarChar, "UsrDescription", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdUpdate, "pPrfDescription", SqlDbType.VarChar, "PrfDescription", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdUpdate, "pOrgDescription", SqlDbType.VarChar, "OrgDescription", DataRowVersion.Current);
                pDatabase.AddInParameter(iCmdUpdate, "pActivo", SqlDbType.Bit, "Activo", DataRowVersion.Current);

                #endregion

                #region Delete Account from Source

                // Like the profile delete command, this one reads its row values from the Original
                // version.
                iCmdDelete = pDatabase.GetStoredProcCommand("USR_US_Delete");
                // This delete sends four key columns, PrfId and UoId included, while the profile
                // delete sends three.
                pDatabase.AddInParameter(iCmdDelete, "pUsrId", SqlDbType.VarChar, "UsrId", DataRowVersion.Original);
                pDatabase.AddInParameter(iCmdDelete, "pPrfId", SqlDbType.VarChar, "PrfId", DataRowVersion.Original);
                pDatabase.AddInParameter(iCmdDelete, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Original);
                pDatabase.AddInParameter(iCmdDelete, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Original);
                #endregion

                dsSet = new DataSet();
                // The table is renamed "Users" so that UpdateDataSet can find it by that name. As
                // above, Tables.Add throws if pDT already belongs to another DataSet.
                pDT.TableName = "Users";
                dsSet.Tables.Add(pDT);

                // Standard behavior applies again: there is no transaction, and a failing row
                // stops the run while earlier rows remain written.
                pDatabase.UpdateDataSet(dsSet, "Users", iCmdInsert, iCmdUpdate, iCmdDelete, UpdateBehavior.Standard);

                return;
            }

            catch (Exception ex)
            {
                // Any failure, from building the commands to a rejected row, ends up wrapped in
                // this single message.
                throw new Exception("Error: problems when trying to update in Jalrevik Analyze.\n\rDetail: " + ex.ToString());
            }


            finally
            {
                dsSet = null;
                pDT = null;
                iCmdInsert = null;
                iCmdUpdate = null;
                iCmdDelete = null;
                // Forces a full garbage collection each time the method finishes, whether the
                // update succeeded or failed.
                GC.Collect();
            }
        }

        /// <summary>
        /// Return the profiles-organizations-operation unit by default by one profile
        /// </summary>
        /// <param name="pPrfId">Reference of the profile</param>
        public IDataReader USR_PF_UoGetDefaultByProf(string pPrfId)
        {
            try
            {

                // Unlike the EService-based readers, this passes the DigitalGate connection string
                // itself, so it reads the same database that USR_PF_OrgsUosUpdateByProf writes.
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_UoGetDefaultByProf",
                pPrfId);
            }

            catch (Exception ex)
            {
                throw new Exception("Error: problems when try to return the Organization and Operational Unit by default.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Get the status of the user associated
        /// </summary>
        /// <param name="pOrgId">Organization Id</param>
        /// <param name="pUoId">Operational Unit Id</param>
        /// <param name="pProfId">ProfileId</param>
        public IDataReader USR_PF_GetCountUserAssigned(string pOrgId, string pUoId, string pProfId)
        {
            try
            {

                // The values carry no names here, so their order (organization, unit, profile) is
                // what matches them to the procedure's parameters.
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_UT_ValidateUsersAssignedByProfUoOrg",
                pOrgId, pUoId, pProfId);
            }

            catch (Exception ex)
            {
                throw new Exception("Error: problem when try to consult the state of a Org-Uo-Prof-Users relation.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Get the status of the processes associated
        /// </summary>
        /// <param name="pOrgId">Organization Id</param>
        /// <param name="pUoId">Operational Unit Id</param>
        /// <param name="pProfId">ProfileId</param>
        public IDataReader USR_PF_GetCountProcessAssigned(string pOrgId, string pUoId, string pProfId)
        {
            try
            {

                // Uses the same three keys in the same order as USR_PF_GetCountUserAssigned,
                // against the process-assignment procedure, and also on StrCnn.
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_UT_ValidateProcessAssignedByProfUoOrg",
                pOrgId, pUoId, pProfId);
            }

            catch (Exception ex)
            {
                throw new Exception("Error: problem when try to consult the state of a Org-Uo-Prof-Process relation.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Return the profiles-organizations-operation unit relation with the database flag by profile and user
        /// </summary>
        /// <param name="pPrfId">Reference of the profile</param>
        public IDataReader USR_PF_UoOrgGetAllByProfByUser(string pPrfId, string pUsrId)
        {
            try
            {

                // Also runs on StrCnn, with the profile first and the user second.
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_UoOrgGetAllByProfByUser",
                pPrfId, pUsrId);
            }

            catch (Exception ex)
            {
                throw new Exception("Error: problems when try to return the Organization and Operational Unit by profile and user.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Return all the Org-Uo unassigned by profile
        /// </summary>
        /// <param name="pProfId">Reference of the profile</param>
        public IDataReader USR_PF_UoUnAssignedGetAllByProf(string pProfId)
        {
            try
            {

                // Back on EService.Usuario; the profile id is the only input.
                return DataHelper.SPExecuteDataReader(EService.Usuario, "USR_PF_UoUnAssignedGetAllByProf",
                pProfId);
            }

            catch (Exception ex)
            {
                throw new Exception("Error: problems when trying to return all the Organizations-OperationalUnits relation unassigned by one Profile.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Return all the Org-Uo unassigned by profile try by users
        /// </summary>
        /// <param name="pProfId">Reference of the profile</param>
        public IDataReader USR_PF_UoUnAssignedGetAllByProfByUser(string pProfId, string pUsrId)
        {
            try
            {

                // The ByUser variant of the procedure above, adding pUsrId after the profile id.
                return DataHelper.SPExecuteDataReader(EService.Usuario, "USR_PF_UoUnAssignedGetAllByProfByUser",
                pProfId, pUsrId);
            }

            catch (Exception ex)
            {
                throw new Exception("Error: problems when trying to return all the Organizations-OperationalUnits relation unassigned by one Profile.\n\rDetail: " + ex.ToString());
            }
        }


        /// <summary>
        /// Return all the profiles-organizations-operation unit unassigned (by filter) by profile 
        /// </summary>
        /// <param name="pProfId">Reference of the profile</param>
        public IDataReader USR_PF_UoUnAssignedGetAllByWhereByProf(string pProfId, string pWhere)
        {
            try
            {

                // pWhere is passed to the procedure as an ordinary argument value. How it narrows
                // the result is decided inside the procedure, not here.
                return DataHelper.SPExecuteDataReader(EService.Usuario, "USR_PF_UoUnAssignedGetAllByWhereByProf",
                pProfId, pWhere);
            }

            catch (Exception ex)
            {
                throw new Exception("Error: problems when trying to return all the Organizations-OperationalUnits relation unassigned by filter by one Profile.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Return all the profiles-organizations-operation unit unassigned (by filter) by profile 
        /// </summary>
        /// <param name="pProfId">Reference of the profile</param>
        public IDataReader USR_PF_UoUnAssignedGetAllByWhereByProfByUser(string pProfId, string pWhere, string pUsrId)
        {
            try
            {

                // Adds pUsrId after pWhere, keeping the argument order profile, filter, user.
                return DataHelper.SPExecuteDataReader(EService.Usuario, "USR_PF_UoUnAssignedGetAllByWhereByProfByUser",
                pProfId, pWhere, pUsrId);
            }

            catch (Exception ex)
            {
                throw new Exception("Error: problems when trying to return all the Organizations-OperationalUnits relation unassigned by filter by one Profile.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Return all the profiles-organizations-operation unit assigned by profile
        /// </summary>
        /// <param name="pProfId">Reference of the profile</param>
        public IDataReader USR_PF_UoAssignedGetAllByProf(string pProfId)
        {
            try
            {

                // The assigned counterpart of USR_PF_UoUnAssignedGetAllByProf, with the same
                // single profile argument.
                return DataHelper.SPExecuteDataReader(EService.Usuario, "USR_PF_UoAssignedGetAllByProf",
                pProfId);
            }

            catch (Exception ex)
            {
                throw new Exception("Error: problems when trying to return all the Organizations-OperationalUnits relation assigned by one Profile.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Return all the profiles-organizations-operation unit assigned by profile byusers
        /// </summary>
        /// <param name="pProfId">Reference of the profile</param>
        public IDataReader USR_PF_UoAssignedGetAllByProfByUser(string pProfId, string pUsrId)
        {
            try
            {

                // Same call with the user id appended after the profile id.
                return DataHelper.SPExecuteDataReader(EService.Usuario, "USR_PF_UoAssignedGetAllByProfByUser",
                pProfId, pUsrId);
            }

            catch (Exception ex)
            {
                throw new Exception("Error: problems when trying to return all the Organizations-OperationalUnits relation assigned by one Profile.\n\rDetail: " + ex.ToString());
            }
        }


        /// <summary>
        /// Return all the profiles-organizations-operation unit assigned by filter by profile 
        /// </summary>
        /// <param name="pProfId">Reference of the profile</param>
        public IDataReader USR_PF_UoAssignedGetAllByWhereByProf(string pProfId, string pWhere)
        {
            try
            {

                // pWhere again goes to the procedure as a plain value, after the profile id.
                return DataHelper.SPExecuteDataReader(EService.Usuario, "USR_PF_UoAssignedGetAllByWhereByProf",
                pProfId, pWhere);
            }

            catch (Exception ex)
            {
                throw new Exception("Error: problems when trying to return all the Organizations-OperationalUnits relation assigned by filter by one Profile.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Return all the profiles-organizations-operation unit assigned by filter by profile 
        /// </summary>
        /// <param name="pProfId">Reference of the profile</param>
        public IDataReader USR_PF_UoAssignedGetAllByWhereByProfByUser(string pProfId, string pWhere, string pUsrId)
        {
            try
            {

                // The last reader, passing profile, filter and user in that order. The reader is
                // left open for the caller to close.
                return DataHelper.SPExecuteDataReader(EService.Usuario, "USR_PF_UoAssignedGetAllByWhereByProfByUser",
                pProfId, pWhere, pUsrId);
            }

            catch (Exception ex)
            {
                throw new Exception("Error: problems when trying to return all the Organizations-OperationalUnits relation assigned by filter by one Profile.\n\rDetail: " + ex.ToString());
            }
        }
        # endregion

        #endregion

    }
}
