namespace JALREVIK.BPMSuite.Common.Entities.KpiWizard
{
    /// <summary>
    /// The Organization elements of ActiveOrganizations, typed over ArrayList like the suite's other
    /// generated entity collections.
    /// </summary>
    [System.Serializable()]
    public class OrganizationCollection : System.Collections.ArrayList
    {
        public Organization Add(Organization obj)
        {
            base.Add(obj);
            return obj;
        }

        public new Organization this[int index]
        {
            get { return (Organization)base[index]; }
            set { base[index] = value; }
        }
    }

    /// <summary>
    /// The Profile elements of an Organization.
    /// </summary>
    [System.Serializable()]
    public class ProfileCollection : System.Collections.ArrayList
    {
        public Profile Add(Profile obj)
        {
            base.Add(obj);
            return obj;
        }

        public new Profile this[int index]
        {
            get { return (Profile)base[index]; }
            set { base[index] = value; }
        }
    }
}
