-- The profile's organization / operational unit tab (096 ProfUo over UsrOrgUoProf and 102's pairs in UsrOrgUos).

-- [USR_PF_UoGetAllByProf] @pProfId: the profile's Org/UO rows, active or not (096 UoOrgAddToProf saves them back).
CREATE OR REPLACE FUNCTION usr_pf_uogetallbyprof(pprofid varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "UoId" varchar, "ProfId" varchar, "OrgDefault" integer, "Activo" boolean) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT p.OrgId, p.UoId, p.ProfId, p.OrgDefault, p.Activo FROM UsrOrgUoProf p WHERE p.ProfId = pprofid
    ORDER BY p.OrgId, p.UoId;
END $$;

-- [USR_PF_UoGetDefaultByProf] @pProfId: the profile's default Org/UO (OrgId, UoId by position).
CREATE OR REPLACE FUNCTION usr_pf_uogetdefaultbyprof(pprofid varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "UoId" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT p.OrgId, p.UoId FROM UsrOrgUoProf p WHERE p.ProfId = pprofid AND p.OrgDefault = 1 AND p.Activo LIMIT 1;
END $$;

-- [USR_PF_UoAssignedGetAllByProf] / [USR_PF_UoUnAssignedGetAllByProf] @pProfId: the active pairs the profile holds / does not
-- hold, ordered by organization (096 groups runs of equal OrgId).
CREATE OR REPLACE FUNCTION usr_pf_uoassignedgetallbyprof(pprofid varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT o."OrgId", o."OrgDescription", o."UoId", o."UoDescription" FROM usr_or_orguogetall() o
    WHERE EXISTS (SELECT 1 FROM UsrOrgUoProf p WHERE p.ProfId = pprofid AND p.OrgId = o."OrgId" AND p.UoId = o."UoId" AND p.Activo);
END $$;
CREATE OR REPLACE FUNCTION usr_pf_uounassignedgetallbyprof(pprofid varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT o."OrgId", o."OrgDescription", o."UoId", o."UoDescription" FROM usr_or_orguogetall() o
    WHERE NOT EXISTS (SELECT 1 FROM UsrOrgUoProf p WHERE p.ProfId = pprofid AND p.OrgId = o."OrgId" AND p.UoId = o."UoId" AND p.Activo);
END $$;
