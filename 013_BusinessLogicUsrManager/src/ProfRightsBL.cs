/*
 * Business-layer entry point for profile access checks; it holds an IProfRights implementation
 * injected through the constructor and passes each check straight to it.
 */
using System;
using BusinessLogic.Common;
using BusinessLogic.UsrManager.Interfaces;

namespace BusinessLogic.UsrManager
{
    public class ProfRightsBL: BaseBL
    {
        #region "Variables Privadas"
        private IProfRights m_IProfRights;		
        #endregion "Variables Privadas"

        #region "Constructores"
        /// <summary>
        /// Leaves the rights provider null, so USR_RGT_RgtGetAccessByPrf can only be called on
        /// instances built with the other constructor.
        /// </summary>
        public ProfRightsBL()
        {
        }


        public ProfRightsBL(IProfRights poIProfRights)
        {
            m_IProfRights = poIProfRights;
        }
        #endregion "Constructores"

        #region "USR_RGT_RgtGetAccessByPrf"
        public Boolean USR_RGT_RgtGetAccessByPrf(string pszPrfId, string pszGroupId, string pszItemId)
        {
            return m_IProfRights.USR_RGT_RgtGetAccessByPrf(pszPrfId, pszGroupId, pszItemId);
        }
        #endregion "USR_RGT_RgtGetAccessByPrf"
    }
}
