-- The procedures 030 calls for 028 CnnFncInterface and 027 BPInterface on the core services' remaining BP
-- jobs (GetFunction, GetInstanceInfo, GetInstanceViewer), over the repository's and the BP engine's tables.

-- [CNM_EN_FncTypesGetAll]: the connector types.
CREATE OR REPLACE FUNCTION cnm_en_fnctypesgetall() RETURNS TABLE("CnnTypeId" varchar, "CnnTypeDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT x.cnntypeid, x.cnntypedescription FROM bprepository.bprcnntypes x ORDER BY x.cnntypeid;
END $$;

-- [BPI_EN_InstanceGetOneByInsId] @pInsId: the instance's activities (027 Instances.InstanceGetOneByInsId).
CREATE OR REPLACE FUNCTION bpi_en_instancegetonebyinsid(pinsid integer DEFAULT NULL)
RETURNS TABLE("InsId" integer, "PngId" integer, "ProId" integer, "ActId" integer, "VersionId" integer, "ISPAState" integer,
  "UsrId" varchar, "ISPADate" timestamp, "ISPALock" integer, "ISPAUsrIdLock" varchar, "ISPADue" integer, "LockLog" bytea, "DueLog" bytea)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT x.insid, x.pngid, x.proid, x.actid, x.versionid, x.ispastate, x.usrid, x.ispadate, x.ispalock, x.ispausridlock,
      x.ispadue, x.locklog, x.duelog
    FROM jalrevik.bprinstsubproactivity x WHERE x.insid = pinsid ORDER BY x.proid, x.actid;
END $$;

-- [BPI_EN_InstancesGetAllByPng] @pPngId, @pVersionId, @pSubProId, @pActId, @pLive, @pFilters: the activity instances of the
-- process version (of the subprocess and activity when given), live (ISPAState 1) or not, whose process instance has each
-- attribute value the filters (<Filters><Filter><AtrId/><AtrValue/></Filter></Filters>) name (027 Inboxs.InboxGetAllNode).
CREATE OR REPLACE FUNCTION bpi_en_instancesgetallbypng(ppngid integer DEFAULT NULL, pversionid integer DEFAULT NULL,
  psubproid integer DEFAULT NULL, pactid integer DEFAULT NULL, plive boolean DEFAULT true, pfilters text DEFAULT NULL)
RETURNS TABLE("InsId" integer, "PngInsId" integer, "ProId" integer, "ActId" integer, "ISPAState" integer, "UsrId" varchar, "ISPADate" timestamp)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT x.insid, i.pnginsid, x.proid, x.actid, x.ispastate, x.usrid, x.ispadate
    FROM jalrevik.bprinstsubproactivity x JOIN jalrevik.bprinstances i ON i.insid = x.insid
    WHERE x.pngid = ppngid AND x.versionid = pversionid AND (coalesce(psubproid, 0) = 0 OR x.proid = psubproid)
      AND (coalesce(pactid, 0) = 0 OR x.actid = pactid) AND (x.ispastate = 1) = plive
      AND NOT EXISTS (SELECT 1 FROM unnest(xpath('/Filters/Filter', coalesce(pfilters, '<Filters/>')::xml)) f
        WHERE NOT EXISTS (SELECT 1 FROM jalrevik.bprinstattributes a WHERE a.pnginsid = i.pnginsid
          AND a.atrid = (xpath('/Filter/AtrId/text()', f))[1]::text AND a.atrvalue = coalesce((xpath('/Filter/AtrValue/text()', f))[1]::text, '')))
    ORDER BY x.insid, x.proid, x.actid;
END $$;

-- [BPI_EN_ProfilesGetAllByPng] @pPngId, @pVersionId: the menus of every profile of the process version (the inboxes).
CREATE OR REPLACE FUNCTION bpi_en_profilesgetallbypng(ppngid integer DEFAULT NULL, pversionid integer DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "UoId" varchar, "PrfId" varchar, "PrfDefinition" bytea) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT p.orgid, p.uoid, p.prfid, p.prfdefinition FROM jalrevik.bprprofiles p
    WHERE p.pngid = ppngid AND p.versionid = pversionid ORDER BY p.orgid, p.uoid, p.prfid;
END $$;
