/*
 * Carries a KPI's measured series back to clients: the KPI's id and name, one KpiValue per
 * measurement, the graphics selected for it and its schedule. BAMKpiTranslator creates every list
 * and the schedule itself, so none of them is null when sent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using BusinessEntities.BAM.KPI;

namespace ServiceInterface.BAM.DataContracts
{
    [DataContract]
    public class KpiValues
    {
        [DataMember(Order = 0)]
        public int KpiId { get; set; }
        [DataMember(Order = 1)]
        public string Name { get; set; }
        [DataMember(Order = 2)]        
        public List<KpiValue> Values { get; set; }
        [DataMember(Order = 3)]
        public List<KpiGraphic> GraphicsSelected { get; set; }
        [DataMember(Order = 4)]
        public KpiSchedule Schedule { get; set; }
    }

    [DataContract]
    public class KpiValue
    {
        [DataMember(Order = 0)]
        public DateTime ValueDate { get; set; }
        [DataMember(Order = 1)]
        public float Result {get; set;}
        /// <summary>
        /// Copied from the Cantidad field of the source value.
        /// </summary>
        [DataMember(Order = 2)]
        public int ValueCount { get; set; }
    }    

    [DataContract]
    public class KpiGraphic
    {
        [DataMember(Order = 0)]
        public string Id { get; set; }
        [DataMember(Order = 1)]
        public string Name { get; set; }        
        /// <summary>
        /// Set by parsing the source graphic type's name, so the member names of the two enums must
        /// match.
        /// </summary>
        [DataMember(Order = 2)]
        public KpiGraphicType Type { get; set; }
    }
}
