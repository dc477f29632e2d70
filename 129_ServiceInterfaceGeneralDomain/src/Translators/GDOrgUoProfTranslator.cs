using System.Collections.Generic;
using BusinessEntities.GeneralDomain.OrgUoProf;
using ServiceInterface.GeneralDomain.DataContracts;
using ServiceInterface.GeneralDomain.DataContracts.OrgUoProf;

namespace ServiceInterface.GeneralDomain.Translators
{
    /// <summary>
    /// Traductor que utilizaran los servicios de GD.
    /// </summary>
    public static class GDOrgUoProfTranslator
    {
        /// <summary>
        /// Método para traducir datos de Organizaciones, Uo y Perfiles de Negocio a Usuarios.
        /// </summary>
        /// <param name="from"></param>
        /// <returns></returns>
        public static OrgUoProf TranslateBE(OrgUoProfBE from)
        {
            // The root list is created before the loop, so a null Organizations on the input still
            // yields an empty list, never null, for the client.
            var iTo = new OrgUoProf
            {
                Organizations = new List<OrganizationUo>(),
            };

            if (from.Organizations != null)
                foreach (var OrganizationBE in from.Organizations)
                {
                    // This resolves to the private OrganizationBE overload by parameter type; each
                    // level of the tree is translated by its own TranslateBE overload.
                    var euOrgUoProfDTO = TranslateBE(OrganizationBE);
                    iTo.Organizations.Add(euOrgUoProfDTO);
                }

            // Order of organizations follows the order of the input collection; duplicates are
            // copied as they come.
            return iTo;
        }

        /// <summary>
        /// Método para traducir datos de Organizaciones a Usuarios.
        /// </summary>
        /// <param name="from"></param>
        /// <returns></returns>
        private static OrganizationUo TranslateBE(OrganizationBE from)
        {
            // Only Id and Description are copied into the contract Organization; any other fields
            // of OrganizationBE are dropped here.
            var eTo = new OrganizationUo
            {
                Organization = new Organization
                {
                    Id = from.Id,
                    Description = from.Description
                },
                OperationalUnits = new List<OperationalUnitProf>()
            };

            // A null OperationalUnits collection leaves an empty list, so clients can iterate
            // without a null check.
            if (from.OperationalUnits != null)
                foreach (var iOperationalUnitBE in from.OperationalUnits)
                {
                    var OperationalUnitsDTO = TranslateBE(iOperationalUnitBE);
                    eTo.OperationalUnits.Add(OperationalUnitsDTO);
                }

            return eTo;
        }

        /// <summary>
        /// Método para traducir datos de Unidades Operativas a Usuarios.
        /// </summary>
        /// <param name="from"></param>
        /// <returns></returns>
        private static OperationalUnitProf TranslateBE(OperationalUnitBE from)
        {
            // OrgUoDescription is carried on the wrapper, not inside OperationalUnit, so it must
            // be set here or it is lost.
            var oTo = new OperationalUnitProf
            {
                OperationalUnit = new OperationalUnit
                {
                    Id = from.Id,
                    Description = from.Description
                },
                OrgUoDescription = from.OrgUoDescription,
                Profiles = new List<Prof>()
            };

            // A null Profiles collection produces an empty Profiles list rather than null.
            if (from.Profiles != null)
                foreach (var ProfileBE in from.Profiles)
                {
                    var ProfileDTO = TranslateBE(ProfileBE);
                    oTo.Profiles.Add(ProfileDTO);
                }
           
            return oTo;
        }

        /// <summary>
        /// Método para traducir datos de Perfiles a Usuarios.
        /// </summary>
        /// <param name="from"></param>
        /// <returns></returns>
        private static Prof TranslateBE(ProfileBE from)
        {
            // Default is copied as is; nothing here checks that only one profile per unit is
            // marked default.
            var dTo = new Prof
            {
                Profile = new Profile
                {
                    Id = from.Id,
                    Description = from.Description
                },

                Default = from.Default
            };

            return dTo;
        }
    }
}
