/*
 * Wraps the data access for service-to-profile relations. The constructor builds a connection
 * string once by asking a COM engine for it and stripping its Provider segment, and only the batch
 * update uses that stored string. The two read methods instead go through DataHelper and hand open
 * IDataReader objects to the caller. USR_SW_SvcsUpdateByProf writes a whole edited DataTable back
 * through three stored procedures in one update call. Each method wraps failures in a plain
 * Exception whose message carries the inner exception text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Elrevio.LorneZa.Helpers.Data;

namespace Jalrevik.ProfSvcWnds
{
    internal class DataService
    {
        #region Attributes
        /// <summary>
        /// Connection string produced by BuildCnnString at construction; only
        /// USR_SW_SvcsUpdateByProf reads it, through StrCnn.
        /// </summary>
        private string strCnn;       
        #endregion

        #region Properties
        private string StrCnn
        {
            get { return strCnn; }
            set { strCnn = value; }
        }        
        #endregion

        #region Constructor
        public DataService()
        {
            // Building here means a failing COM lookup makes the constructor itself throw, so no
            // DataService exists without a connection string.
            this.strCnn = BuildCnnString();
        }
        #endregion

        #region Routines
        #region BuildCnnString
        /// <summary>
        /// Asks the COM engine for the connection string of the named database and removes the
        /// first Provider=...; segment, since SqlDatabase and SqlClient reject an OLE DB Provider
        /// keyword.
        /// </summary>
        private string BuildCnnString()
        {
            #region Variables and Constants
            object oBD;
            object[] BDParameters;
            string strProvider, strEnd;
            int intProvider = 0;
            int intEnd = 0;
            strProvider = "Provider";
            strEnd = ";";
            BDParameters = new object[] { "DigitalGate" };
            #endregion

            try
            {
                // Variables and Constants

                // Inicialize the corporative engine to connect with de BD.
                oBD = new JALREVIK.BPMSuite.Utils.Reflection.ComApplication("JalrevikCnnManager.Engine");

                // It reads the connection string from a corporative tier-three object.
                string retStr = ((JALREVIK.BPMSuite.Utils.Reflection.ComApplication)oBD).InvokeString("GetCnnString", BDParameters);
                // Worked example: for "Provider=X;Data Source=S;" intProvider is 0, intEnd is 10,
                // and Remove(0, 11) leaves "Data Source=S;". If "Provider" is absent, IndexOf
                // returns -1 and the next IndexOf throws ArgumentOutOfRangeException; if no ';'
                // follows it, intEnd is -1 and Remove throws. The catch rewraps either failure,
                // and a null retStr fails the same way.
                intProvider = retStr.IndexOf(strProvider);
                intEnd = retStr.IndexOf(strEnd, intProvider);
                return retStr.Remove(intProvider, (intEnd - intProvider) + 1);
            }
            catch (Exception ex)
            {
                // ex.ToString() keeps the inner type and stack trace in the message text, but the
                // original exception is not set as InnerException.
                throw new Exception("Error: problemas al intentar obtener la cadena de conexion de la base de datosde BAM.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                BDParameters = null;
            }
        }
        #endregion
          
              #region USR_SW_SvcsGetAllByProf
        /// <summary>
        /// Runs the stored procedure for the given profile through DataHelper and returns the
        /// reader, which the caller then owns. Engine loads it into the DataTable it edits and
        /// later passes to USR_SW_SvcsUpdateByProf, so its columns must include those the update
        /// commands map.
        /// </summary>
        public IDataReader USR_SW_SvcsGetAllByProf(string pProfId)
        {
            try
            {                
                return DataHelper.SPExecuteDataReader(EService.DigitalGate, "USR_SW_SvcsGetAllByProf", pProfId);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems when trying to return all the Service-Profile relation by one Profile.\n\rDetail: " + ex.ToString());
            }
        }
              #endregion

              #region USR_SW_SvcsAssignedGetAllByProf
        /// <summary>
        /// Same pattern for the assigned relations; SvcsAssignedGetAllByProfile reads only the
        /// first three columns of each row.
        /// </summary>
        public IDataReader USR_SW_SvcsAssignedGetAllByProf(string pProfId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.DigitalGate, "USR_SW_SvcsAssignedGetAllByProf", pProfId);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems when trying to return all the assigned Service-Profile relation by one Profile.\n\rDetail: " + ex.ToString());
            }
        }
                #endregion

              #region USR_SW_SvcsUpdateByProf
        /// <summary>
        /// Persists the row states of pDT: with UpdateBehavior.Standard, Added rows go to
        /// USR_SW_SvcsAddByProf, Modified rows to USR_SW_SvcsUpdateByProf and Deleted rows to
        /// USR_SW_SvcsDeleteByProf, while Unchanged rows are skipped. Parameters bind by source
        /// column name from each row's Current version, so pDT must have those columns.
        /// </summary>
        public void USR_SW_SvcsUpdateByProf(DataTable pDT)
        {            
            DataSet ds;
            DbCommand dcAdd, dcUpdate, dcDelete;
            
            try
            {
                #region Enterprise Library
                // Enterprise Library
                SqlDatabase SQLDb = new SqlDatabase(StrCnn);
                
                #region _dcAdd
                // _dcAdd
                dcAdd = SQLDb.GetStoredProcCommand("USR_SW_SvcsAddByProf");

                // Parameters
                SQLDb.AddInParameter(dcAdd, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Current);
                SQLDb.AddInParameter(dcAdd, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Current);
                SQLDb.AddInParameter(dcAdd, "pProfId", SqlDbType.VarChar, "ProfId", DataRowVersion.Current);
                SQLDb.AddInParameter(dcAdd, "pSvcWndId", SqlDbType.Int, "SvcWndId", DataRowVersion.Current);
                SQLDb.AddInParameter(dcAdd, "pSvcWndOrder", SqlDbType.Int, "SvcWndOrder", DataRowVersion.Current);
                // SvcWndDefinition is sent as Image, so that column must hold a byte array.
                SQLDb.AddInParameter(dcAdd, "pSvcWndDefinition", SqlDbType.Image, "SvcWndDefinition", DataRowVersion.Current);
                SQLDb.AddInParameter(dcAdd, "pActivo", SqlDbType.Bit, "Activo", DataRowVersion.Current);
                #endregion

                #region _dcUpdate
                // _dcUpdate
                dcUpdate = SQLDb.GetStoredProcCommand("USR_SW_SvcsUpdateByProf");

                // Parameters
                SQLDb.AddInParameter(dcUpdate, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Current);
                // The update command sends only the key columns and Activo, so edits to
                // SvcWndOrder or SvcWndDefinition on an existing row are not written.
                SQLDb.AddInParameter(dcUpdate, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Current);
                SQLDb.AddInParameter(dcUpdate, "pProfId", SqlDbType.VarChar, "ProfId", DataRowVersion.Current);
                SQLDb.AddInParameter(dcUpdate, "pSvcWndId", SqlDbType.Int, "SvcWndId", DataRowVersion.Current);
                SQLDb.AddInParameter(dcUpdate, "pActivo", SqlDbType.Bit, "Activo", DataRowVersion.Current);
                #endregion

                #region _dcDelete
                // _dcDelete
                dcDelete = SQLDb.GetStoredProcCommand("USR_SW_SvcsDeleteByProf");
                #endregion
                    
                ds = new DataSet();
                // Renaming pDT changes the caller's table too; a DataTable can belong to only one
                // DataSet, so Add throws ArgumentException if pDT already sits in another one.
                pDT.TableName = "UsrSvcWnds";
                ds.Tables.Add(pDT);                                  
                 
                // Update DataSet
                SQLDb.UpdateDataSet(ds, "UsrSvcWnds", dcAdd, dcUpdate, dcDelete, UpdateBehavior.Standard);
                #endregion
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems when trying to update the Services assigned to an Profile.\n\rDetail: " + ex.ToString());
            }
            finally
            {
                ds = null;
                pDT = null;
                dcAdd = null;
                dcUpdate = null;
                dcDelete = null;
            }
        }
              #endregion
        #endregion
      }
}
