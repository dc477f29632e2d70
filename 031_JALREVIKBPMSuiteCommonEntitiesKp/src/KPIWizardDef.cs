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
		// Where the value comes from (022 BAM engine): SP or query name, or web method, its
		// connection string or WSDL URL, its parameters and the web proxy to go through.
		public string SP_Name { get; set; }
		public string SP_CnnString { get; set; }
		[XmlArrayItem(ElementName="Param")]
		public List<SPParam> SP_Params { get; set; } = new List<SPParam>();
		public ProxyInfo ProxyInfo { get; set; } = new ProxyInfo();
	}

	[Serializable()]
	public class SPParam
	{
		public string Name { get; set; }
		public string Type { get; set; }
		public string MixedValue { get; set; }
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
		/// <summary>Mail and script to queue per state (022).</summary>
		public ActionPlanAction Action { get; set; } = new ActionPlanAction();
	}

	[Serializable()]
	public class ActionPlanAction
	{
		[XmlElement(ElementName="State")]
		public List<State> StateCollection { get; set; } = new List<State>();

		public void Add(State poState)
		{
			StateCollection.Add(poState);
		}
	}

	/// <summary>What to do when the KPI is in state Id (0 normal, 1 alert, 2 critical).</summary>
	[Serializable()]
	public class State
	{
		public int Id { get; set; }
		public StateAction Mail { get; set; } = new StateAction();
		public StateAction Script { get; set; } = new StateAction();
	}

	[Serializable()]
	public class StateAction
	{
		[XmlAttribute]
		public bool Selected { get; set; }
		public string Definition { get; set; }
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
