-- BAM (022 Jalrevik.Services, the BAM scheduler): KPI definitions, their measuring schedule, the values
-- measured and the scheduler's errors.
CREATE TABLE IF NOT EXISTS BAM_KPI_Definition (
  KPI_Id         integer PRIMARY KEY,
  KPIName        varchar(250) NOT NULL,
  CnnString      varchar(500),
  Interval_Type  integer NOT NULL DEFAULT 0,   -- 0 minute, 1 hour, 2 day, 3 week
  Interval_Value bigint  NOT NULL DEFAULT 1,
  FreeDefinition text                          -- KPIWizardDef XML
);
CREATE TABLE IF NOT EXISTS BAM_KPI_Schedule (
  KPI_Id        integer PRIMARY KEY REFERENCES BAM_KPI_Definition(KPI_Id),
  Due           timestamp NOT NULL,
  Active        boolean   NOT NULL DEFAULT true,
  Tries         smallint  NOT NULL DEFAULT 0,
  ValuesProcess smallint  NOT NULL DEFAULT 0    -- minutes counted since the last critical mail
);
CREATE TABLE IF NOT EXISTS BAM_KPI_Values (
  ValueId serial PRIMARY KEY,
  KPI_Id  integer   NOT NULL,
  Date    timestamp NOT NULL,
  Result  numeric   NOT NULL,
  State   integer   NOT NULL,                  -- 0 normal, 1 alert, 2 critical
  Active  boolean   NOT NULL DEFAULT true      -- the KPI's current value
);
CREATE TABLE IF NOT EXISTS BAM_KPI_SchedulerErrors (
  ErrorId serial PRIMARY KEY,
  KPI_Id  integer   NOT NULL,
  Date    timestamp NOT NULL,
  Errors  text
);

-- [BAM_KPI_ObtenerKPIsAProcesar]: the active KPIs that are due.
CREATE OR REPLACE FUNCTION bam_kpi_obtenerkpisaprocesar()
RETURNS TABLE("KPI_Id" integer, "sch_Due" timestamp, "sch_Active" boolean, "sch_Tries" smallint, "sch_ValuesProcess" smallint,
              "def_KPIName" varchar, "def_CnnString" varchar, "def_Interval_Type" integer, "def_Interval_Value" bigint, "def_FreeDefinition" text)
LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT s.KPI_Id, s.Due, s.Active, s.Tries, s.ValuesProcess, d.KPIName, d.CnnString, d.Interval_Type, d.Interval_Value, d.FreeDefinition
    FROM BAM_KPI_Schedule s JOIN BAM_KPI_Definition d ON d.KPI_Id = s.KPI_Id
    WHERE s.Active AND s.Due <= localtimestamp ORDER BY s.Due;
END $$;

-- [BAM_KPI_IncrementarIntentosBAMScheduler] @KPI_Id
CREATE OR REPLACE FUNCTION bam_kpi_incrementarintentosbamscheduler(kpi_id integer DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE BAM_KPI_Schedule s SET Tries = s.Tries + 1 WHERE s.KPI_Id = bam_kpi_incrementarintentosbamscheduler.kpi_id;
END $$;

-- [BAM_KPI_InsertarSchedulerErrors] @KPI_Id, @Errors
CREATE OR REPLACE FUNCTION bam_kpi_insertarschedulererrors(kpi_id integer DEFAULT NULL, errors text DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO BAM_KPI_SchedulerErrors (KPI_Id, Date, Errors) VALUES (kpi_id, localtimestamp, errors);
END $$;

-- [BAM_KPI_Schedule_Desactivar] @KPI_Id
CREATE OR REPLACE FUNCTION bam_kpi_schedule_desactivar(kpi_id integer DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE BAM_KPI_Schedule s SET Active = false WHERE s.KPI_Id = bam_kpi_schedule_desactivar.kpi_id;
END $$;

-- [BAM_KPI_CHART_GetAllValuesByKPI] @KPI_Id, @Type, @DateFrom, @DateTo ('yyyyMMdd HH:mm:ss'): type 1, the
-- KPI's current value; otherwise its values measured between the two dates.
DROP FUNCTION IF EXISTS bam_kpi_chart_getallvaluesbykpi(integer, integer, varchar, varchar);
CREATE OR REPLACE FUNCTION bam_kpi_chart_getallvaluesbykpi(kpi_id integer DEFAULT NULL, type integer DEFAULT NULL, datefrom varchar DEFAULT NULL, dateto varchar DEFAULT NULL)
RETURNS TABLE("ValueDate" timestamp, "Result" numeric, "State" integer) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT v.Date, v.Result, v.State FROM BAM_KPI_Values v
    WHERE v.KPI_Id = bam_kpi_chart_getallvaluesbykpi.kpi_id
      AND (CASE WHEN bam_kpi_chart_getallvaluesbykpi.type = 1 THEN v.Active
           ELSE v.Date BETWEEN to_timestamp(datefrom, 'YYYYMMDD HH24:MI:SS') AND to_timestamp(dateto, 'YYYYMMDD HH24:MI:SS') END)
    ORDER BY v.Date;
END $$;

-- [BAM_KPI_ActualizarBAM_KPI_Values] @KPI_Id: the current value stops being current.
CREATE OR REPLACE FUNCTION bam_kpi_actualizarbam_kpi_values(kpi_id integer DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE BAM_KPI_Values v SET Active = false WHERE v.KPI_Id = bam_kpi_actualizarbam_kpi_values.kpi_id AND v.Active;
END $$;

-- [BAM_KPI_InsertarBAM_KPI_Values] @KPI_Id, @Result, @State
CREATE OR REPLACE FUNCTION bam_kpi_insertarbam_kpi_values(kpi_id integer DEFAULT NULL, result numeric DEFAULT NULL, state integer DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  INSERT INTO BAM_KPI_Values (KPI_Id, Date, Result, State, Active) VALUES (kpi_id, localtimestamp, result, state, true);
END $$;

-- [BAM_KPI_ActualizarBAM_KPI_Schedule] @KPI_Id, @NextExecution, @ValuesProcess: next due time, tries
-- start again.
CREATE OR REPLACE FUNCTION bam_kpi_actualizarbam_kpi_schedule(kpi_id integer DEFAULT NULL, nextexecution timestamp DEFAULT NULL, valuesprocess smallint DEFAULT NULL)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE BAM_KPI_Schedule s SET Due = nextexecution, ValuesProcess = bam_kpi_actualizarbam_kpi_schedule.valuesprocess, Tries = 0
    WHERE s.KPI_Id = bam_kpi_actualizarbam_kpi_schedule.kpi_id;
END $$;
