/*
 * Fetches a user's rows from one stored procedure through DataHelper and returns them as a
 * DataSet. Any failure is turned into a plain Exception that names the procedure and carries the
 * original exception's text.
 */
using System;
using System.Data;
using Elrevio.LorneZa.Helpers.Data;
using ResourceAccess.UsrManager.Interfaces;

namespace ResourceAccess.UsrManager
{
    public class OrgUoProfDAC : IOrgUoProf
    {
        public DataSet GetAllByUserId(string pUserId)
        {
            try
            {
                DataSet lDsResult;

                lDsResult = DataHelper.SPExecuteDataSet(EService.USR_Manager, "[USR_US_GetAllOrgUoProfDefaultByUser]", pUserId);

                return lDsResult;
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al llamar a [USR_US_GetAllOrgUoProfDefaultByUser]. " + ex.ToString());
            }
        }
    }
}
