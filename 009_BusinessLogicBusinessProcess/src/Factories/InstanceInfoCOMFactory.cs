/*
 * Creates an InstanceInfoBL for a language and gives it six newly created InterfazCOM wrappers,
 * one per named component. No wrapper is reused between calls.
 */
using ResourceAccess.Common;

namespace BusinessLogic.BusinessProcess.Factories
{
    public static class InstanceInfoCOMFactory
    {
        public static InstanceInfoBL Create(string pszLanguageId)
        {
            IInterfazCOM poInterfazCOM_Instances = new InterfazCOM("BPInterface.Instances");
            IInterfazCOM poInterfazCOM_Inboxs = new InterfazCOM("BPInterface.Inboxs");
            IInterfazCOM poInterfazCOM_Engine = new InterfazCOM("BPInterface.Engine");
            IInterfazCOM poInterfazCOM_Trace = new InterfazCOM("BPInterface.Trace");
            IInterfazCOM poInterfazCOM_Session = new InterfazCOM("UsrLoginDefault.Engine");
            IInterfazCOM poInterfazCOM_Functions = new InterfazCOM("BPInterface.Functions");
            // The wrappers are passed in the order Instances, Engine, Trace, Functions, Session,
            // Inboxs, which differs from the order they are created in. All are the same type, so
            // a wrong position compiles silently.
            return new InstanceInfoBL(pszLanguageId, poInterfazCOM_Instances, poInterfazCOM_Engine,
                                      poInterfazCOM_Trace, poInterfazCOM_Functions, poInterfazCOM_Session,
                                      poInterfazCOM_Inboxs);
        }
    }
}
