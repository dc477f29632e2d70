using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JALREVIK.BPMSuite.Common.Entities.KpiWizard
{
	/// <summary>
	/// A KPI's definition as the KPI wizard stores it (BAM FreeDefinition, XML): identity, kind,
	/// measuring schedule, the charts chosen and the value ranges of its action plan.
	/// </summary>
	[XmlRoot(ElementName="KPIWizardDef")]
	[Serializable()]
	public class KPIWizardDef
	{
		public int KPI_Id { get; set; }
		public string KPI_Name { get; set; }
		/// <summary>0 Jalrevik, 1 external stored procedure, 2 external query, 3 web service.</summary>
		public int KPI_Type { get; set; }
		public Schedule Schedule { get; set; }
		public SelectedGraphics SelectedGraphics { get; set; }
		public ActionPlan ActionPlan { get; set; }
	}

	public enum IntervalType
	{
		Minute,
		Hour,
		Day,
		Week
	}

	[Serializable()]
	public class Schedule
	{
		public bool Active { get; set; }
		public IntervalType Interval_Type { get; set; }
		/// <summary>Counted in Interval_Type units.</summary>
		public int Interval_Value { get; set; }
	}

	[Serializable()]
	public class ActionPlan
	{
		[XmlArrayItem(ElementName="Value")]
		public List<ActionPlanValue> Values { get; set; }
	}

	/// <summary>
	/// A range of measured values; Type 0 normal, 1 alert, 2 critical.
	/// </summary>
	[Serializable()]
	public class ActionPlanValue
	{
		public int Min { get; set; }
		public int Max { get; set; }
		public int Type { get; set; }
	}
}
