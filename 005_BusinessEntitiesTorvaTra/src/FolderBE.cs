/*
 * Models a folder as a name and URL with nested child folders, forming a recursive tree.
 */
using System.Collections.Generic;

namespace BusinessEntities.TorvaTra
{
    public class FolderBE
    {
        public FolderBE()
        { }

        public string Name { set; get; }
        public string Url { set; get; }
        public List<FolderBE> Folders { set; get; }
    }
        
}
