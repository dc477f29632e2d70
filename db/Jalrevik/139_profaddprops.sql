-- Extended properties (139 Jalrevik.ProfAddProps): the catalogue of groups and items (Tools/AddProps,
-- 100's USR_EXT_* procedures) and the values set for a profile or a user.
CREATE TABLE IF NOT EXISTS ExtGroups (
  GrpId          varchar(50)  PRIMARY KEY,
  GrpDescription varchar(255) NOT NULL DEFAULT ''
);
CREATE TABLE IF NOT EXISTS ExtItems (
  GrpId           varchar(50)  NOT NULL REFERENCES ExtGroups(GrpId) ON DELETE CASCADE,
  ItemId          varchar(50)  NOT NULL,
  ItemDescription varchar(255) NOT NULL DEFAULT '',
  ItemDefault     varchar(255),
  PRIMARY KEY (GrpId, ItemId)
);
CREATE TABLE IF NOT EXISTS PrfAddProps (
  ProfId    varchar(50) NOT NULL,
  GrpId     varchar(50) NOT NULL,
  ItemId    varchar(50) NOT NULL,
  ItemValue varchar(255),
  PRIMARY KEY (ProfId, GrpId, ItemId)
);
CREATE TABLE IF NOT EXISTS UsrAddProps (
  UsrId     varchar(50) NOT NULL,
  GrpId     varchar(50) NOT NULL,
  ItemId    varchar(50) NOT NULL,
  ItemValue varchar(255),
  PRIMARY KEY (UsrId, GrpId, ItemId)
);

-- [USR_PF_AddPropsGetAllByProf] @pProfId: every group and item with the profile's value (null where unset).
CREATE OR REPLACE FUNCTION usr_pf_addpropsgetallbyprof(pprofid varchar DEFAULT NULL)
RETURNS TABLE("GrpId" varchar, "GrpDescription" varchar, "ItemId" varchar, "ItemDescription" varchar,
              "ItemDefault" varchar, "ItemValue" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT g.GrpId, g.GrpDescription, i.ItemId, i.ItemDescription, i.ItemDefault, p.ItemValue
    FROM ExtGroups g
    LEFT JOIN ExtItems i ON i.GrpId = g.GrpId
    LEFT JOIN PrfAddProps p ON p.ProfId = pprofid AND p.GrpId = i.GrpId AND p.ItemId = i.ItemId
    ORDER BY g.GrpId, i.ItemId;
END $$;

-- [USR_US_AddPropsGetAllByUsr] @pUsrId: the same for a user.
CREATE OR REPLACE FUNCTION usr_us_addpropsgetallbyusr(pusrid varchar DEFAULT NULL)
RETURNS TABLE("GrpId" varchar, "GrpDescription" varchar, "ItemId" varchar, "ItemDescription" varchar,
              "ItemDefault" varchar, "ItemValue" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT g.GrpId, g.GrpDescription, i.ItemId, i.ItemDescription, i.ItemDefault, u.ItemValue
    FROM ExtGroups g
    LEFT JOIN ExtItems i ON i.GrpId = g.GrpId
    LEFT JOIN UsrAddProps u ON u.UsrId = pusrid AND u.GrpId = i.GrpId AND u.ItemId = i.ItemId
    ORDER BY g.GrpId, i.ItemId;
END $$;

-- [USR_PF_AddPropsSet] @pProfId, @pGrpId, @pItemId, @pItemValue
CREATE OR REPLACE FUNCTION usr_pf_addpropsset(pprofid varchar DEFAULT NULL, pgrpid varchar DEFAULT NULL,
                                              pitemid varchar DEFAULT NULL, pitemvalue varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO PrfAddProps (ProfId, GrpId, ItemId, ItemValue) VALUES (pprofid, pgrpid, pitemid, pitemvalue)
    ON CONFLICT (ProfId, GrpId, ItemId) DO UPDATE SET ItemValue = EXCLUDED.ItemValue;
END $$;

-- [USR_US_AddPropsSet] @pUsrId, @pGrpId, @pItemId, @pItemValue
CREATE OR REPLACE FUNCTION usr_us_addpropsset(pusrid varchar DEFAULT NULL, pgrpid varchar DEFAULT NULL,
                                              pitemid varchar DEFAULT NULL, pitemvalue varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO UsrAddProps (UsrId, GrpId, ItemId, ItemValue) VALUES (pusrid, pgrpid, pitemid, pitemvalue)
    ON CONFLICT (UsrId, GrpId, ItemId) DO UPDATE SET ItemValue = EXCLUDED.ItemValue;
END $$;
