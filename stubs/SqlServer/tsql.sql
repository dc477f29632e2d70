-- Stand-in for SQL Server: T-SQL built-ins and system views the suite's SQL text uses, as
-- PostgreSQL objects in schema public (on every search_path the stand-in sets). Loaded by setup.sh
-- before db/. Re-runnable.

-- string concatenation with + ('a' + col + @p)
CREATE OR REPLACE FUNCTION public.tsql_concat(text, text) RETURNS text
  LANGUAGE sql IMMUTABLE STRICT AS 'SELECT $1 || $2';
DO $$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '+' AND oprleft = 'text'::regtype AND oprright = 'text'::regtype) THEN
    CREATE OPERATOR public.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = public.tsql_concat);
  END IF;
END $$;

CREATE OR REPLACE FUNCTION public.getdate() RETURNS timestamp LANGUAGE sql AS 'SELECT localtimestamp::timestamp(3)';

-- SCOPE_IDENTITY() / @@IDENTITY: the last identity value of this session (numeric, NULL if none)
CREATE OR REPLACE FUNCTION public.scope_identity() RETURNS numeric LANGUAGE plpgsql AS $$
BEGIN
  RETURN lastval();
EXCEPTION WHEN object_not_in_prerequisite_state THEN
  RETURN NULL;
END $$;

-- sysdatabases: one row per database name, i.e. per schema the stand-in maps a database to
CREATE OR REPLACE VIEW public.sysdatabases AS
  SELECT n.nspname::varchar AS name, n.oid::int AS dbid
  FROM pg_namespace n
  WHERE n.nspname NOT LIKE 'pg\_%' AND n.nspname NOT IN ('information_schema', 'public');
CREATE OR REPLACE FUNCTION public.db_name(dbid integer) RETURNS varchar LANGUAGE sql STABLE AS
  'SELECT nspname::varchar FROM pg_namespace WHERE oid = $1::oid';
CREATE OR REPLACE FUNCTION public.has_dbaccess(name text) RETURNS integer LANGUAGE sql STABLE AS
  'SELECT CASE WHEN has_schema_privilege($1, ''USAGE'') THEN 1 ELSE 0 END';

