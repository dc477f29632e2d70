-- Database JalrevikAnalyze: the analytics copy of the profile users (096/097 keep it beside UsrOrgUoProfUsers: a row a
-- user, profile, organization and unit, with the descriptions the reports show).
CREATE TABLE IF NOT EXISTS Users (
  UsrId          varchar(50)  NOT NULL,
  PrfId          varchar(50)  NOT NULL,
  UoId           varchar(50)  NOT NULL,
  OrgId          varchar(50)  NOT NULL,
  UsrDescription varchar(255) NOT NULL DEFAULT '',
  PrfDescription varchar(255) NOT NULL DEFAULT '',
  OrgDescription varchar(255) NOT NULL DEFAULT '',
  Activo         boolean      NOT NULL DEFAULT true,
  PRIMARY KEY (UsrId, PrfId, UoId, OrgId)
);

-- [USR_US_UserGetAllByProfFromJalrevikAnalyze] @pProfId
CREATE OR REPLACE FUNCTION usr_us_usergetallbyproffromjalrevikanalyze(pprofid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "PrfId" varchar, "UoId" varchar, "OrgId" varchar, "UsrDescription" varchar, "PrfDescription" varchar,
              "OrgDescription" varchar, "Activo" boolean) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT u.UsrId, u.PrfId, u.UoId, u.OrgId, u.UsrDescription, u.PrfDescription, u.OrgDescription, u.Activo
    FROM Users u WHERE u.PrfId = pprofid ORDER BY u.OrgId, u.UoId, u.UsrId;
END $$;

-- [USR_US_Add] / [USR_US_Update] @pUsrId, @pPrfId, @pUoId, @pOrgId, @pUsrDescription, @pPrfDescription, @pOrgDescription, @pActivo
CREATE OR REPLACE FUNCTION usr_us_add(pusrid varchar DEFAULT NULL, pprfid varchar DEFAULT NULL, puoid varchar DEFAULT NULL,
  porgid varchar DEFAULT NULL, pusrdescription varchar DEFAULT NULL, pprfdescription varchar DEFAULT NULL,
  porgdescription varchar DEFAULT NULL, pactivo boolean DEFAULT true)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO Users (UsrId, PrfId, UoId, OrgId, UsrDescription, PrfDescription, OrgDescription, Activo)
    VALUES (pusrid, pprfid, puoid, porgid, COALESCE(pusrdescription, ''), COALESCE(pprfdescription, ''), COALESCE(porgdescription, ''),
            COALESCE(pactivo, true))
    ON CONFLICT (UsrId, PrfId, UoId, OrgId) DO UPDATE SET UsrDescription = EXCLUDED.UsrDescription,
      PrfDescription = EXCLUDED.PrfDescription, OrgDescription = EXCLUDED.OrgDescription, Activo = EXCLUDED.Activo;
END $$;
CREATE OR REPLACE FUNCTION usr_us_update(pusrid varchar DEFAULT NULL, pprfid varchar DEFAULT NULL, puoid varchar DEFAULT NULL,
  porgid varchar DEFAULT NULL, pusrdescription varchar DEFAULT NULL, pprfdescription varchar DEFAULT NULL,
  porgdescription varchar DEFAULT NULL, pactivo boolean DEFAULT true)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE Users SET UsrDescription = COALESCE(pusrdescription, ''), PrfDescription = COALESCE(pprfdescription, ''),
    OrgDescription = COALESCE(porgdescription, ''), Activo = COALESCE(pactivo, true)
    WHERE UsrId = pusrid AND PrfId = pprfid AND UoId = puoid AND OrgId = porgid;
END $$;

-- [USR_US_Delete]: called with no parameters (rows are deactivated through the update).
CREATE OR REPLACE FUNCTION usr_us_delete()
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
END $$;
