/*
 * Serves a user's organization, operational unit and profile tree with the login default flagged,
 * and checks that a user exists. Both operations go through the injected IUsrInterface, which only
 * the two-argument constructor sets. GetOrgUoProf fetches the full tree, rejects an empty one,
 * then reads the default triple and stamps Default on each profile.
 */
namespace BusinessLogic.GeneralDomain
{
    using System.Text;
    using Exceptions;

    using BusinessLogic.Common;

    using Translators;
    using BusinessLogic.Common.Exceptions;
    using BusinessEntities.GeneralDomain.OrgUoProf;
    using BusinessLogic.GeneralDomain.InterfacesNET;

    public class OrgUoProfBL : BaseBL
    {
        IUsrInterface m_oUsrInterface;

        public OrgUoProfBL() { }

        public OrgUoProfBL(string pszLanguageId, IUsrInterface poUsrInterface)
            :base(pszLanguageId)
        {
            m_oUsrInterface = poUsrInterface;
        }

        ~OrgUoProfBL()
        {
            m_oUsrInterface = null;
        }
        
        /// <summary>
        /// Example: the tree holds organization A with unit U1 and profiles P1 and P2, and the
        /// default row is A/U1/P2. Then P2 gets Default true and P1 gets false.
        /// </summary>
        public OrgUoProfBE GetOrgUoProf(string pszUserId, int? piPngId = null, int? piVersionId = null)
        {
            string pszOrgSelected = string.Empty;
            string pszUOSelected = string.Empty;
            string pszProfileSelected = string.Empty;

            OrgUoProfBE oOrgUoProfCollection = m_oUsrInterface.UsrGetAllOrgUoProf(pszUserId, piPngId, piVersionId);

            // Runs before the default lookup, so a user with no organizations fails with
            // ProfilesNotAssignedException and UsrGetLoginDefault is not called.
            ValidacionesGenerales(oOrgUoProfCollection);

            OrgUoProfBE oResultDefault = m_oUsrInterface.UsrGetLoginDefault(pszUserId);

            // Only the first organization, its first unit and that unit's first profile are read.
            // If there is no default, the three ids stay empty.
            if (oResultDefault.Organizations.Count > 0)
            {
                OrganizationBE oOrg = oResultDefault.Organizations[0];
                pszOrgSelected = oOrg.Id;

                OperationalUnitBE oUo = oOrg.OperationalUnits[0];
                pszUOSelected = oUo.Id;
                pszProfileSelected = oUo.Profiles[0].Id;
            }

            foreach (OrganizationBE oOrg in oOrgUoProfCollection.Organizations)
            {
                foreach (OperationalUnitBE oUO in oOrg.OperationalUnits)
                {
                    foreach (ProfileBE oPrf in oUO.Profiles)
                    {
                        // All three ids must match. Every profile is assigned explicitly, so any
                        // Default value that came from the source is overwritten.
                        if (oOrg.Id == pszOrgSelected && oUO.Id == pszUOSelected && oPrf.Id == pszProfileSelected)
                        {
                            oPrf.Default = true;
                        }
                        else
                        {
                            oPrf.Default = false;
                        }
                    }
                }
            }
            return oOrgUoProfCollection;
        }

        private void ValidacionesGenerales(OrgUoProfBE poOrgUoProfCollection)
        {
            if (poOrgUoProfCollection.Organizations.Count == 0)
            {
                throw new ProfilesNotAssignedException(this.GetString("ProfilesNotAssigned"));
            }
        }

        /// <summary>
        /// Never returns false: a null or empty id throws InvalidParameterException, and an unknown
        /// user throws UserNotExistsException.
        /// </summary>
        public bool CheckUserExists(string pszUserId)
        {
            if (string.IsNullOrEmpty(pszUserId))
            {
                throw new InvalidParameterException(this.GetString("InvalidParameter", "UserId"));                
            }

            if (!m_oUsrInterface.CheckUserExists(pszUserId))
            {
                throw new UserNotExistsException(this.GetString("UserNotExists"));
            }

            return true;
        }

    }
}
