/*
 * Serializable holder that pairs a business process ID and a version ID with an attributes string.
 * The constructor starts them at 0, 0 and an empty string, so Attributes is never null until a
 * caller assigns null.
 */
using System;

namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    [Serializable]
    internal class BPAttributes
    {
        private long    m_lBusinessProcessID;
        private long    m_lVersionID;
        private string  m_szBPAttributes;

        public BPAttributes()
        {
            BusinessProcessID   = 0;
            VersionID           = 0;
            Attributes          = string.Empty;
        }

        // Properties
        public long BusinessProcessID
        {
            get { return m_lBusinessProcessID; }
            set { m_lBusinessProcessID = value; }
        }

        public long VersionID
        {
            get { return m_lVersionID; }
            set { m_lVersionID = value; }
        }

        public string Attributes
        {
            get { return m_szBPAttributes; }
            set { m_szBPAttributes = value; }
        }
    }
}
