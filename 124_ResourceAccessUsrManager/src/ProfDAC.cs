/*
 * Fetches rows for an organization id and Uo id pair from one stored procedure through DataHelper.
 * The two ids are passed by position in that order. Any failure becomes a plain Exception naming
 * the procedure.
 */
using System;
using System.Data;
using Elrevio.LorneZa.Helpers.Data;
using ResourceAccess.UsrManager.Interfaces;

namespace ResourceAccess.UsrManager
{
    public class ProfDAC : IProf
    {
        public DataSet GetProfByOrgIdUoId(string pOrgId, string pUoId)
        {
            try
            {
                DataSet lDsResult;

                lDsResult = DataHelper.SPExecuteDataSet(EService.USR_Manager, "[USR_PF_GetAllByOrgUo]", pOrgId, pUoId);

                return lDsResult;
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al llamar a [USR_PF_GetAllByOrgUo]. " + ex.ToString());
            }
        }
    }
}
