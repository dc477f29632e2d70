/*
 * Reads an instance and its attributes from the historical log database through EService.Log. Each
 * static method calls one stored procedure keyed by instance id.
 */
using System;
using Elrevio.LorneZa.Helpers.Data;
using System.Data;
using ResourceAccess.BusinessProcess.Interfaces;

namespace ResourceAccess.BusinessProcess
{
	public class ServiceDAC
	{
        public static DataSet BPI_EN_InstanceGetOneByInsId(int pInsId)
        {
            try
            {
                // The id is an int here while the other instance readers take long, so a caller
                // holding a long must narrow it explicitly.
                return DataHelper.SPExecuteDataSet(EService.Log, "BPI_EN_InstanceGetOneByInsId", pInsId);
            }

            catch (System.Exception ex)
            {
                throw new System.Exception("Error: Ha ocurrido un error al obtener los datos de la instancia de la base de historicos. " + ex.ToString());
            }
        }

        //********************************************************
        public static DataSet BPI_EN_InstanceGetAttributes(int pInsId)
        {

            try
            {
                return DataHelper.SPExecuteDataSet(EService.Log, "BPI_EN_InstanceGetAttributes", pInsId);
            }

            catch (System.Exception ex)
            {
                throw new System.Exception("Error: Ha ocurrido un error al obtener los datos de los atributos de la instancia de la base de historicos. " + ex.ToString());
            }
        }
    }
}
