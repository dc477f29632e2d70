/*
 * Contract for fetching one right definition, by item and group, as a DataSet.
 */
using System.Data;

namespace ResourceAccess.GeneralDomain.Interfaces
{
	public interface IRights
	{
		#region DataBase
		DataSet RightDefGetOne(string pItemId, string pGroupId);
		#endregion
	}
}
