/*
 * Holds a trace of one instance. The constructor sets InsId, PngId, VersionId, SubProId and ActId
 * and starts an empty activity list. Each ActivityTrace records an activity's date, user name,
 * duration and due state, plus attribute values, work-day hours and locks. Its constructor starts
 * those three lists empty so callers can add entries without null checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Jalrevik.DG.Models
{
    public class TextTraceModels
    {
        public TextTraceModels(int piInsId, int piPngId, int piVersionId, int piSubProId, int piActId)
        {
            this.InsId = piInsId;
            this.PngId = piPngId;
            this.VersionId = piVersionId;
            this.SubProId = piSubProId;
            this.ActId = piActId;
            this.Activities = new List<ActivityTrace>();
        }
        public bool ShowAll { get; set; }
        public int InsId { get; set; }
        public int PngId { get; set; }
        public int VersionId { get; set; }
        public int SubProId { get; set; }
        public int ActId { get; set; }

        public List<ActivityTrace> Activities { get; set; }
        public DateTime StartDate { get; set; }
        public TimeSpan Duration { get; set; }
    }
    public class ActivityTrace
    {
        public ActivityTrace()
        {
            this.Attributes = new List<AttributeTrace>();
            this.WorkDays = new List<WorkDay>();
            this.Locks = new List<Lock>();
        }

        public int ActId { get; set; }
        public string ActDescription { get; set; }
        public DateTime Date { get; set; }
        public string UserLastName { get; set; }
        public string UserFirstName { get; set; }
        public TimeSpan Duration { get; set; }
        public List<AttributeTrace> Attributes { get; set; }
        public bool Due { get; set; }

        public List<WorkDay> WorkDays { get; set; }

        /// <summary>
        /// A string kept apart from the Due flag; nothing here derives one from the other.
        /// </summary>
        public string DueTime { get; set; }
        public List<Lock> Locks { get; set; }
    }
    public class AttributeTrace
    {
        public string AtrId { get; set; }
        public string AtrValue { get; set; }
        public string AtrValueNew { get; set; }
        /// <summary>
        /// Set on its own, independently of whether AtrValueNew holds text.
        /// </summary>
        public bool HasNewValue { get; set; }
    }

    public class WorkDay
    {
        public int WeekPosition { get; set; }
        /// <summary>
        /// Work times are kept as strings, so no parsing or range check happens here.
        /// </summary>
        public string StartWorkTime { get; set; }
        public string EndWorkTime { get; set; }
    }
    
    public class Lock
    {
        public string UserId { get; set; }
        public DateTime Date { get; set; }
    }

}
