-- The profile's users tab (097 ProfUsers): the users it can be given in each of its active Org/UO pairs and the ones it has
-- (UsrOrgUoProfUsers), a row a user and pair, ordered by user then organization (097 groups runs of both).
-- [USR_PF_UserUnAssignedGetAllByProf] @pProfId
CREATE OR REPLACE FUNCTION usr_pf_userunassignedgetallbyprof(pprofid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrGender" varchar, "UsrEMail" varchar,
              "UsrValidate" varchar, "OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT u.UsrId, u.UsrFirstName, u.UsrLastName, u.UsrGender, u.UsrEMail, u.UsrValidate,
      o.OrgId, o.OrgDescription, d.UoId, d.UoDescription
    FROM UsrOrgUoProf p JOIN UsrOrgDefinition o ON o.OrgId = p.OrgId JOIN UsrUoDefinition d ON d.UoId = p.UoId
    CROSS JOIN UsrDefinition u
    WHERE p.ProfId = pprofid AND p.Activo
      AND NOT EXISTS (SELECT 1 FROM UsrOrgUoProfUsers pu WHERE pu.ProfId = p.ProfId AND pu.OrgId = p.OrgId AND pu.UoId = p.UoId
                        AND pu.UsrId = u.UsrId AND pu.Activo)
    ORDER BY u.UsrId, o.OrgId, d.UoId;
END $$;

-- [USR_PF_UserAssignedGetAllByProf] @pProfId
CREATE OR REPLACE FUNCTION usr_pf_userassignedgetallbyprof(pprofid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrGender" varchar, "UsrEMail" varchar,
              "UsrValidate" varchar, "OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT u.UsrId, u.UsrFirstName, u.UsrLastName, u.UsrGender, u.UsrEMail, u.UsrValidate,
      o.OrgId, o.OrgDescription, d.UoId, d.UoDescription
    FROM UsrOrgUoProfUsers pu JOIN UsrDefinition u ON u.UsrId = pu.UsrId
    JOIN UsrOrgDefinition o ON o.OrgId = pu.OrgId JOIN UsrUoDefinition d ON d.UoId = pu.UoId
    WHERE pu.ProfId = pprofid AND pu.Activo
    ORDER BY u.UsrId, o.OrgId, d.UoId;
END $$;

-- The users-by-vertical tab (097 UsrVerticals*): the vertical users the profile does not give to that vertical yet, and the
-- profile-vertical rows (VtlVerticalProfUsers of 222_profiles_validate.sql, Validate "VerticalId|ProfId|UsrId") 097 checks.
-- [VTL_PF_UsrUnAssignedGetAllByProf] @pProfId
CREATE OR REPLACE FUNCTION vtl_pf_usrunassignedgetallbyprof(pprofid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "VerticalId" integer, "VerticalName" varchar, "VerticalDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT vu.UsrId, v.VerticalId, v.Name, v.Description FROM VtlVerticalUsers vu JOIN VtlVerticals v ON v.VerticalId = vu.VerticalId
    WHERE NOT EXISTS (SELECT 1 FROM VtlVerticalProfUsers pv WHERE pv.ProfId = pprofid AND pv.VerticalId = vu.VerticalId AND pv.UsrId = vu.UsrId)
    ORDER BY vu.UsrId, v.VerticalId;
END $$;

-- [VTL_PF_GetVerticalsProfilesBySecondaryUser]
CREATE OR REPLACE FUNCTION vtl_pf_getverticalsprofilesbysecondaryuser()
RETURNS TABLE("VerticalId" integer, "ProfId" varchar, "UsrId" varchar, "Validate" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT pv.VerticalId, pv.ProfId, pv.UsrId, pv.Validate FROM VtlVerticalProfUsers pv ORDER BY pv.VerticalId, pv.ProfId, pv.UsrId;
END $$;
