/*
 * Contract for reading instance attribute values by instance id; InstAttributeDAC also offers
 * InstanceGetAttributes outside it.
 */
using System.Data;
namespace ResourceAccess.BusinessProcess.Interfaces
{
	public interface IInstAttribute
	{
		DataSet DataRiverGetAllByInsId(long pInsId,string pszConnectionString);
		DataSet GetValueByInsId(long pInsId,string pAttrId);	
		DataSet GetExtendedValueByInsId(long pInsId,string pAttrId);	
	}
}
