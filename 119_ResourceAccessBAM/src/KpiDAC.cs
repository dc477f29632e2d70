/*
 * Static methods that run stored procedures through DataHelper to read KPI data: the KPIs linked
 * to an organization, unit and profile, one KPI's stored definition as text, and a KPI's values
 * over a date range. Methods that return an IDataReader leave it open, so the caller reads and
 * disposes it. Any failure is rethrown as a plain Exception whose Spanish message has the original
 * exception's text appended.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Elrevio.LorneZa.Helpers.Data;

namespace ResourceAccess.BAM
{
    /// <summary>
    /// Clase que acccede a la base de datos y ejecuta procedimientos almacenados sobre la tabla Kpis
    /// </summary>
    public class KpiDAC
    {


        /// <summary>
        /// The values reach DataHelper in org, unit, profile order, the reverse of this method's
        /// arguments, so keep that array order in step with the procedure.
        /// </summary>
        public static IDataReader GetAllKPIByProfUOOrg(string pProfId, string pUOId, string pOrgId)
        {
            try
            {
                #region Parameters
                List<string> parameters = new List<string>();

                parameters.Add(pOrgId);
                parameters.Add(pUOId);
                parameters.Add(pProfId);
                #endregion

                return DataHelper.SPExecuteDataReader(EService.Elrevio, "BAM_KPI_CHART_GetAllKPIByOrgByUoByPrf", parameters.ToArray());
            }
            catch (Exception ex)
            {
                // The original exception is not attached as InnerException; only its ToString
                // text, stack trace included, survives in the message.
                throw new Exception("Error: Ha ocurrido un error al obtener los kpi asociados al perfil en la BD. " + ex.ToString());
            }
        }

        /// <summary>
        /// Returns the first row's FreeDefinition bytes decoded as UTF-8, or an empty string when
        /// the procedure returns no rows; the finally block disposes the reader on both paths.
        /// </summary>
        public static string GetKpiDef(int piKpiId)
        {
            IDataReader drEntities = null;
            try
            {
                drEntities = DataHelper.SPExecuteDataReader(EService.Elrevio, "BAM_KPI_DEF_GetOne", piKpiId);

                while (drEntities.Read())
                {
                    // Returning inside the loop stops after the first row; a DBNull value fails
                    // the byte[] cast and ends up in the catch.
                    return Encoding.UTF8.GetString((byte[])drEntities["FreeDefinition"]);                   
                }

                return "";
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al obtener la definicion del kpi en la BD. " + ex.ToString());
            }
            finally
            {
                if (drEntities != null)
                {
                    drEntities.Dispose();
                }
                drEntities = null;
            }
        }

        public static IDataReader GetAllValuesKPIs(int piId_KPI, int piActive, DateTime pdDesde, DateTime pdHasta)
        {
            try
            {
                #region Parameters
                List<object> parameters = new List<object>();              
                parameters.Add(piId_KPI);
                parameters.Add(piActive);
                // Dates go as strings, e.g. 5 March 2021 14:07:09 becomes "20210305 14:07:09".
                parameters.Add(pdDesde.ToString("yyyyMMdd HH:mm:ss"));
                parameters.Add(pdHasta.ToString("yyyyMMdd HH:mm:ss"));
                #endregion

                return DataHelper.SPExecuteDataReader(EService.Elrevio, "BAM_KPI_CHART_GetAllValuesByKPI", parameters.ToArray());
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al obtener los valores del kpi en la BD. " + ex.ToString());
            }
        }


        /// <summary>
        /// Same parameters and order as GetAllValuesKPIs; only the procedure name differs.
        /// </summary>
        public static IDataReader GetAllValuesKPIs2(int piId_KPI, int piActive, DateTime pdDesde, DateTime pdHasta)
        {
            try
            {
                #region Parameters
                List<object> parameters = new List<object>();
                parameters.Add(piId_KPI);
                parameters.Add(piActive);
                parameters.Add(pdDesde.ToString("yyyyMMdd HH:mm:ss"));
                parameters.Add(pdHasta.ToString("yyyyMMdd HH:mm:ss"));
                #endregion

                return DataHelper.SPExecuteDataReader(EService.Elrevio, "BAM_KPI_CHART_GetAllValuesByKPI2", parameters.ToArray());
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al obtener los valores del kpi en la BD. " + ex.ToString());
            }
        }


    }
}
