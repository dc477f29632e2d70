/*
 * Converts a function package business entity into its service data contract. TranslateBE copies
 * the identifier and description fields one at a time. It then rebuilds both attribute lists entry
 * by entry, so the contract holds new attribute objects rather than the entity's own. It keeps no
 * state, so each call stands alone.
 */
using ServiceInterface.BusinessProcess.DataContracts.Function;


namespace ServiceInterface.BusinessProcess.Translators
{
    public static class PackageTranslator
    {
        /// <summary>
        /// A null pPackageBE, or a null attribute list on it, ends in a NullReferenceException,
        /// because members are read and lists enumerated without checks.
        /// </summary>
        public static Package TranslateBE(BusinessEntities.BusinessProcess.Function.PackageBE pPackageBE)
        {
            Package lPackageBE = new Package();
            lPackageBE.ActId = pPackageBE.ActId;
            lPackageBE.Description = pPackageBE.Description;
            lPackageBE.FncId = pPackageBE.FncId;
            // PkgId on the entity becomes Id on the contract; every other field keeps the same
            // name on both sides.
            lPackageBE.Id = pPackageBE.PkgId;
            lPackageBE.InsId = pPackageBE.InsId;
            lPackageBE.LanguageId = pPackageBE.LanguageId;
            lPackageBE.OrgId = pPackageBE.OrgId;
            lPackageBE.PngId = pPackageBE.PngId;
            lPackageBE.PngInsId = pPackageBE.PngInsId;
            lPackageBE.PrfId = pPackageBE.PrfId;
            lPackageBE.SubProId = pPackageBE.SubProId;
            lPackageBE.TrxId = pPackageBE.TrxId;
            lPackageBE.UoId = pPackageBE.UoId;
            lPackageBE.UsrId = pPackageBE.UsrId;
            lPackageBE.VersionId = pPackageBE.VersionId;

            // A new list is always assigned, so an empty source gives an empty list, not null.
            // Entries keep the source's enumeration order, and duplicate Ids are copied as they
            // are.
            lPackageBE.JalrevikAttributes = new System.Collections.Generic.List<JalrevikAttribute>();
            foreach (BusinessEntities.BusinessProcess.Function.AttributeBE lAttributeBE in pPackageBE.JalrevikAttributes)
            {
                JalrevikAttribute lJalrevikAttribute = new JalrevikAttribute(lAttributeBE.Id, lAttributeBE.Value);
                // The extended value is built only when the entity has one; otherwise the
                // attribute keeps whatever its constructor set.
                if (lAttributeBE.AtrExtValue != null)
                {
                    AtrExtendedValue lAtrExtValue = new AtrExtendedValue();
                    lAtrExtValue.ContentType = lAttributeBE.AtrExtValue.ContentType;
                    lAtrExtValue.Data = lAttributeBE.AtrExtValue.Data;

                    lJalrevikAttribute.AtrExtValue = lAtrExtValue;
                }
                lPackageBE.JalrevikAttributes.Add(lJalrevikAttribute);
            }

            // This copies the same way as the Jalrevik list.
            lPackageBE.DataRiverAttributes = new System.Collections.Generic.List<DataRiverAttribute>();
            foreach (BusinessEntities.BusinessProcess.Function.AttributeBE lAttributeBE in pPackageBE.DataRiverAttributes)
            {
                DataRiverAttribute lDataRiverAttribute = new DataRiverAttribute(lAttributeBE.Id, lAttributeBE.Value);
                if (lAttributeBE.AtrExtValue != null)
                {
                    AtrExtendedValue lAtrExtValue = new AtrExtendedValue();
                    lAtrExtValue.ContentType = lAttributeBE.AtrExtValue.ContentType;
                    lAtrExtValue.Data = lAttributeBE.AtrExtValue.Data;

                    lDataRiverAttribute.AtrExtValue = lAtrExtValue;
                }
                lPackageBE.DataRiverAttributes.Add(lDataRiverAttribute);
            }

            return lPackageBE;
        }
    }
}
