/*
 * Creates an InstancesViewerBL for a language, backed by a single new BPInterface.Inboxs wrapper.
 */
using ResourceAccess.Common;

namespace BusinessLogic.BusinessProcess.Factories
{
    public static class InstancesViewerCOMFactory
    {
        public static InstancesViewerBL Create(string pszLanguageId)
        {
            IInterfazCOM poInterfazCOM_Inboxs = new InterfazCOM("BPInterface.Inboxs");
            return new InstancesViewerBL(pszLanguageId, poInterfazCOM_Inboxs);
        }
    }
}
