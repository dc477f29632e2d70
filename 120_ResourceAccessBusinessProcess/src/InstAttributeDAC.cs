using System;
using Elrevio.LorneZa.Helpers.Data;
using ResourceAccess.BusinessProcess.Interfaces;
using System.Data;

namespace ResourceAccess.BusinessProcess
{
	/// <summary>
	/// Reads instance attribute data. Only DataRiverGetAllByInsId takes its connection string from
	/// the caller; the other methods always use EService.Engine.
	/// </summary>
	public class InstAttributeDAC: IInstAttribute
	{
        //*******************************************************************************************************************
        public DataSet DataRiverGetAllByInsId(long pInsId, string pszConnectionString)
        {

            try
            {
                // The instance id is passed as a long, so ids above the int range reach the
                // procedure unchanged.
                return DataHelper.SPExecuteDataSet(pszConnectionString, "[BPE_AT_DataRiverGetAllByInsId]", pInsId);
            }

            catch (System.Exception ex)
            {
                throw new System.Exception("Error: Ha ocurrido un error al llamar a [BPE_AT_DataRiverGetAllByInsId]. " + ex.ToString());
            }
        }

        //*******************************************************************************************************************
        /// <summary>
        /// Método que retorna el valor de un atributo según el Id de la instancia ae proceso y el Id del atributo
        /// </summary>
        /// <param name="pInsId">Id de la instancia de proceso</param>
        /// <param name="pAttrId">Id del atributo</param>
        /// <returns>DataSet con el Id del atributo y su correspondiente valor</returns>
        public DataSet GetValueByInsId(long pInsId, string pAttrId)
        {

            try
            {
                // pAttrId is a string id, not a number, and is passed through as given.
                return DataHelper.SPExecuteDataSet(EService.Engine, "[BPE_AT_AttributeGetValueByInsId]", pInsId, pAttrId);
            }

            catch (System.Exception ex)
            {
                throw new System.Exception("Error: Ha ocurrido un error al llamar a [BPE_AT_AttributeGetValueByInsId]. " + ex.ToString());
            }
        }

        //*******************************************************************************************************************
        /// <summary>
        /// Método que retorna el valor extendido de un atributo según el Id de la instancia ae proceso y el Id del atributo
        /// </summary>
        public DataSet GetExtendedValueByInsId(long pInsId, string pAttrId)
        {
            try
            {
                // Same inputs as GetValueByInsId, but this calls a different procedure, so the two
                // results must not be treated as interchangeable.
                return DataHelper.SPExecuteDataSet(EService.Engine, "[BPE_AT_AttributeGetExtendedValueByInsId]", pInsId, pAttrId);
            }

            catch (System.Exception ex)
            {
                throw new System.Exception("Error: Ha ocurrido un error al llamar a [BPE_AT_AttributeGetExtendedValueByInsId]. " + ex.ToString());
            }
        }

        //*******************************************************************************************************************
        /// <summary>
        /// Método que retorna los atributos de una instancia
        /// </summary>
        public DataSet InstanceGetAttributes(long pInsId)
        {

            try
            {
                // This member is not declared on IInstAttribute, so callers that hold the
                // interface cannot reach it.
                return DataHelper.SPExecuteDataSet(EService.Engine, "[BPI_IN_InstanceGetAttributes]", pInsId);
            }

            catch (System.Exception ex)
            {
                throw new System.Exception("Error: Ha ocurrido un error al llamar a [BPI_IN_InstanceGetAttributes]. " + ex.ToString());
            }

        }
    }
}
