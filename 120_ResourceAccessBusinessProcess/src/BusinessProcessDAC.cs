/*
 * Reads business process data by process id and version. Each method calls one stored procedure on
 * the caller's connection string and returns its DataSet. GetDescription and GetAttributes take
 * the same inputs and handle errors the same way, and differ only in the procedure they call.
 * Neither depends on the other, so they can be called in any order.
 */
using System;
using Elrevio.LorneZa.Helpers.Data;
using System.Data;
using ResourceAccess.BusinessProcess.Interfaces;

namespace ResourceAccess.BusinessProcess
{
	public class BusinessProcessDAC: IBusinessProcess
	{
        //*******************************************************************************************************************
        public DataSet GetDescription(int pPngId, int pVersion, string pszConnectionString)
        {
            try
            {
                return DataHelper.SPExecuteDataSet(pszConnectionString, "[BPI_EN_BusinessProcessDescriptionGet]", pPngId, pVersion);
            }

            catch (System.Exception ex)
            {
                // Only the text of the original exception survives, inside the new message, and
                // its type is lost, so upstream handlers can only catch System.Exception.
                throw new System.Exception("Error: Ha ocurrido un error al llamar a [BPI_EN_BusinessProcessDescriptionGet]. " + ex.ToString());
            }
        }

        //*******************************************************************************************************************
        /// <summary>
        /// Método utilizado por el StartCases para obtener los atributos del proceso y su correpondientes valores
        /// por defecto y los obligatorios
        /// </summary>
        public DataSet GetAttributes(int pPngId, int pVersion, string pszConnectionString)
        {
            try
            {
                // This takes the same arguments in the same order as GetDescription above.
                return DataHelper.SPExecuteDataSet(pszConnectionString, "[BPI_EN_BusinessProcessAttributesGet]", pPngId, pVersion);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Error: Ha ocurrido un error al llamar a [BPI_EN_BusinessProcessAttributesGet]. " + ex.ToString());
            }
        }
    }
}
