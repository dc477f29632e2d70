/*
 * Wraps the extended-property stored procedures of profiles and users and runs each through
 * DataHelper. The connection string is built once per instance from the COM connection manager's
 * DigitalGate entry, with its Provider segment cut out so that SqlClient accepts it. Read methods
 * return the first result table, and set methods store one item per call.
 */
using System;
using System.Data;
using Elrevio.LorneZa.Helpers.Data;
using JALREVIK.BPMSuite.Utils.Reflection;

namespace Jalrevik.ProfAddProps
{
    /// <summary>
    /// Database calls of the extended properties, on the "DigitalGate" connection of the
    /// connection manager, as the other user-manager libraries make them.
    /// </summary>
    internal class DataService
    {
        private readonly string strCnn;

        public DataService()
        {
            strCnn = BuildCnnString();
        }

        /// <summary>The connection string without its leading "Provider=...;" segment.</summary>
        private string BuildCnnString()
        {
            try
            {
                ComApplication oCnnManager = new ComApplication("JalrevikCnnManager.Engine");
                string szCnn = oCnnManager.InvokeString("GetCnnString", "DigitalGate");
                int iPos = szCnn.IndexOf("Provider");
                // This removes everything from "Provider" through the next semicolon, so
                // "Provider=SQLOLEDB;Data Source=x" becomes "Data Source=x". If there is no
                // Provider, IndexOf gives -1 and the next call throws, which ends in the exception
                // below.
                return szCnn.Remove(iPos, szCnn.IndexOf(";", iPos) - iPos + 1);
            }
            catch (Exception ex)
            {
                // Any failure, from creating the COM object to cutting the string, comes out of
                // the constructor with the original exception's full text.
                throw new Exception("Error: problemas al intentar obtener la cadena de conexion de la base de datos.\n\rDetalle: " + ex.ToString());
            }
        }

        public DataTable USR_PF_AddPropsGetAllByProf(string pszProfId)
        {
            return DataHelper.SPExecuteDataSet(strCnn, "USR_PF_AddPropsGetAllByProf", pszProfId).Tables[0];
        }

        public DataTable USR_US_AddPropsGetAllByUsr(string pszUsrId)
        {
            return DataHelper.SPExecuteDataSet(strCnn, "USR_US_AddPropsGetAllByUsr", pszUsrId).Tables[0];
        }

        public void USR_PF_AddPropsSet(string pszProfId, string pszGrpId, string pszItemId, string pszItemValue)
        {
            DataHelper.SPExecuteNonQuery(strCnn, "USR_PF_AddPropsSet", pszProfId, pszGrpId, pszItemId, pszItemValue);
        }

        public void USR_US_AddPropsSet(string pszUsrId, string pszGrpId, string pszItemId, string pszItemValue)
        {
            DataHelper.SPExecuteNonQuery(strCnn, "USR_US_AddPropsSet", pszUsrId, pszGrpId, pszItemId, pszItemValue);
        }
    }
}
