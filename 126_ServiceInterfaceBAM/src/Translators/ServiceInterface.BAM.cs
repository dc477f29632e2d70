/*
 * Converts business-entity KPI objects into the service data contracts, and converts one graphic
 * type enum back. The list overload serves GetAllKpi and the single-KPI overload serves
 * GetAllValuesKpi. Both overloads create every nested object and list themselves, so the outgoing
 * contracts never hold null for schedule, graphics or lists. Enum values cross over either by
 * numeric cast or by member name.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;
using ServiceInterface.Common;
using BusinessLogic.BAM.Factories;
using BusinessLogic.BAM;
using System.Linq;
using System.Xml.Serialization;
using JALREVIK.BPMSuite.Common.Entities.KpiWizard;
using BusinessEntities.BAM.KPI;

namespace ServiceInterface.BAM.Translators {
    public static class BAMKpiTranslator
    {
        #region BE -> DC Methods
        public static List<DataContracts.KpiBasicDef> TranslateBE(List<KPIWizardDef> from)
        {
            List<DataContracts.KpiBasicDef> result = new List<DataContracts.KpiBasicDef>();
            // A null list throws in the foreach; an empty list yields an empty result.
            foreach (var item in from)
            {
                DataContracts.KpiBasicDef newKpi = new DataContracts.KpiBasicDef();
                newKpi.KpiId = item.KPI_Id;
                newKpi.Name = item.KPI_Name;
                // A numeric cast keeps the source number, so a source value of 2 becomes
                // External_Query.
                newKpi.Type = (DataContracts.KpiType)item.KPI_Type;

                // Always created; with no source schedule it stays at Active false, Minute and
                // Value 0.
                newKpi.Schedule = new DataContracts.KpiSchedule();
                if (item.Schedule != null)
                {
                    newKpi.Schedule.Active = item.Schedule.Active;
                    newKpi.Schedule.IntervalType = (DataContracts.KpiIntervalType)item.Schedule.Interval_Type;
                    newKpi.Schedule.Value = item.Schedule.Interval_Value;
                }

                // Each of the three graphic groups is copied only when its source is present; the
                // others keep null ids and false.
                newKpi.SelectedGraphics = new DataContracts.KpiSelectedGraphics();
                if (item.SelectedGraphics != null)
                {
                    if (item.SelectedGraphics.Historical != null)
                    {
                        newKpi.SelectedGraphics.HistoricalId = item.SelectedGraphics.Historical.Id;
                        newKpi.SelectedGraphics.HistoricalEnabled = item.SelectedGraphics.Historical.Enabled;
                        newKpi.SelectedGraphics.HistoricalName = item.SelectedGraphics.Historical.Name;
                    }
                    if (item.SelectedGraphics.Mobile != null)
                    {
                        newKpi.SelectedGraphics.MobileId = item.SelectedGraphics.Mobile.Id;
                        newKpi.SelectedGraphics.MobileEnabled = item.SelectedGraphics.Mobile.Enabled;
                        newKpi.SelectedGraphics.MobileName = item.SelectedGraphics.Mobile.Name;
                    }
                    if (item.SelectedGraphics.Realtime != null)
                    {
                        newKpi.SelectedGraphics.RealTimeId = item.SelectedGraphics.Realtime.Id;
                        newKpi.SelectedGraphics.RealTimeEnabled = item.SelectedGraphics.Realtime.Enabled;
                        newKpi.SelectedGraphics.RealTimeName = item.SelectedGraphics.Realtime.Name;
                    }
                }

                newKpi.ValueRanges = new List<DataContracts.KpiValueRange>();
                // A missing action plan or a missing values list gives an empty ValueRanges.
                if (item.ActionPlan != null && item.ActionPlan.Values != null)
                {
                    foreach (var value in item.ActionPlan.Values)
                    {
                        DataContracts.KpiValueRange newValue = new DataContracts.KpiValueRange();
                        newValue.Min = value.Min;
                        newValue.Max = value.Max;
                        // Severity is cast by number: 0 becomes Normal, 1 Alert and 2 Critical.
                        newValue.Type = (DataContracts.KpiValueType)value.Type;
                        newKpi.ValueRanges.Add(newValue);
                    }
                }

                result.Add(newKpi);
            }
            return result;
        }

        /// <summary>
        /// The argument and its Values and GraphicsSelected lists are dereferenced without checks,
        /// so each must be non-null; only Schedule may be null.
        /// </summary>
        public static DataContracts.KpiValues TranslateBE(KPI from)
        {
            DataContracts.KpiValues result = new DataContracts.KpiValues();
            result.KpiId = from.Id;
            result.Name = from.Name;

            result.Values = new List<DataContracts.KpiValue>();
            foreach (var value in from.Values)
            {
                var newValue = new DataContracts.KpiValue();
                newValue.ValueDate = value.ValueDate;
                newValue.Result = value.Result;
                // Cantidad becomes ValueCount; the date and the result are copied as they are.
                newValue.ValueCount = value.Cantidad;
                result.Values.Add(newValue);
            }

            result.GraphicsSelected = new List<DataContracts.KpiGraphic>();
            foreach (var graph in from.GraphicsSelected)
            {
                DataContracts.KpiGraphic newGraph = new DataContracts.KpiGraphic();
                newGraph.Id = graph.Id;
                newGraph.Name = graph.Name;
                // Converts by name: the source type's text is parsed against the business enum, so
                // a name that enum lacks makes Enum.Parse throw ArgumentException.
                newGraph.Type = (DataContracts.KpiGraphicType)Enum.Parse(typeof(BusinessEntities.BAM.KPI.KpiGraphicType), graph.Type.ToString());
                result.GraphicsSelected.Add(newGraph);
            }

            // Same default as the list overload: a missing schedule yields false, Minute and 0.
            result.Schedule = new DataContracts.KpiSchedule();
            if (from.Schedule != null)
            {
                result.Schedule.Active = from.Schedule.Active;
                result.Schedule.IntervalType = (DataContracts.KpiIntervalType)from.Schedule.IntervalType;
                result.Schedule.Value = from.Schedule.Value;
            }

            return result;
        }
        #endregion

        #region DC -> BE Methods
        /// <summary>
        /// Used for the request's GraphicType; the contract value's name is parsed with Enum.Parse
        /// before the result is returned as the business enum.
        /// </summary>
        public static BusinessEntities.BAM.KPI.KpiGraphicType TranslateDC(DataContracts.KpiGraphicType from)
        {
            return (BusinessEntities.BAM.KPI.KpiGraphicType)Enum.Parse(typeof(DataContracts.KpiGraphicType), from.ToString());
        }
        #endregion
    }
}
