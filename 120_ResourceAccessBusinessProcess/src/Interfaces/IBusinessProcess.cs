/*
 * Contract for reading a process version's description and attributes; BusinessProcessDAC
 * implements it.
 */
using System.Data;
namespace ResourceAccess.BusinessProcess.Interfaces
{
	public interface IBusinessProcess
	{
		DataSet GetDescription(int pPngId ,int pVersion,string pszConnectionString);
		DataSet GetAttributes(int pPngId ,int pVersion,string pszConnectionString);				
	}
}
