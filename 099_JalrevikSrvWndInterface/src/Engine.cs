/*
 * Public entry point for counting, listing, filtering, loading and updating service window
 * definitions, delegating each call to a new DataService. Results that come back as readers are
 * loaded into DataTables before returning, so callers get detached tables. On failure, each method
 * first sends the exception to the log message queue under "UserManager" and then throws a new
 * Exception that embeds ex.ToString(). Because DataService already wraps its own errors, the
 * detail text can hold nested wrappers.
 */
using System;
using System.Data;
using System.Text;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using JALREVIK.BPMSuite.Common.Entities.UserManagerSvcWnd;


namespace Jalrevik.SrvWndInterface
{


    /// <summary>
    /// Consulta y modifica las definiciones de los servicios.
    /// </summary>
    public class Engine
    {


        public int SrvWndGetAllCount()
        {
            DataService dataService;

            try
            {
                
                DataTable dt = new DataTable();
                dataService = new DataService();
                dt.Load(dataService.USER_SRVWND_GetAllCount());
                // The count is read from the first column of the first row. An empty result makes
                // Rows[0] throw, and a DBNull value prints as an empty string that Int32.Parse
                // rejects; both land in the catch and are logged like any other failure.
                return Int32.Parse(dt.Rows[0].ItemArray.GetValue(0).ToString());
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar devolver cantidad total de servicios.\n\rDetalle: " + ex.ToString());
            }
            finally 
            {
                dataService = null;
            }
        }

        public DataTable SrvWndGetAll()
        {
            DataService dataService;
            
            try
            {
                DataTable dt = new DataTable();
                dataService = new DataService();
                dt.Load(dataService.USER_SRVWND_GetAll());
                return dt;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar traer todas los Servicios.\n\rDetalle: " + ex.ToString());
            }
            finally 
            {
                dataService = null;
            }
        }

        /// <summary>
        /// Builds an optional filter from two text inputs, each matched as a substring, and returns
        /// every row when both are empty.
        /// </summary>
        public DataTable SrvWndGetAllByWhere(string pSrvWndId, string pSrvWndDescription)
        {
            DataService dataService;
            StringBuilder sb;

            string wSrvWndId = "[SvcWndId]";
            string wSrvWndDescription = "[SvcWndDescription]";

            sb = new StringBuilder();

            // An empty string skips the condition. A null is not equal to string.Empty, so it
            // still adds a condition; EscapeQuotes returns that null, and the concatenation turns
            // it into nothing, giving LIKE '%%'.
            if (pSrvWndId != string.Empty)
            {
                sb.Append(" " + wSrvWndId + " LIKE '%" + EscapeQuotes(pSrvWndId) + "%' ");
            }

            if (pSrvWndDescription != string.Empty)
            {
                // AND is inserted only when the id condition was already appended. For id "5" and
                // description "O'Neil", the fragment is " [SvcWndId] LIKE '%5%'  AND
                // [SvcWndDescription] LIKE '%O''Neil%' ".
                if (sb.ToString() != string.Empty)
                {
                    sb.Append(" AND ");
                }

                sb.Append(" " + wSrvWndDescription + " LIKE '%" + EscapeQuotes(pSrvWndDescription) + "%' ");
            }


            try
            {

                DataTable dt = new DataTable();
                dataService = new DataService();
                dt.Load(dataService.USER_SRVWND_GetAllByWhere(sb.ToString()));
                return dt;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar traer todos los servicios filtradas.\n\rDetalle: " + ex.ToString());
            }
            finally 
            {
                dataService = null;
                sb = null;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted literal, for example
        /// O'Neil becomes O''Neil; null is returned unchanged.
        /// </summary>
        private static string EscapeQuotes(string pValue)
        {
            return pValue == null ? pValue : pValue.Replace("'", "''");
        }

        public NewDataSet SrvWndGetOne(int pSvcWndID)
        {
            
            try
            {
                NewDataSet ws = new NewDataSet();
                DataService dataService = new DataService();
                
                // Returns the NewDataSet that DataService built from the procedure's XML, without
                // further changes.
                return dataService.USER_SRVWND_GetOneSvcWnd(pSvcWndID);   
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar traer todas los Servicios.\n\rDetalle: " + ex.ToString());
            }
            finally 
            {
            }
        }

        public void SrvWndModifyData(NewDataSet pObjEntity)
        {
            try
            {
                DataService dataService = new DataService();
                // Only the element at index 0 of pObjEntity is written. Its byte definition is
                // decoded from UTF-16 here and encoded again with the same encoding in
                // DataService. The id is turned into a string so that DataService can parse it
                // back to int.
                dataService.USER_SRVWND_ModifyData(pObjEntity[0].SvcWndId.ToString(), pObjEntity[0].SvcWndDescription, 
                                                    pObjEntity[0].SvcWndType, 
                                                    System.Text.Encoding.Unicode.GetString(pObjEntity[0].SvcWndDefinition));
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));
                throw new Exception("Error: problemas al intentar modificar las propiedades del Servicio.\n\rDetalle: " + ex.ToString());
            }
            finally 
            {
            }

        }

    }

}
