/*
 * Creates a TreeViewBL for a language, backed by one new BPInterface.TreeView wrapper.
 */
using ResourceAccess.Common;

namespace BusinessLogic.BusinessProcess.Factories
{
    public static class TreeViewCOMFactory
    {
        public static TreeViewBL Create(string pszLanguageId)
        {
            IInterfazCOM poInterfazCOM_TreeView = new InterfazCOM("BPInterface.TreeView");
            return new TreeViewBL(pszLanguageId, poInterfazCOM_TreeView);
        }
    }
}