-- tsql(text): T-SQL fragments that procedures receive as text and run with EXECUTE (WHERE clauses
-- built in C#, filters kept in process definitions) as PostgreSQL: [names], Db..T / dbo. names,
-- table hints, N'..' strings, ISNULL, CONVERT of a literal to DECIMAL(p,s) or to DATETIME (style 126).
CREATE OR REPLACE FUNCTION public.tsql(sql text) RETURNS text LANGUAGE plpgsql IMMUTABLE AS $$
DECLARE r text := sql;
BEGIN
  IF r IS NULL THEN RETURN NULL; END IF;
  r := regexp_replace(r, '\s*WITH\s*\(\s*NOLOCK\s*\)', ' ', 'gi');
  r := regexp_replace(r, '\(\s*NOLOCK\s*\)', ' ', 'gi');
  r := regexp_replace(r, '\[([A-Za-z_][A-Za-z0-9_]*)\]', '\1', 'g');
  r := regexp_replace(r, '([A-Za-z0-9_"])\.\.([A-Za-z_"])', '\1.\2', 'g');
  r := regexp_replace(r, '([A-Za-z0-9_"])\.dbo\.', '\1.', 'gi');
  r := regexp_replace(r, '(^|[^A-Za-z0-9_.])dbo\.', '\1', 'gi');
  r := regexp_replace(r, '(^|[^A-Za-z0-9_''])N''', '\1''', 'g');
  r := regexp_replace(r, '\mISNULL\s*\(', 'COALESCE(', 'gi');
  r := regexp_replace(r, '\mCONVERT\s*\(\s*DECIMAL\s*\(\s*(\d+)\s*,\s*(\d+)\s*\)\s*,\s*(''[^'']*'')\s*\)', 'CAST(\3 AS numeric(\1,\2))', 'gi');
  r := regexp_replace(r, '\mCONVERT\s*\(\s*DATETIME\s*,\s*(''[^'']*'')\s*,\s*126\s*\)', 'CAST(\1 AS timestamp)', 'gi');
  RETURN r;
END $$;

-- bit columns are boolean; T-SQL compares them with 0/1 (WHERE Status = 1). Assigning 0/1 to them
-- (INSERT/UPDATE) takes the integer -> boolean cast in assignment context, set by setup.sh.
CREATE OR REPLACE FUNCTION public.tsql_booleq(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 = ($2 <> 0)';
CREATE OR REPLACE FUNCTION public.tsql_boolne(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 <> ($2 <> 0)';
CREATE OR REPLACE FUNCTION public.tsql_inteqbool(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT ($1 <> 0) = $2';
CREATE OR REPLACE FUNCTION public.tsql_intnebool(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT ($1 <> 0) <> $2';
DO $$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '=' AND oprleft = 'boolean'::regtype AND oprright = 'integer'::regtype) THEN
    CREATE OPERATOR public.= (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = public.tsql_booleq);
    CREATE OPERATOR public.<> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = public.tsql_boolne);
    CREATE OPERATOR public.= (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = public.tsql_inteqbool);
    CREATE OPERATOR public.<> (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = public.tsql_intnebool);
  END IF;
END $$;

-- INFORMATION_SCHEMA.TABLES / COLUMNS as SQL Server shows them: the current database's (schema's)
-- objects only, with SQL Server type names (the stand-in reads INFORMATION_SCHEMA.X as these views).
CREATE OR REPLACE VIEW public.tsql_is_tables AS
  SELECT current_schema()::varchar AS table_catalog, 'dbo'::varchar AS table_schema, table_name::varchar AS table_name,
         table_type::varchar AS table_type
  FROM information_schema.tables WHERE table_schema = current_schema();
CREATE OR REPLACE VIEW public.tsql_is_columns AS
  SELECT current_schema()::varchar AS table_catalog, 'dbo'::varchar AS table_schema, table_name::varchar AS table_name,
         column_name::varchar AS column_name, ordinal_position::int AS ordinal_position, column_default::varchar AS column_default,
         is_nullable::varchar AS is_nullable,
         (CASE data_type WHEN 'character varying' THEN 'varchar' WHEN 'character' THEN 'char' WHEN 'text' THEN 'nvarchar'
            WHEN 'integer' THEN 'int' WHEN 'boolean' THEN 'bit' WHEN 'numeric' THEN 'decimal' WHEN 'double precision' THEN 'float'
            WHEN 'timestamp without time zone' THEN 'datetime' WHEN 'timestamp with time zone' THEN 'datetimeoffset'
            WHEN 'bytea' THEN 'varbinary' WHEN 'uuid' THEN 'uniqueidentifier' ELSE data_type END)::varchar AS data_type,
         (CASE WHEN data_type = 'text' OR (data_type = 'character varying' AND character_maximum_length IS NULL) THEN -1
               ELSE character_maximum_length END)::int AS character_maximum_length,
         numeric_precision::smallint AS numeric_precision, numeric_scale::int AS numeric_scale
  FROM information_schema.columns WHERE table_schema = current_schema();

-- INFORMATION_SCHEMA.TABLE_CONSTRAINTS / KEY_COLUMN_USAGE, OBJECT_ID and COLUMNPROPERTY(.., 'IsIdentity'):
-- the keys and identity columns of the current database's tables (stubs/RepositoryFactory's schema discovery).
CREATE OR REPLACE VIEW public.tsql_is_table_constraints AS
  SELECT current_schema()::varchar AS constraint_catalog, 'dbo'::varchar AS constraint_schema, constraint_name::varchar AS constraint_name,
         'dbo'::varchar AS table_schema, table_name::varchar AS table_name, constraint_type::varchar AS constraint_type
  FROM information_schema.table_constraints WHERE table_schema = current_schema();
CREATE OR REPLACE VIEW public.tsql_is_key_column_usage AS
  SELECT current_schema()::varchar AS constraint_catalog, 'dbo'::varchar AS constraint_schema, constraint_name::varchar AS constraint_name,
         'dbo'::varchar AS table_schema, table_name::varchar AS table_name, column_name::varchar AS column_name,
         ordinal_position::int AS ordinal_position
  FROM information_schema.key_column_usage WHERE table_schema = current_schema();
CREATE OR REPLACE FUNCTION public.object_id(name text) RETURNS integer LANGUAGE sql STABLE AS $$
  SELECT c.oid::int FROM pg_class c
  WHERE c.relnamespace = current_schema()::regnamespace AND c.relname = regexp_replace($1, '^(\[?dbo\]?\.)', '', 'i');
$$;
CREATE OR REPLACE FUNCTION public.columnproperty(id integer, col text, property text) RETURNS integer LANGUAGE sql STABLE AS $$
  SELECT CASE WHEN lower($3) = 'isidentity' THEN (a.attidentity <> '' OR coalesce(pg_get_expr(d.adbin, d.adrelid), '') LIKE 'nextval(%')::int END
  FROM pg_attribute a LEFT JOIN pg_attrdef d ON d.adrelid = a.attrelid AND d.adnum = a.attnum
  WHERE a.attrelid = $1::oid AND a.attname = $2 AND NOT a.attisdropped;
$$;

-- tinyint: a column a function declares tinyint goes to the client as SQL Server's tinyint (Procedures.cs;
-- PostgreSQL itself sends a domain as its base type)
DO $$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_type WHERE typname = 'tinyint' AND typnamespace = 'public'::regnamespace) THEN
    CREATE DOMAIN public.tinyint AS smallint CHECK (VALUE BETWEEN 0 AND 255);
  END IF;
END $$;
