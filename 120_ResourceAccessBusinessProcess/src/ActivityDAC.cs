/*
 * Fetches one activity definition through a stored procedure on the caller-supplied connection
 * string and returns the DataSet unchanged.
 */
using System;
using Elrevio.LorneZa.Helpers.Data;
using System.Data;
using ResourceAccess.BusinessProcess.Interfaces;


namespace ResourceAccess.BusinessProcess
{
	public class ActivityDAC : IActivity
    {
        //*******************************************************************************************************************
        public DataSet ActivityGetOne(int pPngId, int pVersion, int pActId, string pszConnectionString)
        {

            try
            {
                return DataHelper.SPExecuteDataSet(pszConnectionString, "[BPI_EN_ActivityGetOne]", pPngId, pVersion, pActId);
            }

            catch (System.Exception ex)
            {
                // Failures become a plain Exception that holds the procedure name and the original
                // text; the original exception is not kept as InnerException.
                throw new System.Exception("Error: Ha ocurrido un error al llamar a [BPI_EN_ActivityGetOne]. " + ex.ToString());
            }

        }
    }
}
