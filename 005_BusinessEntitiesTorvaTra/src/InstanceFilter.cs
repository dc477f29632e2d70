/*
 * Holds one filter criterion as three plain strings: an attribute id, a value to match, and an
 * evaluation condition.
 */
namespace BusinessEntities.TorvaTra
{
    public class InstanceFilter
    {
        private string m_szFilterMake;
        private string m_szAtrId;
        private string m_szAtrValue;
        private string m_szEvalCondition;

        public string AtrId
        {
            get
            {
                return m_szAtrId;
            }
            set
            {
                m_szAtrId = value;
            }
        }
        public string AtrValue
        {
            get
            {
                return m_szAtrValue;
            }
            set
            {
                m_szAtrValue = value;
            }
        }

        /// <summary>
        /// Stored as free text; nothing here restricts it to particular operators or validates it
        /// against AtrValue.
        /// </summary>
        public string EvalCondition
        {
            get
            {
                return m_szEvalCondition;
            }
            set
            {
                m_szEvalCondition = value;
            }
        }

    }
}
