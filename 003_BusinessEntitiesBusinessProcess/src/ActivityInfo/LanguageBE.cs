/*
 * A documentation text paired with the LanguageId it belongs to.
 */
namespace BusinessEntities.BusinessProcess.ActivityInfo
{
    public class LanguageBE
    {
        public string LanguageId
        {
            get; set;
        }
        public string Documentation
        {
            get; set;
        }

    }
}
