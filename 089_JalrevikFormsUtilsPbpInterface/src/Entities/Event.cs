/*
 * Pairs an event type with the dispatcher conditions listed under it.
 */
using System;
using System.Collections.Generic;

namespace Jalrevik.Forms.Utils.PbpInterface.Entities
{
    public class Event
    {
        public string Type { get; set; }
        public List<DispatcherCondition> DispatchersConditions { get; set; }
    }
}
