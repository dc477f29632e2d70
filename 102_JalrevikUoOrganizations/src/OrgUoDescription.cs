using System;
using JALREVIK.BPMSuite.Common.Entities.UserManagerOrganizationOperationalUnit;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Elrevio.LorneZa.Helpers.Data;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;

namespace Jalrevik.UoOrganizations
{
    /// <summary>
    /// Entidad para el manejo de asociaciones entre Uos y Orgs
    /// </summary>
    public class OrgUoDescription
    {
        private String m_szOrgID;
        private String m_szOrgUoDescription;

        /// <summary>
        /// Identificador base de la Org.
        /// </summary>
        public String OrgID
        {
            get { return m_szOrgID; }
            // The setters do not trim, so values assigned after construction keep any surrounding
            // spaces.
            set { m_szOrgID = value; }
        }

        /// <summary>
        /// Descripción de la relación org uo
        /// </summary>
        public String OrgUoRelationDescription
        {
            get { return m_szOrgUoDescription; }
            set { m_szOrgUoDescription = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pszOrgID">Identificador de la org</param>
        public OrgUoDescription(String pszOrgID)
        {
            // Calling Trim on a null id throws NullReferenceException, so a null id is refused
            // when the record is built. The description starts as an empty string rather than
            // null.
            m_szOrgID = pszOrgID.Trim();
            m_szOrgUoDescription = String.Empty;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pszOrgID">Identificador de org</param>
        public OrgUoDescription(String pszOrgID, String pszOrgUoDescription)
        {
            m_szOrgID = pszOrgID.Trim();
            // Both values are trimmed, so " 42 " is stored as "42". A null description throws here
            // as well, unlike the one-argument constructor, which supplies an empty one.
            m_szOrgUoDescription = pszOrgUoDescription.Trim();
        }
    }

}
