/*
 * Contract for reading an instance's activity log and child instances; InstanceDAC implements it.
 */
using System.Data;
namespace ResourceAccess.BusinessProcess.Interfaces
{
	public interface IInstance
	{
        DataSet InstanceLogActivityGet(long pInsId, string pszConnectionString);
        DataSet InstanceGetInstanceChilds(long pInsId, string pszConnectionString);	
	}
}
