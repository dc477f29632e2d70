/*
 * Process settings attached to a MenuItem: SubProId, ActId and lists of Filter and Function
 * entries; inside this namespace, Function binds to TreeView.Function.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.TreeView
{
    [DataContract]
    public class BPProperties
    {
        [DataMember(Order = 0)]
        public int SubProId { get; set; }

        [DataMember(Order = 1)]
        public int ActId { get; set; }

        [DataMember(Order = 2)]
        public List<Filter> Filters { get; set; }

        [DataMember(Order = 3)]
        public List<Function> Functions { get; set; }
    }
}
