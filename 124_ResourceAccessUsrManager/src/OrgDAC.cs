/*
 * Reads organization data for the USR_Manager service through DataHelper stored-procedure calls
 * and returns each result as a DataSet. Each method turns any failure into a plain Exception. That
 * message names the procedure and embeds the original exception's full text, with no inner
 * exception attached.
 */
using System;
using System.Data;
using Elrevio.LorneZa.Helpers.Data;
using ResourceAccess.UsrManager.Interfaces;

namespace ResourceAccess.UsrManager
{
    public class OrgDAC : IOrg
    {
        public DataSet GetOrgByUserId(string pUserId)
        {
            try
            {
                DataSet lDsResult;

                lDsResult = DataHelper.SPExecuteDataSet(EService.USR_Manager, "[USR_OR_GetAllByUser]", pUserId);

                return lDsResult;
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al llamar a [USR_OR_GetAllByUser]. " + ex.ToString());
            }
        }

        /// <summary>
        /// Not declared on IOrg, so callers holding only the interface cannot reach it.
        /// </summary>
        public DataSet GetAll()
        {
            try
            {
                DataSet lDsResult;

                lDsResult = DataHelper.SPExecuteDataSet(EService.USR_Manager, "[USR_OR_GetAll]");

                return lDsResult;
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al llamar a [USR_OR_GetAll]. " + ex.ToString());
            }
        }
    }
}
