/*
 * Contract for reading one profile for a process version; BusinessProcessProfileDAC implements it.
 */
using System.Data;
namespace ResourceAccess.BusinessProcess.Interfaces
{
	public interface IBusinessProcessProfile
	{
		DataSet ProfileGetOne(string pOrgId, string pUoId, string pPrfId, int pPngId, int pVersionId);
	}
}
