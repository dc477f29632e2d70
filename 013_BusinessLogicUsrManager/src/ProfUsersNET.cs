/*
 * Wraps an Engine that manages which users and verticals belong to a profile: one call applies
 * assignment changes, the other reads the users currently assigned. The Engine comes from the
 * ProfUsers property and must be set first. ProfUsersTranslator converts between these
 * UserCollection values and business-entity lists.
 */
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;
using Jalrevik.ProfUsers;
using BusinessLogic.UsrManager.Interfaces;

namespace BusinessLogic.UsrManager
{
    public class ProfUsersNET : IProfUsers
    {
        #region "Variables Privadas"
        private Engine m_ProfUsers;
        #endregion "Variables Privadas"

        #region "Propiedades"
        public Engine ProfUsers
        {
            get { return m_ProfUsers; }
            set { m_ProfUsers = value; }
        }
        #endregion "Propiedades"

        #region "Implementacion de la Interfaz IProfUsers"
        public void UsersAddToProfileVertical(string pProfId,
                               UserCollection pUnAssignedUsers,
                               UserCollection pAssignedUsers,
                               UserCollection pAssignedVerticals,
                               UserCollection pUnAssignedVerticals,
                               string pszLanguage)
        {
            m_ProfUsers.UsersAddToProfileVertical(pProfId, pUnAssignedUsers, pAssignedUsers, pAssignedVerticals, pUnAssignedVerticals, pszLanguage);
        }

        public UserCollection UsrByProf(string pProfId)
        {
            // Maps onto the Engine's UserAssignedGetAllByProf and returns its collection
            // unchanged.
            return m_ProfUsers.UserAssignedGetAllByProf(pProfId);
        }
        #endregion "Implementacion de la Interfaz IProfUsers"
    }
}
