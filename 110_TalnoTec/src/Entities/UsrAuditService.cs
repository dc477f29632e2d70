/*
 * Maps an audited service id to the SvcId used to fetch its configuration.
 */
using TalnoTec.Data.Attributes;

namespace TalnoTec.Entities
{
    public class UsrAuditService
    {
        [PrimaryKey]
        public int UsrAuditServiceId { get; set; }

        public string Description { get; set; }

        public string SvcId { get; set; }
    }
}
