/*
 * Gives the profile-user screens their database access through two kinds of method: reads that run
 * a named stored procedure and return an IDataReader, and saves that write the added, changed and
 * deleted rows of a caller's DataTable. The constructor gets two connection strings from a COM
 * connection manager, one for the "DigitalGate" key and one for the "BAM" key. It removes the
 * Provider entry from each and keeps both in fields for the life of the object. Reads go to one of
 * three targets: the DigitalGate string, or the EService.JALREVIK or EService.PECTRABAM values
 * handed to DataHelper. Inside its try block, each public method turns any failure into a new
 * Exception that carries the original exception's text.
 */
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using System;
using System.Collections.Generic;
using Elrevio.LorneZa.Helpers.Data;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using JALREVIK.BPMSuite.Utils.LogManager;

namespace Jalrevik.ProfUsers
{
    /// <summary>
    /// Holds no state except the two connection strings, so one instance can serve many calls in a
    /// row. Each call opens its own command.
    /// </summary>
    class DataService
    {
        #region Attributes
        /// <summary>
        /// Connection string for the "DigitalGate" key with its Provider entry removed. It is set
        /// once in the constructor and used by the StrCnn reads, the profile save and the verticals
        /// save.
        /// </summary>
        private string strCnn;

        /// <summary>
        /// Connection string for the "BAM" key with its Provider entry removed. Only
        /// USR_PF_UserUpdateByProfFromJalrevikAnalyze uses it.
        /// </summary>
        private string strCnnJalrevikAnalyze;
        #endregion

        #region Properties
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

        #region Constructors
        /// <summary>
        /// Both strings are fetched here, so creating a DataService makes two COM calls. If either
        /// call fails, the constructor throws and no instance exists.
        /// </summary>
        public DataService()
        {
            strCnn = BuildCnnString();
            strCnnJalrevikAnalyze = BuildCnnStringJalrevikAnalyze();
        }
                
        #endregion

        #region Private Methods
        #region BuildCnnString
        /// <summary>
        /// Asks the COM connection manager for the full "DigitalGate" connection string and cuts
        /// out the first "Provider=...;" entry. SqlClient connection strings reject the Provider
        /// keyword, which is only valid for OLE DB.
        /// </summary>
        private string BuildCnnString()
        {
            object oCnnManager;
            object[] oParameters;
            string stSearch1;
            string stSearch2;
            int iStart = 0;
            int iStard = 0;

            stSearch1 = "Provider";
            stSearch2 = ";";
            // The key the connection manager uses to choose which connection string to return. It
            // is passed as the single argument of GetCnnString.
            oParameters = new object[] { "DigitalGate" };

            try
            {
                // The connection manager is late-bound by ProgID through COM, so its component
                // must be registered on the machine running this code. Otherwise the call fails.
                oCnnManager = new JALREVIK.BPMSuite.Utils.Reflection.ComApplication("JalrevikCnnManager.Engine");
                string stCnnStringFull = ((JALREVIK.BPMSuite.Utils.Reflection.ComApplication)oCnnManager).InvokeString("GetCnnString", oParameters);
                // The search is case-sensitive, so "provider" in lower case is not found. If
                // "Provider" is missing, iStart is -1 and the next IndexOf throws, which the catch
                // below wraps.
                iStart = stCnnStringFull.IndexOf(stSearch1);
                iStard = stCnnStringFull.IndexOf(stSearch2, iStart);

                // Removes everything from "Provider" through the first ";" after it. Example:
                // "Provider=X;Data Source=S" gives iStart 0 and iStard 10, so Remove(0, 11) leaves
                // "Data Source=S".
                return stCnnStringFull.Remove(iStart, (iStard - iStart) + 1);
            }
            catch (Exception error)
            {
              
                // The original exception survives only as text in the message, not as
                // InnerException.
                throw new Exception("Error: problemas al intentar obtener la cadena de conexion de la base de datosde BAM.\n\r" +
                                        "Detalle: " + error.ToString());
            }
            finally
            {
                // Runs whether the call succeeds or throws. It only clears the local array
                // reference.
                oParameters = null;
            }
        }
        #endregion

