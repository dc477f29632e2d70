#region Usign

using System;
using System.Data;
using System.Data.SqlClient;

using Elrevio.LorneZa.Helpers.Data;

#endregion //USING

namespace JALREVIK.BPMSuite.Services.ServicesControlPanelInterface
{
    /// <summary>
    /// Thin wrapper over the stored procedures; every method passes its arguments positionally, so
    /// their order must match each procedure's parameter order.
    /// </summary>
    internal class DataService
    {
        //maps to 'SVC_SC_GetAllServices' sp
        //returns all services
        public static DataSet GetAllServices()
        {
            try
            {
                return DataHelper.SPExecuteDataSet(EService.eOperativosJW, "SVC_SC_GetAllServices");
            }
            catch
            {
                // The bare rethrow keeps the original stack trace; logging and wrapping happen one
                // layer up in Engine.
                throw;
            }
        }

        //maps to 'SVC_SC_GellAllServicesByState' sp
        //returns all services actives or inactives
        public static DataSet GetAllServicesByState(short psReturnActive)
        {
            try
            {
                // psReturnActive carries a boolean as 1 or 0, as converted by the caller.
                return DataHelper.SPExecuteDataSet(EService.eOperativosJW, "SVC_SC_GellAllServicesByState", psReturnActive);
            }
            catch
            {
                throw;
            }
        }

        //maps to 'SVC_SC_GetStateById' sp
        //returns a table with the state for one service
        public static DataTable GetStateById(Int16 pID)
        {
            try
            {
                // Only the first result table is returned; if the procedure returns no result set,
                // Tables[0] throws.
                return DataHelper.SPExecuteDataSet(EService.eOperativosJW, "SVC_SC_GetStateById", pID).Tables[0];
            }
            catch
            {
                throw;
            }
        }

        //maps to 'SVC_SC_GetStateByName' sp
        //returns a table with the state for one service
        public static DataTable GetStateByName(string pName)
        {
            try
            {
                // The name is matched as given here; trimming is left to the caller.
                return DataHelper.SPExecuteDataSet(EService.eOperativosJW, "SVC_SC_GetStateByName", pName).Tables[0];
            }
            catch
            {
                throw;
            }
        }

        //maps to 'SVC_SC_SetServiceState' sp
        //sets one service state
        public static void SetServiceState(string pszServiceName, short psActivate)
        {
            try
            {
                DataHelper.SPExecuteNonQuery(EService.eOperativosJW, "SVC_SC_SetServiceState", pszServiceName, psActivate);
            }
            catch
            {
                throw;
            }
        }

        //maps to 'SVC_MT_GetMethodsByService' sp
        //returns all methods for one service
        public static DataSet GetAllMethodsByService(string pszServiceName)
        {
            try
            {
                return DataHelper.SPExecuteDataSet(EService.eOperativosJW, "SVC_MT_GetMethodsByService", pszServiceName);
            }
            catch
            {
                throw;
            }
        }

        //maps to 'SVC_MT_GellAllMethodsByState'
        //returns all methods actives or inactives for one service
        public static DataSet GetAllMethodsByState(string pszServiceName, short psReturnActive)
        {
            try
            {
                // The service name goes first, then the 1 or 0 state flag.
                return DataHelper.SPExecuteDataSet(EService.eOperativosJW, "SVC_MT_GellAllMethodsByState", pszServiceName, psReturnActive);
            }
            catch
            {
                throw;
            }
        }

        //maps to 'SVC_MT_GetMethodState' sp
        //returns a table with the state for one method by service
        public static DataTable GetMethodState(string pszServiceName, string pszMethodName)
        {
            try
            {
                // The method name is passed untrimmed, unlike the service name, which Engine
                // trims.
                return DataHelper.SPExecuteDataSet(EService.eOperativosJW, "SVC_MT_GetMethodState", pszServiceName, pszMethodName).Tables[0];
            }
            catch
            {
                throw;
            }
        }

        //maps to 'SVC_MT_SetMethodState' sp
        //sets one method state
        public static void SetMethodState(string pszServiceName, string pszMethodName, short psActivate)
        {
            try
            {
                DataHelper.SPExecuteNonQuery(EService.eOperativosJW, "SVC_MT_SetMethodState", pszServiceName, pszMethodName, psActivate);
            }
            catch
            {
                throw;
            }
        }

        //maps to 'SVC_SC_SetAllMethodState' sp
        //sets all methods by service state
        public static void SetAllMethodState(string pszServiceName, short psActivate)
        {
            try
            {
                // One call switches every operation of the service at once, so no per-method loop
                // is needed.
                DataHelper.SPExecuteNonQuery(EService.eOperativosJW, "SVC_SC_SetAllMethodState", pszServiceName, psActivate);
            }
            catch
            {
                throw;
            }
        }
    }
}
