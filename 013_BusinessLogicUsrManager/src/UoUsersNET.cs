/*
 * Manages a user's membership in an organization and operational unit through the data-access
 * layer: one method checks whether an assignment exists, and the others add or update it with an
 * active flag. Each method creates its own UoDAC, so this class keeps no state between calls.
 */
using System.Data;
using Jalrevik.UsrInterface;
using ResourceAccess.UsrManager;
using BusinessLogic.UsrManager.Interfaces;

namespace BusinessLogic.UsrManager
{
    public class UoUsersNET : IUoUsers
    {
        #region "Variables privadas"
        private UoDAC oUoDAC;
        #endregion "Variables privadas"


        #region "Implementacion de la Interfaz IUoUsers"
        public DataSet ValidateUsersIsAssignedToOrgUo(string pOrgId, string pUoId, string pUsrId)
        {
            // The answer comes back as a DataSet rather than a boolean, so the caller must inspect
            // its rows to learn whether the assignment exists.
            oUoDAC = new UoDAC();
            return oUoDAC.ValidateUsersIsAssignedToOrgUo(pOrgId, pUoId, pUsrId);
        }

        public void UserAddToUo(string pOrgId, string pUoId,string pUsrId, bool pActivo)
        {
            oUoDAC = new UoDAC();
            oUoDAC.UsrAddByUo(pOrgId, pUoId, pUsrId, pActivo);
        }

        public void UserUpdateToUo(string pOrgId, string pUoId, string pUsrId, bool pActivo)
        {
            oUoDAC = new UoDAC();
            oUoDAC.UsrUpdateByUo(pOrgId, pUoId, pUsrId, pActivo);
        }

        #endregion "Implementacion de la Interfaz IUoUsers"
    }
}
