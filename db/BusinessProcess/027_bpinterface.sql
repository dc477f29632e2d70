-- The procedures 027 BPInterface's TreeView and Inboxs (through 030) call on database BusinessProcess, over
-- the BP engine's tables and the profiles' menus (BprProfiles) of database Jalrevik and the user-manager's
-- org/UO/profile links.

-- [BPI_TV_ProfilesGetByUsr] @pOrgId, @pUoId, @pPrfId, @pUsrId, @pTVMode: the menus of the active process versions
-- the tree shows: of the given profile (mode 1), of every profile the user holds (0), of those in the given
-- organization (2).
CREATE OR REPLACE FUNCTION bpi_tv_profilesgetbyusr(porgid varchar DEFAULT NULL, puoid varchar DEFAULT NULL, pprfid varchar DEFAULT NULL,
  pusrid varchar DEFAULT NULL, ptvmode integer DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "UoId" varchar, "PrfId" varchar, "PngId" integer, "VersionId" integer, "PngDescription" varchar,
  "PngExtendedDescription" bytea, "PrfDefinition" bytea) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT p.orgid, p.uoid, p.prfid, p.pngid, p.versionid, b.pngdescription, b.pngextendeddescription, p.prfdefinition
    FROM jalrevik.bprprofiles p JOIN jalrevik.bprbusinessprocess b ON b.pngid = p.pngid AND b.versionid = p.versionid AND b.versionactive = 1
    WHERE (ptvmode = 1 AND p.orgid = porgid AND p.uoid = puoid AND p.prfid = pprfid)
       OR (ptvmode <> 1 AND EXISTS (SELECT 1 FROM jalrevik.usrorguoprofusers u WHERE u.usrid = pusrid AND u.orgid = p.orgid
             AND u.uoid = p.uoid AND u.profid = p.prfid AND u.activo AND (ptvmode <> 2 OR u.orgid = porgid)))
    ORDER BY b.pngdescription, p.pngid, p.orgid, p.uoid, p.prfid;
END $$;

-- [BPI_EN_InboxGetCant] @pPngId, @pVersionId, @pSubProId, @pActId, @pFilters: how many live instances wait in the
-- activity (of any subprocess when none is given) whose process instance has each attribute value the filters
-- (<Filters><Filter><AtrId/><AtrValue/></Filter></Filters>) name.
CREATE OR REPLACE FUNCTION bpi_en_inboxgetcant(ppngid integer DEFAULT NULL, pversionid integer DEFAULT NULL, psubproid integer DEFAULT NULL,
  pactid integer DEFAULT NULL, pfilters text DEFAULT NULL)
RETURNS TABLE("Cantidad" integer) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT count(*)::integer FROM jalrevik.bprinstsubproactivity x JOIN jalrevik.bprinstances i ON i.insid = x.insid
    WHERE x.pngid = ppngid AND x.versionid = pversionid AND (coalesce(psubproid, 0) = 0 OR x.proid = psubproid) AND x.actid = pactid
      AND x.ispastate = 1
      AND NOT EXISTS (SELECT 1 FROM unnest(xpath('/Filters/Filter', coalesce(pfilters, '<Filters/>')::xml)) f
        WHERE NOT EXISTS (SELECT 1 FROM jalrevik.bprinstattributes a WHERE a.pnginsid = i.pnginsid
          AND a.atrid = (xpath('/Filter/AtrId/text()', f))[1]::text AND a.atrvalue = coalesce((xpath('/Filter/AtrValue/text()', f))[1]::text, '')));
END $$;

-- [BPI_EN_InstanceGetOne] @pPngId, @pVersionId, @pSubProId, @pActId, @pInsId: the activity instance (030, 027
-- Instances), as on Jalrevik.
CREATE OR REPLACE FUNCTION bpi_en_instancegetone(ppngid integer DEFAULT NULL, pversionid integer DEFAULT NULL,
  psubproid integer DEFAULT NULL, pactid integer DEFAULT NULL, pinsid integer DEFAULT NULL)
RETURNS TABLE("InsId" integer, "PngId" integer, "ProId" integer, "ActId" integer, "VersionId" integer, "ISPAState" integer,
  "UsrId" varchar, "ISPADate" timestamp, "ISPALock" integer, "ISPAUsrIdLock" varchar, "ISPADue" integer, "LockLog" bytea, "DueLog" bytea)
LANGUAGE sql AS $$
  SELECT x.insid, x.pngid, x.proid, x.actid, x.versionid, x.ispastate, x.usrid, x.ispadate, x.ispalock, x.ispausridlock, x.ispadue,
      x.locklog, x.duelog
    FROM jalrevik.bprinstsubproactivity x
    WHERE x.pngid = ppngid AND x.versionid = pversionid AND x.proid = psubproid AND x.actid = pactid AND x.insid = pinsid $$;

-- [BPI_EN_InstanceLockUnLock] @pPngId, @pVersionId, @pSubProId, @pActId, @pInsId, @pISPALock, @pISPAUsrIdLock, @pLockLog:
-- locks (1) or unlocks (0) the activity instance for the user with its lock log (030, 027 Instances), as on Jalrevik.
CREATE OR REPLACE FUNCTION bpi_en_instancelockunlock(ppngid integer DEFAULT NULL, pversionid integer DEFAULT NULL,
  psubproid integer DEFAULT NULL, pactid integer DEFAULT NULL, pinsid integer DEFAULT NULL, pispalock integer DEFAULT NULL,
  pispausridlock varchar DEFAULT NULL, plocklog bytea DEFAULT NULL)
RETURNS TABLE("Cantidad" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
  UPDATE jalrevik.bprinstsubproactivity x SET ispalock = pispalock, ispausridlock = CASE WHEN pispalock = 1 THEN pispausridlock END,
      locklog = plocklog
    WHERE x.pngid = ppngid AND x.versionid = pversionid AND x.proid = psubproid AND x.actid = pactid AND x.insid = pinsid;
  GET DIAGNOSTICS n = ROW_COUNT;
  RETURN QUERY SELECT n;
END $$;
