/*
 * Describes a document library by name, description and URL, with top-level FolderBE entries whose
 * list stays null until assigned.
 */
using System.Collections.Generic;

namespace BusinessEntities.TorvaTra
{
    public class DocumentLibraryBE
    {
	
        public DocumentLibraryBE()
        {
        }

        public string Name { set; get; }
        public string Description { set; get; }
        public string Url { set; get; }
        public List<FolderBE> Folders { set; get; }

    }
}
