/*
 * Plain holder for the OrgId, UoId and OrgDescription strings, with no logic.
 */
namespace Deployer.BE
{
    public class OrganizationUoBE
    {
        public string OrgId { get; set; }
        public string UoId { get; set; }
        public string OrgDescription { get; set; }
    }
}
