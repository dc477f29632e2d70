/*
 * Defines the serializable attribute pair used by the message contracts: an Id and a string Value,
 * with Order fixing their sequence on the wire, plus an extended value that holds a content type
 * and raw bytes. The constructor fills only Id and Value, so AttrExtValue stays null unless it is
 * set afterwards.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace ServiceInterface.TorvaTra.DataContracts
{
    [DataContract]
    public class Attribute
    {
        #region <<FIELDS>>
        private string m_szId;
        [DataMember(Order = 0)]
        public string Id
        {
            get { return m_szId; }
            set { m_szId = value; }
        }

        private string m_szValue;
        [DataMember(Order = 1)]
        public string Value
        {
            get { return m_szValue; }
            set { m_szValue = value; }
        }

        private AttributeExtendedValue m_AttributeExtendedValue;
        [DataMember(Order = 2)]
        public AttributeExtendedValue AttrExtValue
        {
            get { return m_AttributeExtendedValue; }
            set { m_AttributeExtendedValue = value; }
        }

        #endregion

        #region <<CONSTRUCTORS>>
        /// <summary>
        /// DataContractSerializer creates instances without running constructors, so this
        /// constructor only matters to code that builds attributes directly.
        /// </summary>
        public Attribute(string pszId, string pszValue)
        {
            m_szId = pszId;
            m_szValue = pszValue;
        }
        #endregion
    }

    public class AttributeExtendedValue
    {
        private string m_ContentType;
        [DataMember(Order = 0)]
        public string ContentType
        {
            get { return m_ContentType; }
            set { m_ContentType = value; }
        }

        private byte[] m_Data;
        [DataMember(Order = 1)]
        public byte[] Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }
        public AttributeExtendedValue()
        {

        }
    }
}
