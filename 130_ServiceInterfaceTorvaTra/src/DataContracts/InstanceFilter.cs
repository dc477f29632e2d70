/*
 * Describes one filter condition on an instance attribute: the attribute id, the value to compare
 * and an evaluation condition, serialized in Order 0 to 2.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace ServiceInterface.TorvaTra.DataContracts
{
    [DataContract]
    public class InstanceFilter
    {
        #region <<FIELDS>>
        private string m_szAtrId;
        [DataMember(Order = 0)]
        public string AtrId
        {
            get { return m_szAtrId; }
            set { m_szAtrId = value; }
        }

        private string m_szAtrValue;
        [DataMember(Order = 1)]
        public string AtrValue
        {
            get { return m_szAtrValue; }
            set { m_szAtrValue = value; }
        }

        private string m_szEvalCondition;
        [DataMember(Order = 2)]
        public string EvalCondition
        {
            get { return m_szEvalCondition; }
            set { m_szEvalCondition = value; }
        }

        /// <summary>
        /// Set only by the constructor and carrying no DataMember, it has no property to read it
        /// and is not sent over the wire, so a deserialized filter leaves it null.
        /// </summary>
        private string m_szFilterMake;

        #endregion

        #region <<CONSTRUCTORS>>
        public InstanceFilter(string pszAtrId, string pszAtrValue, string pszEvalCondition, string pszFilterMake)
        {
            m_szAtrId = pszAtrId;
            m_szAtrValue = pszAtrValue;
            m_szEvalCondition = pszEvalCondition;
            m_szFilterMake = pszFilterMake;
            
        }
        #endregion
    }
}
