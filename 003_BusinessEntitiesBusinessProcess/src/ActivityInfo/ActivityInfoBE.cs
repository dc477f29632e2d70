/*
 * Groups one activity's id and description with its per-language documentation, its BpId and
 * BpName pair, and its profile list; none of the nested objects or lists are created here, so they
 * start as null.
 */
namespace BusinessEntities.BusinessProcess.ActivityInfo
{
    using System.Collections.Generic;
    public class ActivityInfoBE
    {
        public int ActId
        {
            get; set;
        }
        public string Description
        {
            get; set;
        }

        public List<LanguageBE> Documentation
        {
            get; set;
        }

        public ActivityBpPropertiesBE BpProperties
        {
            get; set;
        }

        public List<ActivityProfileBE> Profiles
        {
            get; set;
        }
    }
}
