-- The BAM KPIs the core services show (119 KpiDAC through Elrevio, which shares this database with the
-- BAM scheduler 022): the organization / operational unit / profile each KPI is shown to, and the KPI
-- definitions and values of 022_bam.sql as 119 reads them (FreeDefinition as UTF-8 bytes).
CREATE TABLE IF NOT EXISTS BAM_KPI_OrgUoPrf (
  KPI_Id integer     NOT NULL REFERENCES BAM_KPI_Definition(KPI_Id),
  OrgId  varchar(50) NOT NULL,
  UoId   varchar(50) NOT NULL,
  PrfId  varchar(50) NOT NULL,
  PRIMARY KEY (KPI_Id, OrgId, UoId, PrfId)
);

-- [BAM_KPI_CHART_GetAllKPIByOrgByUoByPrf] @OrgId, @UoId, @PrfId: the definitions of the KPIs shown to the
-- profile of the organization / operational unit.
CREATE OR REPLACE FUNCTION bam_kpi_chart_getallkpibyorgbyuobyprf(orgid varchar DEFAULT NULL, uoid varchar DEFAULT NULL, prfid varchar DEFAULT NULL)
RETURNS TABLE("KPI_Id" integer, "KPIName" varchar, "FreeDefinition" bytea) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT d.KPI_Id, d.KPIName, convert_to(d.FreeDefinition, 'UTF8') FROM BAM_KPI_Definition d
    JOIN BAM_KPI_OrgUoPrf a ON a.KPI_Id = d.KPI_Id
    WHERE a.OrgId = bam_kpi_chart_getallkpibyorgbyuobyprf.orgid AND a.UoId = bam_kpi_chart_getallkpibyorgbyuobyprf.uoid
      AND a.PrfId = bam_kpi_chart_getallkpibyorgbyuobyprf.prfid
    ORDER BY d.KPI_Id;
END $$;

-- [BAM_KPI_DEF_GetOne] @KPI_Id: the KPI's definition.
CREATE OR REPLACE FUNCTION bam_kpi_def_getone(kpi_id integer DEFAULT NULL)
RETURNS TABLE("KPI_Id" integer, "KPIName" varchar, "FreeDefinition" bytea) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT d.KPI_Id, d.KPIName, convert_to(d.FreeDefinition, 'UTF8') FROM BAM_KPI_Definition d
    WHERE d.KPI_Id = bam_kpi_def_getone.kpi_id;
END $$;

-- [BAM_KPI_CHART_GetAllValuesByKPI2] @KPI_Id, @Type, @DateFrom, @DateTo ('yyyyMMdd HH:mm:ss'): for pie
-- charts, each result with how many times it was measured (ValueDate), over the current value (type 1)
-- or the values measured between the two dates.
CREATE OR REPLACE FUNCTION bam_kpi_chart_getallvaluesbykpi2(kpi_id integer DEFAULT NULL, type integer DEFAULT NULL, datefrom varchar DEFAULT NULL, dateto varchar DEFAULT NULL)
RETURNS TABLE("Result" numeric, "ValueDate" integer) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT v.Result, count(*)::integer FROM BAM_KPI_Values v
    WHERE v.KPI_Id = bam_kpi_chart_getallvaluesbykpi2.kpi_id
      AND (CASE WHEN bam_kpi_chart_getallvaluesbykpi2.type = 1 THEN v.Active
           ELSE v.Date BETWEEN to_timestamp(datefrom, 'YYYYMMDD HH24:MI:SS') AND to_timestamp(dateto, 'YYYYMMDD HH24:MI:SS') END)
    GROUP BY v.Result ORDER BY v.Result;
END $$;
