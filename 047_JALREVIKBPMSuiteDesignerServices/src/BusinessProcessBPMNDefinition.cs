/*
 * One subprocess entry of a BusinessProcessBPMNAdd request. PBRESI passes each of its seven fields
 * unchanged to the engine's add call, together with the request's PngId and VersionId, handling
 * entries in list order.
 */
namespace JALREVIK.BPMSuite.Designer.Services.QuaroRex
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract]
    public class BusinessProcessBPMNDefinition
    {
        #region Properties
        [DataMember()]
        public string NetId { get; set; }

        [DataMember()]
        public string ParentNetId { get; set; }

        [DataMember()]
        public string PbpxDefinition { get; set; }

        [DataMember()]
        public string PbpxDefinitionDiag { get; set; }

        [DataMember()]
        public string StartLinks { get; set; }

        [DataMember()]
        public string ProcessName { get; set; }

        [DataMember()]
        public int LevelNet { get; set; }
        #endregion Properties
    }

}
