-- Database BusinessProcess: what the robot processor (063, through 062) and its script engine (064)
-- call on the robot command queue rbt_commands (158_bpengine.sql). Parameters keep the callers' names;
-- the bodies use $n where a name is also a column.

CREATE TABLE IF NOT EXISTS rbt_commandsfailed (
  cmdid integer NOT NULL,
  cmddate timestamp(3) NOT NULL DEFAULT now(),
  cmddefinition bytea,
  cmdinvalidattemps integer,
  cmdfaileddate timestamp(3) NOT NULL DEFAULT now()
);
CREATE TABLE IF NOT EXISTS rbt_scriptsfailed (
  cmdid integer NOT NULL,
  failedscript varchar(3000),
  failederror varchar(3000),
  failedlanguage varchar(50),
  failederrnumber varchar(50),
  failederrdescription varchar(500),
  faileddate timestamp(3) NOT NULL DEFAULT now()
);

-- [RBT_PR_CommandGetAll]: the queued commands, oldest first
CREATE OR REPLACE FUNCTION rbt_pr_commandgetall()
RETURNS TABLE (cmdid integer, cmddate timestamp, cmddefinition bytea, cmdinvalidattemps integer, cmdrbtservername varchar) LANGUAGE sql STABLE AS $$
  SELECT c.cmdid, c.cmddate, c.cmddefinition, c.cmdinvalidattemps, c.cmdrbtservername FROM rbt_commands c ORDER BY c.cmdid
$$;

-- [RBT_PR_CommandIncrementInvalidAttemps] @CmdId, @CmdInvalidAttemps
CREATE OR REPLACE FUNCTION rbt_pr_commandincrementinvalidattemps(cmdid integer, cmdinvalidattemps integer) RETURNS void LANGUAGE sql AS $$
  UPDATE rbt_commands SET cmdinvalidattemps = $2 WHERE rbt_commands.cmdid = $1
$$;

-- [RBT_PR_CommandInsertFailed] @CmdId: the command moves to the failed table
CREATE OR REPLACE FUNCTION rbt_pr_commandinsertfailed(cmdid integer) RETURNS void LANGUAGE sql AS $$
  INSERT INTO rbt_commandsfailed (cmdid, cmddate, cmddefinition, cmdinvalidattemps)
    SELECT c.cmdid, c.cmddate, c.cmddefinition, c.cmdinvalidattemps FROM rbt_commands c WHERE c.cmdid = $1;
  DELETE FROM rbt_commands WHERE rbt_commands.cmdid = $1
$$;

-- [RBT_PR_CommandsFailedAdd] @CmdId, @pCmdDefinition: a command already off the queue, recorded as failed
CREATE OR REPLACE FUNCTION rbt_pr_commandsfailedadd(cmdid integer, pcmddefinition bytea) RETURNS void LANGUAGE sql AS $$
  INSERT INTO rbt_commandsfailed (cmdid, cmddefinition) VALUES ($1, $2)
$$;

-- [RBT_PR_CommandDelOne] @pCmdId
CREATE OR REPLACE FUNCTION rbt_pr_commanddelone(pcmdid integer) RETURNS void LANGUAGE sql AS $$
  DELETE FROM rbt_commands WHERE cmdid = pcmdid
$$;

-- [RBT_SE_ScriptFailedAdd] @pCmdId, @pFailedScript, @pFailedError, @pFailedLanguage, @pFailedErrNumber, @pFailedErrDescription
CREATE OR REPLACE FUNCTION rbt_se_scriptfailedadd(pcmdid integer, pfailedscript varchar, pfailederror varchar, pfailedlanguage varchar,
  pfailederrnumber varchar, pfailederrdescription varchar) RETURNS void LANGUAGE sql AS $$
  INSERT INTO rbt_scriptsfailed (cmdid, failedscript, failederror, failedlanguage, failederrnumber, failederrdescription)
  VALUES (pcmdid, pfailedscript, pfailederror, pfailedlanguage, pfailederrnumber, pfailederrdescription)
$$;
