using System;

namespace JALREVIK.BPMSuite.DigitalGate.SiteHelper
{
    /// <summary>A function (connector) of an activity, as the inbox and preview list it.</summary>
    [Serializable]
    public class Connector
    {
        public long ID { get; set; }
        public string Description { get; set; }
        public bool Default { get; set; }
        public string Version { get; set; }
        public string Category { get; set; }
    }
}
