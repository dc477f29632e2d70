-- Analysis definitions the cube builder (117 RbtAnlEjec) reads: the third column is the definition,
-- UTF-16 XML FreeDefinition/Analyze/{CnnString, Query, Fields/Field}.
CREATE TABLE IF NOT EXISTS AnlDefinitions (
  AnlId         integer PRIMARY KEY,
  AnlName       varchar(250) NOT NULL,
  AnlDefinition bytea NOT NULL
);

-- [ANL_EN_AnlDefinitionGetOne] @AnlId
CREATE OR REPLACE FUNCTION anl_en_anldefinitiongetone(anlid integer DEFAULT NULL)
RETURNS TABLE("AnlId" integer, "AnlName" varchar, "AnlDefinition" bytea) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT a.AnlId, a.AnlName, a.AnlDefinition FROM AnlDefinitions a WHERE a.AnlId = anl_en_anldefinitiongetone.anlid;
END $$;
