using System;
using System.Runtime.Serialization;

namespace ServiceInterface.GeneralDomain.DataContracts
{
    /// <summary>
    /// data contract for a service
    /// </summary>
    [DataContract]
    public class Service
    {
        /// <summary>
        /// service id
        /// </summary>
        [DataMember(Order = 0)]
        public int Id { get; set; }

        /// <summary>
        /// service description
        /// </summary>
        [DataMember(Order = 1)]
        public string Description { get; set; }

        /// <summary>
        /// Order 2 comes after Id and Description, so new members must use higher orders.
        /// </summary>
        [DataMember(Order = 2)]
        public string Type { get; set; }      
    }
}   
