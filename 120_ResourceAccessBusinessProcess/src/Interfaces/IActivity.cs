/*
 * Contract for reading one activity; ActivityDAC implements it.
 */
using System.Data;
namespace ResourceAccess.BusinessProcess.Interfaces
{
	public interface IActivity
	{
		DataSet ActivityGetOne(int pPngId, int pVersion, int pActId, string pszConnectionString);		
	}
}
