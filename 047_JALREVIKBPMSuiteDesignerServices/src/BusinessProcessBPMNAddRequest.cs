/*
 * Request data contract that replaces all stored BPMN definitions for one PngId and VersionId with
 * the SubProcesses list, one engine add call per entry.
 */
namespace JALREVIK.BPMSuite.Designer.Services.QuaroRex
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract]
    public class BusinessProcessBPMNAddRequest
    {
        #region Properties
        [DataMember()]
        public int PngId { get; set; }

        [DataMember()]
        public int VersionId { get; set; }

        [DataMember()]
        public List<BusinessProcessBPMNDefinition> SubProcesses { get; set; }

        #endregion Properties
    }

}
