/*
 * A profile entry for an activity: a string PrfNameId and a PrfDescription text.
 */
namespace BusinessEntities.BusinessProcess.ActivityInfo

{
    public class ActivityProfileBE
    {
        public string PrfNameId
        {
            get; set;
        }
        public string PrfDescription
        {
            get; set;
        }
    }
}
