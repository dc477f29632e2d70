/*
 * A delegate entry for the tree view: a description, a user's id, name, gender and email, and a
 * list of BusinessProcessBE entries, each with its own menu tree.
 */
namespace BusinessEntities.BusinessProcess.TreeView
{
    using System.Collections.Generic;

    public class DelegateBE
    {
        public string Description
        {
            get; set;
        }
        public string UsrId
        {
            get; set;
        }
        public string FirstName
        {
            get; set;
        }
        public string LastName
        {
            get; set;
        }
        public string Gender
        {
            get; set;
        }
        public string Email
        {
            get; set;
        }

        public List<BusinessProcessBE> BusinessProcesses
        {
            get; set;
        }
    }
}
