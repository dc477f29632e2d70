-- The product's rights catalogue (100 Tools/RightsMng: groups and their items with the default value; 094
-- writes it too, ProfSetUserRights). A profile's own rights are UsrPrfRgtGroups/UsrPrfRgtItems (090_usrmanager.sql).
CREATE TABLE IF NOT EXISTS UsrRgtGroups (
  GrpId          varchar(50)  PRIMARY KEY,
  GrpDescription varchar(255) NOT NULL DEFAULT '',
  GrpUsrId       varchar(50)
);
ALTER TABLE UsrRgtGroups ADD COLUMN IF NOT EXISTS GrpDate timestamp(3) NOT NULL DEFAULT now();
CREATE TABLE IF NOT EXISTS UsrRgtItems (
  GrpId           varchar(50)  NOT NULL,
  ItemId          varchar(50)  NOT NULL,
  ItemDescription varchar(255) NOT NULL DEFAULT '',
  ItemDefValue    varchar(255),
  ItemType        varchar(50),
  ItemUsrId       varchar(50),
  PRIMARY KEY (GrpId, ItemId)
);
ALTER TABLE UsrRgtItems ADD COLUMN IF NOT EXISTS ItemType varchar(50), ADD COLUMN IF NOT EXISTS ItemUsrId varchar(50),
  ADD COLUMN IF NOT EXISTS ItemDate timestamp(3) NOT NULL DEFAULT now();

