-- The operational unit's users tab (103 Usr(Un)AssignedGetAllByUo*): one row a user and an
-- organization linked to the unit, the user working there (a profile user of the organization and unit) or
-- not; ByUser: the organizations the given user works in; pWhere: T-SQL WHERE text over UsrDefinition.
-- 103 reads each row's UsrValidate back through 138 (the licence).

-- [USR_UO_UsrAssignedGetAllByUoWhereByUser] @pUoId, @pWhere, @pUsrId
CREATE OR REPLACE FUNCTION usr_uo_usrassignedgetallbyuowherebyuser(puoid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL,
  pusrid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrValidate" varchar, "OrgId" varchar,
              "OrgDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE 'SELECT DISTINCT UsrDefinition.UsrId, UsrDefinition.UsrFirstName, UsrDefinition.UsrLastName, UsrDefinition.UsrValidate,'
    || ' o.OrgId, o.OrgDescription FROM UsrDefinition JOIN UsrOrgUoProfUsers pu ON pu.UsrId = UsrDefinition.UsrId AND pu.UoId = $1 AND pu.Activo'
    || ' JOIN UsrOrgDefinition o ON o.OrgId = pu.OrgId AND o.Activo'
    || ' WHERE ($2 IS NULL OR EXISTS (SELECT 1 FROM UsrOrgUoProfUsers u WHERE u.OrgId = o.OrgId AND u.UsrId = $2 AND u.Activo))'
    || CASE WHEN COALESCE(pwhere, '') <> '' THEN ' AND (' || public.tsql(pwhere) || ')' ELSE '' END
    || ' ORDER BY UsrDefinition.UsrId, o.OrgId' USING puoid, pusrid;
END $$;

-- [USR_UO_UsrUnAssignedGetAllByUoWhereByUser] @pUoId, @pWhere, @pUsrId
CREATE OR REPLACE FUNCTION usr_uo_usrunassignedgetallbyuowherebyuser(puoid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL,
  pusrid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrValidate" varchar, "OrgId" varchar,
              "OrgDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE 'SELECT UsrDefinition.UsrId, UsrDefinition.UsrFirstName, UsrDefinition.UsrLastName, UsrDefinition.UsrValidate,'
    || ' o.OrgId, o.OrgDescription FROM UsrDefinition CROSS JOIN UsrOrgUos l JOIN UsrOrgDefinition o ON o.OrgId = l.OrgId AND o.Activo'
    || ' WHERE l.UoId = $1 AND l.Activo AND NOT EXISTS (SELECT 1 FROM UsrOrgUoProfUsers pu WHERE pu.UsrId = UsrDefinition.UsrId'
    || ' AND pu.OrgId = o.OrgId AND pu.UoId = $1 AND pu.Activo)'
    || ' AND ($2 IS NULL OR EXISTS (SELECT 1 FROM UsrOrgUoProfUsers u WHERE u.OrgId = o.OrgId AND u.UsrId = $2 AND u.Activo))'
    || CASE WHEN COALESCE(pwhere, '') <> '' THEN ' AND (' || public.tsql(pwhere) || ')' ELSE '' END
    || ' ORDER BY UsrDefinition.UsrId, o.OrgId' USING puoid, pusrid;
END $$;

-- [USR_UO_UsrAssignedGetAllByUo] @pUoId
CREATE OR REPLACE FUNCTION usr_uo_usrassignedgetallbyuo(puoid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrValidate" varchar, "OrgId" varchar,
              "OrgDescription" varchar) LANGUAGE sql AS $$
  SELECT * FROM usr_uo_usrassignedgetallbyuowherebyuser(puoid, NULL, NULL);
$$;
-- [USR_UO_UsrAssignedGetAllByUoByUser] @pUoId, @pUsrId
CREATE OR REPLACE FUNCTION usr_uo_usrassignedgetallbyuobyuser(puoid varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrValidate" varchar, "OrgId" varchar,
              "OrgDescription" varchar) LANGUAGE sql AS $$
  SELECT * FROM usr_uo_usrassignedgetallbyuowherebyuser(puoid, NULL, COALESCE(pusrid, ''));
$$;
-- [USR_UO_UsrAssignedGetAllByUoWhere] @pUoId, @pWhere
CREATE OR REPLACE FUNCTION usr_uo_usrassignedgetallbyuowhere(puoid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrValidate" varchar, "OrgId" varchar,
              "OrgDescription" varchar) LANGUAGE sql AS $$
  SELECT * FROM usr_uo_usrassignedgetallbyuowherebyuser(puoid, pwhere, NULL);
$$;
-- [USR_UO_UsrUnAssignedGetAllByUo] @pUoId
CREATE OR REPLACE FUNCTION usr_uo_usrunassignedgetallbyuo(puoid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrValidate" varchar, "OrgId" varchar,
              "OrgDescription" varchar) LANGUAGE sql AS $$
  SELECT * FROM usr_uo_usrunassignedgetallbyuowherebyuser(puoid, NULL, NULL);
$$;
-- [USR_UO_UsrUnAssignedGetAllByUoByUser] @pUoId, @pUsrId
CREATE OR REPLACE FUNCTION usr_uo_usrunassignedgetallbyuobyuser(puoid varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrValidate" varchar, "OrgId" varchar,
              "OrgDescription" varchar) LANGUAGE sql AS $$
  SELECT * FROM usr_uo_usrunassignedgetallbyuowherebyuser(puoid, NULL, COALESCE(pusrid, ''));
$$;
-- [USR_UO_UsrUnAssignedGetAllByUoWhere] @pUoId, @pWhere
CREATE OR REPLACE FUNCTION usr_uo_usrunassignedgetallbyuowhere(puoid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrValidate" varchar, "OrgId" varchar,
              "OrgDescription" varchar) LANGUAGE sql AS $$
  SELECT * FROM usr_uo_usrunassignedgetallbyuowherebyuser(puoid, pwhere, NULL);
$$;