        #region BuildCnnStringJalrevikAnalyze
        /// <summary>
        /// Same steps as BuildCnnString, but it asks for the "BAM" key. The result feeds the
        /// JalrevikAnalyze save.
        /// </summary>
        private string BuildCnnStringJalrevikAnalyze()
        {
            object oCnnManager;
            object[] oParameters;
            string stSearch1;
            string stSearch2;
            int iStart = 0;
            int iStard = 0;

            stSearch1 = "Provider";
            stSearch2 = ";";

            oParameters = new object[] { "BAM" };

            try
            {
                oCnnManager = new JALREVIK.BPMSuite.Utils.Reflection.ComApplication("JalrevikCnnManager.Engine");
                string stCnnStringFull = ((JALREVIK.BPMSuite.Utils.Reflection.ComApplication)oCnnManager).InvokeString("GetCnnString", oParameters);
                // As above, the first ";" after "Provider" ends the cut. For "Data
                // Source=S;Provider=P;X=1", iStart is 14 and iStard is 24, and Remove(14, 11)
                // leaves "Data Source=S;X=1".
                iStart = stCnnStringFull.IndexOf(stSearch1);
                iStard = stCnnStringFull.IndexOf(stSearch2, iStart);

                return stCnnStringFull.Remove(iStart, (iStard - iStart) + 1);
            }
            catch (Exception error)
            {

                throw new Exception("Error: problemas al intentar obtener la cadena de conexion de la base de datosde BAM.\n\r" +
                                        "Detalle: " + error.ToString());
            }
            finally
            {
                oParameters = null;
            }
        } 
        #endregion
        #endregion

        #region Public Methods

        #region Users

