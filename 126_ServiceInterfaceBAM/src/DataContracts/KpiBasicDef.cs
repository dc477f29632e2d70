/*
 * A single KPI definition as sent to clients: its id, name, source type, the graphic chosen for
 * each view, its value ranges and its schedule. DataMember Order sets the element order in
 * serialized messages.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ServiceInterface.BAM.DataContracts
{
    [DataContract]
    public class KpiBasicDef
    {
        [DataMember(Order = 0)]
        public int KpiId { get; set; }
        [DataMember(Order = 1)]
        public string Name { get; set; }
        [DataMember(Order = 2)]
        public KpiType Type { get; set; }
        [DataMember(Order = 3)]
        public KpiSelectedGraphics  SelectedGraphics { get; set; }
        [DataMember(Order = 4)]
        public List<KpiValueRange> ValueRanges { get; set; }
        [DataMember(Order = 5)]
        public KpiSchedule Schedule { get; set; }
    }
}
