/*
 * Reads KPI definitions and measured values through KpiDAC and turns them into entities for
 * display. Each stored definition is UTF-8 XML that is deserialized into KPIWizardDef, either in
 * bulk by profile, organization and organizational unit, or one at a time through GetOneKPI.
 * GetAllValuesKPIById builds on GetOneKPI. It picks the graphic for the requested view and can
 * recompute the date window from the latest stored measurement and the schedule interval. It then
 * reads values through one of two data-layer queries, depending on whether the graphic is a pie
 * chart, and attaches the schedule. Readers are closed in finally blocks, so an exception while
 * reading does not leave them open.
 */
#region Usings
using System;
using System.Collections.Generic;
using System.Data;

using BusinessLogic.Common;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.BAM.Exceptions;
using JALREVIK.BPMSuite.Common.Entities.KpiWizard;

using BusinessEntities.BAM.KPI;
using ResourceAccess.BAM;

#endregion

namespace BusinessLogic.BAM
{
    /// <summary>
    /// Uses the inherited GetString to build exception messages from resource keys.
    /// </summary>
    public class KpiBC : BaseBL
    {
        #region Public Methods
        /// <summary>
        /// Obtiene los KPIs de una definicion
        /// </summary>
        /// <returns>Lista de KPIs</returns>
        public List<KPIWizardDef> GetAllKpiDefByOrg_UO_Prf(string pszPrfID, string pszOrgId, string pszUOId)
        {
            // Declared outside the try so the finally block can close it even when validation or
            // the query throws.
            IDataReader odrObjeto = null;
            try
            {
                // Validation runs before any database access; a null or empty id throws
                // InvalidParameterException naming the first missing one.
                ValidacionParametros(pszOrgId, pszUOId, pszPrfID);
                // The data layer takes the ids in profile, unit, organization order, which differs
                // from the validator's order.
                odrObjeto = KpiDAC.GetAllKPIByProfUOOrg(pszPrfID, pszUOId, pszOrgId);

                List<JALREVIK.BPMSuite.Common.Entities.KpiWizard.KPIWizardDef> lWoDefinition = new List<JALREVIK.BPMSuite.Common.Entities.KpiWizard.KPIWizardDef>();
                while (odrObjeto.Read())
                {
                    JALREVIK.BPMSuite.Common.Entities.KpiWizard.KPIWizardDef woKpi;

                    // The FreeDefinition column holds the definition as UTF-8 encoded XML bytes,
                    // decoded to text here before deserialization.
                    string pszFreeDefinition = System.Text.Encoding.UTF8.GetString(((byte[])((IDataRecord)odrObjeto)["FreeDefinition"]));

                    // A serializer is built for each row; every row yields one KPIWizardDef, and
                    // the list keeps the reader's row order.
                    System.Xml.Serialization.XmlSerializer mySerializer = new System.Xml.Serialization.XmlSerializer(typeof(JALREVIK.BPMSuite.Common.Entities.KpiWizard.KPIWizardDef));
                    woKpi = (JALREVIK.BPMSuite.Common.Entities.KpiWizard.KPIWizardDef)mySerializer.Deserialize(new System.IO.StringReader(pszFreeDefinition));

                    lWoDefinition.Add(woKpi);
                }
                // Close runs here on the success path; if deserialization throws, the finally
                // block closes the reader.
                odrObjeto.Close();
                return lWoDefinition;
            }
            catch (Exception)
            {
                // Rethrows unchanged, keeping the original stack trace; the finally block still
                // runs.
                throw;
            }
            finally
            {
                if (odrObjeto != null && !odrObjeto.IsClosed)
                {
                    odrObjeto.Close();
                }
                odrObjeto = null;
            }
        }

