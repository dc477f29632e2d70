/*
 * Reads one profile's settings for a business process version through a stored procedure, and,
 * unlike the other DAC methods here, passes no connection string.
 */
using System;
using Elrevio.LorneZa.Helpers.Data;
using System.Data;
using ResourceAccess.BusinessProcess.Interfaces;

namespace ResourceAccess.BusinessProcess
{
	public class BusinessProcessProfileDAC: IBusinessProcessProfile
	{
        public DataSet ProfileGetOne(string pOrgId, string pUoId, string pPrfId, int pPngId, int pVersionId)
        {
            try
            {
                // The array order is org, unit, process, profile, version, which differs from the
                // method's own parameter order.
                return DataHelper.SPExecuteDataSet("[BPI_EN_ProfileGetOneBP]", new object[] { pOrgId, pUoId, pPngId, pPrfId, pVersionId });
            }

            catch (System.Exception ex)
            {
                throw new System.Exception("Error: Ha ocurrido un error al llamar a [BPI_EN_ProfileGetOneBP]. " + ex.ToString());
            }
        }
    }
}
