/*
 * Bundles the default profile, operational unit, organization and language for a user, each its
 * own data contract. The constructor fills all four slots with empty instances, so code that
 * builds a UserInfo can set nested ids without null checks.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.GeneralDomain.DataContracts
{
    [DataContract]
    public class UserInfo
    {
        private Profile m_DefaultProfile;
        private OperationalUnit m_DefaultOperationalUnit;
        private Organization m_DefaultOrganization;
        private Language m_DefaultLanguage;


        [DataMember]
        public Profile DefaultProfile
        {
            get { return m_DefaultProfile; }
            set { m_DefaultProfile = value; }
        }

        [DataMember]
        public OperationalUnit DefaultOperationalUnit
        {
            get { return m_DefaultOperationalUnit; }
            set { m_DefaultOperationalUnit = value; }
        }

        [DataMember]
        public Organization DefaultOrganization
        {
            get { return m_DefaultOrganization; }

            set { m_DefaultOrganization = value; }
        }

        [DataMember]
        public Language DefaultLanguage
        {
            get { return m_DefaultLanguage; }

            set { m_DefaultLanguage = value; }
        }

        /// <summary>
        /// DataContractSerializer does not run constructors when deserializing, so these empty
        /// defaults exist only for instances created in code; a member absent from a received
        /// message leaves its field null.
        /// </summary>
        public UserInfo()
        {
            this.m_DefaultProfile = new Profile();
            this.m_DefaultOperationalUnit = new OperationalUnit();
            this.m_DefaultOrganization = new Organization();
            this.m_DefaultLanguage = new Language();
        }


    }
}
