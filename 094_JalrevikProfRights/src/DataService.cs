/*
 * Resolves a database connection string through a COM component and runs stored procedures for
 * profile rights and user rights. The constructor fetches the string once and strips its Provider
 * segment, and every method then reuses it. Read methods return open IDataReader objects that the
 * caller must consume. Write methods pass their arguments positionally to stored procedures
 * through DataHelper. USR_PF_RgtItemsUpdate is the exception: it pushes a whole DataTable through
 * Enterprise Library's batch update. Failures come back as plain Exception objects whose message
 * carries the original exception text.
 */
using System;
using System.Data;

using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.SqlClient;

using Elrevio.LorneZa.Helpers.Data;
using System.Data.Common;
using System.Collections.Generic;


using Jalrevik.UsrSettings;

namespace Jalrevik.ProfRights
{
    /// <summary>
    /// Internal data layer used only through Engine, which creates a new instance for every
    /// operation. Each instance therefore makes one COM call to resolve its connection string.
    /// </summary>
    internal class DataService
    {
        #region "Atributos"

        /// <summary>
        /// Provider-less connection string. It is set once in the constructor and read by every
        /// method through StrCnn.
        /// </summary>
        private string strCnn;

        //Funciones para la conexion

        private String StrCnn
        {
            get { return strCnn; }
            set { strCnn = value; }
        }

        #endregion

        #region "Constructor"

        public DataService()
        {
            // If the connection string cannot be resolved, the constructor throws, so no instance
            // ever exists without a connection string.
            strCnn = BuildCnnString();
        }

        /// <summary>
        /// Asks the COM component for a connection string and removes the first "Provider" segment
        /// through its closing ";". SqlDatabase and the SqlClient-based helpers do not accept that
        /// keyword.
        /// </summary>
        private string BuildCnnString()
        {
            Object objClass;
            Object[] objParams;
            Type clase;
            string cnnString;
            string strBorrar;
            string strLimit;
            int intDesde = 0;
            int intHasta = 0;

            strBorrar = "Provider";
            strLimit = ";";
            objParams = new Object[1];
            // The single argument passed to GetCnnString, unchanged.
            objParams[0] = "DigitalGate";

            try
            {
                // Creates the COM object by its ProgId and calls GetCnnString on it by name. Any
                // COM failure lands in the catch below.
                objClass = new JALREVIK.BPMSuite.Utils.Reflection.ComApplication("JalrevikCnnManager.Engine");
                cnnString = ((JALREVIK.BPMSuite.Utils.Reflection.ComApplication)objClass).InvokeString("GetCnnString", objParams);

                // Example: for "Provider=P;Data Source=S", intDesde is 0 and intHasta is 10, so
                // Remove(0, 11) leaves "Data Source=S".
                intDesde = cnnString.IndexOf(strBorrar);
                intHasta = cnnString.IndexOf(strLimit, intDesde);
                // If there is no "Provider", IndexOf gives -1 and the IndexOf/Remove calls throw.
                // The same happens if no ";" follows it. Either way the caller gets the wrapped
                // exception below.
                return cnnString.Remove(intDesde, intHasta - intDesde + 1);
            }
            catch (Exception ex)
            {
                // The original exception goes only into the message text, not into InnerException.
                // Callers cannot catch by the original exception type.
                throw new Exception("Error: problemas al intentar obtener la cadena de conexion de la base de datosde UsrManager.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                objParams = null;
            }
        }

        #endregion

        #region "Rights"

        /// <summary>
        /// The returned reader stays open and belongs to the caller. The catch only covers errors
        /// raised while the call starts, not errors raised later while reading.
        /// </summary>
        public IDataReader USR_PF_RgtGroupsGetAll(string pProfileId)
        {
            try
            {
                List<object> lstParams = new List<object>();
                lstParams.Add(pProfileId);
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_RgtGroupsGetAllEx", lstParams.ToArray());
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problemas al intentar obtener los grupos para los Rights del User Manager.\n\rDetalle: " + ex.ToString());
            }
        }

        /// <summary>
        /// Passes the profile id straight through as the only procedure argument. This is the
        /// reader that ProfAdministratorSetRights loads into a DataTable.
        /// </summary>
        public IDataReader USR_PF_RgtItemsGetAll(string pPrfId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_RgtItemsGetAll", pPrfId);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problemas al intentar obtener los items para los Rights del User Manager.\n\rDetalle: " + ex.ToString());
            }
        }

