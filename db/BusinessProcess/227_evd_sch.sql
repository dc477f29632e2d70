-- Database BusinessProcess: what the event processor (058, through 056 and 030) and the scheduler pass of
-- 161 (through 065, 058 PreProcessCommand and 061) call on the queues evd_commands and sch_jobs
-- (158_bpengine.sql) and on the activity instances (jalrevik.bprinstsubproactivity). Parameters keep the
-- callers' names; the bodies use $n where a name is also a column.

CREATE TABLE IF NOT EXISTS evd_commandsfailed (
  cmdid integer NOT NULL,
  cmddate timestamp(3),
  cmddefinition bytea,
  cmdinvalidattemps integer,
  cmdfaileddate timestamp(3) NOT NULL DEFAULT now()
);
CREATE TABLE IF NOT EXISTS sch_jobsfailed (
  cmdid integer NOT NULL,
  jobdescriptions varchar(250),
  jobdefinitions bytea,
  jobnextexecution timestamp(3),
  usrid varchar(25),
  jobid bigint,
  insid bigint,
  cmdinvalidattemps integer,
  cmdfaileddate timestamp(3) NOT NULL DEFAULT now()
);
-- the days off that USR_HO_HolidaysSeek looks a date up in (SCH UseHolidays=1)
CREATE TABLE IF NOT EXISTS usr_holidays (
  hodate date PRIMARY KEY,
  hodescription varchar(100)
);

-- [EVD_CP_GetAllCommands]: the queued event commands, oldest first
CREATE OR REPLACE FUNCTION evd_cp_getallcommands()
RETURNS TABLE (cmdid integer, cmddate timestamp, cmddefinition bytea, cmdinvalidattemps integer) LANGUAGE sql STABLE AS $$
  SELECT c.cmdid, c.cmddate, c.cmddefinition, c.cmdinvalidattemps FROM evd_commands c ORDER BY c.cmdid
$$;

-- [EVD_CP_UpdateCommand] @CmdId, @CmdDefinition: 058 writes back a command that failed (its dispatchers
-- marked Executed so far), one more invalid attempt
CREATE OR REPLACE FUNCTION evd_cp_updatecommand(cmdid integer, cmddefinition bytea) RETURNS void LANGUAGE sql AS $$
  UPDATE evd_commands SET cmddefinition = $2, cmdinvalidattemps = evd_commands.cmdinvalidattemps + 1 WHERE evd_commands.cmdid = $1
$$;

-- [EVD_CP_CommandInsertFailed] @CmdId: the command moves to the failed table
CREATE OR REPLACE FUNCTION evd_cp_commandinsertfailed(cmdid integer) RETURNS void LANGUAGE sql AS $$
  INSERT INTO evd_commandsfailed (cmdid, cmddate, cmddefinition, cmdinvalidattemps)
    SELECT c.cmdid, c.cmddate, c.cmddefinition, c.cmdinvalidattemps FROM evd_commands c WHERE c.cmdid = $1;
  DELETE FROM evd_commands WHERE evd_commands.cmdid = $1
$$;

-- [EVD_CP_DelOneCommand] @pCmdId
CREATE OR REPLACE FUNCTION evd_cp_delonecommand(pcmdid bigint) RETURNS void LANGUAGE sql AS $$
  DELETE FROM evd_commands WHERE cmdid = pcmdid
$$;

-- [USR_HO_HolidaysSeek] @pDate: 1 when the date is a day off, else 0
CREATE OR REPLACE FUNCTION usr_ho_holidaysseek(pdate timestamp) RETURNS TABLE (holiday integer) LANGUAGE sql STABLE AS $$
  SELECT count(*)::integer FROM usr_holidays h WHERE h.hodate = pdate::date
$$;

-- [EVD_CP_ActivitySetDueLog] @pInsId, @pPngId, @pProId, @pActId, @pVersionId, @pDueLog: the deadline of the activity
CREATE OR REPLACE FUNCTION evd_cp_activitysetduelog(pinsid bigint, ppngid bigint, pproid bigint, pactid bigint, pversionid bigint,
  pduelog bytea) RETURNS void LANGUAGE sql AS $$
  UPDATE jalrevik.bprinstsubproactivity x SET duelog = pduelog
    WHERE x.insid = pinsid AND x.pngid = ppngid AND x.proid = pproid AND x.actid = pactid AND x.versionid = pversionid
$$;

