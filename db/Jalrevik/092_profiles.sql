-- The user manager's profile pages (106 Profiles, AddProf, the definition tab) through 092 ProfInterface,
-- 094 ProfRights (the rights a new profile's definition names) and 102 (the Org/UO pairs AddProf offers).
-- Tables in 090_usrmanager.sql. *ByWhere* take the T-SQL WHERE text 092/102 build (public.tsql).

-- [USR_PF_Add] @pProfId, @pProfDescription, @pProfDefinition (UTF-16 XML), @pProfParent, @pProfIsPosition, @pActivo
CREATE OR REPLACE FUNCTION usr_pf_add(pprofid varchar DEFAULT NULL, pprofdescription varchar DEFAULT NULL,
  pprofdefinition bytea DEFAULT NULL, pprofparent varchar DEFAULT NULL, pprofisposition integer DEFAULT 0,
  pactivo boolean DEFAULT true)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition, ProfParent, ProfIsPosition, Activo)
    VALUES (pprofid, pprofdescription, pprofdefinition, COALESCE(pprofparent, ''), COALESCE(pprofisposition, 0), pactivo);
END $$;

-- [USR_PF_Update] the same values: the profile's row (Add reactivates a deactivated id with it).
CREATE OR REPLACE FUNCTION usr_pf_update(pprofid varchar DEFAULT NULL, pprofdescription varchar DEFAULT NULL,
  pprofdefinition bytea DEFAULT NULL, pprofparent varchar DEFAULT NULL, pprofisposition integer DEFAULT 0,
  pactivo boolean DEFAULT true)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE UsrProfDefinition SET ProfDescription = pprofdescription, ProfDefinition = pprofdefinition,
    ProfParent = COALESCE(pprofparent, ''), ProfIsPosition = COALESCE(pprofisposition, 0), Activo = pactivo
    WHERE ProfId = pprofid;
END $$;

