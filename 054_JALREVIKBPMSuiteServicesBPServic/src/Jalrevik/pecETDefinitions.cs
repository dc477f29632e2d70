using System;
using System.Xml;
using System.Xml.Serialization;

// The definition classes that 051 deserializes from the definition columns (BprActivity.ActDefinition,
// BprBusinessProcess.PngAttributes, BprState.SttDefinition, BprSubProcess.ProDefinition) and that
// were missing beside pecETConstants.cs; written from how 051, 057 and 058 read them.
namespace JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik
{
    /// <summary> Root of BprBusinessProcess.PngAttributes: the process attributes. </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Attributes
    {
        [XmlElement("Attribute")]
        public AttributesAttribute[] Attribute { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class AttributesAttributeExtendedDocumentation
    {
        [XmlElement("ExtDoc")]
        public AttributesAttributeExtendedDocumentationExtDoc[] ExtDoc { get; set; }
    }

    /// <summary> The condition script of a state condition: &lt;EvalCode Language="VBScript"&gt;code&lt;/EvalCode&gt;. </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class StateConditionEvalCode
    {
        [XmlAttribute]
        public string Language { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class StateConditionSimulation
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    /// <summary> An attribute whose value makes the instance unique among the active ones. </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class StateConditionMonoInstanceAttribute
    {
        public string AtrId { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class SubProcessActivity
    {
        public int ActId { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class SubProcessStateCondition
    {
        public int ConditionId { get; set; }
    }

    /// <summary> Root of BprActivity.ActDefinition. </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Activity
    {
        public int ActId { get; set; }
        public int SubProId { get; set; }
        public string Type { get; set; }
        public string ExecutionType { get; set; }

        /// <summary> The state conditions that must hold a token before the activity starts. </summary>
        [XmlArrayItem("State", IsNullable = false)]
        public ActivityState[] PreStates { get; set; }

        /// <summary> The states that get a token when the activity ends. </summary>
        [XmlArrayItem("State", IsNullable = false)]
        public ActivityState1[] PosStates { get; set; }

        /// <summary> The sub-processes started when the activity ends. </summary>
        [XmlArrayItem("SubProcess", IsNullable = false)]
        public ActivitySubProcess[] PosSubProcesses { get; set; }

        public ActivityDue Due { get; set; }

        [XmlArrayItem("Event", IsNullable = false)]
        public ActivityEvent[] Events { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class ActivityState
    {
        public int SttId { get; set; }
        public int ConditionId { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class ActivityState1
    {
        public int SttId { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class ActivitySubProcess
    {
        public int SubProId { get; set; }
    }

    /// <summary> The due time of the activity (read again by the event processor as BPE/Due). </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class ActivityDue
    {
        public int DueTime { get; set; }
        public int UnitDueTime { get; set; }
        public ActivityDueStartTime StartTime { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class ActivityDueStartTime
    {
        /// <summary> OLE automation date of the day. </summary>
        public double DateValue { get; set; }

        /// <summary> Decimal digits of the fraction of the day. </summary>
        public string TimeValue { get; set; }
    }

    /// <summary> An event of the activity (init, end, due) and the dispatchers it fires. </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class ActivityEvent
    {
        public string Type { get; set; }

        [XmlArrayItem("DispatcherCondition", IsNullable = false)]
        public ActivityEventDispatcherCondition[] DispatchersConditions { get; set; }
    }

    [Serializable]
    public class ActivityEventDispatcherCondition
    {
        public int ConditionId { get; set; }
        public ActivityEventDispatcherConditionEvalCode EvalCode { get; set; }
        public ActivityEventDispatcherConditionDispatchers Dispatchers { get; set; }

        /// <summary> The other elements of the condition (descriptions), kept as they came. </summary>
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class ActivityEventDispatcherConditionEvalCode
    {
        [XmlAttribute]
        public string Language { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class ActivityEventDispatcherConditionDispatchers
    {
        public ActivityEventDispatcherConditionDispatchersDispatcher Dispatcher { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class ActivityEventDispatcherConditionDispatchersDispatcher
    {
        public int DispatcherId { get; set; }
        public string Description { get; set; }
        public string DispatcherType { get; set; }
        public string InterfaceType { get; set; }
        public ActivityEventDispatcherConditionDispatchersDispatcherFreeDefinition FreeDefinition { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    /// <summary> The dispatcher's own definition; a robot script is read, the rest (mail, job) kept as it came. </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class ActivityEventDispatcherConditionDispatchersDispatcherFreeDefinition
    {
        public ActivityEventDispatcherConditionDispatchersDispatcherFreeDefinitionRobotScript RobotScript { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class ActivityEventDispatcherConditionDispatchersDispatcherFreeDefinitionRobotScript
    {
        public ActivityEventDispatcherConditionDispatchersDispatcherFreeDefinitionRobotScriptScript Script { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class ActivityEventDispatcherConditionDispatchersDispatcherFreeDefinitionRobotScriptScript
    {
        public string Language { get; set; }
        public string EvalCode { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
