/*
 * Holds the name, description, data type and maximum length of one function attribute as a mutable
 * struct, which General.GetFncAttributes fills from the AtrId, Description/Text and DataType nodes
 * and the parsed length.
 */
using System;

namespace Jalrevik.DigitalGate.CnnManager.Structs
{
    public struct FncAttribute   {
        private int m_iLength;
        private string m_szType;
        private string m_szName;
        private string m_szDescription;

        public string Name
        {
            get { return m_szName; }
            set { m_szName = value; }
        }

        public string Description
        {
            get { return m_szDescription; }
            set { m_szDescription = value; }
        }

        public string Type
        {
            get { return m_szType; }
            set { m_szType = value; }
        }

        public int Length
        {
            get { return m_iLength; }
            set { m_iLength = value; }
        }

        /// <summary>
        /// Stores the arguments unchanged, with no check for null strings or a negative length.
        /// </summary>
        public FncAttribute(string szName, string szDescription, string szType, int iLength)
        {
            m_iLength = iLength;
            m_szType = szType;
            m_szName = szName;
            m_szDescription = szDescription;
        }
            
    }
}
