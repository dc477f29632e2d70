/*
 * Creates an ActivityInfoBL for the given language, passing it two new InterfazCOM wrappers:
 * BPInterface.Engine first, then BPInterface.Trace, matching the constructor's positions.
 */
using ResourceAccess.Common;

namespace BusinessLogic.BusinessProcess.Factories
{
    public static class ActivityInfoCOMFactory
    {
        public static ActivityInfoBL Create(string pszLanguageId)
        {
            IInterfazCOM poInterfazCOM_Engine = new InterfazCOM("BPInterface.Engine");
            IInterfazCOM poInterfazCOM_Trace = new InterfazCOM("BPInterface.Trace");
            return new ActivityInfoBL(pszLanguageId, poInterfazCOM_Engine, poInterfazCOM_Trace);
        }
    }
}
