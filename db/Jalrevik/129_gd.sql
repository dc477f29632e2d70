-- The core services' GD jobs (129 GDService over 011/013/121/122) on the user manager's tables (105).
-- Service windows (099 catalogue) and the ones a profile holds in an organization / operational unit (095).
CREATE TABLE IF NOT EXISTS UsrSvcWndDefinition (
  SvcWndId          integer      PRIMARY KEY,
  SvcWndDescription varchar(255) NOT NULL DEFAULT '',
  SvcWndType        varchar(50)  NOT NULL DEFAULT '',
  SvcWndDefinition  bytea
);
CREATE TABLE IF NOT EXISTS UsrSvcWnds (
  OrgId            varchar(50) NOT NULL,
  UoId             varchar(50) NOT NULL,
  ProfId           varchar(50) NOT NULL,
  SvcWndId         integer     NOT NULL,
  SvcWndOrder      integer,
  SvcWndDefinition bytea,
  Activo           boolean     NOT NULL DEFAULT true,
  PRIMARY KEY (OrgId, UoId, ProfId, SvcWndId)
);
-- the rights catalogue: each group's items with their default value (094 USR_RGT_*)
CREATE TABLE IF NOT EXISTS UsrRgtItems (
  GrpId           varchar(50)  NOT NULL,
  ItemId          varchar(50)  NOT NULL,
  ItemDescription varchar(255) NOT NULL DEFAULT '',
  ItemDefValue    varchar(255),
  PRIMARY KEY (GrpId, ItemId)
);
-- the users' activity log (104 USR_LG_*: UsrLogId, UsrId, LogEvent, LogDescription, LogDate)
CREATE TABLE IF NOT EXISTS UsrLogs (
  UsrLogId       serial       PRIMARY KEY,
  UsrId          varchar(50)  NOT NULL,
  LogEvent       varchar(255) NOT NULL DEFAULT '',
  LogDescription bytea,
  LogDate        timestamp(3) NOT NULL DEFAULT now()
);

-- [USR_SW_SvcsGetAllByProfByUOByOrg] @pProfId, @pUOId, @pOrgId: the profile's service windows in order (122).
CREATE OR REPLACE FUNCTION usr_sw_svcsgetallbyprofbyuobyorg(pprofid varchar DEFAULT NULL, puoid varchar DEFAULT NULL,
  porgid varchar DEFAULT NULL)
RETURNS TABLE("SvcWndId" integer, "SvcWndOrder" integer, "Activo" boolean, "SvcWndDescription" varchar,
              "SvcWndType" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT s.SvcWndId, s.SvcWndOrder, s.Activo, d.SvcWndDescription, d.SvcWndType
    FROM UsrSvcWnds s JOIN UsrSvcWndDefinition d ON d.SvcWndId = s.SvcWndId
    WHERE s.ProfId = pprofid AND s.UoId = puoid AND s.OrgId = porgid
    ORDER BY s.SvcWndOrder, s.SvcWndId;
END $$;

-- [USR_US_GetAllOrgUoProfByUserPngId] @pUsrId, @pPngId, @pVersionId: the user's organizations, units and
-- profiles (105 UsrGetAllOrgUoProf), with a process only the profiles that process holds (BprProfiles).
CREATE OR REPLACE FUNCTION usr_us_getallorguoprofbyuserpngid(pusrid varchar DEFAULT NULL, ppngid integer DEFAULT NULL,
  pversionid integer DEFAULT NULL)
RETURNS TABLE("OrgId" varchar, "OrgDescription" varchar, "UoId" varchar, "UoDescription" varchar,
              "OrgUoDescription" varchar, "ProfId" varchar, "ProfDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT pu.OrgId, o.OrgDescription, pu.UoId, uo.UoDescription, uo.UoDescription, pu.ProfId, p.ProfDescription
    FROM UsrOrgUoProfUsers pu
    JOIN UsrOrgDefinition o ON o.OrgId = pu.OrgId
    JOIN UsrUoDefinition uo ON uo.UoId = pu.UoId
    JOIN UsrProfDefinition p ON p.ProfId = pu.ProfId
    WHERE pu.UsrId = pusrid AND pu.Activo
      AND (ppngid IS NULL OR EXISTS (SELECT 1 FROM BprProfiles b WHERE b.PngId = ppngid
           AND (pversionid IS NULL OR b.VersionId = pversionid) AND b.PrfId = pu.ProfId))
    ORDER BY pu.OrgId, pu.UoId, pu.ProfId;
END $$;

-- [USR_PF_GetAllAddPropsByProfId_GrpId_ItemId] @pPrfId, @pGroupId, @pItemId (121 AddPropsDAC)
CREATE OR REPLACE FUNCTION usr_pf_getalladdpropsbyprofid_grpid_itemid(pprfid varchar DEFAULT NULL,
  pgroupid varchar DEFAULT NULL, pitemid varchar DEFAULT NULL)
RETURNS TABLE("ProfId" varchar, "GrpId" varchar, "ItemId" varchar, "ItemValue" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT a.ProfId, a.GrpId, a.ItemId, a.ItemValue FROM PrfAddProps a
    WHERE a.ProfId = pprfid AND a.GrpId = pgroupid AND a.ItemId = pitemid;
END $$;

-- [USR_US_GetAddDefPropByGrpByItem] @pGroupId, @pItemId: the item's default (121)
CREATE OR REPLACE FUNCTION usr_us_getadddefpropbygrpbyitem(pgroupid varchar DEFAULT NULL, pitemid varchar DEFAULT NULL)
RETURNS TABLE("GrpId" varchar, "ItemId" varchar, "ItemDefault" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT i.GrpId, i.ItemId, i.ItemDefault FROM ExtItems i WHERE i.GrpId = pgroupid AND i.ItemId = pitemid;
END $$;

-- [USR_US_GetOneAddPropByUsrByGrpByItem] @pUsrId, @pGroupId, @pItemId (121)
CREATE OR REPLACE FUNCTION usr_us_getoneaddpropbyusrbygrpbyitem(pusrid varchar DEFAULT NULL,
  pgroupid varchar DEFAULT NULL, pitemid varchar DEFAULT NULL)
RETURNS TABLE("UsrId" varchar, "GrpId" varchar, "ItemId" varchar, "ItemValue" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT a.UsrId, a.GrpId, a.ItemId, a.ItemValue FROM UsrAddProps a
    WHERE a.UsrId = pusrid AND a.GrpId = pgroupid AND a.ItemId = pitemid;
END $$;

-- [USR_RGT_RgtItemsGetOne] @pGrpId, @pItemId: the right item's default value (122 RightsDAC)
CREATE OR REPLACE FUNCTION usr_rgt_rgtitemsgetone(pgrpid varchar DEFAULT NULL, pitemid varchar DEFAULT NULL)
RETURNS TABLE("GrpId" varchar, "ItemId" varchar, "ItemDescription" varchar, "ItemDefValue" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT r.GrpId, r.ItemId, r.ItemDescription, r.ItemDefValue FROM UsrRgtItems r
    WHERE r.GrpId = pgrpid AND r.ItemId = pitemid;
END $$;

-- [USR_DG_AddUsrLog] @psUsrId, @psActivity, @poData: a row of the user's log (013's password change)
CREATE OR REPLACE FUNCTION usr_dg_addusrlog(psusrid varchar DEFAULT NULL, psactivity varchar DEFAULT NULL,
  podata bytea DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO UsrLogs (UsrId, LogEvent, LogDescription) VALUES (psusrid, psactivity, podata);
END $$;
