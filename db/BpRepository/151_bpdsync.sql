-- Process repository of the designer's synchronization (151 BPDSynchronization.Engine, called by the
-- designer service 047 and, through it, by the deployer 015): process ids, process versions, their
-- BPMN nets and business rule states. Procedures are called with positional arguments.

CREATE SEQUENCE IF NOT EXISTS bpd_pngid_seq;

-- Users allowed to synchronize processes (the deployer's "sync admin"); none until added.
CREATE TABLE IF NOT EXISTS BPD_SyncUsers (
  UsrId   varchar(50)  PRIMARY KEY,
  UsrPwd  varchar(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS BPD_BusinessProcess (
  PngId          integer      NOT NULL,
  VersionId      integer      NOT NULL,
  PngDescription varchar(500),
  PngDefinition  text,
  ServerId       varchar(500),
  VersionActive  integer      NOT NULL DEFAULT 1,
  UsrId          varchar(50),
  CreateDate     timestamp    NOT NULL DEFAULT now(),
  PRIMARY KEY (PngId, VersionId)
);

CREATE TABLE IF NOT EXISTS BPD_BusinessProcessBPMN (
  Id                 serial PRIMARY KEY,
  PngId              integer NOT NULL,
  VersionId          integer NOT NULL,
  NetId              varchar(50),
  ParentNetId        varchar(50),
  PbpxDefinition     text,
  PbpxDefinitionDiag text,
  StartLinks         text,
  ProcessName        varchar(500),
  LevelNet           integer
);

CREATE TABLE IF NOT EXISTS BPD_BusinessRulesState (
  BrId      integer NOT NULL,
  PngId     integer NOT NULL,
  ProdId    integer NOT NULL,
  VersionId integer NOT NULL,
  SstId     integer NOT NULL
);

-- [BPD_SZ_Connect] @UsrId, @UsrPwd: the user's id, or an error for an unknown user or wrong password.
CREATE OR REPLACE FUNCTION bpd_sz_connect(usrid varchar DEFAULT NULL, usrpwd varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar) LANGUAGE plpgsql AS $$
BEGIN
  IF NOT EXISTS (SELECT 1 FROM BPD_SyncUsers u WHERE u.UsrId = bpd_sz_connect.usrid AND u.UsrPwd = bpd_sz_connect.usrpwd) THEN
    RAISE EXCEPTION 'Usuario o contraseña de sincronización inválidos.';
  END IF;
  RETURN QUERY SELECT bpd_sz_connect.usrid;
END $$;

-- [BPD_SZ_BusinessProcessGetNewPngId] @UsrId, @UsrPwd: the next process id for a valid user.
CREATE OR REPLACE FUNCTION bpd_sz_businessprocessgetnewpngid(usrid varchar DEFAULT NULL, usrpwd varchar DEFAULT NULL)
RETURNS TABLE("PngId" integer) LANGUAGE plpgsql AS $$
BEGIN
  PERFORM bpd_sz_connect(usrid, usrpwd);
  RETURN QUERY SELECT nextval('bpd_pngid_seq')::integer;
END $$;

-- [BPD_SZ_BusinessProcessAdd] @UsrId, @UsrPwd, @PngId, @VersionId, @PngDescription, @PngDefinition, @ServerId, @VersionActive
CREATE OR REPLACE FUNCTION bpd_sz_businessprocessadd(usrid varchar DEFAULT NULL, usrpwd varchar DEFAULT NULL,
  pngid integer DEFAULT NULL, versionid integer DEFAULT NULL, pngdescription varchar DEFAULT NULL,
  pngdefinition text DEFAULT NULL, serverid varchar DEFAULT NULL, versionactive integer DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  PERFORM bpd_sz_connect(usrid, usrpwd);
  IF versionactive = 1 THEN
    UPDATE BPD_BusinessProcess p SET VersionActive = 0 WHERE p.PngId = bpd_sz_businessprocessadd.pngid;
  END IF;
  INSERT INTO BPD_BusinessProcess (PngId, VersionId, PngDescription, PngDefinition, ServerId, VersionActive, UsrId)
  VALUES (pngid, versionid, pngdescription, pngdefinition, serverid, coalesce(versionactive, 0), usrid)
  ON CONFLICT ON CONSTRAINT bpd_businessprocess_pkey DO UPDATE SET PngDescription = EXCLUDED.PngDescription,
    PngDefinition = EXCLUDED.PngDefinition, ServerId = EXCLUDED.ServerId, VersionActive = EXCLUDED.VersionActive,
    UsrId = EXCLUDED.UsrId;
END $$;

-- [BPD_SZ_BusinessRulesStateAdd] @BrId, @PngId, @ProdId, @VersionId, @SstId
CREATE OR REPLACE FUNCTION bpd_sz_businessrulesstateadd(brid integer DEFAULT NULL, pngid integer DEFAULT NULL,
  prodid integer DEFAULT NULL, versionid integer DEFAULT NULL, sstid integer DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO BPD_BusinessRulesState (BrId, PngId, ProdId, VersionId, SstId) VALUES (brid, pngid, prodid, versionid, sstid);
END $$;

-- [BPD_SZ_BusinessProcessBPMNDel] @PngId, @VersionId
CREATE OR REPLACE FUNCTION bpd_sz_businessprocessbpmndel(pngid integer DEFAULT NULL, versionid integer DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  DELETE FROM BPD_BusinessProcessBPMN b WHERE b.PngId = bpd_sz_businessprocessbpmndel.pngid
    AND b.VersionId = bpd_sz_businessprocessbpmndel.versionid;
END $$;

-- [BPD_SZ_BusinessProcessBPMNAdd] @PngId, @VersionId, @PbpxDefinition, @PbpxDefinitionDiag, @StartLinks, @NetId, @ParentNetId, @ProcessName, @LevelNet
CREATE OR REPLACE FUNCTION bpd_sz_businessprocessbpmnadd(pngid integer DEFAULT NULL, versionid integer DEFAULT NULL,
  pbpxdefinition text DEFAULT NULL, pbpxdefinitiondiag text DEFAULT NULL, startlinks text DEFAULT NULL,
  netid varchar DEFAULT NULL, parentnetid varchar DEFAULT NULL, processname varchar DEFAULT NULL, levelnet integer DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO BPD_BusinessProcessBPMN (PngId, VersionId, NetId, ParentNetId, PbpxDefinition, PbpxDefinitionDiag, StartLinks, ProcessName, LevelNet)
  VALUES (pngid, versionid, netid, parentnetid, pbpxdefinition, pbpxdefinitiondiag, startlinks, processname, levelnet);
END $$;