-- [USR_RGT_RgtGroupsGetAll] the groups (ExportRgt reads id, description, date, user by position).
DROP FUNCTION IF EXISTS usr_rgt_rgtgroupsgetall();
CREATE OR REPLACE FUNCTION usr_rgt_rgtgroupsgetall()
RETURNS TABLE("GrpId" varchar, "GrpDescription" varchar, "GrpDate" timestamp(3), "GrpUsrId" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT g.GrpId, g.GrpDescription, g.GrpDate, g.GrpUsrId FROM UsrRgtGroups g ORDER BY g.GrpId;
END $$;

-- [USR_RGT_RgtGroupsGetOne] @pGrpId
CREATE OR REPLACE FUNCTION usr_rgt_rgtgroupsgetone(pgrpid varchar DEFAULT NULL)
RETURNS TABLE("GrpId" varchar, "GrpDescription" varchar, "GrpUsrId" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT g.GrpId, g.GrpDescription, g.GrpUsrId FROM UsrRgtGroups g WHERE g.GrpId = pgrpid;
END $$;

-- [USR_RGT_RgtGroupsAdd] @pGrpId, @pGrpDescription, @pGrpUsrId
CREATE OR REPLACE FUNCTION usr_rgt_rgtgroupsadd(pgrpid varchar DEFAULT NULL, pgrpdescription varchar DEFAULT NULL,
  pgrpusrid varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO UsrRgtGroups (GrpId, GrpDescription, GrpUsrId) VALUES (pgrpid, COALESCE(pgrpdescription, ''), pgrpusrid)
    ON CONFLICT (GrpId) DO UPDATE SET GrpDescription = EXCLUDED.GrpDescription, GrpUsrId = EXCLUDED.GrpUsrId, GrpDate = now();
END $$;

-- [USR_RGT_RgtGroupsUpdate] @pGrpId, @pGrpDescription, @pGrpUsrId
CREATE OR REPLACE FUNCTION usr_rgt_rgtgroupsupdate(pgrpid varchar DEFAULT NULL, pgrpdescription varchar DEFAULT NULL,
  pgrpusrid varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE UsrRgtGroups SET GrpDescription = COALESCE(pgrpdescription, ''), GrpUsrId = pgrpusrid, GrpDate = now() WHERE GrpId = pgrpid;
END $$;

-- [USR_RGT_RgtGroupsDel] @pGrpId: the group with its items.
CREATE OR REPLACE FUNCTION usr_rgt_rgtgroupsdel(pgrpid varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  DELETE FROM UsrRgtItems WHERE GrpId = pgrpid;
  DELETE FROM UsrRgtGroups WHERE GrpId = pgrpid;
END $$;

-- [USR_RGT_RgtGroupsDelAll] the whole catalogue (ImportRgt replaces it).
CREATE OR REPLACE FUNCTION usr_rgt_rgtgroupsdelall()
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  DELETE FROM UsrRgtItems;
  DELETE FROM UsrRgtGroups;
END $$;

-- [USR_RGT_RgtItemsGetAllByGrpId] @pGrpId (ExportRgt reads group, id, description, date, value, type, user by position)
DROP FUNCTION IF EXISTS usr_rgt_rgtitemsgetallbygrpid(varchar);
CREATE OR REPLACE FUNCTION usr_rgt_rgtitemsgetallbygrpid(pgrpid varchar DEFAULT NULL)
RETURNS TABLE("GrpId" varchar, "ItemId" varchar, "ItemDescription" varchar, "ItemDate" timestamp(3), "ItemDefValue" varchar,
              "ItemType" varchar, "ItemUsrId" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT i.GrpId, i.ItemId, i.ItemDescription, i.ItemDate, i.ItemDefValue, i.ItemType, i.ItemUsrId FROM UsrRgtItems i
    WHERE i.GrpId = pgrpid ORDER BY i.ItemId;
END $$;

-- [USR_RGT_RgtItemsGetOne] @pGrpId, @pItemId
CREATE OR REPLACE FUNCTION usr_rgt_rgtitemsgetone(pgrpid varchar DEFAULT NULL, pitemid varchar DEFAULT NULL)
RETURNS TABLE("GrpId" varchar, "ItemId" varchar, "ItemDescription" varchar, "ItemDefValue" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT i.GrpId, i.ItemId, i.ItemDescription, i.ItemDefValue FROM UsrRgtItems i
    WHERE i.GrpId = pgrpid AND i.ItemId = pitemid;
END $$;

-- [USR_RGT_RgtItemsAdd] / [USR_RGT_RgtItemsUpdate] @pGrpId, @pItemId, @pItemDescription, @pItemDefValue, @pItemType, @pItemUsrId
CREATE OR REPLACE FUNCTION usr_rgt_rgtitemsadd(pgrpid varchar DEFAULT NULL, pitemid varchar DEFAULT NULL,
  pitemdescription varchar DEFAULT NULL, pitemdefvalue varchar DEFAULT NULL, pitemtype varchar DEFAULT NULL,
  pitemusrid varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO UsrRgtItems (GrpId, ItemId, ItemDescription, ItemDefValue, ItemType, ItemUsrId)
    VALUES (pgrpid, pitemid, COALESCE(pitemdescription, ''), pitemdefvalue, pitemtype, pitemusrid)
    ON CONFLICT (GrpId, ItemId) DO UPDATE SET ItemDescription = EXCLUDED.ItemDescription,
      ItemDefValue = EXCLUDED.ItemDefValue, ItemType = EXCLUDED.ItemType, ItemUsrId = EXCLUDED.ItemUsrId, ItemDate = now();
END $$;
CREATE OR REPLACE FUNCTION usr_rgt_rgtitemsupdate(pgrpid varchar DEFAULT NULL, pitemid varchar DEFAULT NULL,
  pitemdescription varchar DEFAULT NULL, pitemdefvalue varchar DEFAULT NULL, pitemtype varchar DEFAULT NULL,
  pitemusrid varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE UsrRgtItems SET ItemDescription = COALESCE(pitemdescription, ''), ItemDefValue = pitemdefvalue,
    ItemType = pitemtype, ItemUsrId = pitemusrid, ItemDate = now() WHERE GrpId = pgrpid AND ItemId = pitemid;
END $$;

-- [USR_RGT_RgtItemsDel] @pGrpId, @pItemId
CREATE OR REPLACE FUNCTION usr_rgt_rgtitemsdel(pgrpid varchar DEFAULT NULL, pitemid varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  DELETE FROM UsrRgtItems WHERE GrpId = pgrpid AND ItemId = pitemid;
END $$;
