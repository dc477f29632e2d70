/*
 * Adapts the profile-rights Engine to the IProfRights contract by turning its string answer into a
 * boolean; the Engine must be assigned through ProfRigthInterface before any check.
 */
using Jalrevik.ProfRights;
using BusinessLogic.UsrManager.Interfaces;

namespace BusinessLogic.UsrManager
{
    public class ProfRightsNET: IProfRights
    {

        #region "Variables Privadas"
        private Engine m_oProfRigthInterface;        
        #endregion "Variables Privadas"    

        public Engine ProfRigthInterface
        {
            get { return m_oProfRigthInterface; }
            set { m_oProfRigthInterface = value; }
        }    
     
        #region "USR_RGT_RgtGetAccessByPrf"
        public bool USR_RGT_RgtGetAccessByPrf(string pszPrfId, string pszGroupId, string pszItemId)
        {
            // Only the exact string "1" grants access; "0", null, an empty string or any other
            // text all yield false.
            if (m_oProfRigthInterface.USR_RGT_RgtGetAccessByPrf(pszPrfId, pszGroupId, pszItemId) == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion "USR_RGT_RgtGetAccessByPrf"
    }
}
