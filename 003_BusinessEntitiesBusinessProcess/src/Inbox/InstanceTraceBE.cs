namespace BusinessEntities.BusinessProcess.Inbox
{
    /// <summary> 
    /// Instance trace data class container 
    /// </summary>
    using System.Collections.Generic;

    /// <summary>
    /// Trace of one instance, listed activity by activity.
    /// </summary>
    public class InstanceTraceBE
    {
        public InstanceTraceBE()
        {
            // Created here so callers can add activities without first checking for null.
            Activities = new List<ActivityBE>();
        }

        /// <summary> 
        /// Activity list 
        /// </summary>
        public List<ActivityBE> Activities
        {
            get;
            set;
        }
    }

    /// <summary> 
    /// Activity data class container 
    /// </summary>
    public class ActivityBE
    {
        /// <summary>
        /// One activity in a trace, with its properties and what happened at each step.
        /// </summary>
        public ActivityBE()
        {
            // Both members are created here so a new activity never has null Properties or
            // Instances.
            Properties = new PropertiesBE();
            Instances = new List<InstanceBE>();
        }

        /// <summary> 
        /// Activity Properties 
        /// </summary>
        public PropertiesBE Properties
        {
            get;
            set;
        }

        /// <summary> 
        /// Instance List   
        /// </summary>
        public List<InstanceBE> Instances
        {
            get;
            set;
        }
    }

    /// <summary> 
    /// Properties data class container 
    /// </summary>
    public class PropertiesBE
    {
        /// <summary>
        /// Properties of a traced activity. Due, DueTime and the log fields are kept as plain
        /// strings.
        /// </summary>
        public PropertiesBE()
        {
            // Created here so working days can be added without a null check.
            WorkDays = new List<WorkDayBE>();
        }

        /// <summary> 
        /// SubProcess 
        /// </summary>
        public int SubProId { get; set; }

        /// <summary> 
        /// ActId 
        /// </summary>
        public int ActId { get; set; }

        /// <summary> 
        /// ActDescription 
        /// </summary>
        public string ActDescription { get; set; }

        /// <summary> 
        /// ExecutionType 
        /// </summary>
        public string ExecutionType { get; set; }

        /// <summary> 
        /// Type 
        /// </summary>
        public string Type { get; set; }

        /// <summary> 
        /// Due 
        /// </summary>
        public string Due { get; set; }

        /// <summary> 
        /// DueLog 
        /// </summary>
        public string DueLog { get; set; }

        /// <summary> 
        /// LockLog 
        /// </summary>
        public string LockLog { get; set; }

        /// <summary> 
        /// DueTime 
        /// </summary>
        public string DueTime { get; set; }

        /// <summary> 
        /// UnitDueTime 
        /// </summary>
        public string UnitDueTime { get; set; }

        /// <summary> 
        /// WorkDay List 
        /// </summary>
        public List<WorkDayBE> WorkDays { get; set; }
    }

    /// <summary> 
    /// Instance data class container 
    /// </summary>
    public class InstanceBE
    {
        /// <summary>
        /// One action in the trace. Both members are created here so they are never null on a new
        /// object.
        /// </summary>
        public InstanceBE()
        {
            UsrProperties = new UsrPropertiesBE();
            AtrLogs = new List<AttributeBE>();
        }

        /// <summary>
        /// Action code as an int; its values are not defined in this class.
        /// </summary>
        public int Action { get; set; }

        /// <summary> 
        /// Date of action 
        /// </summary>
        public System.DateTime Date { get; set; }

        /// <summary> 
        /// SubProcess id 
        /// </summary>
        public int SubProId { get; set; }

        /// <summary> 
        /// Activiti id 
        /// </summary>
        public int ActId { get; set; }

        /// <summary>
        /// User who took the action.
        /// </summary>
        public UsrPropertiesBE UsrProperties { get; set; }

        /// <summary>
        /// Attribute values logged with the action.
        /// </summary>
        public List<AttributeBE> AtrLogs { get; set; }
    }

    /// <summary> 
    /// Usr data class contained 
    /// </summary>
    public class UsrPropertiesBE
    {
        public string UsrId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public string EMail { get; set; }
    }

    /// <summary> 
    /// Attribute data class contained 
    /// </summary>
    public class AttributeBE
    {
        /// <summary> 
        /// Attribute name 
        /// </summary>
        public string AtrId { get; set; }
        /// <summary>
        /// Value logged for AtrId.
        /// </summary>
        public string AtrValue { get; set; }
    }

    /// <summary> 
    /// Work day data class contained 
    /// </summary>
    public class WorkDayBE
    {
        /// <summary> 
        /// Position of the day in the week 
        /// </summary>
        public int WeekPosition { get; set; }

        /// <summary> 
        /// Starting time of work 
        /// </summary>
        public string StartWorkTime { get; set; }

        /// <summary> 
        /// Ending time of work 
        /// </summary>
        public string EndWorkTime { get; set; }
    }
}
