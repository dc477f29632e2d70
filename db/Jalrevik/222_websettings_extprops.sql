-- The user manager's web-settings definition (100 USR_PROP_*, 109 WST_EN_GetAll): one row whose WSDefinition is the
-- UTF-16 bytes of <WebSettings> with the product's Languages, the FirstLoguin information and, once a group is added,
-- the extended-property groups (AddProps/Groups) that Tools/AddProps keeps beside ExtGroups/ExtItems.
CREATE TABLE IF NOT EXISTS WebSettings (
  WSId         integer      PRIMARY KEY,
  WSDefinition bytea        NOT NULL,
  WSDate       timestamp(3) NOT NULL DEFAULT now(),
  WSUser       varchar(50)
);
-- The seed is ASCII: each character's UTF-16 (little-endian) bytes are its code and a zero.
INSERT INTO WebSettings (WSId, WSDefinition, WSUser)
SELECT 1, decode(regexp_replace(encode(convert_to(x, 'UTF8'), 'hex'), '(..)', '\100', 'g'), 'hex'), 'admin'
FROM (VALUES ('<WebSettings><Languages>'
  || '<Language><Description><![CDATA[Spanish]]></Description><User><![CDATA[admin]]></User><Date><![CDATA[1/1/2026 12:00 AM]]></Date></Language>'
  || '<Language><Description><![CDATA[English]]></Description><User><![CDATA[admin]]></User><Date><![CDATA[1/1/2026 12:00 AM]]></Date></Language>'
  || '</Languages><FirstLoguin><Date>1/1/2026 12:00 AM</Date><OrgId>JALREVIK</OrgId><PrfId>SUPERADMIN</PrfId><UsrId>admin</UsrId>'
  || '<LoguedUsrId>admin</LoguedUsrId><ServerName>127.0.0.1</ServerName><SOVersionEx>Linux</SOVersionEx>'
  || '<SystemInfo><Version>Linux</Version></SystemInfo></FirstLoguin></WebSettings>')) s(x)
WHERE NOT EXISTS (SELECT 1 FROM WebSettings);

