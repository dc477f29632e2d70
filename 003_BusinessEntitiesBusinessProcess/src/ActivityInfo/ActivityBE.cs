/*
 * Holds an activity's data as plain auto-properties: its ids, its type strings, two lists of
 * per-language descriptions, attribute ids in two shapes, and the inbox display settings it uses.
 * There is no constructor, so every list and the config start as null.
 */
namespace BusinessEntities.BusinessProcess.ActivityInfo
{
    using BusinessEntities.BusinessProcess.Inbox;
    using System.Collections.Generic;

    public class ActivityBE
    {
        public int ActId
        {
            get; set;
        }
        public List<ActivityDescriptionBE> Description
        {
            get; set;
        }

        public int SubProId
        {
            get; set;
        }

        public string Type
        {
            get; set;
        }

        public string ExecutionType
        {
            get; set;
        }

        public List<ActivityDescriptionBE> InsDescription
        {
            get; set;
        }

        public List<string> Attributes
        {
            get;
            set;
        }

        public InboxConfigBE InboxConfig
        {
            get;
            set;
        }
        public List<InsAttributesBE> InsAttributes
        {
            get;set;
        }

    }
}
