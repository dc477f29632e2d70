-- The profile tabs' filtered (*ByWhere*: T-SQL WHERE text 096/097 build, [UsrOrgDefinition].[OrgId] / [UsrDefinition].[UsrId]
-- LIKE ...) and per-user (*ByUser*: a non-SUPERADMIN login sees the organizations it holds a profile in, as 102 and 092 do)
-- lists: the Org/UO and service-window tabs (096) and the users and users-by-vertical tabs (097).

-- [USR_PF_UoUnAssignedGetAllByProfByUser] @pProfId, @pUsrId / [USR_PF_UoUnAssignedGetAllByWhereByProf] @pProfId, @pWhere /
-- [USR_PF_UoUnAssignedGetAllByWhereByProfByUser] @pProfId, @pWhere, @pUsrId: 102's pairs the profile does not hold.
CREATE OR REPLACE FUNCTION usr_pf_uounassignedgetallbyprofbyuser(pprofid varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT * FROM usr_pf_uounassignedgetallbywherebyprofbyuser(pprofid, NULL, pusrid);
END $$;
CREATE OR REPLACE FUNCTION usr_pf_uounassignedgetallbywherebyprof(pprofid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT o."OrgId", o."OrgDescription", o."UoId", o."UoDescription" FROM usr_or_orguogetallbywhere(pwhere) o
    WHERE NOT EXISTS (SELECT 1 FROM UsrOrgUoProf p WHERE p.ProfId = pprofid AND p.OrgId = o."OrgId" AND p.UoId = o."UoId" AND p.Activo);
END $$;
CREATE OR REPLACE FUNCTION usr_pf_uounassignedgetallbywherebyprofbyuser(pprofid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL,
                                                                         pusrid varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT o."OrgId", o."OrgDescription", o."UoId", o."UoDescription" FROM usr_or_orguogetallbywherebyuser(pwhere, pusrid) o
    WHERE NOT EXISTS (SELECT 1 FROM UsrOrgUoProf p WHERE p.ProfId = pprofid AND p.OrgId = o."OrgId" AND p.UoId = o."UoId" AND p.Activo);
END $$;

-- [USR_PF_UoAssignedGetAllByProfByUser] @pProfId, @pUsrId / [USR_PF_UoAssignedGetAllByWhereByProf] @pProfId, @pWhere /
-- [USR_PF_UoAssignedGetAllByWhereByProfByUser] @pProfId, @pWhere, @pUsrId: the active pairs the profile holds.
CREATE OR REPLACE FUNCTION usr_pf_uoassignedgetallbyprofbyuser(pprofid varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT * FROM usr_pf_uoassignedgetallbywherebyprofbyuser(pprofid, NULL, pusrid);
END $$;
CREATE OR REPLACE FUNCTION usr_pf_uoassignedgetallbywherebyprof(pprofid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT o."OrgId", o."OrgDescription", o."UoId", o."UoDescription" FROM usr_or_orguogetallbywhere(pwhere) o
    WHERE EXISTS (SELECT 1 FROM UsrOrgUoProf p WHERE p.ProfId = pprofid AND p.OrgId = o."OrgId" AND p.UoId = o."UoId" AND p.Activo);
END $$;
CREATE OR REPLACE FUNCTION usr_pf_uoassignedgetallbywherebyprofbyuser(pprofid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL,
                                                                       pusrid varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT o."OrgId", o."OrgDescription", o."UoId", o."UoDescription" FROM usr_or_orguogetallbywherebyuser(pwhere, pusrid) o
    WHERE EXISTS (SELECT 1 FROM UsrOrgUoProf p WHERE p.ProfId = pprofid AND p.OrgId = o."OrgId" AND p.UoId = o."UoId" AND p.Activo);
END $$;

-- The users tab's rows (as usr_pf_user[un]assignedgetallbyprof): $1 the profile, $2 the login whose organizations bound them.
CREATE OR REPLACE FUNCTION usr_pf_user_sql(passigned boolean, pwhere varchar, pbyuser boolean)
RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT 'SELECT UsrDefinition.UsrId, UsrDefinition.UsrFirstName, UsrDefinition.UsrLastName, UsrDefinition.UsrGender,'
    || ' UsrDefinition.UsrEMail, UsrDefinition.UsrValidate, UsrOrgDefinition.OrgId, UsrOrgDefinition.OrgDescription,'
    || ' UsrUoDefinition.UoId, UsrUoDefinition.UoDescription'
    || CASE WHEN passigned
         THEN ' FROM UsrOrgUoProfUsers p JOIN UsrDefinition ON UsrDefinition.UsrId = p.UsrId'
         ELSE ' FROM UsrOrgUoProf p CROSS JOIN UsrDefinition' END
    || ' JOIN UsrOrgDefinition ON UsrOrgDefinition.OrgId = p.OrgId JOIN UsrUoDefinition ON UsrUoDefinition.UoId = p.UoId'
    || ' WHERE p.ProfId = $1 AND p.Activo'
    || CASE WHEN passigned THEN '' ELSE ' AND NOT EXISTS (SELECT 1 FROM UsrOrgUoProfUsers pu WHERE pu.ProfId = p.ProfId'
         || ' AND pu.OrgId = p.OrgId AND pu.UoId = p.UoId AND pu.UsrId = UsrDefinition.UsrId AND pu.Activo)' END
    || CASE WHEN pbyuser THEN ' AND p.OrgId IN (SELECT l.OrgId FROM UsrOrgUoProfUsers l WHERE l.UsrId = $2 AND l.Activo)' ELSE '' END
    || CASE WHEN COALESCE(pwhere, '') <> '' THEN ' AND (' || public.tsql(pwhere) || ')' ELSE '' END
    || ' ORDER BY UsrDefinition.UsrId, UsrOrgDefinition.OrgId, UsrUoDefinition.UoId'
$$;

-- [USR_PF_UserUnAssignedGetAllByProfByUser] @pProfId, @pUsrId / [USR_PF_UserUnAssignedGetAllByProfWhere] @pProfId, @pWhere /
-- [USR_PF_UserUnAssignedGetAllByProfWhereByUser] @pProfId, @pWhere, @pUsrId; the same three of the assigned users.
CREATE OR REPLACE FUNCTION usr_pf_userunassignedgetallbyprofbyuser(pprofid varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrGender" varchar, "UsrEMail" varchar,
              "UsrValidate" varchar, "OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE usr_pf_user_sql(false, NULL, true) USING pprofid, pusrid;
END $$;
CREATE OR REPLACE FUNCTION usr_pf_userunassignedgetallbyprofwhere(pprofid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrGender" varchar, "UsrEMail" varchar,
              "UsrValidate" varchar, "OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE usr_pf_user_sql(false, pwhere, false) USING pprofid;
END $$;
CREATE OR REPLACE FUNCTION usr_pf_userunassignedgetallbyprofwherebyuser(pprofid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrGender" varchar, "UsrEMail" varchar,
              "UsrValidate" varchar, "OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE usr_pf_user_sql(false, pwhere, true) USING pprofid, pusrid;
END $$;
CREATE OR REPLACE FUNCTION usr_pf_userassignedgetallbyprofbyuser(pprofid varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrGender" varchar, "UsrEMail" varchar,
              "UsrValidate" varchar, "OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE usr_pf_user_sql(true, NULL, true) USING pprofid, pusrid;
END $$;
CREATE OR REPLACE FUNCTION usr_pf_userassignedgetallbyprofbywhere(pprofid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrGender" varchar, "UsrEMail" varchar,
              "UsrValidate" varchar, "OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE usr_pf_user_sql(true, pwhere, false) USING pprofid;
END $$;
CREATE OR REPLACE FUNCTION usr_pf_userassignedgetallbyprofbywherebyuser(pprofid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrGender" varchar, "UsrEMail" varchar,
              "UsrValidate" varchar, "OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE usr_pf_user_sql(true, pwhere, true) USING pprofid, pusrid;
END $$;

-- The users-by-vertical tab's rows (as vtl_pf_usrunassignedgetallbyprof, with the user type and names 097 reads): the vertical
-- users the profile does (not) give their vertical (VtlVerticalProfUsers); $1 the profile, $2 the login.
CREATE OR REPLACE FUNCTION vtl_pf_usr_sql(passigned boolean, pwhere varchar, pbyuser boolean)
RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT 'SELECT UsrDefinition.UsrId, VtlVerticals.VerticalId, VtlVerticals.Name, VtlVerticals.Description, vu.UsrType,'
    || ' UsrDefinition.UsrFirstName, UsrDefinition.UsrLastName FROM VtlVerticalUsers vu'
    || ' JOIN VtlVerticals ON VtlVerticals.VerticalId = vu.VerticalId JOIN UsrDefinition ON UsrDefinition.UsrId = vu.UsrId WHERE '
    || CASE WHEN passigned THEN '' ELSE 'NOT ' END || 'EXISTS (SELECT 1 FROM VtlVerticalProfUsers pv WHERE pv.ProfId = $1'
    || ' AND pv.VerticalId = vu.VerticalId AND pv.UsrId = vu.UsrId)'
    || CASE WHEN pbyuser THEN ' AND vu.UsrId IN (SELECT o.UsrId FROM UsrOrgUoProfUsers o WHERE o.Activo AND o.OrgId IN'
         || ' (SELECT l.OrgId FROM UsrOrgUoProfUsers l WHERE l.UsrId = $2 AND l.Activo))' ELSE '' END
    || CASE WHEN COALESCE(pwhere, '') <> '' THEN ' AND (' || public.tsql(pwhere) || ')' ELSE '' END
    || ' ORDER BY UsrDefinition.UsrId, VtlVerticals.VerticalId'
$$;

-- [VTL_PF_UsrUnAssignedGetAllByProfByUser] @pProfId, @pUsrId / [VTL_PF_UsrUnAssignedGetAllByProfWhere] @pProfId, @pWhere /
-- [VTL_PF_UsrUnAssignedGetAllByProfWhereByUser] @pProfId, @pUsrId, @pWhere; the same three of the assigned ones.
CREATE OR REPLACE FUNCTION vtl_pf_usrunassignedgetallbyprofbyuser(pprofid varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "VerticalId" integer, "VerticalName" varchar, "VerticalDescription" varchar, "UserTypeName" varchar,
              "UsrFirstName" varchar, "UsrLastName" varchar)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE vtl_pf_usr_sql(false, NULL, true) USING pprofid, pusrid;
END $$;
CREATE OR REPLACE FUNCTION vtl_pf_usrunassignedgetallbyprofwhere(pprofid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "VerticalId" integer, "VerticalName" varchar, "VerticalDescription" varchar, "UserTypeName" varchar,
              "UsrFirstName" varchar, "UsrLastName" varchar)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE vtl_pf_usr_sql(false, pwhere, false) USING pprofid;
END $$;
CREATE OR REPLACE FUNCTION vtl_pf_usrunassignedgetallbyprofwherebyuser(pprofid varchar DEFAULT NULL, pusrid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "VerticalId" integer, "VerticalName" varchar, "VerticalDescription" varchar, "UserTypeName" varchar,
              "UsrFirstName" varchar, "UsrLastName" varchar)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE vtl_pf_usr_sql(false, pwhere, true) USING pprofid, pusrid;
END $$;
CREATE OR REPLACE FUNCTION vtl_pf_usrassignedgetallbyprofbyuser(pprofid varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "VerticalId" integer, "VerticalName" varchar, "VerticalDescription" varchar, "UserTypeName" varchar,
              "UsrFirstName" varchar, "UsrLastName" varchar)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE vtl_pf_usr_sql(true, NULL, true) USING pprofid, pusrid;
END $$;
CREATE OR REPLACE FUNCTION vtl_pf_usrassignedgetallbyprofbywhere(pprofid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "VerticalId" integer, "VerticalName" varchar, "VerticalDescription" varchar, "UserTypeName" varchar,
              "UsrFirstName" varchar, "UsrLastName" varchar)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE vtl_pf_usr_sql(true, pwhere, false) USING pprofid;
END $$;
CREATE OR REPLACE FUNCTION vtl_pf_usrassignedgetallbyprofbywherebyuser(pprofid varchar DEFAULT NULL, pusrid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "VerticalId" integer, "VerticalName" varchar, "VerticalDescription" varchar, "UserTypeName" varchar,
              "UsrFirstName" varchar, "UsrLastName" varchar)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE vtl_pf_usr_sql(true, pwhere, true) USING pprofid, pusrid;
END $$;