-- [WST_EN_GetAll] / [USR_PROP_GetAll] @pUsrId: the definition row (the user is not a filter: there is one row).
CREATE OR REPLACE FUNCTION wst_en_getall()
RETURNS TABLE("WSId" integer, "WSDefinition" bytea, "WSDate" timestamp(3), "WSUser" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT w.WSId, w.WSDefinition, w.WSDate, w.WSUser FROM WebSettings w ORDER BY w.WSId;
END $$;
CREATE OR REPLACE FUNCTION usr_prop_getall(pusrid varchar DEFAULT NULL)
RETURNS TABLE("WSId" integer, "WSDefinition" bytea, "WSDate" timestamp(3), "WSUser" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT w.WSId, w.WSDefinition, w.WSDate, w.WSUser FROM WebSettings w ORDER BY w.WSId;
END $$;

-- [USR_PROP_AddGroupItem] @pWSId, @pWSDefinition: the whole definition rewritten.
CREATE OR REPLACE FUNCTION usr_prop_addgroupitem(pwsid integer DEFAULT NULL, pwsdefinition bytea DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE WebSettings SET WSDefinition = pwsdefinition, WSDate = now() WHERE WSId = pwsid;
END $$;

-- The extended-property catalogue (ExtGroups/ExtItems of 139_profaddprops.sql) with who changed it and when
-- (Tools/AddProps/Export reads id, description, date, user of a group; group, id, description, date, value, type, user of an item).
ALTER TABLE ExtGroups ADD COLUMN IF NOT EXISTS GrpUsrId varchar(50), ADD COLUMN IF NOT EXISTS GrpDate timestamp(3) NOT NULL DEFAULT now();
ALTER TABLE ExtItems ADD COLUMN IF NOT EXISTS ItemType varchar(50), ADD COLUMN IF NOT EXISTS ItemUsrId varchar(50),
  ADD COLUMN IF NOT EXISTS ItemDate timestamp(3) NOT NULL DEFAULT now();

-- [USR_EXT_ExtGroupsGetAll]
CREATE OR REPLACE FUNCTION usr_ext_extgroupsgetall()
RETURNS TABLE("GrpId" varchar, "GrpDescription" varchar, "GrpDate" timestamp(3), "GrpUsrId" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT g.GrpId, g.GrpDescription, g.GrpDate, g.GrpUsrId FROM ExtGroups g ORDER BY g.GrpId;
END $$;

-- [USR_EXT_ExtGroupsGetOne] @pGrpId
CREATE OR REPLACE FUNCTION usr_ext_extgroupsgetone(pgrpid varchar DEFAULT NULL)
RETURNS TABLE("GrpId" varchar, "GrpDescription" varchar, "GrpUsrId" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT g.GrpId, g.GrpDescription, g.GrpUsrId FROM ExtGroups g WHERE g.GrpId = pgrpid;
END $$;

-- [USR_EXT_ExtGroupsAdd] / [USR_EXT_ExtGroupsUpdate] @pGrpId, @pGrpDescription, @pGrpUsrId
CREATE OR REPLACE FUNCTION usr_ext_extgroupsadd(pgrpid varchar DEFAULT NULL, pgrpdescription varchar DEFAULT NULL,
  pgrpusrid varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO ExtGroups (GrpId, GrpDescription, GrpUsrId) VALUES (pgrpid, COALESCE(pgrpdescription, ''), pgrpusrid);
END $$;
CREATE OR REPLACE FUNCTION usr_ext_extgroupsupdate(pgrpid varchar DEFAULT NULL, pgrpdescription varchar DEFAULT NULL,
  pgrpusrid varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE ExtGroups SET GrpDescription = COALESCE(pgrpdescription, ''), GrpUsrId = pgrpusrid, GrpDate = now() WHERE GrpId = pgrpid;
END $$;

-- [USR_EXT_ExtGroupsDel] @pGrpId: the group with its items; [USR_EXT_ExtGroupsDelAll] the catalogue (Import's replace option).
CREATE OR REPLACE FUNCTION usr_ext_extgroupsdel(pgrpid varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  DELETE FROM ExtItems WHERE GrpId = pgrpid;
  DELETE FROM ExtGroups WHERE GrpId = pgrpid;
END $$;
CREATE OR REPLACE FUNCTION usr_ext_extgroupsdelall()
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  DELETE FROM ExtItems;
  DELETE FROM ExtGroups;
END $$;

-- [USR_EXT_ExtItemsGetAllByGrpId] @pGrpId
CREATE OR REPLACE FUNCTION usr_ext_extitemsgetallbygrpid(pgrpid varchar DEFAULT NULL)
RETURNS TABLE("GrpId" varchar, "ItemId" varchar, "ItemDescription" varchar, "ItemDate" timestamp(3), "ItemDefault" varchar,
              "ItemType" varchar, "ItemUsrId" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT i.GrpId, i.ItemId, i.ItemDescription, i.ItemDate, i.ItemDefault, i.ItemType, i.ItemUsrId FROM ExtItems i
    WHERE i.GrpId = pgrpid ORDER BY i.ItemId;
END $$;

-- [USR_EXT_ExtItemsGetOne] @pGrpId, @pItemId
CREATE OR REPLACE FUNCTION usr_ext_extitemsgetone(pgrpid varchar DEFAULT NULL, pitemid varchar DEFAULT NULL)
RETURNS TABLE("GrpId" varchar, "ItemId" varchar, "ItemDescription" varchar, "ItemDefault" varchar) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT i.GrpId, i.ItemId, i.ItemDescription, i.ItemDefault FROM ExtItems i WHERE i.GrpId = pgrpid AND i.ItemId = pitemid;
END $$;

-- [USR_EXT_ExtItemsAdd] / [USR_EXT_ExtItemsUpdate] @pGrpId, @pItemId, @pItemDescription, @pItemDefault, @pItemType, @pItemUsrId
CREATE OR REPLACE FUNCTION usr_ext_extitemsadd(pgrpid varchar DEFAULT NULL, pitemid varchar DEFAULT NULL,
  pitemdescription varchar DEFAULT NULL, pitemdefault varchar DEFAULT NULL, pitemtype varchar DEFAULT NULL, pitemusrid varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO ExtItems (GrpId, ItemId, ItemDescription, ItemDefault, ItemType, ItemUsrId)
    VALUES (pgrpid, pitemid, COALESCE(pitemdescription, ''), pitemdefault, pitemtype, pitemusrid);
END $$;
CREATE OR REPLACE FUNCTION usr_ext_extitemsupdate(pgrpid varchar DEFAULT NULL, pitemid varchar DEFAULT NULL,
  pitemdescription varchar DEFAULT NULL, pitemdefault varchar DEFAULT NULL, pitemtype varchar DEFAULT NULL, pitemusrid varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE ExtItems SET ItemDescription = COALESCE(pitemdescription, ''), ItemDefault = pitemdefault, ItemType = pitemtype,
    ItemUsrId = pitemusrid, ItemDate = now() WHERE GrpId = pgrpid AND ItemId = pitemid;
END $$;

-- [USR_EXT_ExtItemsDel] @pGrpId, @pItemId
CREATE OR REPLACE FUNCTION usr_ext_extitemsdel(pgrpid varchar DEFAULT NULL, pitemid varchar DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  DELETE FROM ExtItems WHERE GrpId = pgrpid AND ItemId = pitemid;
END $$;
