-- Database Jalrevik (DigitalGate): what the business-rule robot scripts 051 writes call through ADODB.

-- [BPE_AT_AttributeSetValue] @pPngInsId, @pAtrId, @pAtrValue, @pUsrId: the instance's data-river attribute takes the
-- value (added, under the instance's process, when the instance has none yet)
CREATE OR REPLACE FUNCTION bpe_at_attributesetvalue(ppnginsid integer, patrid varchar, patrvalue varchar, pusrid varchar) RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
  UPDATE bprinstattributes a SET atrvalue = patrvalue, usrid = pusrid WHERE a.pnginsid = ppnginsid AND a.atrid = patrid;
  IF NOT FOUND THEN
    INSERT INTO bprinstattributes (pnginsid, atrid, atrvalue, usrid, pngid)
      SELECT ppnginsid, patrid, patrvalue, pusrid, i.pngid FROM bprinstances i WHERE i.pnginsid = ppnginsid LIMIT 1;
  END IF;
END $$;
