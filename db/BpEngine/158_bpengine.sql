-- Database BpEngine: what the BP engine (051 Attributes) reads there; the engine's tables are those of
-- database Jalrevik (schema jalrevik, db/Jalrevik/054_bpservice.sql).

-- [BPE_AT_AttributeGetValue] PngInsId, AtrId: the attribute's value in the process instance.
CREATE OR REPLACE FUNCTION bpe_at_attributegetvalue(ppnginsid integer, patrid varchar)
RETURNS TABLE (atrvalue varchar) LANGUAGE sql STABLE AS $$
  SELECT a.atrvalue FROM jalrevik.bprinstattributes a WHERE a.pnginsid = ppnginsid AND a.atrid = patrid
$$;
