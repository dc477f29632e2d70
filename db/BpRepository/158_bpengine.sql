-- Database BpRepository: what the BP engine (051 Activity) reads there; the engine's tables are those
-- of database Jalrevik (schema jalrevik, db/Jalrevik/054_bpservice.sql).

-- [USP_BprActivity_GetByPngIdActIdVersionId] PngId, ActId, VersionId: the activity's definition, one
-- row a subprocess that holds it.
CREATE OR REPLACE FUNCTION usp_bpractivity_getbypngidactidversionid(ppngid integer, pactid integer, pversionid integer)
RETURNS TABLE (actdefinition bytea) LANGUAGE sql STABLE AS $$
  SELECT a.actdefinition FROM jalrevik.bpractivity a WHERE a.pngid = ppngid AND a.actid = pactid AND a.versionid = pversionid
$$;
