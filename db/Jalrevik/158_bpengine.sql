-- The BP engine's (051 States) mono-instance check on its own tables (054_bpservice.sql).

-- [BPE_ST_InstancesGetAllActives] PngId, SubProId, ActId, VersionId: the process instances whose
-- instance of the subprocess has that activity started (state 1).
CREATE OR REPLACE FUNCTION bpe_st_instancesgetallactives(ppngid integer, psubproid integer, pactid integer, pversionid integer)
RETURNS TABLE (pnginsid integer) LANGUAGE sql STABLE AS $$
  SELECT DISTINCT i.pnginsid FROM bprinstsubproactivity a JOIN bprinstances i ON i.insid = a.insid
  WHERE a.pngid = ppngid AND a.proid = psubproid AND a.actid = pactid AND a.versionid = pversionid AND a.ispastate = 1
$$;
