-- Database Org0001_JALREVIK_BRules: the conditions of a business rule, which 051 BusinessRules reads by
-- position (FormatBusinessRulesInScript, FormatBusinessRulesInCondition): attribute key, operator word
-- (equal, distinct, minusequal, greaterequal, minus, greater), value, boolean connector (and/or) and value
-- type (1 compared without quotes, 2 within quotes), in the order of the rule's Parameters.
CREATE TABLE IF NOT EXISTS br_brulesconditions (
  ruleid          integer NOT NULL,
  condorder       integer NOT NULL,
  atrkey          varchar(50) NOT NULL,
  operator        varchar(20) NOT NULL,
  value           varchar(250),
  booleanoperator varchar(3),
  typevalue       integer NOT NULL DEFAULT 2,
  PRIMARY KEY (ruleid, condorder)
);

-- [BR_Brules_GetAllConditions] (RuleId, positional)
CREATE OR REPLACE FUNCTION br_brules_getallconditions(pruleid integer)
RETURNS TABLE ("AtrKey" varchar, "Operator" varchar, "Value" varchar, "BooleanOperator" varchar, "TypeValue" integer) LANGUAGE sql STABLE AS $$
  SELECT c.atrkey, c.operator, c.value, c.booleanoperator, c.typevalue FROM br_brulesconditions c WHERE c.ruleid = pruleid ORDER BY c.condorder
$$;
