/*
 * Assembles a PackageBL from two new wrappers (LantaNix.Engine and BPInterface.Engine), a
 * profile-rights object, and a complete InstanceInfoBL.
 */
using BusinessLogic.Common.Factories;
using ResourceAccess.Common;

namespace BusinessLogic.BusinessProcess.Factories
{
    public static class PackageCOMFactory
    {
        public static PackageBL Create(string pszLanguageId)
        {
            IInterfazCOM poInterfazCOM_Package = new InterfazCOM("LantaNix.Engine");
            IInterfazCOM poInterfazCOM_Engine = new InterfazCOM("BPInterface.Engine");

            var oProfilesRightsBL = ProfRigthsNETFactory.Create();
            // This nested factory call creates six more wrappers, including its own
            // BPInterface.Engine wrapper separate from the one above.
            InstanceInfoBL poInstanceInfoBL = InstanceInfoCOMFactory.Create(pszLanguageId);

            return new PackageBL(pszLanguageId, poInterfazCOM_Package, poInterfazCOM_Engine, oProfilesRightsBL,
                                 poInstanceInfoBL);
        }
    }
}
