-- The Jalrevik SOAP port (154: BPDSync/Jalrevik2001BP.ASP, CnnSync/Jalrevik2001Cnn.ASP) and the
-- installer helper 024 (database /JalrevikDB:BpRepository): the connector functions and the
-- synchronization user the deployer (015) and 024 log in with.

-- The sync user of a fresh installation (README, "Start the programs").
INSERT INTO BPD_SyncUsers (UsrId, UsrPwd) VALUES ('sync', 'sync') ON CONFLICT DO NOTHING;

-- Connector functions: FncDefinition holds the <Function> XML as UTF-16 bytes (024 frmMain.cs).
CREATE TABLE IF NOT EXISTS BprFunctions (
  FncId          serial        PRIMARY KEY,
  FncConType     varchar(50),
  FncCategory    varchar(200),
  FncVersion     varchar(50),
  FncDescription varchar(500),
  FncDefinition  bytea
);
-- The names as declared: 024 /X reads SELECT * as DataSet XML by them (the SQL Server stand-in reports a comment
-- that spells the column's name as its name).
COMMENT ON COLUMN BprFunctions.FncId IS 'FncId';
COMMENT ON COLUMN BprFunctions.FncConType IS 'FncConType';
COMMENT ON COLUMN BprFunctions.FncCategory IS 'FncCategory';
COMMENT ON COLUMN BprFunctions.FncVersion IS 'FncVersion';
COMMENT ON COLUMN BprFunctions.FncDescription IS 'FncDescription';
COMMENT ON COLUMN BprFunctions.FncDefinition IS 'FncDefinition';

-- [BPD_SZ_FunctionAdd] @UsrId, @UsrPwd, @FncConType, @FncCategory, @FncVersion, @FncDescription: the new FncId.
CREATE OR REPLACE FUNCTION bpd_sz_functionadd(usrid varchar DEFAULT NULL, usrpwd varchar DEFAULT NULL,
  fnccontype varchar DEFAULT NULL, fnccategory varchar DEFAULT NULL, fncversion varchar DEFAULT NULL,
  fncdescription varchar DEFAULT NULL)
RETURNS TABLE("FncId" integer) LANGUAGE plpgsql AS $$
BEGIN
  PERFORM bpd_sz_connect(usrid, usrpwd);
  RETURN QUERY INSERT INTO BprFunctions (FncConType, FncCategory, FncVersion, FncDescription, FncDefinition)
    VALUES (fnccontype, fnccategory, fncversion, fncdescription, ''::bytea) RETURNING BprFunctions.FncId;
END $$;

-- [BPD_SZ_FunctionGetOne] @UsrId, @UsrPwd, @FncId: the function's definition.
CREATE OR REPLACE FUNCTION bpd_sz_functiongetone(usrid varchar DEFAULT NULL, usrpwd varchar DEFAULT NULL,
  fncid integer DEFAULT NULL)
RETURNS TABLE("FncDefinition" bytea) LANGUAGE plpgsql AS $$
BEGIN
  PERFORM bpd_sz_connect(usrid, usrpwd);
  RETURN QUERY SELECT f.FncDefinition FROM BprFunctions f WHERE f.FncId = bpd_sz_functiongetone.fncid;
END $$;

-- [BPD_SZ_FunctionUpdateDefinition] @UsrId, @UsrPwd, @FncId, @FncDefinition
CREATE OR REPLACE FUNCTION bpd_sz_functionupdatedefinition(usrid varchar DEFAULT NULL, usrpwd varchar DEFAULT NULL,
  fncid integer DEFAULT NULL, fncdefinition bytea DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  PERFORM bpd_sz_connect(usrid, usrpwd);
  UPDATE BprFunctions f SET FncDefinition = bpd_sz_functionupdatedefinition.fncdefinition
    WHERE f.FncId = bpd_sz_functionupdatedefinition.fncid;
END $$;

-- [BPD_SZ_OrganizationGetAll]: the active organization / operational unit pairs of the user manager
-- (database Jalrevik, db/Jalrevik/090_usrmanager.sql), as 024 and the port's OrganizationsGetAll list them.
CREATE OR REPLACE FUNCTION bpd_sz_organizationgetall()
RETURNS TABLE("OrgId" varchar, "OrgUoId" varchar, "OrgDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT o.OrgId, ou.UoId, o.OrgDescription
    FROM jalrevik.UsrOrgUos ou JOIN jalrevik.UsrOrgDefinition o ON o.OrgId = ou.OrgId
    WHERE ou.Activo AND o.Activo ORDER BY o.OrgId, ou.UoId;
END $$;
