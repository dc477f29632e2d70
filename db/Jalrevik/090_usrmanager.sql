-- The user manager's tables (105 UsrInterface, 091 organizations, 101 operational units, 092 profiles,
-- 094 rights, 097 profile users, 108 verticals) and the procedures over them that the login (048/049), the
-- core services (121/122/144, 009, 013, 030, 120) and the portal's service (059) call. The user manager's
-- services (DigitalGate, Usuario, User, SSO_SECURITY, Jalrevik) share this database.
-- UsrDefinition/ProfDefinition/UoDefinition hold Unicode (UTF-16) XML bytes; UsrPwd holds the password
-- shielded by 114 DorteRen.ShieldData; UsrValidate the user's state as 105 encrypts it.
CREATE TABLE IF NOT EXISTS UsrDefinition (
  UsrId             varchar(50)  PRIMARY KEY,
  UsrPwd            varchar(255),
  UsrFirstName      varchar(100) NOT NULL DEFAULT '',
  UsrLastName       varchar(100) NOT NULL DEFAULT '',
  UsrGender         varchar(1)   NOT NULL DEFAULT '',
  UsrEMail          varchar(255) NOT NULL DEFAULT '',
  UsrPicture        bytea,
  UsrPicContentType varchar(100),
  UsrDefinition     bytea,
  UsrDate           timestamp(3) NOT NULL DEFAULT now(),
  UsrLastUpdate     timestamp(3) NOT NULL DEFAULT now(),
  UsrValidate       varchar(255)
);
CREATE TABLE IF NOT EXISTS UsrOrgDefinition (
  OrgId          varchar(50)  PRIMARY KEY,
  OrgDescription varchar(255) NOT NULL DEFAULT '',
  OrgDefinition  bytea,
  Activo         boolean      NOT NULL DEFAULT true
);
-- 091 writes the organization's definition as Unicode (UTF-16) XML bytes, as the other definitions
DO $$ BEGIN
  IF (SELECT data_type FROM information_schema.columns WHERE table_schema = current_schema()
      AND table_name = 'usrorgdefinition' AND column_name = 'orgdefinition') = 'text' THEN
    ALTER TABLE UsrOrgDefinition ALTER COLUMN OrgDefinition TYPE bytea USING NULL;
  END IF;
