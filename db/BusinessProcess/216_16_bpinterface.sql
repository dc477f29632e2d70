-- The procedures 030 calls for 028 CnnFncInterface and 027 BPInterface on the core services' remaining BP
-- jobs (GetFunction, GetInstanceInfo, GetInstanceViewer), over the repository's and the BP engine's tables.

-- [CNM_EN_FncTypesGetAll]: the connector types.
CREATE OR REPLACE FUNCTION cnm_en_fnctypesgetall() RETURNS TABLE("CnnTypeId" varchar, "CnnTypeDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT x.cnntypeid, x.cnntypedescription FROM bprepository.bprcnntypes x ORDER BY x.cnntypeid;
END $$;
