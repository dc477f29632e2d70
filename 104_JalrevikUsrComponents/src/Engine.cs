/*
 * Public entry points for writing and listing user logs. Every call creates a new DataService, so
 * the connection string is fetched from the COM component again each time. Failures are sent to
 * the message queue through LogManager and rethrown wrapped in a new Exception. Every method
 * forces a garbage collection in its finally block.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace Jalrevik.UsrComponents
{
    public class Engine
    {

        public void AddLogUser(string pUsrId, string pUsrEvent)
        {
            try
            {
                // Passes a zero-length byte array as the description. If the inner overload fails,
                // it has already queued and wrapped the error, so that error is queued and wrapped
                // a second time here.
                AddLogUser(pUsrId, pUsrEvent, Encoding.Unicode.GetBytes(string.Empty));
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UsrComponents"));
                throw new Exception("Error: problemas al intentar insertar un log de usuario.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                GC.Collect();
            }
        }

        public void AddLogUser(string pUsrId, string pUsrEvent, byte[] pUsrDesc)
        {
            try
            {
                DataService obj = new DataService();
                obj.USR_DG_AddUsrLog(pUsrId, pUsrEvent, pUsrDesc);
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UsrComponents"));
                throw new Exception("Error: problemas al intentar insertar un log de usuario.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                GC.Collect();
            }
        }


        public DataTable GetAllNode(string pUsrId, DateTime pFechaDesde, DateTime pFechaHasta)
        {
            try
            {
                DataService obj = new DataService();
                DataTable __Result = new DataTable();

                IDataReader Reader;

                // Only null selects the date-only query; an empty string is still passed as a user
                // id.
                if (pUsrId == null)
                {
                    Reader = obj.USR_LG_GetAllByDates(pFechaDesde, pFechaHasta);
                }
                else
                {
                   Reader = obj.USR_LG_GetAllByUsrIdByDates(pUsrId, pFechaDesde, pFechaHasta);
                }

                // Columns are added without a type, so each holds strings and reader values are
                // converted on insert.
                __Result.Columns.Add("UsrLogId");
                __Result.Columns.Add("UsrId");
                __Result.Columns.Add("LogEvent");
                __Result.Columns.Add("LogDescription");
                __Result.Columns.Add("LogDate");

                using (Reader)
                {
                    while (Reader.Read())
                    {
                        // Reads fields by position 0 to 4. The fourth field is cast to a byte
                        // array and decoded as UTF-16, so a null database value there fails the
                        // cast and lands in the catch.
                        __Result.Rows.Add(Reader[0], Reader[1], Reader[2], Encoding.Unicode.GetString((byte[])Reader[3]), Reader[4]);
                    }
                }


                return __Result;
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "UsrComponents"));
                throw new Exception("Error: problemas al intentar obtener los logs de usuario.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                GC.Collect();
            }
        }
    }
}
