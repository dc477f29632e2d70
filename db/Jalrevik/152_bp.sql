-- The business-process procedures the core services call on this database (120 PackageDAC through
-- HostService, 009 InstancesBL/InboxBL through SSO_SECURITY), over the BP engine's tables of 054.

-- [USP_BprPackageRepository_GetByGuid] @Guid: the package created under the Guid (PackageGetOneSecure).
CREATE OR REPLACE FUNCTION usp_bprpackagerepository_getbyguid(guid uuid DEFAULT NULL) RETURNS SETOF bprpackagerepository LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  RETURN QUERY SELECT * FROM bprpackagerepository x WHERE x.guid = guid;
END $$;

-- [USP_BprPackageRepository_UpdateToken] @TrxId, @Guid, @Token: binds the token to the package given by
-- its TrxId or, without one, its Guid.
DROP FUNCTION IF EXISTS usp_bprpackagerepository_updatetoken;
CREATE OR REPLACE FUNCTION usp_bprpackagerepository_updatetoken(trxid integer DEFAULT NULL, guid uuid DEFAULT NULL,
  token varchar DEFAULT NULL, OUT rows_affected integer) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  UPDATE bprpackagerepository x SET token = token
    WHERE (trxid IS NOT NULL AND x.trxid = trxid) OR (trxid IS NULL AND x.guid = guid);
  GET DIAGNOSTICS rows_affected = ROW_COUNT;
END $$;
