/*
 * Empty data contract returned once BusinessProcessBPMNAdd completes without throwing.
 */
namespace JALREVIK.BPMSuite.Designer.Services.QuaroRex
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract]
    public class BusinessProcessBPMNAddResponse
    {
    }
}
