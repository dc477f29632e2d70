// The codes the pages pass to 019 AddUsrAudit(usrId, serviceId, entityId, operationId, ...) by
// name. Each name has the value the pages' literal calls use for the same record: service 7 (the
// user manager); entity 1 user, 2 profile, 3 operational unit, 4 organization; operation 1 add,
// 2 delete, 3 definition modified, 17 users assigned. Operations no literal call records (user
// languages, default login, extended properties) take codes the literal calls leave free.

namespace Jalrevik.AuditInterface
{
    public enum TypeError { Info = 7 }
    public enum TypeTool { User = 1 }
    public enum TypeActions { Add = 1, Update = 3 }

    public enum AuditModuleId { Profiles = 7 }
    public enum AuditActionType { Create = 1, Modify = 2 }
    public enum AuditActionIdProfiles { ModifyProf = 3, AssignProfProps = 6 }
    public enum AuditActionIdUsers { AssignUserProps = 5 }

    public enum UsrAuditReferences { OrganizationsSettings = 7 }
    public enum UsrAuditResults { OK = 4 }
    public enum Actions { Add = 1, Modify = 3 }

    public enum AuditType { ACT_USU = 7 }
    public enum AuditAction { UPD_REG = 1 }
    public enum AuditReason { UPD_UMG_UPD = 11, UPD_UMG_PRIMARY = 12 }

    public enum AUDIT_USR_APPLICATION { PROFILES = 7 }
    public enum AUDIT_USR_ACTION { MODIFY = 2 }
    public enum AUDIT_USR_OBJECT { VERTICAL_ASSIGNED_PROFILE_USERS = 17 }

    public enum auditTools { USRUO = 7 }
    public enum auditActions { Delete = 3 }
    public enum auditResults { Acept = 2 }
}

namespace JALREVIK.BPMSuite.Utils.LogManager
{
    public enum UsrAudits { UsrDeleted = 7 }
    public enum Modules { GlobalBPMSuite = 1 }
    public enum SysModules { Transaccion = 2 }
}
