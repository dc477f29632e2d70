-- The procedures 118 JobDAC calls for 007 JobBC's sensor node (059's mapper), over the catalog tables of 152_analyze.sql.

-- [CAT_EN_JobGetOne] @JobId: the job (a sensor's job id is its SsrId) with its description.
CREATE OR REPLACE FUNCTION cat_en_jobgetone(jobid integer DEFAULT NULL)
RETURNS TABLE("JobId" integer, "CatId" integer, "JobDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT j.JobId, j.CatId, j.JobDescription FROM CatJobs j WHERE j.JobId = cat_en_jobgetone.jobid;
END $$;