-- [USR_PF_UpdateDefinition] @pProfId, @pProfDefinition
CREATE OR REPLACE FUNCTION usr_pf_updatedefinition(pprofid varchar DEFAULT NULL, pprofdefinition bytea DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE UsrProfDefinition SET ProfDefinition = pprofdefinition WHERE ProfId = pprofid;
END $$;

-- [USR_PF_Delete] @pProfId, @pActivo: a profile is deleted by deactivating it (Add reactivates it).
CREATE OR REPLACE FUNCTION usr_pf_delete(pprofid varchar DEFAULT NULL, pactivo boolean DEFAULT false)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE UsrProfDefinition SET Activo = pactivo WHERE ProfId = pprofid;
END $$;

-- [USR_PF_GetState] @pProfId: Activo of the profile (no row: unknown id).
CREATE OR REPLACE FUNCTION usr_pf_getstate(pprofid varchar DEFAULT NULL)
RETURNS TABLE("Activo" boolean) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT p.Activo FROM UsrProfDefinition p WHERE p.ProfId = pprofid;
END $$;

-- The active profiles a user reaches: those of the organizations the user holds a profile in.
CREATE OR REPLACE FUNCTION usr_pf_profsofuser(pusrid varchar)
RETURNS TABLE(profid varchar) LANGUAGE sql STABLE AS $$
  SELECT DISTINCT op.ProfId FROM UsrOrgUoProf op
    WHERE op.OrgId IN (SELECT pu.OrgId FROM UsrOrgUoProfUsers pu WHERE pu.UsrId = pusrid AND pu.Activo)
$$;

-- [USR_PF_GetAll] the active profiles.
CREATE OR REPLACE FUNCTION usr_pf_getall()
RETURNS TABLE("ProfId" varchar, "ProfDescription" varchar, "ProfDefinition" bytea, "ProfParent" varchar,
              "ProfIsPosition" integer) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT p.ProfId, p.ProfDescription, p.ProfDefinition, p.ProfParent, p.ProfIsPosition
    FROM UsrProfDefinition p WHERE p.Activo ORDER BY p.ProfId;
END $$;

-- [USR_PF_GetAllRes] the active profiles, id and description (the Profiles grid).
CREATE OR REPLACE FUNCTION usr_pf_getallres()
RETURNS TABLE("ProfId" varchar, "ProfDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT p.ProfId, p.ProfDescription FROM UsrProfDefinition p WHERE p.Activo ORDER BY p.ProfId;
END $$;

-- [USR_PF_GetAllByUser] @pUsrId
CREATE OR REPLACE FUNCTION usr_pf_getallbyuser(pusrid varchar DEFAULT NULL)
RETURNS TABLE("ProfId" varchar, "ProfDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT p.ProfId, p.ProfDescription FROM UsrProfDefinition p
    WHERE p.Activo AND p.ProfId IN (SELECT u.profid FROM usr_pf_profsofuser(pusrid) u) ORDER BY p.ProfId;
END $$;

-- [USR_PF_GetAllCount]
CREATE OR REPLACE FUNCTION usr_pf_getallcount()
RETURNS TABLE("Total" integer) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT count(*)::integer FROM UsrProfDefinition p WHERE p.Activo;
END $$;

-- [USR_PF_GetAllCountByUser] @pUsrId
CREATE OR REPLACE FUNCTION usr_pf_getallcountbyuser(pusrid varchar DEFAULT NULL)
RETURNS TABLE("Total" integer) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT count(*)::integer FROM usr_pf_getallbyuser(pusrid);
END $$;

-- [USR_PF_GetAllByWhere] @pWhere: [ProfId] / [ProfDescription] LIKE ... (empty: all active).
CREATE OR REPLACE FUNCTION usr_pf_getallbywhere(pwhere varchar DEFAULT NULL)
RETURNS TABLE("ProfId" varchar, "ProfDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE 'SELECT ProfId, ProfDescription FROM UsrProfDefinition WHERE Activo'
    || CASE WHEN COALESCE(pwhere, '') <> '' THEN ' AND (' || public.tsql(pwhere) || ')' ELSE '' END
    || ' ORDER BY ProfId';
END $$;

-- [USR_PF_GetAllByWhereByUser] @pWhere ([UsrProfDefinition].[ProfId] ...), @pUsrId
CREATE OR REPLACE FUNCTION usr_pf_getallbywherebyuser(pwhere varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS TABLE("ProfId" varchar, "ProfDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE 'SELECT ProfId, ProfDescription FROM UsrProfDefinition WHERE Activo'
    || ' AND ProfId IN (SELECT u.profid FROM usr_pf_profsofuser($1) u)'
    || CASE WHEN COALESCE(pwhere, '') <> '' THEN ' AND (' || public.tsql(pwhere) || ')' ELSE '' END
    || ' ORDER BY ProfId' USING pusrid;
END $$;

-- [USR_PF_GetAllCountByWhere] @pWhere
CREATE OR REPLACE FUNCTION usr_pf_getallcountbywhere(pwhere varchar DEFAULT NULL)
RETURNS TABLE("Total" integer) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT count(*)::integer FROM usr_pf_getallbywhere(pwhere);
END $$;

-- [USR_PF_GetAllCountByWhereByUser] @pWhere, @pUsrId
CREATE OR REPLACE FUNCTION usr_pf_getallcountbywherebyuser(pwhere varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS TABLE("Total" integer) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT count(*)::integer FROM usr_pf_getallbywherebyuser(pwhere, pusrid);
END $$;

-- [USR_PF_GetAllEx] the active positions and their parents (092 GetAllPosition: the org chart).
CREATE OR REPLACE FUNCTION usr_pf_getallex()
RETURNS TABLE("ProfId" varchar, "ProfDescription" varchar, "ProfParent" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT p.ProfId, p.ProfDescription, p.ProfParent FROM UsrProfDefinition p
    WHERE p.Activo AND p.ProfIsPosition = 1 ORDER BY p.ProfId;
END $$;

-- [USR_UT_ValidateProfileAssigned] @pProfId: a row when users hold the profile.
CREATE OR REPLACE FUNCTION usr_ut_validateprofileassigned(pprofid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT pu.UsrId FROM UsrOrgUoProfUsers pu WHERE pu.ProfId = pprofid AND pu.Activo LIMIT 1;
END $$;

-- [USR_PF_UserGetAllByProfDefault] @pProfId: the users whose default is this profile.
CREATE OR REPLACE FUNCTION usr_pf_usergetallbyprofdefault(pprofid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "OrgId" varchar, "UoId" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT pu.UsrId, pu.OrgId, pu.UoId FROM UsrOrgUoProfUsers pu
    WHERE pu.ProfId = pprofid AND pu.OrgDefault = 1 AND pu.Activo;
END $$;

-- [USR_PF_OrgsUosGetAllByProf] @pProfId: the Org/UO rows of the profile (092 Add appends and saves them).
CREATE OR REPLACE FUNCTION usr_pf_orgsuosgetallbyprof(pprofid varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "UoId" varchar, "ProfId" varchar, "OrgDefault" integer, "Activo" boolean)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT op.OrgId, op.UoId, op.ProfId, op.OrgDefault, op.Activo FROM UsrOrgUoProf op
    WHERE op.ProfId = pprofid;
END $$;

-- [USR_PF_OrgsUosAddByProf] / [USR_PF_OrgsUosUpdateByProf] @pOrgId, @pUoId, @pProfId, @pOrgDefault, @pActivo
CREATE OR REPLACE FUNCTION usr_pf_orgsuosaddbyprof(porgid varchar DEFAULT NULL, puoid varchar DEFAULT NULL,
  pprofid varchar DEFAULT NULL, porgdefault integer DEFAULT 0, pactivo boolean DEFAULT true)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO UsrOrgUoProf (OrgId, UoId, ProfId, OrgDefault, Activo) VALUES (porgid, puoid, pprofid, porgdefault, pactivo)
    ON CONFLICT (OrgId, UoId, ProfId) DO UPDATE SET OrgDefault = EXCLUDED.OrgDefault, Activo = EXCLUDED.Activo;
END $$;
CREATE OR REPLACE FUNCTION usr_pf_orgsuosupdatebyprof(porgid varchar DEFAULT NULL, puoid varchar DEFAULT NULL,
  pprofid varchar DEFAULT NULL, porgdefault integer DEFAULT 0, pactivo boolean DEFAULT true)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE UsrOrgUoProf SET OrgDefault = porgdefault, Activo = pactivo
    WHERE OrgId = porgid AND UoId = puoid AND ProfId = pprofid;
END $$;
-- [USR_PF_OrgsUosDeleteByProf]: called with no parameters (rows are deactivated through the update).
CREATE OR REPLACE FUNCTION usr_pf_orgsuosdeletebyprof()
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
END $$;

-- [USR_PF_RgtGroupsDel] @pProfId, @pGrpId: the group's rights of the profile, before 094 writes them again.
CREATE OR REPLACE FUNCTION usr_pf_rgtgroupsdel(pprofid varchar DEFAULT NULL, pgrpid varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  DELETE FROM UsrPrfRgtItems WHERE PrfId = pprofid AND GrpId = pgrpid;
  DELETE FROM UsrPrfRgtGroups WHERE PrfId = pprofid AND GrpId = pgrpid;
END $$;

-- [USR_PF_RgtGroupsAdd] @pPrfId, @pGrpId, @pGrpDescription, @pGrpUsrId
CREATE OR REPLACE FUNCTION usr_pf_rgtgroupsadd(pprfid varchar DEFAULT NULL, pgrpid varchar DEFAULT NULL,
  pgrpdescription varchar DEFAULT NULL, pgrpusrid varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO UsrPrfRgtGroups (PrfId, GrpId, GrpDescription) VALUES (pprfid, pgrpid, COALESCE(pgrpdescription, ''))
    ON CONFLICT (PrfId, GrpId) DO UPDATE SET GrpDescription = EXCLUDED.GrpDescription;
END $$;

-- [USR_PF_RgtItemsAdd] @pPrfId, @pGrpId, @pItemId, @pItemDescription, @pItemDefValue, @pItemType, @pItemUsrId
CREATE OR REPLACE FUNCTION usr_pf_rgtitemsadd(pprfid varchar DEFAULT NULL, pgrpid varchar DEFAULT NULL,
  pitemid varchar DEFAULT NULL, pitemdescription varchar DEFAULT NULL, pitemdefvalue varchar DEFAULT NULL,
  pitemtype varchar DEFAULT NULL, pitemusrid varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO UsrPrfRgtItems (PrfId, GrpId, ItemId, ItemDescription, ItemDefValue, ItemType, ItemUsrId)
    VALUES (pprfid, pgrpid, pitemid, COALESCE(pitemdescription, ''), pitemdefvalue, pitemtype, pitemusrid)
    ON CONFLICT (PrfId, GrpId, ItemId) DO UPDATE SET ItemDescription = EXCLUDED.ItemDescription,
      ItemDefValue = EXCLUDED.ItemDefValue, ItemType = EXCLUDED.ItemType, ItemUsrId = EXCLUDED.ItemUsrId;
END $$;
