-- The business-process procedures the core services call on this database (120 PackageDAC through
-- HostService, 009 InstancesBL/InboxBL through SSO_SECURITY), over the BP engine's tables of 054, and the
-- packages the portal's functions create (PkgDefinition: Properties/GetExtendedValues, Unicode (UTF-16)
-- XML bytes), which 030 reads too (db/BusinessProcess).
-- a profile's menu of a process version (Profile/MenuItems: the inbox nodes with their filters)
CREATE TABLE IF NOT EXISTS BprProfiles (
  OrgId         varchar(50) NOT NULL,
  UoId          varchar(50) NOT NULL,
  PngId         integer     NOT NULL,
  PrfId         varchar(50) NOT NULL,
  VersionId     integer     NOT NULL,
  PrfDefinition bytea,
  PRIMARY KEY (OrgId, UoId, PngId, PrfId, VersionId)
);
CREATE TABLE IF NOT EXISTS BprPackages (
  PkgId          integer      PRIMARY KEY,
  PkgType        varchar(50),
  PkgDescription varchar(250) NOT NULL DEFAULT '',
  PkgDefinition  bytea,
  PkgDate        timestamp    NOT NULL DEFAULT now()
);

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

-- [BPI_EN_InstanceGetOne] @PngId, @VersionId, @SubProId, @ActId, @InsId: the activity instance (its state,
-- lock and lock log; 009 InstancesBL, 012 Instance).
CREATE OR REPLACE FUNCTION bpi_en_instancegetone(pngid integer DEFAULT NULL, versionid integer DEFAULT NULL,
  subproid integer DEFAULT NULL, actid integer DEFAULT NULL, insid integer DEFAULT NULL)
RETURNS TABLE("InsId" integer, "PngId" integer, "ProId" integer, "ActId" integer, "VersionId" integer, "ISPAState" integer,
  "UsrId" varchar, "ISPADate" timestamp, "ISPALock" integer, "ISPAUsrIdLock" varchar, "ISPADue" integer, "LockLog" bytea, "DueLog" bytea)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  RETURN QUERY SELECT x.insid, x.pngid, x.proid, x.actid, x.versionid, x.ispastate, x.usrid, x.ispadate, x.ispalock,
      x.ispausridlock, x.ispadue, x.locklog, x.duelog
    FROM bprinstsubproactivity x
    WHERE x.pngid = pngid AND x.versionid = versionid AND x.proid = subproid AND x.actid = actid AND x.insid = insid;
END $$;

-- [BPI_EN_InstanceLockUnLock] @PngId, @VersionId, @SubProId, @ActId, @InsId, @ISPALock, @LockUsr, @LockLog:
-- locks (1) or unlocks (0) the activity instance for the user and stores its lock log; Cantidad: the
-- instances changed (123 reads it).
CREATE OR REPLACE FUNCTION bpi_en_instancelockunlock(pngid integer DEFAULT NULL, versionid integer DEFAULT NULL,
  subproid integer DEFAULT NULL, actid integer DEFAULT NULL, insid integer DEFAULT NULL, ispalock integer DEFAULT NULL,
  lockusr varchar DEFAULT NULL, locklog bytea DEFAULT NULL)
RETURNS TABLE("Cantidad" integer) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE n integer;
BEGIN
  UPDATE bprinstsubproactivity x SET ispalock = ispalock, ispausridlock = CASE WHEN ispalock = 1 THEN lockusr END,
      locklog = locklog
    WHERE x.pngid = pngid AND x.versionid = versionid AND x.proid = subproid AND x.actid = actid AND x.insid = insid;
  GET DIAGNOSTICS n = ROW_COUNT;
  RETURN QUERY SELECT n;
END $$;

-- [BPI_EN_BusinessProcessGetOne] @PngId, @VersionId: the process version with its definition (009 InboxBL:
-- the process, activity and profile documentation).
CREATE OR REPLACE FUNCTION bpi_en_businessprocessgetone(pngid integer DEFAULT NULL, versionid integer DEFAULT NULL)
RETURNS TABLE("PngId" integer, "VersionId" integer, "PngDescription" varchar, "PngDefinition" bytea, "PngAttributes" bytea,
  "PngExtendedDescription" bytea, "VersionActive" integer, "PngDate" timestamp) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  RETURN QUERY SELECT x.pngid, x.versionid, x.pngdescription, x.pngdefinition, x.pngattributes, x.pngextendeddescription,
      x.versionactive, x.pngdate
    FROM bprbusinessprocess x WHERE x.pngid = pngid AND x.versionid = versionid;
END $$;

