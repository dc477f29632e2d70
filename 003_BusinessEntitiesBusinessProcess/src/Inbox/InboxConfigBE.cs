/*
 * Visibility flags for the From, Started, Due and Instance items and for the mono-instance button;
 * each bool is false until it is set.
 */
namespace BusinessEntities.BusinessProcess.Inbox
{
    public class InboxConfigBE
    {
        public bool FromIsVisible
        {
            get; set;
        }
        public bool StartedIsVisible
        {
            get; set;
        }
        public bool DueIsVisible
        {
            get; set;
        }
        public bool InstanceIsVisible
        {
            get; set;
        }

        public bool MonoInstanceButtonIsVisible
        {
            get; set;
        }
    }
}
