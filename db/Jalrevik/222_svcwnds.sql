-- The service-window catalogue (099 SrvWndInterface over UsrSvcWndDefinition of 129_gd.sql: ServicesWindows, EditSvcWnd and
-- its web-site and extended-properties tabs). SvcWndDefinition is the UTF-16 bytes of the window's XML definition.

-- [USER_SW_GetAllCount]
CREATE OR REPLACE FUNCTION user_sw_getallcount()
RETURNS TABLE("Total" integer) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT count(*)::integer FROM UsrSvcWndDefinition;
END $$;

-- [USER_SW_GetAll]
CREATE OR REPLACE FUNCTION user_sw_getall()
RETURNS TABLE("SvcWndId" integer, "SvcWndDescription" varchar, "SvcWndType" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT d.SvcWndId, d.SvcWndDescription, d.SvcWndType FROM UsrSvcWndDefinition d ORDER BY d.SvcWndId;
END $$;

-- [USER_SW_GetAllByWhere] @pWhere: T-SQL WHERE text over [SvcWndId] LIKE '%..%' and [SvcWndDescription] (the id as text).
CREATE OR REPLACE FUNCTION user_sw_getallbywhere(pwhere varchar DEFAULT NULL)
RETURNS TABLE("SvcWndId" integer, "SvcWndDescription" varchar, "SvcWndType" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE 'SELECT SvcWndId::integer, SvcWndDescription, SvcWndType FROM (SELECT d.SvcWndId::varchar AS SvcWndId, '
    || 'd.SvcWndDescription, d.SvcWndType FROM UsrSvcWndDefinition d) w'
    || CASE WHEN COALESCE(pwhere, '') <> '' THEN ' WHERE ' || public.tsql(pwhere) ELSE '' END
    || ' ORDER BY SvcWndId::integer';
END $$;

-- [USR_SW_GetOneEX] @pSvcWndId: the window with its definition (read into 039's NewDataSet/Table).
CREATE OR REPLACE FUNCTION usr_sw_getoneex(psvcwndid integer DEFAULT NULL)
RETURNS TABLE("SvcWndId" integer, "SvcWndType" varchar, "SvcWndDescription" varchar, "SvcWndDefinition" bytea) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT d.SvcWndId, d.SvcWndType, d.SvcWndDescription, d.SvcWndDefinition FROM UsrSvcWndDefinition d
    WHERE d.SvcWndId = psvcwndid;
END $$;

-- [USER_SW_Modify] @pSvcWndId, @pSvcWndDescription, @pSvcWndType, @pSvcWndDefinition
CREATE OR REPLACE FUNCTION user_sw_modify(psvcwndid integer DEFAULT NULL, psvcwnddescription varchar DEFAULT NULL,
  psvcwndtype varchar DEFAULT NULL, psvcwnddefinition bytea DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE UsrSvcWndDefinition SET SvcWndDescription = COALESCE(psvcwnddescription, ''), SvcWndType = COALESCE(psvcwndtype, ''),
    SvcWndDefinition = psvcwnddefinition WHERE SvcWndId = psvcwndid;
END $$;

-- The service windows a profile holds in each of its Org/UO pairs (095 ProfSvcWnds over UsrSvcWnds of 129_gd.sql).
-- [USR_SW_SvcsAssignedGetAllByProf] @pProfId: window, organization, unit (by position) of the active ones.
CREATE OR REPLACE FUNCTION usr_sw_svcsassignedgetallbyprof(pprofid varchar DEFAULT NULL)
RETURNS TABLE("SvcWndId" integer, "OrgId" varchar, "UoId" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT s.SvcWndId, s.OrgId, s.UoId FROM UsrSvcWnds s WHERE s.ProfId = pprofid AND s.Activo
    ORDER BY s.SvcWndId, s.OrgId, s.UoId;
END $$;

-- [USR_SW_SvcsGetAllByProf] @pProfId: the rows, active or not (095 SvcsAddToProfile saves them back).
CREATE OR REPLACE FUNCTION usr_sw_svcsgetallbyprof(pprofid varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "UoId" varchar, "ProfId" varchar, "SvcWndId" integer, "SvcWndOrder" integer,
              "SvcWndDefinition" bytea, "Activo" boolean) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT s.OrgId, s.UoId, s.ProfId, s.SvcWndId, s.SvcWndOrder, s.SvcWndDefinition, s.Activo FROM UsrSvcWnds s
    WHERE s.ProfId = pprofid ORDER BY s.OrgId, s.UoId, s.SvcWndId;
END $$;

-- [USR_SW_SvcsAddByProf] / [USR_SW_SvcsUpdateByProf] (UpdateDataSet of table UsrSvcWnds); [USR_SW_SvcsDeleteByProf] gets no
-- parameters (rows are deactivated through the update).
CREATE OR REPLACE FUNCTION usr_sw_svcsaddbyprof(porgid varchar DEFAULT NULL, puoid varchar DEFAULT NULL, pprofid varchar DEFAULT NULL,
  psvcwndid integer DEFAULT NULL, psvcwndorder integer DEFAULT 0, psvcwnddefinition bytea DEFAULT NULL, pactivo boolean DEFAULT true)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO UsrSvcWnds (OrgId, UoId, ProfId, SvcWndId, SvcWndOrder, SvcWndDefinition, Activo)
    VALUES (porgid, puoid, pprofid, psvcwndid, psvcwndorder, psvcwnddefinition, COALESCE(pactivo, true))
    ON CONFLICT (OrgId, UoId, ProfId, SvcWndId) DO UPDATE SET Activo = EXCLUDED.Activo;
END $$;
CREATE OR REPLACE FUNCTION usr_sw_svcsupdatebyprof(porgid varchar DEFAULT NULL, puoid varchar DEFAULT NULL, pprofid varchar DEFAULT NULL,
  psvcwndid integer DEFAULT NULL, pactivo boolean DEFAULT true)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE UsrSvcWnds SET Activo = COALESCE(pactivo, true)
    WHERE OrgId = porgid AND UoId = puoid AND ProfId = pprofid AND SvcWndId = psvcwndid;
END $$;
CREATE OR REPLACE FUNCTION usr_sw_svcsdeletebyprof()
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
END $$;
