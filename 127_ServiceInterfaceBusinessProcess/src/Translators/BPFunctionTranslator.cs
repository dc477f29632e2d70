/*
 * Converts a function entity into its data contract. It copies the scalar fields and converts the
 * nested type and package through private TranslateBE overloads, which the compiler picks by
 * parameter type. The source function, its Type and its Package must be non-null, because each
 * overload reads members directly.
 */
#region Using directives

using SR = BusinessEntities.BusinessProcess.Function;
using DC = ServiceInterface.BusinessProcess.DataContracts.Function;

#endregion

namespace ServiceInterface.BusinessProcess.Translators
{
    public static class BPFunctionTranslator
    {
        public static DC.Function TranslateBE(SR.FunctionBE oFromFunction)
        {
            DC.Function oToFunction = new DC.Function();

            oToFunction.Id = oFromFunction.Id;
            oToFunction.Description = oFromFunction.Description;
            // This call resolves to the TypeBE overload below, not to this method, so there is no
            // recursion.
            oToFunction.Type = TranslateBE(oFromFunction.Type);
            oToFunction.Category = oFromFunction.Category;
            oToFunction.Version = oFromFunction.Version;
            oToFunction.Package = TranslateBE(oFromFunction.Package);
            oToFunction.Vertical = oFromFunction.Vertical;
            oToFunction.Remarks = oFromFunction.Remarks;
            oToFunction.Definition = oFromFunction.Definition;

            return oToFunction;
        }

        private static DC.Type TranslateBE(SR.TypeBE oFromType)
        {
            DC.Type oType = new DC.Type();

            oType.Id = oFromType.Id;
            oType.Description = oFromType.Description;

            return oType;
        }
        private static DC.Package TranslateBE(SR.PackageBE oFromPackage)
        {
            DC.Package oPackage = new DC.Package();

            // The package id is read from PkgId on the entity but stored as Id on the contract.
            oPackage.Id = oFromPackage.PkgId;
            oPackage.Description = oFromPackage.Description;

            return oPackage;
        }
    }
}
