/*
 * Function record exchanged by the service, tying a Type and a Package to descriptive strings,
 * with members written in the listed Order.
 */
using System;
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.Function
{
    [DataContract()]
    public class Function
    {
        [DataMember(Order = 0)]
        public int Id { get; set; }

        [DataMember(Order = 1)]
        public string Description { get; set; }

        /// <summary>
        /// Type here binds to the Type class in this namespace, not System.Type, because members of
        /// the enclosing namespace are found before types imported by using.
        /// </summary>
        [DataMember(Order = 2)]
        public Type Type { get; set; }

        [DataMember(Order = 3)]
        public string Category { get; set; }

        [DataMember(Order = 4)]
        public string Version { get; set; }

        [DataMember(Order = 5)]
        public Package Package { get; set; }

        [DataMember(Order = 6)]
        public string Vertical { get; set; }

        [DataMember(Order = 7)]
        public string Remarks { get; set; }

        [DataMember(Order = 8)]
        public string Definition { get; set; }
    }
}
