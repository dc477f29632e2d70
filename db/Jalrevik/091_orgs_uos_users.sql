-- The user manager's organizations (091), operational units (101, 102, 103) and users (104, 105) pages:
-- the procedures over the tables of 105_usrmanager.sql. Delete keeps the row with Activo false (091
-- AddAdministrativeOrg reads USR_OR_GetState and takes an inactive organization back); lists show active rows.

-- 091 writes the organization's definition as Unicode (UTF-16) XML bytes, as the other definitions
DO $$ BEGIN
  IF (SELECT data_type FROM information_schema.columns WHERE table_schema = current_schema()
      AND table_name = 'usrorgdefinition' AND column_name = 'orgdefinition') = 'text' THEN
    ALTER TABLE UsrOrgDefinition ALTER COLUMN OrgDefinition TYPE bytea USING NULL;
  END IF;
END $$;

-- [USR_OR_Add] @pOrgId, @pOrgDescription, @pOrgDefinition, @pActivo
CREATE OR REPLACE FUNCTION usr_or_add(porgid varchar DEFAULT NULL, porgdescription varchar DEFAULT NULL,
  porgdefinition bytea DEFAULT NULL, pactivo boolean DEFAULT true)
RETURNS void LANGUAGE sql AS $$
  INSERT INTO UsrOrgDefinition (OrgId, OrgDescription, OrgDefinition, Activo)
  VALUES (porgid, porgdescription, porgdefinition, pactivo);
$$;

-- [USR_OR_Update] @pOrgId, @pOrgDescription, @pOrgDefinition, @pActivo
CREATE OR REPLACE FUNCTION usr_or_update(porgid varchar DEFAULT NULL, porgdescription varchar DEFAULT NULL,
  porgdefinition bytea DEFAULT NULL, pactivo boolean DEFAULT true)
RETURNS void LANGUAGE sql AS $$
  UPDATE UsrOrgDefinition SET OrgDescription = porgdescription, OrgDefinition = porgdefinition, Activo = pactivo
  WHERE OrgId = porgid;
$$;

-- [USR_OR_Delete] @pOrgId, @pActivo
CREATE OR REPLACE FUNCTION usr_or_delete(porgid varchar DEFAULT NULL, pactivo boolean DEFAULT false)
RETURNS void LANGUAGE sql AS $$
  UPDATE UsrOrgDefinition SET Activo = pactivo WHERE OrgId = porgid;
$$;

-- [USR_OR_GetState] @pOrgId: the organization's Activo
CREATE OR REPLACE FUNCTION usr_or_getstate(porgid varchar DEFAULT NULL)
RETURNS TABLE("Activo" boolean) LANGUAGE sql AS $$
  SELECT Activo FROM UsrOrgDefinition WHERE OrgId = porgid;
$$;

-- [USR_OR_GetAll]
CREATE OR REPLACE FUNCTION usr_or_getall()
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar) LANGUAGE sql AS $$
  SELECT OrgId, OrgDescription FROM UsrOrgDefinition WHERE Activo ORDER BY OrgId;
$$;

-- [USR_OR_GetAllCount]
CREATE OR REPLACE FUNCTION usr_or_getallcount()
RETURNS TABLE("Count" bigint) LANGUAGE sql AS $$
  SELECT count(*) FROM UsrOrgDefinition WHERE Activo;
$$;

-- [USR_OR_GetAllByUser] @pUsrId: the active organizations the user works in (profile users)
CREATE OR REPLACE FUNCTION usr_or_getallbyuser(pusrid varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar) LANGUAGE sql AS $$
  SELECT o.OrgId, o.OrgDescription FROM UsrOrgDefinition o
  WHERE o.Activo AND EXISTS (SELECT 1 FROM UsrOrgUoProfUsers pu WHERE pu.OrgId = o.OrgId AND pu.UsrId = pusrid AND pu.Activo)
  ORDER BY o.OrgId;
$$;

-- [USR_OR_GetAllCountByUser] @pUsrId
CREATE OR REPLACE FUNCTION usr_or_getallcountbyuser(pusrid varchar DEFAULT NULL)
RETURNS TABLE("Count" bigint) LANGUAGE sql AS $$
  SELECT count(*) FROM usr_or_getallbyuser(pusrid);
$$;

-- [USR_OR_GetAllByWhere] @pWhere: T-SQL WHERE text over UsrOrgDefinition (091 OrgGetAllByWhere)
CREATE OR REPLACE FUNCTION usr_or_getallbywhere(pwhere varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE 'SELECT UsrOrgDefinition.OrgId, UsrOrgDefinition.OrgDescription FROM UsrOrgDefinition WHERE UsrOrgDefinition.Activo'
    || CASE WHEN COALESCE(pwhere, '') <> '' THEN ' AND (' || public.tsql(pwhere) || ')' ELSE '' END
    || ' ORDER BY UsrOrgDefinition.OrgId';
END $$;

-- [USR_OR_GetAllByWhereByUser] @pWhere, @pUsrId
CREATE OR REPLACE FUNCTION usr_or_getallbywherebyuser(pwhere varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE 'SELECT UsrOrgDefinition.OrgId, UsrOrgDefinition.OrgDescription FROM UsrOrgDefinition WHERE UsrOrgDefinition.Activo'
    || ' AND EXISTS (SELECT 1 FROM UsrOrgUoProfUsers pu WHERE pu.OrgId = UsrOrgDefinition.OrgId AND pu.UsrId = $1 AND pu.Activo)'
    || CASE WHEN COALESCE(pwhere, '') <> '' THEN ' AND (' || public.tsql(pwhere) || ')' ELSE '' END
    || ' ORDER BY UsrOrgDefinition.OrgId' USING pusrid;
END $$;

-- [USR_UT_ValidateUosAssignedByOrg] @pOrgId: a row while the organization has active operational units
CREATE OR REPLACE FUNCTION usr_ut_validateuosassignedbyorg(porgid varchar DEFAULT NULL)
RETURNS TABLE("UoId" varchar) LANGUAGE sql AS $$
  SELECT UoId FROM UsrOrgUos WHERE OrgId = porgid AND Activo;
$$;
