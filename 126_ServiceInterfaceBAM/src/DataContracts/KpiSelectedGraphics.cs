/*
 * Flattens the graphic chosen for each view into three groups of id, name and enabled flag:
 * real-time, historical and mobile. When a view's source graphic is absent, its group keeps null
 * strings and false, so a null Id with Enabled false means no graphic was supplied.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BAM.DataContracts
{
    [DataContract]
    public class KpiSelectedGraphics
    {
        [DataMember(Order = 0)]
        public string RealTimeId { get; set; }
        [DataMember(Order = 1)]
        public string RealTimeName { get; set; }
        [DataMember(Order = 2)]
        public bool RealTimeEnabled { get; set; }
                        
        [DataMember(Order = 3)]
        public string HistoricalId { get; set; }
        [DataMember(Order = 4)]
        public string HistoricalName { get; set; }
        [DataMember(Order = 5)]
        public bool HistoricalEnabled { get; set; }

        [DataMember(Order = 6)]
        public string MobileId { get; set; }
        [DataMember(Order = 7)]
        public string MobileName { get; set; }
        [DataMember(Order = 8)]
        public bool MobileEnabled { get; set; }
    }
}
