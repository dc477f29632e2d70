using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.Inbox
{
    
    /// <summary>
    /// The instance conversion type for specific filters
    /// </summary>
    [DataContract]
    public enum InstanceConvertType
    {

        /// <summary>
        /// Tipo numerico
        /// </summary>
        [EnumMember]
        Numeric,

        /// <summary>
        /// Tipo decimal. No se usa
        /// </summary>
        [EnumMember]
        Decimal,


        /// <summary>
        /// Tipo string
        /// </summary>
        [EnumMember]
        String,

        /// <summary>
        /// Tipo DateTime. No se usa
        /// </summary>
        [EnumMember]
        DateTime
      


    };


}
