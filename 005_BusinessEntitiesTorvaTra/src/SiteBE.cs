/*
 * Models a site with title and description, its document libraries and child sites, forming a
 * recursive tree whose lists stay null until assigned.
 */
using System.Collections.Generic;


namespace BusinessEntities.TorvaTra
{
    public class SiteBE
    {

        public SiteBE()
        {
        }

        public string Title { set; get; }
        public string Description { set; get; }
        public List<DocumentLibraryBE> DocumentLibraries { set; get; }
        public List<SiteBE> Sites { set; get; }

    }
}
