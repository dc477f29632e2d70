/*
 * Writes business activity monitoring records for process instances to the BpBam database. Each
 * process has its own table and procedures, named by appending PngId to fixed prefixes, so PngId 7
 * uses table "Proceso7" and procedure "BPD_SZ_ProcesoStoreProcedure7". InsertOne adds a row
 * through that procedure, SelectInsert and UpdateOne call the other per-process procedures, and
 * UpdateOneByScript rewrites the instance's latest row with a built UPDATE statement. Attribute
 * values are matched to the parameter names read through BPD_SZ_ObtenerColumnas. InsertOne,
 * UpdateOneByScript and SelectInsert discard exceptions raised inside their try blocks, so the
 * flow in Activity goes on when those BAM writes fail.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using Elrevio.LorneZa.Helpers.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
using Definition = JALREVIK.BPMSuite.Services.BPService.Entities.JalrevikCQ.Definition;
using JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Components
{
    public class BAMEngine
    {
        #region Private Constant

        /// <summary>
        /// These prefixes get PngId appended at call time; none is called under its bare name.
        /// </summary>
        private const string C_InsertIntoStoreProcedure = "BPD_SZ_InsertIntoProcesoStoreProcedure";
        private const string C_StoreProcedure = "BPD_SZ_ProcesoStoreProcedure";
        private const string C_ActualizarBam = "BPD_SZ_ActualizarBAM";

        #endregion

        private const string C_Tabla = "Proceso";

        public static void UpdateOne(Definition poDef, int piActId, int piInsId, int piState)
        {
            // Unlike the other methods, this call is not wrapped in try/catch, so an error here
            // reaches InitActivity, which logs and rethrows it. Every method passes dates as text
            // in the "yyyyMMdd HH:mm:ss" format.
            DataHelper.SPExecuteNonQuery(EService.BpBam, C_ActualizarBam + poDef.PngId.ToString(), piActId, poDef.PngInsId, DateTime.Now.ToString("yyyyMMdd HH:mm:ss"), piState, piInsId);
        }

        public static void UpdateOneByScript(Definition poDef, int piActId, int piInsId, int piState)
        {
            StringBuilder oStrBuilder = new StringBuilder();
            SqlCommand oSqlCommand = new SqlCommand();

            oSqlCommand.Connection = new SqlConnection(DataHelper.GetConnectionString(EService.BpBam));
            oSqlCommand.CommandType = CommandType.Text;

            oStrBuilder.Append(" UPDATE ");
            oStrBuilder.Append(C_Tabla);
            // The target table is "Proceso" followed by PngId, the same per-process naming the
            // procedures use.
            oStrBuilder.Append(poDef.PngId);

            try
            {
                // The fixed columns are written as quoted literals in the statement text; only the
                // attribute columns below are passed as SqlParameters.
                oStrBuilder.Append(" SET mtrEstado='");
                oStrBuilder.Append(piState);
                oStrBuilder.Append("', ActId='");
                oStrBuilder.Append(piActId);
                oStrBuilder.Append("', mtrFecha='");
                oStrBuilder.Append(DateTime.Now.ToString("yyyyMMdd HH:mm:ss"));
                oStrBuilder.Append("', InsId='");
                oStrBuilder.Append(piInsId);
                oStrBuilder.Append("'");

                if (poDef.Attributes.Count > 0)
                {
                    // Columns come from the parameter list of the per-process insert procedure,
                    // not from the table, so an attribute is written only when that procedure
                    // declares a matching parameter.
                    IDataReader oReader = DataHelper.SPExecuteDataReader(EService.BpBam, "BPD_SZ_ObtenerColumnas", C_StoreProcedure + poDef.PngId.ToString());
                    while (oReader.Read())
                    {
                        foreach (JalrevikCQ.Definition.Attribute item in poDef.Attributes)
                        {
                            // A parameter name matches when, lowercased and with every "@" and
                            // "att_" removed, it equals the trimmed lowercase AtrId: "@ATT_Monto"
                            // matches AtrId " monto ". The pathfilesupload and datafilesupload
                            // attributes are never written.
                            if(!item.AtrId.Trim().ToLower().Equals("pathfilesupload") && !item.AtrId.Trim().ToLower().Equals("datafilesupload") && oReader["Name"].ToString().ToLower().Replace("@","").Replace("att_","").Equals(item.AtrId.Trim().ToLower()))
                            {
                                // The break in either branch stops at the first matching
                                // attribute, so each column is set at most once. A blank value is
                                // written as an empty string literal, without a parameter.
                                if (item.AtrValue.Trim().Length > 0)
                                {
                                    oStrBuilder.Append(", ");
                                    oStrBuilder.Append(oReader["Name"].ToString().Replace("@",""));
                                    oStrBuilder.Append("=@");
                                    oStrBuilder.Append(oReader["Name"].ToString().Replace("@", ""));
                                    oSqlCommand.Parameters.Add(new SqlParameter("@" + oReader["Name"].ToString().Replace("@", ""), item.AtrValue.Trim()));
                                    break;
                                }
                                else
                                {
                                    oStrBuilder.Append(", ");
                                    oStrBuilder.Append(oReader["Name"].ToString().Replace("@", ""));
                                    oStrBuilder.Append("=''");
                                    break;
                                }
                            }
                        }
                    }
                    oReader.Close();
                }

                // Only the row with the highest UniqueId for this PngInsId is updated; the
                // subquery reads WITH (NOLOCK).
                oStrBuilder.Append(" WHERE UniqueId=(SELECT MAX(UniqueId) FROM ");
                oStrBuilder.Append(C_Tabla);
                oStrBuilder.Append(poDef.PngId);
                oStrBuilder.Append(" WITH (NOLOCK) WHERE PngInsId='");
                oStrBuilder.Append(poDef.PngInsId);
                oStrBuilder.Append("')");

                oSqlCommand.CommandText = oStrBuilder.ToString();
                oSqlCommand.Connection.Open();
                oSqlCommand.ExecuteNonQuery();
                oSqlCommand.Connection.Close();
                oSqlCommand.Connection.Dispose();
                oSqlCommand.Dispose();
            }
            catch
            {
            }
        }

        public static void InsertOne(Definition poDef, int piActId, int piInsId, int piState)
        {
            SqlCommand oSqlCommand = new SqlCommand();

            oSqlCommand.Connection = new SqlConnection(DataHelper.GetConnectionString(EService.BpBam));
            oSqlCommand.CommandType = CommandType.StoredProcedure;
            // The fixed parameters are sent on every call, so the per-process procedure must
            // accept @PngId, @ActId, @InsId, @PngInsId, @mtrFecha and @mtrEstado.
            oSqlCommand.CommandText = C_StoreProcedure + poDef.PngId.ToString();

            try
            {
                oSqlCommand.Parameters.Add(new SqlParameter("@PngId", poDef.PngId));
                oSqlCommand.Parameters.Add(new SqlParameter("@ActId", piActId));
                oSqlCommand.Parameters.Add(new SqlParameter("@InsId", piInsId));
                oSqlCommand.Parameters.Add(new SqlParameter("@PngInsId", poDef.PngInsId));
                oSqlCommand.Parameters.Add(new SqlParameter("@mtrFecha", DateTime.Now.ToString("yyyyMMdd HH:mm:ss")));
                oSqlCommand.Parameters.Add(new SqlParameter("@mtrEstado", piState));

                if (poDef.Attributes.Count > 0)
                {
                    IDataReader oReader = DataHelper.SPExecuteDataReader(EService.BpBam, "BPD_SZ_ObtenerColumnas", C_StoreProcedure + poDef.PngId.ToString());
                    while (oReader.Read())
                    {
                        foreach (JalrevikCQ.Definition.Attribute item in poDef.Attributes)
                        {
                            if (!item.AtrId.Trim().ToLower().Equals("pathfilesupload") && !item.AtrId.Trim().ToLower().Equals("datafilesupload") && oReader["Name"].ToString().ToLower().Replace("@", "").Replace("att_", "").Equals(item.AtrId.Trim().ToLower()))
                            {
                                // The parameter keeps the name exactly as the procedure reported
                                // it, and the trimmed value is sent even when it is empty, unlike
                                // UpdateOneByScript.
                                oSqlCommand.Parameters.Add(new SqlParameter(oReader["Name"].ToString(), item.AtrValue.Trim()));
                                break;
                            }
                        }
                    }
                    oReader.Close();
                }

                oSqlCommand.Connection.Open();
                oSqlCommand.ExecuteNonQuery();
                oSqlCommand.Connection.Close();
                oSqlCommand.Connection.Dispose();
                oSqlCommand.Dispose();
            }
            catch
            {
            }
        }

        public static void SelectInsert(Definition poDef)
        {
            try
            {
                // Only PngInsId is passed. Activity calls this before UpdateOne or
                // UpdateOneByScript when an activity after the first starts or ends.
                DataHelper.SPExecuteNonQuery(EService.BpBam, C_InsertIntoStoreProcedure + poDef.PngId.ToString(), poDef.PngInsId);
            }
            catch
            {
            }
        }
    }
}