-- [EVD_CP_ActivitySetDue] @pInsId, @pPngId, @pProId, @pActId, @pVersionId: the activity is past its deadline
CREATE OR REPLACE FUNCTION evd_cp_activitysetdue(pinsid bigint, ppngid bigint, pproid bigint, pactid bigint, pversionid bigint)
RETURNS void LANGUAGE sql AS $$
  UPDATE jalrevik.bprinstsubproactivity x SET ispadue = 1
    WHERE x.insid = pinsid AND x.pngid = ppngid AND x.proid = pproid AND x.actid = pactid AND x.versionid = pversionid
$$;

-- [SCH_CP_JobsGetByDate] @pDateTime: the jobs due by then, oldest first (065 SchCommand)
CREATE OR REPLACE FUNCTION sch_cp_jobsgetbydate(pdatetime timestamp)
RETURNS TABLE (cmdid integer, jobdescriptions varchar, jobdefinitions bytea, jobnextexecution timestamp, usrid varchar,
  jobcreatedate timestamp, jobid integer, insid integer, cmdinvalidattemps integer, schstate integer) LANGUAGE sql STABLE AS $$
  SELECT j.cmdid, j.jobdescriptions, j.jobdefinitions, j.jobnextexecution, j.usrid, j.jobcreatedate, j.jobid::integer,
      j.insid::integer, j.cmdinvalidattemps, j.schstate
    FROM sch_jobs j WHERE j.jobnextexecution <= pdatetime ORDER BY j.jobnextexecution, j.cmdid
$$;

-- [SCH_CP_JobsUpdateOne] @pDefinitions, @pNextExecution, @pCmdId, @pCmdInvalidAttemps
CREATE OR REPLACE FUNCTION sch_cp_jobsupdateone(pdefinitions bytea, pnextexecution timestamp, pcmdid integer, pcmdinvalidattemps integer)
RETURNS void LANGUAGE sql AS $$
  UPDATE sch_jobs SET jobdefinitions = pdefinitions, jobnextexecution = pnextexecution, cmdinvalidattemps = pcmdinvalidattemps
    WHERE cmdid = pcmdid
$$;

-- [SCH_CP_JobsDeleteOne] @pCmdId
CREATE OR REPLACE FUNCTION sch_cp_jobsdeleteone(pcmdid integer) RETURNS void LANGUAGE sql AS $$
  DELETE FROM sch_jobs WHERE cmdid = pcmdid
$$;

-- [SCH_CP_CommandIncrementInvalidAttemps] @CmdId, @CmdInvalidAttemps
CREATE OR REPLACE FUNCTION sch_cp_commandincrementinvalidattemps(cmdid integer, cmdinvalidattemps integer) RETURNS void LANGUAGE sql AS $$
  UPDATE sch_jobs SET cmdinvalidattemps = $2 WHERE sch_jobs.cmdid = $1
$$;

-- [SCH_CP_CommandInsertFailed] @CmdId: the job moves to the failed table
CREATE OR REPLACE FUNCTION sch_cp_commandinsertfailed(cmdid integer) RETURNS void LANGUAGE sql AS $$
  INSERT INTO sch_jobsfailed (cmdid, jobdescriptions, jobdefinitions, jobnextexecution, usrid, jobid, insid, cmdinvalidattemps)
    SELECT j.cmdid, j.jobdescriptions, j.jobdefinitions, j.jobnextexecution, j.usrid, j.jobid, j.insid, j.cmdinvalidattemps
    FROM sch_jobs j WHERE j.cmdid = $1;
  DELETE FROM sch_jobs WHERE sch_jobs.cmdid = $1
$$;

-- [BPI_PK_InstanceGetOne] @pInsId: the process instance (030 BprInstances.InstanceGetPngInsId, while 046 makes the
-- package of a process-bound robot command)
CREATE OR REPLACE FUNCTION bpi_pk_instancegetone(pinsid bigint)
RETURNS TABLE ("InsId" integer, "PngInsId" integer, "PngId" integer, "ProId" integer, "VersionId" integer, "InsDate" timestamp,
  "InsOrigin" bytea, "PngInsIdMonoInst" integer, "InsIdParent" integer, "InsState" integer, "InsStateLog" bytea) LANGUAGE sql STABLE AS $$
  SELECT i.insid, i.pnginsid, i.pngid, i.proid, i.versionid, i.insdate, i.insorigin, i.pnginsidmonoinst, i.insidparent, i.insstate, i.insstatelog
    FROM jalrevik.bprinstances i WHERE i.insid = pinsid
$$;
