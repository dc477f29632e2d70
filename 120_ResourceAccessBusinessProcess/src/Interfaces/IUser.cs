/*
 * Contract for reading one user's properties; UserDAC implements it.
 */
using System.Data;
namespace ResourceAccess.BusinessProcess.Interfaces
{
	public interface IUser
	{
		DataSet GetUsrProperties(string pUserId, string pszConnectionString);
	}
}