        #region USR_PF_UserGetAllByProf
        /// <summary>
        /// Reads through the DigitalGate string held in StrCnn, not through an EService target. The
        /// caller owns the returned reader and should dispose it.
        /// </summary>
        public IDataReader USR_PF_UserGetAllByProf(string pProfId)
        {
            try
            {
                // The try covers only this call, so errors raised later while the caller reads
                // rows are not wrapped.
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_UserGetAllByProf", new object[] { pProfId});         
            }
            catch (Exception error)
            {
                
                throw new Exception("Error: problems when trying to return all the users by one profile.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region USR_PF_UserGetAllByProfFromJalrevikAnalyze
        /// <summary>
        /// Reads through the EService.PECTRABAM target and not StrCnnJalrevikAnalyze, so this read
        /// and its matching save may reach different servers. The procedure is prefixed USR_US_,
        /// not USR_PF_.
        /// </summary>
        public IDataReader USR_PF_UserGetAllByProfFromJalrevikAnalyze(string pProfId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.PECTRABAM, "USR_US_UserGetAllByProfFromJalrevikAnalyze", new object[] { pProfId });
            }
            catch (Exception error)
            {

                throw new Exception("Error: problems when trying to return all the users by one profile from JalrevikAnalyze.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region USR_PF_UserUpdateByProf
        /// <summary>
        /// Saves the caller's edits to profile-user assignments in one pass. Each row is routed by
        /// its RowState: Added rows go to the insert procedure, Modified rows to the update
        /// procedure and Deleted rows to the delete procedure; Unchanged rows are skipped. pDT must
        /// have the columns OrgId, UoId, ProfId, UsrId, OrgDefault and Activo.
        /// </summary>
        public void USR_PF_UserUpdateByProf(DataTable pDT)
        {
            DataSet oDs;
            DbCommand dbCommandInsert;
            DbCommand dbCommandUpdate;
            DbCommand dbCommandDelete;

            try
            {
                // Writes go through the DigitalGate string, which is the same database the StrCnn
                // reads use.
                SqlDatabase oSqlDatabase = new SqlDatabase(StrCnn);
                dbCommandInsert = oSqlDatabase.GetStoredProcCommand("USR_PF_UserAddByProf");
                // The fourth argument names the DataTable column that fills the parameter.
                // DataRowVersion.Current takes the row's edited value.
                oSqlDatabase.AddInParameter(dbCommandInsert, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandInsert, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandInsert, "pProfId", SqlDbType.VarChar, "ProfId", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandInsert, "pUsrId", SqlDbType.VarChar, "UsrId", DataRowVersion.Current);
                // OrgDefault is sent as an int and Activo as a bit. The column values must convert
                // to those types, or the update throws.
                oSqlDatabase.AddInParameter(dbCommandInsert, "pOrgDefault", SqlDbType.Int, "OrgDefault", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandInsert, "pActivo", SqlDbType.Bit, "Activo", DataRowVersion.Current);

                // The update procedure gets the same six columns as the insert. Its key columns
                // therefore carry their Current values, not their Original ones.
                dbCommandUpdate = oSqlDatabase.GetStoredProcCommand("USR_PF_UserUpdateByProf");
                oSqlDatabase.AddInParameter(dbCommandUpdate, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandUpdate, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandUpdate, "pProfId", SqlDbType.VarChar, "ProfId", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandUpdate, "pUsrId", SqlDbType.VarChar, "UsrId", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandUpdate, "pOrgDefault", SqlDbType.Int, "OrgDefault", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandUpdate, "pActivo", SqlDbType.Bit, "Activo", DataRowVersion.Current);

                // The delete command reads the key columns from the Original row version, since
                // deleted rows have no Current version.
                dbCommandDelete = oSqlDatabase.GetStoredProcCommand("USR_PF_UserDeleteByProf");
                oSqlDatabase.AddInParameter(dbCommandDelete, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Original);
                oSqlDatabase.AddInParameter(dbCommandDelete, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Original);
                oSqlDatabase.AddInParameter(dbCommandDelete, "pProfId", SqlDbType.VarChar, "ProfId", DataRowVersion.Original);
                oSqlDatabase.AddInParameter(dbCommandDelete, "pUsrId", SqlDbType.VarChar, "UsrId", DataRowVersion.Original);

                oDs = new DataSet();
                // The caller's table is renamed in place. That name must match the table name
                // passed to UpdateDataSet just below.
                pDT.TableName = "UsrOrgProfUsers";
                // Adding the table throws if pDT already belongs to another DataSet. After this
                // call it stays inside oDs, so passing the same table object again also throws.
                oDs.Tables.Add(pDT);

                // In Enterprise Library, UpdateBehavior.Standard stops at the first failing row
                // and uses no transaction. Rows already sent before the failure stay written.
                oSqlDatabase.UpdateDataSet(oDs, "UsrOrgProfUsers", dbCommandInsert, dbCommandUpdate, dbCommandDelete, UpdateBehavior.Standard);

                return;
            }
            catch (Exception error)
            {
               
                throw new Exception("Error: problems when trying to update the users assigned to an profile.\n\r" +
                                        "Detail: " + error.ToString());
            }
            finally
            {
                oDs = null;
                // Clearing pDT only drops the local reference. The caller's table is unaffected.
                pDT = null;
                dbCommandInsert = null;
                dbCommandUpdate = null;
                dbCommandDelete = null;
                // Forces a blocking full garbage collection on every save, whether the save
                // succeeds or fails.
                System.GC.Collect();
            }
        }
        #endregion

        #region USR_PF_UserUpdateByProfFromJalrevikAnalyze
        /// <summary>
        /// Mirrors the profile save for the JalrevikAnalyze user table. It uses other procedure
        /// names and other columns: UsrId, PrfId, UoId, OrgId, the three description columns and
        /// Activo. The profile column here is PrfId, not ProfId as in USR_PF_UserUpdateByProf.
        /// </summary>
        public void USR_PF_UserUpdateByProfFromJalrevikAnalyze(DataTable pDT)
        {
           
            DataSet oDs;
            DbCommand dbCommandInsert;
            DbCommand dbCommandUpdate;
            DbCommand dbCommandDelete;

            try
            {
                // Writes go through the BAM string. The matching read,
                // USR_PF_UserGetAllByProfFromJalrevikAnalyze, goes through EService.PECTRABAM.
                SqlDatabase oSqlDatabase = new SqlDatabase(StrCnnJalrevikAnalyze);

                // The insert and update procedures each take all eight columns. Descriptions are
                // sent as varchar with no size set.
                dbCommandInsert = oSqlDatabase.GetStoredProcCommand("USR_US_Add");
                oSqlDatabase.AddInParameter(dbCommandInsert, "pUsrId", SqlDbType.VarChar, "UsrId", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandInsert, "pPrfId", SqlDbType.VarChar, "PrfId", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandInsert, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandInsert, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandInsert, "pUsrDescription", SqlDbType.VarChar, "UsrDescription", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandInsert, "pPrfDescription", SqlDbType.VarChar, "PrfDescription", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandInsert, "pOrgDescription", SqlDbType.VarChar, "OrgDescription", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandInsert, "pActivo", SqlDbType.Bit, "Activo", DataRowVersion.Current);


                dbCommandUpdate = oSqlDatabase.GetStoredProcCommand("USR_US_Update");
                oSqlDatabase.AddInParameter(dbCommandUpdate, "pUsrId", SqlDbType.VarChar, "UsrId", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandUpdate, "pPrfId", SqlDbType.VarChar, "PrfId", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandUpdate, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandUpdate, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandUpdate, "pUsrDescription", SqlDbType.VarChar, "UsrDescription", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandUpdate, "pPrfDescription", SqlDbType.VarChar, "PrfDescription", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandUpdate, "pOrgDescription", SqlDbType.VarChar, "OrgDescription", DataRowVersion.Current);
                oSqlDatabase.AddInParameter(dbCommandUpdate, "pActivo", SqlDbType.Bit, "Activo", DataRowVersion.Current);

                // As in the profile save, the delete procedure gets the key columns from the
                // Original row version.
                dbCommandDelete = oSqlDatabase.GetStoredProcCommand("USR_US_Delete");
                oSqlDatabase.AddInParameter(dbCommandDelete, "pUsrId", SqlDbType.VarChar, "UsrId", DataRowVersion.Original);
                oSqlDatabase.AddInParameter(dbCommandDelete, "pPrfId", SqlDbType.VarChar, "PrfId", DataRowVersion.Original);
                oSqlDatabase.AddInParameter(dbCommandDelete, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Original);
                oSqlDatabase.AddInParameter(dbCommandDelete, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Original);

                oDs = new DataSet();
                // Renamed to "Users", which must match the table name given to UpdateDataSet. As
                // in the profile save, pDT must not already belong to a DataSet.
                pDT.TableName = "Users";
                oDs.Tables.Add(pDT);

                // Uses Standard behavior, so it stops at the first failing row with no
                // transaction.
                oSqlDatabase.UpdateDataSet(oDs, "Users", dbCommandInsert, dbCommandUpdate, dbCommandDelete, UpdateBehavior.Standard);

                return;
            }
            catch (Exception error)
            {

                throw new Exception("Error: problems when trying to update the users assigned to an profile in JalrevikAnalyze.\n\r" +
                                        "Detail: " + error.ToString());
            }
            finally
            {
                oDs = null;
                pDT = null;
                dbCommandInsert = null;
                dbCommandUpdate = null;
                dbCommandDelete = null;
                // Same cleanup as the profile save, including a forced garbage collection.
                System.GC.Collect();
            }
        }
        #endregion

        #region USR_PF_UserUnAssignedGetAllByProf
        /// <summary>
        /// Returns users not yet assigned to the profile, read from the EService.JALREVIK target.
        /// </summary>
        public IDataReader USR_PF_UserUnAssignedGetAllByProf(string pProfId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "USR_PF_UserUnAssignedGetAllByProf", new object[] { pProfId });
            }
            catch (Exception error)
            {
                
                throw new Exception("Error: problems when trying to return all the Users unassigned by one Profile.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region USR_PF_UserUnAssignedGetAllByProfCount
        /// <summary>
        /// Runs the count variant of the unassigned query. It returns a reader, not a number, so
        /// the caller reads the count from the first row.
        /// </summary>
        public IDataReader USR_PF_UserUnAssignedGetAllByProfCount(string pProfId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "USR_PF_UserUnAssignedGetAllByProfCount", new object[] { pProfId });
            }
            catch (Exception error)
            {
               
                throw new Exception("Error: problems when trying to return the Users unassigned by one Profile count.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region USR_PF_UserUnAssignedGetAllByProfByUser
        /// <summary>
        /// Same as the unassigned query, with the user id passed as a second positional value after
        /// the profile id.
        /// </summary>
        public IDataReader USR_PF_UserUnAssignedGetAllByProfByUser(string pProfId, string pUsrId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "USR_PF_UserUnAssignedGetAllByProfByUser", new object[] { pProfId, pUsrId });
            }
            catch (Exception error)
            {
               
                throw new Exception("Error: problems when trying to return all the Users unassigned by one Profile.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region USR_PF_UserUnAssignedGetAllByProfByWhere
        /// <summary>
        /// Calls the procedure named USR_PF_UserUnAssignedGetAllByProfWhere, which has no "By"
        /// before "Where", unlike the method name.
        /// </summary>
        public IDataReader USR_PF_UserUnAssignedGetAllByProfByWhere(string pProfId, string pWhere)
        {
            try
            {
                // pWhere is passed unchanged as a parameter value. How it filters is up to the
                // procedure.
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "USR_PF_UserUnAssignedGetAllByProfWhere", new object[] { pProfId, pWhere });
            }
            catch (Exception error)
            {
                
                throw new Exception("Error: problems when trying to return all the Users unassigned by filter by one Profile.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region USR_PF_UserUnAssignedGetAllByProfWhereByUser
        /// <summary>
        /// Values go in the order profile, filter, user. The VTL_ variants of this query take the
        /// user before the filter.
        /// </summary>
        public IDataReader USR_PF_UserUnAssignedGetAllByProfWhereByUser(string pProfId, string pWhere, string pUsrId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "USR_PF_UserUnAssignedGetAllByProfWhereByUser", new object[] { pProfId, pWhere, pUsrId });
            }
            catch (Exception error)
            {
               
                throw new Exception("Error: problems when trying to return all the Users unassigned by filter by one Profile.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region USR_PF_UserAssignedGetAllByProf
        /// <summary>
        /// Returns users already assigned to the profile from EService.JALREVIK. This differs from
        /// USR_PF_UserGetAllByProf, which reads through StrCnn.
        /// </summary>
        public IDataReader USR_PF_UserAssignedGetAllByProf(string pProfId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "USR_PF_UserAssignedGetAllByProf", new object[] { pProfId });
            }
            catch (Exception error)
            {
               
                throw new Exception("Error: problems when trying to return all the Users assigned by one Profile.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region USR_PF_UserAssignedGetAllByProfByUser
        /// <summary>
        /// Assigned users for the profile, narrowed by user id as the second positional value.
        /// </summary>
        public IDataReader USR_PF_UserAssignedGetAllByProfByUser(string pProfId, string pUsrId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "USR_PF_UserAssignedGetAllByProfByUser", new object[] { pProfId, pUsrId });
            }
            catch (Exception error)
            {
               
                throw new Exception("Error: problems when trying to return all the Users assigned by one Profile.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region USR_PF_UserAssignedGetAllByProfByWhere
        /// <summary>
        /// Passes the filter text unchanged, after the profile id.
        /// </summary>
        public IDataReader USR_PF_UserAssignedGetAllByProfByWhere(string pProfId, string pWhere)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "USR_PF_UserAssignedGetAllByProfByWhere", new object[] { pProfId, pWhere });
            }
            catch (Exception error)
            {
                
                throw new Exception("Error: problems when trying to return all the Users relation assigned by filter by one Profile.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region USR_PF_UserAssignedGetAllByProfByWhereByUser
        /// <summary>
        /// Order is profile, filter, user, the same as the unassigned WhereByUser read.
        /// </summary>
        public IDataReader USR_PF_UserAssignedGetAllByProfByWhereByUser(string pProfId,string pWhere, string pUsrId)
        {
            try
            {
                
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "USR_PF_UserAssignedGetAllByProfByWhereByUser", new object[] { pProfId, pWhere, pUsrId });
            }
            catch (Exception error)
            {
               
                throw new Exception("Error: problems when trying to return all the Users relation assigned by filter by one Profile.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region USR_OR_GetDescription
        /// <summary>
        /// Returns the description of one organization from EService.JALREVIK.
        /// </summary>
        public IDataReader USR_OR_GetDescription(string pOrgID)
        {
            try
            {
                // Trim removes surrounding spaces, so " ORG1 " is sent as "ORG1". A null pOrgID
                // throws NullReferenceException here, which the catch wraps.
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "USR_OR_GetDescription", new object[] { pOrgID.Trim() });
            }
            catch (Exception error)
            {
                
                throw new Exception("Error: problems when trying to return the description by one organization.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region USR_PF_UserGetAllByProfDefault
        /// <summary>
        /// Reads users for the profile's default assignment through the DigitalGate string.
        /// </summary>
        public IDataReader USR_PF_UserGetAllByProfDefault(string pProfId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_UserGetAllByProfDefault", new object[] { pProfId });
            }
            catch (Exception error)
            {
                
                throw new Exception("Error: problem when try to consult the users assigned by one default profile.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #endregion

        #region Verticals

        #region VTL_PF_UserVerticalGetAll

        /// <summary>
        /// Takes no parameters and returns the user-vertical assignments for every profile.
        /// </summary>
        public IDataReader VTL_PF_UserVerticalGetAll()
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "VTL_PF_UserVerticalGetAll");
            }
            catch (Exception error)
            {

                throw new Exception("Error: problems when trying to return all the users assigned to Verticals.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }

        #endregion

        #region VTL_PF_UserVerticalGetAllByProf
        /// <summary>
        /// Reads through StrCnn. The verticals save below uses this same procedure as its select
        /// command, so its result shape decides which write commands can be built.
        /// </summary>
        public IDataReader VTL_PF_UserVerticalGetAllByProf(string pProfId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "VTL_PF_UserVerticalGetAllByProf", new object[] { pProfId});
            }
            catch (Exception error)
            {

                throw new Exception("Error: problems when trying to return all the users by one profile assigned to Verticals.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region VTL_PF_UserVerticalUpdateByProf
        
        /// <summary>
        /// Saves vertical assignments without stored procedures for the writes. A SqlCommandBuilder
        /// derives INSERT, UPDATE and DELETE statements from the schema of the
        /// VTL_PF_UserVerticalGetAllByProf result. pProfId is needed only to run that select while
        /// the schema is read.
        /// </summary>
        public void VTL_PF_UserVerticalUpdateByProf(DataTable pDT, string pProfId)
        {
            // Created outside the try, so a malformed StrCnn would throw here without the wrapped
            // message.
            SqlConnection oCnn = new SqlConnection(StrCnn);

            SqlParameter oParameter;
            // The arguments are name, type, size 250 and source column "ProfId". The fixed Value
            // set on the next line is what the select actually uses.
            oParameter = new SqlParameter("pProfId", SqlDbType.VarChar, 250, "ProfId");
            oParameter.Value = pProfId;

            // This command is only the adapter's SelectCommand. The builder reads its metadata to
            // generate the write statements.
            SqlCommand oCmd = new SqlCommand();
            oCmd.CommandType = System.Data.CommandType.StoredProcedure;
            oCmd.CommandText = "VTL_PF_UserVerticalGetAllByProf";
            oCmd.Parameters.Add(oParameter);
            oCmd.Connection = oCnn;
        
            try
            {
                // The adapter opens the closed connection for the update and closes it again
                // afterward.
                using (SqlDataAdapter da = new SqlDataAdapter(oCmd))
                {
                // The builder attaches itself to da and supplies the write commands when Update
                // runs. It can generate UPDATE and DELETE only if the select returns columns from
                // a single table that has a primary key or unique column; otherwise Update throws
                // InvalidOperationException for modified or deleted rows.
                using (SqlCommandBuilder cb = new SqlCommandBuilder(da))
                {
                    // Sends each Added, Modified and Deleted row of pDT as its generated
                    // statement.
                    da.Update(pDT);
                }
                }
                return;
            }
            catch (Exception error)
            {
                
                throw new Exception("Error: problems when trying to update the users assigned to an profile by verticals.\n\r" +
                                        "Detail: " + error.ToString());
            }
            finally
            {
                // As in the other saves, this clears only local references and then forces a
                // collection.
                pDT = null;
                oCmd = null;
                oParameter = null;
                oCnn = null;
                System.GC.Collect();
            }
        }
        
        #endregion

        #region VTL_US_GetUserTypeByUserByVertical
        /// <summary>
        /// Looks up a user's type for one vertical through StrCnn. The user id is passed before the
        /// vertical id.
        /// </summary>
        public IDataReader VTL_US_GetUserTypeByUserByVertical(string pUsrId, string pVerticalId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "VTL_US_GetUserTypeByUserByVertical", new object[] { pUsrId, pVerticalId});
            }
            catch (Exception error)
            {
                
                throw new Exception("Error: problems when trying to return the user type by one user and by one vertical.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region VTL_PF_GetVerticalsProfilesBySecondaryUser

        /// <summary>
        /// Takes no parameters and returns, from EService.JALREVIK, the verticals and profiles
        /// linked to secondary users.
        /// </summary>
        public IDataReader VTL_PF_GetVerticalsProfilesBySecondaryUser()
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "VTL_PF_GetVerticalsProfilesBySecondaryUser");
            }
            catch (Exception error)
            {

                throw new Exception("Error: problems when trying to return the verticals and profiles asociated to secondary users.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }

        #endregion
        #endregion

        #region Users by Verticals

        #region VTL_PF_UserVerticalUnassignedGetAllByProf
        /// <summary>
        /// Vertical counterpart of the unassigned-users read. The method and procedure use "Usr"
        /// where the region name says "UserVertical".
        /// </summary>
        public IDataReader VTL_PF_UsrUnAssignedGetAllByProf(string pProfId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "VTL_PF_UsrUnAssignedGetAllByProf", new object[] { pProfId});
            }
            catch (Exception error)
            {
                
                throw new Exception("Error: problems when trying to return all the Users unassigned by one Profile by Verticals.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region VTL_PF_UserVerticalUnassignedGetAllByProfByUser
        /// <summary>
        /// Adds the user id after the profile id.
        /// </summary>
        public IDataReader VTL_PF_UsrUnAssignedGetAllByProfByUser(string pProfId, string pUsrId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "VTL_PF_UsrUnAssignedGetAllByProfByUser", new object[] { pProfId, pUsrId });
            }
            catch (Exception error)
            {
               
                throw new Exception("Error: problems when trying to return all the Users unassigned by one Profile by Verticals.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion        

        #region VTL_PF_UserVerticalUnassignedGetAllByProfByWhere
        /// <summary>
        /// Passes the filter text unchanged, after the profile id.
        /// </summary>
        public IDataReader VTL_PF_UsrUnAssignedGetAllByProfWhere(string pProfId, string pWhere)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "VTL_PF_UsrUnAssignedGetAllByProfWhere", new object[] { pProfId, pWhere });
            }
            catch (Exception error)
            {
                
                throw new Exception("Error: problems when trying to return all the Users unassigned by filter by one Profile by Verticals.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region VTL_PF_UserVerticalUnassignedGetAllByProfWhereByUser
        /// <summary>
        /// Order is profile, user, filter, which differs from
        /// USR_PF_UserUnAssignedGetAllByProfWhereByUser.
        /// </summary>
        public IDataReader VTL_PF_UsrUnAssignedGetAllByProfWhereByUser(string pProfId, string pUsrId, string pWhere)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "VTL_PF_UsrUnAssignedGetAllByProfWhereByUser", new object[] { pProfId, pUsrId, pWhere });
            }
            catch (Exception error)
            {
                
                throw new Exception("Error: problems when trying to return all the Users unassigned by filter by one Profile by Verticals.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region VTL_PF_UsrAssignedGetAllByProfByUo
        /// <summary>
        /// Takes only a profile id, although the name ends in ByUo.
        /// </summary>
        public IDataReader VTL_PF_UsrAssignedGetAllByProfByUo(string pProfId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "VTL_PF_UsrAssignedGetAllByProfByUo", new object[] { pProfId });
            }
            catch (Exception error)
            {
               
                throw new Exception("Error: problems when trying to return all the Users assigned by one Profile by Verticals.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region VTL_PF_UserVerticalAssignedGetAllByProf
        /// <summary>
        /// Assigned users for the profile in the verticals set, read from EService.JALREVIK.
        /// </summary>
        public IDataReader VTL_PF_UsrAssignedGetAllByProf(string pProfId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "VTL_PF_UsrAssignedGetAllByProf", new object[] { pProfId });
            }
            catch (Exception error)
            {
                
                throw new Exception("Error: problems when trying to return all the Users assigned by one Profile by Verticals.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region VTL_PF_UserVerticalAssignedGetAllByProfByUser
        /// <summary>
        /// Assigned vertical users narrowed by user id as the second value.
        /// </summary>
        public IDataReader VTL_PF_UsrAssignedGetAllByProfByUser(string pProfId, string pUsrId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "VTL_PF_UsrAssignedGetAllByProfByUser", new object[] { pProfId, pUsrId });
            }
            catch (Exception error)
            {
               
                throw new Exception("Error: problems when trying to return all the Users assigned by one Profile.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region VTL_PF_UserVerticalAssignedGetAllByProfByWhere
        /// <summary>
        /// Passes the filter text unchanged, after the profile id.
        /// </summary>
        public IDataReader VTL_PF_UsrAssignedGetAllByProfByWhere(string pProfId, string pWhere)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "VTL_PF_UsrAssignedGetAllByProfByWhere", new object[] { pProfId, pWhere });
            }
            catch (Exception error)
            {
               
                throw new Exception("Error: problems when trying to return all the Users relation assigned by filter by one Profile by Verticals.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion

        #region VTL_PF_UserVerticalAssignedGetAllByProfByWhereByUser
        /// <summary>
        /// Order is profile, user, filter, which matches the other VTL_ WhereByUser read.
        /// </summary>
        public IDataReader VTL_PF_UsrAssignedGetAllByProfByWhereByUser(string pProfId, string pUsrId, string pWhere)
        {
            try
            {
               
                return DataHelper.SPExecuteDataReader(EService.JALREVIK, "VTL_PF_UsrAssignedGetAllByProfByWhereByUser", new object[] { pProfId, pUsrId, pWhere }); 
            }
            catch (Exception error)
            {
                
                throw new Exception("Error: problems when trying to return all the Users relation assigned by filter by one Profile by Verticals.\n\r" +
                                        "Detail: " + error.ToString());
            }
        }
        #endregion
        
        #endregion
        #endregion
    }
}
