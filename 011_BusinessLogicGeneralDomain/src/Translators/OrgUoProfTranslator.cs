/*
 * Copies the external engine's organization, unit and profile hierarchy into new business
 * entities, keeping ids and descriptions at each level. Each organization gets a fresh unit list
 * and each unit a fresh profile list, so no objects are shared between branches. Default is left
 * unset here; OrgUoProfBL assigns it.
 */
namespace BusinessLogic.GeneralDomain.Translators
{
    using System.Collections;
    using System.Collections.Generic;

    using JALREVIK.BPMSuite.Common.Entities.UserManagerOrgUoPerf;
    using BusinessEntities.GeneralDomain.OrgUoProf;

    public static class OrgUoProfTranslator
    {
        public static OrgUoProfBE TranslateToBE(OrgUoPerf poOrgUoPerf)
        {
            OrgUoProfBE oOrgUoProfCollection = new OrgUoProfBE();
            oOrgUoProfCollection.Organizations = new List<OrganizationBE>();

            foreach (Organizations oOrganizations in poOrgUoPerf)
            {
                OrganizationBE otOrganization = new OrganizationBE();
                otOrganization.Id = oOrganizations.OrgId;
                otOrganization.Description = oOrganizations.OrgDescription;
                otOrganization.OperationalUnits = new List<OperationalUnitBE>();

                // Both child collections are cast to ArrayList, so any other collection type
                // throws InvalidCastException. Each element must also cast to OperationalUnits or
                // Profiles.
                foreach (OperationalUnits oOperationalUnits in (ArrayList)oOrganizations.OperationalUnitsCollection)
                {
                    OperationalUnitBE otOperationalUnit = new OperationalUnitBE();
                    otOperationalUnit.Id = oOperationalUnits.UoId;
                    otOperationalUnit.Description = oOperationalUnits.UoDescription;
                    // Units also carry OrgUoDescription, a description field that organizations
                    // and profiles do not receive.
                    otOperationalUnit.OrgUoDescription = oOperationalUnits.OrgUoDescription;
                    otOperationalUnit.Profiles = new List<ProfileBE>();
                    
                    foreach (Profiles oProfiles in (ArrayList)oOperationalUnits.ProfilesCollection)
                    {
                        ProfileBE otProfile = new ProfileBE();
                        otProfile.Id = oProfiles.ProfId;
                        otProfile.Description = oProfiles.ProfDescription;

                        otOperationalUnit.Profiles.Add(otProfile);
                    }
                    
                    otOrganization.OperationalUnits.Add(otOperationalUnit);
                }
                
                oOrgUoProfCollection.Organizations.Add(otOrganization);
            }
            return oOrgUoProfCollection;
        }
    }
}
