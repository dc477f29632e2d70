-- The document registry (123 DocumentDAC on Analize): every upload and delete of a process document, with
-- the package it was done from.
CREATE TABLE IF NOT EXISTS GdDocuments (
  DocumentId   serial        PRIMARY KEY,
  TrxId        integer,
  PngId        integer,
  VersionId    integer,
  ActId        integer,
  PngInsId     integer,
  InsId        integer,
  UsrId        varchar(50),
  PrfId        varchar(50),
  DocumentGuid varchar(100)  NOT NULL,
  DocumentUrl  varchar(1000),
  DocumentName varchar(255),
  Action       varchar(50)   NOT NULL,
  ActionDate   timestamp(3)  NOT NULL DEFAULT now()
);

-- [PCS_GD_DocumentsAdd] @pTrxId, @pPngId, @pVersionId, @pActId, @pPngInsId, @pInsId, @pUsrId, @pPrfId,
-- @pDocumentGuid, @pDocumentUrl, @pDocumentName, @pAction (Upload, Delete)
CREATE OR REPLACE FUNCTION pcs_gd_documentsadd(ptrxid integer DEFAULT NULL, ppngid integer DEFAULT NULL,
  pversionid integer DEFAULT NULL, pactid integer DEFAULT NULL, ppnginsid integer DEFAULT NULL, pinsid integer DEFAULT NULL,
  pusrid varchar DEFAULT NULL, pprfid varchar DEFAULT NULL, pdocumentguid varchar DEFAULT NULL,
  pdocumenturl varchar DEFAULT NULL, pdocumentname varchar DEFAULT NULL, paction varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO GdDocuments (TrxId, PngId, VersionId, ActId, PngInsId, InsId, UsrId, PrfId, DocumentGuid, DocumentUrl,
      DocumentName, Action)
    VALUES (ptrxid, ppngid, pversionid, pactid, ppnginsid, pinsid, pusrid, pprfid, pdocumentguid, pdocumenturl,
      pdocumentname, paction);
END $$;

-- the documents whose last action is an upload
CREATE OR REPLACE VIEW GdDocumentsLive AS
  SELECT d.* FROM GdDocuments d
  WHERE d.Action = 'Upload' AND NOT EXISTS (SELECT 1 FROM GdDocuments n WHERE n.DocumentGuid = d.DocumentGuid
    AND n.DocumentId > d.DocumentId);

-- [PCS_GD_DocumentsGetOne] @pDocumentGuid, @pVersionId
CREATE OR REPLACE FUNCTION pcs_gd_documentsgetone(pdocumentguid varchar DEFAULT NULL, pversionid integer DEFAULT NULL)
RETURNS TABLE("DocumentGuid" varchar, "DocumentUrl" varchar, "DocumentName" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT d.DocumentGuid, d.DocumentUrl, d.DocumentName FROM GdDocumentsLive d
    WHERE d.DocumentGuid = pdocumentguid AND d.VersionId = pversionid;
END $$;

-- [PCS_GD_DocumentsGetByPngInsId] @pPngInsId, @pVersionId
CREATE OR REPLACE FUNCTION pcs_gd_documentsgetbypnginsid(ppnginsid integer DEFAULT NULL, pversionid integer DEFAULT NULL)
RETURNS TABLE("DocumentGuid" varchar, "DocumentUrl" varchar, "DocumentName" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT d.DocumentGuid, d.DocumentUrl, d.DocumentName FROM GdDocumentsLive d
    WHERE d.PngInsId = ppnginsid AND d.VersionId = pversionid ORDER BY d.DocumentId;
END $$;

-- [PCS_GD_DocumentsGetByPngIdVersionId] @pPngId, @pVersionId
CREATE OR REPLACE FUNCTION pcs_gd_documentsgetbypngidversionid(ppngid integer DEFAULT NULL, pversionid integer DEFAULT NULL)
RETURNS TABLE("DocumentGuid" varchar, "DocumentUrl" varchar, "DocumentName" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT d.DocumentGuid, d.DocumentUrl, d.DocumentName FROM GdDocumentsLive d
    WHERE d.PngId = ppngid AND d.VersionId = pversionid ORDER BY d.DocumentId;
END $$;
