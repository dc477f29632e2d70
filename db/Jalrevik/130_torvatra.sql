-- The core services' TorvaTra jobs (130 TorvaTraService over 012/123, 120 through 009) on the BP engine's
-- tables (054): packages cancelled or ended, instance states.

-- [BPC_PO_PackageDelOne] @pTrxId / [BPC_PO_PackageDelOneByGuid] @pGuid: the package (120 PackageDAC)
CREATE OR REPLACE FUNCTION bpc_po_packagedelone(ptrxid integer DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  DELETE FROM bprpackagerepository x WHERE x.trxid = ptrxid;
END $$;
CREATE OR REPLACE FUNCTION bpc_po_packagedelonebyguid(pguid uuid DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  DELETE FROM bprpackagerepository x WHERE x.guid = pguid;
END $$;

-- [BPC_PO_InstanceStateLogGetOne] @pInsId: the instance's state, state log (UTF-16 XML) and position (012)
CREATE OR REPLACE FUNCTION bpc_po_instancestateloggetone(pinsid integer DEFAULT NULL)
RETURNS TABLE("InsId" integer, "InsState" integer, "InsStateLog" bytea, "PngInsId" integer, "PngId" integer,
              "ProId" integer, "VersionId" integer, "InsIdParent" integer) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT x.insid, x.insstate, x.insstatelog, x.pnginsid, x.pngid, x.proid, x.versionid, x.insidparent
    FROM bprinstances x WHERE x.insid = pinsid;
END $$;

-- [BPC_PO_InstancePositionGetOne] @pInsId, @pISPAState: the instance's activities in that state
CREATE OR REPLACE FUNCTION bpc_po_instancepositiongetone(pinsid integer DEFAULT NULL, pispastate integer DEFAULT NULL)
RETURNS TABLE("PngId" integer, "ProId" integer, "ActId" integer, "VersionId" integer) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT x.pngid, x.proid, x.actid, x.versionid FROM bprinstsubproactivity x
    WHERE x.insid = pinsid AND x.ispastate = pispastate ORDER BY x.ispadate;
END $$;

-- [BPC_PO_InstanceISPAStateChange] @pInsId, @pISPAState: every activity of the instance to that state
CREATE OR REPLACE FUNCTION bpc_po_instanceispastatechange(pinsid integer DEFAULT NULL, pispastate integer DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE bprinstsubproactivity x SET ispastate = pispastate WHERE x.insid = pinsid;
END $$;

-- [BPC_PO_InstanceISPAStateChangeByPosition] @pInsId, @pPngId, @pVersionId, @pProId, @pActId, @pISPAState
CREATE OR REPLACE FUNCTION bpc_po_instanceispastatechangebyposition(pinsid integer DEFAULT NULL, ppngid integer DEFAULT NULL,
  pversionid integer DEFAULT NULL, pproid integer DEFAULT NULL, pactid integer DEFAULT NULL, pispastate integer DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE bprinstsubproactivity x SET ispastate = pispastate
    WHERE x.insid = pinsid AND x.pngid = ppngid AND x.versionid = pversionid AND x.proid = pproid AND x.actid = pactid;
END $$;

-- [BPC_PO_InstanceStateChange] @pInsId, @pInsState, @pInsStateLog: the instance's state and its log
CREATE OR REPLACE FUNCTION bpc_po_instancestatechange(pinsid integer DEFAULT NULL, pinsstate integer DEFAULT NULL,
  pinsstatelog bytea DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE bprinstances x SET insstate = pinsstate, insstatelog = pinsstatelog WHERE x.insid = pinsid;
END $$;

-- The documents of an instance as the document service stores them (123 DocumentDAC)
CREATE TABLE IF NOT EXISTS BprInstDocuments (
  DocumentGuid varchar(100) PRIMARY KEY,
  TrxId        integer,
  PngInsId     integer,
  DocumentUrl  varchar(1000)
);

-- [PCS_GD_BprInstDocumentsAdd] @pTrxId, @pPngInsId, @pDocumentGuid, @pDocumentUrl
CREATE OR REPLACE FUNCTION pcs_gd_bprinstdocumentsadd(ptrxid integer DEFAULT NULL, ppnginsid integer DEFAULT NULL,
  pdocumentguid varchar DEFAULT NULL, pdocumenturl varchar DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO BprInstDocuments (DocumentGuid, TrxId, PngInsId, DocumentUrl) VALUES (pdocumentguid, ptrxid, ppnginsid, pdocumenturl)
    ON CONFLICT (DocumentGuid) DO UPDATE SET TrxId = EXCLUDED.TrxId, PngInsId = EXCLUDED.PngInsId, DocumentUrl = EXCLUDED.DocumentUrl;
END $$;

-- [PCS_GD_BprInstDocumentsDel] @pDocumentGuid
CREATE OR REPLACE FUNCTION pcs_gd_bprinstdocumentsdel(pdocumentguid varchar DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  DELETE FROM BprInstDocuments x WHERE x.DocumentGuid = pdocumentguid;
END $$;

-- [BPC_PO_InstanceSeriesGetByPngInsIdByVersionId] @pSQLFrom, @pPngId, @pVersionId: the instances of the
-- process version whose attributes the SQL text (012: rows of BprInstAttributes) selects; all without it.
CREATE OR REPLACE FUNCTION bpc_po_instanceseriesgetbypnginsidbyversionid(psqlfrom text DEFAULT NULL,
  ppngid integer DEFAULT NULL, pversionid integer DEFAULT NULL)
RETURNS TABLE("InsId" integer, "PngInsId" integer) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE 'SELECT i.insid, i.pnginsid FROM bprinstances i WHERE i.pngid = $1 AND i.versionid = $2'
    || CASE WHEN COALESCE(psqlfrom, '') = '' THEN '' ELSE ' AND i.pnginsid IN (SELECT f.pnginsid FROM ('
       || public.tsql(psqlfrom) || ') f)' END || ' ORDER BY i.insid' USING ppngid, pversionid;
END $$;
