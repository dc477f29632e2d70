-- What the profile pages' Validate*.aspx ask before a change (096, 097 and 105 over the user manager's tables).

-- [USR_UT_ValidateUsersAssignedByProfUoOrg] @pOrgId, @pUoId, @pProfId: a row when users hold the profile in the Org/UO.
CREATE OR REPLACE FUNCTION usr_ut_validateusersassignedbyprofuoorg(porgid varchar DEFAULT NULL, puoid varchar DEFAULT NULL,
  pprofid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT pu.UsrId FROM UsrOrgUoProfUsers pu
    WHERE pu.OrgId = porgid AND pu.UoId = puoid AND pu.ProfId = pprofid AND pu.Activo LIMIT 1;
END $$;

-- [USR_UT_ValidateProcessAssignedByProfUoOrg] @pOrgId, @pUoId, @pProfId: a row when a process menu (BprProfiles) names
-- the profile in the Org/UO.
CREATE OR REPLACE FUNCTION usr_ut_validateprocessassignedbyprofuoorg(porgid varchar DEFAULT NULL, puoid varchar DEFAULT NULL,
  pprofid varchar DEFAULT NULL)
RETURNS TABLE("PngId" integer) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT b.PngId FROM BprProfiles b WHERE b.OrgId = porgid AND b.UoId = puoid AND b.PrfId = pprofid LIMIT 1;
END $$;

-- The users a profile gives to a vertical (097's verticals by profile); Validate is "VerticalId|ProfId|UsrId" as 138 encodes it.
CREATE TABLE IF NOT EXISTS VtlVerticalProfUsers (
  VerticalId integer     NOT NULL,
  ProfId     varchar(50) NOT NULL,
  UsrId      varchar(50) NOT NULL,
  Validate   varchar(255),
  PRIMARY KEY (VerticalId, ProfId, UsrId)
);

-- [VTL_PF_UserVerticalGetAll] every profile-vertical user with its Validate (097 IsDataBaseModificated).
CREATE OR REPLACE FUNCTION vtl_pf_userverticalgetall()
RETURNS TABLE("VerticalId" integer, "ProfId" varchar, "UsrId" varchar, "Validate" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT v.VerticalId, v.ProfId, v.UsrId, v.Validate FROM VtlVerticalProfUsers v ORDER BY v.VerticalId, v.ProfId, v.UsrId;
END $$;

-- [VTL_US_GetAllVerticalUsers] every vertical user with its type and Validate (105 IsDataBaseModificated).
CREATE OR REPLACE FUNCTION vtl_us_getallverticalusers()
RETURNS TABLE("VerticalId" integer, "UsrId" varchar, "UsrType" varchar, "Validate" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT v.VerticalId, v.UsrId, v.UsrType, v.Validate FROM VtlVerticalUsers v ORDER BY v.VerticalId, v.UsrId;
END $$;
