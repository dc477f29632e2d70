/*
 * Reads user activity logs from a database and writes them to it through stored procedures. The
 * constructor fetches a connection string from a COM component located by its ProgID and strips
 * its Provider segment. It keeps the result, so every later call on the same instance reuses it.
 * Each data method bundles its arguments into an object array in a fixed order and hands them,
 * with a procedure name, to DataHelper. Any failure is rethrown as a plain Exception whose message
 * carries the original exception text.
 */
using System;
using System.Collections.Generic;
using Elrevio.LorneZa.Helpers.Data;
using System.Data;
using System.Data.SqlClient;

namespace Jalrevik.UsrComponents
{
    internal class DataService
    {
        /// <summary>
        /// Set once in the constructor; every data method reads it through the StrCnn property.
        /// </summary>
        private string strCnn;
        private string StrCnn
        {
            get { return strCnn; }
            set { strCnn = value; }
        }

        public DataService()
        {
            strCnn = BuildCnnString();

        }

        /// <summary>
        /// Late-binds to the COM component and calls GetCnnString with one argument. It then cuts
        /// out the part from the first "Provider" up to and including the next semicolon:
        /// "Provider=X;Data Source=Y;" gives start 0 and end 10, so 11 characters go and "Data
        /// Source=Y;" remains.
        /// </summary>
        private string BuildCnnString()
        {
            object oJalrevik = null;
            object[] oArgsCm = new object[] { "DigitalGate" };

            int iIndexPosIni = 0;
            int iIndexPosEnd = 0;
            string cToken = "Provider";
            string cEnd = ";";

            try
            {
                oJalrevik = Microsoft.VisualBasic.Interaction.CreateObject("JalrevikCnnManager.Engine");
                Type ot = oJalrevik.GetType();

                string cnn = ot.InvokeMember("GetCnnString",
                                               System.Reflection.BindingFlags.InvokeMethod,
                                               null,
                                               oJalrevik,
                                               oArgsCm).ToString();

                // If "Provider" is missing, the start is -1 and the next IndexOf throws. A missing
                // semicolon gives -1 and a negative length for Remove. Both cases reach the catch
                // below.
                iIndexPosIni = cnn.IndexOf(cToken);
                iIndexPosEnd = cnn.IndexOf(cEnd, iIndexPosIni);

                return cnn.Remove(iIndexPosIni, (iIndexPosEnd - iIndexPosIni) + 1);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problemas al intentar obtener la cadena de conexion de la base de datosde UsrManager.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                oArgsCm = null;
            }
        }


        public void USR_DG_AddUsrLog(string pUsrId, string pUsrEvent, byte[] pUsrDesc)
        {
            try
            {
                List<object> prm = new List<object>();
                prm.Add(pUsrId);
                prm.Add(pUsrEvent);
                prm.Add(pUsrDesc);

                DataHelper.SPExecuteNonQuery(StrCnn, "USR_DG_AddUsrLog", prm.ToArray());
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problemas al intentar insertar un registro de log de usuario.\n\rDetalle: " + ex.ToString());
            }
        }

        public void USR_US_DelLog()
        {
            try
            {
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_US_DelLog");
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problemas al intentar elmininar los logs de usuarios.\n\rDetalle: " + ex.ToString());
            }
        }

        public IDataReader USR_LG_GetAllByDates(DateTime pFechaDesde, DateTime pFechaHasta)
        {
            try
            {
                // Adds 23:59:59 to the end value so an end at midnight covers its whole day; a
                // value that already has a time part is shifted by the same amount.
                pFechaHasta = pFechaHasta.AddHours(23);
                pFechaHasta = pFechaHasta.AddMinutes(59);
                pFechaHasta = pFechaHasta.AddSeconds(59);

                object[] prm = new object[] { pFechaDesde, pFechaHasta };
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_LG_GetAllByDatesEx", prm);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problemas al intentar obtener los logs de usuario.\n\rDetalle: " + ex.ToString());
            }
        }

        public IDataReader USR_LG_GetAllByUsrIdByDates(string pUsrId, DateTime pFechaDesde, DateTime pFechaHasta)
        {
            try
            {
                pFechaHasta = pFechaHasta.AddHours(23);
                pFechaHasta = pFechaHasta.AddMinutes(59);
                pFechaHasta = pFechaHasta.AddSeconds(59);


                // The user id comes first, then the date range, and this is the order handed to
                // the procedure.
                object[] prm = new object[] { pUsrId, pFechaDesde, pFechaHasta };
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_LG_GetAllByUsrIdDatesEx", prm);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problemas al intentar obtener los logs de usuario.\n\rDetalle: " + ex.ToString());
            }
        }



        
    }
}
