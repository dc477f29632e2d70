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
