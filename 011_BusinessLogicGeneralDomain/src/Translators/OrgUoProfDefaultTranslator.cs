/*
 * Turns the login-default reader into the same tree shape used for the full assignment list,
 * filling only ids.
 */
namespace BusinessLogic.GeneralDomain.Translators
{
    using System.Collections.Generic;
    using System.Data;

    using BusinessEntities.GeneralDomain.OrgUoProf;

    public static class OrgUoProfDefaultTranslator
    {
        public static OrgUoProfBE TranslateToBE(IDataReader poDataReader)
        {
            OrgUoProfBE oOrgUoProfCollection = new OrgUoProfBE();
            oOrgUoProfCollection.Organizations = new List<OrganizationBE>();

            OrganizationBE oOrganizationType = new OrganizationBE();
            oOrganizationType.OperationalUnits = new List<OperationalUnitBE>();

            OperationalUnitBE oOperationalUnitType = new OperationalUnitBE();
            oOperationalUnitType.Profiles = new List<ProfileBE>();

            // One organization, one unit and one profile object are created up front and reused
            // for every row. Each row overwrites their ids and adds the same objects again.
            ProfileBE oProfile = new ProfileBE();

            // The reader is disposed when reading ends. With no rows, the organization list stays
            // empty.
            using (poDataReader)
            {
                while (poDataReader.Read())
                {
                    oOrganizationType.Id = poDataReader["OrgId"].ToString();
                    oOperationalUnitType.Id = poDataReader["UoId"].ToString();
                    oProfile.Id = poDataReader["ProfId"].ToString();

                    oOperationalUnitType.Profiles.Add(oProfile);
                    oOrganizationType.OperationalUnits.Add(oOperationalUnitType);
                    oOrgUoProfCollection.Organizations.Add(oOrganizationType);
                }
            }

            return oOrgUoProfCollection;
        }
    }
}