-- [BPI_EN_ActivityInboxGetCountByActivity] @PiPngId, @PiVersionId, @PiSubProId, @PiActId, @PsrInstanceFilters,
-- @PiISPADue, @PdtISPADate: how many live instances wait in the activity (of any subprocess when none is
-- given), of the due state and due by the date when given, and of the process instances the filter query
-- (009's T-SQL text, giving pnginsid) selects when given.
CREATE OR REPLACE FUNCTION bpi_en_activityinboxgetcountbyactivity(pipngid integer DEFAULT NULL, piversionid integer DEFAULT NULL,
  pisubproid integer DEFAULT NULL, piactid integer DEFAULT NULL, psrinstancefilters text DEFAULT NULL,
  piispadue integer DEFAULT NULL, pdtispadate timestamp DEFAULT NULL)
RETURNS TABLE("Cantidad" integer) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE 'SELECT count(*)::integer FROM bprinstsubproactivity x JOIN bprinstances i ON i.insid = x.insid
      WHERE x.pngid = $1 AND x.versionid = $2 AND ($3 IS NULL OR x.proid = $3) AND x.actid = $4 AND x.ispastate = 1
        AND ($5 IS NULL OR x.ispadue = $5) AND ($6 IS NULL OR x.ispadate <= $6)'
      || CASE WHEN psrinstancefilters IS NULL THEN '' ELSE ' AND i.pnginsid IN (SELECT f.pnginsid FROM (' || public.tsql(psrinstancefilters) || ') f)' END
    USING pipngid, piversionid, pisubproid, piactid, piispadue, pdtispadate;
END $$;

-- [BPI_EN_ProfileGetOneBP] @OrgId, @UoId, @PngId, @PrfId, @VersionId: the profile's menu of the process version
-- (120 BusinessProcessProfileDAC, positional).
CREATE OR REPLACE FUNCTION bpi_en_profilegetonebp(orgid varchar DEFAULT NULL, uoid varchar DEFAULT NULL, pngid integer DEFAULT NULL,
  prfid varchar DEFAULT NULL, versionid integer DEFAULT NULL)
RETURNS TABLE("PngId" integer, "VersionId" integer, "PrfId" varchar, "PrfDefinition" bytea) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  RETURN QUERY SELECT x.pngid, x.versionid, x.prfid, x.prfdefinition FROM bprprofiles x
    WHERE x.orgid = orgid AND x.uoid = uoid AND x.pngid = pngid AND x.prfid = prfid AND x.versionid = versionid;
END $$;

-- [BPI_EN_BusinessProcessAttributesGet] @PngId, @VersionId: the process's data-river attributes (009 InboxBL).
CREATE OR REPLACE FUNCTION bpi_en_businessprocessattributesget(pngid integer DEFAULT NULL, versionid integer DEFAULT NULL)
RETURNS TABLE("PngId" integer, "VersionId" integer, "PngAttributes" bytea) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  RETURN QUERY SELECT x.pngid, x.versionid, x.pngattributes FROM bprbusinessprocess x WHERE x.pngid = pngid AND x.versionid = versionid;
END $$;

-- [BPI_EN_ActivityGetOne] @PngId, @VersionId, @ActId: the activity with its definition (009 InboxBL).
DROP FUNCTION IF EXISTS bpi_en_activitygetone(integer, integer, integer);
CREATE OR REPLACE FUNCTION bpi_en_activitygetone(pngid integer DEFAULT NULL, versionid integer DEFAULT NULL, actid integer DEFAULT NULL)
RETURNS TABLE("PngId" integer, "ProId" integer, "ActId" integer, "VersionId" integer, "ActDescription" varchar, "ActDefinition" bytea)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  RETURN QUERY SELECT x.pngid, x.proid, x.actid, x.versionid, x.actdescription, x.actdefinition FROM bpractivity x
    WHERE x.pngid = pngid AND x.versionid = versionid AND x.actid = actid;
END $$;

-- [BPI_EN_InstanceFromBprInstancesGetOneByInsId] @InsId: the instance's process instance and parent (009 trace).
CREATE OR REPLACE FUNCTION bpi_en_instancefrombprinstancesgetonebyinsid(insid integer DEFAULT NULL)
RETURNS TABLE("InsId" integer, "PngInsId" integer, "PngId" integer, "ProId" integer, "VersionId" integer, "InsIdParent" integer)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  RETURN QUERY SELECT x.insid, x.pnginsid, x.pngid, x.proid, x.versionid, x.insidparent FROM bprinstances x WHERE x.insid = insid;
END $$;

-- [BPI_EN_InstanceLogActivityGetByPngInsId] @OriginSubprocessInsId (process instances, comma-separated),
-- @PsubprocessInsId, @iActivityId (0: any), @PiInstanceId: the activity log of the process instances in time
-- order; the Ex variant groups it by subprocess and activity.
CREATE OR REPLACE FUNCTION bpi_en_instancelogactivity_trace(originsubprocessinsid varchar, psubprocessinsid integer,
  iactivityid integer, pbyactivity boolean)
RETURNS TABLE("LogId" integer, "UsrId" varchar, "PngId" integer, "ProId" integer, "ActId" integer, "SttId" integer, "VersionId" integer,
  "InsId" integer, "PngInsId" integer, "LogAction" integer, "LogDate" timestamp, "AtrLogs" bytea, "InsIdParent" integer)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT l.logid, l.usrid, l.pngid, l.proid, l.actid, l.sttid, l.versionid, l.insid, l.pnginsid, l.logaction, l.logdate,
      l.atrlogs, l.insidparent
    FROM bprlogsactivity l
    WHERE l.pnginsid = ANY (string_to_array(nullif(originsubprocessinsid, ''), ',')::integer[])
      AND (coalesce(psubprocessinsid, 0) = 0 OR l.proid = psubprocessinsid) AND (coalesce(iactivityid, 0) = 0 OR l.actid = iactivityid)
    ORDER BY CASE WHEN pbyactivity THEN l.proid END, CASE WHEN pbyactivity THEN l.actid END, l.logdate, l.logid;
END $$;
CREATE OR REPLACE FUNCTION bpi_en_instancelogactivitygetbypnginsid(originsubprocessinsid varchar DEFAULT NULL, psubprocessinsid integer DEFAULT NULL,
  iactivityid integer DEFAULT NULL, piinstanceid integer DEFAULT NULL)
RETURNS TABLE("LogId" integer, "UsrId" varchar, "PngId" integer, "ProId" integer, "ActId" integer, "SttId" integer, "VersionId" integer,
  "InsId" integer, "PngInsId" integer, "LogAction" integer, "LogDate" timestamp, "AtrLogs" bytea, "InsIdParent" integer)
LANGUAGE sql AS $$ SELECT * FROM bpi_en_instancelogactivity_trace(originsubprocessinsid, psubprocessinsid, iactivityid, false) $$;
CREATE OR REPLACE FUNCTION bpi_en_instancelogactivitygetbypnginsidex(originsubprocessinsid varchar DEFAULT NULL, psubprocessinsid integer DEFAULT NULL,
  iactivityid integer DEFAULT NULL, piinstanceid integer DEFAULT NULL)
RETURNS TABLE("LogId" integer, "UsrId" varchar, "PngId" integer, "ProId" integer, "ActId" integer, "SttId" integer, "VersionId" integer,
  "InsId" integer, "PngInsId" integer, "LogAction" integer, "LogDate" timestamp, "AtrLogs" bytea, "InsIdParent" integer)
LANGUAGE sql AS $$ SELECT * FROM bpi_en_instancelogactivity_trace(originsubprocessinsid, psubprocessinsid, iactivityid, true) $$;

-- [BPI_EN_InstanceDueGet] @InsId: the due state and due log of the instance's activities.
CREATE OR REPLACE FUNCTION bpi_en_instancedueget(insid integer DEFAULT NULL)
RETURNS TABLE("InsId" integer, "ActId" integer, "ISPADue" integer, "DueLog" bytea) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  RETURN QUERY SELECT x.insid, x.actid, x.ispadue, x.duelog FROM bprinstsubproactivity x WHERE x.insid = insid;
END $$;

-- dbo.fnConvertDecimal(@Value), dbo.fnConvertDatetime(@Value, 'ES'|'EN'): an attribute's text value as a
-- number or a date (ISO, else day/month/year for ES and month/day/year for EN), NULL where it is none;
-- 009's inbox filter queries compare them.
CREATE OR REPLACE FUNCTION fnconvertdecimal(pvalue text) RETURNS numeric LANGUAGE plpgsql IMMUTABLE AS $$
BEGIN
  RETURN CAST(replace(trim(pvalue), ',', '.') AS numeric);
EXCEPTION WHEN others THEN RETURN NULL;
END $$;
CREATE OR REPLACE FUNCTION fnconvertdatetime(pvalue text, planguage text) RETURNS timestamp LANGUAGE plpgsql IMMUTABLE AS $$
BEGIN
  IF trim(pvalue) ~ '^\d{4}-\d{2}-\d{2}' THEN RETURN CAST(trim(pvalue) AS timestamp); END IF;
  RETURN to_timestamp(trim(pvalue), CASE WHEN upper(planguage) = 'ES' THEN 'DD/MM/YYYY HH24:MI:SS' ELSE 'MM/DD/YYYY HH24:MI:SS' END)::timestamp;
EXCEPTION WHEN others THEN RETURN NULL;
END $$;