        /// <summary>
        /// Arguments go in this order: profile id, then group id. They must match the procedure's
        /// parameter order, because DataHelper receives them positionally.
        /// </summary>
        public IDataReader USR_PF_RgtItemsGetAllByGrpId(string pProfileId, string pGroupId)
        {
            try
            {
                List<object> lstParams = new List<object>();
                lstParams.Add(pProfileId);
                lstParams.Add(pGroupId);
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_RgtItemsGetAllByGrpIdEx", lstParams.ToArray());
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problemas al intentar obtener los items del grupo para los Rights del User Manager.\n\rDetalle: " + ex.ToString());
            }
        }

        /// <summary>
        /// Deletes by profile and group together. Engine calls it before re-adding the same group,
        /// so a group is replaced rather than duplicated.
        /// </summary>
        public void USR_PF_RgtsDelGroupsItems(string pProfId, string pGrpId)
        {
            try
            {
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_PF_RgtGroupsDel", pProfId, pGrpId);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problem when try to delete Groups-Items.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// The four values are sent in list order: profile, group, description, user id. Reordering
        /// the Add calls would shift which procedure parameter receives each value.
        /// </summary>
        public void USR_PF_RgtGroupsAdd(string pPrfId, string pGrpId, string pGrpDescription, string pGrpUsrId)
        {
            try
            {
                List<object> lstParams = new List<object>();
                lstParams.Add(pPrfId);
                lstParams.Add(pGrpId);
                lstParams.Add(pGrpDescription);
                lstParams.Add(pGrpUsrId);
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_PF_RgtGroupsAdd", lstParams.ToArray());
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problem when try to insert a new Group.\n\rDetalle: " + ex.ToString());
            }
        }

        /// <summary>
        /// Seven positional values. The value and type arrive already converted to strings by
        /// Engine.
        /// </summary>
        public void USR_PF_RgtItemsAdd(string pPrfId, string pGrpId, string pItemId, string pItemDescription, string pItemDefValue, string pItemType, string pItemUsrId)
        {
            try
            {
                List<object> lstParams = new List<object>();
                lstParams.Add(pPrfId);
                lstParams.Add(pGrpId);
                lstParams.Add(pItemId);
                lstParams.Add(pItemDescription);
                lstParams.Add(pItemDefValue);
                lstParams.Add(pItemType);
                lstParams.Add(pItemUsrId);
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_PF_RgtItemsAdd", lstParams.ToArray());
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problem when try to insert Item to Group.\n\rDetalle: " + ex.ToString());
            }
        }

        /// <summary>
        /// Keyed by group id alone, with no profile or user argument.
        /// </summary>
        public void USR_RGT_RgtDelGroupsItems(string pGrpId)
        {
            try
            {
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_RGT_RgtGroupsDel", pGrpId);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problem when try to delete Groups-Items.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Same as USR_PF_RgtGroupsAdd without the profile id, so only three positional values are
        /// sent.
        /// </summary>
        public void USR_RGT_RgtGroupsAdd(string pGrpId, string pGrpDescription, string pGrpUsrId)
        {
            try
            {
                List<object> lstParams = new List<object>();
                lstParams.Add(pGrpId);
                lstParams.Add(pGrpDescription);
                lstParams.Add(pGrpUsrId);
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_RGT_RgtGroupsAdd", lstParams.ToArray());
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problem when try to insert a new Group.\n\rDetalle: " + ex.ToString());
            }
        }

        /// <summary>
        /// Six positional values, in the same order as USR_PF_RgtItemsAdd minus the profile id.
        /// </summary>
        public void USR_RGT_RgtItemsAdd(string pGrpId, string pItemId, string pItemDescription, string pItemDefValue, string pItemType, string pItemUsrId)
        {
            try
            {
                List<object> lstParams = new List<object>();
                lstParams.Add(pGrpId);
                lstParams.Add(pItemId);
                lstParams.Add(pItemDescription);
                lstParams.Add(pItemDefValue);
                lstParams.Add(pItemType);
                lstParams.Add(pItemUsrId);
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_RGT_RgtItemsAdd", lstParams.ToArray());
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problem when try to insert Item to Group.\n\rDetalle: " + ex.ToString());
            }
        }

        /// <summary>
        /// Runs the procedure USR_PF_GetRightAccessByProf. Profile, group and item ids are passed
        /// positionally.
        /// </summary>
        public IDataReader USR_RGT_RgtGetAccessByPrf(string pPrfId, string pGroupId, string pItemId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_GetRightAccessByProf", pPrfId, pGroupId, pItemId);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems when try to return one profile.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// The value of a right on the profile the user logs in with.
        /// </summary>
        public IDataReader USR_RGT_RgtGetOneValueByUser(string pUsrId, string pGroupId, string pItemId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_RGT_RgtGetOneValueByUser", pUsrId, pGroupId, pItemId);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems when try to return the right of one user.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Writes back a table of right items for a profile in one batch. Which command runs for a
        /// row depends on its RowState: Added rows use the insert command, Modified rows use the
        /// update command and Deleted rows use the delete command.
        /// </summary>
        public void USR_PF_RgtItemsUpdate(DataTable pDT)
        {
            SqlDatabase objSqlDb = null;
            DataSet objDataSet;
            DbCommand objInsertCmd;
            DbCommand objUpdateCmd;
            DbCommand objDeleteCmd;

            try
            {
                // A SqlDatabase over the same Provider-less connection string used by the
                // DataHelper calls.
                objSqlDb = new SqlDatabase(StrCnn);

                //Inserts
                objInsertCmd = objSqlDb.GetStoredProcCommand("USR_PF_RgtItemsInsert");

                //Updates
                objUpdateCmd = objSqlDb.GetStoredProcCommand("USR_PF_RgtItemsUpdate");

                // Each update parameter is bound to the table column of the same name, using the
                // row's Current version. A modified row therefore sends its new values, not the
                // values it was loaded with.
                objSqlDb.AddInParameter(objUpdateCmd, "PrfId", SqlDbType.VarChar, "PrfId", DataRowVersion.Current);
                objSqlDb.AddInParameter(objUpdateCmd, "GrpId", SqlDbType.VarChar, "GrpId", DataRowVersion.Current);
                objSqlDb.AddInParameter(objUpdateCmd, "ItemId", SqlDbType.VarChar, "ItemId", DataRowVersion.Current);
                objSqlDb.AddInParameter(objUpdateCmd, "ItemDescription", SqlDbType.VarChar, "ItemDescription", DataRowVersion.Current);
                objSqlDb.AddInParameter(objUpdateCmd, "ItemDefValue", SqlDbType.VarChar, "ItemDefValue", DataRowVersion.Current);
                objSqlDb.AddInParameter(objUpdateCmd, "ItemType", SqlDbType.VarChar, "ItemType", DataRowVersion.Current);
                objSqlDb.AddInParameter(objUpdateCmd, "ItemUsrId", SqlDbType.VarChar, "ItemUsrId", DataRowVersion.Current);

                //Deletes
                objDeleteCmd = objSqlDb.GetStoredProcCommand("USR_PF_RgtItemsDelete");

                objDataSet = new DataSet();
                // Renames the caller's table as a side effect. The name must equal the table name
                // passed to UpdateDataSet below.
                pDT.TableName = "UsrPrfRgtItems";
                // A DataTable can belong to only one DataSet. If pDT already has one, Add throws,
                // and that error is wrapped below.
                objDataSet.Tables.Add(pDT);
                // UpdateBehavior.Standard opens no transaction and stops at the first failing row.
                // Rows already sent before a failure stay written.
                objSqlDb.UpdateDataSet(objDataSet, "UsrPrfRgtItems", objInsertCmd, objUpdateCmd, objDeleteCmd, UpdateBehavior.Standard);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems when trying to update in Right by one Profile.\n\rDetail: " + ex.ToString());
            }
            finally
            {
                objSqlDb = null;
                objDataSet = null;
                pDT = null;
                objInsertCmd = null;
                objUpdateCmd = null;
                objDeleteCmd = null;
                System.GC.Collect();
            }
        }

        #endregion

    }
}
