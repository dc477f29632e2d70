/*
 * Audit row for one user operation on an entity within a service; its key is generated by the
 * server, and AuditDate is filled by GETDATE() on insert rather than from the property.
 */
using TalnoTec.Data.Attributes;
using System;

namespace TalnoTec.Entities
{
    public class UsrAudit
    {
        [PrimaryKey, Identity]
        public int? UsrAuditId { get; set; }

        public string UsrId { get; set; }

        [AuditDate]
        public DateTime AuditDate { get; set; }

        public int ServiceId { get; set; }

        public int EntityId { get; set; }

        public int OperationId { get; set; }

        public string Added { get; set; }

        public string Modified { get; set; }

        public string Deleted { get; set; }
    }
}