END $$;
CREATE TABLE IF NOT EXISTS UsrUoDefinition (
  UoId          varchar(50)  PRIMARY KEY,
  UoDescription varchar(255) NOT NULL DEFAULT '',
  UoDefinition  bytea,
  Activo        boolean      NOT NULL DEFAULT true
);
-- operational units of an organization (102)
CREATE TABLE IF NOT EXISTS UsrOrgUos (
  OrgId  varchar(50) NOT NULL,
  UoId   varchar(50) NOT NULL,
  Activo boolean     NOT NULL DEFAULT true,
  PRIMARY KEY (OrgId, UoId)
);
-- the UO's own name in an organization (102 OrgUoDescription) on the Org-UO link
ALTER TABLE UsrOrgUos ADD COLUMN IF NOT EXISTS OrgUoDescription varchar(255) NOT NULL DEFAULT '';
CREATE TABLE IF NOT EXISTS UsrProfDefinition (
  ProfId          varchar(50)  PRIMARY KEY,
  ProfDescription varchar(255) NOT NULL DEFAULT '',
  ProfDefinition  bytea,
  ProfParent      varchar(50)  NOT NULL DEFAULT '',
  ProfIsPosition  integer      NOT NULL DEFAULT 0,
  Activo          boolean      NOT NULL DEFAULT true
);
-- the organization / operational unit pairs a profile works in (091, 092, 096)
CREATE TABLE IF NOT EXISTS UsrOrgUoProf (
  OrgId      varchar(50) NOT NULL,
  UoId       varchar(50) NOT NULL,
  ProfId     varchar(50) NOT NULL,
  OrgDefault integer     NOT NULL DEFAULT 0,
  Activo     boolean     NOT NULL DEFAULT true,
  PRIMARY KEY (OrgId, UoId, ProfId)
);
-- the users of a profile in an organization / operational unit (097); OrgDefault 1: the user's default
CREATE TABLE IF NOT EXISTS UsrOrgUoProfUsers (
  OrgId      varchar(50) NOT NULL,
  UoId       varchar(50) NOT NULL,
  ProfId     varchar(50) NOT NULL,
  UsrId      varchar(50) NOT NULL,
  OrgDefault integer     NOT NULL DEFAULT 0,
  Activo     boolean     NOT NULL DEFAULT true,
  PRIMARY KEY (OrgId, UoId, ProfId, UsrId)
);
-- the organization / operational unit / profile a user logs in with (105 UsrSetLoginDefault)
CREATE TABLE IF NOT EXISTS UsrLoginDefault (
  UsrId  varchar(50) PRIMARY KEY,
  OrgId  varchar(50) NOT NULL,
  UoId   varchar(50) NOT NULL,
  ProfId varchar(50) NOT NULL
);
-- a profile's rights: groups (a tool, USRSEC, BPW, ...) and their items with the value granted (094)
CREATE TABLE IF NOT EXISTS UsrPrfRgtGroups (
  PrfId          varchar(50)  NOT NULL,
  GrpId          varchar(50)  NOT NULL,
  GrpDescription varchar(255) NOT NULL DEFAULT '',
  PRIMARY KEY (PrfId, GrpId)
);
CREATE TABLE IF NOT EXISTS UsrPrfRgtItems (
  PrfId           varchar(50)  NOT NULL,
  GrpId           varchar(50)  NOT NULL,
  ItemId          varchar(50)  NOT NULL,
  ItemDescription varchar(255) NOT NULL DEFAULT '',
  ItemDefValue    varchar(255),
  ItemType        varchar(50),
  ItemUsrId       varchar(50),
  PRIMARY KEY (PrfId, GrpId, ItemId)
);
-- verticals (licensed product lines, 108) and the users assigned to them; Validate is
-- "VerticalId|UsrId|UsrType" as 138 encodes it
CREATE TABLE IF NOT EXISTS VtlVerticals (
  VerticalId  integer      PRIMARY KEY,
  Name        varchar(100) NOT NULL DEFAULT '',
  Description varchar(255) NOT NULL DEFAULT ''
);
CREATE TABLE IF NOT EXISTS VtlVerticalUsers (
  VerticalId integer      NOT NULL,
  UsrId      varchar(50)  NOT NULL,
  UsrType    varchar(50)  NOT NULL DEFAULT '',
  Validate   varchar(255),
  PRIMARY KEY (VerticalId, UsrId)
);

-- [USR_DG_GetOneUsr] @pUsrId: the user's row (144 login, 013 password change, 009, 030, 120).
CREATE OR REPLACE FUNCTION usr_dg_getoneusr(pusrid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrPwd" varchar, "UsrFirstName" varchar, "UsrLastName" varchar,
              "UsrGender" varchar, "UsrEMail" varchar, "UsrPicture" bytea, "UsrPicContentType" varchar,
              "UsrDefinition" bytea, "UsrDate" timestamp(3), "UsrLastUpdate" timestamp(3), "UsrValidate" varchar)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT u.UsrId, u.UsrPwd, u.UsrFirstName, u.UsrLastName, u.UsrGender, u.UsrEMail, u.UsrPicture,
    u.UsrPicContentType, u.UsrDefinition, u.UsrDate, u.UsrLastUpdate, u.UsrValidate
    FROM UsrDefinition u WHERE u.UsrId = pusrid;
END $$;

