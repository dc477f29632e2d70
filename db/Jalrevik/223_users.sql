-- The user manager's user pages (105 UsrInterface, 104 UsrComponents) over the tables of
-- 090_usrmanager.sql. 105 drops every listed row whose UsrValidate it cannot read back (the licence).

-- [USR_US_GetAllByWhereExByUser] @pWhere, @pUsrId: the users (T-SQL WHERE text over UsrDefinition); with a
-- user, those who share one of his verticals
CREATE OR REPLACE FUNCTION usr_us_getallbywhereexbyuser(pwhere varchar DEFAULT NULL, pusrid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrGender" varchar, "UsrEMail" varchar,
              "UsrValidate" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE 'SELECT UsrDefinition.UsrId, UsrDefinition.UsrFirstName, UsrDefinition.UsrLastName, UsrDefinition.UsrGender,'
    || ' UsrDefinition.UsrEMail, UsrDefinition.UsrValidate FROM UsrDefinition WHERE ($1 IS NULL OR EXISTS (SELECT 1 FROM VtlVerticalUsers a'
    || ' JOIN VtlVerticalUsers b ON b.VerticalId = a.VerticalId WHERE a.UsrId = UsrDefinition.UsrId AND b.UsrId = $1))'
    || CASE WHEN COALESCE(pwhere, '') <> '' THEN ' AND (' || public.tsql(pwhere) || ')' ELSE '' END
    || ' ORDER BY UsrDefinition.UsrLastName, UsrDefinition.UsrId' USING pusrid;
END $$;

-- [USR_US_GetAllByWhereEx] @pWhere
CREATE OR REPLACE FUNCTION usr_us_getallbywhereex(pwhere varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrGender" varchar, "UsrEMail" varchar,
              "UsrValidate" varchar) LANGUAGE sql AS $$
  SELECT * FROM usr_us_getallbywhereexbyuser(pwhere, NULL);
$$;

-- [USR_US_GetAllEx]
CREATE OR REPLACE FUNCTION usr_us_getallex()
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrGender" varchar, "UsrEMail" varchar,
              "UsrValidate" varchar) LANGUAGE sql AS $$
  SELECT * FROM usr_us_getallbywhereexbyuser(NULL, NULL);
$$;

-- [USR_US_GetAllExByUser] @pUsrId
CREATE OR REPLACE FUNCTION usr_us_getallexbyuser(pusrid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrGender" varchar, "UsrEMail" varchar,
              "UsrValidate" varchar) LANGUAGE sql AS $$
  SELECT * FROM usr_us_getallbywhereexbyuser(NULL, COALESCE(pusrid, ''));
$$;

-- [USR_US_UpdateEx] @pUsrId, @pUsrFirstName, @pUsrLastName, @pUsrGender, @pUsrEMail, @pUsrDefinition, @pUsrValidate
CREATE OR REPLACE FUNCTION usr_us_updateex(pusrid varchar DEFAULT NULL, pusrfirstname varchar DEFAULT NULL,
  pusrlastname varchar DEFAULT NULL, pusrgender varchar DEFAULT NULL, pusremail varchar DEFAULT NULL,
  pusrdefinition bytea DEFAULT NULL, pusrvalidate varchar DEFAULT NULL)
RETURNS void LANGUAGE sql AS $$
  UPDATE UsrDefinition SET UsrFirstName = pusrfirstname, UsrLastName = pusrlastname, UsrGender = pusrgender,
    UsrEMail = pusremail, UsrDefinition = pusrdefinition, UsrValidate = pusrvalidate, UsrLastUpdate = now()
  WHERE UsrId = pusrid;
$$;

-- [USR_US_UpdatePicture] @pUsrId, @pUsrPicture
CREATE OR REPLACE FUNCTION usr_us_updatepicture(pusrid varchar DEFAULT NULL, pusrpicture bytea DEFAULT NULL)
RETURNS void LANGUAGE sql AS $$
  UPDATE UsrDefinition SET UsrPicture = pusrpicture, UsrLastUpdate = now() WHERE UsrId = pusrid;
$$;

-- [USR_LG_GetAllByUsrIdDatesEx] @pUsrId, @pFechaDesde, @pFechaHasta: the user's log (104 reads columns 0-4)
CREATE OR REPLACE FUNCTION usr_lg_getallbyusriddatesex(pusrid varchar DEFAULT NULL, pfechadesde timestamp DEFAULT NULL,
  pfechahasta timestamp DEFAULT NULL)
