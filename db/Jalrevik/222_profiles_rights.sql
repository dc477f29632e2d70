-- The profile's rights tab (094 ProfRights, 109 WebSettings.Rights): the profile's own rights (UsrPrfRgtGroups/UsrPrfRgtItems of
-- 090_usrmanager.sql) and the product's rights catalogue (UsrRgtGroups/UsrRgtItems of 100_rights.sql).
-- [USR_PF_RgtGroupsGetAllEx] @pProfId
CREATE OR REPLACE FUNCTION usr_pf_rgtgroupsgetallex(pprofid varchar DEFAULT NULL)
RETURNS TABLE("GrpId" varchar, "GrpDescription" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT g.GrpId, g.GrpDescription FROM UsrPrfRgtGroups g WHERE g.PrfId = pprofid ORDER BY g.GrpId;
END $$;

-- [USR_PF_RgtItemsGetAllByGrpIdEx] @pProfId, @pGrpId
CREATE OR REPLACE FUNCTION usr_pf_rgtitemsgetallbygrpidex(pprofid varchar DEFAULT NULL, pgrpid varchar DEFAULT NULL)
RETURNS TABLE("ItemId" varchar, "ItemDescription" varchar, "ItemDefValue" varchar, "ItemType" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT i.ItemId, i.ItemDescription, i.ItemDefValue, i.ItemType FROM UsrPrfRgtItems i
    WHERE i.PrfId = pprofid AND i.GrpId = pgrpid ORDER BY i.ItemId;
END $$;

-- [USR_RGT_RgtGroupsGetAllEx] the catalogue's groups; [USR_RGT_RgtItemsGetAllByGrpIdEx] @pGrpId their items (109 reads the value
-- and type as integers).
CREATE OR REPLACE FUNCTION usr_rgt_rgtgroupsgetallex()
RETURNS TABLE("GrpId" varchar, "GrpDescription" varchar, "GrpUsrId" varchar, "GrpDate" timestamp(3)) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT g.GrpId, g.GrpDescription, g.GrpUsrId, g.GrpDate FROM UsrRgtGroups g ORDER BY g.GrpId;
END $$;
CREATE OR REPLACE FUNCTION usr_rgt_rgtitemsgetallbygrpidex(pgrpid varchar DEFAULT NULL)
RETURNS TABLE("ItemId" varchar, "ItemDescription" varchar, "ItemDefValue" varchar, "ItemType" varchar, "ItemUsrId" varchar,
              "ItemDate" timestamp(3)) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT i.ItemId, i.ItemDescription, i.ItemDefValue, i.ItemType, i.ItemUsrId, i.ItemDate FROM UsrRgtItems i
    WHERE i.GrpId = pgrpid ORDER BY i.ItemId;
END $$;
