-- What the portal's (078) catalog, cube, sensor and deep-view parts read through PDGS (059 -> 007
-- CatalogBC/JobBC -> 118), over the catalog tables of 152_analyze.sql: a job's type (a generic job catalog
-- holds sensors, cubes and deep views; without one, its catalog's type) and documentation, a catalog's
-- documentation (UTF-16 Languages XML, as CatExtendedDescription), and the values deep views log.
ALTER TABLE CatJobs ADD COLUMN IF NOT EXISTS JobType varchar(20);
ALTER TABLE CatJobs ADD COLUMN IF NOT EXISTS JobDocumentation bytea;
ALTER TABLE CatCatalogs ADD COLUMN IF NOT EXISTS CatDocumentation bytea;
CREATE TABLE IF NOT EXISTS DpvValues (
  DpvLogId   serial PRIMARY KEY,
  DpvId      integer      NOT NULL,
  DpvDate    timestamp(3) NOT NULL DEFAULT now(),
  DpvState   integer      NOT NULL DEFAULT 0,
  DpvSubType varchar(50)  NOT NULL DEFAULT '',
  DpvActive  boolean      NOT NULL DEFAULT true
);

-- [CAT_EN_JobGetType] @JobId: the job's type (SENSOR, ANALYZE, DEEPVIEW).
CREATE OR REPLACE FUNCTION cat_en_jobgettype(jobid integer DEFAULT NULL)
RETURNS TABLE("JobType" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT COALESCE(j.JobType, c.CatType)::varchar FROM CatJobs j JOIN CatCatalogs c ON c.CatId = j.CatId
    WHERE j.JobId = cat_en_jobgettype.jobid;
END $$;

-- [CAT_EN_JobDocumentationGet] @JobId: the job's documentation (its Languages XML).
CREATE OR REPLACE FUNCTION cat_en_jobdocumentationget(jobid integer DEFAULT NULL)
RETURNS TABLE("JobId" integer, "JobDocumentation" bytea) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT j.JobId, j.JobDocumentation FROM CatJobs j WHERE j.JobId = cat_en_jobdocumentationget.jobid;
END $$;

-- [CAT_EN_CatalogDocumentationGet] @CatId: the catalog's documentation (its Languages XML).
CREATE OR REPLACE FUNCTION cat_en_catalogdocumentationget(catid integer DEFAULT NULL)
RETURNS TABLE("CatId" integer, "CatDocumentation" bytea) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT c.CatId, c.CatDocumentation FROM CatCatalogs c WHERE c.CatId = cat_en_catalogdocumentationget.catid;
END $$;

-- [CAT_EN_JobsGetAllByUsrId] @UsrId, @JobType: the jobs of the catalogs of the type of every profile the
-- user holds (105's UsrOrgUoProfUsers).
CREATE OR REPLACE FUNCTION cat_en_jobsgetallbyusrid(usrid varchar DEFAULT NULL, jobtype varchar DEFAULT NULL)
RETURNS TABLE("JobId" integer, "CatId" integer, "JobDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT DISTINCT j.JobId, j.CatId, j.JobDescription
    FROM CatJobs j JOIN CatCatalogs c ON c.CatId = j.CatId
    JOIN CatCatalogProfiles cp ON cp.CatId = j.CatId
    WHERE c.CatType = cat_en_jobsgetallbyusrid.jobtype AND EXISTS (SELECT 1 FROM UsrOrgUoProfUsers u
      WHERE u.UsrId = cat_en_jobsgetallbyusrid.usrid AND u.OrgId = cp.OrgId AND u.UoId = cp.UoId AND u.ProfId = cp.PrfId AND u.Activo)
    ORDER BY j.JobId;
END $$;

-- [DPV_EN_DpvActiveValueGet] @DpvId: the deep view's latest active value.
CREATE OR REPLACE FUNCTION dpv_en_dpvactivevalueget(dpvid integer DEFAULT NULL)
RETURNS SETOF DpvValues LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT * FROM DpvValues v WHERE v.DpvId = dpv_en_dpvactivevalueget.dpvid AND v.DpvActive
    ORDER BY v.DpvDate DESC, v.DpvLogId DESC LIMIT 1;
END $$;
