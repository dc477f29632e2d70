/*
 * Implements user administration by forwarding most operations (add, delete, update, queries,
 * login defaults and state) to an Engine supplied through the UsrInterface property. Only
 * UsrGetAllOrgUoProfByUser bypasses the Engine and reads organization, unit and profile
 * assignments through a data-access object created per call. Every other method dereferences the
 * Engine field, so the property must be set before use; the data-access query works without it.
 */
using System;
using System.Data;
using Jalrevik.UsrInterface;
using ResourceAccess.UsrManager;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;
using JALREVIK.BPMSuite.Common.Entities.UserManagerVertical;
using BusinessLogic.UsrManager.Interfaces;

namespace BusinessLogic.UsrManager
{
    public class UsrInterfaceNET : IUsrInterface
    {
        #region "Variables privadas"
        private Engine m_oUsrInterface;
        private OrgUoProfDAC oOrgUoProfDAC;
        #endregion "Variables privadas"

        #region "Propiedades"
        public Engine UsrInterface
        {
            get { return m_oUsrInterface; }
            set { m_oUsrInterface = value; }
        }
        #endregion "Propiedades"

        #region "Implementacion de la Interface IUsrInterface"
        public void UsrAdd(Users pUser)
        {
            m_oUsrInterface.UsrAdd(pUser);
        }

        /// <summary>
        /// This overload passes the user and the verticals to the Engine in a single call rather
        /// than in two separate adds.
        /// </summary>
        public void UsrAdd(Users pUser,
                           Verticals pVerticals)
        {
            m_oUsrInterface.UsrAdd(pUser, pVerticals);
        }

        public void UsrDelete(string pUsrId)
        {
            m_oUsrInterface.UsrDelete(pUsrId);
        }

        /// <summary>
        /// Returns whatever Users object the Engine gives back, not pUser itself.
        /// </summary>
        public Users UsrUpdateProperties(Users pUser)
        {
            return m_oUsrInterface.UsrUpdateProperties(pUser);
        }

        public DataTable UsrGetAll()
        {
            return m_oUsrInterface.UsrGetAll();
        }

        public DataTable UsrGetAllByUser(string pUsrId)
        {
            return m_oUsrInterface.UsrGetAllByUser(pUsrId);
        }

        public DataSet UsrGetAllOrgUoProfByUser(string pUsrId)
        {
            oOrgUoProfDAC = new OrgUoProfDAC();
            return oOrgUoProfDAC.GetAllByUserId(pUsrId);
        }


        public Users UsrGetOneUser(string pUsrId)
        {
            return m_oUsrInterface.UsrGetOneUser(pUsrId);
        }

        /// <summary>
        /// Consultar el estado del usuario.
        /// </summary>
        /// <param name="pUsrId"></param>
        /// <returns></returns>
        public Boolean  UsrGetOneUserState(string pUsrId)
        {
            // The boolean comes straight from the Engine with no conversion, unlike the
            // string-to-bool step in ProfRightsNET.
            return m_oUsrInterface.UsrGetOneUserState(pUsrId);
        }

        public void UsrSetLoginDefault(string pOrgId,
                                             string pUoId,
                                             string pProfId,
                                             string pUsrId)
        {
            m_oUsrInterface.UsrSetLoginDefault(pOrgId, pUoId, pProfId, pUsrId);
        }

        #endregion "Implementacion de la Interface IUsrInterface"
    }
}
