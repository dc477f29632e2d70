/*
 * Creates a FunctionBL for a language, passing the CnnFncInterface.Engine wrapper first and the
 * CnnPkgInterface.Engine wrapper second; swapping them would still compile.
 */
using ResourceAccess.Common;

namespace BusinessLogic.BusinessProcess.Factories
{
    public static class FunctionCOMFactory
    {
        public static FunctionBL Create(string pszLanguageId)
        {
            IInterfazCOM poInterfazCOM_Function = new InterfazCOM("CnnFncInterface.Engine");
            IInterfazCOM poInterfazCOM_Package = new InterfazCOM("CnnPkgInterface.Engine");
            return new FunctionBL(pszLanguageId, poInterfazCOM_Function, poInterfazCOM_Package);
        }
    }
}
