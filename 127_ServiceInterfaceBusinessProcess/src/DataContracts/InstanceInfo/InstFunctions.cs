/*
 * Wrapper around the list of InstFunction entries that an InstProfile exposes through its
 * functions member.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;

namespace ServiceInterface.BusinessProcess.DataContracts.InstanceInfo
{
    [DataContract]
    public class InstFunctions
    {
        #region Public Properties

        [DataMember()]
        public List<InstFunction> Functions { get; set; }

        #endregion
    }
}
