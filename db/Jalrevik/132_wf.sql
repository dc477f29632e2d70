-- Workflow-function commands (132 WFGenerator queues them, 068/069 read and end them): the serialized
-- WFGenerator.WFCommand, its state (0 queued, 1 running) and the failed ones; the connector functions
-- whose definition carries the workflow's assembly.
CREATE TABLE IF NOT EXISTS WFCommands (
  CmdId         serial PRIMARY KEY,
  CmdDate       timestamp NOT NULL DEFAULT localtimestamp,
  CmdDefinition bytea     NOT NULL,
  State         smallint  NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS WFCommandsFailed (
  FailedId          serial PRIMARY KEY,
  CmdId             integer   NOT NULL,
  CmdDate           timestamp,
  CmdDefinition     bytea,
  State             smallint,
  FailedDescription text,
  FailedDate        timestamp NOT NULL DEFAULT localtimestamp
);
CREATE TABLE IF NOT EXISTS WFConnectorFunctions (
  FncId         integer PRIMARY KEY,
  FncDescription varchar(250),
  FncDefinition bytea NOT NULL           -- UTF-16 XML: Function/Definition/{dll (Base64), type, timeout}
);

-- [WF_CG_AddCommand] @pCmdDefinition
CREATE OR REPLACE FUNCTION wf_cg_addcommand(pcmddefinition bytea DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO WFCommands (CmdDefinition) VALUES (pcmddefinition);
END $$;

-- [WF_SV_ConnectorsFunctionsGetOne] @FncId
CREATE OR REPLACE FUNCTION wf_sv_connectorsfunctionsgetone(fncid integer DEFAULT NULL)
RETURNS TABLE("FncId" integer, "FncDefinition" bytea) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT f.FncId, f.FncDefinition FROM WFConnectorFunctions f WHERE f.FncId = wf_sv_connectorsfunctionsgetone.fncid;
END $$;

-- [WF_SV_CommandGetAll]: the queued commands, oldest first.
DROP FUNCTION IF EXISTS wf_sv_commandgetall();
CREATE OR REPLACE FUNCTION wf_sv_commandgetall()
RETURNS TABLE("CmdId" integer, "CmdDate" timestamp, "CmdDefinition" bytea, "State" tinyint) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT c.CmdId, c.CmdDate, c.CmdDefinition, c.State::tinyint FROM WFCommands c WHERE c.State = 0 ORDER BY c.CmdId;
END $$;

-- [WF_SV_CommandGetAllRunning]
DROP FUNCTION IF EXISTS wf_sv_commandgetallrunning();
CREATE OR REPLACE FUNCTION wf_sv_commandgetallrunning()
RETURNS TABLE("CmdId" integer, "CmdDate" timestamp, "CmdDefinition" bytea, "State" tinyint) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT c.CmdId, c.CmdDate, c.CmdDefinition, c.State::tinyint FROM WFCommands c WHERE c.State = 1 ORDER BY c.CmdId;
END $$;

-- [WF_SV_CommandSetState] @CmdId, @State
CREATE OR REPLACE FUNCTION wf_sv_commandsetstate(cmdid integer DEFAULT NULL, state smallint DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE WFCommands c SET State = wf_sv_commandsetstate.state WHERE c.CmdId = wf_sv_commandsetstate.cmdid;
END $$;

-- [WF_SV_CommandInsertFailed] @CmdId, @CmdDate, @CmdDefinition, @State, @FailedDescription
CREATE OR REPLACE FUNCTION wf_sv_commandinsertfailed(cmdid integer DEFAULT NULL, cmddate timestamp DEFAULT NULL, cmddefinition bytea DEFAULT NULL, state smallint DEFAULT NULL, faileddescription text DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO WFCommandsFailed (CmdId, CmdDate, CmdDefinition, State, FailedDescription) VALUES (cmdid, cmddate, cmddefinition, state, faileddescription);
END $$;

-- [WF_SV_CommandDelOne] @CmdId
CREATE OR REPLACE FUNCTION wf_sv_commanddelone(cmdid integer DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  DELETE FROM WFCommands c WHERE c.CmdId = wf_sv_commanddelone.cmdid;
END $$;