RETURNS TABLE("UsrLogId" integer, "UsrId" varchar, "LogEvent" varchar, "LogDescription" bytea, "LogDate" timestamp(3))
LANGUAGE sql AS $$
  SELECT UsrLogId, UsrId, LogEvent, LogDescription, LogDate FROM UsrLogs
  WHERE UsrId = pusrid AND LogDate BETWEEN pfechadesde AND pfechahasta ORDER BY LogDate, UsrLogId;
$$;

-- [USR_MSV_GetAllOrg]: the active organizations (100 massive creation and directory import)
CREATE OR REPLACE FUNCTION usr_msv_getallorg()
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar) LANGUAGE sql AS $$
  SELECT OrgId, OrgDescription FROM UsrOrgDefinition WHERE Activo ORDER BY OrgId;
$$;

-- [USR_MSV_GetAllUoByOrg] @pOrgId: the organization's active operational units
CREATE OR REPLACE FUNCTION usr_msv_getalluobyorg(porgid varchar DEFAULT NULL)
RETURNS TABLE("UoId" varchar, "UoDescription" varchar) LANGUAGE sql AS $$
  SELECT u.UoId, u.UoDescription FROM UsrOrgUos ou JOIN UsrUoDefinition u ON u.UoId = ou.UoId
  WHERE ou.OrgId = porgid AND ou.Activo AND u.Activo ORDER BY u.UoId;
$$;

-- [USR_MSV_GetAllPrfByUo] @pUoId, @pOrgId: the active profiles of the organization / operational unit
CREATE OR REPLACE FUNCTION usr_msv_getallprfbyuo(puoid varchar DEFAULT NULL, porgid varchar DEFAULT NULL)
RETURNS TABLE("ProfId" varchar, "ProfDescription" varchar) LANGUAGE sql AS $$
  SELECT p.ProfId, p.ProfDescription FROM UsrOrgUoProf op JOIN UsrProfDefinition p ON p.ProfId = op.ProfId
  WHERE op.OrgId = porgid AND op.UoId = puoid AND op.Activo AND p.Activo ORDER BY p.ProfId;
$$;

-- a user's delegates (105 USR_DLG_*, USR_US_*DelegateByUsr)
CREATE TABLE IF NOT EXISTS UsrDelegates (
  UsrId         varchar(50) NOT NULL,
  UsrIdDelegate varchar(50) NOT NULL,
  Activo        boolean     NOT NULL DEFAULT true,
  PRIMARY KEY (UsrId, UsrIdDelegate)
);

-- [USR_DLG_GetAllNoDelegatesByUsrByWhere] @pUsrId, @pWhere: the users who are not the user's active delegates
-- (T-SQL WHERE text over UsrDefinition)
CREATE OR REPLACE FUNCTION usr_dlg_getallnodelegatesbyusrbywhere(pusrid varchar DEFAULT NULL, pwhere varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrGender" varchar, "UsrEMail" varchar,
              "UsrValidate" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY EXECUTE 'SELECT UsrDefinition.UsrId, UsrDefinition.UsrFirstName, UsrDefinition.UsrLastName, UsrDefinition.UsrGender,'
    || ' UsrDefinition.UsrEMail, UsrDefinition.UsrValidate FROM UsrDefinition WHERE UsrDefinition.UsrId <> $1 AND NOT EXISTS (SELECT 1'
    || ' FROM UsrDelegates d WHERE d.UsrId = $1 AND d.UsrIdDelegate = UsrDefinition.UsrId AND d.Activo)'
    || CASE WHEN COALESCE(pwhere, '') <> '' THEN ' AND (' || public.tsql(pwhere) || ')' ELSE '' END
    || ' ORDER BY UsrDefinition.UsrLastName, UsrDefinition.UsrId' USING pusrid;
END $$;

-- [USR_DLG_GetAllNoDelegatesByUsr] @pUsrId
CREATE OR REPLACE FUNCTION usr_dlg_getallnodelegatesbyusr(pusrid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "UsrFirstName" varchar, "UsrLastName" varchar, "UsrGender" varchar, "UsrEMail" varchar,
              "UsrValidate" varchar) LANGUAGE sql AS $$
  SELECT * FROM usr_dlg_getallnodelegatesbyusrbywhere(pusrid, NULL);
$$;
