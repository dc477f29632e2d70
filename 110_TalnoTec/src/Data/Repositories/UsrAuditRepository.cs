/*
 * Repository for UsrAudit rows, using the base class's generated SELECT and INSERT unchanged.
 */
using TalnoTec.Entities;

namespace TalnoTec.Data.Repositories
{
    public class UsrAuditRepository : BaseOLEDBRepository<UsrAudit>
    {
        public UsrAuditRepository(string connectionString) : base(connectionString) { }
    }
}
