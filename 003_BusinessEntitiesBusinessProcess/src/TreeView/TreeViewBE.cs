/*
 * Root of the tree view: a list of processes and a list of delegates, each delegate with its own
 * processes.
 */
namespace BusinessEntities.BusinessProcess.TreeView
{
    using System.Collections.Generic;

    public class TreeViewBE
    {
        public List<BusinessProcessBE> BusinessProcesses
        {
            get; set;
        }
        public List<DelegateBE> Delegates
        {
            get; set;
        }
    }
}
