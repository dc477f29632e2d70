-- The user manager's organizations (091), operational units (101, 102, 103) and users (104, 105) pages:
-- the procedures over the tables of 090_usrmanager.sql. Delete keeps the row with Activo false (091
-- AddAdministrativeOrg reads USR_OR_GetState and takes an inactive organization back); lists show active rows.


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

-- Operational units (101).

-- [USR_UO_Add] @pUoId, @pUoDescription, @pUoDefinition, @pActivo
CREATE OR REPLACE FUNCTION usr_uo_add(puoid varchar DEFAULT NULL, puodescription varchar DEFAULT NULL,
  puodefinition bytea DEFAULT NULL, pactivo boolean DEFAULT true)
RETURNS void LANGUAGE sql AS $$
  INSERT INTO UsrUoDefinition (UoId, UoDescription, UoDefinition, Activo) VALUES (puoid, puodescription, puodefinition, pactivo);
$$;

-- [USR_UO_Update] @pUoId, @pUoDescription, @pUoDefinition, @pActivo
CREATE OR REPLACE FUNCTION usr_uo_update(puoid varchar DEFAULT NULL, puodescription varchar DEFAULT NULL,
  puodefinition bytea DEFAULT NULL, pactivo boolean DEFAULT true)
RETURNS void LANGUAGE sql AS $$
  UPDATE UsrUoDefinition SET UoDescription = puodescription, UoDefinition = puodefinition, Activo = pactivo WHERE UoId = puoid;
$$;

-- [USR_UO_Delete] @pUoId, @pActivo
CREATE OR REPLACE FUNCTION usr_uo_delete(puoid varchar DEFAULT NULL, pactivo boolean DEFAULT false)
RETURNS void LANGUAGE sql AS $$
  UPDATE UsrUoDefinition SET Activo = pactivo WHERE UoId = puoid;
$$;

-- [USR_UO_GetState] @pUoId
CREATE OR REPLACE FUNCTION usr_uo_getstate(puoid varchar DEFAULT NULL)
RETURNS TABLE("Activo" boolean) LANGUAGE sql AS $$
  SELECT Activo FROM UsrUoDefinition WHERE UoId = puoid;
$$;

-- [USR_UO_GetOne] @pUoId: read by 101 UoGetOne as OperationalUnits/OperationalUnit XML
CREATE OR REPLACE FUNCTION usr_uo_getone(puoid varchar DEFAULT NULL)
RETURNS TABLE("UoId" varchar, "UoDescription" varchar, "UoDefinition" bytea) LANGUAGE sql AS $$
  SELECT UoId, UoDescription, UoDefinition FROM UsrUoDefinition WHERE UoId = puoid;
$$;

-- the active units; per user: those of the organizations the user works in
CREATE OR REPLACE FUNCTION usr_uo_getall()
RETURNS TABLE("UoId" varchar, "UoDescription" varchar) LANGUAGE sql AS $$
  SELECT UoId, UoDescription FROM UsrUoDefinition WHERE Activo ORDER BY UoId;
$$;
CREATE OR REPLACE FUNCTION usr_uo_getallcount()
RETURNS TABLE("Count" bigint) LANGUAGE sql AS $$
  SELECT count(*) FROM UsrUoDefinition WHERE Activo;
$$;
CREATE OR REPLACE FUNCTION usr_uo_getallbywherebyuser(pwhere varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS TABLE("UoId" varchar, "UoDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE 'SELECT UsrUoDefinition.UoId, UsrUoDefinition.UoDescription FROM UsrUoDefinition WHERE UsrUoDefinition.Activo'
    || CASE WHEN pusrid IS NULL THEN '' ELSE ' AND EXISTS (SELECT 1 FROM UsrOrgUos ou JOIN UsrOrgUoProfUsers pu ON pu.OrgId = ou.OrgId AND pu.Activo'
       || ' WHERE ou.UoId = UsrUoDefinition.UoId AND ou.Activo AND pu.UsrId = $1)' END
    || CASE WHEN COALESCE(pwhere, '') <> '' THEN ' AND (' || public.tsql(pwhere) || ')' ELSE '' END
    || ' ORDER BY UsrUoDefinition.UoId' USING pusrid;
END $$;
CREATE OR REPLACE FUNCTION usr_uo_getallbywhere(pwhere varchar DEFAULT NULL)
RETURNS TABLE("UoId" varchar, "UoDescription" varchar) LANGUAGE sql AS $$
  SELECT * FROM usr_uo_getallbywherebyuser(pwhere, NULL);
$$;
CREATE OR REPLACE FUNCTION usr_uo_getallbyuser(pusrid varchar DEFAULT NULL)
RETURNS TABLE("UoId" varchar, "UoDescription" varchar) LANGUAGE sql AS $$
  SELECT * FROM usr_uo_getallbywherebyuser(NULL, COALESCE(pusrid, ''));
$$;
CREATE OR REPLACE FUNCTION usr_uo_getallcountbyuser(pusrid varchar DEFAULT NULL)
RETURNS TABLE("Count" bigint) LANGUAGE sql AS $$
  SELECT count(*) FROM usr_uo_getallbyuser(pusrid);
$$;
CREATE OR REPLACE FUNCTION usr_uo_getallcountbywhere(pwhere varchar DEFAULT NULL)
RETURNS TABLE("Count" bigint) LANGUAGE sql AS $$
  SELECT count(*) FROM usr_uo_getallbywhere(pwhere);
$$;
CREATE OR REPLACE FUNCTION usr_uo_getallcountbywherebyuser(pwhere varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS TABLE("Count" bigint) LANGUAGE sql AS $$
  SELECT count(*) FROM usr_uo_getallbywherebyuser(pwhere, COALESCE(pusrid, ''));
$$;

-- [USR_UT_ValidateOrgsAssigned] @pUoId: a row while the unit has active organizations
CREATE OR REPLACE FUNCTION usr_ut_validateorgsassigned(puoid varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar) LANGUAGE sql AS $$
  SELECT OrgId FROM UsrOrgUos WHERE UoId = puoid AND Activo;
$$;

-- The organizations of an operational unit (102), saved through UpdateDataSet "UsrOrgUos"
CREATE OR REPLACE FUNCTION usr_uo_orggetallbyuo(puoid varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "UoId" varchar, "OrgUoDescription" varchar, "Activo" boolean) LANGUAGE sql AS $$
  SELECT OrgId, UoId, OrgUoDescription, Activo FROM UsrOrgUos WHERE UoId = puoid ORDER BY OrgId;
$$;
CREATE OR REPLACE FUNCTION usr_uo_orgaddbyuo(porgid varchar DEFAULT NULL, puoid varchar DEFAULT NULL,
  porguodescription varchar DEFAULT NULL, pactivo boolean DEFAULT true)
RETURNS void LANGUAGE sql AS $$
  INSERT INTO UsrOrgUos (OrgId, UoId, OrgUoDescription, Activo) VALUES (porgid, puoid, COALESCE(porguodescription, ''), pactivo);
$$;
CREATE OR REPLACE FUNCTION usr_uo_orgupdatebyuo(porgid varchar DEFAULT NULL, puoid varchar DEFAULT NULL,
  porguodescription varchar DEFAULT NULL, pactivo boolean DEFAULT true)
RETURNS void LANGUAGE sql AS $$
  UPDATE UsrOrgUos SET OrgUoDescription = COALESCE(porguodescription, ''), Activo = pactivo WHERE OrgId = porgid AND UoId = puoid;
$$;
