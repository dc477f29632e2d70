/*
 * A plain data holder that pairs four numeric ids (business process, version, sub-process,
 * activity) with two description strings, three organizational id strings and a DataTable exposed
 * as Instances. Every property is a bare get/set over its backing field with no checks or
 * defaults.
 */
using System.Data;

namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public class InboxInstances
    {
        /// <summary>
        /// No constructor sets these fields, so the numeric ids start at 0 and the strings and
        /// table start as null until a caller assigns them.
        /// </summary>
        private long m_lBusinessProcessID;
        private long m_lVersionID;
        private long m_lSubProID;
        private long m_lActivityID;
        private string m_szBusinessProcessDescription;
        private string m_szActivityDescription;
        private string m_szOrgId;
        private string m_szUoId;
        private string m_szProfId;
        /// <summary>
        /// DataTable is a reference type, so the holder keeps the same table object the caller
        /// assigned. Later changes to that table through either reference are seen through
        /// Instances.
        /// </summary>
        private DataTable m_oInstances;

        public long BusinessProcessID
        {
            get
            {
                return this.m_lBusinessProcessID;
            }
            set
            {
                this.m_lBusinessProcessID = value;
            }
        }

        public long VersionID
        {
            get
            {
                return this.m_lVersionID;
            }
            set
            {
                this.m_lVersionID = value;
            }
        }

        public long SubProID
        {
            get
            {
                return this.m_lSubProID;
            }
            set
            {
                this.m_lSubProID = value;
            }
        }

        public long ActivityID
        {
            get
            {
                return this.m_lActivityID;
            }
            set
            {
                this.m_lActivityID = value;
            }
        }

        public string BusinessProcessDescription
        {
            get
            {
                return this.m_szBusinessProcessDescription;
            }
            set
            {
                this.m_szBusinessProcessDescription = value;
            }
        }

        public string ActivityDescription
        {
            get
            {
                return this.m_szActivityDescription;
            }
            set
            {
                this.m_szActivityDescription = value;
            }
        }

        public string OrgId
        {
            get
            {
                return this.m_szOrgId;
            }
            set
            {
                this.m_szOrgId = value;
            }
        }

        public string UoId
        {
            get
            {
                return this.m_szUoId;
            }
            set
            {
                this.m_szUoId = value;
            }
        }

        public string ProfId
        {
            get
            {
                return this.m_szProfId;
            }
            set
            {
                this.m_szProfId = value;
            }
        }

        /// <summary>
        /// Getting this property returns the stored table itself, not a copy. Rows added or removed
        /// by the reader therefore change the table this object holds.
        /// </summary>
        public DataTable Instances
        {
            get
            {
                return this.m_oInstances;
            }
            set
            {
                this.m_oInstances = value;
            }
        }
    }
}
