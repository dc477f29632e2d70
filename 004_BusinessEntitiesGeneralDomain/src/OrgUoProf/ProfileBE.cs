/*
 * Leaf level of the tree: profile id, description and a Default flag.
 */
namespace BusinessEntities.GeneralDomain.OrgUoProf
{
    public class ProfileBE
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public bool Default { get; set; }
     }
}
