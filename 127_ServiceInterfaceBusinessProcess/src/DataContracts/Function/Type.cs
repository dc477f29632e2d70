/*
 * Serializable id and description string pair used as the Type of a Function in this namespace.
 */
using System;
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.Function
{
    [DataContract()]
    public class Type
    {
        [DataMember(Order = 0)]
        public string Id { get; set; }

        [DataMember(Order = 1)]
        public string Description { get; set; }
    }
}