-- [USR_US_GetOneUsr] @pUsrId: the same row, UsrPwd second (105 UsrGetOneUser reads column 1 as the password).
CREATE OR REPLACE FUNCTION usr_us_getoneusr(pusrid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrPwd" varchar, "UsrFirstName" varchar, "UsrLastName" varchar,
              "UsrGender" varchar, "UsrEMail" varchar, "UsrPicture" bytea, "UsrPicContentType" varchar,
              "UsrDefinition" bytea, "UsrDate" timestamp(3), "UsrLastUpdate" timestamp(3))
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT u.UsrId, u.UsrPwd, u.UsrFirstName, u.UsrLastName, u.UsrGender, u.UsrEMail, u.UsrPicture,
    u.UsrPicContentType, u.UsrDefinition, u.UsrDate, u.UsrLastUpdate
    FROM UsrDefinition u WHERE u.UsrId = pusrid;
END $$;

-- [USER_USR_GetOneDefinition] @pUsrId: the user's definition XML (account, languages, passwords).
CREATE OR REPLACE FUNCTION user_usr_getonedefinition(pusrid varchar DEFAULT NULL)
RETURNS TABLE("UsrDefinition" bytea) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT u.UsrDefinition FROM UsrDefinition u WHERE u.UsrId = pusrid;
END $$;

