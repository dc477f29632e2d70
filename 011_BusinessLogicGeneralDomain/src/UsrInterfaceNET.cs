/*
 * Adapts the external Engine to IUsrInterface, translating its results into OrgUoProfBE trees and
 * answering whether a user exists.
 */
namespace BusinessLogic.GeneralDomain
{
    using System.Data;

    using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
    using Jalrevik.UsrInterface;

    using BusinessEntities.GeneralDomain.OrgUoProf;

    using Translators;
    using BusinessLogic.GeneralDomain.InterfacesNET;

    public class UsrInterfaceNET : IUsrInterface
    {
        /// <summary>
        /// Set through UsrInterface before use. UsrInterfaceNETFactory assigns a new Engine.
        /// </summary>
        private Engine m_oUsrInterface;

        public Engine UsrInterface
        {
            get { return m_oUsrInterface; }
            set { m_oUsrInterface = value; }
        }

        #region IUsrInterface Members

        public OrgUoProfBE UsrGetAllOrgUoProf(string pszUserId, int? piPngId = null, int? piVersionId = null)
        {
            return OrgUoProfTranslator.TranslateToBE(this.m_oUsrInterface.UsrGetAllOrgUoProf(pszUserId, piPngId, piVersionId));
        }

        public OrgUoProfBE UsrGetLoginDefault(string pszUserId)
        {
            // The translator reads the whole reader before this returns, so the result does not
            // depend on the reader staying open.
            using (IDataReader oDataReader = this.m_oUsrInterface.UsrGetLoginDefault(pszUserId))
            {
                return OrgUoProfDefaultTranslator.TranslateToBE(oDataReader);
            }
        }

        public bool CheckUserExists(string pszUserId)
        {
            // Uses a fresh Engine rather than the assigned one. A null or empty result counts as
            // the user not existing.
            Users oUsers = new Engine().UsrGetOneUser(pszUserId);
            return oUsers != null && oUsers.Count > 0;
        }

        #endregion
    }
}
