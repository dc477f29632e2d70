/*
 * One description text tagged with a LanguageId, plus a Default flag that starts false.
 */
namespace BusinessEntities.BusinessProcess.ActivityInfo
{
    public class ActivityDescriptionBE
    {
        public string LanguageId
        {
            get; set;
        }
        public string Description
        {
            get; set;
        }

        public bool Default
        {
            get; set;
        }
    }
}