        /// <summary>
        /// Obtiene una definicion segun id
        /// </summary>
        /// <param name="piKpiId">Identificador del kpi</param>
        /// <returns>KPI wizard definition</returns>
        public JALREVIK.BPMSuite.Common.Entities.KpiWizard.KPIWizardDef GetOneKpiDefById(int piKpiId)
        {
            try
            {
                // Delegates to GetOneKPI, so a missing definition reaches the caller as
                // KPINotExistsException.
                return GetOneKPI(piKpiId);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Assembles a KPI for one chart view: id and name from the stored definition, one selected
        /// graphic, the measured values in the chosen window and the schedule. When
        /// piCantidadMediciones is nonzero, the pdDesde and pdHasta arguments are replaced by a
        /// window that ends at the latest stored measurement.
        /// </summary>
        public KPI GetAllValuesKPIById(int piId_KPI, KpiGraphicType peKpiGraphicType, DateTime pdDesde, DateTime pdHasta, int piCantidadMediciones)
        {
            List<Kpi_Value> lValues;
            Kpi_Value oKpi_Value;
            KPI woKpi;
            IDataReader Opagina = null;

            try
            {
                woKpi = new KPI();
                lValues = new List<Kpi_Value>();

                // Throws KPINotExistsException before any value query when the definition is
                // missing.
                KPIWizardDef woKPIWizardDef = GetOneKPI(piId_KPI);
                woKpi.Id = woKPIWizardDef.KPI_Id;
                woKpi.Name = woKPIWizardDef.KPI_Name;

                //Graficos
                int piCantidadMedicionesAUsar = 0;
                Kpi_Graphic oKpi_Graphic = new Kpi_Graphic();
                // RealTime asks the data layer for a single measurement, while Historical and
                // Mobile pass 0 and rely on the date range. An unlisted type leaves the graphic
                // Id null, which throws at the pie check below.
                switch (peKpiGraphicType)
                {
                    case KpiGraphicType.RealTime:
                        piCantidadMedicionesAUsar = 1;
                        oKpi_Graphic.Id = woKPIWizardDef.SelectedGraphics.Realtime.Id;
                        oKpi_Graphic.Name = woKPIWizardDef.SelectedGraphics.Realtime.Name;
                        oKpi_Graphic.Type = KpiGraphicType.RealTime;
                        break;
                    case KpiGraphicType.Historical:
                        piCantidadMedicionesAUsar = 0;
                        oKpi_Graphic.Id = woKPIWizardDef.SelectedGraphics.Historical.Id;
                        oKpi_Graphic.Name = woKPIWizardDef.SelectedGraphics.Historical.Name;
                        oKpi_Graphic.Type = KpiGraphicType.Historical;
                        break;
                    case KpiGraphicType.Mobile:
                        piCantidadMedicionesAUsar = 0;
                        oKpi_Graphic.Id = woKPIWizardDef.SelectedGraphics.Mobile.Id;
                        oKpi_Graphic.Name = woKPIWizardDef.SelectedGraphics.Mobile.Name;
                        oKpi_Graphic.Type = KpiGraphicType.Mobile;
                        break;
                    default:
                        break;
                }

                woKpi.GraphicsSelected.Add(oKpi_Graphic);

                // Example: an Hour interval with Interval_Value 2 and 3 measurements sets pdHasta
                // to the last measurement time T and pdDesde to T minus 6 hours plus 10 seconds.
                if (piCantidadMediciones != 0)
                {
                    pdHasta = ObtenerFechaUltimaMedicion(woKpi.Id);
                    pdDesde = CalcularDateFrom(woKPIWizardDef, piCantidadMediciones, pdHasta);
                }

                // Pie graphics are matched by id, ignoring case and surrounding spaces. They are
                // read through the second query, whose ValueDate column is parsed as an integer
                // count into Cantidad instead of a date.
                if (oKpi_Graphic.Id.ToUpper().Trim() == "UC_CHART_3DPIE1" ||
                   oKpi_Graphic.Id.ToUpper().Trim() == "UC_CHART_3DPIE2" ||
                   oKpi_Graphic.Id.ToUpper().Trim() == "UC_MOBILE_PIE")
                {
                    Opagina = KpiDAC.GetAllValuesKPIs2(piId_KPI, piCantidadMedicionesAUsar, pdDesde, pdHasta);
                    while (Opagina.Read())
                    {
                        oKpi_Value = new Kpi_Value();
                        oKpi_Value.Result = float.Parse(((IDataRecord)Opagina)["Result"].ToString());
                        oKpi_Value.Cantidad = int.Parse(((IDataRecord)Opagina)["ValueDate"].ToString());
                       
                        lValues.Add(oKpi_Value);
                    }

                    
                }
                else
                {
                    // All other graphics read time-stamped values with ValueDate parsed as a
                    // DateTime; a non-numeric Result makes float.Parse throw FormatException.
                    Opagina = KpiDAC.GetAllValuesKPIs(piId_KPI, piCantidadMedicionesAUsar, pdDesde, pdHasta);
                    while (Opagina.Read())
                    {
                        oKpi_Value = new Kpi_Value();
                        oKpi_Value.Result = float.Parse(((IDataRecord)Opagina)["Result"].ToString());
                        oKpi_Value.ValueDate = DateTime.Parse(((IDataRecord)Opagina)["ValueDate"].ToString());

                        lValues.Add(oKpi_Value);
                    }
                }
       
               
               

                KpiSchedule KpiSchedule = new KpiSchedule();
                KpiSchedule.Active = woKPIWizardDef.Schedule.Active;
                // The wizard's interval type is converted to the entity enum by name, so both
                // enums must share member names or Enum.Parse throws ArgumentException.
                KpiSchedule.IntervalType = (BusinessEntities.BAM.KPI.KpiIntervalType)Enum.Parse(typeof(BusinessEntities.BAM.KPI.KpiIntervalType), woKPIWizardDef.Schedule.Interval_Type.ToString());
                KpiSchedule.Value = woKPIWizardDef.Schedule.Interval_Value;

                woKpi.Schedule = KpiSchedule;
                woKpi.Values = lValues;

                // The reader is closed here after the schedule is built; an exception before this
                // point is handled by the finally block, which closes it.
                Opagina.Close();
                return woKpi;

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (Opagina != null && !Opagina.IsClosed)
                {
                    Opagina.Close();
                }
                Opagina = null;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Metodo interno que busca la definicion de un KPI en BD
        /// </summary>
        /// <param name="piKpiId">Id de KPI</param>
        /// <returns>Definicion de KPI</returns>
        internal KPIWizardDef GetOneKPI(int piKpiId)
        {
            // A null or empty stored definition is treated as a KPI that does not exist.
            string pszFreeDefinition = KpiDAC.GetKpiDef(piKpiId);
            if (string.IsNullOrEmpty(pszFreeDefinition))
            {
                throw new KPINotExistsException(base.GetString("KPINotExists"));
            }

            // Malformed XML makes Deserialize throw InvalidOperationException, which propagates to
            // the caller.
            System.Xml.Serialization.XmlSerializer mySerializer = new System.Xml.Serialization.XmlSerializer(typeof(JALREVIK.BPMSuite.Common.Entities.KpiWizard.KPIWizardDef));
            JALREVIK.BPMSuite.Common.Entities.KpiWizard.KPIWizardDef woKpiWizardDef = (JALREVIK.BPMSuite.Common.Entities.KpiWizard.KPIWizardDef)mySerializer.Deserialize(new System.IO.StringReader(pszFreeDefinition));
            return woKpiWizardDef;
        }

        /// <summary>
        /// Walks back from the last measurement by piCantidadMediciones schedule intervals, with
        /// the interval type parsed by name into this namespace's KpiIntervalType. Example: Week
        /// with Interval_Value 1 and 4 measurements gives 28 days before the last measurement, plus
        /// 10 seconds.
        /// </summary>
        internal DateTime CalcularDateFrom(KPIWizardDef woKpi, int piCantidadMediciones, DateTime pd_FechaUltMedicion)
        {
            DateTime d = DateTime.Now;
            switch ((KpiIntervalType)Enum.Parse(typeof(KpiIntervalType), woKpi.Schedule.Interval_Type.ToString()))
            {
                case KpiIntervalType.Week:
                    d = pd_FechaUltMedicion.AddDays(-(7 * (woKpi.Schedule.Interval_Value * piCantidadMediciones)));
                    break;
                case KpiIntervalType.Day:
                    d = pd_FechaUltMedicion.AddDays(-(woKpi.Schedule.Interval_Value * piCantidadMediciones));
                    break;
                case KpiIntervalType.Hour:
                    d = pd_FechaUltMedicion.AddHours(-(woKpi.Schedule.Interval_Value * piCantidadMediciones));
                    break;
                case KpiIntervalType.Minute:
                    d = pd_FechaUltMedicion.AddMinutes(-(woKpi.Schedule.Interval_Value * piCantidadMediciones));
                    break;
                default:
                    break;
            }

            // The 10-second shift applies in every case; an interval type outside the four listed
            // leaves the start at the current time plus 10 seconds.
            return d.AddSeconds(10);
        }

        internal DateTime ObtenerFechaUltimaMedicion(int piId_KPI)
        {
            IDataReader Opagina;
            // Value returned when the query yields no rows: the current time.
            DateTime dFecha = DateTime.Now;
            
            // Requests a single measurement, passing the current time as both dates.
            Opagina = KpiDAC.GetAllValuesKPIs(piId_KPI, 1, DateTime.Now, DateTime.Now);
            try
            {
                // If several rows come back, the last row's ValueDate is the one kept.
                while (Opagina.Read())
                {
                    dFecha = DateTime.Parse(((IDataRecord)Opagina)["ValueDate"].ToString());
                }
            }
            finally
            {
                // Closes the reader even when a ValueDate fails to parse.
                Opagina.Close();
            }

            return dFecha;
        }

        /// <summary>
        /// Valida los parámetros de entrada según requerimientos de cada método. El orgId y el uoId siempre deben estar.
        /// </summary>
        /// <param name="pszOrgId">Organizacion id</param>
        /// <param name="pszUoId">Unidad organizativa id</param>
        /// <param name="pszProfId">Perfil id</param>
        private void ValidacionParametros(string pszOrgId, string pszUoId, string pszProfId)
        {
            // Checks run in the order OrgId, UoId, ProfId, so only the first missing id is
            // reported.
            if (string.IsNullOrEmpty(pszOrgId))
            {
                throw new InvalidParameterException(GetString("InvalidParameter", new string[] { "OrgId" }));
            }
            if (string.IsNullOrEmpty(pszUoId))
            {
                throw new InvalidParameterException(GetString("InvalidParameter", new string[] { "UoId" }));
            }
            if (string.IsNullOrEmpty(pszProfId))
            {
                throw new InvalidParameterException(GetString("InvalidParameter", new string[] { "ProfId" }));
            }
        }

        #endregion
    }
}
