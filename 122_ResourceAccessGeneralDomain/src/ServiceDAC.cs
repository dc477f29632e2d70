using Elrevio.LorneZa.Helpers.Data;
using System;
using System.Data;

namespace ResourceAccess.GeneralDomain
{
	public class ServiceDAC
	{
		#region USR_SW_SvcsGetAllByProf
		/* Descripcion: Wrapper que obtiene los servicios que pertenecen a un perfil por Org, UO y Perfil.
		 * Envia: 1) Profile ID, 2) Unidad Organizativa ID, 3) Organizacion ID
		 * Devuelve: Un DataReader con los servicios asociados al perfil, dentro del alcance solicitado.
		 */
		public static IDataReader USR_SW_SvcsGetAllByProf(string pProfId, string pUOId, string pOrgId)
		{
			try
			{
				// The open reader is handed to the caller, who must dispose it; parameters go as
				// profile, unit, organization.
				return DataHelper.SPExecuteDataReader(
				  EService.Usuario,
				  "USR_SW_SvcsGetAllByProfByUOByOrg", pProfId, pUOId, pOrgId);
			}
			catch (Exception e)
			{
				throw new Exception("Error: Ha ocurrido un error al obtener los servicios asociados al perfil en la BD. " + e.ToString());
			}
		} 
		#endregion

		#region USR_PF_OrgUoProfExists
		public static bool USR_PF_OrgUoProfExists(string pUsrId, string pProfId, string pUOId, string pOrgId)
		{
			try
			{
				bool retVal = false;

				// Disposing the reader here closes it before returning, so callers only get the
				// flag.
				using (IDataReader rd = DataHelper.SPExecuteDataReader(
					EService.Usuario,
					"USR_PF_OrgUoProfExists",
					pUsrId, pProfId, pUOId, pOrgId))
				{
					// One readable row means the assignment exists; the procedure's columns are
					// ignored and an empty result gives false.
					retVal = rd.Read();
				}
				return retVal;
			}
			catch (Exception e)
			{
				throw new Exception("Error: Ha ocurrido un error validar Org/Uo/Prof para un usuario." + e.ToString());
			}
		} 
		#endregion
	}
}