-- [USR_US_UpdateDefinition] @pUsrId, @pUsrDefinition
CREATE OR REPLACE FUNCTION usr_us_updatedefinition(pusrid varchar DEFAULT NULL, pusrdefinition bytea DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE UsrDefinition SET UsrDefinition = pusrdefinition, UsrLastUpdate = now() WHERE UsrId = pusrid;
END $$;

-- [USER_USR_UpdatePassword] @pUsrId, @pUsrPassword (shielded)
CREATE OR REPLACE FUNCTION user_usr_updatepassword(pusrid varchar DEFAULT NULL, pusrpassword varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE UsrDefinition SET UsrPwd = pusrpassword, UsrLastUpdate = now() WHERE UsrId = pusrid;
END $$;

-- [USR_PF_GetOne] @pPrfId: the profile's row (092 GetOne deserializes it as Profiles/Profile).
CREATE OR REPLACE FUNCTION usr_pf_getone(pprfid varchar DEFAULT NULL)
RETURNS TABLE("ProfId" varchar, "ProfDescription" varchar, "ProfDefinition" bytea, "ProfParent" varchar,
              "ProfIsPosition" integer) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT p.ProfId, p.ProfDescription, p.ProfDefinition, p.ProfParent, p.ProfIsPosition
    FROM UsrProfDefinition p WHERE p.ProfId = pprfid;
END $$;

-- [USR_PF_GetRightAccessByProf] @PrfId, @ObjectType, @ObjectName: the value the profile holds for the
-- right (group ObjectType, item ObjectName); 094 reads the first column, 009 ItemDefValue.
CREATE OR REPLACE FUNCTION usr_pf_getrightaccessbyprof(prfid varchar DEFAULT NULL, objecttype varchar DEFAULT NULL,
  objectname varchar DEFAULT NULL)
RETURNS TABLE("ItemDefValue" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT r.ItemDefValue FROM UsrPrfRgtItems r
    WHERE r.PrfId = usr_pf_getrightaccessbyprof.prfid AND r.GrpId = objecttype AND r.ItemId = objectname;
END $$;

-- [USR_PF_OrgUoProfExists] @pUsrId, @pProfId, @pUOId, @pOrgId: a row when the user holds the profile in
-- the organization and operational unit.
CREATE OR REPLACE FUNCTION usr_pf_orguoprofexists(pusrid varchar DEFAULT NULL, pprofid varchar DEFAULT NULL,
  puoid varchar DEFAULT NULL, porgid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT pu.UsrId FROM UsrOrgUoProfUsers pu
    WHERE pu.UsrId = pusrid AND pu.ProfId = pprofid AND pu.UoId = puoid AND pu.OrgId = porgid AND pu.Activo;
END $$;

-- [USR_US_ProfGetDefaultProfile] @pUsrId, @pOrgDefault: the user's organization, operational unit and
-- profile marked with that OrgDefault value (121 ServiceDAC, 144).
CREATE OR REPLACE FUNCTION usr_us_profgetdefaultprofile(pusrid varchar DEFAULT NULL, porgdefault integer DEFAULT 1)
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar,
              "PrfId" varchar, "PrfDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT pu.OrgId, o.OrgDescription, pu.UoId, uo.UoDescription, pu.ProfId, p.ProfDescription
    FROM UsrOrgUoProfUsers pu
    JOIN UsrOrgDefinition o ON o.OrgId = pu.OrgId
    JOIN UsrUoDefinition uo ON uo.UoId = pu.UoId
    JOIN UsrProfDefinition p ON p.ProfId = pu.ProfId
    WHERE pu.UsrId = pusrid AND pu.OrgDefault = porgdefault AND pu.Activo
    ORDER BY pu.OrgId, pu.UoId, pu.ProfId;
END $$;

-- [USR_LD_OrgUoProfGetDefaultByUsrId] @pUsrId: the user's login default with its descriptions (105
-- UsrGetLoginDefault: the login's //LoginDefault, the portal's organization part).
CREATE OR REPLACE FUNCTION usr_ld_orguoprofgetdefaultbyusrid(pusrid varchar DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "OrgUoDescription" varchar,
              "ProfId" varchar, "ProfDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT d.OrgId, o.OrgDescription, d.UoId, uo.UoDescription, d.ProfId, p.ProfDescription
    FROM UsrLoginDefault d
    JOIN UsrOrgDefinition o ON o.OrgId = d.OrgId
    JOIN UsrUoDefinition uo ON uo.UoId = d.UoId
    JOIN UsrProfDefinition p ON p.ProfId = d.ProfId
    WHERE d.UsrId = pusrid;
END $$;

-- [USR_LD_OrgUoProfSetDefaultByUsrId] @pOrgId, @pUoId, @pProfId, @pUsrId
CREATE OR REPLACE FUNCTION usr_ld_orguoprofsetdefaultbyusrid(porgid varchar DEFAULT NULL, puoid varchar DEFAULT NULL,
  pprofid varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO UsrLoginDefault (UsrId, OrgId, UoId, ProfId) VALUES (pusrid, porgid, puoid, pprofid)
    ON CONFLICT (UsrId) DO UPDATE SET OrgId = EXCLUDED.OrgId, UoId = EXCLUDED.UoId, ProfId = EXCLUDED.ProfId;
END $$;

-- [VTL_US_GetAllVerticalsByUser] @pUsrId: the user's verticals (108 checks each Validate).
CREATE OR REPLACE FUNCTION vtl_us_getallverticalsbyuser(pusrid varchar DEFAULT NULL)
RETURNS TABLE("VerticalId" integer, "UsrId" varchar, "UsrType" varchar, "Validate" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT v.VerticalId, v.UsrId, v.UsrType, v.Validate FROM VtlVerticalUsers v WHERE v.UsrId = pusrid
    ORDER BY v.VerticalId;
END $$;

-- [USR_RGT_RgtGetOneValueByUser] @pUsrId, @pGroupId, @pItemId: the value of the right on the profile the
-- user logs in with (094 RightsGetOneValueByUser).
CREATE OR REPLACE FUNCTION usr_rgt_rgtgetonevaluebyuser(pusrid varchar DEFAULT NULL, pgroupid varchar DEFAULT NULL,
  pitemid varchar DEFAULT NULL)
RETURNS TABLE("ItemDefValue" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT r.ItemDefValue FROM UsrLoginDefault d
    JOIN UsrPrfRgtItems r ON r.PrfId = d.ProfId AND r.GrpId = pgroupid AND r.ItemId = pitemid
    WHERE d.UsrId = pusrid;
END $$;

-- [USR_US_UpdatePwd] @pUsrId, @pUsrPwd (shielded): 013's password change.
CREATE OR REPLACE FUNCTION usr_us_updatepwd(pusrid varchar DEFAULT NULL, pusrpwd varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE UsrDefinition SET UsrPwd = pusrpwd, UsrLastUpdate = now() WHERE UsrId = pusrid;
END $$;
