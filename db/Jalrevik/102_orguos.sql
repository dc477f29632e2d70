-- The organization / operational unit pairs (102 OrgUoGetAll*) that AddProf offers a new profile, ordered by
-- organization (102 groups runs of equal OrgId). Tables in 090_usrmanager.sql.
CREATE OR REPLACE FUNCTION usr_or_orguo_sql(pwhere varchar, pbyuser boolean)
RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT 'SELECT UsrOrgDefinition.OrgId, UsrOrgDefinition.OrgDescription, UsrUoDefinition.UoId, UsrUoDefinition.UoDescription'
    || ' FROM UsrOrgUos JOIN UsrOrgDefinition ON UsrOrgDefinition.OrgId = UsrOrgUos.OrgId'
    || ' JOIN UsrUoDefinition ON UsrUoDefinition.UoId = UsrOrgUos.UoId'
    || ' WHERE UsrOrgUos.Activo AND UsrOrgDefinition.Activo AND UsrUoDefinition.Activo'
    || CASE WHEN pbyuser THEN ' AND UsrOrgDefinition.OrgId IN (SELECT pu.OrgId FROM UsrOrgUoProfUsers pu WHERE pu.UsrId = $1 AND pu.Activo)' ELSE '' END
    || CASE WHEN COALESCE(pwhere, '') <> '' THEN ' AND (' || public.tsql(pwhere) || ')' ELSE '' END
    || ' ORDER BY UsrOrgDefinition.OrgId, UsrUoDefinition.UoId'
$$;

-- [USR_OR_OrgUoGetAll]
CREATE OR REPLACE FUNCTION usr_or_orguogetall()
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE usr_or_orguo_sql(NULL, false);
END $$;

-- [USR_OR_OrgUoGetAllByUser] @pUsrId: the pairs of the organizations the user holds a profile in.
CREATE OR REPLACE FUNCTION usr_or_orguogetallbyuser(pusrid varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE usr_or_orguo_sql(NULL, true) USING pusrid;
END $$;

-- [USR_OR_OrgUoGetAllByWhere] @pWhere ([UsrOrgDefinition].[OrgId] LIKE ...)
CREATE OR REPLACE FUNCTION usr_or_orguogetallbywhere(pwhere varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE usr_or_orguo_sql(pwhere, false);
END $$;

-- [USR_OR_OrgUoGetAllByWhereByUser] @pWhere, @pUsrId
CREATE OR REPLACE FUNCTION usr_or_orguogetallbywherebyuser(pwhere varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE usr_or_orguo_sql(pwhere, true) USING pusrid;
END $$;
