/*
 * An activity of an instance: a numeric id, a description, and its profiles, each with its
 * functions.
 */
namespace BusinessEntities.BusinessProcess.InstanceInfo
{
    public class ActivityInstBE
    {
        public int Id
        {
            get; set;
        }
        public string Description
        {
            get; set;
        }
        public InstProfilesBE Profiles
        {
            get; set;
        }
    }
}
