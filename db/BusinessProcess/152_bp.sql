-- The procedures 030 (JALREVIK.BPMSuite.Common.DAC) calls on database BusinessProcess, with its "p"-named
-- parameters, while 046 LantaNix creates a package (GetNewTrxId): over the BP engine's and package tables
-- of database Jalrevik (db/Jalrevik/054_bpservice.sql, 152_bp.sql), where the core services read the
-- package back (HostService), and the functions the SOAP port keeps (db/BpRepository/154_soapport.sql;
-- FncDefinition: Unicode (UTF-16) XML naming the function's <Package>).

-- [CNM_EN_FncGetOne] @pFncId: the function.
DROP FUNCTION IF EXISTS cnm_en_fncgetone(integer);
CREATE OR REPLACE FUNCTION cnm_en_fncgetone(pfncid integer DEFAULT NULL) RETURNS SETOF bprepository.bprfunctions LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT * FROM bprepository.bprfunctions x WHERE x.fncid = pfncid;
END $$;

-- [CNN_PK_PackageGetOne] @pPkgId: the package definition.
CREATE OR REPLACE FUNCTION cnn_pk_packagegetone(ppkgid integer DEFAULT NULL) RETURNS SETOF jalrevik.bprpackages LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT * FROM jalrevik.bprpackages x WHERE x.pkgid = ppkgid;
END $$;

-- [COM_PM_GetTrxId] @pUsrId, @pTrxId OUTPUT (bigint, as 030 reads it): a new transaction id from the
-- engine's seed.
DROP FUNCTION IF EXISTS com_pm_gettrxid;
CREATE OR REPLACE FUNCTION com_pm_gettrxid(pusrid varchar DEFAULT NULL, INOUT ptrxid bigint DEFAULT NULL) LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO jalrevik.bprtrxidseed AS x (trxdate, usrid) VALUES (now(), pusrid) RETURNING x.trxid INTO ptrxid;
END $$;

-- [BPE_BP_BusinessProcessGetAttributes] @pPngId, @pVersionId: the process's data-river attributes.
CREATE OR REPLACE FUNCTION bpe_bp_businessprocessgetattributes(ppngid integer DEFAULT NULL, pversionid integer DEFAULT NULL)
RETURNS TABLE("PngAttributes" bytea) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT x.pngattributes FROM jalrevik.bprbusinessprocess x WHERE x.pngid = ppngid AND x.versionid = pversionid;
END $$;

-- [BPI_EN_BusinessProcessDescriptionGet] @pPngId, @pVersionId: the process's description (its Languages).
CREATE OR REPLACE FUNCTION bpi_en_businessprocessdescriptionget(ppngid integer DEFAULT NULL, pversionid integer DEFAULT NULL)
RETURNS TABLE("PngExtendedDescription" bytea, "PngDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT x.pngextendeddescription, x.pngdescription FROM jalrevik.bprbusinessprocess x
    WHERE x.pngid = ppngid AND x.versionid = pversionid;
END $$;

-- [BPI_EN_ActivityGetOne] @pPngId, @pVersionId, @pActId: the activity's definition.
CREATE OR REPLACE FUNCTION bpi_en_activitygetone(ppngid integer DEFAULT NULL, pversionid integer DEFAULT NULL, pactid integer DEFAULT NULL)
RETURNS SETOF jalrevik.bpractivity LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT * FROM jalrevik.bpractivity x WHERE x.pngid = ppngid AND x.versionid = pversionid AND x.actid = pactid;
END $$;

-- [COM_PM_PkgAdd_Complete] @pTrxId, @pInstDefinition, @pUsrId, @pGuid: stores the new package.
CREATE OR REPLACE FUNCTION com_pm_pkgadd_complete(ptrxid integer DEFAULT NULL, pinstdefinition bytea DEFAULT NULL,
  pusrid varchar DEFAULT NULL, pguid uuid DEFAULT NULL) RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO jalrevik.bprpackagerepository (trxid, instdefinition, trxdate, guid, usrid) VALUES (ptrxid, pinstdefinition, now(), pguid, pusrid);
END $$;

-- [BPI_EN_BusinessProcessGetOne] @pPngId, @pVersionId: the process version's definition (027 Trace).
CREATE OR REPLACE FUNCTION bpi_en_businessprocessgetone(ppngid integer DEFAULT NULL, pversionid integer DEFAULT NULL)
RETURNS TABLE("PngDefinition" bytea, "PngDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT x.pngdefinition, x.pngdescription FROM jalrevik.bprbusinessprocess x
    WHERE x.pngid = ppngid AND x.versionid = pversionid;
END $$;
