-- The operational unit's organizations tab (102 Org(Un)AssignedGetAllByUo*): the active
-- organizations linked (actively) to the unit or not, with the link's description; ByUser: those the
-- user works in (profile users); pWhere: T-SQL WHERE text over UsrOrgDefinition.

-- [USR_UO_OrgAssignedGetAllByUoWhereByUser] @pUoId, @pWhere, @pUsrId
CREATE OR REPLACE FUNCTION usr_uo_orgassignedgetallbyuowherebyuser(puoid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL,
  pusrid varchar DEFAULT NULL)
RETURNS TABLE("OrgDescription" varchar, "OrgId" varchar, "OrgUoDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE 'SELECT UsrOrgDefinition.OrgDescription, UsrOrgDefinition.OrgId, l.OrgUoDescription FROM UsrOrgDefinition'
    || ' JOIN UsrOrgUos l ON l.OrgId = UsrOrgDefinition.OrgId AND l.UoId = $1 AND l.Activo WHERE UsrOrgDefinition.Activo'
    || ' AND ($2 IS NULL OR EXISTS (SELECT 1 FROM UsrOrgUoProfUsers pu WHERE pu.OrgId = UsrOrgDefinition.OrgId AND pu.UsrId = $2 AND pu.Activo))'
    || CASE WHEN COALESCE(pwhere, '') <> '' THEN ' AND (' || public.tsql(pwhere) || ')' ELSE '' END
    || ' ORDER BY UsrOrgDefinition.OrgId' USING puoid, pusrid;
END $$;

-- [USR_UO_OrgUnAssignedGetAllByUoWhereByUser] @pUoId, @pWhere, @pUsrId
CREATE OR REPLACE FUNCTION usr_uo_orgunassignedgetallbyuowherebyuser(puoid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL,
  pusrid varchar DEFAULT NULL)
RETURNS TABLE("OrgDescription" varchar, "OrgId" varchar, "OrgUoDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE 'SELECT UsrOrgDefinition.OrgDescription, UsrOrgDefinition.OrgId, ''''::varchar FROM UsrOrgDefinition'
    || ' WHERE UsrOrgDefinition.Activo AND NOT EXISTS (SELECT 1 FROM UsrOrgUos l WHERE l.OrgId = UsrOrgDefinition.OrgId AND l.UoId = $1 AND l.Activo)'
    || ' AND ($2 IS NULL OR EXISTS (SELECT 1 FROM UsrOrgUoProfUsers pu WHERE pu.OrgId = UsrOrgDefinition.OrgId AND pu.UsrId = $2 AND pu.Activo))'
    || CASE WHEN COALESCE(pwhere, '') <> '' THEN ' AND (' || public.tsql(pwhere) || ')' ELSE '' END
    || ' ORDER BY UsrOrgDefinition.OrgId' USING puoid, pusrid;
END $$;

-- [USR_UO_OrgAssignedGetAllByUo] @pUoId
CREATE OR REPLACE FUNCTION usr_uo_orgassignedgetallbyuo(puoid varchar DEFAULT NULL)
RETURNS TABLE("OrgDescription" varchar, "OrgId" varchar, "OrgUoDescription" varchar) LANGUAGE sql AS $$
  SELECT * FROM usr_uo_orgassignedgetallbyuowherebyuser(puoid, NULL, NULL);
$$;
-- [USR_UO_OrgAssignedGetAllByUoByUser] @pUoId, @pUsrId
CREATE OR REPLACE FUNCTION usr_uo_orgassignedgetallbyuobyuser(puoid varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS TABLE("OrgDescription" varchar, "OrgId" varchar, "OrgUoDescription" varchar) LANGUAGE sql AS $$
  SELECT * FROM usr_uo_orgassignedgetallbyuowherebyuser(puoid, NULL, COALESCE(pusrid, ''));
$$;
-- [USR_UO_OrgAssignedGetAllByUoWhere] @pUoId, @pWhere
CREATE OR REPLACE FUNCTION usr_uo_orgassignedgetallbyuowhere(puoid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL)
RETURNS TABLE("OrgDescription" varchar, "OrgId" varchar, "OrgUoDescription" varchar) LANGUAGE sql AS $$
  SELECT * FROM usr_uo_orgassignedgetallbyuowherebyuser(puoid, pwhere, NULL);
$$;
-- [USR_UO_OrgUnAssignedGetAllByUo] @pUoId
CREATE OR REPLACE FUNCTION usr_uo_orgunassignedgetallbyuo(puoid varchar DEFAULT NULL)
RETURNS TABLE("OrgDescription" varchar, "OrgId" varchar, "OrgUoDescription" varchar) LANGUAGE sql AS $$
  SELECT * FROM usr_uo_orgunassignedgetallbyuowherebyuser(puoid, NULL, NULL);
$$;
-- [USR_UO_OrgUnAssignedGetAllByUoByUser] @pUoId, @pUsrId
CREATE OR REPLACE FUNCTION usr_uo_orgunassignedgetallbyuobyuser(puoid varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS TABLE("OrgDescription" varchar, "OrgId" varchar, "OrgUoDescription" varchar) LANGUAGE sql AS $$
  SELECT * FROM usr_uo_orgunassignedgetallbyuowherebyuser(puoid, NULL, COALESCE(pusrid, ''));
$$;
-- [USR_UO_OrgUnAssignedGetAllByUoWhere] @pUoId, @pWhere
CREATE OR REPLACE FUNCTION usr_uo_orgunassignedgetallbyuowhere(puoid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL)
RETURNS TABLE("OrgDescription" varchar, "OrgId" varchar, "OrgUoDescription" varchar) LANGUAGE sql AS $$
  SELECT * FROM usr_uo_orgunassignedgetallbyuowherebyuser(puoid, pwhere, NULL);
$$;

-- [USR_UT_ValidateUsersAssignedByUoOrg] @pOrgId, @pUoId: a row while users hold a profile in the organization
-- and operational unit (102, the organizations tab's Validate page)
CREATE OR REPLACE FUNCTION usr_ut_validateusersassignedbyuoorg(porgid varchar DEFAULT NULL, puoid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar) LANGUAGE sql AS $$
  SELECT pu.UsrId FROM UsrOrgUoProfUsers pu WHERE pu.OrgId = porgid AND pu.UoId = puoid AND pu.Activo LIMIT 1;
$$;

-- [USR_UT_ValidateProfilesAssignedByUserUoOrg] @pOrgId, @pUoId, @pUserId: a row while the user holds a profile
-- in the organization and operational unit (103, the users tab's Validate page)
CREATE OR REPLACE FUNCTION usr_ut_validateprofilesassignedbyuseruoorg(porgid varchar DEFAULT NULL, puoid varchar DEFAULT NULL,
  puserid varchar DEFAULT NULL)
RETURNS TABLE("ProfId" varchar) LANGUAGE sql AS $$
  SELECT pu.ProfId FROM UsrOrgUoProfUsers pu WHERE pu.OrgId = porgid AND pu.UoId = puoid AND pu.UsrId = puserid AND pu.Activo LIMIT 1;
$$;
