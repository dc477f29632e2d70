/*
 * Repository for UsrAuditService rows, inheriting the generated select-all and insert commands
 * unchanged.
 */
using TalnoTec.Entities;

namespace TalnoTec.Data.Repositories
{
    public class UsrAuditServiceRepository : BaseOLEDBRepository<UsrAuditService>
    {
        public UsrAuditServiceRepository(string connectionString) : base(connectionString) { }
    }
}
