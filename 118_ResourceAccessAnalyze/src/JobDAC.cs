/*
 * Reads job, data-point and sensor records for the analysis layer through Dapper calls to stored
 * procedures, plus a repository path taken from a COM-hosted service configuration. Each query
 * method opens its own connection from BaseDAC inside a using block, so the connection is disposed
 * before the method returns and no state is shared between calls. Dapper maps result rows by
 * column name, either to dynamic rows or to the two nested value classes.
 */
using Dapper;
using JALREVIK.BPMSuite.Utils.Reflection;
using ResourceAccess.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;

namespace ResourceAccess.Analyze
{
    public class JobDAC
    {
        public string GetRepositoryPath()
        {
            // Takes the first child of the XML returned for "GetServiceConfig" with "ANL" and
            // returns the trimmed text of its Properties/CubesPath node; if that node is absent,
            // SelectSingleNode yields null and the call throws.
            return new ComApplication("JalrevikServiceConfig.Engine")
                .InvokeXml("GetServiceConfig", "ANL").FirstChild
                .SelectSingleNode("Properties/CubesPath")
                .InnerText.Trim();
        }
        /// <summary>
        /// Uses the same procedure as JobsGetAll's profile branch, then filters by job id in
        /// memory; for example, if the rows hold jobs 4 and 7 and pJobId is 7, the result is true.
        /// </summary>
        public bool JobExistsByOrgProfile(string pstrOrgId, string pstrUoId, string pstrPrfId, string pJobType, int pJobId)
        {
            bool bResult = false;
            using (IDbConnection oConn = BaseDAC.GetConnection())
            {
                var result = oConn.Query("CAT_EN_JobsGetAllByOrgProf",
                    new { OrgId = pstrOrgId, UoId = pstrUoId, PrfId = pstrPrfId, JobType = pJobType },
                    commandType: CommandType.StoredProcedure).Where(p => p.JobId == pJobId);
                if (result != null && result.Count() > 0)
                {
                    bResult = true;
                }
            }
            return bResult;
        }
        public string JobGetDescription(int pJobId)
        {
            using (IDbConnection oConn = BaseDAC.GetConnection())
            {
                // The null-coalescing fallback turns both "no row" and a null description column
                // into an empty string.
                return oConn.Query("CAT_EN_JobGetOne", new { JobId = pJobId }, commandType: CommandType.StoredProcedure)
                    .Select(p => (string)p.JobDescription).FirstOrDefault() ?? string.Empty;
            }
        }
        public string JobGetType(int pJobId)
        {
            using (IDbConnection oConn = BaseDAC.GetConnection())
            {
                // As in JobGetDescription, a missing row or null type yields an empty string.
                return oConn.Query("CAT_EN_JobGetType", new { JobId = pJobId }, commandType: CommandType.StoredProcedure)
                    .Select(p => (string)p.JobType).FirstOrDefault() ?? string.Empty;
            }
        }
        public string JobGetDocumentation(int pJobId, string pstrLanguageId)
        {
            using (IDbConnection oConn = BaseDAC.GetConnection())
            {
                // Documentation is stored as raw bytes and decoded as UTF-16 (Encoding.Unicode)
                // before CatalogoDAC.LanguageGetOne is applied with the language id.
                byte[] oDocumentation = oConn.Query("CAT_EN_JobDocumentationGet", new { JobId = pJobId }, commandType: CommandType.StoredProcedure)
                    .Select(p => (byte[])p.JobDocumentation).FirstOrDefault();
                return oDocumentation == null ? string.Empty : CatalogoDAC.LanguageGetOne(System.Text.Encoding.Unicode.GetString(oDocumentation), pstrLanguageId);
            }
        }
        /// <summary>The ids of the jobs of the type of the profile's catalogs, or of every profile the user holds.</summary>
        public List<int> JobsGetAll(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId, string pJobType, bool pbAllProfiles)
        {
            using (IDbConnection oConn = BaseDAC.GetConnection())
            {
                // When pbAllProfiles is true, only the user id and job type are sent, and the
                // organisation, unit and profile ids are ignored.
                var result = pbAllProfiles
                    ? oConn.Query("CAT_EN_JobsGetAllByUsrId", new { UsrId = pstrUsrId, JobType = pJobType }, commandType: CommandType.StoredProcedure)
                    : oConn.Query("CAT_EN_JobsGetAllByOrgProf", new { OrgId = pstrOrgId, UoId = pstrUoId, PrfId = pstrPrfId, JobType = pJobType }, commandType: CommandType.StoredProcedure);
                return result.Select(p => (int)p.JobId).ToList();
            }
        }
        public DpvValues DpvGetActiveValue(int pDpvId)
        {
            using (IDbConnection oConn = BaseDAC.GetConnection())
            {
                // Returns null when the procedure yields no row.
                return oConn.Query<DpvValues>("DPV_EN_DpvActiveValueGet", new { DpvId = pDpvId }, commandType: CommandType.StoredProcedure).FirstOrDefault();
            }
        }
        /// <summary>
        /// Property names must match the procedure's column names for Dapper to fill them.
        /// </summary>
        public class DpvValues
        {
            public int DpvLogId { get; set; }
            public int DpvId { get; set; }
            public DateTime DpvDate { get; set; }
            public int DpvState { get; set; }
            public string DpvSubType { get; set; }
        }
        public SsrValues SensorGetLastValue(int pSsrId)
        {
            SsrValues oSSRVAL;
            using (IDbConnection oConn = BaseDAC.GetConnection())
            {
                // The SSR_ID name must match the procedure's parameter; the result is null when no
                // value row exists.
                oSSRVAL = oConn.Query<SsrValues>("SSI_EN_SsrValuesGetLastOne",
                    new { SSR_ID = pSsrId },
                    commandType: CommandType.StoredProcedure).FirstOrDefault();
            }
            return oSSRVAL;
        }
        /// <summary>
        /// Filled by Dapper from the latest sensor value row, matched by column name.
        /// </summary>
        public class SsrValues
        {
            public int SsrLogId { get; set; }
            public int SsrId { get; set; }
            public DateTime SsrDate { get; set; }
            public float SsrValue { get; set; }
            public float SsrValueAverage { get; set; }
            public float SsrValueMax { get; set; }
            public float SsrValueMin { get; set; }
            public DateTime SsrValueMaxDate { get; set; }
            public DateTime SsrValueMinDate { get; set; }
            public int SsrCount { get; set; }
            public float SsrSum { get; set; }
            public string SsrValueExt { get; set; }
            public int SsrState { get; set; }
        }
    }
}
