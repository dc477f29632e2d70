/*
 * Holds one parsed activity: its ids, type codes, localized descriptions and the events listed
 * under it.
 */
using System;
using System.Collections.Generic;

namespace Jalrevik.Forms.Utils.PbpInterface.Entities
{
    public class Activity
    {
        public int ActId { get; set; }
        public int SubProId { get; set; }
        public string Type { get; set; }
        public string ExecutionType { get; set; }
        public List<Language> Description { get; set; }
        public List<Event> Events { get; set; }
    }
}
