/*
 * Holds a content-type string and a raw byte payload, and serves as the extended value of
 * DataRiverAttribute and JalrevikAttribute.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.Function
{
    [DataContract()]
    public class AtrExtendedValue
    {
        private string m_ContentType;
        /// <summary>
        /// The setter keeps the array reference it is given, so later edits to that array show
        /// through Data.
        /// </summary>
        private byte[] m_Data;


        [DataMember(Order = 0)]
        public string ContentType
        {
            get
            {
                return m_ContentType;
            }
            set
            {
                m_ContentType = value;
            }
        }

        [DataMember(Order = 1)]
        public byte[] Data
        {
            get
            {
                return m_Data;
            }
            set
            {
                m_Data = value;
            }
        }        
    }
}
