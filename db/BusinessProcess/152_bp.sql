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

-- The inbox page (009 InboxBL.GetInbox through 120, positional, on the connection string of service
-- BusinessProcess).

-- [BPI_EN_BusinessProcessAttributesGet] @PngId, @VersionId: the process's data-river attributes.
CREATE OR REPLACE FUNCTION bpi_en_businessprocessattributesget(ppngid integer DEFAULT NULL, pversionid integer DEFAULT NULL)
RETURNS TABLE("PngAttributes" bytea) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT x.pngattributes FROM jalrevik.bprbusinessprocess x WHERE x.pngid = ppngid AND x.versionid = pversionid;
END $$;

-- [BPE_AT_DataRiverGetAllByInsId] @pInsId: the data river (attributes) of the instance's process instance.
CREATE OR REPLACE FUNCTION bpe_at_datarivergetallbyinsid(pinsid integer DEFAULT NULL)
RETURNS TABLE("PngInsId" integer, "AtrId" varchar, "AtrValue" varchar, "AtrExtendedValue" bytea, "UsrId" varchar, "PngId" integer)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT a.pnginsid, a.atrid, a.atrvalue, a.atrextendedvalue, a.usrid, a.pngid
    FROM jalrevik.bprinstattributes a JOIN jalrevik.bprinstances i ON i.pnginsid = a.pnginsid
    WHERE i.insid = pinsid ORDER BY a.atrid;
END $$;

-- [USR_DG_GetOneUsr] @pUsrId: the user (the user manager's, db/Jalrevik/105).
CREATE OR REPLACE FUNCTION usr_dg_getoneusr(pusrid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrGender" varchar, "UsrEMail" varchar)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT u.usrid, u.usrfirstname, u.usrlastname, u.usrgender, u.usremail FROM jalrevik.usrdefinition u WHERE u.usrid = pusrid;
END $$;

-- [BPI_EN_InboxGet] @OrgId, @UoId, @PrfId, @UsrId, @PngId, @VersionId, @SubProId, @ActId, @SqlFilter, @ISPAState,
-- @InsId, @InsTop, @InsWhere, @InsOrder, @InsDirection, @StartRowIndex, @UseHistorical, @LastPage, @ISPADate: a page
-- (InsTop rows from StartRowIndex) of the activity's instances in the state (live when 0), of the
-- subprocess when given (those that have left it when UseHistorical), the one instance when InsId is given, of the process instances the filter query
-- (009's T-SQL text over BprInstAttributes, run on Jalrevik's tables) selects, due by the date when given; by
-- instance id, descending when InsDirection is 0.
CREATE OR REPLACE FUNCTION bpi_en_inboxget(porgid varchar DEFAULT NULL, puoid varchar DEFAULT NULL, pprfid varchar DEFAULT NULL,
  pusrid varchar DEFAULT NULL, ppngid integer DEFAULT NULL, pversionid integer DEFAULT NULL, psubproid integer DEFAULT NULL,
  pactid integer DEFAULT NULL, psqlfilter text DEFAULT NULL, pispastate integer DEFAULT NULL, pinsid integer DEFAULT NULL,
  pinstop integer DEFAULT NULL, pinswhere integer DEFAULT NULL, pinsorder integer DEFAULT NULL, pinsdirection integer DEFAULT NULL,
  pstartrowindex integer DEFAULT NULL, pusehistorical boolean DEFAULT NULL, plastpage boolean DEFAULT NULL, pispadate timestamp DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "UoId" varchar, "PrfId" varchar, "PngId" integer, "VersionId" integer, "InsId" integer, "ProId" integer,
  "ActId" integer, "ISPADue" integer, "ISPADate" timestamp, "ISPAState" integer, "ISPALock" integer, "ISPAUsrIdLock" varchar,
  "PngInsIdMonoInst" integer, "UsrId" varchar, "DueLog" bytea, "LockLog" bytea)
LANGUAGE plpgsql SET search_path = jalrevik, public AS $$
BEGIN
  RETURN QUERY EXECUTE 'SELECT $1::varchar, $2::varchar, $3::varchar, x.pngid, x.versionid, x.insid, x.proid, x.actid, x.ispadue, x.ispadate,
        x.ispastate, x.ispalock, x.ispausridlock, i.pnginsidmonoinst, x.usrid, x.duelog, x.locklog
      FROM jalrevik.bprinstsubproactivity x JOIN jalrevik.bprinstances i ON i.insid = x.insid
      WHERE x.pngid = $4 AND x.versionid = $5 AND (coalesce($6, 0) = 0 OR x.proid = $6) AND (coalesce($7, 0) = 0 OR x.actid = $7)
        AND CASE WHEN $13 THEN x.ispastate <> 1 ELSE x.ispastate = CASE WHEN coalesce($8, 0) = 0 THEN 1 ELSE $8 END END
        AND (coalesce($9, 0) = 0 OR x.insid = $9)
        AND ($10 IS NULL OR x.ispadate <= $10)'
      || CASE WHEN psqlfilter IS NULL OR psqlfilter = '' THEN '' ELSE ' AND i.pnginsid IN (SELECT f.pnginsid FROM (' || public.tsql(psqlfilter) || ') f)' END
      || CASE WHEN coalesce(pinsdirection, 1) = 0 THEN ' ORDER BY x.insid DESC' ELSE ' ORDER BY x.insid' END
      || ' OFFSET coalesce($11, 0) LIMIT CASE WHEN coalesce($12, 0) > 0 THEN $12 END'
    USING porgid, puoid, pprfid, ppngid, pversionid, psubproid, pactid, pispastate, pinsid, pispadate, pstartrowindex, pinstop,
      coalesce(pusehistorical, false);
END $$;
