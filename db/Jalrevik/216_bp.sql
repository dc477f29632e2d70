-- The procedures 009 FunctionBL (the core services' GetFunction) calls through BaseDAC (SSO_SECURITY), with
-- its parameter names (030 names them apart on BusinessProcess): the function of the repository
-- (db/BpRepository) and the package of db/Jalrevik/152_bp.sql.

-- [CNM_EN_FncGetOne] @FncId: the function.
CREATE OR REPLACE FUNCTION cnm_en_fncgetone(fncid integer DEFAULT NULL)
RETURNS TABLE("FncId" integer, "FncConType" varchar, "FncCategory" varchar, "FncVersion" varchar, "FncDescription" varchar, "FncDefinition" bytea)
LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  RETURN QUERY SELECT x.fncid, x.fnccontype, x.fnccategory, x.fncversion, x.fncdescription, x.fncdefinition
    FROM bprepository.bprfunctions x WHERE x.fncid = fncid;
END $$;

-- [CNN_PK_PackageGetOne] @PkgId: the package.
CREATE OR REPLACE FUNCTION cnn_pk_packagegetone(pkgid integer DEFAULT NULL)
RETURNS TABLE("PkgId" integer, "PkgType" varchar, "PkgDescription" varchar, "PkgDefinition" bytea) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  RETURN QUERY SELECT x.pkgid, x.pkgtype, x.pkgdescription, x.pkgdefinition FROM bprpackages x WHERE x.pkgid = pkgid;
END $$;

-- [USR_LD_OrgProfGetAllByUsrId] @pUsrId: the organizations, units and profiles the user holds, the default first
-- (155 UsrLoginDefault.Engine.OrgProfGetAllByUsrId: the inboxes 009 InstanceInfoBL looks the instance up in).
CREATE OR REPLACE FUNCTION usr_ld_orgprofgetallbyusrid(pusrid varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "UoId" varchar, "ProfId" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT pu.OrgId, pu.UoId, pu.ProfId FROM UsrOrgUoProfUsers pu WHERE pu.UsrId = pusrid AND pu.Activo
    ORDER BY pu.OrgDefault DESC, pu.OrgId, pu.UoId, pu.ProfId;
END $$;

-- The text of Unicode (UTF-16 little-endian) bytes, as the definitions are kept (PostgreSQL converts no UTF-16).
CREATE OR REPLACE FUNCTION bpi_utf16text(pbytes bytea) RETURNS text LANGUAGE plpgsql IMMUTABLE AS $$
DECLARE i integer := 0; c integer; r text[] := '{}';
BEGIN
  WHILE i + 1 < length(pbytes) LOOP
    c := get_byte(pbytes, i) + 256 * get_byte(pbytes, i + 1);
    i := i + 2;
    IF c BETWEEN 55296 AND 56319 AND i + 1 < length(pbytes) THEN
      c := 65536 + (c - 55296) * 1024 + (get_byte(pbytes, i) + 256 * get_byte(pbytes, i + 1) - 56320);
      i := i + 2;
    END IF;
    IF c NOT IN (0, 65279) THEN r := r || chr(c); END IF;
  END LOOP;
  RETURN array_to_string(r, '');
END $$;

-- [BPI_EN_InboxsDefinitionGet2] @pOrgId, @pUoId, @pPrfId, @pUsrId: the inboxes (the activities of the menus) of the active
-- process versions in the user's profiles, of the organization, unit and profile when given (120 InboxDAC through Engine:
-- 009 GetInboxAll in modes BuscarEnProcesoDeNegocio and JalrevikParaHoyExtendido).
CREATE OR REPLACE FUNCTION bpi_en_inboxsdefinitionget2(porgid varchar DEFAULT NULL, puoid varchar DEFAULT NULL, pprfid varchar DEFAULT NULL,
  pusrid varchar DEFAULT NULL)
RETURNS TABLE("PngId" integer, "VersionId" integer, "ProId" integer, "ActId" integer, "OrgId" varchar, "UoId" varchar, "PrfId" varchar)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT DISTINCT p.pngid, p.versionid, coalesce(nullif((xpath('/BusinessProcessProperties/SubProId/text()', m))[1]::text, ''), '0')::integer,
      ((xpath('/BusinessProcessProperties/ActId/text()', m))[1]::text)::integer, p.orgid, p.uoid, p.prfid
    FROM bprprofiles p JOIN bprbusinessprocess b ON b.pngid = p.pngid AND b.versionid = p.versionid AND b.versionactive = 1
    JOIN usrorguoprofusers u ON u.usrid = pusrid AND u.orgid = p.orgid AND u.uoid = p.uoid AND u.profid = p.prfid AND u.activo
    CROSS JOIN LATERAL unnest(xpath('//MenuItem[Type=''Activity'' or Type=''Initial_Activity'']/BusinessProcessProperties[ActId]',
      regexp_replace(bpi_utf16text(p.prfdefinition), '^\s*<\?xml[^>]*\?>', '')::xml)) m
    WHERE (coalesce(porgid, '') = '' OR p.orgid = porgid) AND (coalesce(puoid, '') = '' OR p.uoid = puoid)
      AND (coalesce(pprfid, '') = '' OR p.prfid = pprfid)
    ORDER BY 1, 2, 5, 6, 7, 3, 4;
END $$;

-- [BPI_EN_InstanceGetOneByInsId] @pInsId, on EService.Log (the historic, which setup.sh points here): the instance's
-- activities that have ended (ISPAState other than 1) in the engine's tables, as 009 InstanceInfoBL reads them.
CREATE OR REPLACE FUNCTION bpi_en_instancegetonebyinsid(pinsid integer DEFAULT NULL)
RETURNS TABLE("InsId" integer, "PngId" integer, "ProId" integer, "ActId" integer, "VersionId" integer, "ISPAState" integer,
  "UsrId" varchar, "ISPADate" timestamp) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT x.insid, x.pngid, x.proid, x.actid, x.versionid, x.ispastate, x.usrid, x.ispadate
    FROM bprinstsubproactivity x WHERE x.insid = pinsid AND x.ispastate <> 1 ORDER BY x.proid, x.actid;
END $$;

-- [BPI_EN_InstanceGetAttributes] @pInsId, on EService.Log: the data river of the historic instance.
CREATE OR REPLACE FUNCTION bpi_en_instancegetattributes(pinsid integer DEFAULT NULL)
RETURNS TABLE("PngInsId" integer, "AtrId" varchar, "AtrValue" varchar, "AtrExtendedValue" bytea, "UsrId" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT a.pnginsid, a.atrid, a.atrvalue, a.atrextendedvalue, a.usrid
    FROM bprinstattributes a JOIN bprinstances i ON i.pnginsid = a.pnginsid WHERE i.insid = pinsid ORDER BY a.atrid;
END $$;
