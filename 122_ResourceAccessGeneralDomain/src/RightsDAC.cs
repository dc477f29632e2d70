/*
 * Implements IRights by running a stored procedure through DataHelper and returning its DataSet.
 */
using Elrevio.LorneZa.Helpers.Data;
using System;
using System.Data;
using ResourceAccess.GeneralDomain.Interfaces;
namespace ResourceAccess.GeneralDomain
{
	public class RightsDAC : IRights
	{		
		public DataSet RightDefGetOne(string pItemId, string pGroupId)
		{
			try
			{
				// Arguments are passed by position, so the procedure receives the group id first
				// and then the item id.
				return DataHelper.SPExecuteDataSet(
				  EService.Usuario,
				  "[USR_RGT_RgtItemsGetOne]",
				  pGroupId,
				  pItemId);
			}
			catch (Exception e)
			{
				// The original exception is kept only as text from e.ToString(), not as
				// InnerException.
				throw new Exception("Error: Ha ocurrido un error al obtener un valor por defecto de un permiso extendido de usuario/perfil. " + e.ToString());
			}

		}

		#region constructor
		public RightsDAC()
		{
		} 
		#endregion
	}
}
