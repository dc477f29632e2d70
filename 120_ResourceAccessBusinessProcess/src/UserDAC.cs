/*
 * Reads one user's properties by user id through a stored procedure on the caller's connection
 * string and returns the DataSet unchanged.
 */
using System;
using Elrevio.LorneZa.Helpers.Data;
using System.Data;
using ResourceAccess.BusinessProcess.Interfaces;

namespace ResourceAccess.BusinessProcess
{
	public class UserDAC: IUser
	{
        //****************************************************
		/// <param name="pUserId">Id User Call </param>
		public DataSet GetUsrProperties(string pUserId, string pszConnectionString)
		{
			
			try	{
				return DataHelper.SPExecuteDataSet(pszConnectionString, "[USR_DG_GetOneUsr]", pUserId);
			}
		 
			catch(System.Exception ex) {
				// Errors are rethrown as a plain Exception that carries the procedure name and the
				// original text.
				throw new System.Exception("Error: Ha ocurrido un error al llamar a [USR_DG_GetOneUsr]. "+  ex.ToString());
			}
			
		}
		} //End Class
	} //end
