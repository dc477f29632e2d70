/*
 * Serializable attribute entry with a string Id and Value and an optional AtrExtendedValue for
 * binary content; Package holds a list of these beside a JalrevikAttribute list of the same shape.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.Function
{
    [DataContract()]
    public class DataRiverAttribute
    {
        private string m_szId;
        private string m_szValue;
        private AtrExtendedValue m_AtrExtValue;


        [DataMember(Order = 0)]
        public string Id
        {
            get
            {
                return m_szId;
            }
            set
            {
                m_szId = value;
            }
        }

        [DataMember(Order = 1)]
        public string Value
        {
            get
            {
                return m_szValue;
            }
            set
            {
                m_szValue = value;
            }
        }

        [DataMember(Order = 2)]
        public AtrExtendedValue AtrExtValue
        {
            get
            {
                return m_AtrExtValue;
            }
            set
            {
                m_AtrExtValue = value;
            }
        }

        /// <summary>
        /// Sets only Id and Value, so AtrExtValue stays null until assigned; DataContractSerializer
        /// does not run this constructor when it deserializes, so received objects take their
        /// fields from the message alone.
        /// </summary>
        public DataRiverAttribute(string pszId, string pszValue)
        {
            m_szId = pszId;
            m_szValue = pszValue;
        }
    }
}
