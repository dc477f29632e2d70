-- The Analyze catalogs the core services read (118 CatalogoDAC/JobDAC through SSO_SECURITY, which shares
-- this database): catalogs (ANALYZE cubes, SENSOR sensors) with their description, the menu definition
-- a profile of an organization / operational unit has of a catalog, the jobs a catalog holds and the
-- values the sensors log. CatExtendedDescription and PrfDefinition hold Unicode (UTF-16) XML bytes.
CREATE TABLE IF NOT EXISTS CatCatalogs (
  CatId                  integer     PRIMARY KEY,
  CatType                varchar(20) NOT NULL,
  CatExtendedDescription bytea
);
CREATE TABLE IF NOT EXISTS CatCatalogProfiles (
  CatId         integer     NOT NULL,
  OrgId         varchar(50) NOT NULL,
  UoId          varchar(50) NOT NULL,
  PrfId         varchar(50) NOT NULL,
  PrfDefinition bytea,
  PRIMARY KEY (CatId, OrgId, UoId, PrfId)
);
CREATE TABLE IF NOT EXISTS CatJobs (
  JobId          integer      PRIMARY KEY,
  CatId          integer      NOT NULL,
  JobDescription varchar(255) NOT NULL DEFAULT ''
);
CREATE TABLE IF NOT EXISTS SsrValues (
  SsrLogId        serial PRIMARY KEY,
  SsrId           integer      NOT NULL,
  SsrDate         timestamp(3) NOT NULL DEFAULT now(),
  SsrValue        real         NOT NULL DEFAULT 0,
  SsrValueAverage real         NOT NULL DEFAULT 0,
  SsrValueMax     real         NOT NULL DEFAULT 0,
  SsrValueMin     real         NOT NULL DEFAULT 0,
  SsrValueMaxDate timestamp(3) NOT NULL DEFAULT now(),
  SsrValueMinDate timestamp(3) NOT NULL DEFAULT now(),
  SsrCount        integer      NOT NULL DEFAULT 0,
  SsrSum          real         NOT NULL DEFAULT 0,
  SsrValueExt     text         NOT NULL DEFAULT '',
  SsrState        integer      NOT NULL DEFAULT 0
);
CREATE INDEX IF NOT EXISTS ssrvalues_ssrid ON SsrValues (SsrId, SsrDate);

-- [CAT_TV_CatalogGetAllByUsrId] @USR_ID, @CAT_TYPE: the catalogs of the type of every profile the user
-- holds (105's UsrOrgUoProfUsers), with the profile's menu definition, by catalog.
CREATE OR REPLACE FUNCTION cat_tv_cataloggetallbyusrid(usr_id varchar DEFAULT NULL, cat_type varchar DEFAULT NULL)
RETURNS TABLE("CatId" integer, "PrfId" varchar, "PrfDefinition" bytea) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT cp.CatId, cp.PrfId, cp.PrfDefinition
    FROM CatCatalogProfiles cp JOIN CatCatalogs c ON c.CatId = cp.CatId
    WHERE c.CatType = cat_type AND EXISTS (SELECT 1 FROM UsrOrgUoProfUsers u
      WHERE u.UsrId = usr_id AND u.OrgId = cp.OrgId AND u.UoId = cp.UoId AND u.ProfId = cp.PrfId AND u.Activo)
    ORDER BY cp.CatId, cp.PrfId;
END $$;

-- [CAT_TV_CatalogGetAllByOrgProf] @OrgId, @UoId, @PrfId, @CAT_TYPE: the catalogs of the type the
-- profile has in the organization / operational unit.
CREATE OR REPLACE FUNCTION cat_tv_cataloggetallbyorgprof(orgid varchar DEFAULT NULL, uoid varchar DEFAULT NULL,
  prfid varchar DEFAULT NULL, cat_type varchar DEFAULT NULL)
RETURNS TABLE("CatId" integer, "PrfId" varchar, "PrfDefinition" bytea) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT cp.CatId, cp.PrfId, cp.PrfDefinition
    FROM CatCatalogProfiles cp JOIN CatCatalogs c ON c.CatId = cp.CatId
    WHERE c.CatType = cat_type AND cp.OrgId = cat_tv_cataloggetallbyorgprof.orgid
      AND cp.UoId = cat_tv_cataloggetallbyorgprof.uoid AND cp.PrfId = cat_tv_cataloggetallbyorgprof.prfid
    ORDER BY cp.CatId;
END $$;

-- [CAT_EN_CatalogDescriptionGet] @CatId: the catalog's description (its Languages XML).
CREATE OR REPLACE FUNCTION cat_en_catalogdescriptionget(catid integer DEFAULT NULL)
RETURNS TABLE("CatId" integer, "CatExtendedDescription" bytea) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT c.CatId, c.CatExtendedDescription FROM CatCatalogs c WHERE c.CatId = cat_en_catalogdescriptionget.catid;
END $$;

-- [CAT_EN_JobsGetAllByOrgProf] @OrgId, @UoId, @PrfId, @JobType: the jobs of the catalogs of the type
-- (ANALYZE, SENSOR) the profile has in the organization / operational unit.
CREATE OR REPLACE FUNCTION cat_en_jobsgetallbyorgprof(orgid varchar DEFAULT NULL, uoid varchar DEFAULT NULL,
  prfid varchar DEFAULT NULL, jobtype varchar DEFAULT NULL)
RETURNS TABLE("JobId" integer, "CatId" integer, "JobDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT DISTINCT j.JobId, j.CatId, j.JobDescription
    FROM CatJobs j JOIN CatCatalogs c ON c.CatId = j.CatId
    JOIN CatCatalogProfiles cp ON cp.CatId = j.CatId
    WHERE c.CatType = cat_en_jobsgetallbyorgprof.jobtype AND cp.OrgId = cat_en_jobsgetallbyorgprof.orgid
      AND cp.UoId = cat_en_jobsgetallbyorgprof.uoid AND cp.PrfId = cat_en_jobsgetallbyorgprof.prfid
    ORDER BY j.JobId;
END $$;

-- [SSI_EN_SsrValuesGetLastOne] @SSR_ID: the sensor's latest value.
CREATE OR REPLACE FUNCTION ssi_en_ssrvaluesgetlastone(ssr_id integer DEFAULT NULL)
RETURNS SETOF SsrValues LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT * FROM SsrValues v WHERE v.SsrId = ssr_id ORDER BY v.SsrDate DESC, v.SsrLogId DESC LIMIT 1;
END $$;
