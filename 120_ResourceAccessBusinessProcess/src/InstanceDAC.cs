/*
 * Reads data about one process instance by its id, namely its activity log and its child
 * instances. Each method calls one stored procedure on the caller's connection string and returns
 * the DataSet. The methods share no state and can be called in any order.
 */
using System;
using Elrevio.LorneZa.Helpers.Data;
using System.Data;
using ResourceAccess.BusinessProcess.Interfaces;

namespace ResourceAccess.BusinessProcess
{
	public class InstanceDAC: IInstance
	{
        //*******************************************************************************************************************
        public DataSet InstanceLogActivityGet(long pInsId, string pszConnectionString)
        {
            try
            {
                return DataHelper.SPExecuteDataSet(pszConnectionString, "[BPI_EN_InstanceLogActivityGet]", pInsId);
            }

            catch (System.Exception ex)
            {
                // The new exception drops the original's type but keeps its full ToString text,
                // stack trace included, in the message.
                throw new System.Exception("Error: Ha ocurrido un error al llamar a [BPI_EN_InstanceLogActivityGet]. " + ex.ToString());
            }
        }

        //*******************************************************************************************************************
        public DataSet InstanceGetInstanceChilds(long pInsId, string pszConnectionString)
        {
            try
            {
                return DataHelper.SPExecuteDataSet(pszConnectionString, "[BPI_EN_InstanceGetInstanceChilds]", pInsId);
            }

            catch (System.Exception ex)
            {
                throw new System.Exception("Error: Ha ocurrido un error al llamar a [BPI_EN_InstanceGetInstanceChilds]. " + ex.ToString());
            }

        }
    }
}
